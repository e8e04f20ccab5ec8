/*
 * An AuswahlAdapter over sticker groups with no selection buttons. Each row's title and image come
 * from the sticker currently chosen for that group. ShowPlaketten opens a single-selection dialog
 * for one group, starting from that chosen sticker. On done, it writes the new choice back through
 * SetPlakette and redraws the rows.
 */
using System.Linq;
using Android.Content;
using AndroidX.Fragment.App;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Fragments
{
    /// <summary>
    /// Die Plakettengruppen (nach Land) mit der je gewählten Plakette; eine Gruppe öffnet die Auswahl ihrer Plaketten.
    /// </summary>
    public class PlakettengruppenAdapter : AuswahlAdapter<PlakettengruppeViewModel>
    {
        readonly PlakettengruppeSelectionViewModel auswahl;

        public PlakettengruppenAdapter(PlakettengruppeSelectionViewModel auswahl, Context context)
            : base(auswahl.Sections, gruppe => $"{gruppe.Titel}: {Plakette(auswahl, gruppe)?.Titel}", null, context)
        {
            this.auswahl = auswahl;
            // Bild is a property, so it can only be set after the base constructor has run; it
            // looks up the chosen sticker again on each draw.
            Bild = gruppe => Plakette(auswahl, gruppe)?.Bild;
        }

        /// <summary>
        /// New choices are searched before the saved ones, so a sticker chosen in this session wins
        /// over the saved sticker of the same group.
        /// </summary>
        static PlaketteViewModel Plakette(PlakettengruppeSelectionViewModel auswahl, PlakettengruppeViewModel gruppe) =>
            auswahl.NeuGewähltePlaketten.Concat(auswahl.GewähltePlaketten).FirstOrDefault(p => p.PlakettengruppeId == gruppe.Id);

        public void ShowPlaketten(FragmentActivity activity, PlakettengruppeViewModel gruppe)
        {
            var plaketteAuswahl = new PlaketteSelectionViewModel(Plakette(auswahl, gruppe), gruppe.Id);
            Dialog_AuswahlFragment.Show(activity, plaketteAuswahl, p => p.Titel, p => p.Bild, () =>
            {
                // Done with nothing selected leaves the group unchanged; the rows are still
                // redrawn.
                if (plaketteAuswahl.SelectedItem != null)
                    auswahl.SetPlakette(plaketteAuswahl.SelectedItem);
                NotifyDataSetChanged();
            });
        }
    }
}
