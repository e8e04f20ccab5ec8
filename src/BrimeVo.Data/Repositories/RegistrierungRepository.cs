/*
 * Gives RepositoryBase access to Registrierung rows in the SystemDatabase and names some of their
 * Ids as constants.
 */
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class RegistrierungRepository : RepositoryBase<Registrierung>
	{
		/// <summary>
		/// These are Registrierung Ids, separate from the Land Ids in LandRepository even where the
		/// names overlap.
		/// </summary>
		public const int BelgienAntwerpenGent = 1;
		public const int BelgienBrüssel = 2;
		public const int Dänemark = 155;
		public const int GroßbritannienLondonLEZ = 83;
		public const int GroßbritannienLondonULEZ = 85;
		public const int NiederlandeRotterdamMaasvlakte = 119;
		public const int SpanienBarcelona = 146;
		public const int TschechienPrag1 = 101;
		public const int TschechienPrag2 = 110;
		public const int UngarnBudapest = 137;

		public RegistrierungRepository() : base(SystemDatabase.Instance) { }
	}
}
