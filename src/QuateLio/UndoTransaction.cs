using System.Collections.Generic;
using System.Drawing;
using QuateLio;

namespace QuateLio
{
	/// <summary>
	/// Represents a user operation e.g. "move blast hole(s)".  This operation may involve
	/// multiple undo operations (multiple holes, etc.)
	/// </summary>
	public class UndoTransaction
	{
		private string _Description;
		private bool _IsValid;
		private List<UndoOperation> _Undos;
		private UndoOwnerState _OwnerState;
		private UndoTransaction _RedoTransaction;
		private int _TotalSize;

		/// <summary>
		/// Returns true if this transaction has any valid undos
		/// </summary>
		public bool IsValid
		{
			get { return this._IsValid; }
		}

		/// <summary>
		/// Description of the transaction
		/// </summary>
		public string Description
		{
			get { return this._Description; }
		}

		/// <summary>
		/// Get the transaction that will be the undo for this operation
		/// </summary>
		public UndoTransaction RedoTransaction
		{
			get { return _RedoTransaction; }
		}

		/// <summary>
		/// Get the owner of the transaction
		/// </summary>
		public UndoOwnerState OwnerState
		{
			get { return this._OwnerState; }
		}

		/// <summary>
		/// Total size of undo stored in the transaction
		/// </summary>
		public int Size
		{
			get { return this._TotalSize; }
		}

		/// <summary>
		/// List of undo operations 
		/// </summary>
		internal List<UndoOperation> Undos
		{
			get { return this._Undos; }
		}

        /// <summary>
        /// Default constructor for no description or state
        /// </summary>
		public UndoTransaction()
		{
			this._Undos = new List<UndoOperation>();
			this._Description = "operation";
			this._IsValid = false;
		}

		/// <summary>
		/// Constructor for an undo with a description and state,
		/// no associated redo
		/// </summary>
		/// <param name="description">Description of the operation</param>
		/// <param name="ownerState">State for the undo operation</param>
		public UndoTransaction(string description, UndoOwnerState ownerState) : this() 
		{
			this._Description = description;
			this._OwnerState = ownerState;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="description">Description of the operation</param>
		/// <param name="ownerState">State for the undo operation</param>
		/// <param name="redo">Transaction for the redo</param>
		public UndoTransaction(string description, UndoOwnerState ownerState, UndoTransaction redo) : this() 
		{
			this._Description = description;
			this._OwnerState = ownerState;
			this._RedoTransaction = redo;
		}

		/// <summary>
		/// Adds an undo operation to the transaction
		/// </summary>
		/// <param name="anUndo"></param>
		public void AddUndo( UndoOperation anUndo )
		{
			this._Undos.Add(anUndo);
            // The total is kept as a running sum of each operation's size.
            _TotalSize += anUndo.Size;
            // A transaction becomes valid only once it holds at least one undo.
            _IsValid = true;
        }

		/// <summary>
		/// Perform the undo operation
		/// </summary>
		/// <param name="undoMgr">If not null, undo operations are added to this manager object as redos</param>
		/// <returns>New owner state to set owner to</returns>
		public UndoOwnerState Perform( IUndoManager undoMgr, bool makeRedo )
		{
			// Undos run in reverse of the order they were added, so later changes are undone
			// first.
			for (int i = this._Undos.Count - 1; i >= 0; i--)
			{
				UndoOperation anUndo = this._Undos[i];
				anUndo.Perform(undoMgr, makeRedo);
			}
			// Returns the owner state saved when the transaction was built, for the caller to
			// restore.
			return this._OwnerState;
		}

    }
}
