/*
 * Self-typed contract whose Add and Multiply take a double and return T.
 */
namespace Galmevo.Common.Units
{
    public interface ILinearUnitConvertible<T> where T : ILinearUnitConvertible<T>  
    {
        T Add(double valueToAdd);
        T Multiply(double valueToMultiplyBy);
    }
}
