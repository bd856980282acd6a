using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// A point of a modelling location, in site coordinates.
    /// </summary>
    [DataContract]
    public class AvmCoordinate : IEquatable<AvmCoordinate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmCoordinate" /> class.
        /// </summary>
        /// <param name="x">x.</param>
        /// <param name="y">y.</param>
        /// <param name="z">z.</param>
        public AvmCoordinate(double x = default, double y = default, double z = default)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Gets or Sets X
        /// </summary>
        [DataMember(Name = "x", EmitDefaultValue = true)]
        public double X { get; set; }

        /// <summary>
        /// Gets or Sets Y
        /// </summary>
        [DataMember(Name = "y", EmitDefaultValue = true)]
        public double Y { get; set; }

        /// <summary>
        /// Gets or Sets Z
        /// </summary>
        [DataMember(Name = "z", EmitDefaultValue = true)]
        public double Z { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmCoordinate {\n");
            sb.Append("  X: ").Append(X).Append("\n");
            sb.Append("  Y: ").Append(Y).Append("\n");
            sb.Append("  Z: ").Append(Z).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        public override bool Equals(object input)
        {
            return this.Equals(input as AvmCoordinate);
        }

        /// <summary>
        /// Returns true if AvmCoordinate instances are equal
        /// </summary>
        public bool Equals(AvmCoordinate input)
        {
            if (input == null)
                return false;

            return this.X.Equals(input.X) && this.Y.Equals(input.Y) && this.Z.Equals(input.Z);
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 41;
                hashCode = hashCode * 59 + this.X.GetHashCode();
                hashCode = hashCode * 59 + this.Y.GetHashCode();
                hashCode = hashCode * 59 + this.Z.GetHashCode();
                return hashCode;
            }
        }
    }
}
