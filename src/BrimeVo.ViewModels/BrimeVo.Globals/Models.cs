namespace BrimeVo.Globals
{
    /// <summary>
    /// Der Name, unter dem einige Provider den Einfahrstatus nennen (Globals.Models.Einfahrstatus.X):
    /// er steht für <see cref="BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus"/>.
    /// </summary>
    public static class Models
    {
        public static class Einfahrstatus
        {
            public const BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus Erlaubt = BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus.Erlaubt;
            public const BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus Verboten = BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus.Verboten;
        }
    }
}
