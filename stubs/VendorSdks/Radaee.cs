// Plain stand-in for the Radaee PDF SDK, Com.Radaee.Pdf (a commercial renderer, not served here). Global.Init
// activates no licence, as no key is made. A Document reads the page count and page sizes from the PDF's
// page objects; its pages render as blank pixels. The members that take Android types are in RadaeeAndroid.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Com.Radaee.Pdf
{
    public static partial class Global
    {
        public static int RenderMode { get; set; }
    }

    public class Document
    {
        static readonly Regex PdfObject = new Regex(@"\d+\s+\d+\s+obj(.*?)endobj", RegexOptions.Singleline);
        static readonly Regex PageType = new Regex(@"/Type\s*/Page(?![A-Za-z])");
        static readonly Regex MediaBox = new Regex(@"/MediaBox\s*\[\s*([-+.\d]+)\s+([-+.\d]+)\s+([-+.\d]+)\s+([-+.\d]+)\s*\]");

        List<float[]> _pageSizes = new List<float[]>();

        public int PageCount => _pageSizes.Count;

        /// <summary>0 when opened, -10 when the file cannot be read, -3 when it is no PDF.</summary>
        public int Open(string path, string password)
        {
            string text;
            try
            {
                text = Encoding.Latin1.GetString(File.ReadAllBytes(path));
            }
            catch (Exception)
            {
                return -10;
            }
            if (!text.StartsWith("%PDF-"))
                return -3;

            // a page without its own MediaBox inherits one from the page tree
            var inherited = ReadMediaBox(text) ?? new[] { 612f, 792f };
            _pageSizes = PdfObject.Matches(text)
                .Select(match => match.Groups[1].Value)
                .Where(body => PageType.IsMatch(body))
                .Select(body => ReadMediaBox(body) ?? inherited)
                .ToList();
            return 0;
        }

        static float[] ReadMediaBox(string text)
        {
            var match = MediaBox.Match(text);
            if (!match.Success)
                return null;
            var box = Enumerable.Range(1, 4).Select(index => float.Parse(match.Groups[index].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new[] { Math.Abs(box[2] - box[0]), Math.Abs(box[3] - box[1]) };
        }

        public float GetPageWidth(int pageIndex) => _pageSizes[pageIndex][0];

        public float GetPageHeight(int pageIndex) => _pageSizes[pageIndex][1];

        public Page GetPage(int pageIndex)
        {
            return pageIndex >= 0 && pageIndex < _pageSizes.Count ? new Page() : null;
        }

        public void Close()
        {
            _pageSizes = new List<float[]>();
        }
    }

    public partial class Page
    {
        internal Page()
        {
        }

        public void Close()
        {
        }
    }

    /// <summary>Page to bitmap: x' = ScaleX * x + OffsetX, y' = ScaleY * y + OffsetY.</summary>
    public class Matrix
    {
        public Matrix(float scaleX, float scaleY, float offsetX, float offsetY)
        {
            ScaleX = scaleX;
            ScaleY = scaleY;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public float ScaleX { get; }
        public float ScaleY { get; }
        public float OffsetX { get; }
        public float OffsetY { get; }
    }
}
