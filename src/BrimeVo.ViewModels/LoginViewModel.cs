/*
 * Supplies the login-screen texts and maps the LoginService result code to a LoginResult holding a
 * success flag and a translated error message. Most failure codes are formatted into the
 * statusapp.login.fehler template together with the numeric code and a specific detail message.
 * The NotAGFleetUser codes, the CommunicationErrorAuthCenter codes and a missing internet
 * connection use plain messages without the code.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Models;
using BrimeVo.Services;
using CommonServiceLocator;
using BrimeVo.Helpers;
using BrimeVo.Helpers.StringManipulation;

namespace BrimeVo.ViewModels
{
	public class LoginViewModel
	{
		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public string UsernamePlaceholder => languageManager.GetTranslatedString("statusapp.login.username");

		public string PasswordPlaceholder => languageManager.GetTranslatedString("statusapp.login.password");

		public string AnmeldenText => languageManager.GetTranslatedString("statusapp.login");

		public string ÜberschriftText => languageManager.GetTranslatedString("statusapp.login.titel");

		public string LoginLäuftText => languageManager.GetTranslatedString("statusapp.login.laeuft");

        /// <summary>
        /// Parsed anew on every read, so each access returns a new FormattedString.
        /// </summary>
        public FormattedString HilfeText => FormattedString.Parse(languageManager.GetTranslatedString("statusapp.login.hilfe"));

        public async Task<LoginResult> LoginAsync(string username, string password)
        {
            var result = await ServiceLocator.Current.GetInstance<LoginService>().LoginAsync(username, password);

            switch (result)
            {
                case LoginResultCode.Success:
                    return new LoginResult(success: true);

                // The communication errors and the NotAGFleetUser codes all show the same
                // userpasswordincorrect message, without a code number.
                case LoginResultCode.CommunicationErrorAuthCenter1:
                case LoginResultCode.CommunicationErrorAuthCenter2:
                case LoginResultCode.CommunicationErrorAuthCenter3:
                case LoginResultCode.NotAGFleetUser1:
                case LoginResultCode.NotAGFleetUser2:
                case LoginResultCode.NotAGFleetUser3:
                    string userpasswordincorrect = languageManager.GetTranslatedString("statusapp.login.fehler.userpasswordincorrect");
                    return new LoginResult(success: false, error: userpasswordincorrect);

                case LoginResultCode.InactiveGFleetUser1:
                case LoginResultCode.InactiveGFleetUser2:
                    // The template gets the enum's integer value as argument 0 and the detail text
                    // as argument 1. For a code whose value is 7, the 7 appears wherever the
                    // translation puts {0}. A placeholder above {1} in the template would make
                    // string.Format throw FormatException.
                    string fleetAppLizenzAbgelaufen = string.Format(languageManager.GetTranslatedString("statusapp.login.fehler"),
																	(int)result,
                                                                    languageManager.GetTranslatedString("statusapp.login.fehler.notafleetappuser"));
                    return new LoginResult(success: false, error: fleetAppLizenzAbgelaufen);

                // InactiveGFleetUser3 uses the userinactive detail text, while codes 1 and 2 use
                // notafleetappuser.
                case LoginResultCode.InactiveGFleetUser3:
                    string inaktiveFleetAppLizenz = string.Format(languageManager.GetTranslatedString("statusapp.login.fehler"),
																  (int)result,
                                                                  languageManager.GetTranslatedString("statusapp.login.fehler.userinactive"));
                    return new LoginResult(success: false, error: inaktiveFleetAppLizenz);

                case LoginResultCode.DeviceIdIncorrect:
                    string deviceIdIncorrect = string.Format(languageManager.GetTranslatedString("statusapp.login.fehler"),
															 (int)result,
                                                             languageManager.GetTranslatedString("statusapp.login.fehler.deviceidincorrect"));
                    return new LoginResult(success: false, error: deviceIdIncorrect);

                // Unknown is reported with the internalservererror detail text and its code.
                case LoginResultCode.Unknown:
                    string internalServerError = string.Format(languageManager.GetTranslatedString("statusapp.login.fehler"),
															   (int)result,
                                                               languageManager.GetTranslatedString("statusapp.login.fehler.internalservererror"));
                    return new LoginResult(success: false, error: internalServerError);

                // No code number is shown when there is no internet connection.
                case LoginResultCode.NoInternetConnection:
                    string keinInternet = languageManager.GetTranslatedString("statusapp.keinInternet");
                    return new LoginResult(success: false, error: keinInternet);

                case LoginResultCode.NotFound:
                case LoginResultCode.Failed:
                // NotFound, Failed and any value not listed above fall through to the unknownerror
                // detail text, together with the code.
                default:
                    string unknownError = string.Format(languageManager.GetTranslatedString("statusapp.login.fehler"),
														(int)result,
                                                        languageManager.GetTranslatedString("statusapp.login.fehler.unknownerror"));
                    return new LoginResult(success: false, error: unknownError);
            }
        }
    }

    /// <summary>
    /// Value returned by LoginAsync. Every failure path passes a translated message as Error, and
    /// success leaves it null.
    /// </summary>
    public struct LoginResult
    {
        public bool Success { get; }
        public string Error { get; }

        public LoginResult(bool success, string error = null)
        {
            Success = success;
            Error = error;
        }
    }
}
