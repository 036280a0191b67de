/*
 * Checks that the file logger writes only when it is built with logging on, that its file sits
 * under the host's App_data folder, and that clearing deletes the file.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using Xunit;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Tests
{
    public class FNSLoggerTests
    {
        [Fact]
        public async Task LogsOnlyWhenEnabledAndClears()
        {
            // The host is started first so that a root folder exists, and the expected log path is
            // built from it.
            TestHost.Start(out var rootPath);

            var disabled = new FNSLogger();
            await disabled.LogMessageAsync("hidden");
            // A logger built without the flag writes nothing, so reading gives null rather than
            // empty bytes.
            Assert.Null(await disabled.ReadAllBytesAsync());

            var logger = new FNSLogger(true);
            Assert.Equal(Path.Combine(rootPath, "App_data", "MelveVo.OutOfStockLast_Log.txt"), logger.GetLogFilePath());
            await logger.LogMessageAsync("shown");
            Assert.Contains("shown", Encoding.UTF8.GetString(await logger.ReadAllBytesAsync()));
            logger.ClearLogFile();
            // Clearing removes the file itself rather than truncating it.
            Assert.False(File.Exists(logger.GetLogFilePath()));
        }
    }
}
