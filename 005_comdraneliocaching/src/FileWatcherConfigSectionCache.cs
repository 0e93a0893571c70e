/*
 * Supplies the loader for FileWatcherCache: it opens the watched file as a standalone
 * configuration file, fetches the named section as U and hands it to the subclass's
 * TransformConfigSection. The base class decides when the reload runs.
 */
#region Using directives
using System;
using System.Configuration;
using com.dranelio.logging;
#endregion

namespace com.dranelio.caching
{
    public abstract class FileWatcherConfigSectionCache<T,U> : FileWatcherCache<T>
        where U : ConfigurationSection
    {
        private string _configSectionName;
        
        protected abstract T TransformConfigSection(U configSection);
        
        protected FileWatcherConfigSectionCache(System.IO.FileInfo configFile, string configSectionName)
            : base(configFile)
        {
            this._configSectionName = configSectionName;
        }

        protected sealed override T LoadConfig()
        {
            try
            {
                ExeConfigurationFileMap config = new ExeConfigurationFileMap();
                config.ExeConfigFilename = this.ConfigFile.FullName;
                Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(config, ConfigurationUserLevel.None);
                // A missing section, or one of another type, reaches TransformConfigSection as
                // null.
                U configSection = configuration.GetSection(_configSectionName) as U;
                return this.TransformConfigSection(configSection);
            }
            catch (Exception e)
            {
                // On failure the result is default(T), which the base Value getter keeps as loaded
                // until the next file change.
                Log.Error("Unable to initialize configuration.", e);
                return default(T);
            }
        }
    }
}
