// Stand-in for the installed package as Android's package manager and resource system see it: the head's
// own Properties/AndroidManifest.xml (package name, version, permissions) and Resources/values/*.xml
// (styles with their items, colours), read at run time beside the head's assembly, with the ids of the
// head's Resource class mapped to names by reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;

namespace AndroidStandIn
{
    internal sealed class Package
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal Package(Assembly assembly)
        {
            Assembly = assembly;
            var dir = Path.GetDirectoryName(assembly.Location);
            var manifestPath = Path.Combine(dir, "Properties", "AndroidManifest.xml");
            var manifest = File.Exists(manifestPath) ? XDocument.Load(manifestPath).Root : new XElement("manifest");
            Name = (string)manifest.Attribute("package") ?? assembly.GetName().Name.ToLowerInvariant();
            VersionName = (string)manifest.Attribute(AndroidNs + "versionName");
            Permissions = new HashSet<string>(manifest.Elements("uses-permission").Select(e => (string)e.Attribute(AndroidNs + "name")));
            Resources = new Android.Content.Res.Resources(new ResourceTable(assembly, Path.Combine(dir, "Resources", "values")));
        }

        internal Assembly Assembly { get; }
        internal string Name { get; }
        internal string VersionName { get; }
        internal HashSet<string> Permissions { get; }
        internal Android.Content.Res.Resources Resources { get; }

        internal bool IsActivity(Type type) => type.Assembly == Assembly && type.GetCustomAttribute<ActivityAttribute>() != null;

        /// <summary>The components of a kind whose [IntentFilter] lists the action.</summary>
        internal IEnumerable<Type> Components<TAttribute>(Type baseType, string action) where TAttribute : Attribute =>
            Assembly.GetTypes().Where(t => !t.IsAbstract && baseType.IsAssignableFrom(t) && t.GetCustomAttribute<TAttribute>() != null &&
                t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));
    }

    internal sealed class ResourceTable
    {
        readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        readonly Dictionary<string, string> _colors = new Dictionary<string, string>();
        readonly Dictionary<string, (string Parent, Dictionary<string, string> Items)> _styles = new Dictionary<string, (string, Dictionary<string, string>)>();

        internal ResourceTable(Assembly assembly, string valuesDir)
        {
            var designer = assembly.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
            var resourceClass = designer == null ? null : assembly.GetType(designer.FullName);
            foreach (var kind in resourceClass?.GetNestedTypes() ?? Type.EmptyTypes)
            {
                var type = kind.Name == "Attribute" ? "attr" : kind.Name.ToLowerInvariant();
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                {
                    var name = type + "/" + field.Name;
                    _names[(int)field.GetRawConstantValue()] = name;
                    _ids[name] = (int)field.GetRawConstantValue();
                }
            }
            foreach (var file in Directory.Exists(valuesDir) ? Directory.GetFiles(valuesDir, "*.xml") : new string[0])
            {
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    var name = Key((string)e.Attribute("name"));
                    if (e.Name == "color")
                    {
                        _colors[name] = e.Value.Trim();
                    }
                    else if (e.Name == "style")
                    {
                        var parent = (string)e.Attribute("parent");
                        var raw = (string)e.Attribute("name");
                        parent = parent == null ? (raw.Contains('.') ? raw.Substring(0, raw.LastIndexOf('.')) : null) : parent.Replace("@style/", "");
                        _styles[name] = (string.IsNullOrEmpty(parent) ? null : Key(parent), e.Elements("item").ToDictionary(i => (string)i.Attribute("name"), i => i.Value.Trim()));
                    }
                }
            }
        }

        /// <summary>Resource names keep '.' in XML and '_' in the Resource class.</summary>
        static string Key(string name) => name.Replace('.', '_');
        internal string NameOf(int id) => _names.TryGetValue(id, out var name) ? name : null;

        /// <summary>The id of "@style/Theme.Splash"; 0 for none.</summary>
        internal int StyleId(string reference) => reference != null && _ids.TryGetValue("style/" + Key(reference.Replace("@style/", "")), out var id) ? id : 0;
        internal string StyleName(int id) => NameOf(id) is string name && name.StartsWith("style/") ? name.Substring(6) : throw NotFound(id);
        internal int Color(int id) => NameOf(id) is string name && name.StartsWith("color/") ? ParseColor(ResolveReference("@" + name)) : throw NotFound(id);

        internal bool ResolveAttribute(string style, int attrId, bool resolveRefs, out int data)
        {
            data = 0;
            var attr = NameOf(attrId);
            if (attr == null || !attr.StartsWith("attr/"))
            {
                return false;
            }
            // Only the head's own values files are loaded, so the walk up the parents stops at any
            // parent outside them, such as a framework theme. Android would still find the items
            // that such a parent defines.
            for (var s = style; s != null && _styles.TryGetValue(s, out var st); s = st.Parent)
            {
                if (st.Items.TryGetValue(attr.Substring(5), out var value))
                {
                    if (value.StartsWith("@") && !resolveRefs)
                    {
                        return _ids.TryGetValue(Key(value.Substring(1)), out data);
                    }
                    // With resolveRefs true, this stub follows only @color/ chains. Other
                    // references, and values such as dimensions or booleans, then fail
                    // int.TryParse and give false. Android returns true for any attribute the
                    // theme defines and fills in its typed value.
                    value = ResolveReference(value);
                    if (value.StartsWith("#"))
                    {
                        data = ParseColor(value);
                        return true;
                    }
                    return int.TryParse(value, out data);
                }
            }
            return false;
        }

        string ResolveReference(string value)
        {
            while (value.StartsWith("@color/"))
            {
                if (!_colors.TryGetValue(Key(value.Substring(7)), out var next))
                {
                    throw new Java.Lang.RuntimeException("Resources$NotFoundException: " + value);
                }
                value = next;
            }
            return value;
        }

        static int ParseColor(string value)
        {
            var hex = value.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            uint argb = uint.Parse(hex, NumberStyles.HexNumber);
            return (int)(hex.Length == 6 ? argb | 0xFF000000 : argb);
        }

        /// <summary>
        /// Android throws Resources.NotFoundException, a subclass of RuntimeException, for an
        /// unknown id. This stub throws a plain Java.Lang.RuntimeException, and so does
        /// ResolveReference, with that name only in the message, so a catch for the specific
        /// exception type never sees these.
        /// </summary>
        static Exception NotFound(int id) => new Java.Lang.RuntimeException("Resources$NotFoundException: Resource ID #0x" + id.ToString("x"));
    }
}
