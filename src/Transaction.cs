using System;
using System.ComponentModel;

using DataWindowInterop;
using Sybase.PowerBuilder.Db;

namespace Sybase.DataWindow
{
	/// <summary>
	/// The database management systems a Transaction names.
	/// </summary>
	public enum DbmsType
	{
		/// <summary>ODBC, through the ConnectString of DbParameter.</summary>
		Odbc = 0,
		/// <summary>Informix 9, which takes the user and password in the database slots.</summary>
		Informix9
	}

	/// <summary>
	/// The Transaction object connects to a database through the DataWindow's own database
	/// interface, named by Dbms, with the log-in values and DbParameter set on it.
	/// </summary>
	[Designer(typeof(TransactionDesigner))]
	public class Transaction : System.ComponentModel.Component
	{
		nint m_ptrDBCommandBlk;
		WeakDataWindowReferences m_dwWeakReferences = new WeakDataWindowReferences();
		DbmsType m_Dbms = DbmsType.Odbc;
		string m_strUserId = "";
		string m_strPassword = "";
		string m_strDatabase = "";
		string m_strServerName = "";
		string m_strDbParameter = "";

		/// <summary>
		/// Initializes a new instance of the Transaction class.
		/// </summary>
		public Transaction()
		{
		}

		/// <summary>
		/// Initializes a new instance of the Transaction class in a container.
		/// </summary>
		public Transaction(IContainer container) : this()
		{
			container.Add(this);
		}

		/// <summary>The database management system.</summary>
		public DbmsType Dbms
		{
			get { return m_Dbms; }
			set { m_Dbms = value; }
		}

		/// <summary>The user name.</summary>
		public string UserId
		{
			get { return m_strUserId; }
			set { m_strUserId = value ?? ""; }
		}

		/// <summary>The user's password.</summary>
		[PasswordPropertyText(true)]
		public string Password
		{
			get { return m_strPassword; }
			set { m_strPassword = value ?? ""; }
		}

		/// <summary>The database name.</summary>
		public string Database
		{
			get { return m_strDatabase; }
			set { m_strDatabase = value ?? ""; }
		}

		/// <summary>The server name.</summary>
		public string ServerName
		{
			get { return m_strServerName; }
			set { m_strServerName = value ?? ""; }
		}

		/// <summary>The DBMS-specific parameters, e.g. <c>ConnectString='Driver=SQLite3;Database=app.db'</c>.</summary>
		public string DbParameter
		{
			get { return m_strDbParameter; }
			set { m_strDbParameter = value ?? ""; }
		}

		/// <summary>Whether Connect has succeeded and Disconnect has not run since.</summary>
		[Browsable(false)]
		public bool IsConnected
		{
			get { return m_ptrDBCommandBlk != IntPtr.Zero; }
		}

		internal nint DBCommandBlk
		{
			get { return m_ptrDBCommandBlk; }
		}

		/// <summary>The name the database interface knows a DBMS by.</summary>
		public string DbmsTypeToDmbsString(DbmsType Dbms)
		{
			switch (Dbms)
			{
				case DbmsType.Informix9:
					return "IN9";
				default:
					return "ODBC";
			}
		}

		/// <summary>
		/// Connects to the database; throws TransactionException with the database's text when
		/// it fails.
		/// </summary>
		public void Connect()
		{
			if (IsConnected)
				throw new TransactionException("The Transaction is already connected.", 0, "");

			ConnectArgs SqlArgs = new ConnectArgs();
			SqlArgs.DBMS = DbmsTypeToDmbsString(m_Dbms);
			SqlArgs.Database = m_strDatabase;
			SqlArgs.ServerName = m_strServerName;
			SqlArgs.DBParm = m_strDbParameter;
			// Informix9 takes the credentials in the database slots, every other DBMS in the
			// log-in slots.
			if (m_Dbms == DbmsType.Informix9)
			{
				SqlArgs.UserId = m_strUserId;
				SqlArgs.DBPass = m_strPassword;
			}
			else
			{
				SqlArgs.LogId = m_strUserId;
				SqlArgs.LogPass = m_strPassword;
			}

			m_ptrDBCommandBlk = TransactionFunctions.Connect(SqlArgs);
			if (m_ptrDBCommandBlk == IntPtr.Zero)
				throw new TransactionException("Connect failed.", SqlArgs.SQLCode, SqlArgs.SQLErrText);
		}

		/// <summary>
		/// Disconnects from the database; the DataWindows that use this Transaction are told first.
		/// </summary>
		public void Disconnect()
		{
			if (m_ptrDBCommandBlk != IntPtr.Zero)
			{
				m_dwWeakReferences.LoopDataWindows(new LoopDataWindowCallBackHandler(NotifyDataWindowDisconnected));

				TransactionFunctions.Disconnect(m_ptrDBCommandBlk, new ConnectArgs());
				m_ptrDBCommandBlk = IntPtr.Zero;
			}
		}

		/// <summary>Disconnects when the component is disposed.</summary>
		protected override void Dispose(bool disposing)
		{
			Disconnect();
			base.Dispose(disposing);
		}

		internal void AddDataWindow(IDataWindowBase DataWindow)
		{
			m_dwWeakReferences.AddDataWindow(DataWindow);
		}

		internal void RemoveDataWindow(IDataWindowBase DataWindow)
		{
			m_dwWeakReferences.RemoveDataWindow(DataWindow);
		}

		private void NotifyDataWindowDisconnected(IDataWindowBase DataWindow)
		{
			if (DataWindow is DataStore)
				((DataStore)DataWindow).OnTransactionDisconnect();
			else if (DataWindow is DataWindowChild)
				((DataWindowChild)DataWindow).OnTransactionDisconnect();
			else if (DataWindow is DataWindowControl)
				((DataWindowControl)DataWindow).OnTransactionDisconnect();
		}
	}
}
