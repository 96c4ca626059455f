/*
 * Wraps an ADO.NET connection and binds it to a native command block so DataWindows can use it.
 * BindConnection checks the connection, builds a DBParm string from the provider's namespace,
 * assembly version, a sharing ID and any extra parameters, then calls
 * TransactionFunctions.Connect. A non-zero block pointer is the bound state that IsBound, the
 * property setters and the finalizer all test. For OleDb and SqlClient connections a StateChange
 * handler unbinds automatically on close. UnbindConnection notifies the registered DataWindows
 * through weak references, disconnects and zeroes the pointer.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.OleDb;
using System.Data.SqlClient;

using DataWindowInterop;
using Sybase.PowerBuilder.Db;

namespace Sybase.DataWindow
{
	/// <summary>	
	/// The AdoTransaction object encapsulates ADO.NET connection object.
	/// </summary>
    /// <trdoc file="Sybase.DataWindow_trdoc.xml" path="/Sybase.DataWindow.Trdoc/Sybase.DataWindow.AdoTransaction_trdoc/Class_Description/*" />
    public sealed class AdoTransaction
	{
		/// <summary>
		/// Handle returned by TransactionFunctions.Connect; zero means unbound, and every bound
		/// check in this class compares it with IntPtr.Zero.
		/// </summary>
		nint m_ptrDBCommandBlk;
		/// <summary>
		/// DataWindows that use this object, held weakly so they can be told about an unbind
		/// without being kept alive by this object.
		/// </summary>
		WeakDataWindowReferences m_dwWeakReferences;
		/// <summary>
		/// Extra DBParm text, appended after the generated entries when BindConnection runs.
		/// </summary>
		string m_strExtraDbParameter = null;

		IDbConnection m_adoDbConnection = null;
		/// <summary>
		/// Transaction forwarded to the native block as a sharing ID; it can only be set while
		/// bound.
		/// </summary>
		IDbTransaction m_adoTransaction = null;

		/// <summary>		
		/// Initializes a new instance of the AdoTransaction class
		/// </summary>
		public AdoTransaction()
		{
			m_ptrDBCommandBlk = System.IntPtr.Zero;
			m_adoDbConnection = null;
			m_strExtraDbParameter = null;
			m_adoTransaction = null;

			m_dwWeakReferences = new WeakDataWindowReferences();
		}

		/// <summary>		
		/// Initializes a new instance of the AdoTransaction class using the specified ADO.NET connection object.
		/// </summary>
		/// <param name="DbConnection">An instance of an ADO.NET (OLE DB or other .NET) connection.</param>
		/// OLE DB usage:
		/// <para>	
		/// C#:	AdoTransaction ADotran=new AdoTransaction( new OleDbConnection() )	
		/// </para>	
		public AdoTransaction( IDbConnection DbConnection) : this () 
		{
			// Only stored here; binding waits for BindConnection, which also needs the connection
			// to be open by then.
			m_adoDbConnection = DbConnection;
		}


		/// <summary>		
		/// Initializes a new instance of the AdoTransaction class using the specified connection string.
		/// </summary>
		/// <param name="DbConnection">An instance of an ADO.NET (OLE DB or other .NET) connection.</param>
		/// <param name="DbParameter">extra connection parameters, 
		/// i.e., for Oracle it may be "TrustedConnection='YES', SQLCA.DBParm='Host='ABC',Port='23''"</param>
		public AdoTransaction(
			              IDbConnection DbConnection, 
			              string DbParameter ) : this () 
		{
			m_adoDbConnection = DbConnection;
			m_strExtraDbParameter = DbParameter;
		}

		/// <summary>
		///  performs an instance finalization.
		/// </summary>
		~AdoTransaction()
		{
			// If the object is collected while still bound, the native block is disconnected with
			// a blank ConnectArgs.
			if ( m_ptrDBCommandBlk != System.IntPtr.Zero)
			{
				ConnectArgs SqlArgs = new ConnectArgs();
				TransactionFunctions.Disconnect(m_ptrDBCommandBlk, SqlArgs);

				m_ptrDBCommandBlk = System.IntPtr.Zero; // ensure not reusing anymore.
			}    

			m_adoDbConnection = null;
			m_strExtraDbParameter = null;
			m_adoTransaction = null;
		}


		/// <include file='AdoTransaction_DOC.xml' path='AdoTransaction_Class_DOC/BindConnection/*' />
		public void BindConnection()
		{
			// The checks run in this order, so a null connection is reported before a second bind
			// or a closed connection.
			if (m_adoDbConnection == null)
				throw new InvalidOperationException("Cannot bind a null connection object.");

			if ( m_ptrDBCommandBlk != System.IntPtr.Zero)
			{	
				throw new InvalidOperationException("AdoTransaction is already bound to the connection.");
			}
			
			// ConnectionState is a flags enum, so the Open bit is tested; a state such as Open
			// plus Executing still passes.
			if (( m_adoDbConnection.State & ConnectionState.Open ) == 0)
			{
				throw new InvalidOperationException("Cannot bind an unopened connection object.");
			}

			// These casts give null for other connection types; the results serve both the support
			// check below and the event subscription after Connect.
			OleDbConnection oleConnection = m_adoDbConnection as OleDbConnection;
			SqlConnection   sqlConnection = m_adoDbConnection as SqlConnection;

			Type conType = m_adoDbConnection.GetType();
			// The two platform providers pass by type test, which also admits subclasses; two
			// other types pass only by exact full type name.
			if (oleConnection == null 
				&& sqlConnection == null 
				&& conType.FullName != "Oracle.DataAccess.Client.OracleConnection" 
			    && conType.FullName != "Sybase.Data.AseClient.AseConnection"
				)
			{
				throw new InvalidOperationException("Connection type:" + conType.FullName + "is not supported.");
			}

			ConnectArgs SqlArgs = new ConnectArgs();

			// setup the defaults
			SqlArgs.Database = "";
			SqlArgs.LogId = "";
			SqlArgs.LogPass = "";
			SqlArgs.ServerName = "";
			SqlArgs.UserId = "";
			SqlArgs.DBPass = "";	

			SqlArgs.DBMS = "ADO.NET";
			// For an OleDbConnection with share ID 3, the string becomes
			// "NameSpace='System.Data.OleDb',ADORelease='<provider assembly version>',ShareID=3".
			SqlArgs.DBParm = "NameSpace='" + conType.Namespace + "'";

			string release = conType.Assembly.GetName().Version.ToString();
			SqlArgs.DBParm = SqlArgs.DBParm + ",ADORelease='" + release + "'";

			// The connection is registered with Sharing, and the returned integer goes into DBParm
			// as ShareID.
			int shareID = Sharing.SetSharingObject(m_adoDbConnection);
			SqlArgs.DBParm = SqlArgs.DBParm + ",ShareID=" + shareID.ToString();
			// We allow adding extra ones.
            if(m_strExtraDbParameter != null)
            {
                char CQUOTE='"';
                char SQUOTE = '\'';
                // Double quotes are turned into single quotes, so extra text Host="ABC" is
                // appended as ,Host='ABC'.
                if (m_strExtraDbParameter.IndexOf(CQUOTE) != -1)
                {
                    SqlArgs.DBParm = SqlArgs.DBParm + "," + m_strExtraDbParameter.Replace(CQUOTE, SQUOTE);
                }
                else
                {
                    SqlArgs.DBParm = SqlArgs.DBParm + "," + m_strExtraDbParameter;
                }
            }
			// A zero result means failure; the object stays unbound and the native error text from
			// SqlArgs is thrown.
			m_ptrDBCommandBlk = TransactionFunctions.Connect(SqlArgs);
			
			if ( m_ptrDBCommandBlk == System.IntPtr.Zero)
			{
				throw new MethodFailureException("BindConnection", SqlArgs.SQLErrText);
			}

			// Register the undbind function.
            if (oleConnection != null)
            {
                // Only these two provider types get the close handler; the two name-matched types
                // stay bound after close until UnbindConnection is called.
                oleConnection.StateChange += new StateChangeEventHandler(OnConnectionStateChange);
            }

            if (sqlConnection != null)
            {
                sqlConnection.StateChange += new StateChangeEventHandler(OnConnectionStateChange);
            }
            // A direct UnbindConnection leaves m_adoTransaction set, so a later rebind on the same
            // connection sends that transaction again; a close-triggered unbind clears it first.
            if (m_adoTransaction != null && m_adoTransaction.Connection == m_adoDbConnection)
			{
                shareID = Sharing.SetSharingObject(m_adoTransaction);
				TransactionFunctions.UpdateAdoTransaction(m_ptrDBCommandBlk, shareID);
			}
		}		


		/// <include file='AdoTransaction_DOC.xml' path='AdoTransaction_Class_DOC/UnbindConnection/*' />
		public void UnbindConnection()
		{
			// Does nothing when unbound, so repeated calls are harmless.
			if (m_ptrDBCommandBlk != System.IntPtr.Zero)
			{
				// Make all associated DataWindow unbound.
				m_dwWeakReferences.LoopDataWindows(new LoopDataWindowCallBackHandler(NotifyDataWindowUnBound));

				// Disconnect runs after the DataWindows are notified, and the pointer is zeroed so
				// IsBound turns false.
				ConnectArgs SqlArgs = new ConnectArgs();
				TransactionFunctions.Disconnect(m_ptrDBCommandBlk, SqlArgs);

				m_ptrDBCommandBlk = System.IntPtr.Zero;	

				// The unbind function registered by BindConnection is removed again.
				if (m_adoDbConnection is OleDbConnection)
					((OleDbConnection)m_adoDbConnection).StateChange -= new StateChangeEventHandler(OnConnectionStateChange);
				// Delegate removal matches target and method, so this new delegate removes the one
				// BindConnection added.
				if (m_adoDbConnection is SqlConnection)
					((SqlConnection)m_adoDbConnection).StateChange -= new StateChangeEventHandler(OnConnectionStateChange);
			}
		}

		/// <summary>
		/// Gets the pointer to this class (internal use only).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		internal nint DBCommandBlk
		{
			get{ return m_ptrDBCommandBlk;}
		}


		/// <include file='AdoTransaction_DOC.xml' path='AdoTransaction_Class_DOC/TransactionParameter/*' />
		[Browsable(false)]
		public string DbParameter
		{
			get{ return m_strExtraDbParameter; }
			set
			{ 
				// The parameter is read only during BindConnection, so changing it while bound
				// would not take effect and is refused.
				if ( IsBound)
				{
					throw new InvalidOperationException("Cannot set the DbParameter property while the object is bound to connection.");
				}
				else
					m_strExtraDbParameter = value; 
			}
		}

		/// <include file='AdoTransaction_DOC.xml' path='AdoTransaction_Class_DOC/Connection/*' />
		[Browsable(false)]
		public IDbConnection Connection
		{
			get{ return m_adoDbConnection; }
			set
			{ 
				if ( IsBound )
				{
					throw new InvalidOperationException
						("Cannot set the Connection property while the object is bound to connection.");
				}
				// Null is accepted here; BindConnection rejects it later.
				m_adoDbConnection = value; 
			}
		}

		/// <include file='AdoTransaction_DOC.xml' path='AdoTransaction_Class_DOC/IsBound/*' />
		[Browsable(false)]
		public bool IsBound
		{
			get
			{
				if (m_ptrDBCommandBlk == System.IntPtr.Zero)
					return false;
				else
					return true;
			}
		}

        /// <include file='AdoTransaction_DOC.xml' path='AdoTransaction_Class_DOC/Transaction/*' />
		[Browsable(false)]
		public IDbTransaction Transaction
		{
			get{ return m_adoTransaction; }
			set
			{ 
				if ( IsBound == false )
				{
					throw new InvalidOperationException
						("Cannot set the Transaction property since the Connection is not bound.");
				}

				// A null value skips the ownership check and is still passed through
				// SetSharingObject and UpdateAdoTransaction.
				if ( value != null)
				{
					IDbTransaction tran = (IDbTransaction)value;
					// Compares references: the transaction must belong to this exact connection
					// instance.
					if (tran.Connection != m_adoDbConnection)
					{
						throw new ArgumentException
							("The Transaction currently set is not connected to the Connection " + 
							"that the AdoTransaction object owns.");
					}
				}
				m_adoTransaction = value;

                int shareId = Sharing.SetSharingObject(m_adoTransaction);
				TransactionFunctions.UpdateAdoTransaction(m_ptrDBCommandBlk, shareId);
			}
		}

		// the change state event handler.
		internal void OnConnectionStateChange(object sender, StateChangeEventArgs e)
		{
           // Only the Closed transition acts; any other state change is ignored.
           if (e.CurrentState == ConnectionState.Closed)
           {
               UnbindConnection();
			   // Cleared after unbinding so that a later bind does not send a transaction from the
			   // closed connection.
			   m_adoTransaction = null;
           }
        }


		internal void AddDataWindow(IDataWindowBase DataWindow)
		{
			// Called when a DataWindow is switched to this object.
			m_dwWeakReferences.AddDataWindow(DataWindow);
		}

		internal void RemoveDataWindow(IDataWindowBase DataWindow)
		{
			m_dwWeakReferences.RemoveDataWindow(DataWindow);
		}

		// The Notification function.
		private void NotifyDataWindowUnBound(IDataWindowBase DataWindow)
		{
			// DataStore is tested first; an object matching none of the three types gets no
			// notification.
			if (DataWindow != null)
			{
				DataStore ds = DataWindow as DataStore;
				DataWindowChild  dwc = DataWindow as DataWindowChild;
				DataWindowControl dw = DataWindow as DataWindowControl;

				if (ds != null)
				{
					ds.OnTransactionDisconnect();
				}
				else if (dwc != null)
				{
					dwc.OnTransactionDisconnect();
				}
				else if(dw != null)
				{
					dw.OnTransactionDisconnect();
				}
			}
		}
		
	}
}
