/*
 * Edits a vehicle in two ways. Text fields write straight into the view model's vehicle on every
 * change. Row buttons open selection dialogs, each working on its own selection view model; the
 * dialog copies the choice onto the vehicle only when Done is pressed, and RefreshTexts then
 * rewrites every row label. The registration country comes back through the
 * IZulassungslandDelegate callback instead. Save commits the changes and Delete removes the
 * vehicle; both end the screen with Result.Ok. Fields that the entry check lacks are highlighted.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Data.Translation;
using BrimeVo.Droid.Shared.Extensions;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Globals;
using BrimeVo.Helpers;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using BriroRo.Droid.Fragments;
using CommonServiceLocator;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Ein neues Fahrzeug anlegen oder das Fahrzeug aus dem Extra "FahrzeugId" bearbeiten; die Eigenschaften aus dem
    /// Extra "FehlendeFahrzeugeigenschaften" sind markiert.
    /// </summary>
    public class FahrzeugEditActivity : AppCompatActivity, IZulassungslandDelegate
    {
        FahrzeugEditViewModel viewModel;
        /// <summary>
        /// Culture of the current app language. It is used both to show and to parse dates, so a
        /// typed date must follow its short date format.
        /// </summary>
        readonly CultureInfo kultur = ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture;
        TextView fahrzeugartButton;
        TextView kraftstoffButton;
        Switch hybridSwitch;
        TextView kraftstoff2Button;
        TextView euronormButton;
        TextView plakettenButton;
        TextView registrierungenButton;
        TextView sondereigenschaftenButton;
        TextView ausnahmenButton;
        TextView zulassungslandButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var fahrzeugId = Intent.GetIntExtra(IntentManager.FahrzeugId, 0);
            // The extra carries Fahrzeugeigenschaft flags as an int. For example, 17 is Gewicht
            // (16) plus Fahrzeugart (1); 0 means nothing is missing.
            var fehlend = (Fahrzeugeigenschaft)Intent.GetIntExtra(IntentManager.FehlendeFahrzeugeigenschaften, 0);
            // Three cases: no id creates a new vehicle; an id with missing properties passes a
            // loaded FahrzeugViewModel together with the flags; an id alone uses the id
            // constructor, with empty flags.
            if (fahrzeugId == 0)
                viewModel = new FahrzeugEditViewModel();
            else if (fehlend != 0)
                viewModel = new FahrzeugEditViewModel(new FahrzeugViewModel(fahrzeugId), fehlend);
            else
                viewModel = new FahrzeugEditViewModel(fahrzeugId, fehlend);

            SetContentView(Resource.Layout.activity_fahrzeug_edit);
            Title = viewModel.Fahrzeug.Name;

            var fahrzeug = viewModel.Fahrzeug;
            // Each field writes back on every text change. Dates and numbers are parsed on each
            // change, so text that does not parse sets the value to null instead of keeping the
            // old one.
            Eingabe(Resource.Id.text_fahrzeugname, viewModel.FahrzeugNameCaption, false, Resource.Id.edit_fahrzeugname, viewModel.FahrzeugNamePlaceholder, fahrzeug.Name, text => fahrzeug.Name = text);
            Eingabe(Resource.Id.text_kennzeichen, viewModel.KennzeichenCaption, viewModel.KennzeichenFehlt, Resource.Id.edit_kennzeichen, viewModel.KennzeichenPlaceholder, fahrzeug.Kennzeichen, text => fahrzeug.Kennzeichen = text);
            Eingabe(Resource.Id.text_erstzulassung, viewModel.ErstzulassungCaption, viewModel.ErstzulassungFehlt, Resource.Id.edit_erstzulassung, viewModel.ErstzulassungPlaceholder, fahrzeug.Erstzulassung?.ToString("d", kultur), text => fahrzeug.Erstzulassung = Datum(text));
            Eingabe(Resource.Id.text_gewicht, viewModel.GewichtCaption, viewModel.GewichtFehlt, Resource.Id.edit_gewicht, viewModel.GewichtPlaceholder, fahrzeug.Gewicht?.ToString(), text => fahrzeug.Gewicht = Zahl(text));
            // CO2Caption is passed as its Text, unlike the plain string captions.
            Eingabe(Resource.Id.text_co2, viewModel.CO2Caption.Text, viewModel.CO2Fehlt, Resource.Id.edit_co2, viewModel.CO2Placeholder, fahrzeug.CO2?.ToString(), text => fahrzeug.CO2 = Zahl(text));
            Eingabe(Resource.Id.text_standgeraeusch, viewModel.StandgeräuschCaption, viewModel.StandgeräuschFehlt, Resource.Id.edit_standgeraeusch, viewModel.StandgeräuschPlaceholder, fahrzeug.Standgeräusch?.ToString(), text => fahrzeug.Standgeräusch = Zahl(text));
            FindViewById<TextView>(Resource.Id.text_gewicht_einheit).Text = viewModel.GewichtSuffix;
            FindViewById<TextView>(Resource.Id.text_co2_einheit).Text = viewModel.CO2Suffix;
            FindViewById<TextView>(Resource.Id.text_standgeraeusch_einheit).Text = viewModel.StandgeräuschSuffix;

            // The rows for Kraftstoff2, Plaketten, Registrierungen, Sondereigenschaften and
            // Ausnahmen are never highlighted.
            fahrzeugartButton = Zeile(Resource.Id.button_fahrzeugart, viewModel.FahrzeugartFehlt, ShowFahrzeugartAuswahl);
            kraftstoffButton = Zeile(Resource.Id.button_kraftstoff, viewModel.KraftstoffFehlt, () => ShowKraftstoffAuswahl(false));
            kraftstoff2Button = Zeile(Resource.Id.button_kraftstoff2, false, () => ShowKraftstoffAuswahl(true));
            euronormButton = Zeile(Resource.Id.button_euronorm, viewModel.EuronormFehlt, ShowEuronormAuswahl);
            plakettenButton = Zeile(Resource.Id.button_plaketten, false, ShowPlakettenAuswahl);
            registrierungenButton = Zeile(Resource.Id.button_registrierungen, false, ShowRegistrierungenAuswahl);
            sondereigenschaftenButton = Zeile(Resource.Id.button_sondereigenschaften, false, ShowSondereigenschaftenAuswahl);
            ausnahmenButton = Zeile(Resource.Id.button_ausnahmen, false, ShowAusnahmenAuswahl);
            zulassungslandButton = Zeile(Resource.Id.button_zulassungsland, viewModel.ZulassungslandFehlt, ShowZulassungslandAuswahl);

            hybridSwitch = FindViewById<Switch>(Resource.Id.switch_hybrid);
            hybridSwitch.Text = viewModel.HybridfahrzeugCaption;
            // The switch starts on when a second fuel is already set.
            hybridSwitch.Checked = fahrzeug.Kraftstoff2 != null;
            // Switching off clears the second fuel at once. Switching on only shows its row, and
            // the fuel stays unset until one is chosen.
            hybridSwitch.CheckedChange += (s, e) =>
            {
                if (!e.IsChecked)
                    fahrzeug.Kraftstoff2 = null;
                RefreshTexts();
            };

            // First fill of all row labels; it must follow the row lookups above, which it
            // dereferences.
            RefreshTexts();
        }

        /// <summary>
        /// Wires one caption and text field: it sets the caption, the highlight, the initial value
        /// and the hint, then passes every change to übernehmen. The handler is attached after the
        /// initial value is set, so setting edit.Text does not write back.
        /// </summary>
        void Eingabe(int captionId, string caption, bool fehlt, int editId, string placeholder, string wert, Action<string> übernehmen)
        {
            var captionView = FindViewById<TextView>(captionId);
            captionView.Text = caption;
            Markiere(captionView, fehlt);

            var edit = FindViewById<EditText>(editId);
            edit.Text = wert;
            edit.Hint = placeholder;
            edit.TextChanged += (s, e) => übernehmen(edit.Text);
        }

        /// <summary>
        /// Styles a text view as a button, highlights it when required, and runs auswahl on every
        /// tap.
        /// </summary>
        TextView Zeile(int id, bool fehlt, Action auswahl)
        {
            var zeile = FindViewById<TextView>(id);
            zeile.MakeButton();
            Markiere(zeile, fehlt);
            zeile.Click += (s, e) => auswahl();
            return zeile;
        }

        // Was dem Einfahrstatus fehlt, ist hervorgehoben.
        static void Markiere(View view, bool fehlt)
        {
            // Only sets the colour and never resets it; the flags are read once, in OnCreate.
            if (fehlt)
                view.SetBackgroundColor(GlobalColors.EinfahrstatusWarnung.ToAndroidColor());
        }

        /// <summary>
        /// Parses an integer with the current thread culture; "1.500" or an empty field gives null.
        /// </summary>
        static int? Zahl(string text) => int.TryParse(text, out var zahl) ? zahl : (int?)null;

        /// <summary>
        /// Parses with the app language's culture, so day and month order follow it; unparsable or
        /// empty text gives null.
        /// </summary>
        DateTime? Datum(string text) => DateTime.TryParse(text, kultur, DateTimeStyles.None, out var datum) ? datum : (DateTime?)null;

        void RefreshTexts()
        {
            var fahrzeug = viewModel.Fahrzeug;
            // Each row shows "Caption: value" and falls back to the selection placeholder when
            // nothing is chosen.
            fahrzeugartButton.Text = $"{viewModel.FahrzeugartCaption}: {viewModel.Fahrzeug.Fahrzeugart?.Titel ?? viewModel.SelectionPlaceholder}";
            kraftstoffButton.Text = $"{viewModel.KraftstoffCaption}: {fahrzeug.Kraftstoff?.Titel ?? viewModel.SelectionPlaceholder}";
            kraftstoff2Button.Text = $"{viewModel.Kraftstoff2Caption}: {fahrzeug.Kraftstoff2?.Titel ?? viewModel.SelectionPlaceholder}";
            euronormButton.Text = $"{viewModel.EuronormCaption}: {viewModel.EuronormValue?.Text ?? viewModel.SelectionPlaceholder}";
            // These four rows show the view model's summary strings, with no placeholder fallback.
            plakettenButton.Text = $"{viewModel.PlakettenCaption}: {viewModel.PlakettenValue}";
            registrierungenButton.Text = $"{viewModel.RegistrierungenCaption}: {viewModel.RegistrierungenValue}";
            sondereigenschaftenButton.Text = $"{viewModel.SondereigenschaftenCaption}: {viewModel.SondereigenschaftenValue}";
            ausnahmenButton.Text = $"{viewModel.AusnahmenCaption}: {viewModel.AusnahmenValue}";
            zulassungslandButton.Text = $"{viewModel.ZulassungslandCaption}: {viewModel.Fahrzeug.Zulassungsland?.Titel ?? viewModel.SelectionPlaceholder}";

            // Kraftstoffe und Euronormen hängen von der Fahrzeugart ab
            kraftstoffButton.Enabled = kraftstoff2Button.Enabled = euronormButton.Enabled = fahrzeug.Fahrzeugart != null;
            // The second fuel row is visible only while the hybrid switch is on.
            kraftstoff2Button.Visibility = hybridSwitch.Checked ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Opens a list dialog over a custom adapter. tippen runs for each tapped item and fertig
        /// runs on Done, after which all row labels are refreshed.
        /// </summary>
        void ShowListe<T>(string titel, string cancelText, string doneText, AuswahlAdapter<T> adapter, Action<T> tippen, Action fertig) where T : class
        {
            Dialog_AuswahlFragment.Show(this, titel, cancelText, doneText, adapter, tippen, () =>
            {
                fertig();
                RefreshTexts();
            });
        }

        /// <summary>
        /// Opens a single-choice dialog over a selection view model, with an optional image and
        /// header view. On Done it runs fertig and then refreshes the labels.
        /// </summary>
        void ShowAuswahl<T>(ISingleSelectionSource<T> auswahl, Func<T, string> titel, Func<T, string> bild, Action fertig, View kopf = null) where T : class, IIdentifiable
        {
            Dialog_AuswahlFragment.Show(this, auswahl, titel, bild, () =>
            {
                fertig();
                RefreshTexts();
            }, kopf);
        }

        void ShowKraftstoffAuswahl(bool zweiterKraftstoff)
        {
            var fahrzeug = viewModel.Fahrzeug;
            // Offers only the fuels of the chosen Fahrzeugart; the fuel rows are disabled without
            // one, because Fahrzeugart would be null here. The current first or second fuel is
            // preselected.
            var auswahl = new KraftstoffSelectionViewModel(fahrzeug.Fahrzeugart.Kraftstoffe, zweiterKraftstoff ? fahrzeug.Kraftstoff2 : fahrzeug.Kraftstoff);
            // On Done, the chosen item goes into the second or the first fuel slot.
            ShowAuswahl(auswahl, k => k.Titel, k => k.Bild, () =>
            {
                if (zweiterKraftstoff)
                    fahrzeug.Kraftstoff2 = auswahl.SelectedItem;
                else
                    fahrzeug.Kraftstoff = auswahl.SelectedItem;
            });
        }

        void ShowEuronormAuswahl()
        {
            var auswahl = new EuronormSelectionViewModel(viewModel.Fahrzeug);
            // A header with two retrofit switches sits above the list. The switches edit the
            // selection view model, not the vehicle, so their values reach the vehicle only
            // through the Done callback.
            var nachrüstung = LayoutInflater.Inflate(Resource.Layout.auswahl_nachruestung, null);
            var pm = nachrüstung.FindViewById<Switch>(Resource.Id.switch_nachruestung_pm);
            pm.Text = auswahl.NachrüstungPMTitel;
            pm.Checked = auswahl.NachrüstungPM;
            pm.CheckedChange += (s, e) => auswahl.NachrüstungPM = e.IsChecked;
            var nox = nachrüstung.FindViewById<Switch>(Resource.Id.switch_nachruestung_nox);
            // The NOx title is formatted text, so it is converted to a spannable string to keep
            // its markup.
            nox.TextFormatted = auswahl.NachrüstungNOxTitel.ToSpannableString();
            nox.Checked = auswahl.NachrüstungNOx;
            nox.CheckedChange += (s, e) => auswahl.NachrüstungNOx = e.IsChecked;

            ShowAuswahl(auswahl, e => e.Titel, null, () =>
            {
                // Euronorm and both retrofit flags are copied together on Done.
                viewModel.Fahrzeug.Euronorm = auswahl.SelectedItem;
                viewModel.Fahrzeug.NachrüstungPM = auswahl.NachrüstungPM;
                viewModel.Fahrzeug.NachrüstungNOx = auswahl.NachrüstungNOx;
            }, nachrüstung);
        }

        void ShowPlakettenAuswahl()
        {
            var auswahl = new PlakettengruppeSelectionViewModel(viewModel.Fahrzeug);
            var adapter = new PlakettengruppenAdapter(auswahl, this);
            // Tapping a group opens its stickers through the adapter; on Done, each newly chosen
            // sticker is set on the vehicle one by one.
            ShowListe(viewModel.PlakettenCaption, viewModel.CancelText, viewModel.DoneText, adapter, gruppe => adapter.ShowPlaketten(this, gruppe), () =>
            {
                foreach (var plakette in auswahl.NeuGewähltePlaketten)
                    viewModel.Fahrzeug.SetPlakette(plakette);
            });
        }

        // Ein Schalter je Registrierung; beim Einschalten wird gefragt, bis wann sie gilt (leer: unbefristet).
        void ShowRegistrierungenAuswahl()
        {
            var auswahl = new RegistrierungSelectionViewModel(viewModel.Fahrzeug);
            // Local lookup of a registration among the chosen ones by id; SingleOrDefault throws
            // if one id is chosen twice.
            Tuple<RegistrierungViewModel, DateTime?> Gewählt(RegistrierungViewModel registrierung) =>
                auswahl.GewählteRegistrierungen.SingleOrDefault(r => r.Item1.Id == registrierung.Id);
            var adapter = new AuswahlAdapter<RegistrierungViewModel>(auswahl.AlleRegistrierungen,
                r => Gewählt(r)?.Item2 is DateTime bis ? $"{r.Titel} ({bis.ToString("d", kultur)})" : r.Titel,
                r => Gewählt(r) != null, this) { Schalter = true };
            ShowListe(viewModel.RegistrierungenCaption, auswahl.CancelText, auswahl.DoneText, adapter, registrierung =>
            {
                // Tapping a chosen registration removes it at once; an unchosen one first asks for
                // a date.
                if (Gewählt(registrierung) != null)
                {
                    auswahl.UnsetRegistrierung(registrierung);
                    return;
                }

                // The hint shows the short date pattern of the same culture that Datum parses
                // with, so text that does not match that pattern becomes null.
                var gültigBis = new EditText(this) { Id = Resource.Id.edit_gueltigbis, Hint = kultur.DateTimeFormat.ShortDatePattern };
                new Android.App.AlertDialog.Builder(this)
                    .SetTitle(registrierung.Titel)
                    .SetView(gültigBis)
                    .SetPositiveButton(auswahl.DoneText, (s, a) =>
                    {
                        auswahl.SetRegistrierung(registrierung, Datum(gültigBis.Text));
                        // The list redraws so that the switch and the date label reflect the new
                        // choice.
                        adapter.NotifyDataSetChanged();
                    })
                    .SetNegativeButton(auswahl.CancelText, (IDialogInterfaceOnClickListener)null)
                    .Show();
            }, () => viewModel.Fahrzeug.Registrierungen = auswahl.GewählteRegistrierungen);
        }

        void ShowFahrzeugartAuswahl()
        {
            var auswahl = new FahrzeugartSelectionViewModel(viewModel.Fahrzeug);
            var adapter = new FahrzeugartAdapter(auswahl, this);
            new Dialog_AuswahlFragment
            {
                Titel = auswahl.Title,
                CancelText = auswahl.CancelText,
                DoneText = auswahl.DoneText,
                Adapter = adapter,
                ItemClick = e =>
                {
                    // A null entry at the tapped position is ignored.
                    var fahrzeugart = adapter[e.Position];
                    if (fahrzeugart == null)
                        return;

                    // Only Available, which equals Allowed, selects the type; other states keep
                    // the old choice and explain why.
                    var verfügbarkeit = auswahl.IstFahrzeugartErlaubt(fahrzeugart);
                    if (verfügbarkeit == FahrzeugartAvailability.Available)
                    {
                        auswahl.SelectedItem = fahrzeugart;
                        return;
                    }

                    // The tap has already checked the row in the list, so the previous selection's
                    // row is checked again to undo that.
                    if (auswahl.SelectedItem != null)
                        ((ListView)e.Parent).SetItemChecked(adapter.GetPosition(auswahl.SelectedItem), true);
                    new Android.App.AlertDialog.Builder(this)
                        .SetTitle(auswahl.FunktionNichtVerfügbarTitle)
                        .SetMessage(verfügbarkeit == FahrzeugartAvailability.NeedsSubscription ? auswahl.FahrzeugartNurMitAbonnement : auswahl.FahrzeugartNichtInVertrag)
                        .SetPositiveButton(auswahl.OkText, (IDialogInterfaceOnClickListener)null)
                        .Show();
                },
                Done = () =>
                {
                    // Done copies the selection and refreshes here directly, because this dialog
                    // is built without ShowAuswahl.
                    viewModel.Fahrzeug.Fahrzeugart = auswahl.SelectedItem;
                    RefreshTexts();
                }
            }.Show(SupportFragmentManager, nameof(FahrzeugartSelectionViewModel));
        }

        void ShowSondereigenschaftenAuswahl()
        {
            var auswahl = new SondereigenschaftenSelectionViewModel(viewModel.Fahrzeug);
            new Dialog_AuswahlFragment
            {
                Titel = auswahl.Title,
                CancelText = auswahl.CancelText,
                DoneText = auswahl.DoneText,
                Adapter = new SondereigenschaftenListAdapter(auswahl, this),
                ItemClick = e => e.View.FindViewById<Switch>(Resource.Id.switchSondereigenschaften).Toggle(),
                Done = () =>
                {
                    // The chosen properties are copied onto the vehicle only on Done.
                    viewModel.Fahrzeug.Sondereigenschaften = auswahl.GewählteSondereigenschaften;
                    RefreshTexts();
                }
            }.Show(SupportFragmentManager, nameof(SondereigenschaftenSelectionViewModel));
        }

        // Ein Schalter je Zone; eine Zone des Ruhrgebiets schaltet alle seine Zonen mit.
        void ShowAusnahmenAuswahl()
        {
            var auswahl = new AusnahmenSelectionViewModel(viewModel.Fahrzeug);
            // Each row's switch state is read live from the chosen exceptions, matched by id.
            var adapter = new AuswahlAdapter<ZoneViewModel>(auswahl.AlleAusnahmen, z => z.Titel, z => auswahl.GewählteAusnahmen.Any(a => a.Id == z.Id), this) { Schalter = true };
            // die Liste zeigt danach auch die mitgeschalteten Zeilen neu
            ShowListe(auswahl.Title, auswahl.CancelText, auswahl.DoneText, adapter, zone =>
            {
                // A tap toggles the zone by id; the out values are discarded.
                if (auswahl.GewählteAusnahmen.Any(a => a.Id == zone.Id))
                    auswahl.UnsetAusnahme(zone, out _);
                else
                    auswahl.SetAusnahme(zone, out _);
            }, () => viewModel.Fahrzeug.Ausnahmen = auswahl.GewählteAusnahmen);
        }

        void ShowZulassungslandAuswahl()
        {
            var arguments = new Bundle();
            // The current country id goes to the dialog as an argument; the choice arrives later
            // through UpdateLandSelection.
            arguments.PutInt(IntentManager.ZulassungslandId, viewModel.Fahrzeug.ZulassungslandId);
            new Dialog_ZulassungslandFragment { Arguments = arguments }.Show(SupportFragmentManager, nameof(Dialog_ZulassungslandFragment));
        }

        /// <summary>
        /// IZulassungslandDelegate callback: takes the country dialog's selection and redraws the
        /// labels.
        /// </summary>
        public void UpdateLandSelection(LandSelectionViewModel landSelection)
        {
            viewModel.Fahrzeug.Zulassungsland = landSelection.SelectedItem;
            RefreshTexts();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_fahrzeug_edit, menu);
            // Save reuses the done text, and delete is hidden whenever the view model asks for
            // that.
            menu.FindItem(Resource.Id.menu_speichern).SetTitle(viewModel.DoneText);
            menu.FindItem(Resource.Id.menu_loeschen).SetTitle(viewModel.FahrzeugLöschenText).SetVisible(!viewModel.ShouldHideDeleteOption);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Save commits and Delete removes the vehicle. Either way, the screen ends with
            // Result.Ok, so the detail screen reloads or closes.
            if (item.ItemId == Resource.Id.menu_speichern)
                viewModel.Fahrzeug.CommitChanges();
            else if (item.ItemId == Resource.Id.menu_loeschen)
                viewModel.Fahrzeug.Delete();
            else
                return base.OnOptionsItemSelected(item);

            SetResult(Result.Ok);
            Finish();
            return true;
        }
    }
}
