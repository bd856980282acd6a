/*
 * Keeps a list of IkonDetUpData along with programmed, format and firmware values. LoggerType
 * always returns Brick and IsSubMSMode always returns false, and their setters discard whatever is
 * assigned.
 */
using System.Collections.Generic;
using static Galmevo.CommonDesign.CDDefinitions;

namespace Galmevo.SPCommon.IkonDigital
{
    public class SPIkonDigitalDataHolder
    {
        List<IkonDetUpData> _UploadedData = new List<IkonDetUpData>();

        public SPIkonDigitalDataHolder()
        {
        }

        public List<IkonDetUpData> UploadedData { get { return _UploadedData; } set { _UploadedData = value; } }
        public EBSLoggerType LoggerType { get { return EBSLoggerType.Brick; } set { } }
        public int  Programmed { get; set; }
        public int Format { get; set; }
        public string Firmware { get; set; }
        public bool IsSubMSMode { get { return false; } set { } }
    }
}
