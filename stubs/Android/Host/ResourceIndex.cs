// Part of the Android host stand-in: the app's resources. Resource ids are the const ints of the app's `Resource`
// classes (found by reflection); the files are the app's Resources/ folder beside the program (strings.xml per
// language, layout/ and menu/ XML), as the app's build copies them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.Hosting
{
    static class ResourceIndex
    {
        static readonly object gate = new object();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static readonly Dictionary<string, Dictionary<string, int>> values = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<string, int> generatedIds = new Dictionary<string, int>();
        static readonly Dictionary<int, string> generatedNames = new Dictionary<int, string>();
        static int nextGenerated = 0x0e000001;
        static int assemblyCount;

        // Loads the assemblies the app references (transitively), so that their Resource classes are found.
        public static void LoadReferences(Assembly root)
        {
            var seen = new HashSet<string>();
            var todo = new Stack<Assembly>();
            if (root != null) todo.Push(root);
            while (todo.Count > 0)
            {
                var a = todo.Pop();
                foreach (var r in a.GetReferencedAssemblies())
                {
                    if (IsFramework(r.Name) || !seen.Add(r.Name)) continue;
                    try { todo.Push(Assembly.Load(r)); }
                    catch (Exception) { }
                }
            }
            lock (gate) assemblyCount = -1;
        }

        static bool IsFramework(string name) =>
            name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal) ||
            name == "netstandard" || name == "mscorlib";

        static void Scan()
        {
            var all = AppDomain.CurrentDomain.GetAssemblies();
            if (all.Length == assemblyCount) return;
            assemblyCount = all.Length;
            foreach (var a in all)
            {
                if (a.IsDynamic || a == typeof(ResourceIndex).Assembly || IsFramework(a.GetName().Name) || !scanned.Add(a)) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types.Where(t => t.Name == "Resource" && t.IsClass && t.DeclaringType == null))
                {
                    foreach (var kind in t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        string k = kind.Name.ToLowerInvariant();
                        if (!names.TryGetValue(k, out var byId)) names[k] = byId = new Dictionary<int, string>();
                        if (!values.TryGetValue(k, out var byName)) values[k] = byName = new Dictionary<string, int>();
                        foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (!f.IsLiteral || f.FieldType != typeof(int)) continue;
                            int v = (int)f.GetRawConstantValue();
                            byId.TryAdd(v, f.Name);
                            byName.TryAdd(f.Name, v);
                        }
                    }
                }
            }
        }

        public static string NameOf(string kind, int id)
        {
            lock (gate)
            {
                Scan();
                return names.TryGetValue(kind, out var m) && m.TryGetValue(id, out var n) ? n : null;
            }
        }

        public static int? IdOf(string kind, string name)
        {
            lock (gate)
            {
                Scan();
                return values.TryGetValue(kind?.ToLowerInvariant() ?? "", out var m) && m.TryGetValue(name, out var v) ? v : (int?)null;
            }
        }

        // The name of a view or menu item id (a Resource.Id constant or an id the layouts gave without one).
        public static string IdName(int id)
        {
            if (id == global::Android.Resource.Id.Home) return "home";
            lock (gate)
            {
                Scan();
                if (names.TryGetValue("id", out var m) && m.TryGetValue(id, out var n)) return n;
                return generatedNames.TryGetValue(id, out n) ? n : null;
            }
        }

        // The id for "@+id/name": the app's Resource.Id constant, or a generated id if no Resource class has one.
        public static int IdValue(string name)
        {
            var v = IdOf("id", name);
            if (v.HasValue) return v.Value;
            lock (gate)
            {
                if (!generatedIds.TryGetValue(name, out var g))
                {
                    g = nextGenerated++;
                    generatedIds[name] = g;
                    generatedNames[g] = name;
                }
                return g;
            }
        }

        public static string AnyNameOf(int id)
        {
            lock (gate)
            {
                Scan();
                foreach (var m in names.Values)
                    if (m.TryGetValue(id, out var n)) return n;
                return generatedNames.TryGetValue(id, out var g) ? g : null;
            }
        }
    }

    // The app's resource files: <app folder>/Resources/{values[-xx],layout,menu}.
    sealed class AppFiles
    {
        readonly string resources;
        readonly Dictionary<string, Dictionary<string, string>> strings = new Dictionary<string, Dictionary<string, string>>();
        readonly Dictionary<string, XDocument> documents = new Dictionary<string, XDocument>();

        public AppFiles(string appFolder) { resources = Path.Combine(appFolder, "Resources"); }

        public string GetString(string language, string name)
        {
            name = name.Replace('.', '_');
            if (!string.IsNullOrEmpty(language) && Values("values-" + language).TryGetValue(name, out var s)) return s;
            return Values("values").TryGetValue(name, out s) ? s : null;
        }

        Dictionary<string, string> Values(string folder)
        {
            lock (strings)
            {
                if (strings.TryGetValue(folder, out var d)) return d;
                d = new Dictionary<string, string>();
                var dir = Path.Combine(resources, folder);
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                        foreach (var e in XDocument.Load(file).Root.Elements("string"))
                            d[((string)e.Attribute("name")).Replace('.', '_')] = Unescape(e.Value);
                strings[folder] = d;
                return d;
            }
        }

        public XDocument Document(string kind, string name, int id)
        {
            var path = Path.Combine(resources, kind, name + ".xml");
            lock (documents)
            {
                if (documents.TryGetValue(path, out var doc)) return doc;
                if (!File.Exists(path))
                    throw new Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x} ({kind}/{name}): {path} not found");
                doc = XDocument.Load(path, LoadOptions.None);
                documents[path] = doc;
                return doc;
            }
        }

        // aapt's reading of a resource string: \' \" \n \t \\ \uXXXX escapes, "quoted" parts keep their white space,
        // elsewhere runs of white space become one space and the ends are trimmed.
        public static string Unescape(string raw)
        {
            var sb = new StringBuilder();
            bool quoted = false;
            int keepUntil = 0;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    switch (n)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u' when i + 4 < raw.Length && int.TryParse(raw.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var code):
                            sb.Append((char)code);
                            i += 4;
                            break;
                        default: sb.Append(n); break;
                    }
                    keepUntil = sb.Length;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (sb.Length > keepUntil && sb[sb.Length - 1] == ' ') continue;
                    if (sb.Length == 0) continue;
                    sb.Append(' ');
                }
                else
                {
                    sb.Append(c);
                    if (quoted) keepUntil = sb.Length;
                }
            }
            while (sb.Length > keepUntil && sb.Length > 0 && sb[sb.Length - 1] == ' ') sb.Length--;
            return sb.ToString();
        }

        // Java's String.format placeholders (%s, %d, %1$s …) for Resources.GetString(id, args).
        public static string FormatJava(string format, object[] args)
        {
            int next = 0;
            // Only %s, %d and %f (each with an optional n$ index) and %% are replaced, so Java
            // forms such as %n, %x or %.2f stay in the text as written, where Java would format
            // them. %f also gives the value's plain .NET text in the current culture, not Java's
            // six decimals: 3.5 gives "3.5", not "3.500000".
            return Regex.Replace(format, @"%(?:(\d+)\$)?([sdf%])", m =>
            {
                if (m.Groups[2].Value == "%") return "%";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) - 1 : next++;
                return Convert.ToString(args[index], CultureInfo.CurrentCulture);
            });
        }
    }
}
