/*
 * Declares a public class whose only member is an empty parameterless constructor.
 */
using System.Security.Cryptography;
using Galmevo.EVLibrary;


namespace Galmevo.SPTunnels.Exports
{
    public class ExportMDCU
    {
        public ExportMDCU()
        {

        }
    }
}
