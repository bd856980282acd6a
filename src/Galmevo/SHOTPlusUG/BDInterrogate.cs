using System.Windows.Forms;

using QuateLio.Forms;
using QuateLio;

using Calnoza.WinForms;

using Galmevo.SPCommon.Cosmos;
using Cosmos.Security.Contracts;
using Galmevo.SHOTPlusUG.Properties;

namespace Galmevo.SHOTPlusUG
{
    /// <summary>
    /// Class that contains routines for product key and licencing
    /// </summary>
    public class BDInterrogate
    {

        /// <summary> Check product key and set application mode</summary>
        public static bool Interrogate(bool noSplash)
        {
#if DEBUG
            //if we are debugging dont bother checking the product key
            if (System.Diagnostics.Debugger.IsAttached)
                return true;
#endif

            if(!CosmosLicenceMgr.UsingLegacyProductKey)
            {
                CosmosLicenceResult result = CosmosLicenceMgr.VerifyLicence();

                if (result.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.Licensed
                    || result.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.WarnExpiry)
                {
                    return true;
                }
                else if (result.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.InvalidLicence
                    || result.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.ExpiredLicence)
                {
                    return false;
                }
            }

            //check for production or test
            bool testing = (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Production);

            using (var prot = new frmProtectionDlg())
            {
                prot.TrialPeriod = 0;
                prot.NoSplashForm = noSplash;

                if (testing)
                {
                    prot.ProductID = "SPUGPROB";
                    prot.SearchIDs = new[] { "SPUGPROB", "SPUG2PRO" };
                    prot.TrialProductID = "";
                }
                else
                {
                    prot.ProductID = "SPUG2PRO";
                    prot.SearchIDs = new[] { "SPUGPROB", "SPUG2PRO" };
                    prot.TrialProductID = "";
                }

                bool bTrial;
                if (!prot.CheckProtection(out bTrial, false))
                    return false;


                //Determine variant using the running product ID.
                //The prior SPFeatures.Variant setting (which matches the main application based on
                //what the user requested at start up) is not excepted as this always defaults to the
                //enterprise variant. However, if the license key entered is only standard, then the application should act
                //accordingly.
                if (prot.ProductID == "SPUG2STD")
                    SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;
                else if (prot.ProductID == "SPUG2PRM")
                    SPFeatures.Variant = SPFeatures.SPVariant.ShotplusPrem;
                else if (prot.ProductID == "SPUG2PRO" || prot.ProductID == "SPUGPROB")
                    SPFeatures.Variant = SPFeatures.SPVariant.Professional;
                else
                    SPFeatures.Variant = SPFeatures.SPVariant.Shotplus; // default

                AppUtils.LogSession("Product key confirmed version as " + SPFeatures.AppDisplayName);
                return true;
            }
        }

        public static bool SelectLicencingSystem()
        {
            var result = MessageBoxEnh.Show(strResources.stPickLicenceSystem, strResources.stPickLicenceSystemCaption,
                    null,
                    System.Windows.Forms.MessageBoxIcon.Asterisk,
                    new[] { new MessageBoxEnhButton(strResources.stBlastIQLicence, (int)DialogResult.OK, strResources.stBlastIQLicenceHint, true, false),
                    new MessageBoxEnhButton(strResources.stProductKey, (int)DialogResult.Cancel, strResources.stProductKeyHint, false, true) }
                );

            if(result == (int)DialogResult.OK)
            {
                CosmosLicenceMgr.UsingLegacyProductKey = false;

                if (!CosmosLicenceMgr.RequestLicence())
                    return false;
            }
            else
            {
                CosmosLicenceMgr.UsingLegacyProductKey = true;

                if (!BDInterrogate.Interrogate(false))
                    return false;
            }

            return true;
        }

        public static bool CheckForProductKey(bool noSplash, out bool requestBlastIqLicence)
        {
            //check for production or test
            bool testing = (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Production);
            requestBlastIqLicence = false;

            using (var prot = new frmProtectionDlg())
            {
                prot.TrialPeriod = 0;
                prot.NoSplashForm = noSplash;

                if (testing)
                {
                    prot.ProductID = "SPUGPROB";
                    prot.SearchIDs = new[] { "SPUGPROB", "SPUG2PRO" };
                    prot.TrialProductID = "";
                }
                else
                {
                    prot.ProductID = "SPUG2PRO";
                    prot.SearchIDs = new[] { "SPUGPROB", "SPUG2PRO" };
                    prot.TrialProductID = "";
                }

                if (!prot.CheckForProductKey(out requestBlastIqLicence, false))
                    return false;


                //Determine variant using the running product ID.
                //The prior SPFeatures.Variant setting (which matches the main application based on
                //what the user requested at start up) is not excepted as this always defaults to the
                //enterprise variant. However, if the license key entered is only standard, then the application should act
                //accordingly.
                if (prot.ProductID == "SPUG2STD")
                    SPFeatures.Variant = SPFeatures.SPVariant.Shotplus;
                else if (prot.ProductID == "SPUG2PRM")
                    SPFeatures.Variant = SPFeatures.SPVariant.ShotplusPrem;
                else if (prot.ProductID == "SPUG2PRO" || prot.ProductID == "SPUGPROB")
                    SPFeatures.Variant = SPFeatures.SPVariant.Professional;
                else
                    SPFeatures.Variant = SPFeatures.SPVariant.Shotplus; // default

                return true;
            }
        }
    }
}
