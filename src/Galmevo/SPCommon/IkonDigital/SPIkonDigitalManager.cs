/*
 * Entry points for moving blast data in the ikd format: listing, downloading and uploading through
 * FileService by site and plan ID, plus writing and reading local files. Exports for a whole blast
 * go through SPIkonDigitalFileInterface.GetExportBytes, and exports for a single leadin go through
 * IkonDigitalFileInterface.GetExportBytes. Uploads take the site and plan IDs from the blast
 * header's CosmosSettings.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCosmos.Services;
using Cosmos.Files.Contracts;

namespace Galmevo.SPCommon.IkonDigital
{
    public static class SPIkonDigitalManager
    {
        /// <summary>
        /// The same extension in three forms: bare, with a leading dot, and as a wildcard pattern.
        /// </summary>
        public static string FILE_EXTENSION = "ikd";
        public static string FILE_EXTENSION_WITH_DOT = ".ikd";
        public static string FILE_EXTENSION_WITH_STAR = "*.ikd";

        public async static Task<HelixFileList> GetDesignFileList(Guid siteId, Guid planId)
        {
            return await FileService.GetDesignHelixFileList(siteId, planId);
        }

        public async static Task<HelixFileList> GetActualFileList(Guid siteId, Guid planId)
        {
            return await FileService.GetActualHelixFileList(siteId, planId);
        }

        public async static Task<bool> UploadIkonData(SPEBSLeadin leadin)
        {
            // The leadin's Owner must be an SPBlast; the as cast yields null otherwise, and
            // reading BlastHeader then throws.
            return await FileService.UploadHelix((leadin.Owner as SPBlast).BlastHeader.CosmosSettings.SiteID,
                                            (leadin.Owner as SPBlast).BlastHeader.CosmosSettings.PlanID,
                                            IkonDigitalFileInterface.GetExportBytes(leadin));
        }

        public async static Task<bool> UploadIkonData(SPBlast blast)
        {
            return await FileService.UploadHelix(blast.BlastHeader.CosmosSettings.SiteID, blast.BlastHeader.CosmosSettings.PlanID, SPIkonDigitalFileInterface.GetExportBytes(blast));
        }

        public async static Task<byte[]> DownloadIkonData(Guid siteId, Guid planId, HelixFileListItem file)
        {
            return await FileService.DownloadHelixFile(siteId, planId, file);
        }

        public static void ExportToFile(string filename, SPEBSLeadin leadin)
        {
            File.WriteAllBytes(filename, IkonDigitalFileInterface.GetExportBytes(leadin));
        }

        public static void ExportToFile(string filename, SPBlast blast)
        {
            File.WriteAllBytes(filename, SPIkonDigitalFileInterface.GetExportBytes(blast));
        }

        public static rootIkonDigital ImportFromFile(string filename)
        {
            bool isEbsOrPlan, isSpDataBetter;
            // ReadFile's two flags are discarded, and only the parsed root is returned.
            return IkonDigitalFileInterface.ReadFile(filename, out isEbsOrPlan, out isSpDataBetter);
        }
    }
}
