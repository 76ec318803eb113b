using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Locations;
using Android.Views;
using Android.Webkit;
using LorneRo.Andriod;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.App
{
    [Collection(AppCollection.Name)]
    public class AppTests
    {
        private readonly AppHost _host;

        public AppTests(AppHost host)
        {
            _host = host;
        }

        [Fact]
        public void FirstStartShowsTheWelcomePageOfTheLoginPager()
        {
            LoginViewPager pager = null;
            Instrumentation.RunOnMainSync(() => pager = _host.Activity.FindViewById<LoginViewPager>(Resource.Id.viewPager));

            var page = pager.Adapter.ViewForPosition(pager.CurrentItem);

            Assert.NotNull(page.FindViewById<View>(Resource.Id.getStartedButton));
        }

        [Fact]
        public void PageGetsItsAssetsAndTheViewsStreamedBody()
        {
            var webView = _host.Activity.FindViewById<WebView>(Resource.Id.Webview4);
            var chromeClient = new ApeWebChromeClient(webView) { WebApis = new System.Collections.Generic.List<WebApiBase>() };
            chromeClient.WebApis.Add(new DelegateRouteWebApi("/body", request => new WebApiResponse
            {
                StreamBody = new MemoryStream(Encoding.UTF8.GetBytes("<div id='form-editor'></div>")),
                MimeType = "text/html"
            }));
            Instrumentation.RunOnMainSync(() => webView.SetWebViewClient(new ApeWebViewClient(webView, chromeClient)));

            var script = webView.RequestResource("http://private.ape/assets/ape-client.js");
            var body = webView.RequestResource("http://private.ape/customer_acme/body");
            var missing = webView.RequestResource("http://private.ape/assets/missing.js");

            Assert.Equal("application/javascript", script.MimeType);
            Assert.Contains("window.ApeLoad", new StreamReader(script.Data).ReadToEnd());
            Assert.Equal("<div id='form-editor'></div>", new StreamReader(body.Data).ReadToEnd());
            Assert.Equal(404, missing.StatusCode);
        }

        [Fact]
        public void FormStateEvaluatorBecomesReadyWithThePagesFieldResults()
        {
            WebView.ScriptEngine = (view, script) => script.Contains("ApeAndroidFormState.getState")
                ? "{\"canChangeImages\":true,\"fieldResults\":[{\"field_id\":5,\"isVisible\":false,\"isEnabled\":true,\"isWriteable\":false,\"enforceValidation\":true}]}"
                : null;
            try
            {
                var formState = SectionFieldBase.FormStateEvaluator(null, new Template(), null);
                var hidden = new SectionFieldBase.FormStateField(new TemplateSection(), new TemplateSectionField { Id = 5 }, new FormSectionFieldBase());
                var other = new SectionFieldBase.FormStateField(new TemplateSection(), new TemplateSectionField { Id = 6 }, new FormSectionFieldBase());

                Assert.True(SpinWait.SpinUntil(() => formState.IsReady, TimeSpan.FromSeconds(5)));
                Assert.True(formState.CanChangeImages());
                Assert.False(formState.IsVisible(hidden));
                Assert.False(formState.IsWriteable(hidden));
                Assert.True(formState.IsVisible(other));
            }
            finally
            {
                WebView.ScriptEngine = null;
            }
        }

        [Fact]
        public async Task GeolocationAnswersWithTheNextFix()
        {
            var app = _host.App;
            app.ClearCurrentLocation();
            var locationManager = (LocationManager)_host.Activity.GetSystemService(Android.Content.Context.LocationService);

            var geolocation = app.GetGeolocation();
            var fix = new Location(LocationManager.GpsProvider) { Latitude = -33.8523, Longitude = 151.2108, Accuracy = 12, Time = 1765400000000 };
            // the fix is sent until the app listens for it
            while (!geolocation.Wait(100))
            {
                locationManager.SetTestProviderLocation(LocationManager.GpsProvider, fix);
            }

            var value = await geolocation;
            Assert.Equal(-33.8523, value.Lat);
            Assert.Equal(151.2108, value.Long);
            Assert.Equal(DateTimeOffset.FromUnixTimeMilliseconds(1765400000000), value.Timestamp);
        }
    }
}
