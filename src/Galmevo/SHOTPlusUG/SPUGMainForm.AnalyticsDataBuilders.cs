/*
 * Nested builders that record selected user preferences as analytics properties, each stored under
 * its preference path prefixed with "UserData/". Every add method joins its path segments with
 * "/", returns quietly when the joined path is empty or absent from PreferenceMgr.UserData, then
 * reads the value as its type and stores its string form in the inherited Properties.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using SHOTPlus.Utils;
using System;
using System.ComponentModel;

namespace Galmevo.SHOTPlusUG
{
    /// <summary>
    /// Summary description for SPUGMainForm.
    /// </summary>
    public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, ISynchronizeInvoke, INotifyObserver
    {
        #region Nested Types

        /// <summary>
        /// Closing TClass with Enum means AddEnum from the base accepts only concrete enum types,
        /// alongside the bool, double and integer readers here.
        /// </summary>
        private class SettingsAnalyticsDataBuilder : SettingsAnalyticsDataBuilderBase<Enum>
        {
            public SettingsAnalyticsDataBuilder()
            {
            }

            public void AddUserDataBool(params string[] path)
            {
                // Segments ("A","B") become "A/B"; calling with no segments, or one empty segment,
                // yields an empty path, which is skipped below.
                string userDataPath = string.Join("/", path);

                if (string.IsNullOrEmpty(userDataPath))
                {
                    return;
                }

                // Absent paths are skipped rather than read, so only preferences that actually
                // exist are reported.
                if (!PreferenceMgr.UserData.DoesPathExist(userDataPath))
                {
                    return;
                }

                bool userData = PreferenceMgr.UserData.asBool(userDataPath);
                string value = userData.ToString();

                // The "UserData/" prefix separates these keys from other properties the builder
                // may hold.
                Properties.Add("UserData/" + userDataPath, value);
            }

            public void AddUserDataDouble(params string[] path)
            {
                string userDataPath = string.Join("/", path);

                if (string.IsNullOrEmpty(userDataPath))
                {
                    return;
                }

                if (!PreferenceMgr.UserData.DoesPathExist(userDataPath))
                {
                    return;
                }

                double userData = PreferenceMgr.UserData.asDouble(userDataPath);
                // double.ToString uses the current culture, so the decimal separator can vary
                // between machines.
                string value = userData.ToString();

                Properties.Add("UserData/" + userDataPath, value);
            }

            public void AddUserDataInteger(params string[] path)
            {
                string userDataPath = string.Join("/", path);

                if (string.IsNullOrEmpty(userDataPath))
                {
                    return;
                }

                if (!PreferenceMgr.UserData.DoesPathExist(userDataPath))
                {
                    return;
                }

                int userData = PreferenceMgr.UserData.asInteger(userDataPath);
                string value = userData.ToString();

                Properties.Add("UserData/" + userDataPath, value);
            }
        }

        /// <summary>
        /// The TClass parameter exists only so derived classes can constrain which types AddEnum
        /// accepts.
        /// </summary>
        private abstract class SettingsAnalyticsDataBuilderBase<TClass> : AnalyticsDataBuilder
            where TClass : class
        {
            protected SettingsAnalyticsDataBuilderBase()
            {
            }

            /// <summary>
            /// TEnum must be both a value type and a TClass; with TClass as Enum, only a specific
            /// enum type satisfies both.
            /// </summary>
            public void AddEnum<TEnum>(params string[] path)
                where TEnum : struct, TClass
            {
                string userDataPath = string.Join("/", path);

                if (string.IsNullOrEmpty(userDataPath))
                {
                    return;
                }

                if (!PreferenceMgr.UserData.DoesPathExist(userDataPath))
                {
                    return;
                }

                Type enumType = typeof(TEnum);
                object userData = PreferenceMgr.UserData.asEnum(userDataPath, enumType);
                // The type name qualifies the value, so an enum type Mode holding A is stored as
                // "Mode.A".
                string value = $"{enumType.Name}.{userData}";

                Properties.Add("UserData/" + userDataPath, value);
            }
        }

        #endregion
    }
}
