/*
 * Result of an upgrade: Ok or FahrzeugNurInFlottenapp.
 */
namespace BrimeVo.ViewModels
{
	public enum UpgradeResult
	{
		Ok,
		FahrzeugNurInFlottenapp
	}
}
