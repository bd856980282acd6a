/*
 * Declares what an owner exposes for its Edev manager, the loading check and hole timing updates.
 */
namespace Galmevo.SPTunnels.Classes
{
    public interface IEdevOwner
    {
        SPTEdevManager EdevManager { get; }
        bool HasEdevLoaded();
        void UpdateHoleTiming();
        void RemoveEbsTiming(bool allHoles);
    }
}
