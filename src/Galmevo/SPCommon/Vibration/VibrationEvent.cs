/*
 * Records one timed event for an SPHole, with weight, event type and deck data. CompareTo orders
 * events by Time alone, so sorting gives ascending time, and equal times tie.
 */
using System;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Vibration
{
    public class VibrationEvent: IComparable<VibrationEvent>
    {
        public double Weight;
        public double Time;
        public SPHole Node;
        public VibrationEventType EventType;
        public int Decktop;
        public int DeckBottom;
        public int DeckPos;
        public T3DVector DeckLoc = new T3DVector();

        public int CompareTo(VibrationEvent other)
        {
            return Time.CompareTo(other.Time);
        }
    }

}
