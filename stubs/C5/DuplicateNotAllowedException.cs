// Stand-in for C5.DuplicateNotAllowedException (the C5 package is not served): thrown when an item
// is put a second time into a collection that holds each item once.
using System;

namespace C5
{
    public class DuplicateNotAllowedException : Exception
    {
        public DuplicateNotAllowedException() : base("Item is already in the collection")
        {
        }
    }
}
