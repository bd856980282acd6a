/*
 * Runs the activate, refresh and release calls of the activation web service for a product key and
 * reports how each went. Each method creates a CopyProtection and calls SetInstallationID before
 * it builds or reads any request data. It then encodes a binary block as text and sends it with
 * the key. The reply text is parsed as XML, and its standard reason code and message are handed
 * back through the out parameters.
 */
using System;
using QuateLio.WebServiceConnector;
using System.Xml;
using Calnoza.Utils;
using QuateLio;
using Galmevo.Protection;


namespace Galmevo.Protection
{
    public class TestProtection
    {
        public static bool TestPerformActivation(string productKey, out int ireason, out string errorMsg)
        {
            #region Activation Request
            CopyProtection pc = new CopyProtection();
            pc.SetInstallationID();
            ActivationRequest actRequest = pc.MakeNewActivateRequest();
            string reqStr;
            // Encodes 20 bytes (five uints) of the activation request block into reqStr.
            CopyProtection.EncodeBlock(sizeof(uint) * 5, 4, actRequest.data, out reqStr);
            #endregion
            string XMLResult;
            string result = WebService.PerformActivation(productKey, reqStr, "John", "Smith", "john.smith@company.example", "Example Corp",
                Environment.MachineName, Environment.UserName, out XMLResult);
            // The reply is made XML-compliant and parsed; the returned bool and both out values
            // come straight from reading its standard response codes.
            XmlElement xmlDoc = QuateLio.Utilities.CreateXMLDocument(QuateLio.Utilities.MakeXMLCompliant(result));
            return QuateLio.Utilities.GetStandardResponseCodes(xmlDoc, out ireason, out errorMsg);
        }

        public static bool TestRefreshActivation(string productKey, out int ireason, out string errorMsg)
        {
            #region Activation Request
            CopyProtection pc = new CopyProtection();
            pc.SetInstallationID();
            ActivationRequest actRequest = pc.MakeNewActivateRequest();
            string reqStr;
            CopyProtection.EncodeBlock(sizeof(uint) * 5, 4, actRequest.data, out reqStr);
            #endregion
            string XMLResult;
            // Refresh sends the same 20-byte request as activation, but with only the user name
            // and no contact details.
            string result = WebService.RefreshActivation(productKey, reqStr, Environment.UserName, out XMLResult);
            XmlElement xmlDoc = QuateLio.Utilities.CreateXMLDocument(QuateLio.Utilities.MakeXMLCompliant(result));
            return QuateLio.Utilities.GetStandardResponseCodes(xmlDoc, out ireason, out errorMsg);
        }

        public static bool TestReleaseActivation(string productKey, out int ireason, out string errorMsg)
        {
            #region Activation Request
            CopyProtection pc = new CopyProtection();
            pc.SetInstallationID();
            string reqStr;
            // Release sends only the installation ID as 16 bytes (four uints), not a full
            // activation request.
            CopyProtection.EncodeBlock(sizeof(uint) * 4, 4, pc._InstallationID, out reqStr);
            #endregion
            string result = WebService.ReleaseActivation(productKey, reqStr, Environment.UserName);
            XmlElement xmlDoc = QuateLio.Utilities.CreateXMLDocument(QuateLio.Utilities.MakeXMLCompliant(result));
            return QuateLio.Utilities.GetStandardResponseCodes(xmlDoc, out ireason, out errorMsg);
        }

    }
}
