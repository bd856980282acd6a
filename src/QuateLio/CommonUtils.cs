/*
 * Builds the per-user settings folder for the running product variant, with an optional
 * environment suffix on the folder name.
 */
using Calnoza.WinForms;
namespace QuateLio
{
    using System.Text;


    /// <summary>
    /// Common utilities
    /// </summary>
    public static class CommonUtils
    {

        /// <summary>
        /// Supplies the suffix for the settings folder name; GetUserSettingsPath appends it only
        /// when it has at least one character.
        /// </summary>
        public static string GetDevelopmentEnvironmentName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Picks a folder name by variant, using the base name for any unlisted variant, and adds a
        /// space and the suffix when one exists. It returns the result of MakeUserAppDataFolder
        /// rather than the bare name; for example, the Professional variant with a suffix of Dev
        /// ends in " Dev".
        /// </summary>
        public static string GetUserSettingsPath()
        {
            var builder = new StringBuilder();
            switch (SPFeatures.Variant)
            {
                case SPFeatures.SPVariant.ShotplusPrem:
                    builder.Append("SHOTPlus Premier");
                    break;
                case SPFeatures.SPVariant.Professional:
                    builder.Append("SHOTPlus Professional");
                    break;
                case SPFeatures.SPVariant.TPremier:
                    builder.Append("SHOTPlus T Premier");
                    break;
                case SPFeatures.SPVariant.TProfessional:
                    builder.Append("SHOTPlus T Professional");
                    break;
                case SPFeatures.SPVariant.T:
                    builder.Append("SHOTPlus T");
                    break;
                default:
                    builder.Append("SHOTPlus");
                    break;
            }
            if (GetDevelopmentEnvironmentName() is {Length: >0} suffix )
            {
                builder.Append(" ");
                builder.Append(suffix);
            }

            var name = builder.ToString();
            name = CalnozaWinUtils.MakeUserAppDataFolder(name, false);
            return name;
        }

    }
}
