/*
 * Pairs a decimal measurement with a flag marking it as inferred, and converts implicitly to and
 * from nullable decimals so it can stand in for plain measurement values; an absent value is a
 * null instance.
 */
using System.Diagnostics;

namespace Cosmos.HoleLogic.Abstractions
{
    [DebuggerDisplay("({Value}, {IsInferred})")]
    public class InferableMeasurement
    {
        public decimal Value { get; set; }
        public bool IsInferred { get; set; }

        public InferableMeasurement()
        {
        }

        public InferableMeasurement(decimal value, bool isInferred = false) : this()
        {
            Value = value;
            IsInferred = isInferred;
        }

        public static implicit operator decimal?(InferableMeasurement d) => FromInferableMeasurement(d);
        /// <summary>
        /// Assigning a nullable decimal yields null when it has no value, otherwise a measurement
        /// not marked inferred, e.g. 2.5m becomes (2.5, False).
        /// </summary>
        public static implicit operator InferableMeasurement(decimal? d) => ToInferableMeasurement(d);

        public static InferableMeasurement ToInferableMeasurement(decimal? d)
        {
            if (!d.HasValue)
                return null;
            return new InferableMeasurement(d.Value, false);
        }

        public static decimal? FromInferableMeasurement(InferableMeasurement d)
        {
            // Converting back drops IsInferred, so a round trip loses the flag.
            return d?.Value;
        }

        public InferableMeasurement DeepCopy()
        {
            return new InferableMeasurement(Value, IsInferred);
        }

        public override string ToString()
        {
            return $"({Value}, {IsInferred})";
        }
    }
}
