namespace VelteVik.Common
{
    /// <summary>
    /// Keys of the application settings kept by an <see cref="ISettingsProvider"/>.
    /// </summary>
    public enum AppSetting
    {
        ApiServer,
        AppUuid,
        AutoLogin,
        ClientEventId,
        ClientId,
        ClientUserInfoAck,
        ContractorFilters,
        CurrentApiAuthToken,
        CurrentMenuItemKey,
        CurrentPassword,
        CurrentProjectId,
        DeviceId,
        DeviceIdSetting,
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
        MaxBlobSize,
        OfflineMode,
        ProjectAreaItemFilter,
        ProjectPickerIncludeSubscribedAll,
        Projects,
        ServerEnvironment,
        SubscribedProjects,
    }
}
