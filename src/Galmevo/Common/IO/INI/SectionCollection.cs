using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.Common.IO.INI
{
    /// <summary>
    /// Collection of Section objects
    /// </summary>
    public class SectionCollection : NameObjectCollectionBase
    {
        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="name">The name of the Section to add.</param>
        public Section AddSection(string name)
        {
            var section = new Section(name);
            // BaseAdd allows duplicate names. Name lookups then return the first section added,
            // while removal by name removes every section with that name.
            BaseAdd(name, section);
            return section;
        }

        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        /// <param name="name"></param>
        public void RemoveSection(string name)
        {
            BaseRemove(name);
        }

        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        /// <param name="section"></param>
        public void RemoveSection(Section section)
        {
            // Removes by name, so other sections sharing that name are removed as well.
            BaseRemove(section.Name);
        }

        public void RemoveSections(IEnumerable<Section> sectionsToRemove)
        {
            foreach (Section section in sectionsToRemove)
            {
                RemoveSection(section);
            }
        }

        public void RemoveSections(IEnumerable<string> sectionsToRemove)
        {
            foreach (string section in sectionsToRemove)
            {
                RemoveSection(section);
            }
        }

        /// <summary>
        /// Gets the item at the specified key.
        /// </summary>
        public Section GetSection(string name)
        {
            // Returns null for an unknown name. An out-of-range index throws instead.
            return (Section)BaseGet(name);
        }

        /// <summary>
        /// Gets the item at the specified index.
        /// </summary>
        public Section GetSection(int index)
        {
            return (Section)BaseGet(index);
        }

        public IEnumerable<string> GetSectionNames()
        {
            return Keys.Cast<string>();
        }

        /// <summary>
        /// Gets the item at the specified key. A read-only property.
        /// </summary>
        public Section this[string name]
        {
            get
            {
                return (Section)BaseGet(name);
            }
        }

        public Section this[int index]
        {
            get
            {
                return (Section)BaseGet(index);
            }
        }
    }
}
