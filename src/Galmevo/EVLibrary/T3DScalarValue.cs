namespace Galmevo.EVLibrary
{
    /// <summary>A point carrying a value measured there (a firing time, a level).</summary>
    public class T3DScalarValue : T3DVector
    {
        public double Value { get; set; }

        public T3DScalarValue(double x, double y, double z, double value)
            : base(x, y, z)
        {
            Value = value;
        }
    }
}
