/*
 * Carries a progress update: how complete the work is, the maximum value and a message for
 * display.
 */
using System;

namespace Galmevo.BML
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public double PercentComplete
        {
            get;
            private set;
        }
        public int MaxValue
        {
            get;
            private set;
        }
        public string Message
        {
            get;
            private set;
        }
        public ProgressChangedEventArgs(double percentComplete, int maxValue, string message)
        {
            PercentComplete = percentComplete;
            MaxValue = maxValue;
            Message = message;
        }
    }
}
