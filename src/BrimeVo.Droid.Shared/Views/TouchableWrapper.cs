/*
 * Frame layout that raises OnTouchUp with the touch position when a finger lifts. It still passes
 * every touch event on to its children.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace BrimeVo.Droid.Shared.Views
{
    /// <summary>
    /// Legt sich um eine Ansicht und meldet, wo der Finger losgelassen wurde.
    /// </summary>
    public class TouchableWrapper : FrameLayout
    {
        public event EventHandler<ClickEventArgs> OnTouchUp;

        public TouchableWrapper(Context context) : base(context)
        {
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Only a final Up counts, so a cancelled gesture raises nothing. The event fires
            // before normal dispatch, whether or not a child consumes the touch.
            if (e.Action == MotionEventActions.Up)
                OnTouchUp?.Invoke(this, new ClickEventArgs(new Point((int)e.GetX(), (int)e.GetY())));

            return base.DispatchTouchEvent(e);
        }
    }

    public class ClickEventArgs : EventArgs
    {
        public Point Point { get; }

        public ClickEventArgs(Point point)
        {
            Point = point;
        }
    }
}
