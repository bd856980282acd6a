using Calnoza.WinForms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>Posted when the rock of a material type row of the fragmentation map is changed.</summary>
    public class NotificationRockChanged : NotificationMessage
    {
        public MaterialTypeBaseCaseMap _Map;

        public NotificationRockChanged(MaterialTypeBaseCaseMap map)
            : base()
        {
            _Map = map;
        }
    }
}
