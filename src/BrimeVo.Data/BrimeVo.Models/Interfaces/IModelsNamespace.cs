namespace BrimeVo.Models.Interfaces
{
    // Die Repositories importieren diesen Namespace; keiner seiner Typen wird von ihnen verwendet.
    internal interface IModelsNamespace
    {
    }
}
