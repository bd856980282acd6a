using System;
using System.Collections;
using System.Collections.Generic;

namespace QuateLio
{
	/// <summary>
	/// Represents an undo operation, or a redo operation
	/// </summary>
	public class UndoOperation
	{
		/// <summary>
		/// Type of undo operation
		/// </summary>
		public enum UndoOperationType
		{
			/// <summary>
			/// Undo is to add this item again
			/// </summary>
			Add,
			/// <summary>
			/// Undo is to delete this item
			/// </summary>
			Delete,
			/// <summary>
			/// Undo is to edit this item back
			/// </summary>
			Edit,
			/// <summary>
			/// Undo is nothing
			/// </summary>
			Nothing,
		}

		private UndoOperationType _UndoType;
		private IUndoDataObject _OriginalData;
		private IUndoDataObject _OriginalObj;
		private IList _ParentList;
		private int _ParentIndex;
		private int _Size;

		/// <summary>
		/// Returns the type of undo operation
		/// </summary>
		public UndoOperationType UndoType
		{
			get { return _UndoType; }
		}

		/// <summary>
		/// Returns the original data of the object
		/// </summary>
		public IUndoDataObject OriginalData
		{
			get { return _OriginalData; }
		}

		/// <summary>
		/// Object that the undo refers to
		/// </summary>
		public IUndoDataObject OriginalObj
		{
			get { return _OriginalObj; }
		}

		/// <summary>
		/// List containing the object, null if none
		/// </summary>
		public IList ParentList
		{
			get { return _ParentList; }
		}

		/// <summary>
		/// Index in the parent list for delete operations
		/// </summary>
		public int ParentIndex
		{
			get { return _ParentIndex; }
		}

		/// <summary>
		/// Size of this undo operation in bytes
		/// </summary>
		public int Size
		{
			get { return _Size; }
		}

		/// <summary>
		/// Default constructor, don't use
		/// </summary>
		public UndoOperation()
		{
			_UndoType = UndoOperationType.Nothing;
		}

        /// <summary>
        /// Perform the undo operation
        /// </summary>
        /// <param name="undoMgr">If not null, undo operations are added to this manager object as redos</param>
        public void Perform(IUndoManager undoMgr, bool makeRedo)
		{
			switch (_UndoType)
			{
				default:
					break;
				// Undoing an add removes the object; invalidation comes before unlink while it is
				// still linked.
				case UndoOperationType.Add: // Undo this add = delete
					// The redo is marked before the state changes, so it can record the object as
					// it was.
					if (undoMgr != null && makeRedo)
              		undoMgr.MarkForDeleteRedo(_OriginalObj);
					_OriginalObj.Invalidate(_UndoType);
					_OriginalObj.Unlink();
                    if (_ParentList != null)
                    {
                        // Some add operations don't have parents e.g. blast cell
                        _ParentList.Remove(_OriginalObj);
                    }
					break;
				// Undoing a delete relinks the object before reinserting it at its saved index,
				// then invalidates it.
				case UndoOperationType.Delete: // undelete / add it back
					if (undoMgr != null && makeRedo)
						undoMgr.MarkForAddRedo(_OriginalObj);
					_OriginalObj.Link();
                    if (_ParentList != null)
                    {
                        // The saved index is valid only if the list has the same contents as when
                        // the delete was recorded.
                        _ParentList.Insert(_ParentIndex, _OriginalObj);
                    }
					_OriginalObj.Invalidate(_UndoType);
					break;
				case UndoOperationType.Edit:
					if (undoMgr != null && makeRedo)
						undoMgr.MarkForEditRedo(_OriginalObj);
					// The object is unlinked while its data is swapped back and then relinked, so
					// links follow the restored data.
					_OriginalObj.Unlink();
					_OriginalObj.AssignData(_OriginalData,UndoManager.AssignDataType.Undo);
					_OriginalObj.Link();
					_OriginalObj.Invalidate(_UndoType);
                    break;
			}
		}

        public static UndoOperation MakeUndoForAdd(IUndoDataObject obj)
        {
            UndoOperation anUndo = new UndoOperation();

            anUndo._UndoType = UndoOperationType.Add;
            anUndo._ParentList = obj.Collection;
            anUndo._OriginalObj = obj;
            anUndo._Size = obj.UndoSize();

            return anUndo;
        }

        public static UndoOperation MakeUndoForDelete(IUndoDataObject obj)
        {
            UndoOperation anUndo = new UndoOperation();

            anUndo._UndoType = UndoOperationType.Delete;
            anUndo._ParentList = obj.Collection;
            if (anUndo._ParentList == null)
            {
                anUndo._ParentIndex = 0;
            }
            else
            {
                // The index is taken before the object leaves the list, so this must be built
                // before deleting.
                anUndo._ParentIndex = obj.Collection.IndexOf(obj);
            }
            anUndo._OriginalObj = obj;
            anUndo._Size = obj.UndoSize();

            return anUndo;
        }

        public static UndoOperation MakeUndoForEdit(IUndoDataObject obj)
        {
            IVersionedEntity v = obj as IVersionedEntity;

            UndoOperation anUndo = new UndoOperation();

            anUndo._UndoType = UndoOperationType.Edit;
            // Mark the object as being edited so we can do smart transactions after
            obj.MarkEdit();
            anUndo._OriginalData = (IUndoDataObject)obj.Clone();
            anUndo._OriginalObj = obj;
            if (v != null)
            {
                // The version goes up only after the clone, so the saved copy keeps the old
                // version.
                v.IncrementVersion(); // Increment after undo is made
            }
            anUndo._Size = obj.UndoSize();

            return anUndo;
        }
    }
}
