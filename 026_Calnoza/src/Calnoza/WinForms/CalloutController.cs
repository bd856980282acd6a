/*
 * Keeps one shared list of floating callouts and, on a 500 ms timer tick, decides which of them to
 * show. Callouts come in through AddCallout, either built from text, owner, anchor and duration or
 * passed ready-made, and are activated at once only when showNow is set. A tick shows nothing
 * while any callout is visible. Otherwise it shows the first callout whose owner holds the focus
 * and that reports NeedsShowing, or else asks focused owners that implement ICalloutHost for a
 * callout of their own. Owners are compared by reference in clean-up, reset and lookup by control.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Calnoza.WinForms
{
    public class CalloutController
    {
        /// <summary>
        /// Instance reads a static field of the nested class, so that controller is created on
        /// first access; the public constructor still allows separate controllers with their own
        /// lists and timers.
        /// </summary>
        public static CalloutController Instance
        {
            get { return Nested.CalloutController; }
        }

        private List<FloatingCallout> _Callouts = new List<FloatingCallout>();
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and OnTimer can touch
        /// controls directly; it stays stopped until Enabled is set true.
        /// </summary>
        private Timer _timer = new Timer();
        private Color _HighlightColor = Color.Red;
        private int _DefaultDuration = 5;
        public CalloutController()
        {
            _timer.Enabled = false;
            _timer.Interval = 500;

            _timer.Tick += new EventHandler(OnTimer);
        }

        /// <summary>
        /// Starting or stopping the timer switches only the automatic showing; AddCallout with
        /// showNow still activates callouts while it is off.
        /// </summary>
        public bool Enabled
        {
            get { return _timer.Enabled; }
            set { _timer.Enabled = value; }
        }

        public int DefaultDuration
        {
            get { return _DefaultDuration; }
            set { _DefaultDuration = value; }
        }

        public Color HighlightColor
        {
            get { return _HighlightColor; }
            set { _HighlightColor = value; }
        }

        public FloatingCallout AddCallout(string text, Control owner, Control anchor, int duration, bool showNow)
        {
            FloatingCallout fc = new FloatingCallout(this, text, owner, anchor, duration);
            AddCallout(fc, showNow);
            return fc;
        }

        public void AddCallout(FloatingCallout callout, bool showNow)
        {
            _Callouts.Add(callout);

            if (showNow)
            {
                callout.Activate();
            }
        }

        public void CleanupCallouts(Control owner)
        {
            int i = 0;

            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // callout into slot i: cleaning A from [A, B, A] removes at 0 giving [B, A], moves i
            // to 1, then removes at 1 giving [B].
            while (i < _Callouts.Count)
            {
                if (_Callouts[i].CalloutOwner == owner)
                {
                    _Callouts[i].HideCallout();
                    _Callouts.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
        // Resets all callouts for this owner or if owner is null, all callouts.
        public void ResetCallouts(Control owner)
        {
            foreach(FloatingCallout fc in _Callouts)
            {
                if ((owner == null) || (fc.CalloutOwner == owner))
                {
                    fc.Reset();
                }
            }
        }

        /// <summary>
        /// This is a lazy iterator, so nothing is filtered until it is enumerated, and adding or
        /// removing callouts while a caller loops over it makes the list enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable OwnedCallouts(Control owner)
        {
            foreach (FloatingCallout fc in _Callouts)
            {
                if (fc.CalloutOwner == owner)
                {
                    yield return fc;
                }
            }
        }

        public FloatingCallout FindFirstCallout(Control owner, Control anchor)
        {
            foreach (FloatingCallout fc in _Callouts)
            {
                if (fc.CalloutOwner == owner && fc.AnchorControl == anchor)
                {
                    return fc;
                }
            }
            return null;
        }
        public FloatingCallout FindFirstCalloutByName(string aname)
        {
            foreach (FloatingCallout fc in _Callouts)
            {
                // The key is owner name, a dot, then anchor name, so owner frmMain with anchor
                // txtCode matches "frmMain.txtCode"; each callout checked must have a non-null
                // owner and anchor, since their Name is read.
                if (fc.CalloutOwner.Name + "." + fc.AnchorControl.Name == aname)
                {
                    return fc;
                }
            }
            return null;
        }

        public FloatingCallout this[string aname]
        {
            get
            {
                return FindFirstCalloutByName(aname);
            }
            set
            {
            }
        }

        /// <summary>
        /// With ExceptThis null every callout is hidden, otherwise all but that instance; the
        /// callouts stay in the list.
        /// </summary>
        void CloseAllCallouts(FloatingCallout ExceptThis)
        {
            foreach (FloatingCallout fc in _Callouts)
            {
                if (ExceptThis == null || fc != ExceptThis)
                {
                    fc.HideCallout();
                }
            }
        }

        private void OnTimer(object sender, EventArgs e)
        {
            // Records the ICalloutHost owners already asked this tick, so an owner with several
            // callouts in the list is asked for CalloutToShow only once.
            List<Control> processedControls = new List<Control>();
            bool hasvisible = false;
            bool foundfocus = false;
            foreach (FloatingCallout fc in _Callouts)
            {
                if (fc.IsVisible())
                {
                    hasvisible = true;
                    break;
                }
            }
            // Do not open new callouts if one is already open
            if (!hasvisible)
            {
                // This branch shows at most the first match per tick.
                foreach (FloatingCallout fc in _Callouts)
                {
                    if (fc.CalloutOwner != null && fc.CalloutOwner.ContainsFocus && fc.NeedsShowing())
                    {
                        fc.ShowCallout();
                        foundfocus = true;
                        break;
                    }
                }
                // Allow UC to show their own callouts if there are no plain callouts active
                if (!foundfocus)
                {
                    foreach (FloatingCallout fc in _Callouts)
                    {
                        if (fc.CalloutOwner != null && fc.CalloutOwner is ICalloutHost && fc.CalloutOwner.ContainsFocus)
                        {
                            if (processedControls.IndexOf(fc.CalloutOwner) == -1)
                            {
                                processedControls.Add(fc.CalloutOwner);
                                // The host picks the callout, which need not be in the list; it is
                                // activated only if it is non-null and HasBeenShown is false.
                                FloatingCallout callout = ((ICalloutHost)fc.CalloutOwner).CalloutToShow();
                                if ((callout != null) && (!callout.HasBeenShown()))
                                {
                                    callout.Activate();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Singleton pattern for lazy instantiation, thread-safe under all CLR versions (CLR3.5 in C# 2013 etc.)
        /// </summary>
        class Nested
        {
            //
            // Constructor
            // Static constructors are guranteed to be called once only
            static Nested() { }

            // The constructor here is called when the function in the main class is called.
            // It is where the singleton is created
            internal static readonly CalloutController CalloutController = new CalloutController();
        }
    }
}
