/*
 * Adds a uid threshold to the shared request setup so subclasses can fetch only records newer than
 * a known uid. Subclasses implement FetchNewerThanAsync and build their POST through the overload
 * here.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public abstract class DynamicInformationExternalDatabase<T> : ExternalDatabase where T : DatabaseObject
    {
        public abstract Task<List<T>> FetchNewerThanAsync(int? newerThanUid);


        protected string GetTypo3Url(Typo3Table table, int? newerThanUid,
            out FormUrlEncodedContent parameters)
        {
            string url = GetTypo3Url(table, out Dictionary<string, string> parameterDictionary);
            // GetValueOrDefault turns a null threshold into "0", so the parameter is always sent;
            // a threshold of 42 is sent as "42".
            parameterDictionary.Add("tx_dradevel_statusapp[statusApp][uid]", newerThanUid.GetValueOrDefault().ToString());

            parameters = new FormUrlEncodedContent(parameterDictionary);

            return url;
        }
    }
}
