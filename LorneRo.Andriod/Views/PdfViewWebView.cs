/*
 * Shows a PDF in a web view whose page script draws tiles fetched from a renderer web API. On
 * navigation the document is opened and view model hooks are set, and InitializeWebApis then
 * builds the page list from the open document and registers Render and SaveToPng as callbacks.
 * Render is serialized by one lock and keeps a single full page open between calls, while
 * thumbnails open and close their own page. Native menu items call view model commands, and the
 * view model drives the page script through CallDocumentMapMethod. Dispose waits for thumbnail
 * generation before closing the cached page and the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Container = LorneRo.Shared.ViewModel.Container;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Views;
using LorneRo.Andriod.Controls;
using AndroidX.AppCompat.App;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using Com.Radaee.Pdf;
using Java.IO;
using Java.Lang;
using Newtonsoft.Json;
using Debug = System.Diagnostics.Debug;
using Document = Com.Radaee.Pdf.Document;

namespace LorneRo.Andriod.Views
{
    public class PdfViewWebView : WebViewBase<PdfViewModel>
    {
        private PdfRendererWebApi _webApi;
        private Document _doc;
        private Page _currentPage;
        /// <summary>
        /// -1 means no page is cached; Render compares it with the requested index to decide
        /// whether the cached page can be reused.
        /// </summary>
        private int _currentPageIndex = -1;
        /// <summary>
        /// Guards _currentPage, _currentPageIndex and the native rendering calls, which Render can
        /// receive from more than one thread.
        /// </summary>
        private object _renderLock = new object();
        /// <summary>
        /// A random per-instance name, used as the route under which the raw PDF bytes are served.
        /// </summary>
        private string _pdfFileName = Guid.NewGuid() + ".pdf";
        /// <summary>
        /// Ensures the soft input mode is changed and its restore is registered only once, however
        /// often OnShowing runs.
        /// </summary>
        private bool _softInputModeOverriden;

        public PdfViewWebView(ViewModelBase viewModel) : base(viewModel)
        {
            // The native PDF library must be loaded before any Global or Document call in this
            // class.
            JavaSystem.LoadLibrary("rdpdf");
        }

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            Global.Init(activity, 0, "Example Company", "licensing@company.example", "YOUR-RADAEE-LICENSE-KEY");
            // Navigating again closes the previously opened document before a new one replaces it.
            _doc?.Close();
            _doc = new Document();
            // Opens with an empty password; the document must be open before InitializeWebApis
            // reads its page count and sizes.
            _doc.Open(ViewModel.PdfPath, "");
            
            // Any Mode change reruns OnShowing on the app's synchronization context, so the
            // annotating toolbar's visibility follows the mode.
            ViewModel.ObserveProperty(nameof(ViewModel.Mode))
                .ObserveOn(Container.Get<IApp>().SynchronizationContext)
                .Subscribe(args =>
                {
                    OnShowing();
                })
                .DisposeWith(ViewModel);
            
            // The view model calls back through these delegates to save images, script the viewer
            // and export the file, and it reads the page count from the open document.
            ViewModel.SaveSnapshot = SaveSnapshot;
            ViewModel.CallDocumentMapMethod = CallDocumentMapMethod;
            ViewModel.PageCount = _doc.PageCount;
            ViewModel.ExportToDiskMethod = o =>
            {
                ExportToDisk();
            };
                
            base.OnNavigatedTo(activity);
        }

        protected void SaveSnapshot(string fileName, byte[] data)
        {
            MainActivity.Instance.RequestPermissions(Android.Manifest.Permission.WriteExternalStorage,
                permissions =>
                {
                    // Only one permission is requested, so index 0 is its result.
                    if (permissions[0] == Permission.Granted)
                    {
                        // Snapshots go to an "APE Snapshots" folder under the public Pictures
                        // directory, which is created on first use.
                        var directory = new Java.IO.File(System.IO.Path.Combine(global::Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).Path, "APE Snapshots"));
                        if (!directory.Exists())
                        {
                            directory.Mkdirs();
                        }
                        var path = System.IO.Path.Combine(directory.Path, fileName);
                        System.IO.File.WriteAllBytes(path, data);
                        // The media scan registers the new file so gallery apps can list it.
                        MediaScannerConnection.ScanFile(Activity.ApplicationContext, new[] { path }, null, null);
                        Container.Get<IApp>().ShowToast(System.IO.Path.GetFileName(path) + " saved to APE Snapshots", true);
                    }
                    else
                    {
                        Container.Get<IApp>().ShowMessage(new AppMessage()
                        {
                            Title = "Permissions Required",
                            Text = "LorneRo needs access to external storage to be able to save a snapshot"
                        });
                    }
                });
        }
        
        protected void CallDocumentMapMethod(string method, object[] args)
        {
            // Each argument is JSON-serialized and joined with commas; method "goToPage" with args
            // [3, "a"] yields documentMap.goToPage(3,"a"), and null args produce an empty argument
            // list.
            var params_ = string.Join(",", (args ?? new object[]{}).Select(item => JsonConvert.SerializeObject(item)));
            AssignedWebView.EvaluateJavascript(@"document.getElementById('pdf-viewer').documentMap." + method + @"(" + params_ + ")", null);
        }

        /// <summary>
        /// Lets the base handle the notification first, then forwards the same type and data to the
        /// view model.
        /// </summary>
        public override void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            base.HandleHostNotification(type, data);
            
            ViewModel.HandleHostNotification(type, data);
        }

        public override void OnShowing()
        {
            base.OnShowing();
            
            if(!_softInputModeOverriden)
            {
                _softInputModeOverriden = true;
                // AdjustNothing keeps the keyboard from resizing the viewer; the view model's
                // disposal queues AdjustResize on the UI thread so the window setting is restored.
                Activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);
                ViewModel.OnDispose(() => Container.Get<IApp>().RunOnUi(() => Activity.Window.SetSoftInputMode(SoftInput.AdjustResize)));
            }

            // Invisible rather than Gone keeps the toolbar's layout space when it is hidden
            // outside Annotating mode.
            Activity.FindViewById<Android.Widget.LinearLayout>(Resource.Id.annotating_tools).Visibility = ViewModel.Mode == PdfViewModel.Modes.Annotating ? ViewStates.Visible : ViewStates.Invisible;
        }

        protected override void CreateOptionsMenu(IMenu menu)
        {
            base.CreateOptionsMenu(menu);

            // Export, like the Save submenu below, is added only when its command can run.
            if(ViewModel.Commands["Export"].CanExecute(true))
            {
                menu.Add(ViewModel.Commands, "Export", ApeAndriodApp.SecondaryButtonColor)
                    ?.SetIcon(Resource.Drawable.ic_cloud_download)
                    ?.SetShowAsAction(ShowAsAction.IfRoom | ShowAsAction.WithText);
            }

            menu.Add(ViewModel.Commands, "PanAndZoom", ApeAndriodApp.SecondaryButtonColor)
                ?.SetChecked(false)
                ?.SetIcon(Resource.Drawable.ic_zoom_out_map)
                ?.SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(item =>
                {
                    // The item toggles its own checked state and background color before executing
                    // the command, so the highlight shows whether pan and zoom is on.
                    var isChecked = !item.IsChecked;
                    item.SetChecked(isChecked);
                    item.SetBackgroundColor(isChecked ? ApeAndriodApp.SelectedColor : ApeAndriodApp.SecondaryButtonColor);
                    ViewModel.Commands["PanAndZoom"].Execute(null);
                }))
                ?.SetShowAsAction(ShowAsAction.IfRoom | ShowAsAction.WithText);
            
            menu.Add(ViewModel.Commands, "ListAnnotations", ApeAndriodApp.SecondaryButtonColor)
                ?.SetIcon(Resource.Drawable.ic_format_list_bulleted)
                ?.SetShowAsAction(ViewModel.Mode == Shared.ViewModel.PdfViewModel.Modes.Normal ? ShowAsAction.IfRoom | ShowAsAction.WithText : ShowAsAction.Never);

            menu.Add(ViewModel.Commands, "ListPages", ApeAndriodApp.SecondaryButtonColor)
                ?.SetIcon(Resource.Drawable.ic_view_headline)
                ?.SetShowAsAction(ShowAsAction.IfRoom | ShowAsAction.WithText);

            if (ViewModel.Commands["Save"].CanExecute(true))
            {
                // Snapshot and Save are grouped in a submenu that is always shown in the action
                // bar.
                var saveSubMenu = menu.AddSubMenu("Save", ApeAndriodApp.PrimaryButtonColor);
                saveSubMenu.Item.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);
                saveSubMenu.Add(ViewModel.Commands, "Snapshot", Color.Transparent);
                saveSubMenu.Add(ViewModel.Commands, "Save", Color.Transparent);
            }

            menu.Add(ViewModel.Commands, "Done", ApeAndriodApp.PrimaryButtonColor)
                ?.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);
        }

        protected override string GetBaseUrl()
        {
            return "/pdfview";
        }

        protected override void GenerateBasePageBody(TextWriter container)
        {
            container.AppendLine(@"<style type=""text/css"">html, body, #pdf-viewer { height: 100%; width: 100%; padding: 0px; margin: 0px; background-color: black; } </style>");
            // The viewer element fills the page; its data attributes give the page script a
            // document source and a tile size of 1024.
            container.AppendLine(@"<div id=""pdf-viewer"" data-src=""document.json"" data-tile-size=""1024""></div>");
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            var metrics = Activity.Resources.DisplayMetrics;
            // Scale relative to 96 dpi; a 480 dpi screen gives 5.0.
            var densityScale = (int)metrics.DensityDpi / 96f;
            _webApi = new PdfRendererWebApi(ViewModel, metrics.WidthPixels, metrics.HeightPixels);
            _webApi.DensityScale = densityScale;
            // Each page's index, width and height is read from the open document, so _doc must be
            // open at this point.
            _webApi.Pages = Enumerable.Range(0, _doc.PageCount).Select(pageIndex => new PdfRendererWebApi.Page(pageIndex, _doc.GetPageWidth(pageIndex), _doc.GetPageHeight(pageIndex))).ToList();
            _webApi.Render = Render;
            _webApi.SaveToPng = SaveToPng;
            // SaveToPng does its work inside Task.Run, so the renderer need not call it on the UI
            // thread.
            _webApi.SavePngRequriesUiThread = false;
            // Thumbnail generation starts here, which is why Dispose waits on GenerateThumbsTask.
            _webApi.GenerateThumbs();
            return new List<WebApiBase>
            {
                _webApi,    
                new DelegateRouteWebApi(_pdfFileName, request =>
                {
                    return new WebApiResponse
                    {
                        BinaryBody = FileIO.ReadData(ViewModel.PdfPath),
                        MimeType = "application/pdf"
                    };
                }),
            };
        }

        private byte[] Render(PdfRendererWebApi.RenderOptions options)
        {
            lock (_renderLock)
            {
                var sw = Stopwatch.StartNew();
                
                var page = (Page)null;

                // Full-size tiles reuse one cached page and switch only when the page index
                // changes; thumbnails get their own page so they do not evict the cached one.
                if(!options.IsThumb)
                {
                    if (_currentPageIndex != options.Page.Index)
                    {
                        _currentPage?.Close();
                        _currentPage = null;
                        _currentPage = _doc.GetPage(options.Page.Index);
                        _currentPageIndex = options.Page.Index;
                    }

                    page = _currentPage;
                }
                else
                {
                    page = _doc.GetPage(options.Page.Index);
                    RecordStopwatch(sw, "GetPage");   
                }
                
                var scale = (float)options.Scale;
                var sourceRect = options.SourceRect;
                var destRect = options.DestRect;

                // A negative vertical scale flips PDF's bottom-up coordinates to bitmap rows; with
                // scale 2, source Left 100, Top 50 and a page height of 792, the offsets are -200
                // and 1584 - 100 = 1484, so PDF point (100, 742) maps to bitmap pixel (0, 0).
                var matrix = new Com.Radaee.Pdf.Matrix(
                    scale, -scale, -(sourceRect.Left * scale),
                    options.Page.Height * scale - (sourceRect.Top * scale));

                var bmp = Bitmap.CreateBitmap(destRect.Width, destRect.Height, Bitmap.Config.Argb8888);
                RecordStopwatch(sw, "CreateBitmap");
                // The bitmap is cleared to white so areas the page leaves unpainted are not
                // transparent.
                bmp.EraseColor(Color.White);
                RecordStopwatch(sw, "EraseColor");
                Global.RenderMode = 1;
                page.RenderToBmp(bmp, matrix);
                RecordStopwatch(sw, "RenderToBmp");

                // Four bytes per ARGB_8888 pixel; a 1024 by 1024 tile copies 4,194,304 bytes,
                // which assumes the bitmap's rows are packed without padding.
                var rgbaBytes = new byte[destRect.Width * destRect.Height * 4];
                
                try
                {
                    Marshal.Copy(bmp.LockPixels(), rgbaBytes, 0, rgbaBytes.Length);
                }
                finally
                {
                    // Unlocking in finally releases the pixel lock even if the copy throws.
                    bmp.UnlockPixels();
                }
                
                RecordStopwatch(sw, "GetBmpPixelBytes");

                bmp.Recycle();

                // Thumbnail pages are closed after each call, while the cached full page stays
                // open until it is replaced or the view is disposed.
                if(options.IsThumb)
                {
                    page.Close();
                }
                
                return rgbaBytes;   
            }
        }

        private void ExportToDisk()
        {
            MainActivity.Instance.RequestPermissions(Android.Manifest.Permission.WriteExternalStorage,
                permissions =>
                {
                    if (permissions[0] == Permission.Granted)
                    {
                        var downloader = DownloadManager.FromContext(Application.Context);
                        // The file is copied into the public Downloads folder under the view
                        // model's file name, replacing any existing file with that name.
                        var savePath = System.IO.Path.Combine(global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryDownloads).Path, ViewModel.PdfFileName);
                        System.IO.File.Copy(ViewModel.PdfPath, savePath, overwrite:true);
                        // Registering the copy with DownloadManager lists it as a completed
                        // download, using the size of the copied file.
                        downloader.AddCompletedDownload(ViewModel.PdfFileName, ViewModel.PdfFileName, true, "application/pdf", savePath, new FileInfo(savePath).Length, true);
                        Container.Get<IApp>().ShowToast(System.IO.Path.GetFileName(savePath) + " saved to Downloads", true);
                    }
                    else
                    {
                        Container.Get<IApp>().ShowMessage(new AppMessage()
                        {
                            Title = "Permissions Required",
                            Text = "LorneRo needs access to external storage to be able to save a snapshot"
                        });
                    }
                });
        }
        
        private Task<byte[]> SaveToPng(string fileName, int sourceWidth, int sourceHeight, byte[] bytes, int outputWidth, int outputHeight)
        {
            return Task.Run(() =>
            {
                var sw = Stopwatch.StartNew();
                byte[] pngBytes;

                using (Log.Debug(nameof(SaveToPng)).Time(nameof(SaveToPng)))
                {
                    using (var stream = new MemoryStream())
                    {
                        sw.Restart();
                        
                        Bitmap bitmap;
                        
                        // When a positive output size differs from the source size, each source
                        // row is copied to the start of the matching output row; with source width
                        // 100 and output width 128, rows are 400 and 512 bytes apart, so row 3
                        // lands at offset 1536 and the rest of each output row keeps its initial
                        // pixels.
                        if(outputWidth > 0 && outputHeight > 0 && (outputWidth != sourceWidth || outputHeight != sourceHeight))
                        {
                            bitmap = Bitmap.CreateBitmap(outputWidth, outputHeight, Bitmap.Config.Argb8888);
                            RecordStopwatch(sw, "CreateBitmap");

                            try
                            {
                                var outputPtr = bitmap.LockPixels();
                                
                                var sourceRowBytes = sourceWidth * 4;
                                var outputRowBytes = outputWidth * 4;
                                
                                for (int i = 0; i < sourceHeight; i++)
                                {
                                    var sourceRowStart = i * sourceRowBytes;
                                    var outputRowStart = i * outputRowBytes;
                                    Marshal.Copy(bytes, sourceRowStart, outputPtr + outputRowStart, sourceRowBytes);
                                }
                            }
                            finally
                            {
                                bitmap.UnlockPixels();
                            }
                            
                            RecordStopwatch(sw, "BlitPixelsByRow");
                        }
                        else
                        {
                            bitmap = Bitmap.CreateBitmap(sourceWidth, sourceHeight, Bitmap.Config.Argb8888);
                            RecordStopwatch(sw, "CreateBitmap");

                            try
                            {
                                var outputPtr = bitmap.LockPixels();
                                
                                // With matching sizes the whole buffer is copied in one block,
                                // which requires bytes to hold exactly sourceWidth * sourceHeight
                                // * 4 packed bytes.
                                Marshal.Copy(bytes, 0, outputPtr, bytes.Length);
                            }
                            finally
                            {
                                bitmap.UnlockPixels();
                            }
                            
                            RecordStopwatch(sw, "BlitPixels");
                        }

                        // The bitmap is encoded as JPEG at quality 80, and those bytes are both
                        // returned and written under fileName in the temp folder.
                        bitmap.Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
                        RecordStopwatch(sw, "Compress");
                        
                        pngBytes = stream.ToArray();
                        RecordStopwatch(sw, "ToArray");
                        
                        bitmap.Recycle();
                        RecordStopwatch(sw, "Recycle");
                    }
                }

                FileIO.WriteData(fileName, pngBytes, Folder.Temp);
                RecordStopwatch(sw, "WriteData");

                return pngBytes;
            });
        }

        /// <summary>
        /// Restarts the stopwatch so the next step is measured from this point.
        /// </summary>
        private void RecordStopwatch(Stopwatch sw, string text)
        {
            sw.Restart();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Waiting for thumbnail generation first keeps Render from using the page and document
            // after they are closed below.
            _webApi?.GenerateThumbsTask?.Wait();
            _currentPage?.Close();
            _currentPage = null;
            _doc?.Close();
            _doc = null;
        }
    }
}
