/*
 * Gives a view the theme's selectable-item background drawable and makes it clickable. The
 * drawable is read before the attribute array is recycled.
 */
using System;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;

namespace BrimeVo.Droid.Shared.Extensions
{
	public static class ViewExtensions
	{
		public static void MakeButton(this View view)
		{
			TypedArray attributes = view.Context.ObtainStyledAttributes(new int[] { Android.Resource.Attribute.SelectableItemBackground });
			Drawable listSelector = attributes.GetDrawable(0);
			attributes.Recycle();

			view.Background = listSelector;
			view.Clickable = true;
		}
	}
}
