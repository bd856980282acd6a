/*
 * Models a lead-in entity that belongs to a single node and takes its position, grip and extent
 * from that node's coordinates. Link and Unlink keep the node's Leadin back-reference pointing at
 * this object, and ReadXml restores that reference directly after loading. The node is saved as an
 * object reference, not a nested copy. Moves and transforms never change coordinates here; they
 * only set MovedFlag, so the lead-in always follows its node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign
{
	[XSerializable]
	public class BaseLeadin : BaseEntity
	{
		/// <summary>
		/// Value returned by GetRank for every lead-in.
		/// </summary>
		private const int LEADIN_RANK = 68;
		private BaseNode _Node;
		public BaseNode Node
		{
			get { return _Node; }
			set { _Node = value; }
		}

		public BaseLeadin()
			: base()
		{ 
		}

		/// <summary>
		/// Owner is copied from the node, so node must not be null: a null node throws on the Owner
		/// access.
		/// </summary>
		public BaseLeadin(BaseNode node)
		{
			_Node = node;
			Owner = node.Owner;
		}

		/// <summary>
		/// BaseNode calls this from its tie-refresh step after the node moves; nothing is
		/// recomputed because the position is always read from the node.
		/// </summary>
		public void UpdatePosition()
		{
			MovedFlag = true;
			InvalidateDisplay();
		}

		public virtual double GetFiringTime()
		{
			return 0;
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

		public override bool CanCopy()
		{
			// Copying is allowed only while the lead-in is attached to a node that is itself
			// selected.
			return _Node != null && _Node.Selected;
		}

		public override void AssignData(object anObj,
			AssignDataType assignType)
		{
			base.AssignData(anObj, assignType);

			// The node is shared with the source, not copied, and the node's own Leadin reference
			// is left untouched.
			if (!(anObj is BaseLeadin tmpData)) 
				throw new ArgumentException(
					"BaseLeadin.AssignData anObj is not a BaseLeadin");

			// Private member that satisfies IXmlSerializable criteria
			_Node = tmpData._Node;
		}

		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);

			// The reader must be an XmlExtendedReader; any other reader gives null here and the
			// next call throws.
			var rr = reader as XmlExtendedReader;
			rr.ReadWrapper();
			_Node = (BaseNode) rr.ReadObjectValue("Node");
			rr.EndWrapper();

			// Sets the internal field on the node directly, so a loaded lead-in is reachable from
			// its node before Link runs.
			if (null != _Node)
				_Node._Leadin = this;
		}

		public override void WriteXml(XmlWriter writer)
		{
			var rw = writer as XmlExtendedWriter;

			base.WriteXml(writer);

			rw.WriteWrapper("BaseLeadin");
			rw.WriteObjectRef("Node", _Node);
			rw.EndWrapper();
		}
		#endregion

		public override void Move(T3DVector offset, int grip)
		{
			return;
		}

		protected override int GetRank()
		{ return LEADIN_RANK; }

		protected override IList GetCollection()
		{
			return null;
		}

		public override bool Delete(bool withUndo, bool massive)
		{
			return base.Delete(withUndo, massive);
		}

		public override void InvalidateCalculations()
		{
			base.InvalidateCalculations();
			// Owner must be set; a lead-in change invalidates timing and hookup for the whole
			// owner.
			Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
			Owner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
		}

		public override void Link()
		{
			base.Link();
			if (null != _Node)
				_Node.Leadin = this;
		}

		public override void Unlink()
		{
			base.Unlink();
			// Clears the node's reference only if it still points here, so a node already given
			// another lead-in keeps it.
			if (null != _Node && _Node.Leadin == this)
				_Node.Leadin = null;
		}

		public override T3DVector GetOrigin()
		{
			if (_Node != null)
				return _Node.Coords;
			else
				return new T3DVector(0, 0, 0);
		}

		public override IEnumerable<T3DVector> Grips()
		{
			// Always yields exactly one grip, null when detached, to match GripCount returning 1.
			yield return _Node == null ? null : _Node.Coords;
		}

		public override T3DVector GetGrip(int grip)
		{
			if (_Node != null)
				return _Node.Coords;
			else
				return null;
		}

		public override int GripCount()
		{
			return 1;
		}

		public override void TransformMove(T3DTransform aMoveTrans, double scale,
			double angle, T3DTransform rotate, bool provUndo)
		{
			MovedFlag = true;
		}

		public override IEnumerable<T3DVector> GetExtentPoints()
		{
			if (_Node != null)
				yield return _Node.Coords;
		}

		public override bool Verify(List<string> messages)
		{
			bool ok = base.Verify(messages);

			if (null == _Node)
			{
				messages.Add(string.Format("Leadin {0} not connected", GetID()));
				ok = false;
			}

			// Checks the reverse link, so a lead-in whose node points to a different lead-in also
			// fails.
			if (null != _Node && _Node.Leadin != this)
			{
				messages.Add(string.Format("Leadin {0} not connected", GetID()));
				ok = false;
			}

			return ok;
		}

		public virtual void UpdateConsumption(RMConsumption consumption)
		{

		}


	}
}
