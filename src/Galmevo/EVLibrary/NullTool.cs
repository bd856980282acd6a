/*
 * Defines a placeholder tool with an empty name and hint; the button overload stores the button
 * itself and keeps it always visible.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    public class NullTool : BaseTool
    {
        public NullTool()
        {
            _ToolName = "";
            _ToolHint = "";
        }

        public NullTool(BarButtonItem button)
        {
            _ToolName = "";
            _ToolHint = "";
            _Button = button;
            _Button.Visibility = BarItemVisibility.Always;
        }

    }
}
