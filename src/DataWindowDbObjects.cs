/*
 * Links one DataWindow to its database object and checks that link before database operations.
 * UpdateDbConnectionOrTransaction keeps at most one of an AdoTransaction or a Transaction, moving
 * the DataWindow's registration from the old object to the new one.
 * ValidateDbConnectionOrTransaction either returns quietly or throws InvalidOperationException
 * with a message naming the method and whether the caller is a DataStore. DbErrorInfo is a
 * read-only record of one database error.
 */
using DataWindowInterop;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
#region  DataWindowControl support Ado.NET
	class  DataWindowDbObjects
	{
		/// <summary>
		/// Set through UpdateDbConnectionOrTransaction, which keeps at most one of these two fields
		/// non-null.
		/// </summary>
		internal AdoTransaction m_AdoTransaction;
		internal Transaction m_Transaction;
		internal IDataWindowBase m_DataWindow;

		/// <summary>
		/// Leaves m_DataWindow null.
		/// </summary>
		protected DataWindowDbObjects()
		{	
		}

		internal DataWindowDbObjects(IDataWindowBase DataWindow)
		{
			m_DataWindow = DataWindow;
		} 

		/// <summary>
		/// Uses the default that a share-data table owner skips the checks.
		/// </summary>
		internal void ValidateDbConnectionOrTransaction(string MethodName)
		{
			ValidateDbConnectionOrTransaction(MethodName, true);
		}

		/// <summary>
		/// With MethodName "Retrieve" and no transaction on a DataWindow, it throws "Invalid
		/// operation: Retrieve because the DataWindow has no transaction.".
		/// </summary>
		internal void ValidateDbConnectionOrTransaction(string MethodName, bool checkShareDataOwner)
		{
			string message = null;
			string reason = null;

            System.InvalidOperationException exception = null;

			// Modification after using ShareData.
			// The Transaction or relative class could be template.
			// Here we just skip it.
			nint pDW = Shared.GetDataWindowObjectPointer(m_DataWindow);
			// With no native DataWindow pointer, neither early-return path below can apply.
			if(pDW != System.IntPtr.Zero)
			{
                if(checkShareDataOwner)
                {
					DataWindowInterop.Services SVC = new DataWindowInterop.Services();
					nint TableOwner = SVC.GetTableOwnerObjectHandle(pDW);
					// A non-zero table-owner handle ends validation without looking at either
					// transaction.
					if(TableOwner != System.IntPtr.Zero)
						return; // This is the table owner DW object. don't need to check below.				
				}
			}

			if (m_Transaction == null && m_AdoTransaction == null) 
			{
				if(pDW != System.IntPtr.Zero)
				{
					string name, logid, logpass, servername, database, userid, dbpass, dbparm;
					name = logid = logpass = servername = database = userid = dbpass = dbparm = null;
					DataWindowInterop.SemanticFunctions SF = new DataWindowInterop.SemanticFunctions();
					SF.GetTrans(pDW, out name, out  dbpass,out  logpass, out logid, out  servername, out  database, 
									out  userid, out  dbparm); 

					// A non-empty transaction name reported by GetTrans is enough to pass without
					// any managed transaction.
					if(name != null && name != string.Empty)
					{
						return;	// This is a DW object set by SetTransObject. Don't need to check below.
					}			
				}

				if (m_DataWindow is DataStore)
					reason = "the DataStore has no transaction";
				else
					reason = "the DataWindow has no transaction";

				message = "Invalid operation: " + MethodName + " because " + reason + ".";
				exception = new System.InvalidOperationException(message);
			}
			else if (m_Transaction != null) 
			{			
				// When a Transaction is set, only its IsConnected flag is checked.
				if (m_Transaction.IsConnected == false) 
				{
					if (m_DataWindow is DataStore)
						reason = "Transaction of the DataStore is not connected";
					else
						reason = "Transaction of the DataWindow is not connected";

					message = "Invalid operation: " + MethodName + " because " + reason + ".";
					exception = new System.InvalidOperationException(message);
				}
			}
			else  if (m_AdoTransaction.Connection == null) 
			{	
				// Reached only with m_AdoTransaction set and m_Transaction null.
				if (m_DataWindow is DataStore)
					reason = "the connection object in AdoTransaction of the DataStore is null";
				else
					reason = "the connection object in AdoTransaction of the DataWindow is null";

				message = "Invalid operation: " + MethodName + " because " + reason + ".";
				exception = new System.InvalidOperationException(message);
			}
			else if ( (m_AdoTransaction.Connection.State & System.Data.ConnectionState.Open ) == 0)
			{
				// the connection object is not open
				if (m_DataWindow is DataStore)
					reason = "AdoTransaction of the DataStore is not open";
				else
					reason = "AdoTransaction of the DataWindow is not open";

				message = "Invalid operation: " + MethodName + " because " + reason + ".";
				exception = new System.InvalidOperationException(message);
			}

			// Each failing branch only builds the exception; it is thrown once here.
			if (exception != null)
			{
				throw exception;
			}
		}


		/// <summary>
		/// The DataWindow is always removed from the old object first, so it is never registered
		/// with two objects at once.
		/// </summary>
		internal void UpdateDbConnectionOrTransaction(object DbNewObject)
		{
			// Remove old object first.
			if (m_AdoTransaction != null) 
			{
				m_AdoTransaction.RemoveDataWindow(m_DataWindow);
			}
			else if ( m_Transaction != null)
			{
				m_Transaction.RemoveDataWindow(m_DataWindow);
			}

			// Null detaches the DataWindow completely.
			if (DbNewObject == null) 
			{
				m_AdoTransaction = null;
				m_Transaction = null;
				return;
			}

			// An object of any other type leaves both fields unchanged, though the DataWindow has
			// already been removed from the old object.
			AdoTransaction newAdoTransaction = DbNewObject as AdoTransaction;
			Transaction   newTransaction = DbNewObject as Transaction;

			if ( newAdoTransaction != null ) 
			{
				m_Transaction = null;
				m_AdoTransaction = newAdoTransaction;

				// Registers for OnTransactionDisconnect when this AdoTransaction unbinds.
				m_AdoTransaction.AddDataWindow(m_DataWindow);
			}
			else if ( newTransaction != null )
			{
				m_AdoTransaction = null;
				m_Transaction = newTransaction;

				m_Transaction.AddDataWindow(m_DataWindow);
			}
		}		
	}
	#endregion

	#region  Sybase.DataWindow.DbErrorInfo
	/// <summary>
	/// Holds the error code, text, SQL syntax, buffer and row of one failed operation, fixed at
	/// construction.
	/// </summary>
	class DbErrorInfo
	{
		private int   m_SqlDbCode;		
		private string m_SqlErrorText;
		private string m_SqlSyntax;
		private DataBuffer m_DataBuffer;
		private int m_RowNumber;

		internal DbErrorInfo(int SqlDbCode, string SqlErrorText, string SqlSyntax, DataBuffer Buffer,
							int RowNumber)
		{
			m_SqlDbCode      = SqlDbCode;
			m_SqlErrorText = SqlErrorText;
			m_SqlSyntax    = SqlSyntax;
			m_DataBuffer   = Buffer;
			m_RowNumber    = RowNumber;
		}

		internal int SqlDbCode
		{
			get
			{
				return m_SqlDbCode;
			}
		}


		internal string SqlErrorText
		{
			get
			{
				return m_SqlErrorText;
			}
		}

		internal string SqlSyntax
		{
			get
			{
				return m_SqlSyntax;
			}
		}

		internal DataBuffer Buffer
		{
			get
			{
				return m_DataBuffer;
			}		
		}

		internal int RowNumber
		{
			get
			{
				return m_RowNumber;
			}		
		}
	}
	#endregion
}
