// Part of the Android host stand-in: builds view trees from the app's layout XML and menus from its menu XML,
// as LayoutInflater and MenuInflater do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Hosting
{
    static class LayoutBuilder
    {
        /// <summary>
        /// Tags match here without regard to case, and an unqualified tag must be one listed below.
        /// The real LayoutInflater is case-sensitive and tries any class in android.widget,
        /// android.view and android.webkit.
        /// </summary>
        static readonly Dictionary<string, Type> widgets = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["View"] = typeof(View),
            ["TextView"] = typeof(TextView),
            ["EditText"] = typeof(EditText),
            ["Button"] = typeof(Button),
            ["ImageView"] = typeof(ImageView),
            ["ImageButton"] = typeof(ImageButton),
            ["CheckBox"] = typeof(CheckBox),
            ["RadioButton"] = typeof(RadioButton),
            ["Switch"] = typeof(Switch),
            ["ListView"] = typeof(ListView),
            ["LinearLayout"] = typeof(LinearLayout),
            ["RelativeLayout"] = typeof(RelativeLayout),
            ["FrameLayout"] = typeof(FrameLayout),
            ["ScrollView"] = typeof(ScrollView),
            ["androidx.appcompat.widget.Toolbar"] = typeof(AndroidX.AppCompat.Widget.Toolbar),
            ["androidx.appcompat.widget.SearchView"] = typeof(AndroidX.AppCompat.Widget.SearchView),
            ["com.google.android.material.floatingactionbutton.FloatingActionButton"] = typeof(Google.Android.Material.FloatingActionButton.FloatingActionButton),
            ["com.google.android.gms.maps.MapView"] = typeof(Gms.Maps.MapView),
            ["ffimageloading.views.ImageViewAsync"] = typeof(FFImageLoading.Views.ImageViewAsync),
        };

        static Type ViewType(string element)
        {
            if (widgets.TryGetValue(element, out var t)) return t;
            if (element.StartsWith("android.widget.", StringComparison.Ordinal) || element.StartsWith("android.view.", StringComparison.Ordinal))
                if (widgets.TryGetValue(element.Substring(element.LastIndexOf('.') + 1), out t)) return t;
            if (element.Contains('.'))
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    t = types.FirstOrDefault(x => string.Equals(x.FullName, element, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(x));
                    if (t != null)
                    {
                        widgets[element] = t;
                        return t;
                    }
                }
            }
            throw new InflateException($"Binary XML: Error inflating class {element}: no such view class here");
        }

        public static View Inflate(Context context, int layoutId)
        {
            var name = ResourceIndex.NameOf("layout", layoutId)
                ?? throw new Content.Res.Resources.NotFoundException($"Resource ID #0x{layoutId:x}: no Resource.Layout constant has this value");
            var doc = AndroidHost.Require.Files.Document("layout", name, layoutId);
            return Build(context, doc.Root);
        }

        static View Build(Context context, XElement e)
        {
            var element = e.Name.LocalName;
            if (element == "view") element = (string)e.Attribute("class") ?? element;
            // Tags such as include, merge and fragment are looked up as view classes, so they fail
            // here instead of being expanded as LayoutInflater does.
            var type = ViewType(element);
            var attrs = new XmlAttributeSet(e);
            View view;
            try
            {
                // A view class without a (Context, IAttributeSet) constructor is still built here
                // through a (Context) constructor, where LayoutInflater would fail to inflate it.
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                view = ctor != null
                    ? (View)ctor.Invoke(new object[] { context, attrs })
                    : (View)(type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException($"{type.FullName} has no constructor (Context, IAttributeSet)"))
                        .Invoke(new object[] { context });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            Apply(view, e, context);
            var children = e.Elements().ToList();
            if (children.Count > 0)
            {
                if (view is not ViewGroup group) throw new InflateException($"<{element}> is no ViewGroup and can't hold children");
                foreach (var c in children) group.AddView(Build(context, c));
            }
            view.OnFinishInflate();
            return view;
        }

        static string Attr(XElement e, string name) =>
            e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        static string RefName(string value) => value.Substring(value.IndexOf('/') + 1);

        static string Text(Context context, string value)
        {
            if (value.StartsWith("@string/", StringComparison.Ordinal) || value.StartsWith("@android:string/", StringComparison.Ordinal))
            {
                var name = RefName(value);
                return context.Resources.GetStringByName(name) ?? throw new Content.Res.Resources.NotFoundException($"String resource {value}");
            }
            return AppFiles.Unescape(value);
        }

        static bool Bool(string value) => string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);

        static void Apply(View view, XElement e, Context context)
        {
            string v;
            if ((v = Attr(e, "id")) != null) view.SetIdByName(RefName(v));
            if ((v = Attr(e, "visibility")) != null)
                view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if ((v = Attr(e, "enabled")) != null) view.Enabled = Bool(v);
            if ((v = Attr(e, "clickable")) != null) view.Clickable = Bool(v);
            if ((v = Attr(e, "focusable")) != null) view.Focusable = Bool(v);
            if ((v = Attr(e, "alpha")) != null) view.Alpha = float.Parse(v, CultureInfo.InvariantCulture);
            if ((v = Attr(e, "background")) != null) view.Background = ParseDrawable(v);
            if ((v = Attr(e, "text")) != null && view is TextView tv) tv.Text = Text(context, v);
            if ((v = Attr(e, "hint")) != null && view is TextView hv) hv.Hint = Text(context, v);
            if ((v = Attr(e, "checked")) != null && view is CompoundButton cb) cb.Checked = Bool(v);
            if (((v = Attr(e, "src")) ?? (v = Attr(e, "srcCompat"))) != null && view is ImageView iv) iv.ImageName = RefName(v);
            if ((v = Attr(e, "choiceMode")) != null && view is ListView lv)
                lv.ChoiceMode = v == "singleChoice" ? ChoiceMode.Single : v == "multipleChoice" ? ChoiceMode.Multiple : ChoiceMode.None;
            if ((v = Attr(e, "title")) != null && view is AndroidX.AppCompat.Widget.Toolbar tb) tb.Title = Text(context, v);
            if ((v = Attr(e, "queryHint")) != null && view is AndroidX.AppCompat.Widget.SearchView sv) sv.QueryHint = Text(context, v);
        }

        static Drawable ParseDrawable(string value)
        {
            if (value.StartsWith("#", StringComparison.Ordinal))
            {
                var hex = value.Substring(1);
                if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
                if (hex.Length == 6) hex = "ff" + hex;
                return new ColorDrawable(new Color(int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture)));
            }
            return new NamedDrawable(RefName(value));
        }

        public static void InflateMenu(Context context, int menuRes, IMenu menu)
        {
            var name = ResourceIndex.NameOf("menu", menuRes)
                ?? throw new Content.Res.Resources.NotFoundException($"Resource ID #0x{menuRes:x}: no Resource.Menu constant has this value");
            var doc = AndroidHost.Require.Files.Document("menu", name, menuRes);
            // Items inside a nested menu are added flat to this menu, where MenuInflater would
            // build a submenu for them.
            foreach (var item in doc.Root.Descendants().Where(x => x.Name.LocalName == "item"))
            {
                var id = Attr(item, "id");
                var title = Attr(item, "title");
                var idName = id == null ? null : RefName(id);
                var text = title == null ? null : Text(context, title);
                IMenuItem added = menu is Menu m ? m.AddByName(idName, text) : menu.Add(0, idName == null ? 0 : ResourceIndex.IdValue(idName), 0, text);
                var v = Attr(item, "enabled");
                if (v != null) added.SetEnabled(Bool(v));
                if ((v = Attr(item, "visible")) != null) added.SetVisible(Bool(v));
                if ((v = Attr(item, "checked")) != null) added.SetChecked(Bool(v));
            }
        }

        sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly List<XAttribute> attributes;
            public XmlAttributeSet(XElement e) { attributes = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
            public int AttributeCount => attributes.Count;
            public string GetAttributeName(int index) => attributes[index].Name.LocalName;
            public string GetAttributeValue(int index) => attributes[index].Value;
            public string GetAttributeValue(string namespaceUri, string name) =>
                attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }
    }
}
