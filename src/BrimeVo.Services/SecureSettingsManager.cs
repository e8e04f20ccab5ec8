/*
 * Abstract store of named string settings that services read, write and delete by key.
 */
namespace BrimeVo.Services
{
    public abstract class SecureSettingsManager
    {
        public abstract string GetSetting(string name);
        public abstract bool SaveSetting(string name, string value);
        public abstract bool DeleteSetting(string name);
    }
}
