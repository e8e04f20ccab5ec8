// The Android host stand-in, part 3: the current screen as text (what AndroidHost.Screen returns and Run prints).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

namespace Android.App
{
    public sealed partial class AndroidHost
    {
        // The current activity (class, title, options menu) and its visible views in tree order, each as
        // `[id] Type "text" states`; list rows, toolbar menus and map contents indented below their view; then the open
        // dialogs and the host's notes.
        public string Screen
        {
            get
            {
                var sb = new StringBuilder();
                var a = CurrentActivity;
                if (a == null) sb.AppendLine("(no activity)");
                else
                {
                    sb.Append("== ").Append(a.GetType().Name);
                    if (!string.IsNullOrEmpty(a.Title)) sb.Append(' ').Append(Quote(a.Title));
                    sb.AppendLine(" ==");
                    var items = new List<string>();
                    if (a is AppCompatActivity compat && compat.SupportActionBar?.HomeAsUp == true) items.Add("[home]");
                    if (a.OptionsMenu != null) items.AddRange(MenuItems(a.OptionsMenu));
                    if (items.Count > 0) sb.Append("menu: ").AppendLine(string.Join(" | ", items));
                    foreach (var c in a.ContentRoot.Children) PrintTree(sb, c);
                    foreach (var w in a.Windows) PrintWindow(sb, w);
                }
                foreach (var n in notes) sb.Append("! ").AppendLine(n);
                return sb.ToString().TrimEnd('\n', '\r');
            }
        }

        static string Quote(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
        static string Num(double d) => d.ToString("0.00000", CultureInfo.InvariantCulture);
        static string Pos(LatLng p) => Num(p.Latitude) + "," + Num(p.Longitude);
        static string Argb(int c) => "#" + ((uint)c).ToString("X8", CultureInfo.InvariantCulture);

        static IEnumerable<string> MenuItems(Menu menu) =>
            menu.Items.Where(i => i.IsVisible).Select(i =>
                $"[{i.IdName ?? i.ItemId.ToString(CultureInfo.InvariantCulture)}] {Quote(i.Title)}{(i.IsEnabled ? "" : " (disabled)")}");

        void PrintWindow(StringBuilder sb, Dialog w)
        {
            string kind = w is AlertDialog ? "alert" : "dialog " + (w.Owner?.GetType().Name ?? w.GetType().Name);
            sb.Append("-- ").Append(kind);
            if (!string.IsNullOrEmpty(w.Title)) sb.Append(' ').Append(Quote(w.Title));
            sb.AppendLine(" --");
            if (w is AlertDialog alert && alert.Message != null) sb.AppendLine(Quote(alert.Message));
            if (w.ContentView != null) PrintTree(sb, w.ContentView);
            if (w is AlertDialog ad && ad.Buttons.Count > 0)
            {
                var names = new Dictionary<int, string> { [AlertDialog.ButtonPositive] = "positive", [AlertDialog.ButtonNegative] = "negative", [AlertDialog.ButtonNeutral] = "neutral" };
                sb.Append("buttons: ").AppendLine(string.Join(" | ", ad.Buttons.OrderBy(b => b.Key == AlertDialog.ButtonPositive ? 0 : b.Key == AlertDialog.ButtonNegative ? 1 : 2)
                    .Select(b => $"[{names[b.Key]}] {Quote(b.Value.Text)}")));
            }
        }

        void PrintTree(StringBuilder sb, View v)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var line = Describe(v);
            if (line != null) sb.AppendLine(line);
            if (v is ListView list)
            {
                var rows = list.Rows;
                for (int i = 0; i < rows.Count; i++) sb.Append("  ").Append(i).Append(": ").AppendLine(RowText(list, rows[i], i));
            }
            else if (v is MapView mapView) PrintMap(sb, mapView.Map);
            else if (v is Toolbar toolbar && toolbar.Menu is Menu menu && menu.HasVisibleItems)
                sb.Append("  menu: ").AppendLine(string.Join(" | ", MenuItems(menu)));
            if (v is ViewGroup g && v is not SearchView)
                foreach (var c in g.Children) PrintTree(sb, c);
        }

        static string Describe(View v)
        {
            string text = v switch
            {
                SearchView s => s.Query,
                TextView t => t.Text,
                Toolbar tb => tb.Title,
                _ => null
            };
            string hint = v switch
            {
                SearchView s => s.QueryHint,
                TextView t => t.Hint,
                _ => null
            };
            string image = (v as ImageView)?.ImageName;
            bool always = v is ListView || v is MapView || v is Toolbar;
            if (v.IdName == null && string.IsNullOrEmpty(text) && image == null && !always) return null;

            var parts = new List<string>();
            if (v.IdName != null) parts.Add("[" + v.IdName + "]");
            parts.Add(v.GetType().Name);
            if (!string.IsNullOrEmpty(text)) parts.Add(Quote(text));
            else if (!string.IsNullOrEmpty(hint)) parts.Add("hint=" + Quote(hint));
            if (v is CompoundButton cb) parts.Add(cb.Checked ? "checked" : "unchecked");
            if (image != null) parts.Add("image=" + image);
            if (v.Background?.ShownColor is Color bg) parts.Add("bg=" + bg);
            if (v.Alpha < 1) parts.Add("(faded)");
            if (!v.Enabled) parts.Add("(disabled)");
            return string.Join(" ", parts);
        }

        // A list row as its visible texts, images and states; the list's own check mark shows on the row's first
        // compound button, or as `checked` at the end.
        static string RowText(ListView list, View row, int position)
        {
            var parts = new List<string>();
            bool listChecked = list.IsItemChecked(position);
            bool markShown = false;
            foreach (var (v, _) in Visible(row))
            {
                string faded = v.Alpha < 1 ? " (faded)" : "";
                if (v is CompoundButton cb)
                {
                    if (!string.IsNullOrEmpty(cb.Text)) parts.Add(Quote(cb.Text) + faded);
                    bool on = cb.Checked || (listChecked && !markShown);
                    markShown |= listChecked;
                    parts.Add((on ? "checked" : "unchecked") + faded);
                }
                else if (v is TextView tv && !string.IsNullOrEmpty(tv.Text)) parts.Add(Quote(tv.Text) + faded);
                if (v is ImageView iv && iv.ImageName != null) parts.Add("image=" + iv.ImageName + faded);
                if (v.Background?.ShownColor is Color bg) parts.Add("bg=" + bg + faded);
                if (!v.Enabled && v != row) parts.Add("(disabled)");
            }
            if (listChecked && !markShown) parts.Add("checked");
            if (!row.Enabled) parts.Add("(disabled)");
            return parts.Count == 0 ? "(empty)" : string.Join(" | ", parts);
        }

        static void PrintMap(StringBuilder sb, GoogleMap map)
        {
            if (map == null)
            {
                sb.AppendLine("  (map not loaded)");
                return;
            }
            sb.Append("  camera ").Append(Pos(map.CameraPosition.Target)).Append(" zoom ")
              .AppendLine(map.CameraPosition.Zoom.ToString("0.00", CultureInfo.InvariantCulture));
            foreach (var m in map.Markers.Where(m => m.Visible))
            {
                var colour = m.Icon?.Bitmap?.DrawnColor is Color c ? c.ToString() : "default";
                sb.Append("  marker ").Append(Quote(m.Title)).Append(' ').Append(Pos(m.Position)).Append(' ').AppendLine(colour);
            }
            foreach (var shape in map.Shapes)
            {
                if (shape is Polygon p && p.Visible)
                {
                    var lats = p.Points.Select(x => x.Latitude).DefaultIfEmpty(0).ToList();
                    var lons = p.Points.Select(x => x.Longitude).DefaultIfEmpty(0).ToList();
                    sb.Append("  polygon fill=").Append(Argb(p.FillColor)).Append(" stroke=").Append(Argb(p.StrokeColor))
                      .Append(" points=").Append(p.Points.Count)
                      .Append(p.Holes.Count > 0 ? " holes=" + p.Holes.Count : "")
                      .Append(" box=").Append(Num(lats.Min())).Append(',').Append(Num(lons.Min()))
                      .Append("..").Append(Num(lats.Max())).Append(',').Append(Num(lons.Max()))
                      .AppendLine(p.Clickable ? "" : " (not clickable)");
                }
                else if (shape is Circle ci && ci.Visible)
                {
                    sb.Append("  circle ").Append(Pos(ci.Center)).Append(" r=")
                      .Append(ci.Radius.ToString("0.#", CultureInfo.InvariantCulture)).Append("m fill=").Append(Argb(ci.FillColor))
                      .Append(" stroke=").Append(Argb(ci.StrokeColor)).AppendLine(ci.Clickable ? "" : " (not clickable)");
                }
            }
        }
    }
}
