namespace Galmevo.Common.IO.INI
{
    /// <summary>
    /// Receives the parts of an INI document as IniParser reads them.
    /// </summary>
    public interface IniHandler
    {
        void DocumentStart();
        void DocumentEnd();
        void Comment(string text);
        void SectionStart(string name);
        void SectionEnd();
        void KeyValuePair(string key, string value);
    }
}
