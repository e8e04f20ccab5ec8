/*
 * Partial class part holding the status colour, plus the modes of the detail button.
 */
using BrimeVo.Globals;

namespace BrimeVo.ViewModels
{
	public partial class EinfahrstatusViewModel
	{
		public DynamicColor StatusColor { get; private set; }
	}

	public enum EinfahrstatusDetailButtonMode
	{
		Hidden = 0,
		Shop,
		EditFahrzeug
	}
}
