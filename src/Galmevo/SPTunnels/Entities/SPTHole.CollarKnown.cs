namespace Galmevo.SPTunnels.Entities
{
    public partial class SPTHole
    {
        /// <summary>
        /// True when the collar position was given (AddHoleCollarKnown); else DrillHole drapes the
        /// collar onto the bench surface (drilled from the face plane).
        /// </summary>
        private bool _CollarKnown;

        public bool CollarKnown
        {
            get { return _CollarKnown; }
            set { _CollarKnown = value; }
        }
    }
}
