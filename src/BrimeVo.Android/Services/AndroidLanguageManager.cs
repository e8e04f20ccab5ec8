/*
 * Resolves the app language and looks up translated strings from Android string resources. The
 * language comes from the stored setting or, when that is 0, from the device locale, with the
 * language of id 1 as the fallback. It is cached after the first read. The Resources used for
 * lookups are built once, on first use, so a later change to the setting does not affect an
 * existing instance.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using CommonServiceLocator;
using Java.Util;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Services;
using BrimeVo.Data.Translation;

namespace BrimeVo.Droid.Services
{
	public class AndroidLanguageManager : LanguageManager
    {
		#region Fields

        private readonly Lazy<Resources> resources;
        private readonly Lazy<IAndroidResources> stringSource;

        private Language currentLanguage;

        #endregion

        #region Constructors

        public AndroidLanguageManager(Context context)
        {
            stringSource = new Lazy<IAndroidResources>(() => ServiceLocator.Current.GetInstance<IAndroidResources>());
            resources = new Lazy<Resources>(() =>
                {
                    // With setting 0 the context's own resources are used, so Android chooses
                    // strings by the device locale.
                    if (SettingsManager.LanguageId == 0)
                        return context.Resources;

                    var configuration = new Configuration(context.Resources.Configuration);
                    configuration.Locale = new Locale(CurrentLanguage.Culture.TwoLetterISOLanguageName);
                    return context.CreateConfigurationContext(configuration).Resources;
                });
        }

        #endregion

        #region Properties

        public override Language CurrentLanguage
        {
            get
            {
                if (currentLanguage != null)
                    return currentLanguage;

                var languageId = SettingsManager.LanguageId;
                Language sprache;

                if (languageId == 0)
                {
                    string sprachkürzel = Locale.Default.Language;
                    // SingleOrDefault throws if two languages share a code and yields null if none
                    // matches, which leads to the id 1 fallback below, where Single throws if that
                    // language is absent.
                    sprache = Sprachen.Where(l => l.Sprachkürzel.Equals(sprachkürzel, StringComparison.InvariantCultureIgnoreCase)).SingleOrDefault();
                }
                else
                {
                    sprache = Sprachen.Where(l => l.Id == languageId).SingleOrDefault();
                }

                currentLanguage = sprache ?? Sprachen.Where(s => s.Id == 1).Single();
                return currentLanguage;
            }
        }

        #endregion

        #region Methods

        public override string GetTranslatedString(string key)
        {
            // Resource names cannot hold dots, so "menu.title" is looked up as the field
            // "menu_title". A key with no matching field comes back unchanged.
            var skey = key.Replace('.', '_');
            var field = stringSource.Value.StringType.GetField(skey);

            if (field == null)
            {
                return key;
            }

            // "field.GetValue(null)" funktioniert im Release-Modus nicht!
            try
            {
                // Resource ids are integer constants, so the field's raw constant value is the id.
                // A string missing from the chosen resources returns the key itself.
                var id = Convert.ToInt32(field.GetRawConstantValue());
                return resources.Value.GetString(id);
            }
            catch (Resources.NotFoundException)
            {
                return key;
            }
        }

        #endregion
    }
}
