namespace Galmevo.SPCommon.Properties {
    
    
    internal partial class StrResources {
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string stResections1900 {
            get {
                return ResourceManager.GetString("stResections1900", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station 1 is not set.
        /// </summary>
        internal static string stResections1901 {
            get {
                return ResourceManager.GetString("stResections1901", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station 2 is not set.
        /// </summary>
        internal static string stResections1902 {
            get {
                return ResourceManager.GetString("stResections1902", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading 1 is not set.
        /// </summary>
        internal static string stResections1903 {
            get {
                return ResourceManager.GetString("stResections1903", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading 2 is not set.
        /// </summary>
        internal static string stResections1904 {
            get {
                return ResourceManager.GetString("stResections1904", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A reading has zero length.
        /// </summary>
        internal static string stResections1905 {
            get {
                return ResourceManager.GetString("stResections1905", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The base between the stations has zero length.
        /// </summary>
        internal static string stResections1907 {
            get {
                return ResourceManager.GetString("stResections1907", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The geometry is too weak to resolve.
        /// </summary>
        internal static string stResections1911 {
            get {
                return ResourceManager.GetString("stResections1911", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The calculation divided by zero.
        /// </summary>
        internal static string stResections1912 {
            get {
                return ResourceManager.GetString("stResections1912", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station 1 and reading 1 are all zero.
        /// </summary>
        internal static string stResections1913 {
            get {
                return ResourceManager.GetString("stResections1913", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station 2 and reading 2 are all zero.
        /// </summary>
        internal static string stResections1914 {
            get {
                return ResourceManager.GetString("stResections1914", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triangle failed the angle and length check.
        /// </summary>
        internal static string stResections1917 {
            get {
                return ResourceManager.GetString("stResections1917", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Angle A.
        /// </summary>
        internal static string stResections1920 {
            get {
                return ResourceManager.GetString("stResections1920", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Angle B.
        /// </summary>
        internal static string stResections1921 {
            get {
                return ResourceManager.GetString("stResections1921", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Angle C.
        /// </summary>
        internal static string stResections1922 {
            get {
                return ResourceManager.GetString("stResections1922", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side A.
        /// </summary>
        internal static string stResections1923 {
            get {
                return ResourceManager.GetString("stResections1923", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side B.
        /// </summary>
        internal static string stResections1924 {
            get {
                return ResourceManager.GetString("stResections1924", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side C.
        /// </summary>
        internal static string stResections1925 {
            get {
                return ResourceManager.GetString("stResections1925", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point 1.
        /// </summary>
        internal static string stResections1929 {
            get {
                return ResourceManager.GetString("stResections1929", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point 2.
        /// </summary>
        internal static string stResections1930 {
            get {
                return ResourceManager.GetString("stResections1930", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Centre.
        /// </summary>
        internal static string stResections1931 {
            get {
                return ResourceManager.GetString("stResections1931", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        internal static string stResections1932 {
            get {
                return ResourceManager.GetString("stResections1932", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mean position.
        /// </summary>
        internal static string stResections1936 {
            get {
                return ResourceManager.GetString("stResections1936", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal correction.
        /// </summary>
        internal static string stResections1937 {
            get {
                return ResourceManager.GetString("stResections1937", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjusted elevation.
        /// </summary>
        internal static string stResections1938 {
            get {
                return ResourceManager.GetString("stResections1938", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Degenerate case, angles reversed.
        /// </summary>
        internal static string stResections1939 {
            get {
                return ResourceManager.GetString("stResections1939", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base length.
        /// </summary>
        internal static string stResections1940 {
            get {
                return ResourceManager.GetString("stResections1940", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading 2 length.
        /// </summary>
        internal static string stResections1941 {
            get {
                return ResourceManager.GetString("stResections1941", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading 1 length.
        /// </summary>
        internal static string stResections1942 {
            get {
                return ResourceManager.GetString("stResections1942", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station 1.
        /// </summary>
        internal static string stResections1943 {
            get {
                return ResourceManager.GetString("stResections1943", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station 2.
        /// </summary>
        internal static string stResections1944 {
            get {
                return ResourceManager.GetString("stResections1944", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sum of angles.
        /// </summary>
        internal static string stResections1945 {
            get {
                return ResourceManager.GetString("stResections1945", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal angle between readings.
        /// </summary>
        internal static string stResections1946 {
            get {
                return ResourceManager.GetString("stResections1946", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linked to triangle.
        /// </summary>
        internal static string stResections1949 {
            get {
                return ResourceManager.GetString("stResections1949", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled, status.
        /// </summary>
        internal static string stResections1950 {
            get {
                return ResourceManager.GetString("stResections1950", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled, status.
        /// </summary>
        internal static string stResections1951 {
            get {
                return ResourceManager.GetString("stResections1951", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The points lie on one circle.
        /// </summary>
        internal static string stResections1952 {
            get {
                return ResourceManager.GetString("stResections1952", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The angle between the readings is too small.
        /// </summary>
        internal static string stResections1953 {
            get {
                return ResourceManager.GetString("stResections1953", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Solution rejected.
        /// </summary>
        internal static string stResections1956 {
            get {
                return ResourceManager.GetString("stResections1956", resourceCulture);
            }
        }
    }
}
