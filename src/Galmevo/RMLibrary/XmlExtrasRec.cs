namespace Galmevo.RMLibrary
{
    /// <summary>
    /// One extra (accessory) product, as read from the cached XML resources.
    /// </summary>
    public class XmlExtrasRec : XmlResourceRec
    {
        public string ExtraType = "";
        public string ICICode = "";
        public double Cost;
    }
}
