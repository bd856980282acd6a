/*
 * Picks global or local coordinates; Global is 0, the default.
 */
namespace Cosmos.Files.Contracts.Post
{
    public enum CoordinateType
    {
        Global,
        Local
    }
}
