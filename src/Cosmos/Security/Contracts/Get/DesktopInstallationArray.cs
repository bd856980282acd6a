/*
 * Wraps DesktopInstallation entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class DesktopInstallationArray
    {
        public List<DesktopInstallation> Installations { get; set; } = new List<DesktopInstallation>();
    }
}
