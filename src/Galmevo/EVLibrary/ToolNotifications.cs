using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>Posted when the real world coordinates under the mouse change.</summary>
    public class NotifyMouseRealCoords : NotificationMessage
    {
        public double X;
        public double Y;
        public double Z;

        public NotifyMouseRealCoords(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>Posted by a tool manager when its current tool changes.</summary>
    public class NotifyToolChanged : NotificationMessage
    {
        public ToolManager _ToolManager;
        public BaseTool _NewTool;

        public NotifyToolChanged(ToolManager toolManager, BaseTool newTool)
        {
            _ToolManager = toolManager;
            _NewTool = newTool;
        }
    }

    /// <summary>Posted when the layers (added, removed, visibility) have changed.</summary>
    public class NotifyLayersUpdated : NotificationMessage
    {
    }

    /// <summary>Posted when the views should update from their data.</summary>
    public class NotificationUpdate : NotificationMessage
    {
    }
}
