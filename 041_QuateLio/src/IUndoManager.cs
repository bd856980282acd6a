/*
 * Records added, deleted and edited objects for both undo and redo, groups them into named
 * transactions that are committed or aborted, and walks a history whose descriptions it can
 * report.
 */
namespace QuateLio
{
    public interface IUndoManager
    {
        void MarkForAddUndo(IUndoDataObject anObj);

        void MarkForDeleteUndo(IUndoDataObject anObj);

        void MarkForEditUndo(IUndoDataObject anObj);

        void MarkForAddRedo(IUndoDataObject anObj);

        void MarkForDeleteRedo(IUndoDataObject anObj);

        void MarkForEditRedo(IUndoDataObject anObj);

        void BeginTransaction(string description);

        void CommitTransaction();

        void AbortTransaction();

        bool Undo();

        bool Redo();

        void Clear();

        bool CanUndo();

        bool CanRedo();

        string NextUndoDescription();

        string NextRedoDescription();

        string[] AllUndoDescriptions();

        bool InTransaction();
    }
}
