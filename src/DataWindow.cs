using System;
using System.Text;

namespace Sybase.DataWindow
{
    /// <summary>
    /// Accessor for the selected rows of a DataWindow, DataStore, or DataWindowChild.
    /// </summary>
    public class SelectedData
    {
        /// <summary>
        /// Handle of the native control, copied once from the client in the constructor; every
        /// selection and row-data call goes through it.
        /// </summary>
        private readonly IntPtr		m_pDW	= IntPtr.Zero;						// Pointer to C++ NativePdvDwControl object
        private readonly IDataWindowBase		IDW		= null;	// Client class
        private readonly Shared			SHR		= null;					// Shared methods holder
        private readonly DataWindowInterop.SemanticFunctions		SF		= null;					// Sematic methods holder

        // Constructor
        // This is invoked by DataWindow, DataStore, and DataWindowChild
        internal SelectedData(IDataWindowBase given_IDW, DataWindowInterop.SemanticFunctions given_SF, Shared given_Shared)
        {
            // The client must be one of the three concrete types tested below; any other
            // implementation of IDataWindowBase throws InvalidOperationException, because there is
            // no handle to read from it.
            IDW	= given_IDW;
            SF	= given_SF;
            SHR	= given_Shared;
            if (IDW is DataWindowControl) 
            {
                m_pDW = ((DataWindowControl) IDW).pDW;
            }
            else if (IDW is DataStore) 
            {
                m_pDW = ((DataStore) IDW).pDW;
            }
            else if (IDW is DataWindowChild) 
            {
                m_pDW = ((DataWindowChild) IDW).pDW;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        ///	The most recently selected values in a DataWindow, DataStore, or DataWindowChild.
        /// </summary>
        public object[] Rows
        {
            get
            {
                // Two passes over the rows: the first counts selected rows so the result array can
                // be sized exactly, the second fills it in row order.
                int MatchCount = 0;
                // Row numbers are 1-based, so both loops run from 1 to RowCount inclusive.
                int RowCount = IDW.RowCount;

                // Count matching rows
                for (int i = 1; i <= RowCount; i++)
                {
                    if (SF.IsSelected(m_pDW, i)){ MatchCount++; }
                }

                // When no row is selected the result is null, not an empty array, so callers must
                // check for null before indexing.
                if( MatchCount == 0 ) { return null; }

                // Allocate array
                object[] Rows = new object[MatchCount];

                // Populate matching rows
                MatchCount = 0;
                // Example: with 5 rows and rows 2 and 4 selected, the array has length 2, with row
                // 2 at index 0 and row 4 at index 1.
                for( int i = 1; i <= RowCount; i++)
                {
                    if (SF.IsSelected(m_pDW, i))
                    {
                        // The final false asks for the current values; OriginalValues passes true
                        // to get the values as first retrieved.
                        object Row = (object) SHR.GetRowData(m_pDW, i, DataBuffer.Primary, false);

                        Rows[MatchCount] = Row;
                        MatchCount++;
                    }
                }	
    
                return Rows;
            }
        }

        /// <summary>
        /// The original values for the selected values in a DataWindow, DataStore, or DataWindowChild.

        /// </summary>
        public object[] OriginalValues
        {
            get
            {
                // Same two-pass count-then-fill as Rows, differing only in asking for original
                // values.
                int MatchCount = 0;
                int RowCount = IDW.RowCount;

                // Count matching rows
                for (int i = 1; i <= RowCount; i++)
                {
                    if (SF.IsSelected(m_pDW, i)){ MatchCount++; }
                }

                // Returns null rather than an empty array when nothing is selected, matching Rows.
                if( MatchCount == 0 ) { return null; }

                // Allocate array
                object[] Rows = new object[MatchCount];

                // Populate matching rows
                MatchCount = 0;
                for( int i = 1; i <= RowCount; i++)
                {
                    if (SF.IsSelected(m_pDW, i))
                    {
                        // true selects the original values of the selected row from the primary
                        // buffer.
                        object Row = (object) SHR.GetRowData(m_pDW, i, DataBuffer.Primary, true);
                        Rows[MatchCount] = Row;
                        MatchCount++;
                    }
                }	
    
                return Rows;
            }
        }
    }

    /// <summary>
    /// A sealed class that provides client with access to static methods for generating SQL syntax for display in a DataWindow.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class DataWindowSyntaxGenerator
    {
        /// <summary>Hide ctor.</summary>
        private DataWindowSyntaxGenerator(){}

        #region DataWindowSyntaxFromSql from Transaction

        /// <summary>
		/// Use this method to create a properly-formatted DataWindow definition that will display the results of a SQL query.
        /// This overload uses the default DataWindow style, Tabular.
		/// </summary>
		/// <param name="Transaction">An open Transaction object.</param>
		/// <param name="SqlSyntax">Valid SQL text to be used as the base for the DataWindow.</param>
		/// <returns>SQL text that formats the specified SQL syntax into a DataWindow definition.</returns>
		/// <remarks>The SQL or PowerScript syntax may only contain columns for one database table.<p>PowerBuilder 4.0 classic style syntax is generated because semantic functionality is not available from external applications.</p></remarks>
		/// <example>This examples show how to get a DataWindow definition from a Sql statement. 
		/// <code>
		/// SqlConnection conn = new SqlConnection("DataSource=localhost;User ID=sa;Pwd=");
		/// conn.Open();
		/// Transaction tx = new Transaction(conn);
		/// string sql = "Select * from EMPLOYEE";
		/// string dwDef = DataWindowSyntaxGenerator.DataWindowSyntaxFromSql(tx,sql);
		/// </code>
		/// </example>
		public static string DataWindowSyntaxFromSql(Transaction Transaction, string SqlSyntax)
		{
			// With no style given, the Tabular style is used.
			return DataWindowSyntaxFromSql(Transaction, SqlSyntax, DataWindowStyle.Tabular);
		}

        /// <summary>
        /// Use this method to create a properly-formatted DataWindow definition that will display the results of a SQL query.
		/// </summary>
		/// <param name="Transaction">An open Transaction object.</param>
		/// <param name="SqlSyntax">Valid SQL text to be used as the base for the DataWindow.</param>
		/// <param name="Style">The DataWindow style.</param>
		/// <returns>SQL text that formats the specified SQL syntax into a DataWindow definition.</returns>
		/// <remarks>The SQL or PowerScript syntax may only contain columns for one database table.<p>PowerBuilder 4.0 classic style syntax is generated because semantic functionality is not available from external applications.</p></remarks>
        /// <exception cref="System.NotSupportedException">An unsupported style was requested.</exception>
		public static string DataWindowSyntaxFromSql(Transaction Transaction, string SqlSyntax, DataWindowStyle Style)
		{
			string syntax;

			// StyleStringFromStyleEnum returns an empty string for any value it does not map,
			// including values cast to the enum from out-of-range integers.
			string StyleString = StyleStringFromStyleEnum(Style);

			// The empty string is the only signal of an unsupported style, so this check must stay
			// in step with the default branch of the mapping.
			if (StyleString == String.Empty)
			{
                throw new NotSupportedException("An unsupported style was requested: " + Style.ToString());
            }

			// Calls the string-style overload, which does the null and connection checks.
			syntax = DataWindowSyntaxFromSql(Transaction, SqlSyntax, StyleString);

			return syntax;
		}

		/// <summary>
        /// Use this method to create a properly-formatted DataWindow definition that will display the results of a SQL query.
		/// </summary>
		/// <param name="Transaction">An open Transaction object.</param>
		/// <param name="SqlSyntax">Valid SQL text to be used as the base for the DataWindow.</param>
		/// <param name="StyleString">The DataWindow style string used in the DataWindow syntax.</param>
		/// <returns>SQL text that formats the specified SQL syntax into a DataWindow definition.</returns>
		/// <remarks>The SQL or PowerScript syntax may only contain columns for one database table.<p>PowerBuilder 4.0 classic style syntax is generated because semantic functionality is not available from external applications.</p></remarks> 
		/// <exception cref="System.ArgumentNullException">One of the arguments is null.</exception>
        /// <exception cref="System.InvalidOperationException">The Transaction object is invalid.</exception>
		public static string DataWindowSyntaxFromSql(Transaction Transaction, string SqlSyntax, string StyleString)
		{
			// The null checks come before IsConnected so a null Transaction raises
			// ArgumentNullException instead of NullReferenceException.
			if (Transaction == null)
			{
				throw new ArgumentNullException("Transaction");
			}
			if (SqlSyntax == null)
			{
				throw new ArgumentNullException("SqlSyntax");
			}
			// The native call needs a live session, so a Transaction that is not connected is
			// rejected before its command block is passed on.
			if (!Transaction.IsConnected)
			{
				throw new InvalidOperationException("Transaction is not connected.");
			}
			
			string syntax;
			
			// StyleString itself is not checked here; a null or unknown style string is passed
			// straight to the native call.
			syntax = DataWindowSyntaxFromSql(Transaction.DBCommandBlk, SqlSyntax, StyleString);

			return syntax;
		}
        #endregion 

        #region DataWindowSyntaxFromSql from AdoTransaction

		/// <summary>
        /// Use this method to create a properly-formatted DataWindow definition that will display the results of a SQL query.
        /// This overload uses the default DataWindow style, Tabular.
		/// </summary>
		/// <param name="AdoTransaction">An open AdoTransaction object.</param>
		/// <param name="SqlSyntax">Valid SQL text to be used as the base for the DataWindow.</param>
		/// <returns>SQL text that formats the specified SQL syntax into a DataWindow definition.</returns>
		/// <remarks>The SQL or PowerScript syntax may only contain columns for one database table.<p>PowerBuilder 4.0 classic style syntax is generated because semantic functionality is not available from external applications.</p></remarks> 
		public static string DataWindowSyntaxFromSql(AdoTransaction AdoTransaction, string SqlSyntax)
		{
			// With no style given, the Tabular style is used.
			return DataWindowSyntaxFromSql(AdoTransaction, SqlSyntax, DataWindowStyle.Tabular);
		}

		/// <summary>
        /// Use this method to create a properly-formatted DataWindow definition that will display the results of a SQL query.
		/// </summary>
		/// <param name="AdoTransaction">An open AdoTransaction object.</param>
		/// <param name="SqlSyntax">Valid SQL text to be used as the base for the DataWindow.</param>
		/// <param name="Style">The DataWindow style.</param>
		/// <returns>SQL text that formats the specified SQL syntax into a DataWindow definition.</returns>
		/// <remarks>The SQL or PowerScript syntax may only contain columns for one database table.<p>PowerBuilder 4.0 classic style syntax is generated because semantic functionality is not available from external applications.</p></remarks> 
        /// <exception cref="System.NotSupportedException">An unsupported style was requested.</exception>
		public static string DataWindowSyntaxFromSql(AdoTransaction AdoTransaction, string SqlSyntax, DataWindowStyle Style)
		{
			string syntax;

			string StyleString = StyleStringFromStyleEnum(Style);

			// Unsupported styles are rejected before the AdoTransaction is checked for null or
			// binding.
			if (StyleString == String.Empty)
			{
                throw new NotSupportedException("An unsupported style was requested: " + Style.ToString());
            }

			syntax = DataWindowSyntaxFromSql(AdoTransaction, SqlSyntax, StyleString);

			return syntax;
		}

		/// <summary>
        /// Use this method to create a properly-formatted DataWindow definition that will display the results of a SQL query.
		/// </summary>
		/// <param name="AdoTransaction">An open AdoTransaction object.</param>
		/// <param name="SqlSyntax">Valid SQL text to be used as the base for the DataWindow.</param>
		/// <param name="StyleString">The DataWindow style string used in the DataWindow syntax.</param>
		/// <returns>SQL text that formats the specified SQL syntax into a DataWindow definition.</returns>
		/// <remarks>The SQL or PowerScript syntax may only contain columns for one database table.PowerBuilder 4.0 classic style syntax is generated because semantic functionality is not available from external applications.</remarks> 
        /// <exception cref="System.ArgumentNullException">One of the parameters is null.</exception>
        /// <exception cref="System.InvalidOperationException">The AdoTransaction object has not been bound to a connection.</exception>
		public static string DataWindowSyntaxFromSql(AdoTransaction AdoTransaction, string SqlSyntax, string StyleString)
		{
			// Null checks come first so a null AdoTransaction raises ArgumentNullException rather
			// than failing on IsBound.
			if (AdoTransaction == null)
			{
				throw new ArgumentNullException("AdoTransaction");
			}
			if (SqlSyntax == null)
			{
				throw new ArgumentNullException("SqlSyntax");
			}
			// Only a bound AdoTransaction has a command block to pass to the native call.
			if (!AdoTransaction.IsBound)
			{
				throw new InvalidOperationException("AdoTransaction object has not been bound to connection.");
			}
			
			string syntax;
			
			syntax = DataWindowSyntaxFromSql(AdoTransaction.DBCommandBlk, SqlSyntax, StyleString);

			return syntax;
		}
        #endregion
        #region Internal methods

        internal static string DataWindowSyntaxFromSql(IntPtr DbCommandBlk, string SqlSyntax, string StyleString)
        {
            string Syntax;

            // This parameter will return any native exception message if the call is made with an unexpected session.
            string Message = null;
            // Message is both input and output: it starts null and is set only when the native
            // side reports a failure.
            Syntax = DataWindowInterop.TransactionFunctions.DataWindowSyntaxFromSql(DbCommandBlk, SqlSyntax, StyleString, ref Message);

            // Only throw an exception if a message is returned via the parameter. Otherwise, callers of this method would need to 
            // be aware that they need to check for this condition.
            if (Message != null && Message != string.Empty)
            {
                throw new MethodFailureException("DataWindowSyntaxFromSql", Message);
            }

            return Syntax;
        }

        /// <summary>
        /// Maps each supported style to the style clause of the definition, for example Grid
        /// becomes "style(type=grid)".
        /// </summary>
        internal static string StyleStringFromStyleEnum(DataWindowStyle Style)
		{
			string StyleString = null;

			switch (Style)
			{
                case DataWindowStyle.Tabular:
                    StyleString = "style(type=tabular)";
					break;
                case DataWindowStyle.Grid:
                    StyleString = "style(type=grid)";
					break;
                case DataWindowStyle.FreeForm:
                    StyleString = "style(type=form)";
					break;
                case DataWindowStyle.Graph:
                    StyleString = "style(type=graph)";
					break;
                case DataWindowStyle.Group:
                    StyleString = "style(type=group)";
					break;
                case DataWindowStyle.Label:
                    StyleString = "style(type=label)";
					break;
                default:
                    // An empty string, not null, marks an unsupported style; the public overloads
                    // test for exactly this value.
                    StyleString = String.Empty;
					break;
			}
			
			return StyleString;
		}
        #endregion 
    }

    /// <summary>
    /// A sealed exception that is raised when a DataWindow object is not loaded.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class DataWindowLoadFailedException : ApplicationException
    {
        /// <summary>
        /// The resource text is looked up once when the type is first used and shared by all
        /// instances.
        /// </summary>
        static private string S = ResHelper.GetString( "IDS_DataWindowLoadFailed" );

        private string m_DataWindowObject;

        /// <summary>
        /// The message is the resource text followed directly by the object name.
        /// </summary>
        internal DataWindowLoadFailedException(string theDataObject) : base( S + theDataObject )
        {
            m_DataWindowObject = theDataObject;
        }
        ///<summary>The name of the DataWindow object that failed to be loaded.</summary>
        public string DataWindowObject
        {
            get { return m_DataWindowObject; }
        }
        ///<summary>Returns a string representation of this exception.</summary>
        public override string ToString()
        {
            // The object name is appended in braces after the standard exception text, for example
            // "...{DataWindowObject=d_emp}".
            StringBuilder  sb = new StringBuilder( base.ToString() );
            sb.Append("{");
            sb.Append( "DataWindowObject=" + m_DataWindowObject );
            sb.Append("}");
            return sb.ToString();
        }
    }
    /// <summary>
    /// A sealed exception that is raised when the server could not load the DataWindow queried.  
    /// This class cannot be inherited.
    /// </summary>
    public sealed class DataWindowServerLoadFailedException : SystemException
    {
        internal DataWindowServerLoadFailedException( string message) : base( message )
        {
        }
    }
    /// <summary>
    /// A sealed exception that is raised when the current DataWindow has not been created. 
    /// This class cannot be inherited.
    /// </summary>
    public sealed class DataWindowNotCreatedException : System.InvalidOperationException
    {
        static private string S = ResHelper.GetString( "IDS_DataWindowNotCreated" );

        /// <summary>
        /// Constructs a DataWindowNotCreatedException given the method that threw the exception.
        /// </summary>
        /// <param name="method">The method that threw the exception</param>
        public DataWindowNotCreatedException( string method) : base( method +" "+ S )
        {
        }
    }
    /// <summary>
    /// A sealed exception raised when a column number is not within a certain value.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class InvalidColumnException : System.ArgumentOutOfRangeException
    {
        static private string S1 = ResHelper.GetString( "IDS_InvalidColumnNumber" );
        static private string S2 = ResHelper.GetString( "IDS_InvalidColumnName" );

        private Int16 m_ColumnNumber;
        private string	m_ColumnName;

        /// <summary>
        /// The column-number form leaves ColumnName empty.
        /// </summary>
        internal InvalidColumnException( string Method, Int16 theColumnNumber) : base("ColumnNumber", theColumnNumber, Method + S1 + theColumnNumber.ToString() + ".")
        {
            m_ColumnNumber = theColumnNumber;
            m_ColumnName = String.Empty;
        }

        /// <summary>
        /// The column-name form leaves ColumnNumber at 0, so a zero ColumnNumber together with a
        /// non-empty name marks this form.
        /// </summary>
        internal InvalidColumnException( string Method, string theColumnName) : base("ColumnName", theColumnName, Method + S2 + theColumnName + ".")
        {
            m_ColumnName = theColumnName;
            m_ColumnNumber = 0;
        }
        /// <summary>
        /// The column number.
        /// </summary>
        public int ColumnNumber
        {
            // The stored Int16 widens to int in the getter, so any value passed in fits.
            get { return m_ColumnNumber; }
        }
        /// <summary>
        /// The column name.
        /// </summary>
        public string ColumnName
        {
            get { return m_ColumnName; }
        }
    }
    /// <summary>
    /// A sealed exception that is raised when the row number is invalid.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class InvalidRowNumberException : System.ArgumentOutOfRangeException
    {
        static private string S1 = ResHelper.GetString( "IDS_InvalidRowNumber" );

        private int m_RowNumber;

        /// <summary>
        /// Constructs an InvalidRowNumberException given the method, and the row number.
        /// </summary>
        /// <param name="Method">The method that threw the exception.</param>
        /// <param name="theRowNumber">The row number that is invalid.</param>
        public InvalidRowNumberException( string Method, int theRowNumber) : base("RowNumber", theRowNumber, Method + S1 + theRowNumber.ToString() )
        {
            m_RowNumber = theRowNumber;
        }
        /// <summary>
        /// The row number.
        /// </summary>
        public int RowNumber
        {
            get { return m_RowNumber; }
        }
    }
    /// <summary>
    /// A sealed exception that is raised when a method has failed with a non-zero return code or exception message.   
    /// This class cannot be inherited.
    /// </summary>
    public sealed class MethodFailureException : System.ApplicationException
    {
        static private string S1 = ResHelper.GetString( "IDS_MethodFailure" );
        static private string S2 = ResHelper.GetString( "IDS_MethodFailureWithRC" );
        static private string S3 = ResHelper.GetString( "IDS_MethodFailureWithMessage" );

        private string m_ErrorMessage;
        private Int32 m_ReturnCode;

        /// <summary>
        ///  Constructs a MethodFailureException given the method that was the source of the exception.
        /// </summary>
        /// <param name="Method">The method that threw the exception.</param>
        public MethodFailureException(string Method) : base( Method + S1 )
        {
            m_ErrorMessage = String.Empty;
            m_ReturnCode = 0;
        }

        /// <summary>
        ///  Constructs a MethodFailureException given the method that was the source of the exception and the return code from that method.
        /// </summary>
        /// <param name="Method">The method that threw the exception.</param>
        /// <param name="RC">The return code from that method.</param>
        public MethodFailureException(string Method, Int32 RC) : base( Method + S2 + RC.ToString() )
        {
            m_ErrorMessage = String.Empty;
            m_ReturnCode = RC;
        }

        /// <summary>
        ///  Constructs a MethodFailureException given the method that was the source of the exception and the error message.
        /// </summary>
        /// <param name="Method">The method that threw the exception</param>
        /// <param name="theErrorMessage">The error message.</param>
        public MethodFailureException(string Method, string theErrorMessage) : base( Method + S3 + theErrorMessage)
        {
            m_ErrorMessage = theErrorMessage;
            m_ReturnCode = 0;
        }
        /// <summary>
        /// The DataWindow return code.
        /// </summary>
        /// <remarks>The default value is 0.</remarks>
        public int ReturnCode
        {
            get { return m_ReturnCode; }
        }
    }
    /// <summary>
    /// A sealed exception that is raised when the specified child was not found.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class ChildNotFoundException : ArgumentException
    {
        private string m_ChildName;

        /// <summary>
        /// Unlike the other exceptions, this message is fixed English text and is not read from
        /// resources.
        /// </summary>
        internal ChildNotFoundException(string theChildName) : base( "DataWindowChild " + theChildName + " was not found.")
        {
            m_ChildName = theChildName;
        }
        /// <summary>
        /// The DataWindowChild string that was not found.
        /// </summary>
        public string ChildName
        {
            get { return m_ChildName; }
        }
    }

    /// <summary>
    /// A sealed exception that is raised when the expression is empty, invalid, or incompatible with the operation attempted.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class InvalidExpressionException : ArgumentException
    {
        static private string S1 = ResHelper.GetString( "IDS_InvalidExpression" );
        static private string S2 = ResHelper.GetString( "IDS_InvalidExpressionWithExpression" );

        private string m_Expression;

        /// <summary>
        /// This form leaves Expression null, not empty.
        /// </summary>
        internal InvalidExpressionException( string Method) : base( Method + S1)
        {
        }

        internal InvalidExpressionException( string Method, string theExpression) : base( Method + S2 + theExpression)
        {
            m_Expression = theExpression;
        }
        /// <summary>
        ///  The invalid expression.
        /// </summary>
        public string Expression
        {
            get { return m_Expression; }
        }
    }
    /// <summary>
    /// A sealed exception that is raised when the Database returns an error. 
    /// This class cannot be inherited.
    /// </summary>
    public sealed class DbErrorException : ApplicationException
    {
        static private string S = ResHelper.GetString( "IDS_DbError" );

        private int m_SqlDbCode;
        private string m_SqlErrorText;
        private string m_SqlSyntax;
        private DataBuffer m_DataBuffer;
        private int m_RowNumber;

        /// <summary>
        /// Without details, the code and row are 0, the texts are empty and the buffer defaults to
        /// Primary.
        /// </summary>
        internal DbErrorException(string Method) : base( Method + S)
        {
            m_SqlDbCode = 0;
            m_SqlErrorText = string.Empty;
            m_SqlSyntax = string.Empty;
            m_DataBuffer = DataBuffer.Primary;
            m_RowNumber = 0;
        }
        /// <summary>
        /// The message does not include the database code or text; they are available only through
        /// the properties.
        /// </summary>
        internal DbErrorException(string Method, int SqlDbCode, string SqlErrorText, string SqlSyntax, DataBuffer Buffer, int RowNumber) : base( Method + S)
        {
            m_SqlDbCode = SqlDbCode;
            m_SqlErrorText = SqlErrorText;
            m_SqlSyntax = SqlSyntax;
            m_DataBuffer = Buffer;
            m_RowNumber = RowNumber;
        }
        /// <summary>
        /// The database internal error number.
        /// </summary>
         public int SqlDbCode
        {
            get { return m_SqlDbCode; }
        }
        /// <summary>
        /// The database error text.
        /// </summary>
        public string SqlErrorText
        {
            get { return m_SqlErrorText; }
        }
        /// <summary>
        /// The SQL syntax that caused the error.
        /// </summary>
        public string SqlSyntax
        {
            get { return m_SqlSyntax; }
        }
        /// <summary>
        /// The DataWindow buffer associated with the error.
        /// </summary>
        public DataBuffer Buffer
        {
            get { return m_DataBuffer; }
        }
        /// <summary>
        /// The DataWindow row number associated with the error.
        /// </summary>
        public int RowNumber
        {
            get { return m_RowNumber; }
        }
    }
	/// <summary>
	/// A sealed exception that is raised in response to transaction errors or problems communicating with the server.
    /// This class cannot be inherited.
	/// </summary>
	public sealed class TransactionException : ApplicationException
	{
		int m_nDbVendorErrorCode = 0;
		string m_strSqlErrText = "";

        /// <summary>
        /// The vendor code and error text are kept apart from the message and are read through
        /// SqlDbCode and SqlErrorText.
        /// </summary>
        internal TransactionException(string Message, int VendorErrorCode, string ErrorText ) : base( Message )
		{
			m_nDbVendorErrorCode = VendorErrorCode;
			m_strSqlErrText = ErrorText;
		}
		/// <summary>
        /// The database internal error number.
		/// </summary>
		public int SqlDbCode
		{
			get 
			{ 
				return m_nDbVendorErrorCode; 
			}
		}
		/// <summary>
		/// The database internal error text.  
		/// </summary>
		public string SqlErrorText
		{
			get 
			{ 
				return m_strSqlErrText; 
			}
		}
	}
}
