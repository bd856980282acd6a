using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// A serial port in a port list: shown as "COMn", its payload is the port number n.
    /// </summary>
    public class CommPortItem : ListItemHelper<int>
    {
        public CommPortItem(int port) : base("COM" + port, port)
        {
        }
    }
}
