namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast
    {
        /// <summary>The Handle the text import marks nodes with; of a duplicate pair the first is selected only when it carries this mark.</summary>
        public const int TAG_NEW_DATA = 1;
    }
}
