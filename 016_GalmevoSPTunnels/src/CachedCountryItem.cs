using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// One cached country product list, as CountrySupport.GetCachedCountryLists gives it to the
    /// cached country/site picker. Text and Value give a list control its display text and key.
    /// </summary>
    public class CachedCountryItem
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string Text { get { return CountryName; } }
        public string Value { get { return CountryCode; } }

        public override string ToString()
        {
            return strResources.stCountryProducts + CountryName;
        }
    }
}
