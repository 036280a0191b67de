using LinqToDB;
using LinqToDB.Data;
using Nop.Data.DataProviders;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    /// <summary>
    /// SqlServer Data Provider
    /// </summary>
    /// <remarks>
    /// 解決問題
    /// 1. Nop.Data/DataProviders/MsSqlNopDataProvider.cs 中缺 Procedure/Function/Trigger 功能(原本手動更新)
    /// 2. 原本的非同步會造成還沒有全部建立完成就啟用網頁, 導致執行 Sql Data Provider 或 Stored Procedures 時缺少 Table 而失敗 
    /// 必需修改為非同步執行完此功能後再啟用網頁
    /// </remarks>
    public class MsSqlStoredProcedureNopDataProvider : MsSqlNopDataProvider
    {
        /// <summary>
        /// 解析 SQL 指令放入 IEnumerable
        /// </summary>
        /// <param name="sql">SQL 指令</param>
        /// <returns></returns>
        static IList<string> GetCommands(string sql)
        {
            var sqlCommands = new List<string>();

            sql = Regex.Replace(sql, @"(\n/|^/)", string.Empty); //oracle

            var commands = Regex.Split(sql, @"(\nGO$|\nGO;$|^GO$|^GO;$)", RegexOptions.Multiline | RegexOptions.IgnoreCase); //sql server
            for (var i = 0; i < commands.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(commands[i]) ||
                    commands[i].TrimStart().StartsWith("GO", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var counter = 1;
                if (i != commands.Length - 1 && commands[i + 1].StartsWith("GO", StringComparison.OrdinalIgnoreCase))
                {
                    var match = Regex.Match(commands[i + 1], "(?<=\\b)\\d+(?=\\b)");
                    if (match.Success)
                    {
                        counter = int.Parse(match.Value);
                    }
                }

                var builder = new System.Text.StringBuilder();
                for (var j = 0; j < counter; j++)
                {
                    builder.Append(commands[i]);

                    if (i == commands.Length - 1)
                    {
                        builder.AppendLine();
                    }
                }

                sqlCommands.Add(builder.ToString());
            }

            return sqlCommands;
        }

        /// <summary>
        /// 應用 external SQL script 
        /// </summary>
        /// <param name="sql">SQL script</param>
        /// <remarks>
        /// 用於下列情況: Procedure/Function/Trigger
        /// 更新結構調用一次就不需要, 
        /// 因為更新結構使用 IMigrationManager.ApplyFluentMigrations 每次會調用 
        /// ApplyFluentMigrations 每次會調用
        /// ApplyFluentMigrations 取得 ApplyCurrentPartMigrations
        /// ApplyCurrentPartMigrations 取得 IMigration 繼承的類別, 如果 
        /// builder.Runner.Up(definition.Migration);      // 如果有更新結構時就會調用
        /// builder.Runner.ApplyProfiles();                // 每次更新結構時使用 IMigration 繼承的類別會存入設定檔
        /// else 
        ///     builder.Runner.ApplyProfiles();            // 如果沒有更新結構就直接存入設定檔
        /// </remarks>
        public async Task ExecuteSqlScriptAsync(string sql)
        {
            var sqlCommands = GetCommands(sql);

            using var currentConnection = await CreateDataConnectionAsync();

            foreach (var command in sqlCommands)
            {
                await currentConnection.ExecuteAsync(command);
            }
        }
    }
}
