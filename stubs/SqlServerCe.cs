// Replacement for System.Data.SqlServerCe (SQL Server Compact is not served for this platform):
// hands on to SQLite through Mono.Data.Sqlite, so the .sdf file that Data Source names is a
// SQLite database here.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe {
	public class SqlCeConnection : IDisposable {
		internal readonly SqliteConnection sqlite;

		/// <summary>
		/// Only Data Source is carried over; other keys, such as a password, are ignored here,
		/// unlike SQL Server Compact.
		/// </summary>
		public SqlCeConnection(string connectionString) {
			SqliteConnectionStringBuilder given = new SqliteConnectionStringBuilder(connectionString);
			// SQL Server Compact takes Windows paths and never creates a missing database.
			sqlite = new SqliteConnection(new SqliteConnectionStringBuilder {
				DataSource = given.DataSource.Trim().Replace('\\', Path.DirectorySeparatorChar),
				FailIfMissing = true
			}.ConnectionString);
		}

		public void Open() {
			sqlite.Open();
		}

		public void Close() {
			sqlite.Close();
		}

		public void Dispose() {
			sqlite.Dispose();
		}
	}

	public class SqlCeCommand {
		private readonly SqliteCommand sqlite;

		public SqlCeCommand(string commandText, SqlCeConnection connection) {
			sqlite = new SqliteCommand(commandText, connection.sqlite);
			Parameters = new SqlCeParameterCollection(sqlite.Parameters);
		}

		public SqlCeParameterCollection Parameters { get; private set; }

		public SqlCeDataReader ExecuteReader() {
			return new SqlCeDataReader(sqlite.ExecuteReader());
		}
	}

	public class SqlCeParameterCollection {
		private readonly SqliteParameterCollection sqlite;

		internal SqlCeParameterCollection(SqliteParameterCollection sqlite) {
			this.sqlite = sqlite;
		}

		/// <summary>
		/// Every type but NVarChar becomes DbType.Object, while SQL Server Compact keeps the given
		/// SqlDbType.
		/// </summary>
		public SqlCeParameter Add(string parameterName, SqlDbType type) {
			return new SqlCeParameter(sqlite.Add(parameterName, type == SqlDbType.NVarChar ? DbType.String : DbType.Object));
		}
	}

	public class SqlCeParameter {
		private readonly SqliteParameter sqlite;

		internal SqlCeParameter(SqliteParameter sqlite) {
			this.sqlite = sqlite;
		}

		public object Value {
			get { return sqlite.Value; }
			set { sqlite.Value = value; }
		}
	}

	public class SqlCeDataReader {
		private readonly SqliteDataReader sqlite;

		internal SqlCeDataReader(SqliteDataReader sqlite) {
			this.sqlite = sqlite;
		}

		public bool Read() {
			return sqlite.Read();
		}

		public object this[string name] {
			get { return sqlite[name]; }
		}
	}
}
