/*
 * Defines undo and redo management: changes are marked for add, delete or edit inside a described
 * transaction that is then committed or aborted.
 */
namespace QuateLio;

public interface IUndoManager
{
	/// <summary>
	/// Each change kind has matching undo and redo mark methods.
	/// </summary>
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

	/// <summary>
	/// The CanUndo and CanRedo queries let callers check before calling Undo or Redo, which also
	/// return a bool.
	/// </summary>
	bool CanUndo();
	bool CanRedo();
	string NextUndoDescription();
	string NextRedoDescription();
	string[] AllUndoDescriptions();
	/// <summary>
	/// Unlike AllUndoDescriptions, this returns at most the last twenty descriptions.
	/// </summary>
	string[] Last20UndoDescriptions();

	bool InTransaction();
	bool InUndo { get; }
}
