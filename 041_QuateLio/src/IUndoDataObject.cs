/*
 * Contract for data the undo system handles: objects can be cloned, take data from another object
 * by assign type, and report their undo size.
 */
using System.Collections;

namespace QuateLio
{
    public interface IUndoDataObject
    {
        IList Collection { get; }

        void AssignData(object anObj, UndoManager.AssignDataType assignType);

        object Clone();

        void Link();

        void Unlink();

        void MarkEdit();

        void Invalidate(UndoOperation.UndoOperationType utype);

        int UndoSize();
    }
}
