/*
 * Extension method that copies a PlanNote field by field into a CosmosPlanNote.
 */
using Cosmos.Holes.Contracts.Get;
using Galmevo.SPCommon.Cosmos.XApi;

namespace Cosmos.XApi
{
    public static class PlanNoteDto
    {
        public static CosmosPlanNote ToShotplus(this PlanNote note)
        {
            // ReadFromCosmos is set to true on every converted note. No input field feeds it, so
            // it marks notes that came through this conversion.
            var retVal = new CosmosPlanNote()
            {
                DeviceId = note.DeviceId,
                DeviceName = note.DeviceName,
                EquipmentName = note.EquipmentName,
                Id = note.Id,
                IsDeleted = note.IsDeleted,
                Note = note.Note,
                PlanId = note.PlanId,
                SiteId = note.SiteId,
                TimeOccurred = note.TimeOccurred,
                TimeReceived = note.TimeReceived,
                UserName = note.UserName,
                ReadFromCosmos = true,
            };
            return retVal;
        }
    }
}
