/*
 * Copies the five fields of a service job-list item into a display object; every value is fixed at
 * construction except _Status, which keeps a public setter and can be changed afterwards.
 */
using Utils = QuateLio;
using System;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>
    /// Data class for formatted job management info
    /// </summary>
    public class AVMJobsDataDisplay
    {
        public string _GlobalID { get; }
        public DateTime _DateSubmitted { get; }
        public string _Description { get; }
        public string _ResultMsg { get; }
        public int _Status { get; set; }

        public AVMJobsDataDisplay(QuateLio.BlueBlisWebService.AVMJobsListItem job)
        {
            _GlobalID = job._GlobalID;
            _DateSubmitted = job._DateSubmitted;
            _Description = job._Description;
            _ResultMsg = job._ResultMsg;
            _Status = job._Status;
        }
    }
}
