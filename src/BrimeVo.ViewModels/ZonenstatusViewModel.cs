/*
 * Wraps a Zonenstatus record, mapping its id to a ZonenstatusEnum value and loading its translated
 * title lazily. The | operator combines two statuses by OR-ing their enum values and looking up
 * the status record that matches the result.
 */
using System;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class ZonenstatusViewModel
    {
        readonly Zonenstatus zonenstatus;
        Lazy<ZonenstatusTranslation> translation;

        public string Titel => this.translation.Value?.Titel;

        public ZonenstatusEnum Status
        {
            get
            {
                switch(this.zonenstatus.Id)
                {
                    case 1: // frei
                        return ZonenstatusEnum.Frei;
                    case 2: // Fußgängerzone
                        return ZonenstatusEnum.Fußgänger;
                    case 3: // gesperrt
                        return ZonenstatusEnum.Gesperrt;
                    case 4: // Eventzone
                        return ZonenstatusEnum.Event;
                    default:
                        // Any id outside 1 to 4 throws here. For example, id 5 raises
                        // NotSupportedException, and so does the | operator when either side has
                        // such an id.
                        throw new NotSupportedException($"Zonenstatus-ID {this.zonenstatus.Id} wird nicht unterstützt.");
                }
            }
        }

        public ZonenstatusViewModel(Zonenstatus zonenstatus)
        {
            this.zonenstatus = zonenstatus;
            this.ResetTranslation();
        }

        public void ResetTranslation()
        {
            this.translation = new Lazy<ZonenstatusTranslation>(() =>
            {
                using (var repo = new ZonenstatusTranslationRepository())
                {
                    return repo.GetByZonenstatusAndCurrentLanguage(this.zonenstatus);
                }
            });
        }

        public static ZonenstatusViewModel operator |(ZonenstatusViewModel s1, ZonenstatusViewModel s2){
            using (var repo = new ZonenstatusRepository()){
                // Each use opens a repository and returns a new instance with its own lazy
                // translation, so combining statuses in a loop queries once per step.
                var id = repo.GetIdByStatus(s1.Status | s2.Status);
                return new ZonenstatusViewModel(repo.GetById(id));
            }
        }
    }
}
