// Stand-in for one of the ADO.NET providers AdoTransaction accepts (by the full type name
// Sybase.Data.AseClient.AseConnection): a connection that hands all its work on to SQLite
// through Mono.Data.Sqlite. Its connection string is SQLite's ("Data Source=<file>").
namespace Sybase.Data.AseClient
{
	using System.Data;
	using System.Data.Common;
	using Mono.Data.Sqlite;

	/// <summary>A connection to a SQLite database file.</summary>
	public class AseConnection : DbConnection
	{
		/// <summary>
		/// Every member passes its work straight to this SQLite connection, so SQL text is run by
		/// SQLite rather than by an ASE server, and its dialect and its errors are SQLite's.
		/// </summary>
		private readonly SqliteConnection m_Inner;

		public AseConnection() : this("")
		{
		}

		public AseConnection(string connectionString)
		{
			m_Inner = new SqliteConnection(connectionString);
		}

		public override string ConnectionString
		{
			get { return m_Inner.ConnectionString; }
			set { m_Inner.ConnectionString = value; }
		}

		public override string Database { get { return m_Inner.Database; } }
		public override string DataSource { get { return m_Inner.DataSource; } }
		public override string ServerVersion { get { return m_Inner.ServerVersion; } }
		public override ConnectionState State { get { return m_Inner.State; } }
		public override void ChangeDatabase(string databaseName) { m_Inner.ChangeDatabase(databaseName); }

		public override void Open()
		{
			ConnectionState old = State;
			m_Inner.Open();
			OnStateChange(new StateChangeEventArgs(old, State));
		}

		public override void Close()
		{
			ConnectionState old = State;
			m_Inner.Close();
			OnStateChange(new StateChangeEventArgs(old, State));
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new AseTransaction(this, m_Inner.BeginTransaction(isolationLevel));
		}

		protected override DbCommand CreateDbCommand()
		{
			return new AseCommand(this, m_Inner.CreateCommand());
		}
	}

	/// <summary>A transaction of an AseConnection.</summary>
	public class AseTransaction : DbTransaction
	{
		private readonly AseConnection m_Connection;
		internal readonly SqliteTransaction Inner;

		internal AseTransaction(AseConnection connection, SqliteTransaction inner)
		{
			m_Connection = connection;
			Inner = inner;
		}

		protected override DbConnection DbConnection { get { return m_Connection; } }
		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
		public override void Commit() { Inner.Commit(); }
		public override void Rollback() { Inner.Rollback(); }
	}

	/// <summary>A command of an AseConnection, run by SQLite.</summary>
	public class AseCommand : DbCommand
	{
		private AseConnection m_Connection;
		private AseTransaction m_Transaction;
		private readonly SqliteCommand m_Inner;

		internal AseCommand(AseConnection connection, SqliteCommand inner)
		{
			m_Connection = connection;
			m_Inner = inner;
		}

		public override string CommandText { get { return m_Inner.CommandText; } set { m_Inner.CommandText = value; } }
		public override int CommandTimeout { get { return m_Inner.CommandTimeout; } set { m_Inner.CommandTimeout = value; } }
		public override CommandType CommandType { get { return m_Inner.CommandType; } set { m_Inner.CommandType = value; } }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get { return m_Inner.UpdatedRowSource; } set { m_Inner.UpdatedRowSource = value; } }
		protected override DbConnection DbConnection { get { return m_Connection; } set { m_Connection = (AseConnection)value; } }
		protected override DbParameterCollection DbParameterCollection { get { return m_Inner.Parameters; } }

		protected override DbTransaction DbTransaction
		{
			get { return m_Transaction; }
			set
			{
				m_Transaction = (AseTransaction)value;
				m_Inner.Transaction = m_Transaction == null ? null : m_Transaction.Inner;
			}
		}

		public override void Cancel() { m_Inner.Cancel(); }
		public override int ExecuteNonQuery() { return m_Inner.ExecuteNonQuery(); }
		public override object ExecuteScalar() { return m_Inner.ExecuteScalar(); }
		public override void Prepare() { m_Inner.Prepare(); }
		protected override DbParameter CreateDbParameter() { return m_Inner.CreateParameter(); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return m_Inner.ExecuteReader(behavior); }
	}
}
