namespace BrimeVo.Droid.Shared.Adapters
{
    // Die Kartenansicht importiert diesen Namespace; ihr Adapter ist in ihr selbst geschachtelt.
    internal interface IAdaptersNamespace
    {
    }
}
