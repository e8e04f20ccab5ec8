// Stand-ins for small libraries the app names: Material's FloatingActionButton, FFImageLoading's ImageViewAsync,
// Plugin.CurrentActivity (the host's current activity) and Org.Json (only its namespace is imported).
using Android.Content;
using Android.OS;
using Android.Util;

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : global::Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : global::Android.Widget.ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Plugin.CurrentActivity
{
    using global::Android.App;

    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        Context AppContext { get; }
        void Init(Application application);
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        // The host knows the current activity; setting it and Init are not needed here.
        sealed class CurrentActivity : ICurrentActivity
        {
            public Activity Activity
            {
                get => AndroidHost.Current?.CurrentActivity;
                set { }
            }

            public Context AppContext => Application.Context;
            public void Init(Application application) { }
            public void Init(Activity activity, Bundle bundle) { }
        }
    }
}

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }
}
