/*
 * Keeps the signed-in fleet user. It posts form fields to a fixed server address, reads the JSON
 * reply into a FleetUserInfo, and stores that reply as JSON through the SecureSettingsManager.
 * InitializeFromDisk restores the stored login at start. Both InitializeFromDisk and
 * VerifyCurrentLogin drop an expired login and refresh one older than 24 hours, sending the stored
 * Geheimnis in place of the password. Each successful login or refresh updates CurrentLogin, the
 * stored setting and the last-usage time together. Logout clears them and raises OnLogout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Services
{
    public class LoginService
    {
        private const string LoginSettingKey = "Login";
        private const string LastUsageTimestampSettingKey = "LastUsageTimestamp";

        /// <summary>
        /// Age in hours after which a stored login is refreshed against the server. Expiry itself
        /// is decided by Ablaufdatum and the clock check.
        /// </summary>
        private const int TimeoutAfterHours = 24;

        private string deviceId;
        /// <summary>
        /// Set while RefreshCurrentLogin awaits the server, so further calls return at once and do
        /// not start a second refresh.
        /// </summary>
        private bool isRefreshing;

        public event EventHandler OnLogout;

        public FleetUserInfo? CurrentLogin { get; private set; }

        public LoginService(string deviceId)
        {
            this.deviceId = deviceId;
        }

        /// <summary>
        /// Needs a SecureSettingsManager registered with the service locator. A stored login is
        /// deleted if the clock check fails or Ablaufdatum has passed. It is kept but refreshed in
        /// the background when its Timestamp is more than 24 hours old.
        /// </summary>
        public void InitializeFromDisk()
        {
            var mgr = ServiceLocator.Current.GetInstance<SecureSettingsManager>();
            string userInfoString = mgr.GetSetting(LoginSettingKey);
            if(!string.IsNullOrEmpty(userInfoString))
            {
                try {
                    FleetUserInfo user = JsonConvert.DeserializeObject<FleetUserInfo>(userInfoString);
                    if (!IsCurrentTimeValid() || user.Ablaufdatum < DateTime.UtcNow)
                    {
                        CurrentLogin = null;
                        PersistUserInfo(null);
                    }
                    else
                    {
                        CurrentLogin = user;
                        if (CurrentLogin.Value.Timestamp.AddHours(TimeoutAfterHours) < DateTime.UtcNow)
                        {
                            // Not awaited: this method returns while the refresh runs, and
                            // CurrentLogin keeps the old value until the server answers.
                            RefreshCurrentLogin();
                        }
                    }
                } catch(Exception)
                {
                    // Invalid user info, delete it.
                    CurrentLogin = null;
                    // Any failure here clears both memory and storage, including bad JSON or a
                    // FormatException from parsing the stored usage time.
                    PersistUserInfo(null);
                }
            }
            else
            {
                CurrentLogin = null;
            }
        }

        public void DeletePersistedData()
        {
            CurrentLogin = null;
            PersistUserInfo(null);
        }

        private void PersistUserInfo(FleetUserInfo? userInfo)
        {
            var mgr = ServiceLocator.Current.GetInstance<SecureSettingsManager>();
            if (userInfo == null)
            {
                mgr.DeleteSetting(LoginSettingKey);
            }
            else
            {
                string json = JsonConvert.SerializeObject(userInfo);
                mgr.SaveSetting(LoginSettingKey, json);
            }
        }

        public void UpdateLastUsageTimestamp()
        {
            var mgr = ServiceLocator.Current.GetInstance<SecureSettingsManager>();
            // Written in the current culture's default format. IsCurrentTimeValid parses it back
            // with Convert.ToDateTime, which also uses the current culture.
            mgr.SaveSetting(LastUsageTimestampSettingKey, DateTime.UtcNow.ToString());
        }

        /// <summary>
        /// True only when a usage time was stored and it lies before the current UTC time. Example:
        /// stored 10:00, now 09:00 gives false, as happens after the clock is set back, and callers
        /// then discard the login.
        /// </summary>
        private bool IsCurrentTimeValid()
        {
            var mgr = ServiceLocator.Current.GetInstance<SecureSettingsManager>();
            string lastUsageTimestamp = mgr.GetSetting(LastUsageTimestampSettingKey);
            if (string.IsNullOrEmpty(lastUsageTimestamp)) return false;
            return Convert.ToDateTime(lastUsageTimestamp) < DateTime.UtcNow;
        }

        /// <summary>
        /// Sends the username and password with the device ID. On OK, LoginOnServerAsync has
        /// already set and stored CurrentLogin before the code is returned.
        /// </summary>
        public async Task<LoginResultCode> LoginAsync(string username, string password)
        {
            var parameters = new Dictionary<string, string>
            {
                { "tx_dradevel_flottenappnutzer[controller]", "Flottenappnutzer" },
                { "tx_dradevel_flottenappnutzer[action]", "jsonOutput" },
                { "tx_dradevel_flottenappnutzer[username]", username },
                { "tx_dradevel_flottenappnutzer[passwort]", password },
                { "tx_dradevel_flottenappnutzer[geraeteid]", deviceId }
            };
            return await LoginOnServerAsync(parameters);
        }

        /// <summary>
        /// Clears memory and storage before raising OnLogout, so handlers already see CurrentLogin
        /// as null.
        /// </summary>
        public void Logout()
        {
            CurrentLogin = null;
            PersistUserInfo(null);
            OnLogout?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Runs the same checks as InitializeFromDisk on the login in memory. An expired login here
        /// goes through Logout, so OnLogout fires.
        /// </summary>
        public void VerifyCurrentLogin()
        {
            if (CurrentLogin == null) return;
            if (!IsCurrentTimeValid() || CurrentLogin.Value.Ablaufdatum < DateTime.UtcNow)
            {
                Logout();
            }
            else if (CurrentLogin.Value.Timestamp.AddHours(TimeoutAfterHours) < DateTime.UtcNow)
            {
                RefreshCurrentLogin();
            }
        }

        /// <summary>
        /// async void: callers start it and go on without waiting. The finally block clears
        /// isRefreshing whatever the outcome.
        /// </summary>
        private async void RefreshCurrentLogin()
        {
            if (CurrentLogin == null) return;
            if (isRefreshing) return;
            try {
                isRefreshing = true;
                // The stored Geheimnis replaces the password, so a refresh needs no user input.
                var parameters = new Dictionary<string, string>
                {
                    { "tx_dradevel_flottenappnutzer[controller]", "Flottenappnutzer" },
                    { "tx_dradevel_flottenappnutzer[action]", "jsonOutput" },
                    { "tx_dradevel_flottenappnutzer[username]", CurrentLogin.Value.Username },
                    { "tx_dradevel_flottenappnutzer[geheimnis]", CurrentLogin.Value.Geheimnis },
                    { "tx_dradevel_flottenappnutzer[geraeteid]", deviceId }
                };
                LoginResultCode result = await LoginOnServerAsync(parameters);
                switch (result)
                {
                    // These outcomes keep the current login, so a server fault or a lost
                    // connection does not sign the user out. Any other code, SSLCertificateError
                    // for example, calls Logout.
                    case LoginResultCode.OK:
                    case LoginResultCode.InternalServerError:
                    case LoginResultCode.NoInternet:
                    case LoginResultCode.Unknown:
                        break;
                    default:
                        Logout();
                        break;
                }
            } finally {
                isRefreshing = false;
            }
        }

        /// <summary>
        /// Returns a LoginResultCode for each outcome instead of throwing. Only an OK reply with
        /// every field present changes CurrentLogin and storage.
        /// </summary>
        private async Task<LoginResultCode> LoginOnServerAsync(Dictionary<string, string> parameters)
        {
            const string url = "https://www.fleet-portal.example/index.php?id=28";
            try
            {
                using (var client = new HttpClient(new ModernHttpClient.NativeMessageHandler()))
                {
                    FormUrlEncodedContent content = new FormUrlEncodedContent(parameters);
                    using (HttpResponseMessage response = await client.PostAsync(BrimeVo.Helpers.ServerUrl.Of(url), content))
                    {
                        // Status 500 and above returns before the body is read. 4xx replies still
                        // go on to JSON parsing.
                        if (response.StatusCode >= System.Net.HttpStatusCode.InternalServerError)
                        {
                            return LoginResultCode.InternalServerError;
                        }
                        string responseString = await response.Content.ReadAsStringAsync();
                        JObject json = JObject.Parse(responseString);
                        int? resultCode = json["code"]?.Value<int>();
                        // A code not defined in LoginResultCode becomes Unknown. A reply without a
                        // code passes null to Enum.IsDefined, which throws, and the general catch
                        // then returns Unknown.
                        LoginResultCode result = Enum.IsDefined(typeof(LoginResultCode), resultCode) ? (LoginResultCode)resultCode : LoginResultCode.Unknown;
                        if (result == LoginResultCode.OK)
                        {
                            // Ablaufdatum converts Unix seconds to UTC; for example, 86400 gives
                            // 1970-01-02 00:00 UTC. Timestamp is the client's UtcNow at receipt
                            // and is what the 24-hour refresh check reads.
                            var fleetUserInfo = new FleetUserInfo
                            {
                                Username = json["username"].Value<string>(),
                                Geheimnis = json["geheimnis"].Value<string>(),
                                Timestamp = DateTime.UtcNow,
                                Ablaufdatum = DateTimeOffset.FromUnixTimeSeconds(json["geheimnisAblauf"].Value<int>()).UtcDateTime,
                                AnzahlFahrzeuge = json["anzahlNutzerFahrzeuge"].Value<int>(),
                            };

                            // Feature names must match exactly. For example, "bus,lkw" sets
                            // BusErlaubt and LkwErlaubt, while " lkw" with a space or any unknown
                            // name is ignored. All flags start false in the new struct.
                            var features = json["features"].Value<string>().Split(',');
                            foreach (var f in features)
                            {
                                switch (f)
                                {
                                    case "bus":
                                        fleetUserInfo.BusErlaubt = true;
                                        break;
                                    case "lkw":
                                        fleetUserInfo.LkwErlaubt = true;
                                        break;
                                    case "wohnmobil":
                                        fleetUserInfo.WohnmobilErlaubt = true;
                                        break;
                                    case "oldtimer":
                                        fleetUserInfo.OldtimerErlaubt = true;
                                        break;
                                    case "unmotorisiert":
                                        fleetUserInfo.UnmotorisiertErlaubt = true;
                                        break;
                                }
                            }
                            fleetUserInfo.ErlaubteZonen = json["zones"].Select(z => z.Value<int>()).ToArray();

                            // Memory, storage and the usage time change only after every field has
                            // parsed, so a partial reply throws first and leaves the previous
                            // login in place.
                            CurrentLogin = fleetUserInfo;
                            PersistUserInfo(fleetUserInfo);
                            UpdateLastUsageTimestamp();
                        }
                        return result;
                    }
                }
            }
            catch (HttpRequestException ex)
            {
                // Only this exact message maps to SSLCertificateError. Any other
                // HttpRequestException gives Unknown.
                return (ex.Message == "Chain validation failed") ? LoginResultCode.SSLCertificateError : LoginResultCode.Unknown;
            }
            catch (WebException)
            {
                return LoginResultCode.NoInternet;
            }
            catch (Exception)
            {
                return LoginResultCode.Unknown;
            }
        }
    }
    public struct FleetUserInfo
    {
        public string Username { get; set; }
        public string Geheimnis { get; set; }
        public DateTime Timestamp { get; set; }
        public DateTime Ablaufdatum { get; set; }
        public int AnzahlFahrzeuge { get; set; }
        public bool BusErlaubt { get; set; }
        public bool LkwErlaubt { get; set; }
        public bool OldtimerErlaubt { get; set; }
        public bool WohnmobilErlaubt { get; set; }
        public bool UnmotorisiertErlaubt { get; set; }

        public int[] ErlaubteZonen { get; set; }
    }
}
