/*
 * Three-value enum with members All, Visible and Selected and no other logic.
 */
using Calnoza.Utils;
using System.Windows.Forms;

namespace Galmevo.SPReporting
{
    public enum ReportSelection { All, Visible, Selected };
}
