/*
 * Names the keys under which settings are read and written through GetSetting and SetSetting; the
 * same key is the value passed with the SettingUpdated event.
 */
namespace VelteVik.Common
{
    /// <summary>
    /// Keys of the application settings kept by an <see cref="ISettingsProvider"/>.
    /// </summary>
    public enum AppSetting
    {
        /// <summary>
        /// Values are numbered implicitly from 0 in declaration order, so inserting or reordering
        /// members changes the number of every later key.
        /// </summary>
        ApiServer,
        AppUuid,
        ClientEventId,
        ClientUserInfoAck,
        ContractorFilters,
        CurrentApiAuthToken,
        CurrentMenuItemKey,
        CurrentPassword,
        CurrentProjectId,
        DeviceId,
        DeviceNextIdNumber,
        DeviceNextTransactionIdNumber,
        ForceSyncConflict,
        IntercomEnvironment,
        IsLockedOut,
        LastAppVersionAlert,
        LastUpdateServerTime,
        LastUsedIntraApplicationId,
        LockedOut,
        LoginAccountName,
        LoginAuthToken,
        LoginEmail,
        LoginHasBeenSuccessful,
        LoginPassword,
        LoginServer,
        OfflineMode,
        ProjectAreaItemFilter,
        ProjectPickerIncludeSubscribedAll,
        ServerEnvironment,
        SubscribedProjects,
    }
}
