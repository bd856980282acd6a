using System.Collections.Generic;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Holds the electronic (EBS) detonator data of one logger or encoder: what was uploaded from it,
    /// the dets it logged and the nodes of its harness.
    /// </summary>
    public interface IEBSDataHolder : QuateLio.IUndoDataObject
    {
        List<IkonDetUpData> DetData { get; }

        List<IkonDetUpData> UploadedData { get; }

        int Format { get; }

        int Programmed { get; }

        bool IsSubMSMode { get; }

        CDDefinitions.EBSLoggerType LoggerType { get; }

        IEnumerable<BaseNode> HarnessNodes();

        /// <summary>The Logger II logger record the data came from (null for other loggers).</summary>
        Galmevo.CommonDesign.Classes.rootPatternBlasterLogger BlasterLogger { get; }
    }
}
