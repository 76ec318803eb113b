/*
 * Answers a get_location web request with the device position. Handle registers a dispose hook,
 * asks for coarse and fine location permission, and picks the best enabled provider for the
 * granted accuracy. It then subscribes a listener on the UI thread. One shared
 * TaskCompletionSource is completed by whichever happens first: a location update, a 30-second
 * timeout, missing permission or provider, or disposal of the view model. TrySetResult turns every
 * later completion into a no-op, and location updates are removed once the task completes.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using VelteVik.Common;
using LorneRo.Shared.WebApi;
using System.Threading.Tasks;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod
{
    public class GetLocationWebApi : WebApiBase
    {
        ViewModelBase _viewModel;
        public GetLocationWebApi(ViewModelBase viewModel) : base(@"/get_location(?:\?){0,1}(?<queryString>.+){0,1}")
        {
            _viewModel = viewModel;
        }

        public override Task<WebApiResponse> Handle(WebApiRequest request)
        {
            TaskCompletionSource<WebApiResponse> complete = new TaskCompletionSource<WebApiResponse>();

            // If the view model is disposed while the request is pending, the task ends with
            // STALE_REQUEST.
            _viewModel.OnDispose(() => { complete.TrySetResult(WebApiResponse.Exception("STALE_REQUEST")); });
            if (!_viewModel.IsDisposed)
            {
                String[] permissions = { Android.Manifest.Permission.AccessCoarseLocation, Android.Manifest.Permission.AccessFineLocation};
                MainActivity.Instance.RequestPermissions(permissions, (permissionResults) =>
                {
                    // The result indexes follow the order of the permissions array: [0] is coarse
                    // and [1] is fine, and a fine grant overrides coarse. An accuracy of 0 means
                    // neither was granted.
                    Accuracy accuracy = 0;
                    if (permissionResults[0] == Android.Content.PM.Permission.Granted)
                        accuracy = Accuracy.Coarse;

                    if (permissionResults[1] == Android.Content.PM.Permission.Granted)
                        accuracy = Accuracy.Fine;

                    if (accuracy != 0)
                    {
                        LocationManager locationManager = (LocationManager)((Context)MainActivity.Instance).GetSystemService(Context.LocationService);
                        // Passing true restricts the choice to enabled providers; with none, the
                        // name is null or empty and the request falls through to RESULT 2.
                        String locationProvider = locationManager.GetBestProvider(new Criteria() { Accuracy = accuracy }, true);

                        if (!string.IsNullOrWhiteSpace(locationProvider))
                        {
                            Container.Get<IApp>().RunOnUi(() =>
                            {
                                var lastKnownLocation = locationManager.GetLastKnownLocation(locationProvider);
                                var locationListener = new LocationListener(complete);
                                // Updates are requested every 200 ms with no minimum distance, so
                                // the first fix arrives as soon as the provider has one.
                                locationManager.RequestLocationUpdates(locationProvider, 200, 0, locationListener);

                                complete.Task.ContinueWith((task) => { locationManager.RemoveUpdates(locationListener); });
                                // With no fix within 30 seconds, the response is RESULT 2, the
                                // same body used when permission or a provider is missing.
                                Task.Delay(30000).ContinueWith((task) => { return complete.TrySetResult(new WebApiResponse() { Body = new { RESULT = 2 }.AsJson() }); });
                            });
                            return;
                        }
                    }
                    complete.TrySetResult(new WebApiResponse() { Body = new { RESULT = 2 }.AsJson() });
                });
            }            


            return complete.Task;
        }

        class LocationListener : Java.Lang.Object, ILocationListener
        {
            TaskCompletionSource<WebApiResponse> _complete;
            public LocationListener(TaskCompletionSource<WebApiResponse> complete)
            {
                _complete = complete;
            }
            public void OnLocationChanged(Location location)
            {
                var result = new { LOCATION = new { LATITUDE = location.Latitude, LONGITUDE = location.Longitude, ACCURACY = location.Accuracy }, TIMESTAMP = location.Time };
                _complete.TrySetResult(new WebApiResponse() { Body = result.AsJson() });
                // The current location is also stored in the app; any update that arrives before
                // removal overwrites it.
                Container.Get<ApeAndriodApp>()?.SetCurrentLocation(location);
            }

            public void OnProviderDisabled(string provider)
            {
              
            }

            public void OnProviderEnabled(string provider)
            {
               
            }

            public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
            {
               
            }
        }
    }
}
