/*
 * Adds the device's current location, and an asynchronous way to look it up, to the settings
 * provider.
 */
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage.JsonValues;

namespace VelteVik.Data
{
	public interface ISettingsProviderWithLocation : ISettingsProvider
	{
		GeolocationValue CurrentLocation { get; }

		Task<GeolocationValue> GetGeolocation();
	}
}
