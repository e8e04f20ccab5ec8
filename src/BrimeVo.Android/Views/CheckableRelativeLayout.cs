/*
 * Lets a RelativeLayout act as a checkable view by forwarding Checked and Toggle to a child with
 * the id Check. That child is looked up once after inflation, so the layout must be inflated from
 * XML that contains it before Checked or Toggle is used; before that, checkable is unset.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using ICheckable = Android.Widget.ICheckable;

namespace BrimeVo.Droid.Views
{
	public class CheckableRelativeLayout : RelativeLayout, ICheckable
	{
        #region Fields

        private ICheckable checkable;

        public bool Checked
        {
            get { return checkable.Checked; }
            set { checkable.Checked = value; }
        }

        #endregion

        #region Constructors

        public CheckableRelativeLayout(Context context) : base(context)
		{
		}

		public CheckableRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public CheckableRelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public CheckableRelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

        #endregion

        #region Methods

        protected override void OnFinishInflate()
        {
            // A missing child, or one that does not implement ICheckable, stops inflation with an
            // InflateException instead of failing later on first use.
            var checkView = FindViewById(BrimeVo.Droid.Resource.Id.Check)
                ?? throw new InflateException("Die Klasse CheckableRelativeLayout benötigt ein Child-View mit dem Namen 'Check'.");
            checkable = checkView as ICheckable
                ?? throw new InflateException($"Das Child-View 'Check' muss das Interface '{nameof(ICheckable)}' implementieren.");
        }

        public void Toggle()
        {
            checkable.Toggle();
        }

        #endregion
    }
}
