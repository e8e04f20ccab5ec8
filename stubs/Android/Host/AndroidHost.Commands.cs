// The Android host stand-in, part 2: the commands a user (or a test) gives the running app, and Run's read loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

namespace Android.App
{
    // A command the host could not carry out (unknown view, wrong kind of view …); the app did not fail.
    public class HostCommandException : Exception
    {
        public HostCommandException(string message) : base(message) { }
    }

    public sealed partial class AndroidHost
    {
        // Carries out one command (tap ID [N], item ID N, type ID TEXT, submit ID, menu ID, map LAT LON, back), then lets
        // the app settle. Throws what the app threw, or HostCommandException when the command doesn't fit the screen.
        public void Execute(string command)
        {
            if (!started) throw new InvalidOperationException("Start the app first.");
            current = this;
            notes.Clear();
            Settle(quiet: false);
            var action = Parse(command);
            if (action == null) return;
            Post(action);
            Settle();
        }

        // A test's own call into the app: runs the work on the UI thread and lets the app settle until it is done.
        public T Call<T>(Func<System.Threading.Tasks.Task<T>> work)
        {
            if (!started) throw new InvalidOperationException("Start the app first.");
            current = this;
            System.Threading.Tasks.Task<T> task = null;
            Post(() => task = work());
            var clock = System.Diagnostics.Stopwatch.StartNew();
            do
            {
                Settle();
                if (clock.Elapsed > IdleTimeout) throw new TimeoutException("The call did not end.");
            }
            while (!task.IsCompleted);
            return task.GetAwaiter().GetResult();
        }

        // Prints the screen, then for every input line the command and the screen after it, until `quit` or the end
        // of the input. A failed command prints its error; an exception of the app prints it and ends the run.
        public void Run(TextReader input, TextWriter output)
        {
            if (!started) throw new InvalidOperationException("Start the app first.");
            output.WriteLine(Screen);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                output.WriteLine("> " + line);
                if (line == "quit") break;
                try
                {
                    Execute(line);
                }
                catch (HostCommandException e)
                {
                    output.WriteLine("! " + e.Message);
                    continue;
                }
                catch (Exception e)
                {
                    output.WriteLine("! the app failed: " + e);
                    return;
                }
                output.WriteLine(Screen);
                if (stack.Count == 0) break;
            }
            output.Flush();
        }

        Action Parse(string command)
        {
            var words = (command ?? "").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            string Arg(int i) => words.Length > i ? words[i] : throw new HostCommandException($"'{words[0]}' needs more arguments");
            int Number(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : throw new HostCommandException($"'{s}' is no number");
            switch (words[0])
            {
                case "quit": return null;
                case "back": return Back;
                case "tap":
                    {
                        var id = Arg(1);
                        int? index = words.Length > 2 ? Number(words[2]) : (int?)null;
                        return () => Tap(id, index);
                    }
                case "item":
                    {
                        var id = Arg(1);
                        int n = Number(Arg(2));
                        return () => Item(id, n);
                    }
                case "type":
                    {
                        var id = Arg(1);
                        var text = words.Length > 2 ? words[2] : "";
                        return () => TypeText(id, text);
                    }
                case "submit":
                    {
                        var id = Arg(1);
                        return () => Submit(id);
                    }
                case "menu":
                    {
                        var id = Arg(1);
                        return () => ChooseMenuItem(id);
                    }
                case "map":
                    {
                        var parts = (command ?? "").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length != 3 ||
                            !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) ||
                            !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                            throw new HostCommandException("usage: map LAT LON");
                        return () => MapTap(lat, lon);
                    }
                default:
                    throw new HostCommandException($"unknown command '{words[0]}' (tap, item, type, submit, menu, map, back, quit)");
            }
        }

        Activity Top => CurrentActivity ?? throw new HostCommandException("the app has no activity");

        Dialog TopWindow => CurrentActivity?.Windows.LastOrDefault();

        View TopRoot => TopWindow is Dialog d ? d.ContentView : Top.ContentRoot;

        // The visible views under root in tree order, with the list row they are in.
        internal static IEnumerable<(View View, int? Row)> Visible(View root, int? row = null)
        {
            if (root == null || root.Visibility != ViewStates.Visible) yield break;
            yield return (root, row);
            if (root is ViewGroup g)
                foreach (var c in g.Children.ToList())
                    foreach (var x in Visible(c, row)) yield return x;
            if (root is ListView list)
            {
                var rows = list.Rows;
                for (int i = 0; i < rows.Count; i++)
                    foreach (var x in Visible(rows[i], i)) yield return x;
            }
        }

        T Find<T>(string id, int? index = null) where T : View
        {
            var matches = Visible(TopRoot).Where(v => v.View.IdName == id).ToList();
            if (matches.Count == 0) throw new HostCommandException($"no visible view '{id}'");
            (View View, int? Row) match;
            if (index is int n)
            {
                match = matches.FirstOrDefault(m => m.Row == n);
                if (match.View == null)
                {
                    if (n < 0 || n >= matches.Count) throw new HostCommandException($"no visible view '{id}' number {n}");
                    match = matches[n];
                }
            }
            else match = matches[0];
            return match.View as T ?? throw new HostCommandException($"'{id}' is a {match.View.GetType().Name}, not a {typeof(T).Name}");
        }

        void Note(string text) => notes.Add(text);

        void Tap(string id, int? index)
        {
            if (TopWindow is AlertDialog alert && (TopRoot == null || !Visible(TopRoot).Any(v => v.View.IdName == id)))
            {
                var which = id == "positive" ? AlertDialog.ButtonPositive : id == "negative" ? AlertDialog.ButtonNegative : id == "neutral" ? AlertDialog.ButtonNeutral
                    : alert.Buttons.Where(b => b.Value.Text == id).Select(b => b.Key).DefaultIfEmpty(0).First();
                if (!alert.Buttons.ContainsKey(which)) throw new HostCommandException($"the alert has no button '{id}'");
                alert.ClickButton(which);
                return;
            }
            var view = Find<View>(id, index);
            if (!view.Enabled)
            {
                Note($"'{id}' is disabled: nothing happens");
                return;
            }
            if (view is CompoundButton button)
            {
                // Here a tap on a button that is not clickable only leaves a note. On Android the
                // touch would pass on to the parent, such as the list row holding the button, so
                // the row's item click would fire.
                if (!button.Clickable)
                {
                    Note($"'{id}' is not clickable: nothing happens");
                    return;
                }
                button.Toggle();
                button.PerformClick();
                return;
            }
            if (!view.PerformClick()) Note($"'{id}' does nothing when tapped");
        }

        void Item(string id, int position)
        {
            var list = Find<ListView>(id);
            var rows = list.Rows;
            if (position < 0 || position >= rows.Count) throw new HostCommandException($"'{id}' has no item {position} (it has {rows.Count})");
            if (!list.Adapter.IsEnabled(position))
            {
                Note($"item {position} of '{id}' is not enabled: nothing happens");
                return;
            }
            if (!list.PerformItemClick(rows[position], position, list.Adapter.GetItemId(position)))
                Note($"'{id}' does nothing when item {position} is tapped");
        }

        void TypeText(string id, string text)
        {
            var view = Find<View>(id);
            switch (view)
            {
                case SearchView search:
                    search.RequestFocus();
                    search.SetQuery(text, false);
                    break;
                case EditText edit when edit.Enabled:
                    edit.RequestFocus();
                    edit.Text = text;
                    break;
                case EditText _:
                    Note($"'{id}' is disabled: nothing happens");
                    break;
                default:
                    throw new HostCommandException($"'{id}' is a {view.GetType().Name}, no text field");
            }
        }

        void Submit(string id)
        {
            var search = Find<View>(id) as SearchView ?? throw new HostCommandException($"'{id}' is no search view");
            search.Submit();
        }

        void ChooseMenuItem(string id)
        {
            var activity = Top;
            if (TopWindow == null)
            {
                if (id == "home" && activity is AppCompatActivity compat && compat.SupportActionBar?.HomeAsUp == true)
                {
                    Select(activity, new Menu().AddByName("home", "home"));
                    return;
                }
                var item = activity.OptionsMenu?.Items.FirstOrDefault(i => i.IdName == id && i.IsVisible);
                if (item != null)
                {
                    if (!item.IsEnabled) Note($"menu item '{id}' is disabled: nothing happens");
                    else Select(activity, item);
                    return;
                }
            }
            foreach (var (view, _) in Visible(TopRoot))
            {
                if (view is Toolbar toolbar && toolbar.Menu is Menu menu)
                {
                    var item = menu.Items.FirstOrDefault(i => i.IdName == id && i.IsVisible);
                    if (item == null) continue;
                    if (!item.IsEnabled) Note($"menu item '{id}' is disabled: nothing happens");
                    else if (!toolbar.PerformMenuItemClick(item)) Note($"menu item '{id}' does nothing");
                    return;
                }
            }
            throw new HostCommandException($"no menu item '{id}'");
        }

        static void Select(Activity activity, IMenuItem item)
        {
            if (!activity.OnOptionsItemSelected(item))
                activity.FragmentsOrNull?.DispatchOptionsItemSelected(item);
        }

        void MapTap(double lat, double lon)
        {
            if (TopWindow != null) throw new HostCommandException("a dialog covers the map");
            var root = Top.ContentRoot;
            var mapView = Visible(root).Select(v => v.View).OfType<MapView>().FirstOrDefault()
                ?? throw new HostCommandException("no visible map");
            var map = mapView.Map ?? throw new HostCommandException("the map is not loaded yet (GetMapAsync was not called)");
            var (x, y) = map.Projection.ToScreen(new LatLng(lat, lon));
            if (x < 0 || y < 0 || x >= mapView.Width || y >= mapView.Height)
                throw new HostCommandException(FormattableString.Invariant($"{lat} {lon} is outside the visible map"));
            var path = new List<View>();
            for (View v = mapView; v != null; v = v.Parent as View)
            {
                path.Insert(0, v);
                if (v == root) break;
            }
            root.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, (float)x, (float)y, path));
            root.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, (float)x, (float)y, path));
        }

        void Back()
        {
            if (TopWindow is Dialog dialog)
            {
                if (dialog.Cancelable) dialog.Cancel();
                else Note("the dialog can't be cancelled");
                return;
            }
            Top.OnBackPressed();
        }
    }
}
