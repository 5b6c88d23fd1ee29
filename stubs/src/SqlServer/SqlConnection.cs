// Stands in for SQL Server's System.Data.SqlClient: a SqlConnection on a SQLite file whose commands take the project's T-SQL.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// "Server=S;Database=D" opens the SQLite file S/D.db (the server is a folder). The first open of a
    /// database in a process runs sql/D.sql from the program folder when that script exists.
    /// </summary>
    public class SqlConnection : SqliteConnection
    {
        private static readonly HashSet<string> Prepared = new();
        internal string Server, DatabaseName;

        public SqlConnection(string connectionString) : base(connectionString)
        {
            CreateFunction("getdate", () => DateTime.Now, false);
        }

        public override string ConnectionString
        {
            get => base.ConnectionString;
            set
            {
                var sqlServer = new DbConnectionStringBuilder { ConnectionString = value };
                if (!sqlServer.TryGetValue("Server", out var server))
                {
                    base.ConnectionString = value;
                    return;
                }
                Server = Path.GetFullPath(server.ToString());
                DatabaseName = sqlServer["Database"].ToString();
                Directory.CreateDirectory(Server);
                base.ConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(Server, DatabaseName + ".db") }.ToString();
            }
        }

        public override void Open()
        {
            base.Open();
            // As SQL Server does, wait for another connection's write lock rather than fail at once.
            using (var wait = CreateCommand())
            {
                wait.CommandText = "PRAGMA busy_timeout = 30000";
                wait.ExecuteNonQuery();
            }
            lock (Prepared)
                if (!Prepared.Contains(DataSource))
                {
                    RunScript(".sql");
                    Prepared.Add(DataSource);
                }
        }

        /// <summary>Runs sql/&lt;Database&gt;&lt;suffix&gt; if it exists, with @Server bound to this server's folder.</summary>
        internal void RunScript(string suffix)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "sql", DatabaseName + suffix);
            if (DatabaseName == null || !File.Exists(path))
                return;
            using var command = CreateCommand();
            command.CommandText = File.ReadAllText(path);
            command.Parameters.AddWithValue("@Server", Server);
            command.ExecuteNonQuery();
        }

        public new SqlTransaction BeginTransaction() => new(this, base.BeginTransaction());

        public override SqliteCommand CreateCommand() =>
            new SqlServerCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };
    }

    /// <summary>Wraps the SQLite transaction; commands given it use the wrapped one.</summary>
    public sealed class SqlTransaction : DbTransaction
    {
        private readonly SqlConnection connection;
        internal readonly SqliteTransaction Inner;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Rewrites the command text to SQLite at execution (every Execute* and async variant ends in ExecuteReader):
    /// IF EXISTS (q) BEGIN a END ELSE BEGIN b END runs q, then a or b; outside string literals, N'..' loses its N,
    /// dbo./[dbo]. go, ISNULL( becomes IFNULL(, LEFT(x, n) substr(x, 1, n), f_split(x, ',') a json_each table
    /// with column val, and @names take the spelling of the bound parameter (names are case-insensitive).
    /// </summary>
    internal sealed class SqlServerCommand : SqliteCommand
    {
        private static readonly Regex IfExists = new(@"^\s*IF\s+EXISTS\s*(\(.*?\))\s*BEGIN\b(.*?)\bEND\s+ELSE\s+BEGIN\b(.*)\bEND\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex TSql = new(@"(?<q>'(?:[^']|'')*'|""[^""]*"")|(?<n>\bN(?='))|(?<dbo>\[?\bdbo\]?\.)|(?<isnull>\bISNULL(?=\s*\())"
            + @"|\bLEFT\s*\((?<left>[^,()]+),|\bf_split\s*\((?<list>[^,()]+),\s*(?<sep>'[^']*')\s*\)|@(?<p>\w+)", RegexOptions.IgnoreCase);

        protected override DbTransaction DbTransaction
        {
            get => base.DbTransaction;
            set => base.DbTransaction = value is SqlTransaction t ? t.Inner : value;
        }

        public override SqliteDataReader ExecuteReader(CommandBehavior behavior)
        {
            var ifExists = IfExists.Match(CommandText);
            if (ifExists.Success)
            {
                CommandText = "SELECT EXISTS " + ifExists.Groups[1].Value;
                CommandText = ifExists.Groups[Convert.ToInt64(ExecuteScalar()) == 1 ? 2 : 3].Value;
            }
            CommandText = TSql.Replace(CommandText, m =>
                m.Groups["q"].Success ? m.Value
                : m.Groups["isnull"].Success ? "IFNULL"
                : m.Groups["left"].Success ? $"substr({m.Groups["left"].Value}, 1,"
                : m.Groups["list"].Success ? $"(SELECT value AS val FROM json_each('[\"' || replace({m.Groups["list"].Value}, {m.Groups["sep"].Value}, '\",\"') || '\"]'))"
                : m.Groups["p"].Success ? "@" + (Parameters.Cast<SqliteParameter>().Select(p => p.ParameterName.TrimStart('@', ':', '$'))
                    .FirstOrDefault(p => p.Equals(m.Groups["p"].Value, StringComparison.OrdinalIgnoreCase)) ?? m.Groups["p"].Value)
                : "");
            return base.ExecuteReader(behavior);
        }
    }
}
