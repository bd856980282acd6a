namespace Galmevo.CommonDesign
{
    abstract public partial class BaseHole
    {
        /// <summary>
        /// The loading the hole last had while active; a hole without tracked history has only
        /// its final loading.
        /// </summary>
        public virtual HoleLoading LastActiveLoading()
        {
            return FinalLoading;
        }
    }
}
