/*
 * Reports the outcome of creating a blast fragment: either the fragment with the file it was
 * written to, or the exception that stopped it.
 */
using System;
using Galmevo.BMLLib;

namespace Galmevo.BML
{
    public class FragmentCreatedEventArgs : EventArgs
    {
        public Bml BlastFragment
        {
            get;
            private set;
        }
        public string FragmentFile
        {
            get;
            internal set;
        }
        public Exception Error
        {
            get;
            private set;
        }
        public FragmentCreatedEventArgs(Bml fragment, string fragFile)
        {
            BlastFragment = fragment;
            FragmentFile = fragFile;
        }
        /// <summary>
        /// On failure only Error is set, so BlastFragment and FragmentFile stay null.
        /// </summary>
        public FragmentCreatedEventArgs(Exception error)
        {
            Error = error;
        }
    }
}
