using QuateLio;
using Galmevo.SPCommon.Classes;
using System.IO;
using System.Linq;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// The members of the blast document that its kinds (the open-pit blast, the tunnel blast)
	/// override: loading and saving of the data file, the quantities export, the hole exceptions
	/// and the consumption of the blast.
	/// </summary>
	public abstract partial class SPBaseBlast
	{
		/// <summary>True when the blast's file was opened read-only.</summary>
		public bool Readonly => GetReadonly();

		/// <summary>
		/// Repairs the links of the blast's items after they were read from a file: every node,
		/// tie and lead-in resolves its references. Blasts that repair more override this.
		/// </summary>
		public virtual void AfterLoading(bool attach)
		{
			foreach (BaseNode node in _Nodes) { node.AfterLoad(); }
			foreach (BaseTie tie in _Ties) { tie.AfterLoad(); }
			foreach (BaseLeadin leadin in _Leadins) { leadin.AfterLoad(); }
		}

		/// <summary>Writes the blast's quantities (explosives, initiation, drilling) as a list.</summary>
		public abstract void ExportQuantitiesList(out MemoryStream aStream);

		/// <summary>Saves the blast into the data file manager's container.</summary>
		protected abstract bool DataFileSave(DataFileMgr mgr, bool recovery);

		/// <summary>
		/// Marks each hole with the given exception. Collar proximity is a property of pairs of
		/// holes, so the proximity calculation marks both holes of each close pair; every other
		/// exception is decided by each hole.
		/// </summary>
		public virtual void SetHoleExceptions(SPHoleException exceptionType, int selectedDeck, int submode)
		{
			var holes = Holes().ToList();
			foreach (BaseHole hole in holes)
				hole.ClearHoleException();

			if (exceptionType == SPHoleException.CollarProximity)
			{
				_ProximityCalc.SetHoleExceptions(exceptionType, selectedDeck, submode);
				return;
			}

			foreach (BaseHole hole in holes)
				hole.SetHoleException((int)exceptionType, submode);
		}

		/// <summary>Adds the design consumption of all items, or of the selected ones, to consumption.</summary>
		public virtual void UpdateConsumption(RMConsumption consumption, bool selectedOnly)
		{
			UpdateConsumption(consumption, selectedOnly ? ItemSelection.Selected : ItemSelection.All, LoadingStateType.Design, true);
		}

		/// <summary>
		/// Adds the consumption of the nodes in the selection (their loading in the given state and
		/// their ties) to consumption; the lead-ins are items of the whole blast and are added only
		/// with includeBlastLevel.
		/// </summary>
		public virtual void UpdateConsumption(RMConsumption consumption, ItemSelection itemSelection, LoadingStateType loadingState, bool includeBlastLevel)
		{
			foreach (BaseNode node in _Nodes)
			{
				if (itemSelection == ItemSelection.Selected && !node.Selected)
					continue;
				if (itemSelection == ItemSelection.Visible && !node.IsVisible())
					continue;
				node.UpdateConsumption(consumption, loadingState);
			}

			if (!includeBlastLevel)
				return;

			foreach (BaseLeadin leadin in _Leadins)
				leadin.UpdateConsumption(consumption);
		}

		/// <summary>Adds the design consumption of the whole blast to consumption.</summary>
		public virtual void UpdateConsumption(RMConsumption consumption)
		{
			UpdateConsumption(consumption, false);
		}
	}
}
