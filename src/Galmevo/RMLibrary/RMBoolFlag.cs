/*
 * Holds a named boolean flag whose name and value stay publicly settable.
 */
namespace Galmevo.RMLibrary
{
    public class RMBoolFlag
    {
        public string Name { get; set; }
        public bool Value { get; set; }
        /// <summary>
        /// Stores both arguments as given, with no check on the name.
        /// </summary>
        public RMBoolFlag(string name, bool value)
        {
            Name = name;
            Value = value;
        }
    }
}
