/*
 * Declares what a void ratio form needs from its owner: rock and void areas for a polygon and void
 * holes, per-type void flags and the selection.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    public interface IVoidCalculatorOwner
    {
        void CalculateVoidRatio(List<T3DVector> aPoly, List<SPTHole> aVoids, out double RockArea, out double VoidArea);
        bool[] HoleTypeVoid { get; }
        IEnumerable<BaseEntity> Selected();
    }
}
