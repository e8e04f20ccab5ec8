namespace BrimeVo.Helpers.EventArgs
{
    // Die Repositories importieren diesen Namespace; keiner seiner Typen wird von ihnen verwendet.
    internal interface IEventArgsNamespace
    {
    }
}
