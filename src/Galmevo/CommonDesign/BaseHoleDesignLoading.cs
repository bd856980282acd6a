namespace Galmevo.CommonDesign
{
    abstract public partial class BaseHole
    {
        /// <summary>
        /// The designed loading of the hole. A hole that keeps no separate design history designs
        /// in its current loading; holes that track their history override this.
        /// </summary>
        public virtual HoleLoading DesignLoading
        {
            get { return Loading; }
        }
    }
}
