/*
 * Builds a LeadInLoggerPost from a lead-in. The number and blaster index come from the caller, and
 * the lead-in's EBS logger type is mapped to a LeadInLoggerType.
 */
using Cosmos.PlanLob.Contracts;
using Cosmos.PlanLob.Contracts.Post;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using System;
using EBSLoggerType = Galmevo.CommonDesign.CDDefinitions.EBSLoggerType;

namespace Cosmos.XApi
{
    public static class LeadInLoggerPostDto
    {
        public static LeadInLoggerPost FromLeadin(int number, SPEBSLeadin leadin, int blasterIndex)
        {
            var retVal = new LeadInLoggerPost
            {
                Blaster = blasterIndex,
                Number = number,
                Type = LoggerType(leadin.LoggerType),
            };
            return retVal;
        }

        private static LeadInLoggerType LoggerType(EBSLoggerType loggerType)
        {
            // Types not listed here fall through to the exception, so a new EBSLoggerType value
            // needs a case here before such lead-ins can be posted.
            switch (loggerType)
            {
                // Undefined loggers are sent as spares. Both Galmevo types map to one platform
                // type.
                case EBSLoggerType.UNDEFINED:
                case EBSLoggerType.SPARE: return LeadInLoggerType.Spare;
                case EBSLoggerType.M_GALMEVO_EXH:
                case EBSLoggerType.M_GALMEVO_ELE: return LeadInLoggerType.ExpHl;
                case EBSLoggerType.EVO_WORLD_HV: return LeadInLoggerType.EvoHlp;
            }
            throw new Exception("Logger type not supported");
        }
    }
}
