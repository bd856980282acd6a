/*
 * Carries one element read by the manual deserialiser, together with the name it was read under
 * and the merge flag that the deserialiser was built with, so that event handlers can decide how
 * to apply it.
 */
using System;
using Galmevo.BMLLib;

namespace Galmevo.BML
{
    internal class ElementDeserialisedEventArgs : EventArgs
    {
        public string ElementName
        {
            get;
            private set;
        }
        public XmlCommonBase Element
        {
            get;
            private set;
        }
        public bool Merge
        {
            get;
            private set;
        }
        public ElementDeserialisedEventArgs(string elementName, XmlCommonBase element, bool merge)
        {
            ElementName = elementName;
            Element = element;
            Merge = merge;
        }
    }
}
