/*
 * Runs the plugin's SQL script files during install, uninstall and update. Scripts are read from
 * the Data subfolder under PluginLog.Folder. They execute only when the configured data provider
 * is MsSqlNopDataProvider. A missing file reads as an empty string, and then nothing runs.
 * InstallAsync runs uninstall.sql before install.sql, and SchemaMigration calls these methods
 * around building its tables.
 */
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using LinqToDB;
using Nop.Core.Infrastructure;
using Nop.Data;
using Nop.Data.DataProviders;
using System;
using System.Text;
using System.Threading.Tasks;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    public class OutOfStockLastDataProvider
    {
        private readonly INopDataProvider _nopDataProvider;
        private readonly INopFileProvider _fileProvider;
        #region Ctor 

        public OutOfStockLastDataProvider(INopDataProvider nopDataProvider, INopFileProvider fileProvider)
        {
            _nopDataProvider = nopDataProvider;
            _fileProvider = fileProvider;
        }

        #endregion Ctor


        #region Utils

        /// <summary>
        /// Maps the relative path to a physical path; an absent file yields an empty string instead
        /// of an error.
        /// </summary>
        private async Task<string> GetScriptAsync(string file)
        {
            var filePath = _fileProvider.MapPath($"{PluginLog.Folder}/Data/{file}");
            return _fileProvider.FileExists(filePath)
                    ? await _fileProvider.ReadAllTextAsync(filePath, Encoding.Default)
                    : string.Empty;
        }

        private async Task RunScriptAsync(string script)
        {
            // Empty or whitespace scripts are skipped, and so is any provider other than
            // MsSqlNopDataProvider, so on other databases no script runs and no error is raised.
            if (!String.IsNullOrWhiteSpace(script))
                if (_nopDataProvider is MsSqlNopDataProvider)
                {
                    var sqlServerProvider = new MsSqlStoredProcedureNopDataProvider();
                    await sqlServerProvider.ExecuteSqlScriptAsync(script);
                }
        }

        private async Task RunScriptFileAsync(string file)
        {
            var script = await GetScriptAsync(file);
            await RunScriptAsync(script);
        }

        private async Task InstallTablesAsync()
        {
            await RunScriptFileAsync("install.sql");
        }

        private async Task UninstallTablesAsync()
        {
            await RunScriptFileAsync("uninstall.sql");
        }

        #endregion 


        #region Methods


        /// <summary>
        /// Install the Plugin
        /// </summary>
        public async Task InstallAsync()
        {
            // Running uninstall.sql first means a repeated install starts from the state that
            // script leaves rather than on top of earlier objects.
            await UninstallAsync();
            await InstallTablesAsync();

        }

        /// <summary>
        /// Uninstall the Plugin
        /// </summary>
        public async Task UninstallAsync()
        {
            var script = "";
            if (_nopDataProvider is MsSqlNopDataProvider)
                script = "";
            if (!string.IsNullOrWhiteSpace(script))
                await RunScriptAsync(script);

            await UninstallTablesAsync();

        }

        

        /// <summary>
        /// Update the Plugin
        /// </summary>
        /// <param name="version">Old version</param>
        public async Task UpdateAsync(int version)
        {
            // Locale resources are refreshed for every old version, but only version 102 also
            // reruns install.sql; UpdateAsync(101), for example, runs no script.
            await InstallLocaleResources.UpdateAsync();

            switch (version)
            {
                case 102:
                    await InstallTablesAsync();
                    break;
            }
        }

        #endregion


    }
}
