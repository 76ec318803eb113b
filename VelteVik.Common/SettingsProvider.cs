/*
 * An in-memory ISettingsProvider that stores each setting as a JSON string keyed by AppSetting and
 * raises SettingUpdated after every write. Stored values last only as long as the instance.
 */
namespace VelteVik.Common
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class SettingsProvider : ISettingsProvider
    {
        private Dictionary<AppSetting, string> _settings = new Dictionary<AppSetting, string>();

        public bool IsFastConnection { get { return this.IsInternetAvailable; } }

        // reserve ids above this number for server. Anything this and below is generated on the client.
        public int OldestSubmitterTransactionId { get; set; }
        public string Version { get; } = "1.0.0";

        public string PlatformInfo { get; } = "1.0.0";

        public string AppInfo { get; } = "1.0.0";

        public bool IsInternetAvailable { get; set; } = true;

        public T GetSetting<T>(AppSetting key)
        {
            
            // A missing key returns default(T), such as null or 0, which looks the same as a
            // stored default.
            if (_settings.ContainsKey(key))
            {
                return JsonConvert.DeserializeObject<T>(_settings[key]);
            }

            return default(T);
        }

        public void SetSetting<T>(AppSetting key, T value)
        {
            // Storing JSON means each read deserializes a new copy of the value.
            _settings[key] = JsonConvert.SerializeObject(value);
            this.SettingUpdated?.Invoke(this, key);
        }

        public void Notify(string message)
        {
            
        }

        public event EventHandler<AppSetting> SettingUpdated;
    }
}
