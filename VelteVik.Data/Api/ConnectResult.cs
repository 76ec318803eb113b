/*
 * Four possible connection results: valid, invalid, offline or lockout.
 */
namespace VelteVik.Data.Api
{
    public enum ConnectResult
    {
        Valid,
        Invalid,
        Offline,
        Lockout
    }
}
