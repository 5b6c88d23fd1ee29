/*
 * Looks up configuration parameters by string key, either one at a time as an object or in batches
 * from a list of keys.
 */
using DAL.HR.IRepositories;

namespace DAL.HR.IRepositories
{
    public interface IConfigParametersRepo
    {
        object GetConfigParameterValueByKey(string key);

        Dictionary<string, string> GetByIdz(List<string> configKeys);

        List<string> GetConfigValueLstByIdz(List<string> configKeys);
    }
}
