#pragma warning disable 1591

namespace BrimeVo.Droid {
	
	
	/// <summary>
	///  Alle Ressourcen anzeigen, die nicht mit einer Codedatei verknüpft sind.
	/// </summary>
    public partial class Resource
    {

        /// <summary>
        /// Kann nicht mit einer Datei verknüpft werden.
        /// </summary>
        public class Xml
        {
            
            // aapt resource value: 0x7f130000
            public const int backup_rule = 2131951616;

            // aapt resource value: 0x7f130001
            public const int image_share_filepaths = 2131951617;

            // aapt resource value: 0x7f130002
            public const int xamarin_essentials_fileprovider_file_paths = 2131951618;
            
            static Xml()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml()
            {
            }
        }
    }
}
#pragma warning restore 1591
