// Stand-in for Android's resource system (Android.Content.Res.Resources, Resources.Theme,
// Android.Util.TypedValue, Android.Graphics.Color, Android.Resource): ids are the app's generated
// constants (_Microsoft.Android.Resource.Designer.ResourceConstant, found by reflection at run time);
// values and layouts are read from the Resources/ folder copied beside the app (ANDROID_RES_DIR
// points elsewhere).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.StandIn
{
    public static class ResourceTable
    {
        private static readonly Dictionary<(string, string), int> ids = new();
        private static readonly Dictionary<int, (string Kind, string Name)> names = new();
        private static Dictionary<string, string> strings;
        private static Dictionary<string, string> colors;
        private static Dictionary<string, (string Parent, Dictionary<string, string> Items)> styles;
        private static bool loaded;

        public static XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public static string Dir
        {
            get
            {
                string dir = System.Environment.GetEnvironmentVariable("ANDROID_RES_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
            }
        }

        private static void Load()
        {
            if (loaded) return;
            lock (ids)
            {
                if (loaded) return;
                Type constants = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant", false))
                    .FirstOrDefault(t => t != null);
                if (constants != null)
                    foreach (Type kind in constants.GetNestedTypes())
                        foreach (FieldInfo f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                        {
                            string k = KindName(kind.Name);
                            int id = (int)f.GetRawConstantValue();
                            ids[(k, f.Name)] = id;
                            names[id] = (k, f.Name);
                        }
                strings = new(); colors = new(); styles = new();
                string values = Path.Combine(Dir, "values");
                if (Directory.Exists(values))
                    foreach (string file in Directory.GetFiles(values, "*.xml"))
                        foreach (XElement e in XDocument.Load(file).Root.Elements())
                        {
                            string name = (string)e.Attribute("name");
                            if (e.Name == "string") strings[name] = Unescape(e.Value);
                            else if (e.Name == "color") colors[name] = e.Value.Trim();
                            else if (e.Name == "style")
                            {
                                string parent = (string)e.Attribute("parent");
                                if (parent == null && name.Contains('.')) parent = name.Substring(0, name.LastIndexOf('.'));
                                styles[name] = (parent, e.Elements("item").ToDictionary(i => (string)i.Attribute("name"), i => i.Value.Trim()));
                            }
                        }
                loaded = true;
            }
        }

        private static string KindName(string nested) => nested switch
        {
            "Attribute" => "attr",
            "Dimension" => "dimen",
            _ => nested.ToLowerInvariant(),
        };

        private static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        /// <summary>The id of a resource (kind as in "@kind/name": id, layout, string, ...), 0 if none.</summary>
        public static int GetId(string kind, string name)
        {
            Load();
            if (kind == "style") name = name.Replace('.', '_');
            return ids.TryGetValue((kind, name), out int id) ? id : 0;
        }

        public static (string Kind, string Name) GetName(int id)
        {
            Load();
            return names.TryGetValue(id, out var n) ? n : (null, null);
        }

        /// <summary>"@+id/x", "@string/x" → id; other text → 0.</summary>
        public static int Reference(string value)
        {
            if (value == null || !value.StartsWith("@")) return 0;
            string[] parts = value.TrimStart('@', '+').Split('/');
            return parts.Length == 2 ? GetId(parts[0], parts[1]) : 0;
        }

        public static string GetString(int id)
        {
            Load();
            var n = GetName(id);
            if (n.Kind == "string" && strings.TryGetValue(n.Name, out string s)) return s;
            throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        /// <summary>Text of a layout attribute: "@string/x" resolved, plain text as it is.</summary>
        public static string Text(string value)
        {
            int id = Reference(value);
            return id != 0 ? GetString(id) : value;
        }

        public static int GetColor(int id)
        {
            Load();
            var n = GetName(id);
            if (n.Kind == "color" && colors.TryGetValue(n.Name, out string c)) return ParseColor(c);
            throw new Android.Content.Res.Resources.NotFoundException("Color resource ID #0x" + id.ToString("x"));
        }

        public static int ParseColor(string value)
        {
            if (value.StartsWith("@")) return GetColor(Reference(value));
            string hex = value.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(ch => new string(ch, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            if (hex.Length != 8) throw new ArgumentException("Unknown color");
            return unchecked((int)Convert.ToUInt32(hex, 16));
        }

        /// <summary>The value a theme (style id) gives an attribute, following parents; null if none.</summary>
        public static string ThemeValue(int styleId, string attr)
        {
            Load();
            string style = GetName(styleId).Name;
            if (style == null) return null;
            style = styles.Keys.FirstOrDefault(k => k.Replace('.', '_') == style);
            for (int depth = 0; style != null && depth < 20; depth++)
            {
                if (!styles.TryGetValue(style, out var s)) return null;
                if (s.Items.TryGetValue(attr, out string v)) return v;
                style = s.Parent;
            }
            return null;
        }

        public static XDocument LoadXml(string kind, int id)
        {
            string name = GetName(id).Name;
            if (name == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            return XDocument.Load(Path.Combine(Dir, kind, name + ".xml"));
        }
    }
}

namespace Android
{
    /// <summary>Android's own resources (android.R).</summary>
    public class Resource
    {
        public class Id
        {
            public const int Home = 0x0102002c;
        }
    }
}

namespace Android.Util
{
    public class TypedValue : Java.Lang.Object
    {
        public int Data;
        public int ResourceId;
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// The metrics are fixed at 1080 x 1920 pixels, density 1 and 160 dpi, and never reflect a
        /// real screen.
        /// </summary>
        public float Density = 1f;
        public int DensityDpi = 160;
        public int WidthPixels = 1080;
        public int HeightPixels = 1920;
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// The configuration is fixed at day mode, normal type and a 411 dp smallest width, and
        /// nothing here changes it.
        /// </summary>
        public UiMode UiMode = UiMode.NightNo | UiMode.TypeNormal;
        /// <summary>The device is a phone.</summary>
        public int SmallestScreenWidthDp = 411;
    }

    [Flags]
    public enum UiMode { TypeNormal = 1, NightNo = 16, NightYes = 32, NightMask = 48 }

    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            internal int StyleId;

            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                string value = Android.StandIn.ResourceTable.ThemeValue(StyleId, Android.StandIn.ResourceTable.GetName(resid).Name);
                if (value == null) return false;
                outValue.ResourceId = Android.StandIn.ResourceTable.Reference(value);
                // resolveRefs is ignored, and ResourceId holds the reference's id, or 0 for plain
                // text. Data is set only when the text parses as a color and otherwise keeps its
                // old value.
                try { outValue.Data = Android.StandIn.ResourceTable.ParseColor(value); } catch (Exception) { }
                return true;
            }
        }

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new();
        public Configuration Configuration { get; } = new();

        public string GetString(int id) => Android.StandIn.ResourceTable.GetString(id);
        /// <summary>
        /// This uses .NET placeholders such as {0}, while Android formats with Java's
        /// String.format. Text like %1$s or %d comes back unchanged.
        /// </summary>
        public string GetString(int id, params object[] args) => string.Format(GetString(id), args);

        public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(Android.StandIn.ResourceTable.GetColor(id));
        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);

        /// <summary>
        /// defPackage is ignored, and a name written as "package:type/entry" finds nothing, though
        /// Android's GetIdentifier accepts that form.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            string.IsNullOrEmpty(name) ? 0 : Android.StandIn.ResourceTable.GetId(defType, name);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(255, r, g, b) { }
        private Color(int a, int r, int g, int b) { argb = (a << 24) | (r << 16) | (g << 8) | b; }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => argb;

        public static Color ParseColor(string colorString) => new Color(Android.StandIn.ResourceTable.ParseColor(colorString));
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha, red, green, blue);

        public static Color Transparent => new Color(0);
        public static Color White => new Color(-1);
        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static implicit operator int(Color c) => c.argb;

        public override string ToString() => "#" + ((uint)argb).ToString("X8");
    }
}
