/*
 * Pairs an explosive name taken from an import with a resource ID, and resolves that ID to the
 * matching resource's name through the blast context's resources whenever the ID is set, falling
 * back to an empty name.
 */
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;


namespace Galmevo.SPCommon.Imports {
    internal class ImportExplosiveLookup {
        private string _ExplosiveRID;

        public string ImportExplosiveName { get; }

        public string ExplosiveRID {
            get { return _ExplosiveRID; }
            set { SetRID(value); }
        }

        /// <summary>
        /// if RID was not found, will be set to ""
        /// </summary>
        public string ExplosiveName { get; private set; }

        public ImportExplosiveLookup(string explosiveName, string explRID) {
            ImportExplosiveName = explosiveName;
            SetRID(explRID);
        }

        /// <summary>
        /// An empty ID skips the lookup, and a null result or a ResourceNotFound both leave the
        /// name empty, while any other exception propagates to the caller.
        /// </summary>
        private void SetRID(string rid) {
            _ExplosiveRID = rid;
            if(_ExplosiveRID == "") {
                ExplosiveName = "";
                return;
            }
            try {
                var res = BlastContext.Context.Resources.GetResource(_ExplosiveRID);
                if(res != null) {
                    ExplosiveName = res.Name;
                    return;
                }
            }
            catch(ResourceNotFound) {
            }
            ExplosiveName = "";
        }
    }

}
