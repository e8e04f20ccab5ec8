/*
 * Guides the first vehicle through five step layouts held in schritte, and only the one at index
 * schritt is visible. The start buttons choose motorised or unmotorised and load the vehicle-type
 * list; tapping an allowed type moves on. The fuel and badge lists are built when their steps are
 * first reached, and Nächster and Vorheriger skip those two steps for unmotorised vehicles. Fertig
 * writes the name and, for motorised vehicles, the newly chosen badges into viewModel.Fahrzeug,
 * commits it and returns Result.Ok. Back moves one step back, and at the start it leaves the
 * activity.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Droid;
using BrimeVo.ViewModels;
using BriroRo.Droid.Fragments;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Das erste Fahrzeug beim ersten Start: motorisiert oder nicht, die Fahrzeugart, bei motorisierten Fahrzeugen der
    /// Kraftstoff und die Plaketten, dann der Name.
    /// </summary>
    public class OnboardingActivity : AppCompatActivity
    {
        /// <summary>
        /// One view model for the whole flow; Fahrzeug collects every choice until it is committed.
        /// </summary>
        readonly OnboardingViewModel viewModel = new OnboardingViewModel();
        /// <summary>
        /// Replaced each time a start button picks a vehicle kind.
        /// </summary>
        OnboardingFahrzeugartAdapter adapter;
        /// <summary>
        /// Rebuilt on every forward move from step 1 to step 2.
        /// </summary>
        AuswahlAdapter<KraftstoffViewModel> kraftstoffAdapter;
        /// <summary>
        /// Built once, on the first visit to step 3, and then kept.
        /// </summary>
        PlakettengruppenAdapter plakettenAdapter;
        /// <summary>
        /// Index 0 start, 1 vehicle type, 2 fuel, 3 badges, 4 name. Nächster, Vorheriger and
        /// ZeigeSchritt depend on this order.
        /// </summary>
        View[] schritte;
        /// <summary>
        /// Index of the visible step; 0 until ZeigeSchritt is first called.
        /// </summary>
        int schritt;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_onboarding);
            schritte = new[] { FindViewById(Resource.Id.layout_onboarding_start), FindViewById(Resource.Id.layout_onboarding_fahrzeugart), FindViewById(Resource.Id.layout_onboarding_kraftstoff), FindViewById(Resource.Id.layout_onboarding_plaketten), FindViewById(Resource.Id.layout_onboarding_name) };

            FindViewById<TextView>(Resource.Id.text_onboarding_titel).Text = viewModel.StartTitel;
            FindViewById<TextView>(Resource.Id.text_onboarding_untertitel).Text = viewModel.StartUntertitel;
            var motorisiertButton = FindViewById<Button>(Resource.Id.button_motorisiert);
            motorisiertButton.Text = viewModel.StartMotorisiertButtonText;
            motorisiertButton.Click += (s, e) => ZeigeFahrzeugarten(OnboardingFahrzeugtyp.Motorisiert);
            var unmotorisiertButton = FindViewById<Button>(Resource.Id.button_unmotorisiert);
            unmotorisiertButton.Text = viewModel.StartUnmotorisiertButtonText;
            unmotorisiertButton.Click += (s, e) => ZeigeFahrzeugarten(OnboardingFahrzeugtyp.Unmotorisiert);

            FindViewById<TextView>(Resource.Id.text_fahrzeugart_titel).Text = viewModel.SelectFahrzeugartTitel;
            FindViewById<ListView>(Resource.Id.list_fahrzeugart).ItemClick += (s, e) =>
            {
                // Null or disallowed entries are ignored and the user stays on this step.
                var fahrzeugart = adapter[e.Position];
                if (fahrzeugart == null || !viewModel.IstFahrzeugartErlaubt(fahrzeugart))
                    return;

                viewModel.FahrzeugartSelectionViewModel.Value.SelectedItem = fahrzeugart;
                viewModel.Fahrzeug.Fahrzeugart = fahrzeugart;
                ZeigeSchritt(Nächster());
            };

            FindViewById<TextView>(Resource.Id.text_kraftstoff_titel).Text = viewModel.SelectKraftstoffTitel;
            FindViewById<ListView>(Resource.Id.list_kraftstoff).ItemClick += (s, e) =>
            {
                // The chained assignment stores the fuel in both the vehicle and the selection.
                // The adapter then redraws so the selection mark moves to the tapped row.
                viewModel.Fahrzeug.Kraftstoff = viewModel.KraftstoffSelectionViewModel.Value.SelectedItem = kraftstoffAdapter[e.Position];
                kraftstoffAdapter.NotifyDataSetChanged();
            };
            FindViewById<TextView>(Resource.Id.text_plaketten_titel).Text = viewModel.SelectPlakettenTitel;
            // Tapping a group opens its badges through the adapter; the choices collect in the
            // selection view model and are read on Fertig.
            FindViewById<ListView>(Resource.Id.list_plakettengruppen).ItemClick += (s, e) => plakettenAdapter.ShowPlaketten(this, plakettenAdapter[e.Position]);
            // The fuel and badge steps reuse the same button IDs, so each button is looked up
            // inside its own step view. Zurück acts like the system back key.
            foreach (var auswahlSchritt in new[] { schritte[2], schritte[3] })
            {
                var zurückButton = auswahlSchritt.FindViewById<Button>(Resource.Id.button_zurueck);
                zurückButton.Text = viewModel.ZurückButtonText;
                zurückButton.Click += (s, e) => OnBackPressed();
                var weiterButton = auswahlSchritt.FindViewById<Button>(Resource.Id.button_weiter);
                weiterButton.Text = viewModel.WeiterButtonText;
                weiterButton.Click += (s, e) => ZeigeSchritt(Nächster());
            }

            FindViewById<TextView>(Resource.Id.text_name_titel).Text = viewModel.FahrzeugNameTitel;
            var nameEdit = FindViewById<EditText>(Resource.Id.edit_fahrzeugname);
            nameEdit.Hint = viewModel.FahrzeugNamePlaceholder;
            var fertigButton = FindViewById<Button>(Resource.Id.button_fertig);
            fertigButton.Text = viewModel.FertigButtonText;
            fertigButton.Click += (s, e) =>
            {
                // The name is taken as typed and may be empty.
                viewModel.Fahrzeug.Name = nameEdit.Text;
                // Badges are applied only for motorised vehicles, which are the only ones that
                // pass the badge step.
                if (viewModel.Fahrzeugtyp == OnboardingFahrzeugtyp.Motorisiert)
                    foreach (var plakette in viewModel.PlakettengruppeSelectionViewModel.Value.NeuGewähltePlaketten)
                        viewModel.Fahrzeug.SetPlakette(plakette);
                // The vehicle is committed before the result is set, so it is stored when
                // MainActivity shows the main screen.
                viewModel.Fahrzeug.CommitChanges();
                SetResult(Result.Ok);
                Finish();
            };

            ZeigeSchritt(0);
        }

        void ZeigeFahrzeugarten(OnboardingFahrzeugtyp fahrzeugtyp)
        {
            // The vehicle kind is stored before the type list is initialised. Choosing again after
            // going back builds a fresh list and adapter.
            viewModel.Fahrzeugtyp = fahrzeugtyp;
            viewModel.InitializeFahrzeugartSelectionViewModel();
            adapter = new OnboardingFahrzeugartAdapter(viewModel, this);
            FindViewById<ListView>(Resource.Id.list_fahrzeugart).Adapter = adapter;
            ZeigeSchritt(1);
        }

        // Ein unmotorisiertes Fahrzeug hat weder Kraftstoff noch Plaketten: von der Fahrzeugart geht es zum Namen.
        int Nächster() => viewModel.Fahrzeugtyp == OnboardingFahrzeugtyp.Unmotorisiert && schritt == 1 ? 4 : schritt + 1;
        /// <summary>
        /// Mirror of Nächster. For an unmotorised vehicle step 4 goes back to 1; otherwise the step
        /// drops by one, e.g. 3 becomes 2.
        /// </summary>
        int Vorheriger() => viewModel.Fahrzeugtyp == OnboardingFahrzeugtyp.Unmotorisiert && schritt == 4 ? 1 : schritt - 1;

        void ZeigeSchritt(int neuerSchritt)
        {
            // The fuel list is rebuilt only when moving forward from step 1. Going back from 3 to
            // 2 keeps the existing list, while a new vehicle type chosen at step 1 gets a fresh
            // one.
            if (neuerSchritt == 2 && schritt == 1)
            {
                viewModel.InitializeKraftstoffSelectionViewModel();
                var auswahl = viewModel.KraftstoffSelectionViewModel.Value;
                kraftstoffAdapter = new AuswahlAdapter<KraftstoffViewModel>(auswahl.Sections, k => k.Titel, k => k.Id == auswahl.SelectedItem?.Id, this) { Bild = k => k.Bild };
                FindViewById<ListView>(Resource.Id.list_kraftstoff).Adapter = kraftstoffAdapter;
            }
            // Built only once, so a later change of vehicle type keeps the same badge list.
            if (neuerSchritt == 3 && plakettenAdapter == null)
            {
                viewModel.InitializePlakettengruppeSelectionViewModel();
                plakettenAdapter = new PlakettengruppenAdapter(viewModel.PlakettengruppeSelectionViewModel.Value, this);
                FindViewById<ListView>(Resource.Id.list_plakettengruppen).Adapter = plakettenAdapter;
            }

            // Updated only after the checks above, which compare against the previous step.
            schritt = neuerSchritt;
            for (var i = 0; i < schritte.Length; i++)
                schritte[i].Visibility = i == schritt ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            // At step 0 the system back closes onboarding without a vehicle.
            if (schritt > 0)
                ZeigeSchritt(Vorheriger());
            else
                base.OnBackPressed();
        }
    }
}
