using System;

namespace Galmevo.Fragmentation.DataExchange
{
    /// <summary>
    /// Represents a measure.
    /// </summary>
    public sealed class Measure
    {
        /// <summary>
        /// The measure's name.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// The measure's value.
        /// </summary>
        private readonly double value;

        /// <summary>
        /// Initialises a new instance of the <see cref="Measure"/> class.
        /// </summary>
        /// <param name="name">The measure's name.</param>
        /// <param name="value">The measure's value.</param>
        /// <exception cref="System.ArgumentNullException">name</exception>
        public Measure(string name, double value)
        {
            // A null name is rejected because the serializer writes the name as a required
            // attribute and the reader looks it up by that attribute.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            this.name = name;
            // Any double is accepted, including NaN and infinities.
            this.value = value;
        }

        /// <summary>
        /// Gets the measure's name.
        /// </summary>
        /// <value>The measure's name.</value>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the measure's value.
        /// </summary>
        /// <value>The measure's value.</value>
        public double Value
        {
            get { return value; }
        }
    }
}
