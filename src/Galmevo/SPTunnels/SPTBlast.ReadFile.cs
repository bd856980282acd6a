using System;
using System.Drawing;
using System.IO;
using Calnoza.Utils.IO;
using Galmevo.SPCommon;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// Reads a blast stored on its own (old one-blast file or an imported blast file): the
        /// streams DataFileSave writes, at the root of the file.
        /// </summary>
        public void ReadFile(bool attach)
        {
            ReadFromFolder(attach, "");
        }

        /// <summary>
        /// Reads the blast with the given guid back from a project file, from the
        /// "Blasts/{guid}/" folder that DataFileSave writes.
        /// </summary>
        public void ReadFromFile(bool attach, Guid guid)
        {
            ReadFromFolder(attach, "Blasts/" + guid.ToString("B") + "/");
        }

        void ReadFromFolder(bool attach, string folder)
        {
            try
            {
                _DataFileMgr.BeginRead();

                // SPTunData.Xml holds the file header, attachments, blast header and all entities.
                using (MemoryStream stream = _DataFileMgr.GetStream(folder + "SPTunData.Xml"))
                {
                    if (stream != null)
                    {
                        XmlExtendedReader xReader = new XmlExtendedReader(stream);
                        xReader.AddDefaultClasses(CheckAssemblyForLoad);
                        xReader.ReadRoot(this);
                        xReader.Close();
                    }
                }
                // UI defaults and the thumbnail are optional.
                using (MemoryStream stream = _DataFileMgr.GetStream(folder + "UIDefaults.Xml"))
                {
                    if (stream != null)
                    {
                        XmlExtendedReader xReader = new XmlExtendedReader(stream);
                        xReader.AddDefaultClasses(CheckAssemblyForLoad);
                        xReader.ReadRoot(UIDefaults);
                        xReader.Close();
                    }
                }
                MemoryStream thumb = _DataFileMgr.GetStream(folder + "Thumbnail.jpg");
                if (thumb != null)
                    _DataFileMgr.Thumbnail = new Bitmap(thumb);
            }
            finally
            {
                _DataFileMgr.EndRead();
            }
            AfterLoading(attach);
            Invalidate(SPInvalidationSet.INVLD_ALL);
        }
    }
}
