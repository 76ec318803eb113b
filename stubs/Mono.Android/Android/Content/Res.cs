// Plain stand-in of the Android host (no device, no rendering): the app's resources.
// Resource ids come from the app's Resource class (LorneRo.Andriod.Resource: nested Id, Layout,
// String, Color, ... holding int constants); values and layouts come from the app's
// Resources folder (values/*.xml, layout/*.xml, menu/*.xml). Both are found on their own (the
// loaded assembly holding a "Resource" class with a nested "Layout" class, and the "Resources"
// folder beside it or beside the program), or the host names them with Resources.RegisterApp.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Util;

namespace Android.Content.Res
{
    [Android.Runtime.Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public class Resources : Java.Lang.Object
    {
        static Resources app;
        readonly Dictionary<int, (string Kind, string Name)> byId = new Dictionary<int, (string, string)>();
        readonly Dictionary<(string Kind, string Name), int> byName = new Dictionary<(string, string), int>();
        readonly Dictionary<(string Kind, string Name), string> values = new Dictionary<(string, string), string>();
        /// <summary>
        /// Ids missing from the Resource class are handed out from here at run time, while on
        /// Android every id is fixed when the app is built.
        /// </summary>
        int nextId = 0x7F990000;
        bool registered;

        Resources() { }
        protected Resources(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static Resources App
        {
            get
            {
                // until the app's assembly is loaded there is nothing to register: look again next time
                if (app == null || !app.registered) RegisterApp(FindResourceClass(), null);
                return app;
            }
        }

        // The host names the app's Resource class and its Resources folder.
        public static void RegisterApp(Type resourceClass, string resDirectory)
        {
            var r = new Resources();
            if (resourceClass != null)
            {
                foreach (var nested in resourceClass.GetNestedTypes())
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var id = (int)f.GetValue(null);
                        var key = (nested.Name.ToLowerInvariant(), f.Name);
                        r.byName[key] = id;
                        r.byId.TryAdd(id, key);
                    }
            }
            r.registered = resourceClass != null;
            r.ResDirectory = resDirectory ?? FindResDirectory(resourceClass);
            r.LoadValues();
            app = r;
        }

        static Type FindResourceClass() =>
            AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a != typeof(Resources).Assembly)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);

        static string FindResDirectory(Type resourceClass)
        {
            var places = new List<string>();
            if (resourceClass != null && !string.IsNullOrEmpty(resourceClass.Assembly.Location))
                places.Add(Path.GetDirectoryName(resourceClass.Assembly.Location));
            places.Add(AppContext.BaseDirectory);
            return places.Select(p => Path.Combine(p, "Resources")).FirstOrDefault(Directory.Exists);
        }

        public string ResDirectory { get; private set; }

        public Configuration Configuration { get; } = new Configuration();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        void LoadValues()
        {
            var dir = ResDirectory == null ? null : Path.Combine(ResDirectory, "values");
            if (dir == null || !Directory.Exists(dir)) return;
            foreach (var file in Directory.GetFiles(dir, "*.xml"))
                foreach (var e in XElement.Load(file).Elements())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    var kind = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
                    values[(kind, name)] = e.Value.Trim();
                }
        }

        // id of "@kind/name", "@+id/name" or "@android:id/name"; ids the Resource class lacks get new ones
        public int IdOf(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@') return 0;
            var body = reference.Substring(1).TrimStart('+');
            if (body.StartsWith("android:", StringComparison.Ordinal))
                return body == "android:id/home" ? Android.Resource.Id.Home : 0;
            var slash = body.IndexOf('/');
            var kind = body.Substring(0, slash);
            var name = body.Substring(slash + 1);
            return GetIdentifier(name, kind, true);
        }

        int GetIdentifier(string name, string kind, bool create)
        {
            lock (byName)
            {
                var key = (kind.ToLowerInvariant(), name);
                if (byName.TryGetValue(key, out var id)) return id;
                if (!create) return 0;
                id = nextId++;
                byName[key] = id;
                byId[id] = key;
                return id;
            }
        }

        /// <summary>
        /// defPackage is ignored, so a name is looked up only among this app's resources.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => GetIdentifier(name, defType, false);

        public string GetResourceEntryName(int id)
        {
            lock (byName)
                return byId.TryGetValue(id, out var key) ? key.Name : throw new NotFoundException($"Resource ID #0x{id:x}");
        }

        internal (string Kind, string Name) KeyOf(int id)
        {
            lock (byName)
                return byId.TryGetValue(id, out var key) ? key : throw new NotFoundException($"Resource ID #0x{id:x}");
        }

        internal string FilePath(int id, string folder)
        {
            var key = KeyOf(id);
            var path = ResDirectory == null ? null : Path.Combine(ResDirectory, folder, key.Name + ".xml");
            return path != null && File.Exists(path) ? path : throw new NotFoundException($"{folder}/{key.Name}.xml (0x{id:x})");
        }

        string Value(string kind, string name)
        {
            if (!values.TryGetValue((kind, name), out var v)) throw new NotFoundException($"@{kind}/{name}");
            return v.StartsWith("@", StringComparison.Ordinal) ? Resolve(v, kind) : v;
        }

        // "@color/x" or "@string/x" references in values and layouts
        internal string Resolve(string text, string kind)
        {
            if (text == null || !text.StartsWith("@", StringComparison.Ordinal) || text.StartsWith("@+", StringComparison.Ordinal)) return text;
            var slash = text.IndexOf('/');
            return slash < 0 ? text : Value(text.Substring(1, slash - 1), text.Substring(slash + 1));
        }

        public string GetString(int id)
        {
            var key = KeyOf(id);
            return Unescape(Value("string", key.Name));
        }

        static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        /// <summary>
        /// The theme argument is ignored here, whereas Android uses it to resolve theme attributes
        /// in the color.
        /// </summary>
        public int GetColor(int id, Theme theme) => ParseColor(Value("color", KeyOf(id).Name));

        internal static int ParseColor(string text)
        {
            var hex = text.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            var argb = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6) argb |= 0xFF000000;
            return unchecked((int)argb);
        }

        /// <summary>
        /// No file is read here: the drawable carries only the id and the entry name, where Android
        /// loads and decodes the resource.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) =>
            new Android.Graphics.Drawables.ResourceDrawable(id, KeyOf(id).Name);

        public class Theme : Java.Lang.Object { }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
    }

    [Flags]
    public enum ScreenLayout
    {
        SizeUndefined = 0,
        SizeSmall = 1,
        SizeNormal = 2,
        SizeLarge = 3,
        SizeXlarge = 4,
        SizeMask = 15,
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            var dir = Resources.App.ResDirectory;
            var path = dir == null ? null : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar)), "Assets", fileName);
            if (path == null || !File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }
    }
}
