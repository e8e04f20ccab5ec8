using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Droid;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Das erste Fahrzeug beim ersten Start: motorisiert oder nicht, die Fahrzeugart, dann der Name.
    /// </summary>
    public class OnboardingActivity : AppCompatActivity
    {
        readonly OnboardingViewModel viewModel = new OnboardingViewModel();
        OnboardingFahrzeugartAdapter adapter;
        View[] schritte;
        int schritt;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_onboarding);
            schritte = new[] { FindViewById(Resource.Id.layout_onboarding_start), FindViewById(Resource.Id.layout_onboarding_fahrzeugart), FindViewById(Resource.Id.layout_onboarding_name) };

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
                var fahrzeugart = adapter[e.Position];
                if (fahrzeugart == null || !viewModel.IstFahrzeugartErlaubt(fahrzeugart))
                    return;

                viewModel.FahrzeugartSelectionViewModel.Value.SelectedItem = fahrzeugart;
                viewModel.Fahrzeug.Fahrzeugart = fahrzeugart;
                ZeigeSchritt(2);
            };

            FindViewById<TextView>(Resource.Id.text_name_titel).Text = viewModel.FahrzeugNameTitel;
            var nameEdit = FindViewById<EditText>(Resource.Id.edit_fahrzeugname);
            nameEdit.Hint = viewModel.FahrzeugNamePlaceholder;
            var fertigButton = FindViewById<Button>(Resource.Id.button_fertig);
            fertigButton.Text = viewModel.FertigButtonText;
            fertigButton.Click += (s, e) =>
            {
                viewModel.Fahrzeug.Name = nameEdit.Text;
                viewModel.Fahrzeug.CommitChanges();
                SetResult(Result.Ok);
                Finish();
            };

            ZeigeSchritt(0);
        }

        void ZeigeFahrzeugarten(OnboardingFahrzeugtyp fahrzeugtyp)
        {
            viewModel.Fahrzeugtyp = fahrzeugtyp;
            viewModel.InitializeFahrzeugartSelectionViewModel();
            adapter = new OnboardingFahrzeugartAdapter(viewModel, this);
            FindViewById<ListView>(Resource.Id.list_fahrzeugart).Adapter = adapter;
            ZeigeSchritt(1);
        }

        void ZeigeSchritt(int neuerSchritt)
        {
            schritt = neuerSchritt;
            for (var i = 0; i < schritte.Length; i++)
                schritte[i].Visibility = i == schritt ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            if (schritt > 0)
                ZeigeSchritt(schritt - 1);
            else
                base.OnBackPressed();
        }
    }
}
