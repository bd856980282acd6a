namespace QuateLio
{
    public partial class ProxyCredentials
    {
        /// <summary>
        /// Browser control used for the web pages shown inside the program; stored as an int
        /// preference by InternetConnection.
        /// </summary>
        public enum WebControlType
        {
            Geckofx
        }
    }
}
