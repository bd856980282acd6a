/*
 * Callback signature that hands an Exception to a reporting handler.
 */
using System;

namespace Calnoza.WinForms
{
    public delegate void ReportExceptionDelegate(Exception ex);
}
