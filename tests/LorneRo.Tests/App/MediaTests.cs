using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Webkit;
using LorneRo.Andriod;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.ViewModel;
using VelteVik.Data.Storage;
using Newtonsoft.Json;
using Xunit;

namespace LorneRo.Tests.App
{
    [Collection(AppCollection.Name)]
    public class MediaTests
    {
        private readonly AppHost _host;

        public MediaTests(AppHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task DrawingOpenedInThePdfViewIsExportedAndSnapshotted()
        {
            var previousRoot = Android.OS.Environment.DeviceRoot;
            var device = Path.Combine(Path.GetTempPath(), "lornero-device-" + Guid.NewGuid().ToString("N"));
            Android.OS.Environment.DeviceRoot = device;
            var pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj\n<< /Type /Page /MediaBox [0 0 200 100] >>\nendobj\n%%EOF\n");
            var viewModel = await PdfViewModel.CreateFromBytes("A-101.pdf", pdf);
            var view = new PdfViewWebView(viewModel);
            try
            {
                var webView = _host.Activity.FindViewById<WebView>(Resource.Id.Webview3);
                Instrumentation.RunOnMainSync(() =>
                {
                    view.AssignedWebView = webView;
                    view.OnNavigatedTo(_host.Activity);
                });
                Instrumentation.WaitForIdleSync();

                // the page's snapshot of the drawing, then the menu's Export
                webView.ConsoleLog("ApeHostNotification:" + JsonConvert.SerializeObject(new
                {
                    type = "Snapshot",
                    snapshot = "data:image/jpeg;base64," + Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF })
                }));
                Instrumentation.RunOnMainSync(() => viewModel.ExportToDiskMethod(viewModel));
                Instrumentation.WaitForIdleSync();

                Assert.Equal(1, viewModel.PageCount);
                Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(device, "Download", "A-101.pdf")));
                Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, File.ReadAllBytes(Assert.Single(Directory.GetFiles(Path.Combine(device, "Pictures", "APE Snapshots")))));
            }
            finally
            {
                Instrumentation.RunOnMainSync(view.Dispose);
                Android.OS.Environment.DeviceRoot = previousRoot;
                Directory.Delete(device, true);
            }
        }
            [Fact]
        public async Task PickedFileIsStoredAsAnAttachment()
        {
            var picked = Path.Combine(Path.GetTempPath(), "site-report-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(picked, "north wall cracked");
            var core = CoreStateContainer.PersistenceAdapterFactory;
            var project = ProjectStateContainer.PersistenceAdapterFactory;
            try
            {
                var api = new CaptureDeviceFileWebApi(ProjectBed.Create());
                var request = new WebApiRequest { Url = "/capture_device_file?max=1", Options = new WebApiRequestOptions { Method = WebApiRequestMethod.Get } };
                Assert.True(api.ShouldHandleUri(request));

                var response = api.Handle(request);
                Instrumentation.WaitForIdleSync();
                Instrumentation.StartedActivity chooser;
                lock (Instrumentation.StartedActivities) chooser = Instrumentation.StartedActivities.Last(item => item.RequestCode >= 0);
                // the person picks the file in the chooser the app opened
                Instrumentation.SendResult(chooser, Result.Ok, new Android.Content.Intent
                {
                    Data = Android.Net.Uri.Parse(new Uri(picked).AbsoluteUri),
                    Flags = Android.Content.ActivityFlags.GrantReadUriPermission
                });

                var body = Newtonsoft.Json.Linq.JArray.Parse((await response).Body);
                Assert.Equal(Path.GetFileName(picked), (string)body.Single()["FILE_NAME"]);
                Assert.Equal(18, (int)body.Single()["LENGTH"]);
                Assert.Equal(_host.App.GenerateMD5(File.ReadAllBytes(picked)), (string)body.Single()["MD5"]);
            }
            finally
            {
                CoreStateContainer.PersistenceAdapterFactory = core;
                ProjectStateContainer.PersistenceAdapterFactory = project;
                File.Delete(picked);
            }
        }
    }
}
