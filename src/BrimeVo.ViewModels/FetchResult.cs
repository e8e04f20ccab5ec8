namespace BrimeVo.ViewModels
{
    public enum FetchResult
    {
        Ok,
        NoData,
        NoInternet,
        InternalServerError,
        InvalidData
    }
}

namespace BrimeVo.Services.Luftdaten
{
    // LuftdatenListViewModel importiert diesen Namespace; keiner seiner Typen wird von ihm verwendet.
    internal interface ILuftdatenNamespace
    {
    }
}
