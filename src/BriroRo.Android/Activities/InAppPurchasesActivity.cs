/*
 * Lists the in-app products as views built at runtime inside one layout, and a tap on a product
 * buys it. OnCreate creates the view model, wires the restore button and starts LadeAsync.
 * LadeAsync clears the layout and connects through the view model. If that succeeds, it adds each
 * product group's products, then the group's footer, then its legal terms. Every purchase or
 * restore goes through KaufeAsync, which awaits the operation and then runs LadeAsync again, so
 * the checked state comes from a fresh load rather than from the tapped checkbox.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Droid.Services;
using BrimeVo.Droid.Shared.Extensions;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using CommonServiceLocator;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Die In-App-Käufe: je Gruppe ihre Produkte (Name, Preis, gekauft oder nicht) und ihr Hinweis, die Abonnements mit
    /// ihren Laufzeiten. Ein Tippen auf ein Produkt kauft es; danach zeigt die Liste, was gekauft ist.
    /// </summary>
    public class InAppPurchasesActivity : AppCompatActivity
    {
        /// <summary>
        /// Created in OnCreate and shared by every method here; each load reads its ProductGroups
        /// again.
        /// </summary>
        InAppPurchasesListViewModel viewModel;
        TextView statusTextView;
        /// <summary>
        /// Every product row and text is added to this container, and it is emptied at the start of
        /// each load.
        /// </summary>
        LinearLayout produkteLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            viewModel = new InAppPurchasesListViewModel();

            SetContentView(Resource.Layout.activity_inapp_kaeufe);
            Title = viewModel.PageTitle;
            statusTextView = FindViewById<TextView>(Resource.Id.text_inapp_status);
            produkteLayout = FindViewById<LinearLayout>(Resource.Id.layout_inapp_kaeufe);

            var wiederherstellenButton = FindViewById<Button>(Resource.Id.button_kaeufe_wiederherstellen);
            wiederherstellenButton.Text = viewModel.RestorePurchasesText;
            // Restoring takes the same path as a purchase, so the list is rebuilt once the restore
            // finishes.
            wiederherstellenButton.Click += (s, e) => KaufeAsync(viewModel.RestorePurchasesAsync);

            LadeAsync();
        }

        async void LadeAsync()
        {
            // Clearing first keeps a reload from adding a second copy of every row.
            produkteLayout.RemoveAllViews();
            statusTextView.Visibility = ViewStates.Visible;
            statusTextView.Text = viewModel.ConnectingAndroidText;
            // If the connection fails, the status text stays visible with the failure message and
            // the layout stays empty.
            if (!await viewModel.InitializeProductsAsync())
            {
                statusTextView.Text = viewModel.ConnectionFailedAndroidText;
                return;
            }
            statusTextView.Visibility = ViewStates.Gone;

            // Tier purchases need this activity passed in, so they go through the Android
            // subscription manager that MainActivity registers, not through the view model.
            var abos = (AndroidSubscriptionManager)ServiceLocator.Current.GetInstance<SubscriptionManager>();
            foreach (var gruppe in viewModel.ProductGroups)
            {
                foreach (var eintrag in gruppe.ProductsToDisplay)
                {
                    if (eintrag is SubscriptionViewModel abo)
                    {
                        ZeigeText(abo.TitleText);
                        ZeigeText(abo.DetailText);
                        ZeigeText(abo.CurrentSubscriptionDetails);
                        // Each loop iteration captures its own stufe, so every checkbox buys its
                        // own tier.
                        foreach (var stufe in abo.Tiers)
                            ZeigeProdukt(stufe, () => abos.PurchaseSubscriptionAsync(this, stufe.ProductId));
                    }
                    else if (eintrag is InAppProductViewModel produkt)
                        ZeigeProdukt(produkt, () => viewModel.PurchaseProductAsync(produkt.ProductId));
                }
                // The group's legal terms come after its footer and are taken from its first entry
                // only. A group whose first entry is not a subscription shows no terms.
                ZeigeText(gruppe.FooterText);

                // die Abo-Bedingungen gelten für alle Abonnements gleich
                if (gruppe.ProductsToDisplay.FirstOrDefault() is SubscriptionViewModel ersterAbo)
                    produkteLayout.AddView(new TextView(this) { TextFormatted = ersterAbo.LegalTermsTextAndroid.ToSpannableString() });
            }
        }

        void ZeigeText(string text)
        {
            // Null or empty texts add no row, so no blank lines appear.
            if (!string.IsNullOrEmpty(text))
                produkteLayout.AddView(new TextView(this) { Text = text });
        }

        void ZeigeProdukt(IInAppProduct produkt, Func<Task> kaufen)
        {
            // A purchased product shows as checked and disabled so it cannot be bought again.
            // Without a Product the price is empty and TrimEnd removes the trailing space, e.g.
            // "Name " becomes "Name".
            var produktCheckBox = new CheckBox(this)
            {
                Id = Resource.Id.check_produkt,
                Text = $"{produkt.ProductName} {produkt.Product?.LocalizedPrice}".TrimEnd(),
                Checked = produkt.Purchased,
                Enabled = !produkt.Purchased
            };
            produktCheckBox.Click += (s, e) => KaufeAsync(kaufen);
            produkteLayout.AddView(produktCheckBox);
        }

        // Kauf oder Wiederherstellung; danach zeigt die neu geladene Liste das Ergebnis.
        async void KaufeAsync(Func<Task> kaufen)
        {
            await kaufen();
            LadeAsync();
        }
    }
}
