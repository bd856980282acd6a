namespace Galmevo.SPCommon
{
    /// <summary>
    /// Limits used by the linked hole lists.
    /// </summary>
    public class LinkedListConstants
    {
        /// <summary>
        /// Public static fields, not const, so any code can change these limits at run time.
        /// </summary>
        public static int MAX_NUM_HOLES = 5000;
        public static int MAX_LINK_PERHOLE = 10;
        public static int MAX_DECKS = 10;
        public static int MAX_LEADINS = 1;
    } // LinkedListConstants
} // Galmevo.SPCommon
