// Stand-in for the company server (not the real one): writes a plain PDF (Helvetica text, A4 pages) of a
// record the stand-in holds, for base_forms/{id}.pdf and punch_lists/{id}.pdf, and of the seed's drawing file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace LorneRo.Stubs.Server
{
    public static class Pdf
    {
        const int LinesPerPage = 60;

        // One "path: value" line per value of the record.
        public static IEnumerable<string> Lines(JToken token, string path = "")
        {
            if (token is JObject obj)
                return obj.Properties().SelectMany(item => Lines(item.Value, path == "" ? item.Name : path + "." + item.Name));
            if (token is JArray array)
                return array.SelectMany((item, index) => Lines(item, path + "[" + index + "]"));
            return new[] { path + ": " + token };
        }

        public static byte[] Render(string title, IEnumerable<string> lines)
        {
            var wrapped = new[] { title, "" }.Concat(lines).SelectMany(line => Wrap(line ?? "", 95)).ToList();
            var pages = Enumerable.Range(0, Math.Max(1, (wrapped.Count + LinesPerPage - 1) / LinesPerPage))
                .Select(page => wrapped.Skip(page * LinesPerPage).Take(LinesPerPage).ToList()).ToList();

            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((_, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            for (var i = 0; i < pages.Count; i++)
            {
                var text = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
                foreach (var line in pages[i])
                    text.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                text.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }

            var latin1 = Encoding.Latin1;
            using (var stream = new MemoryStream())
            {
                void Write(string s) { var bytes = latin1.GetBytes(s); stream.Write(bytes, 0, bytes.Length); }
                Write("%PDF-1.4\n");
                var offsets = new List<long>();
                for (var i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                var xref = stream.Position;
                Write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var offset in offsets)
                    Write(offset.ToString("D10") + " 00000 n \n");
                Write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                return stream.ToArray();
            }
        }

        static IEnumerable<string> Wrap(string line, int width)
        {
            do
            {
                yield return line.Length > width ? line.Substring(0, width) : line;
                line = line.Length > width ? "    " + line.Substring(width) : "";
            } while (line.Length > 0);
        }

        static string Escape(string line) =>
            new string(line.Select(c => c < 32 || c > 255 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}
