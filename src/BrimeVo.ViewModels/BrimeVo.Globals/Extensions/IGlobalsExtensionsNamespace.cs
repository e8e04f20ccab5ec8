namespace BrimeVo.Globals.Extensions
{
    // Einige Provider importieren diesen Namespace; keiner seiner Typen wird von ihnen verwendet.
    internal interface IGlobalsExtensionsNamespace
    {
    }
}
