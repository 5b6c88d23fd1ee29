/*
 * Reads ConfigParameter rows by key, untracked, in three forms: one value, a key-to-value
 * dictionary, or a bare list of values.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.HR.Repositories
{
    /// <summary>
    /// Reads branch settings from ConfigParameter by key.
    /// </summary>
    public class ConfigParametersRepo : IConfigParametersRepo
    {
        private readonly HRContext _context;
        public ConfigParametersRepo(HRContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Null when the key is missing.
        /// </summary>
        public object GetConfigParameterValueByKey(string key)
            => _context.ConfigParameters.AsNoTracking().FirstOrDefault(p => p.ConfigKey == key)?.ConfigValue;

        /// <summary>
        /// ToDictionary throws if two rows share a ConfigKey. Requested keys that are absent simply
        /// do not appear, so asking for three keys with two stored gives two entries.
        /// </summary>
        public Dictionary<string, string> GetByIdz(List<string> configKeys)
            => _context.ConfigParameters.AsNoTracking().Where(p => configKeys.Contains(p.ConfigKey)).ToDictionary(p => p.ConfigKey, p => p.ConfigValue);

        /// <summary>
        /// Values come back in query order, not configKeys order, and missing keys leave no gap.
        /// Values therefore cannot be matched back to keys by position.
        /// </summary>
        public List<string> GetConfigValueLstByIdz(List<string> configKeys)
            => _context.ConfigParameters.AsNoTracking().Where(p => configKeys.Contains(p.ConfigKey)).Select(p => p.ConfigValue).ToList();
    }
}
