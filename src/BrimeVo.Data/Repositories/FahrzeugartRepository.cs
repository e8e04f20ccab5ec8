using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    /// <summary>
    /// Hardcodierte Fahrzeugarten gemäß Fahrzeugart/Fahrzeugkategorie-Tabelle.
    /// </summary>
    public class FahrzeugartRepository : RepositoryBase<Fahrzeugart>
    {
        #region Fahrzeugartconstants

        /// <summary>
        /// Values are row ids and do not follow the class order: L2 is 4 while L3 is 2. Match on
        /// the constants and not on numeric ranges.
        /// </summary>
        public const int L1_Mofa = 1;

        public const int L2_Motordreirad = 4;

        public const int L3_Motorrad = 2;

        public const int L4_MotorradBeiwagen = 3;

        public const int L5_SchnellesMotordreirad = 5;

        public const int L6_LeichtesMotorvierrad = 6;

        public const int L7_Motorvierrad = 7;

        /// <summary>
        /// The non-motorised types use ids 154 to 158.
        /// </summary>
        public const int Fußgänger = 154;


        public const int Fahrrad = 155;


        public const int Tretroller = 156;


        public const int Skateboard = 157;


        public const int Pferd = 158;


        public const int M1_PKW = 8;

        public const int M1_Wohnmobil = 9;

        public const int M1_SchweresWohnmobil = 10;

        /// <summary>
        /// *= Geländewagen
        /// </summary>
        public const int M1G_Geländewagen = 199;


        public const int M2_Kleinbus = 11;

        public const int M3_Reisebus = 12;


        public const int N1_Kleintransporter = 13;

        public const int N2_Lkw = 14;

        public const int N2_Transporter = 15;


        public const int N3_SchwererLkw = 16;


        public const int T_LandForstwirtschaft = 81;

        #endregion Fahrzeugartconstants

        public FahrzeugartRepository() : base(SystemDatabase.Instance)
        {
        }


        public List<Fahrzeugart> GetByKategorie(int kategorieId)
        {
            return Table
                .Where(f => f.KategorieId == kategorieId)
                .ToList();
        }


        public List<Fahrzeugart> GetByKategorie(Fahrzeugkategorie kategorie)
        {
            return GetByKategorie(kategorie.Id);
        }


        /// <summary>
        /// Fahrzeugarten, die nicht in der Kategorie "unmotorisiert" (=OHNE Motor) liegen sind motorisiert.
        /// </summary>
        public List<Fahrzeugart> GetMotorisiert()
        {
            // 38 is the "unmotorisiert" category id. This method and GetUnmotorisiert split the
            // table between them, so both must use the same id.
            return Table
                .Where(f => f.KategorieId != 38)
                .ToList();
        }


        /// <summary>
        /// Fahrzeugarten, die in der Kategorie "unmotorisiert" (=OHNE Motor) liegen sind nicht motorisiert. 
        /// </summary>
        public List<Fahrzeugart> GetUnmotorisiert()
        {
            return Table
                .Where(f => f.KategorieId == 38)
                .ToList();
        }


        /// <summary>
        /// Fahrzeugarten, die ausschließlich in der Flottenapp zur Verfügung stehen. 
        /// In der Basicapp dürfen sie nicht gewählt werden. 
        /// </summary>
        public static readonly int[] NurFlottenappFahrzeugartenIds = { };
    }
}
