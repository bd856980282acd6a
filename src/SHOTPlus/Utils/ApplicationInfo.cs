namespace SHOTPlus.Utils
{
    public static class ApplicationInfo
    {
        public static string GetEnvironment()
        {
            return
                #if DEBUG
                    "Development";
                #else
                    "Production";
                #endif
        }
    }
}
