/*
 * Writes timestamped debug messages for the plugin to a text file under App_data and lets callers
 * clear, locate or read that file. The constructor fixes the file path once from the plugin system
 * name, and LogMessageAsync appends only when debug output was switched on at construction. Write
 * and delete errors are swallowed, and ReadAllBytesAsync returns null for a missing or unreadable
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Nop.Core.Infrastructure;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Logger
{
    /// <summary> MelveVo Logger </summary>
    public class FNSLogger
    {
        private readonly INopFileProvider _fileProvider;
        private readonly bool _showDebugInfo;
        private string _pluginName;
        private string _logFilePath;
        /// <summary> Ctor </summary>
        public FNSLogger(bool showDebugInfo = false)
        {
            _showDebugInfo = showDebugInfo;
            _pluginName = PluginLog.SystemName;
            // Strips the platform prefix, so a name like Nop.Plugin.X gives the file X_Log.txt; if
            // nothing remains, FNSLogger is used as the name.
            _pluginName = _pluginName.Replace("Nop.Plugin.", "");
            if (_pluginName.Length == 0)
            {
                _pluginName = "FNSLogger";
            }
            _fileProvider = EngineContext.Current.Resolve<INopFileProvider>();
            _logFilePath = _fileProvider.MapPath($"~/App_data/{_pluginName}_Log.txt");
        }

        /// <summary> LogMessageAsync </summary>
        public async Task LogMessageAsync(string message)
        {
            try
            {
                // The flag is readonly, so a logger built without debug output never touches the
                // file.
                if (!_showDebugInfo) return;

                message = string.Format("{0}{1}{2}", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss.fff"), Environment.NewLine, message);

                try
                {
                    if (_fileProvider.FileExists(_logFilePath))
                    {
                        // Above 10,485,760 bytes the file is deleted and the append below starts a
                        // new one, which keeps the file near 10 MB plus one message.
                        if (_fileProvider.FileLength(_logFilePath) > 10 * 1024 * 1024) //10 Mb
                        {
                            _fileProvider.DeleteFile(_logFilePath);
                        }
                    }
                }
                catch { }

                //Логируем за писью новых данных
                using (var fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write, FileShare.Read))
                using (var sw = new StreamWriter(fs))
                {
                    // The stream above uses FileMode.Append, which creates the file when it is
                    // absent, and FileShare.Read, which lets a reader open the file while this
                    // write is in progress.
                    await sw.WriteLineAsync(message);
                }
            }
            catch
            {
            }
        }

        /// <summary> ClearLogFile </summary>
        public void ClearLogFile()
        {
            try
            {
                if (_fileProvider.FileExists(_logFilePath))
                {
                    _fileProvider.DeleteFile(_logFilePath);
                }
            }
            catch
            {
            }
        }

        /// <summary> GetLogFilePath </summary>
        public string GetLogFilePath()
        {
            return _logFilePath;
        }

        /// <summary> ReadAllBytesAsync </summary>
        public async Task<byte[]> ReadAllBytesAsync()
        {
            // A missing file and a read failure both give null, so callers cannot tell the two
            // apart.
            if (!_fileProvider.FileExists(_logFilePath)) return null;
            try
            {
                return await _fileProvider.ReadAllBytesAsync(_logFilePath);
            }
            catch
            {
                return null;
            }
        }
    }
}
