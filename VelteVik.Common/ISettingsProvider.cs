using System;

namespace VelteVik.Common
{
    /// <summary>
    /// Application settings and the facts about the device and app that the data layer needs.
    /// </summary>
    public interface ISettingsProvider
    {
        string Version { get; }

        string PlatformInfo { get; }

        string AppInfo { get; }

        /// <summary>
        /// Settable, so the platform can record connectivity changes it detects.
        /// </summary>
        bool IsInternetAvailable { get; set; }

        bool IsFastConnection { get; }

        int OldestSubmitterTransactionId { get; set; }

        T GetSetting<T>(AppSetting key);

        void SetSetting<T>(AppSetting key, T value);

        void Notify(string message);

        /// <summary>
        /// Raised with the key of the setting that was changed.
        /// </summary>
        event EventHandler<AppSetting> SettingUpdated;
    }
}
