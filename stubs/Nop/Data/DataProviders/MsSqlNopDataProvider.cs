// Stand-in for the shop host: its MS SQL data provider. SQLite replaces SQL Server here.
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.SQLite;

namespace Nop.Data.DataProviders
{
    /// <summary> The host's data provider for MS SQL (SQLite in this stand-in) </summary>
    public class MsSqlNopDataProvider : INopDataProvider
    {
        /// <summary> The connection string the host sets </summary>
        public static string ConnectionString { get; set; }

        /// <summary> A connection to the host's database </summary>
        public virtual Task<DataConnection> CreateDataConnectionAsync()
        {
            return Task.FromResult(new DataConnection(new DataOptions().UseSQLite(ConnectionString, SQLiteProvider.Microsoft)));
        }
    }
}
