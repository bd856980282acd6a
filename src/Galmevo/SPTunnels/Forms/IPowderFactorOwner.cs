/*
 * Declares what a powder factor form needs from its owner: rock volume and explosive mass for a
 * polygon and hull, plus the current selection.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;


namespace Galmevo.SPTunnels.Forms
{
    public interface IPowderFactorOwner
    {
        void PowderFactorCalculator(IEnumerable<T3DVector> poly, List<T3DVector> hull, out double rockVolume, 
            out double explosiveMass);
        IEnumerable<BaseEntity> Selected();
    }
}
