/*
 * Supplies the data for a single-choice picker of emission standards, together with translated
 * title and button texts and two retrofit flags shown next to the list. Each constructor fills
 * Sections with exactly one section: the standards of the vehicle's type sorted by title, a
 * repository subset filtered by id, or every standard in the repository.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class EuronormSelectionViewModel : ISingleSelectionSource<EuronormViewModel>
    {
        /// <summary>
        /// Resolved once per instance; the text properties below look up the translation again on
        /// every read.
        /// </summary>
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        public string Title => languageManager.GetTranslatedString("statusapp.euronorm");
        public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");
        public string DoneText => languageManager.GetTranslatedString("statusapp.fertig");

        public EuronormViewModel SelectedItem { get; set; }
        public IReadOnlyList<Section<EuronormViewModel>> Sections { get; }
        public bool NachrüstungPM { get; set; }
        public bool NachrüstungNOx { get; set; }

        public string NachrüstungPMTitel => languageManager.GetTranslatedString("statusapp.nachruestung.pm");
        public FormattedString NachrüstungNOxTitel => FormattedString.Parse(languageManager.GetTranslatedString("statusapp.nachruestung.nox"));

	    // for selection of Fahrzeug euronorm
        public EuronormSelectionViewModel(FahrzeugViewModel vm)
        {
            NachrüstungPM = vm.NachrüstungPM;
            NachrüstungNOx = vm.NachrüstungNOx;

            // The vehicle's current standard is taken as given and is not checked against the
            // listed standards.
            SelectedItem = vm.Euronorm;
            Sections = new List<Section<EuronormViewModel>>
            {
                new Section<EuronormViewModel>(vm.Fahrzeugart.Euronormen.OrderBy(e => e.Titel).ToList())
            };
        }

        // for selection of Zone Nachrüstungsnorm
        public EuronormSelectionViewModel(IEnumerable<int> euronormenIds, int selectedEuronormId, bool nachrüstungPM, bool nachrüstungNOx)
        {
            NachrüstungPM = nachrüstungPM;
            NachrüstungNOx = nachrüstungNOx;
            var euronormenIdList = euronormenIds.ToList();

            using (var euronormRepository = new EuronormRepository())
            {
                // Ids with no matching repository entry are dropped, and the list follows the
                // order of GetAll, not the order of the given ids.
                var euronormenViewModels = euronormRepository.GetAll().Where(euronorm => euronormenIdList.Contains(euronorm.Id)).Select(euronorm => new EuronormViewModel(euronorm)).ToList();
                Sections = new List<Section<EuronormViewModel>>
                {
                    new Section<EuronormViewModel>(euronormenViewModels.ToList())
                };

                // Yields null when no listed standard has the given id; SingleOrDefault throws if
                // two listed entries share it.
                SelectedItem = euronormenViewModels.SingleOrDefault(e => e.Id == selectedEuronormId);
            }
        }

        // list all euronormen
        public EuronormSelectionViewModel()
        {
            // Nothing is preselected here, and both retrofit flags keep their default false.
            using (var euronormRepository = new EuronormRepository())
            {
                Sections = new List<Section<EuronormViewModel>>
                {
                    new Section<EuronormViewModel>(euronormRepository.GetAll().Select(euronorm => new EuronormViewModel(euronorm)).ToList())
                };
            }
        }
	}
}
