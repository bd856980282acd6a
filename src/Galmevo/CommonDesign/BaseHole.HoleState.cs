namespace Galmevo.CommonDesign
{
    public partial class BaseHole
    {
        /// <summary>
        /// The drilling state a measurement import gives the hole (a measured length turns a hole
        /// that was not drilled into a redrilled one).
        /// </summary>
        public HoleStateType HoleState { get; set; } = HoleStateType.Designed;
    }
}
