/*
 * Outcomes of a data fetch: success, no data, or a kind of failure.
 */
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
