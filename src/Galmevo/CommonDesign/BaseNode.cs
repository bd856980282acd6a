/*
 * Models a node (a hole in the messages below) in a graph of ties, with an optional single lead-in
 * and an optional place in a row. Forward ties are those where this node is Node1 and backward
 * ties those where it is Node2; Verify checks both. Link and Unlink add it to and remove it from
 * the row's Holes list, and _Index remembers its slot so an unlink followed by a link puts it back
 * in the same position. Timing values, a program time and a per-horizon program state array are
 * kept, validated and round-tripped through XML. After a move, ties and lead-in are refreshed and
 * notional coordinates are projected into the row's local frame. Most virtual members are defaults
 * for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign
{
	[XSerializable]
	public class BaseNode : BasePoint
	{
		/// <summary>
		/// IsCollarIsFiring treats mean times below this value minus 1, i.e. below 9,999,999, as
		/// firing; it is a public static field, so it can be reassigned at run time.
		/// </summary>
		public static double MAX_FIRING_TIME = 10000000;
		private const int NODE_RANK = 73;

		public int NextValue = -1;
		public int IndexValue = -1;

		/// <summary>
		/// Every tie here must have Node1 equal to this node; Verify reports any that do not.
		/// </summary>
		protected List<BaseTie> _ForwardTies = new List<BaseTie>();
		/// <summary>
		/// Every tie here must have Node2 equal to this node.
		/// </summary>
		protected List<BaseTie> _BackwardTies = new List<BaseTie>();

		public List<BaseTie> ForwardTies => _ForwardTies;
		public List<BaseTie> BackwardTies => _BackwardTies;

		protected BaseNode _OriginNode;
		public BaseNode OriginNode
		{
			get => _OriginNode;
			set => _OriginNode = value;
		}

		/// <summary>
		/// Internal so that BaseLeadin.ReadXml can restore the back-reference without going through
		/// Link.
		/// </summary>
		internal BaseLeadin _Leadin;
		public BaseLeadin Leadin
		{
			get => _Leadin;
			set => _Leadin = value;
		}

		internal BaseRow _Row;
		/// <summary>
		/// Slot in the row's Holes list used by Link; -1 means append. Unlink refreshes it from the
		/// list's current position.
		/// </summary>
		protected int _Index;

		/// <summary>
		/// Position projected into the row's local frame by AfterMove; GetNotionalCoords uses it
		/// only while a row is set.
		/// </summary>
		private T3DVector _NotionalCoords = new T3DVector();

		/// <summary>
		/// Starts undefined; the undefined value is the only allowed negative value in Verify.
		/// </summary>
		protected double _ProgramTime = ISResource.EBS_UNDEF_TIME;

		private int _LoggingException;
		public double NodeMean
		{
			get => _NodeMean;
			set => _NodeMean = value;
		}
		public double NodeNominal
		{
			get => _NodeNominal;
			set => _NodeNominal = value;
		}
		public double NodeVariance
		{
			get => _NodeVariance;
			set => _NodeVariance = value;
		}
		public double MeanTime
		{
			get => _MeanTime;
			set => _MeanTime = value;
		}
		public double NominalTime
		{
			get => _NominalTime;
			set => _NominalTime = value;
		}
		public double Variance
		{
			get => _Variance;
			set => _Variance = value;
		}
		public double ProgramTime
		{
			// Goes through virtual methods so subclasses can change how the program time is
			// stored.
			get => GetProgramTime();
			set => SetProgramTime(value);
		}
		public int HoleFiringSequence
		{
			get => _HoleFiringSequence;
			set => _HoleFiringSequence = value;
		}
		public BaseRow Row
		{
			get => _Row;
			// Assigning a row unlinks from the old row and appends to the end of the new one,
			// through SetPlaceInRow with index -1.
			set => SetRow(value);
		}
		public T3DVector NotionalCoords
		{
			get => GetNotionalCoords();
			set => SetNotionalNodeCoords(value);
		}
		public int RowIndex => GetRowIndex();

		protected double _NodeMean;
		protected double _NodeNominal;
		protected double _NodeVariance;

		protected double _MeanTime;
		protected double _NominalTime;
		protected double _Variance;

		/// <summary>
		/// Indexed by horizon number minus 1; members below take horizon values under 1 to mean all
		/// horizons.
		/// </summary>
		protected HoleProgramState[] _HorizonProgramState = new HoleProgramState[CDDefinitions.MAX_HORIZONS];
		public HoleProgramState[] HorizonProgramState => _HorizonProgramState;

		protected int _HoleFiringSequence;

		protected Guid _Guid;
		public Guid Guid
		{
			get => _Guid;
			set => _Guid = value;
		}

		public int LinkDistance;
		/// <summary>Scratch mark set on nodes already visited by a walk over the links.</summary>
		public bool ProcessedFlag;
		public int PolyOrder;
		public int LoggingException
		{
			get => _LoggingException;
			set => _LoggingException = value;
		}

		public BaseNode()
		{
			ClearHorizonProgramState();
			_LoggingException = 0;
		}
		public BaseNode(BaseEntityOwner owner)
		{
			Owner = owner;
			ClearHorizonProgramState();
			_LoggingException = 0;
		}

		public BaseNode(T3DVector coords, ILayer layer)
			: base(coords, layer)
		{
			ClearHorizonProgramState();
			_LoggingException = 0;
		}

		public virtual bool IsDisconnected()
		{
			return _ForwardTies.Count == 0 && _BackwardTies.Count == 0;
		}

		/// <summary>
		/// The base rule ignores designState: a node is available whenever it has at least one tie.
		/// </summary>
		public virtual bool IsAvailableForVibModels(DesignStateType? designState)
		{
			return !IsDisconnected();
		}

		public virtual void SetInitPointHorizons() { }
		
		public virtual void SetDeckCharges() { }

		public virtual void SwapProducts(string fromRID, BaseResource toRID, RMISSelector toSelector) { }

		public virtual void ApplyProductSubstitutions(RMProductSubstitutions substitutions) { }

		public virtual void FindProductSubstitutions(RMProductSubstitutions substitutions) { }

		/// <summary>Adds the products the node uses to the blast's resources where missing.</summary>
		public virtual void EnsureResourcesFromBlast(RMSelectorMgr resources) { }

		/// <summary>
		/// Horizons 0 and 1 both write the node-wide program time. For the undefined value, horizon
		/// 0 or less clears every horizon, and horizon 3 marks only index 2 as unprogrammed. A
		/// defined value never changes any horizon state.
		/// </summary>
		public virtual void SetHorizonProgramTime(double value, int iHorizon)
		{
			SetInitPointHorizons();
			if (iHorizon <= 1) 
			    _ProgramTime = value;

			if (value == ISResource.EBS_UNDEF_TIME) 
			{
				if (iHorizon < 1)
				{
					ClearHorizonProgramState();
					return;
				}
				_HorizonProgramState[iHorizon - 1] = HoleProgramState.Unprogrammed;
			}
		}

		public virtual void SetLoadingToManual(int horizon)	{ }

		public void SetHorizonToManual(int horizon)
		{
			SetInitPointHorizons();
			// The subclass hook runs before the states are changed, for one horizon or for all.
			SetLoadingToManual(horizon);
			if (horizon < 1)
			{
				for (int hzn = 0; hzn < CDDefinitions.MAX_HORIZONS; hzn++ )
					_HorizonProgramState[hzn] = HoleProgramState.Manual;
				return;
			}
			_HorizonProgramState[horizon - 1] = HoleProgramState.Manual;
		}

		public void SetHorizonToAuto(int horizon)
		{
			SetInitPointHorizons();
			if (horizon < 1)
			{
				for (int hzn = 0; hzn < CDDefinitions.MAX_HORIZONS; hzn++)
					_HorizonProgramState[hzn] = HoleProgramState.Auto;
				return;
			}
			_HorizonProgramState[horizon - 1] = HoleProgramState.Auto;
		}

		public bool HasManualTimes()
		{
			bool hasManualTimes = false;
			for (int hzn = 0; hzn < CDDefinitions.MAX_HORIZONS; hzn++)
			{
				if (_HorizonProgramState[hzn] == HoleProgramState.Manual)
				{
					hasManualTimes = true;
					break;
				}
			}
			return hasManualTimes;
		}

		public int CountTies()
		{
			return _ForwardTies.Count + _BackwardTies.Count;
		}

		public virtual void UpdateConsumption(RMConsumption consumption,
			LoadingStateType loadingState = LoadingStateType.Design) 
		{
			// Actual loading is not counted here. Only forward ties are visited, so a tie joining
			// two nodes is counted once, from its Node1.
			if (loadingState == LoadingStateType.Actual) 
				return;

			for (int i = _ForwardTies.Count - 1; i >= 0; i--) 
				_ForwardTies[i].UpdateConsumption(consumption);
		}

		public virtual void UpdateProductLength()
		{
			for (int i = _ForwardTies.Count - 1; i >= 0; i--)
				_ForwardTies[i].UpdateProductLength();
			for (int i = _BackwardTies.Count - 1; i >= 0; i--)
				_BackwardTies[i].UpdateProductLength();
		}

		public virtual void DeleteSelector(RMISSelector selector) { }

		/// <summary>
		/// Returns 1 if this node ties forward to node, -1 if node ties forward to this one, and 0
		/// otherwise; forward ties are checked first.
		/// </summary>
		public int TiePresent(BaseNode node)
		{
			foreach (BaseTie f in _ForwardTies)
			{
				if (f.Node2 == node)
					return 1;
			}
			foreach (BaseTie f1 in _BackwardTies)
			{
				if (f1.Node1 == node)
					return -1;
			}
			return 0;
		}

		public void SetNotionalNodeCoords(T3DVector acoords)
		{
			// Copies the values into the existing vector rather than keeping the caller's
			// instance.
			_NotionalCoords.AssignData(acoords);

		}

		public void SetPlaceInRow(BaseRow aRow, int aIndex)
		{
			// Unlink must run while the old row is still set, so the node is removed from that
			// row's list before the new row and index are stored and Link inserts it.
			Unlink();
			_Row = aRow;
			_Index = aIndex;
			Link();

		}

		/// <summary>
		/// Returns the hole's row position
		/// </summary>
		public int GetRowNum()
		{
			// Without a row or baseline the node counts as row 1.
			if (_Row == null || _Row.Baseline == null)
				return 1;

			return _Row.GetRowNum();
		}

		/// <summary>
		/// Returns the hole's row position counted from the last row
		/// </summary>
		public int GetReverseRowNum()
		{
			if (_Row == null || _Row.Baseline == null)
				return 1;

			// For example, 5 baseline entries and row number 1 give 5 - 1 + 1 = 5.
			return _Row.Baseline.Count - _Row.GetRowNum() + 1;
		}

		public virtual bool IsPreviousConnection(BaseNode node)
		{
			foreach (BaseTie tie in _BackwardTies)
			{
				if (tie.Node1 == node)
					return true;
			}

			return false;
		}

		public override string ToString()
		{
			return base.ToString();
		}

		#region IXmlSerializable Members

		public override bool CanGroup()
		{
			return false;
		}

		public override void AssignData(object anObj,
			AssignDataType assignType)
		{
			// A source that is not a BaseNode throws only after the base class has already copied
			// its part.
			base.AssignData(anObj, assignType);


			if (!(anObj is BaseNode tmpObj)) 
				throw new ArgumentException(
					"BaseNode.AssignData anObj is not a BaseNode");

			// Private member that satisfies IXmlSerializable criteria
			_OriginNode = tmpObj._OriginNode;
			_Leadin = tmpObj._Leadin;

			_NodeMean = tmpObj._NodeMean;
			_NodeNominal = tmpObj._NodeNominal;
			_NodeVariance = tmpObj._NodeVariance;

			_MeanTime = tmpObj._MeanTime;
			_NominalTime = tmpObj._NominalTime;
			_Variance = tmpObj._Variance;

			_ProgramTime = tmpObj._ProgramTime;
			// The array is cloned so the two nodes do not share horizon state.
			_HorizonProgramState = (HoleProgramState[]) tmpObj._HorizonProgramState.Clone();

			// A clone copies the row and tie lists without touching row membership; other
			// assignments go through the Row setter, which moves the node between row lists only
			// when the row differs, and then refresh tie and lead-in positions.
			if (assignType == AssignDataType.Clone)
			{
				_Row = tmpObj._Row;
				_BackwardTies.CopyList(tmpObj.BackwardTies);
				_ForwardTies.CopyList(tmpObj.ForwardTies);
			}
			else
			{
				if (Row != tmpObj._Row)
					Row = tmpObj._Row;
				UpdateTiePositions();
			}

			_NotionalCoords.AssignData(tmpObj._NotionalCoords);

			_LoggingException = tmpObj._LoggingException;

		}

		/// <summary>
		/// Clears only this node's references; the lead-in and tie objects are left unchanged.
		/// </summary>
		public virtual void ClearAssignedHoleData()
		{
			_Leadin = null;
			_ProgramTime = ISResource.EBS_UNDEF_TIME;
			_BackwardTies.Clear();
			_ForwardTies.Clear();
			ClearHorizonProgramState();
			_LoggingException = 0;
		}

		protected override IList GetCollection()
		{
			return null;
		}

		public override bool Delete(bool withUndo, bool massive)
		{
			// Iterating from the end keeps the indices valid if deleting a tie removes it from
			// this list.
			for (int i = _ForwardTies.Count - 1; i >= 0; i--)
			{
				_ForwardTies[i].Delete(withUndo, massive);
			}
			for (int i = _BackwardTies.Count - 1; i >= 0; i--)
			{
				_BackwardTies[i].Delete(withUndo, massive);
			}

			if (_Leadin != null)
				_Leadin.Delete(withUndo, massive);

			// Ties and lead-in are deleted with the same undo flags before the owner's caches are
			// invalidated and the node itself is deleted.
			Owner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
			Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);

			return base.Delete(withUndo, massive);
		}

		public override void InvalidateCalculations()
		{
			base.InvalidateCalculations();
			Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
			Owner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
			Owner.Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
		}

		public override void InvalidateDisplay()
		{
			base.InvalidateDisplay();
			// A display change also marks this node's hole data for recalculation.
			Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
		}

		public override void Link()
		{
			base.Link();
			// The Contains check stops a repeated Link from adding the node twice. List.Insert
			// throws if _Index is larger than the current hole count.
			if (Row != null && !_Row.Holes.Contains(this))
			{
				if (_Index > -1)
					_Row.Holes.Insert(_Index, this);
				else
					_Row.Holes.Add(this);
			}
		}

		public override void Unlink()
		{
			if (Row != null)
			{
				// The index is recorded before removal so a later Link restores the same slot; -1
				// if the node was not in the list.
				_Index = _Row.Holes.IndexOf(this);
				if (_Index > -1)
					_Row.Holes.RemoveAt(_Index);
			}
			base.Unlink();
		}

		public override void ReadXml(XmlReader reader)
		{
			var rr = reader as XmlExtendedReader;
			base.ReadXml(reader);
			rr.ReadWrapper();

			_NodeMean = rr.ReadDouble("NodeMean");
			_NodeNominal = rr.ReadDouble("NodeNominal");
			_NodeVariance = rr.ReadDouble("NodeVariance");

			_MeanTime = rr.ReadDouble("Mean");
			_NominalTime = rr.ReadDouble("Nominal");
			_Variance = rr.ReadDouble("Variance");
			_ProgramTime = rr.ReadDouble("ProgramTime");
			rr.ReadArray("HorizonProgState", ref _HorizonProgramState);

			// A shorter stored array is padded with Unprogrammed: for example, 4 stored entries
			// with 8 horizons leave indices 4 to 7 unprogrammed.
			if (_HorizonProgramState.Length < CDDefinitions.MAX_HORIZONS)
			{
				var temp = new HoleProgramState[CDDefinitions.MAX_HORIZONS];
				for (int i = 0; i < _HorizonProgramState.Length; i++) 
					temp[i] = _HorizonProgramState[i];
				for (int i = _HorizonProgramState.Length; i < CDDefinitions.MAX_HORIZONS; i++) 
					temp[i] = HoleProgramState.Unprogrammed;
				_HorizonProgramState = temp;
			}
			_NotionalCoords =
				(T3DVector) rr.ReadObjectValue("NotionalCoords");
			// Missing notional coordinates fall back to a copy of Coords.
			if (null == _NotionalCoords)
				_NotionalCoords = new T3DVector(Coords);

			// A missing value reads as 0.
			_LoggingException = rr.ReadInt("LogExcept", 0);

			rr.EndWrapper();
		}

		public override void WriteXml(XmlWriter writer)
		{
				var rw = writer as XmlExtendedWriter;

				base.WriteXml(writer);
				// Values are written in the same order ReadXml reads them; the two must change
				// together.
				rw.WriteWrapper("BaseNode");
				rw.WriteValue("NodeMean", _NodeMean);
				rw.WriteValue("NodeNominal", _NodeNominal);
				rw.WriteValue("NodeVariance", _NodeVariance);
				rw.WriteValue("Mean", _MeanTime);
				rw.WriteValue("Nominal", _NominalTime);
				rw.WriteValue("Variance", _Variance);
				rw.WriteValue("ProgramTime", _ProgramTime);
				rw.WriteArray("HorizonProgState", _HorizonProgramState);
				rw.WriteValue("NotionalCoords", _NotionalCoords);

				rw.WriteValue("LogExcept", _LoggingException);

				rw.EndWrapper();
		}
		#endregion

		#region IEntity Members
		public override void Move(T3DVector offset, int grip)
		{
			base.Move(offset, grip);
		}

		protected override int GetRank()
		{ return NODE_RANK; }

		public override bool Verify(List<string> messages)
		{
			bool ok = base.Verify(messages);

			if (Leadin != null)
				if (Leadin.Node != this)
				{
					messages.Add(string.Format("Hole {0} Leadin not connected",
						GetID()));
					ok = false;
				}

			for (int i = 0; i < _ForwardTies.Count; i++)
				if (_ForwardTies[i].Node1 != this)
				{
					messages.Add(string.Format("Hole {0} Forward tie {1} not connected",
						GetID(), i));
					ok = false;
				}

			for (int i = 0; i < _BackwardTies.Count; i++)
				if (_BackwardTies[i].Node2 != this)
				{
					messages.Add(string.Format("Hole {0} Backward tie {1} not connected",
						GetID(), i));
					ok = false;
				}

			// The negated comparison also rejects NaN, which fails any >= test.
			if ((_ProgramTime != ISResource.EBS_UNDEF_TIME) && !(_ProgramTime >= 0))
			{
				messages.Add(string.Format("Invalid program delay {1} in hole {0}",
					GetID(), _ProgramTime));
				ok = false;
			}

			if (_NodeMean < 0)
			{
				messages.Add(string.Format(
					"Invalid node mean time {1} in hole {0}",
					GetID(), _NodeMean));
				ok = false;
			}

			if (_NodeNominal < 0)
			{
				messages.Add(string.Format(
					"Invalid node nom time {1} in hole {0}",
					GetID(), _NodeNominal));
				ok = false;
			}

			if (_NodeVariance < 0)
			{
				messages.Add(string.Format(
					"Invalid node variance {1} in hole {0}",
					GetID(), _NodeVariance));
				ok = false;
			}

			if (_MeanTime < 0)
			{
				messages.Add(string.Format(
					"Invalid mean time {1} in hole {0}",
					GetID(), _MeanTime));
				ok = false;
			}

			if (_NominalTime < 0)
			{
				messages.Add(string.Format(
					"Invalid nominal mean time {1} in hole {0}",
					GetID(), _NominalTime));
				ok = false;
			}

			if (_Variance < 0)
			{
				messages.Add(string.Format(
					"Invalid variance time {1} in hole {0}",
					GetID(), _Variance));
				ok = false;
			}

			if (Row != null && !_Row.Holes.Contains(this))
			{
				messages.Add(string.Format("Hole {0} invalid row link",
					GetID()));
				ok = false;
			}

			// The row must belong to the same owner as the node.
			if ((Owner != null) && (Row != null) && !Owner.Contains(Row))
			{
				messages.Add(string.Format("Hole {0} orphan row link",
					GetID()));
				ok = false;
			}

			return ok;
		}
		#endregion

		#region BaseEntity Members

		public override void AfterMove()
		{
			base.AfterMove();
			UpdateTiePositions();

			if (null == Row)
				SetNotionalNodeCoords(_Coords);
			else
			{
				// Converts the position into the row's local frame, zeroes local Y and converts
				// back, so local (5, 2, 1) becomes (5, 0, 1) before returning to world
				// coordinates.
				var retTrans = Row.MakeLCSTransform();
				var maxVec = new T3DVector();
				maxVec.AssignData(_Coords);
				retTrans.ApplyInversion(maxVec);
				maxVec.Y = 0;
				retTrans.ApplyTransform(maxVec);
				_NotionalCoords.AssignData(maxVec);
			}
		}

		public override void AfterPaste()
		{
			// A pasted node keeps its row only if its owner contains that row; otherwise the field
			// is cleared without touching any row list.
			if ((null == Owner) || ((_Row != null) && !Owner.Contains(_Row)))
				_Row = null;
		}
		#endregion

		public virtual void UpdateTies()
		{
			UpdateTiePositions();
		}

		protected virtual double GetProgramTime()
		{
			return _ProgramTime;
		}

		protected virtual void SetProgramTime(double time)
		{
			SetInitPointHorizons();
			_ProgramTime = time;
			// Setting the undefined time also resets every horizon to unprogrammed.
			if (time == ISResource.EBS_UNDEF_TIME)
				ClearHorizonProgramState();
		}

		public virtual int GetHoleType()
		{
			return -1;
		}

		public virtual int GetMaterialType()
		{
			return -1;
		}

		public virtual HoleStateType GetHoleState()
		{
			return HoleStateType.All;
		}
		public virtual bool ContainsEBS()
		{
			return false;
		}
		public virtual bool ContainsEBS(DesignStateType designState)
		{
			return false;
		}
		public virtual bool ContainsProgrammedEBS()
		{
			return false;
		}
		public virtual bool ContainsUnProgrammedEBS()
		{
			return false;
		}
		public virtual bool HasPyroSurface()
		{
			return false;
		}
		public virtual bool ContainsMisfire()
		{
			return false;
		}

		public bool IsCollarIsFiring()
		{
			return _MeanTime < MAX_FIRING_TIME - 1;
		}

		public virtual bool HasFiringEvent()
		{
			return ContainsProgrammedEBS() || IsCollarIsFiring();
		}

		public virtual bool HasFiringEvent(DesignStateType designState)
		{
			// Gives the same result as the overload without a design state.
			return ContainsProgrammedEBS() || IsCollarIsFiring();
		}

		public virtual bool IsPartiallyLoaded()
		{
			return false;
		}

		public virtual bool IsLoaded()
		{
			return false;
		}

		public virtual bool HasInHoleFiringEvent()
		{
			return false;
		}

		public virtual bool HasInHoleFiringEvent(DesignStateType designState)
		{
			return false;
		}

		public void ClearHorizonProgramState()
		{
			for (int i = 0; i < CDDefinitions.MAX_HORIZONS; i++)
				_HorizonProgramState[i] = HoleProgramState.Unprogrammed;
		}

		public virtual bool IsInstantaneous()
		{
			return false;
		}

		public string UniqueRowId()
		{
			// Returns an empty string when the node has no row.
			if (_Row == null)
				return "";

			return _Row.GlobalId;
		}

		/// <summary>
		/// Refreshes both tie lists and the lead-in; called after moves and non-clone assignments.
		/// </summary>
		private void UpdateTiePositions()
		{
			for (int i = _ForwardTies.Count - 1; i >= 0; i--)
				_ForwardTies[i].UpdatePosition();

			for (int i = _BackwardTies.Count - 1; i >= 0; i--)
				_BackwardTies[i].UpdatePosition();

			if (_Leadin != null)
				_Leadin.UpdatePosition();
		}

		private void SetRow(BaseRow value)
		{
			SetPlaceInRow(value, -1);
		}

		/// <summary>
		/// Reads the live position in the row list, which can differ from _Index, because _Index is
		/// only refreshed by Unlink.
		/// </summary>
		private int GetRowIndex()
		{
			if (_Row == null)
				return -1;

			return _Row.Holes.IndexOf(this);
		}

		private T3DVector GetNotionalCoords()
		{
			// Returns a new vector each time, so callers cannot change the stored coordinates
			// through the result.
			var ret = new T3DVector();
			if (Row == null)
				ret.AssignData(_Coords);
			else
				ret.AssignData(_NotionalCoords);

			return ret;
		}
	}
}
