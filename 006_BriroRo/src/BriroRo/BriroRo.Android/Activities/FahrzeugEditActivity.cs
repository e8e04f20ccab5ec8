using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Droid.Shared.Extensions;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using BriroRo.Droid.Fragments;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Ein neues Fahrzeug anlegen oder das Fahrzeug aus dem Extra "FahrzeugId" bearbeiten.
    /// </summary>
    public class FahrzeugEditActivity : AppCompatActivity, IZulassungslandDelegate
    {
        FahrzeugEditViewModel viewModel;
        TextView fahrzeugartButton;
        TextView sondereigenschaftenButton;
        TextView zulassungslandButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var fahrzeugId = Intent.GetIntExtra(IntentManager.FahrzeugId, 0);
            var fehlend = (Fahrzeugeigenschaft)Intent.GetIntExtra(IntentManager.FehlendeFahrzeugeigenschaften, 0);
            if (fahrzeugId == 0)
                viewModel = new FahrzeugEditViewModel();
            else if (fehlend != 0)
                viewModel = new FahrzeugEditViewModel(new FahrzeugViewModel(fahrzeugId), fehlend);
            else
                viewModel = new FahrzeugEditViewModel(fahrzeugId, fehlend);

            SetContentView(Resource.Layout.activity_fahrzeug_edit);
            Title = viewModel.Fahrzeug.Name;

            var nameEdit = FindViewById<EditText>(Resource.Id.edit_fahrzeugname);
            nameEdit.Text = viewModel.Fahrzeug.Name;
            nameEdit.Hint = viewModel.FahrzeugNamePlaceholder;
            nameEdit.TextChanged += (s, e) => viewModel.Fahrzeug.Name = nameEdit.Text;

            var kennzeichenEdit = FindViewById<EditText>(Resource.Id.edit_kennzeichen);
            kennzeichenEdit.Text = viewModel.Fahrzeug.Kennzeichen;
            kennzeichenEdit.Hint = viewModel.KennzeichenCaption;
            kennzeichenEdit.TextChanged += (s, e) => viewModel.Fahrzeug.Kennzeichen = kennzeichenEdit.Text;

            fahrzeugartButton = FindViewById<TextView>(Resource.Id.button_fahrzeugart);
            fahrzeugartButton.Click += (s, e) => ShowFahrzeugartAuswahl();
            sondereigenschaftenButton = FindViewById<TextView>(Resource.Id.button_sondereigenschaften);
            sondereigenschaftenButton.Click += (s, e) => ShowSondereigenschaftenAuswahl();
            zulassungslandButton = FindViewById<TextView>(Resource.Id.button_zulassungsland);
            zulassungslandButton.Click += (s, e) => ShowZulassungslandAuswahl();
            foreach (var zeile in new[] { fahrzeugartButton, sondereigenschaftenButton, zulassungslandButton })
                zeile.MakeButton();

            RefreshTexts();
        }

        void RefreshTexts()
        {
            fahrzeugartButton.Text = $"{viewModel.FahrzeugartCaption}: {viewModel.Fahrzeug.Fahrzeugart?.Titel ?? viewModel.SelectionPlaceholder}";
            sondereigenschaftenButton.Text = $"{viewModel.SondereigenschaftenCaption}: {viewModel.SondereigenschaftenValue}";
            zulassungslandButton.Text = $"{viewModel.ZulassungslandCaption}: {viewModel.Fahrzeug.Zulassungsland?.Titel ?? viewModel.SelectionPlaceholder}";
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
                    var fahrzeugart = adapter[e.Position];
                    if (fahrzeugart == null)
                        return;

                    var verfügbarkeit = auswahl.IstFahrzeugartErlaubt(fahrzeugart);
                    if (verfügbarkeit == FahrzeugartAvailability.Available)
                    {
                        auswahl.SelectedItem = fahrzeugart;
                        return;
                    }

                    if (auswahl.SelectedItem != null)
                        ((ListView)e.Parent).SetItemChecked(adapter.GetPosition(auswahl.SelectedItem), true);
                    new AlertDialog.Builder(this)
                        .SetTitle(auswahl.FunktionNichtVerfügbarTitle)
                        .SetMessage(verfügbarkeit == FahrzeugartAvailability.NeedsSubscription ? auswahl.FahrzeugartNurMitAbonnement : auswahl.FahrzeugartNichtInVertrag)
                        .SetPositiveButton(auswahl.OkText, (IDialogInterfaceOnClickListener)null)
                        .Show();
                },
                Done = () =>
                {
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
                    viewModel.Fahrzeug.Sondereigenschaften = auswahl.GewählteSondereigenschaften;
                    RefreshTexts();
                }
            }.Show(SupportFragmentManager, nameof(SondereigenschaftenSelectionViewModel));
        }

        void ShowZulassungslandAuswahl()
        {
            var arguments = new Bundle();
            arguments.PutInt(IntentManager.ZulassungslandId, viewModel.Fahrzeug.ZulassungslandId);
            new Dialog_ZulassungslandFragment { Arguments = arguments }.Show(SupportFragmentManager, nameof(Dialog_ZulassungslandFragment));
        }

        public void UpdateLandSelection(LandSelectionViewModel landSelection)
        {
            viewModel.Fahrzeug.Zulassungsland = landSelection.SelectedItem;
            RefreshTexts();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_fahrzeug_edit, menu);
            menu.FindItem(Resource.Id.menu_speichern).SetTitle(viewModel.DoneText);
            menu.FindItem(Resource.Id.menu_loeschen).SetTitle(viewModel.FahrzeugLöschenText).SetVisible(!viewModel.ShouldHideDeleteOption);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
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
