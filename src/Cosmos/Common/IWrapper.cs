namespace Cosmos.Common
{
    /// <summary>
    /// Something that wraps a value of type T and can hand it back.
    /// </summary>
    public interface IWrapper<out T>
    {
        T Unwrap();
    }
}
