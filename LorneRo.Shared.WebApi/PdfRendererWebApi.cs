/*
 * Serves one PDF document over a request/response API: page metadata as document.json, whole-page
 * thumbnails, tiles as PNG or raw pixel bytes, and drawing annotation lists and bodies. The host
 * sets Pages, Render and SaveToPng, then calls GenerateThumbs, which renders each page on a
 * background task into temp PNG files and fills the per-page completion flags and thumbnail
 * scales. The page and tile handlers index those arrays, so GenerateThumbs has to run before those
 * requests arrive. While GenerateThumbsTask is non-null, these handlers wait on the flags, then
 * read the thumbnails or render tiles through Render, recording cached tile file names. Dispose
 * only raises a flag that the thumbnail loop checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    /// <summary>
    /// The web api interface for the <see cref="PdfViewModel"/>
    /// </summary>
    public class PdfRendererWebApi : WebApiBase, IDisposable
    {
        /// <summary>
        /// Integer rectangle whose Right and Bottom are X+Width and Y+Height; its ToString output
        /// is the same "x,y,w,h" form that HandleTilePng parses from the source query value.
        /// </summary>
        public class Rect
        {
            public int X;
            public int Y;
            public int Width;
            public int Height;

            /// <summary>
            /// Only Width is checked, so a rectangle with positive width and zero height does not
            /// count as empty.
            /// </summary>
            public bool IsEmpty => Width <= 0;
            public int Left => X;
            public int Right => X + Width;
            public int Top => Y;
            public int Bottom => Y + Height;

            public Rect(int x, int y, int width, int height)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
            }

            public bool IntersectsWith(Rect rect)
            {
                // Uses inclusive comparisons, so rectangles that only touch count as intersecting:
                // (0,0,10,10) and (10,0,5,5) gives 10 <= 10 and returns true.
                return (!IsEmpty && (!rect.IsEmpty && 
                    rect.Left <= Right && 
                    rect.Right >= Left && 
                    rect.Top <= Bottom && 
                    rect.Bottom >= Top));
            }

            /// <summary>
            /// Clips this rectangle in place to the overlap with rect; with no overlap only Width
            /// and Height are zeroed and X, Y stay unchanged.
            /// </summary>
            public void Intersect(Rect rect)
            {
                if (!IntersectsWith(rect))
                {
                    Width = 0;
                    Height = 0;
                    return;
                }
                // Example: (0,0,612,792) clipped by (500,700,200,200) gives X=500, Y=700,
                // Width=min(612,700)-500=112, Height=min(792,900)-700=92.
                int num = Math.Max(Left, rect.Left);
                int num2 = Math.Max(Top, rect.Top);
                Width = Math.Max((Math.Min(Right, rect.Right) - num), 0);
                Height = Math.Max((Math.Min(Bottom, rect.Bottom) - num2), 0);
                X = num;
                Y = num2;
            }
            public override string ToString()
            {
                return $"{X},{Y},{Width},{Height}";
            }
        }
        public class Size
        {
            public int Width;
            public int Height;

            public Size(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }
        /// <summary>
        /// Page size as floats; it is truncated to int wherever a Rect is built from it.
        /// </summary>
        public class Page
        {
            public int Index;
            public float Width;
            public float Height;

            public Page(int index, float width, float height)
            {
                Index = index;
                Width = width;
                Height = height;
            }
        }
        /// <summary>
        /// Bundle handed to the Render delegate; IsThumb is true for the GenerateThumbs pass and
        /// false for tile renders.
        /// </summary>
        public class RenderOptions
        {
            public bool IsThumb { get; set; }
            public Page Page { get; set; }
            public double Scale { get; set; }
            public Rect SourceRect { get; set; }
            public Rect DestRect { get; set; }
        }
        private PdfViewModel _pdfViewModel;
        private int _appWidth;
        private int _appHeight;
        private IApp _app;
        public List<Page> Pages { get; set; }
        /// <summary>
        /// Host-supplied renderer; the raw tile path treats its result as rows of 4 bytes per
        /// pixel, DestRect.Width pixels wide.
        /// </summary>
        public Func<RenderOptions, byte[]> Render { get; set; }
        /// <summary>
        /// Host-supplied encoder taking file name, width, height and pixel bytes plus two ints,
        /// which are 0,0 for thumbnails and tileSize twice for tiles; the tile path returns its
        /// result as the response body.
        /// </summary>
        public Func<string, int, int, byte[], int, int, Task<byte[]>> SaveToPng { get; set; }
        /// <summary>
        /// When true, each SaveToPng call is queued with RunOnUi and the calling thread polls a
        /// completion flag instead of blocking on the task.
        /// </summary>
        public bool SavePngRequriesUiThread { get; set; } = true;
        public float DensityScale { get; set; } = 1;
        /// <summary>
        /// Names of tile files already written to the temp folder; the list is also its own lock
        /// object.
        /// </summary>
        List<String> _renderedTiles = new List<String>();
        /// <summary>
        /// Page indexes currently being rendered for a tile; the list doubles as the lock that
        /// guards it.
        /// </summary>
        List<Int32> _pageLock = new List<Int32>();
        /// <summary>
        /// Non-null while thumbnails are still being generated; handlers stop waiting on a page
        /// flag once it becomes null.
        /// </summary>
        public Task GenerateThumbsTask { get; protected set; }

        /// <summary>
        /// Constructor - assigns the page request regex
        /// </summary>
        /// <param name="pdfViewModel">The <see cref="PdfViewModel"/> which we want a WebApi for</param>
        public PdfRendererWebApi(PdfViewModel pdfViewModel, int appWidth, int appHeight) : base("(?<root>document.json)")
        {
            // Each alternate pattern captures the file name as root and anything after an optional
            // '?' as queryString, which the GET handlers parse.
            AddAlternateUriRegex("(?<root>page.jpg)(?:\\?){0,1}(?<queryString>.+){0,1}");
            AddAlternateUriRegex("(?<root>tile.jpg)(?:\\?){0,1}(?<queryString>.+){0,1}");
            AddAlternateUriRegex("(?<root>tile.raw)(?:\\?){0,1}(?<queryString>.+){0,1}");
            AddAlternateUriRegex("(?<root>annotations.json)(?:\\?){0,1}(?<queryString>.+){0,1}");
            AddAlternateUriRegex("(?<root>annotation.json)(?:\\?){0,1}(?<queryString>.+){0,1}");

            _app = LorneRo.Shared.ViewModel.Container.Get<IApp>();
            _pdfViewModel = pdfViewModel;
            _appWidth = appWidth;
            _appHeight = appHeight;
            
            this.DisposeWith(_pdfViewModel);
        }
        /// <summary>
        /// Set per page index once that page's thumbnail PNG has been saved.
        /// </summary>
        bool[] _pageRenderTasksComplete;
        /// <summary>
        /// Per-page thumbnail scale, destination height over source height; HandleTilePng refuses
        /// tiles requested below it.
        /// </summary>
        double[] _pageRenderTasksCompletesss;
        /// <summary>
        /// Clears the temp folder first, so earlier files there are deleted before new thumbnails
        /// are written. Page.Index is used as an index into arrays sized Pages.Count, so indexes
        /// must run from 0 to Count-1.
        /// </summary>
        public void GenerateThumbs()
        {
            FileIO.ClearFolder(Folder.Temp);
            _pageRenderTasksComplete = new bool[Pages.Count];
            _pageRenderTasksCompletesss = new double[Pages.Count];

            GenerateThumbsTask = LongRunningTask.Run(() =>
            {
                foreach (var page in Pages)
                {
                    // Copied into a local so the queued UI lambda writes the flags of this page,
                    // not a later one.
                    var renderPageIndex = page.Index;
                    var sourceRect = new Rect(0, 0, (int)page.Width, (int)page.Height);
                    // Fits the page inside the app area, never enlarges it, then applies 4/3.
                    // Example: page 600x800, app 1200x600 gives min(0.75, 2)=0.75, then 1.0, so
                    // the thumbnail is 600x800.
                    var scale = Math.Min((double)(_appHeight) / sourceRect.Height, (double)_appWidth / sourceRect.Width);
                    scale = Math.Min(scale, 1d);

                    scale *= 4.0 / 3.0;

                    var destinationWidth = (int)(sourceRect.Width * scale);
                    var destinationHeight = (int)(sourceRect.Height * scale);
                    var rect2 = new Rect(0, 0, destinationWidth, destinationHeight);

                    var renderedPageBytes = Render(new RenderOptions()
                    {
                        Page = page,
                        Scale = scale,
                        SourceRect = sourceRect,
                        DestRect = rect2,
                        IsThumb = true,
                    });

                    //catch the event where we quit this app before rendering
                    if (_disposed)
                    {
                        break;
                    }

                    //SaveToPng window hangs otherwise
                    if (this.SavePngRequriesUiThread)
                    {
                        // The lambda sets the flag only after the PNG is saved, so the poll below
                        // holds this loop until the file exists before moving to the next page.
                        Container.Get<IApp>().RunOnUi(async () =>
                        {
                            await SaveToPng($"PdfPageRender.{renderPageIndex}.png", destinationWidth, destinationHeight, renderedPageBytes, 0, 0);
                            _pageRenderTasksCompletesss[renderPageIndex] = (double)destinationHeight / sourceRect.Height;
                            _pageRenderTasksComplete[renderPageIndex] = true;
                        });

                        while (!_pageRenderTasksComplete[renderPageIndex])
                        {
                            Task.Delay(50).Wait();
                        }
                    }
                    else
                    {
                        SaveToPng($"PdfPageRender.{renderPageIndex}.png", destinationWidth, destinationHeight, renderedPageBytes, 0, 0).Wait();
                        _pageRenderTasksCompletesss[renderPageIndex] = (double)destinationHeight / sourceRect.Height;
                        _pageRenderTasksComplete[renderPageIndex] = true;
                    }

                    //catch the event where we quit this app before finishing the loop
                    if (_disposed)
                    {
                        break;
                    }
                }

                // Marks generation as finished, including after an early break on dispose, which
                // releases any handler still waiting on a page flag.
                GenerateThumbsTask = null;
            });
        }
        private static WebApiRequestMethod[] _supportedMethods = { WebApiRequestMethod.Head, WebApiRequestMethod.Get };
        /// <summary>
        /// Returns the supported methods <see cref="WebApiRequestMethod.Head"/>, <see cref="WebApiRequestMethod.Get"/>
        /// </summary>
        public override WebApiRequestMethod[] SupportedMethods => _supportedMethods;

        /// <summary>
        /// HEAD answers Ok for the three image roots without checking that the page or tile exists;
        /// every other root, including the JSON ones, yields null.
        /// </summary>
        protected override WebApiResponse HandleHead(WebApiRequest request)
        {
            switch (GetMatchingRegexParameters(request)["root"].FirstOrDefault())
            {
                case "page.jpg":
                {
                    return new WebApiResponse()
                    {
                        ResponseCode = WebApiResponseCode.Ok,
                    };
                }
                case "tile.jpg":
                {
                    return new WebApiResponse()
                    {
                        ResponseCode = WebApiResponseCode.Ok,
                    };
                }
                case "tile.raw":
                {
                    return new WebApiResponse()
                    {
                        ResponseCode = WebApiResponseCode.Ok,
                    };
                }
            }

            return null;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            // Lookup of named regex groups from whichever pattern matched the request.
            var lookup = GetMatchingRegexParameters(request);
            //single page down sample, used for loading or low scale
            switch (lookup["root"].FirstOrDefault())
            {
                case "document.json":
                    return HandleDocumentJson();
                case "page.jpg":
                    return HandlePagePng(ParseQueryString(lookup["queryString"].FirstOrDefault()));
                case "tile.jpg":
                    return HandleTilePng(ParseQueryString(lookup["queryString"].FirstOrDefault()), false);
                case "tile.raw":
                    return HandleTilePng(ParseQueryString(lookup["queryString"].FirstOrDefault()), true);
                case "annotations.json":
                    return HandleAnnotationsJson();
                case "annotation.json":
                    return HandleAnnotationJson(ParseQueryString(lookup["queryString"].FirstOrDefault()));
            }
            // A root not listed above returns an empty response.
            return WebApiResponse.Empty;
        }

        protected WebApiResponse HandleDocumentJson()
        {
            var document = new
            {
                Id = _pdfViewModel.Id,
                PageCount = Pages.Count,
                Pages = Pages.Select(item => new
                {
                    Index = item.Index,
                    Width = item.Width,
                    Height = item.Height
                }).ToList(),
                SupportsTileRequests = _pdfViewModel.SupportsAnnotation,
                SupportsAddUserAnnotation = _pdfViewModel.SupportsAddingAnnotation,
            };

            return new WebApiResponse()
            {
                Body = document.AsJson()
            };
        }

        private WebApiResponse HandlePagePng(ILookup<String, String> query)
        {
            // A missing pageIndex makes First throw, and a non-numeric one makes Convert.ToInt32
            // throw.
            var pageIndex = Convert.ToInt32(query["pageIndex"].First());
            
            // Waits only while this page's thumbnail is pending and generation is still running;
            // after that the file read decides the outcome.
            while (!_pageRenderTasksComplete[pageIndex] && GenerateThumbsTask != null)
            {
                _app.Sleep(50);
            }
            try
            {
            var pageBytes = FileIO.ReadData($"PdfPageRender.{pageIndex}.png", Folder.Temp);
                return new WebApiResponse()
                {
                    BinaryBody = pageBytes
                };
            }
            catch (Exception)
            {
            // Any read failure, such as a thumbnail never written, becomes NotFound.
            return WebApiResponse.NotFound(null);
            }
        }

        private WebApiResponse HandleTilePng(ILookup<String, String> query, bool bytesOnly)
        {
            // Expects pageIndex, source as "x,y,w,h" in page units, and tileSize as the output
            // pixel size.
            var pageIndex = Convert.ToInt32(query["pageIndex"].First());
            var source = query["source"].First();
            // Fewer than four comma-separated integers in source make this throw.
            var sourceRect = new Rect(source.Split(',').Select(item => Convert.ToInt32(item)).ToArray()[0],
                source.Split(',').Select(item => Convert.ToInt32(item)).ToArray()[1],
                source.Split(',').Select(item => Convert.ToInt32(item)).ToArray()[2],
                source.Split(',').Select(item => Convert.ToInt32(item)).ToArray()[3]);
            var tileSize = Convert.ToInt32(query["tileSize"].First());

            // Scale is set by height alone. Example: tileSize 256 and a source height of 512 give
            // 0.5.
            var thisScale = (double)tileSize / sourceRect.Height;
            // Page, scale and source together key the cache, so each distinct tile request gets
            // its own file.
            var tileFileName = $"PdfPageTileRender.{pageIndex}.{thisScale}.{source}.png";



            var rawTileFileName = $"PdfPageTileRender.{pageIndex}.{thisScale}.{source}.raw";
            // Cached tiles are served in whichever form was stored, PNG first, regardless of
            // whether tile.jpg or tile.raw was requested.
            if (IsTileRendered(tileFileName))
            {
                return HandleTilePngAlreadyRendered(tileFileName, false);
            }
            else if (IsTileRendered(rawTileFileName))
            {
                return HandleTilePngAlreadyRendered(rawTileFileName, true);
            }
            while (!_pageRenderTasksComplete[pageIndex] && GenerateThumbsTask != null)
            {
                _app.Sleep(10);
            }

            // Example: a thumbnail scale of 1.0 and a tile scale of 0.5 return NotFound here.
            if (thisScale < _pageRenderTasksCompletesss[pageIndex])
            {
                return WebApiResponse.NotFound(null);
            }

            //BUGFIX: for decoding bmp adds 0px border pixels to right edge
            var renderPage = Pages[pageIndex];
            // Clips the tile to the page, so an edge tile renders only its in-page part. Example:
            // page 600x800, source (512,0,512,512) becomes (512,0,88,512).
            var renderPageBounds = new Rect(0, 0, (int)renderPage.Width, (int)renderPage.Height);
            sourceRect.Intersect(renderPageBounds);

            byte[] tileBytes;
            try
            {
                // Claims the page index under the lock; if another request holds the same page, it
                // releases the lock, sleeps 50 ms and retries. Different pages can render at the
                // same time.
                while (true)
                {
                    lock (_pageLock)
                    {
                        if (!_pageLock.Contains(pageIndex))
                        {
                            _pageLock.Add(pageIndex);
                            break;
                        }
                    }
                    _app.Sleep(50);
                }

                // Example: the clipped 88x512 source at scale 0.5 gives a 44x256 destination.
                var destinationRect = new Rect(0, 0, (int)(sourceRect.Width * thisScale), (int)(sourceRect.Height * thisScale));

                tileBytes = Render(new RenderOptions()
                {
                    Page = renderPage,
                    Scale = thisScale,
                    SourceRect = sourceRect,
                    DestRect = destinationRect,
                    IsThumb = false,
                });

                if (bytesOnly)
                {
                    if (tileSize > 0)
                    {
                        // Pads a smaller render into a zero-filled tileSize square row by row.
                        // Example: 44x256 into 256 copies 176 bytes per row to offsets i*1024. A
                        // rendered row wider than tileSize would not fit.
                        if (tileSize != destinationRect.Width || tileSize != destinationRect.Height)
                        {
                            var newTileBytes = new byte[tileSize * tileSize * 4];
                            var destinationPitch = (destinationRect.Width * 4);
                            var requestedPitch = (tileSize * 4);

                            for (var i = 0; i < destinationRect.Height; i++)
                            {
                                var sourceIndex = i * destinationPitch;
                                var destinationIndex = i * requestedPitch;
                                Buffer.BlockCopy(tileBytes, sourceIndex, newTileBytes, destinationIndex, destinationPitch);
                            }

                            tileBytes = newTileBytes;
                        }
                    }

                    // Stored compressed, so cache hits go through HandleTilePngAlreadyRendered
                    // with decompress set, while this response returns the uncompressed bytes.
                    FileIO.WriteData(rawTileFileName, tileBytes.CompressBytes(), Folder.Temp);
                    AddRenderedTile(rawTileFileName);

                    return new WebApiResponse()
                    {
                        BinaryBody = tileBytes
                    };
                }
            }
            finally
            {
                // Runs even when Render throws, so the page claim is always released; it covers
                // only rendering and the raw write, not the PNG save below.
                lock (_pageLock)
                {
                    _pageLock.Remove(pageIndex);
                }
            }
            byte[] pngTileBytes = null;


            if (SavePngRequriesUiThread)
            {
                var isComplete = false;
                // isComplete is set in the UI lambda only after the save and cache entry, and this
                // thread polls it every 10 ms.
                Container.Get<IApp>().RunOnUi(async () =>
                {
                    pngTileBytes = await SaveToPng(tileFileName, (int)(sourceRect.Width * thisScale), (int)(sourceRect.Height * thisScale), tileBytes, tileSize, tileSize).ConfigureAwait(false);
                    AddRenderedTile(tileFileName);
                    isComplete = true;
                });

                while (!isComplete)
                {
                    _app.Sleep(10);
                }
            }
            else
            {
                pngTileBytes = SaveToPng(tileFileName, (int)(sourceRect.Width * thisScale), (int)(sourceRect.Height * thisScale), tileBytes, tileSize, tileSize).Result;
                AddRenderedTile(tileFileName);
            }
            return new WebApiResponse()
            {
                BinaryBody = pngTileBytes
            };
        }


        /// <summary>
        /// Reads from the temp folder; raw tiles need decompress because they were written
        /// compressed.
        /// </summary>
        private WebApiResponse HandleTilePngAlreadyRendered(String tileFileName, bool decompress)
        {
            if (decompress)
            {
                return new WebApiResponse()
                {
                    BinaryBody = FileIO.ReadData(tileFileName, Folder.Temp).DecompressBytes()
                };
            }
            return new WebApiResponse()
            {
                BinaryBody = FileIO.ReadData(tileFileName, Folder.Temp)
            };
        }

        protected WebApiResponse HandleAnnotationsJson()
        {
            // A null annotation list is treated as empty; entries are ordered newest first by
            // local creation time, and Owner falls back to "Unknown" when no user or name is
            // found.
            var response = new
            {
                Annotations = (_pdfViewModel.DrawingAnnotations ?? new List<DrawingAnnotation>()).OrderByDescending(item => item.ClientCreatedAt.ToLocalTime()).Select(item =>
                    new
                    {
                        Guid = item.Guid.ToString(),
                        Title = item.Name,
                        Owner = Container.Get<CoreStateContainer>().Users.GetById(item.OwnerId)?.Name ?? "Unknown",
                        Date = item.ClientCreatedAt.ToLocalTime().DateTime.ToString("dddd dd MMM yyyy"),
                        Type = "json"
                    }).ToList()
            };
            return new WebApiResponse()
            {
                Body = response.AsJson()
            };
        }
        protected WebApiResponse HandleAnnotationJson(ILookup<string, String> query)
        {
            // Guid.Parse throws on a malformed id.
            var id = Guid.Parse(query["id"].First());

            var annotationEntity = _pdfViewModel.DrawingAnnotations.FirstOrDefault(item => item.Guid == id);
            if (annotationEntity != null)
            {
                //handle old drawing annotations
                annotationEntity.Materialize();
                // Annotations is read between Materialize and Dematerialize and returned as the
                // body text.
                var annotationRaw = annotationEntity.Annotations;
                annotationEntity.Dematerialize();
                return new WebApiResponse()
                {
                    Body = annotationRaw
                };
            }
            return WebApiResponse.NotFound(null);
        }

        /// <summary>
        /// Locked because tile requests check and add names concurrently; the match is on the exact
        /// file name.
        /// </summary>
        private bool IsTileRendered(String name)
        {
            lock (_renderedTiles)
            {
                return _renderedTiles.Contains(name);
            }
        }

        private void AddRenderedTile(String name)
        {
            lock (_renderedTiles)
            {
                _renderedTiles.Add(name);
            }
        }

        bool _disposed;

        /// <summary>
        /// Only sets the flag; the thumbnail loop checks it after each render and after each save,
        /// so a page already rendering still finishes.
        /// </summary>
        public void Dispose()
        {
            this._disposed = true;
        }
    }
}
