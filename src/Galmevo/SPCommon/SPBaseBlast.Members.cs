using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast
    {
        /// <summary>
        /// Map transform of the blast (a new blast has one, unset); SPBlast reads and writes it with the file.
        /// </summary>
        protected EVSpatialTransform _SpatialTransform = new EVSpatialTransform();

        /// <summary>
        /// Flag codes of an uploaded i-kon detonator record (IkonDetUpData.Flag). Where BaseHole
        /// has a FLAG_ code for the state, that code is used.
        /// </summary>
        private static class IkonFlag
        {
            public const byte Nonelectric = BaseHole.FLAG_NOHOLE;
            public const byte NoStatus = BaseHole.FLAG_NOLOG;
            public const byte Deleted = BaseHole.FLAG_DELETED;
            public const byte Detonated = 22;
            public const byte ExtraDet = BaseHole.FLAG_EXTRADET;
            public const byte ExtraHole = BaseHole.FLAG_EXTRAHOLE;
            public const byte ExtraDeletedHole = 34;
            public const byte LoggerIIError = BaseHole.FLAG_CANNOTLOG;
            public const byte SetupError = BaseHole.FLAG_NOPROG;
            public const byte UnknownError = BaseHole.FLAG_NOTLOGGED;
        }

        /// <summary>
        /// Expanded flag codes of an uploaded detonator record (IkonDetUpData.ExtraFlag).
        /// </summary>
        private static class ExpandedIkonFlag
        {
            public const byte ExtraDeletedHole = 16;
            public const byte ExtraDet = BaseHole.FLAG_EXTRADET;
        }

        // LoggingException bits set on a hole by the upload; the first are those of
        // LoggingExceptionType.
        private const int LOGGINGEXCEPTION_MISSINGHOLE = (int)LoggingExceptionType.ExtraHole;
        private const int LOGGINGEXCEPTION_MISSINGDET = (int)LoggingExceptionType.ExtraDet;
        private const int LOGGINGEXCEPTION_EXTRADELETEDHOLE = (int)LoggingExceptionType.Deleted;
        private const int LOGGINGEXCEPTION_MISSINGSTATUS = 0x80;
        private const int LOGGINGEXCEPTION_MISSINGLOGGERIISTATUS = 0x100;
        private const int LOGGINGEXCEPTION_NONEXHOLE = 0x200;
        private const int LOGGINGEXCEPTION_DETONATEDHOLE = 0x400;
        private const int LOGGINGEXCEPTION_DRILLEDHOLE = 0x800;

        /// <summary>
        /// The wireless DRX IDs set on the hole's initiation points.
        /// </summary>
        private static IEnumerable<string> GetWirelessDrxIDs(BaseHole hole)
        {
            return hole.Loading.InitPoints.Select(x => x.DrxID).Where(x => !string.IsNullOrEmpty(x));
        }

        /// <summary>
        /// The wireless booster IDs set on the hole's initiation points.
        /// </summary>
        private static IEnumerable<string> GetWirelessBoosterIDs(BaseHole hole)
        {
            return hole.Loading.InitPoints.Select(x => x.BoosterID).Where(x => !string.IsNullOrEmpty(x));
        }
    }
}
