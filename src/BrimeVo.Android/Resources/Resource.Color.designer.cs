#pragma warning disable 1591

namespace BrimeVo.Droid
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.1.0.5")]
	public partial class Resource
	{
		public partial class Color
		{
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}
	}
}
#pragma warning restore 1591
