using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign
{
    public partial class BaseHole
    {
        /// <summary>
        /// Adds to the blast's resources every product the hole's design and actual loadings use
        /// that the blast does not hold yet (after a substitution brought in new products).
        /// </summary>
        public override void EnsureResourcesFromBlast(RMSelectorMgr resources)
        {
            EnsureLoadingResources(Loading, resources);
            EnsureLoadingResources(ActualLoading, resources);
        }

        /// <summary>
        /// Adds the explosives of the loading's decks and the primers and detonators of its
        /// initiation points to resources where missing; products already held are kept.
        /// </summary>
        internal static void EnsureLoadingResources(HoleLoading loading, RMSelectorMgr resources)
        {
            if (loading == null) return;
            foreach (HoleLoadingDeck deck in loading.Decks)
            {
                if (deck.Explosive != null)
                    resources.AddResource(deck.Explosive, false);
            }
            foreach (InitiationPoint point in loading.InitPoints)
            {
                if (point.Primer != null)
                    resources.AddResource(point.Primer, false);
                if (point.Drx != null)
                    resources.AddResource(point.Drx, false);
            }
        }
    }
}
