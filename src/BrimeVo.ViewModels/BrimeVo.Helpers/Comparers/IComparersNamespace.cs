namespace BrimeVo.Helpers.Comparers
{
    // Einige View-Models importieren diesen Namespace; keiner seiner Typen wird von ihnen verwendet.
    internal interface IComparersNamespace
    {
    }
}
