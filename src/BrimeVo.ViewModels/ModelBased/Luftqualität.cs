namespace BrimeVo.ViewModels.ModelBased
{
	/// <summary>
	/// Der Status eines Luftdatums, wie ihn der Server sendet.
	/// </summary>
	public enum Luftqualität
	{
		Unbekannt = 0,
		Normal = 1,
		LeichtErhöht = 2,
		Erhöht = 3
	}
}
