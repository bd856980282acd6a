namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A set of data states that an edit has made stale; views, layers and calculations ask whether
    /// a mask touches what they depend on.
    /// </summary>
    public interface IInvalidationSet
    {
        bool IsInvalid(IInvalidationSet mask);

        /// <summary>Marks the states of the mask valid again in this set.</summary>
        void Clear(IInvalidationSet mask);
    }
}
