/*
 * Keeps undo and redo history as two lists of UndoTransaction, newest at index 0, for an owner
 * that hands out and restores system state through IUndoOwnerState. Changes are grouped by
 * BeginTransaction and CommitTransaction pairs that may nest, and callers record them in between
 * through the MarkFor*Undo methods. Only the outermost commit pushes the transaction onto the undo
 * list, trims that list by count and total size, and clears redo. Undo pops a transaction, wraps
 * it in a new redo transaction and performs it, and Redo later pushes the wrapped transaction
 * back. After each change the owner is told through UpdateUndoState.
 */
using Calnoza.WinForms;
using QuateLio.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuateLio
{
	public class UndoManager : IUndoManager
	{
		/// <summary>
		/// Undo history with the most recent transaction at index 0; trimming removes from the end,
		/// so the oldest go first.
		/// </summary>
		private List<UndoTransaction> _Undos;
		/// <summary>
		/// Redo history, also newest first; it is emptied whenever a new valid transaction is
		/// committed.
		/// </summary>
		private List<UndoTransaction> _Redos;

		/// <summary>
		/// Transaction being built; it is non-null exactly while a transaction is open, which is
		/// what InTransaction reports.
		/// </summary>
		private UndoTransaction _DefaultTransaction;
		/// <summary>
		/// Redo transaction for the undo in progress; the MarkFor*Redo methods append to it, and
		/// only Undo assigns it.
		/// </summary>
		private UndoTransaction _DefaultRedo;
		/// <summary>
		/// Nesting depth of BeginTransaction calls; the transaction is finalized when it drops back
		/// to zero.
		/// </summary>
		private int _DefaultUndoLevel;

		private IUndoOwnerState	_Owner;

		private int _UndoStackSize;
		/// <summary>
		/// Running sum of Size over the transactions in _Undos, compared against _MaxTotalSize when
		/// committing.
		/// </summary>
		private int _TotalSize;
		private int _MaxTotalSize;

		/// <summary>
		/// Changing either limit does not trim at once; trimming only runs on the next outermost
		/// commit.
		/// </summary>
		public int UndoStackSize { get { return _UndoStackSize; } set { _UndoStackSize = value; } }
		public int MaxTotalSize { get { return _MaxTotalSize; } set { _MaxTotalSize = value; } }
		public enum AssignDataType
		{
			Clone,
			Undo
		};

		/// <summary>
		/// True while Undo or Redo is performing a transaction; reset in a finally block so an
		/// exception cannot leave it set.
		/// </summary>
		private bool _InUndo;
		public bool InUndo { get { return _InUndo; } }

		public UndoManager ()
		{
			_Undos = new List<UndoTransaction>();
			_Redos = new List<UndoTransaction>();
			_DefaultUndoLevel = 0;
			_UndoStackSize = 100;
			_MaxTotalSize = 100000000;
			_InUndo = false;
		}

		public UndoManager(IUndoOwnerState owner)
		{
			_Undos = new List<UndoTransaction>();
			_Redos = new List<UndoTransaction>();
			_DefaultUndoLevel = 0;
			_Owner = owner;
			_UndoStackSize = 100;
			_MaxTotalSize = 100000000;
			_InUndo = false;
		}

		public bool InTransaction()
		{
			return (_DefaultTransaction != null);
		}

		public void BeginTransaction(string description)
		{
			// Only the outermost begin creates the transaction and snapshots the owner's state, so
			// the description passed to a nested begin is ignored.
			if (_DefaultTransaction == null)
			{
				_DefaultTransaction = new UndoTransaction(description, _Owner.GetSystemState());
				_DefaultUndoLevel = 0;
			}

			_DefaultUndoLevel ++;
		}

		public void CommitTransaction()
		{
			// Committing with nothing open is tolerated and only resets the level.
			if (!InTransaction())
			{
				_DefaultUndoLevel = 0;
				return;
			}

			if (_DefaultUndoLevel <= 0)
				throw new InvalidOperationException("Attempt to commit undo transaction without a begin transaction");

			_DefaultUndoLevel --;

			// Nested commits only decrement; the commit that brings the level to 0 finalizes the
			// transaction.
			if ((_DefaultTransaction != null) && (_DefaultUndoLevel == 0))
			{
				// An invalid transaction is dropped without touching either list, so the redo
				// history survives.
				if (_DefaultTransaction.IsValid)
				{
					_Undos.Insert(0, _DefaultTransaction);
						_TotalSize += _DefaultTransaction.Size;

					// Count limit first: with the default of 100, pushing a 101st transaction
					// drops the oldest one.
					while (_Undos.Count > _UndoStackSize)
					{
						UndoTransaction Trans = _Undos[_Undos.Count-1];
						_Undos.RemoveAt(_Undos.Count-1);
						_TotalSize -= Trans.Size;
					}

					// Then the oldest are dropped while the total exceeds the maximum, but the
					// newest always stays, even one whose own size is above the limit.
					while ((_Undos.Count > 1) && (_TotalSize > _MaxTotalSize))
					{
						UndoTransaction Trans = _Undos[_Undos.Count-1];
						_Undos.RemoveAt(_Undos.Count-1);
						_TotalSize -= Trans.Size;
					}
					
					_Redos.Clear();

					if (_Owner != null)
						_Owner.UpdateUndoState(true);
				}

				_DefaultTransaction = null;
			}
		}

		public void AbortTransaction()
		{
			if (!InTransaction())
			{
				_DefaultUndoLevel = 0;
				return;
			}

			if (_DefaultUndoLevel <= 0)
				throw new InvalidOperationException("Attempt to abort undo transaction without a begin transaction");

			// Rolls back the changes recorded so far by performing the transaction backwards and
			// restoring the state it returns; an empty transaction needs no rollback.
			if ((_DefaultTransaction != null) && (_DefaultTransaction.Undos.Count > 0))
			{
				UndoOwnerState PrevState = _DefaultTransaction.Perform(this, false);
				_Owner.SetSystemState(PrevState);

				if (_Owner != null)
					_Owner.UpdateUndoState(false);
			}

			// Unlike commit, abort closes every nesting level at once.
			_DefaultTransaction = null;
			_DefaultUndoLevel = 0;
		}

		public bool Undo()
		{
			// An open transaction is forced closed: setting the level to 1 makes the following
			// commit the outermost, so pending changes are pushed if valid and become the
			// transaction undone below.
			if (_DefaultTransaction != null)
			{
				_DefaultUndoLevel = 1;
				CommitTransaction();
			}

			if (_Undos.Count == 0)
				return false;

			_InUndo = true;

			try
			{
				UndoTransaction Undo = _Undos[0];
					_TotalSize -= Undo.Size;
				_Undos.RemoveAt(0);

				// The redo transaction captures the current state before the undo runs and keeps a
				// link to the transaction being undone, which Redo puts back on the undo list.
				_DefaultRedo = new UndoTransaction(Undo.Description, _Owner.GetSystemState(), Undo);

				// This manager is passed to Perform, and the MarkFor*Redo methods write into
				// _DefaultRedo, which was assigned just above.
				UndoOwnerState PrevState = Undo.Perform(this, true);
					_Owner.SetSystemState(PrevState);

				_Redos.Insert(0, _DefaultRedo);

				// With no undos left the running size is reset to zero, so it cannot drift.
				if (_Undos.Count == 0)
					_TotalSize = 0;

				if (_Owner != null)
					_Owner.UpdateUndoState(false);

				return true;
			}
			finally
			{
				_InUndo = false;
			}
		}

		public bool Redo()
		{
			if (_Redos.Count == 0)
				return false;

			_InUndo = true;

			try
			{
				UndoTransaction Redo = _Redos[0];
					_Redos.RemoveAt(0);
				// Performed with false, matching the direction used by AbortTransaction, and the
				// returned state is restored on the owner.
				UndoOwnerState PrevState = Redo.Perform(this, false);

				_Owner.SetSystemState(PrevState);

				_Undos.Insert(0, Redo.RedoTransaction);
					_TotalSize += Redo.Size;

				if (_Owner != null)
					_Owner.UpdateUndoState(false);

				return true;
			}
			finally
			{
				_InUndo = false;
			}
		}

		/// <summary>
		/// Leaves any open transaction and its nesting level untouched.
		/// </summary>
		public void Clear()
		{
			_Undos.Clear();
			_Redos.Clear();
			_TotalSize = 0;
			_InUndo = false;

			if (_Owner != null)
				_Owner.UpdateUndoState(false);
		}

		public bool CanUndo()
		{
			return (_Undos.Count > 0);
		}

		public bool CanRedo()
		{
			return (_Redos.Count > 0);
		}

		public string NextUndoDescription()
		{
			if (CanUndo())
				return _Undos[0].Description;
			return "";
		}

		public string NextRedoDescription()
		{
			if (CanRedo())
				return _Redos[0].Description;
			return "";
		}

		public string[] AllUndoDescriptions()
		{
			string[] Descs = new string[_Undos.Count];

			for (int Scan = 0; Scan < _Undos.Count; Scan ++)
				Descs[Scan] = _Undos[Scan].Description;

			return Descs;
		}

		/// <summary>
		/// Newest first; with 5 undos the array has 5 entries, with 30 it has 20.
		/// </summary>
		public string[] Last20UndoDescriptions()
		{
			string[] Descs = new string[Math.Min(20, _Undos.Count)];

			for (int Scan = 0; Scan < Math.Min(20, _Undos.Count); Scan ++)
				Descs[Scan] = _Undos[Scan].Description;

			return Descs;
		}

		/// <summary>
		/// Generate an undo transaction for adding an object
		/// </summary>
		/// <param name="anObj">Added object</param>
		public void MarkForAddUndo(IUndoDataObject anObj)
		{
			// With nothing open, a transaction is opened implicitly at level 1 and left open until
			// a later commit, or an Undo, closes it.
			if (_DefaultTransaction == null)
			{
				BeginTransaction(StrResources.stAddItem);
				if (AppUtils.AppTestConfiguration != AppUtils.TestConfiguration.Alpha)
					MessageBox.Show("Warning: Call to Mark object for undo while not in undo transaction. Please report the warning");
			}

			_DefaultTransaction.AddUndo(UndoOperation.MakeUndoForAdd(anObj));
		}

		/// <summary>
		/// Generate undo transaction for deleting an object
		/// </summary>
		/// <param name="anObj">deleted object</param>
		public void MarkForDeleteUndo(IUndoDataObject anObj)
		{
			if (_DefaultTransaction == null)
			{
				BeginTransaction(StrResources.stDeleteItem);
				if (AppUtils.AppTestConfiguration != AppUtils.TestConfiguration.Alpha)
					MessageBox.Show("Warning: Call to Mark object for delete while not in undo transaction. Please report the warning");
			}

			_DefaultTransaction.AddUndo(UndoOperation.MakeUndoForDelete(anObj));
		}

		/// <summary>
		/// Gernerate Undo transaction for editing an object
		/// </summary>
		/// <param name="anObj">Edited object</param>
		public void MarkForEditUndo(IUndoDataObject anObj)
		{
			if (_DefaultTransaction == null)
			{
				BeginTransaction(StrResources.stEditItem);
				if (AppUtils.AppTestConfiguration != AppUtils.TestConfiguration.Alpha)
					MessageBox.Show("Warning: Call to Mark object for edit while not in undo transaction. Please report the warning");
			}

			_DefaultTransaction.AddUndo(UndoOperation.MakeUndoForEdit(anObj));
		}

		/// <summary>
		/// Generate redo for adding an oject
		/// </summary>
		/// <param name="anObj">Object that added</param>
		public void MarkForAddRedo(IUndoDataObject anObj)
		{
			// Records into the redo transaction built by Undo rather than into the open edit
			// transaction.
			_DefaultRedo.AddUndo(UndoOperation.MakeUndoForAdd(anObj));
		}

		/// <summary>
		/// Generate redo for deleting an object
		/// </summary>
		/// <param name="anObj">Deleted object</param>
		public void MarkForDeleteRedo(IUndoDataObject anObj)
		{
			_DefaultRedo.AddUndo(UndoOperation.MakeUndoForDelete(anObj));
		}

		/// <summary>
		/// Generate redo for editing an object
		/// </summary>
		/// <param name="anObj">Edited object</param>
		public void MarkForEditRedo(IUndoDataObject anObj)
		{
			_DefaultRedo.AddUndo(UndoOperation.MakeUndoForEdit(anObj));
		}

		/// <summary>
		/// Verify the undo structure is valid
		/// </summary>
		/// <param name="messages">Verification messages</param>
		/// <returns>True if no problems detected</returns>
		public bool Verify(List<string> messages)
		{
			// Collects every problem found rather than stopping at the first one.
			bool Result = true;

			// Checks the nesting counter: it must not be negative, and it must not be positive
			// when no transaction is open.
			if (_DefaultUndoLevel < 0)
			{
				messages.Add(string.Format("Default undo level is invalid {0}", _DefaultUndoLevel));
				Result = false;
			}

			if ((_DefaultTransaction == null) && (_DefaultUndoLevel > 0))
			{
				messages.Add(string.Format("Default transaction missing undo level is {0}", _DefaultUndoLevel));
				Result = false;
			}

			// Verify undos

			foreach (UndoTransaction Trans in _Undos)
			{
				// Transactions on the undo list must hold an owner state and must not carry a redo
				// link.
				if (Trans.OwnerState == null)
				{
					messages.Add("Null owner state in undo");
					Result = false;
				}

				if (Trans.RedoTransaction != null)
				{
					messages.Add("Non null redo transaction in undo transaction");
					Result = false;
				}

				foreach (UndoOperation Op in Trans.Undos)
				{
					switch (Op.UndoType)
					{
						case UndoOperation.UndoOperationType.Add:
						{
							if (Op.OriginalObj == null)
							{
								messages.Add("Missing original entity link in add undo");
								Result = false;
							}
							break;
						}
						case UndoOperation.UndoOperationType.Delete:
						{
							if (Op.OriginalObj == null)
							{
								messages.Add("Missing original entity link in delete undo");
								Result = false;
							}
							// A delete that records a parent list also needs a non-negative
							// position in it.
							if ((Op.ParentList != null) && (Op.ParentIndex < 0))
							{
								messages.Add(string.Format("Invalid parent index in delete undo {0}", Op.ParentIndex));
								Result = false;
							}
							break;
						}
						case UndoOperation.UndoOperationType.Edit:
						{
							if (Op.OriginalObj == null)
							{
								messages.Add("Missing original entity link in edit undo");
								Result = false;
							}
							if (Op.OriginalData == null)
							{
								messages.Add("Missing original data copy in edit undo");
								Result = false;
							}

							break;
						}
						// A Nothing operation counts as a fault wherever it appears.
						case UndoOperation.UndoOperationType.Nothing:
						{
							messages.Add("Invalid undo operation (Nothing type)");
							Result = false;
							break;
						}
					}
				}
			}

			foreach (UndoTransaction Trans in _Redos)
			{
				if (Trans.OwnerState == null)
				{
					messages.Add("Null owner state in undo");
					Result = false;
				}

				// Every redo transaction must keep its link to the undo transaction it wraps,
				// since Redo pushes that link back onto the undo list.
				if (Trans.RedoTransaction == null)
				{
					messages.Add("Null undo transaction in redo transaction");
					Result = false;
				}

				foreach (UndoOperation Op in Trans.Undos)
				{
					switch (Op.UndoType)
					{
						case UndoOperation.UndoOperationType.Add:
						{
							if (Op.OriginalObj == null)
							{
								messages.Add("Missing original entity link in add redo");
								Result = false;
							}
							if ((Op.ParentList != null) && (Op.ParentIndex < 0))
							{
								messages.Add(string.Format("Invalid parent index in delete undo {0}", Op.ParentIndex));
								Result = false;
							}
							break;
						}
						case UndoOperation.UndoOperationType.Delete:
						{
							if (Op.OriginalObj == null)
							{
								messages.Add("Missing original entity link in delete redo");
								Result = false;
							}
							if ((Op.ParentList != null) && (Op.ParentIndex < 0))
							{
								messages.Add(string.Format("Invalid parent index {0} in delete redo", Op.ParentIndex));
								Result = false;
							}
							break;
						}
						case UndoOperation.UndoOperationType.Edit:
						{
							if (Op.OriginalObj == null)
							{
								messages.Add("Missing original entity link in edit redo");
								Result = false;
							}
							if (Op.OriginalData == null)
							{
								messages.Add("Missing original data copy in edit redo");
								Result = false;
							}

							break;
						}
						case UndoOperation.UndoOperationType.Nothing:
						{
							messages.Add("Invalid redo operation (Nothing type)");
							Result = false;
							break;
						}
					}
				}
			}

			return Result;
		}
	}
}
