using System;
using System.Data;

namespace Sybase.DataWindow {
    /// <summary>
    /// Represents a nested report or a DataWindow that encloses a DropDownListBox, ComboBox, or Sigle-line Edit with DDDW.
    /// </summary>
    public class DataWindowChild : IDataWindowBase {
        private IntPtr                                      m_pDW;
        private DataWindowStyle                             m_Style;
        private DataWindowChildType                         m_TypeOfChild;
        private System.Collections.Hashtable                m_ChildDataWindows;
        private DataWindowDbObjects                         m_DbObjects;
        private DataWindowInterop.Services                  SVC;
        private DataWindowInterop.SemanticFunctions         SF;
        private Shared                                      SHR;

        public Data                                         PrimaryData;
        public Data                                         FilteredData;
        public Data                                         DeletedData;

        /// <summary>
        /// Constructor
        /// </summary>
        internal DataWindowChild() {
            // This constructor sets no handle or services, and the child type stays at its default
            // value.
            m_Style               = DataWindowStyle.None;
            m_ChildDataWindows    = new System.Collections.Hashtable();
            m_DbObjects           = new DataWindowDbObjects(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal DataWindowChild(IntPtr given_pDW, DataWindowInterop.Services SVC, DataWindowInterop.SemanticFunctions SF) {
            // SHR and the three buffer wrappers share this instance and SF. SHR must exist before
            // the Data objects are built, because each Data object receives it.
            this.SVC              = SVC;
            this.SF               = SF;
            SHR                   = new Shared(SVC, this, SF);
            m_pDW                 = given_pDW;
            m_ChildDataWindows    = new System.Collections.Hashtable();
            m_DbObjects           = new DataWindowDbObjects(this);
            // Style and child type are read once at construction and read again only when pDW
            // changes to a different handle.
            m_Style               = (DataWindowStyle)SVC.GetDataWindowStyle(m_pDW);
            m_TypeOfChild         = (DataWindowChildType)SVC.GetChildType(m_pDW);
            PrimaryData           = new Data(DataBuffer.Primary, this, SF, SHR);
            FilteredData          = new Data(DataBuffer.Filter, this, SF, SHR);
            DeletedData           = new Data(DataBuffer.Delete, this, SF, SHR);
        }

        /// <summary>
        /// This is called when the bound transaction goes away. The stored connection or
        /// transaction is cleared first, so later database methods fail validation instead of using
        /// a dead connection. The native transaction object is reset only while a DataWindow
        /// exists.
        /// </summary>
        internal void OnTransactionDisconnect() {
            m_DbObjects.UpdateDbConnectionOrTransaction(null);
            if (m_pDW != IntPtr.Zero) {
                SF.ResetTransObject(m_pDW);
            }
        }

        internal IntPtr pDW {
            get {
                return m_pDW;
            }
            // Nested child wrappers are cached in m_ChildDataWindows against the old handle, so
            // when the handle changes each cached child is detached (set to IntPtr.Zero) and the
            // cache is cleared. A later GetChild then builds fresh wrappers for the new handle.
            set {
                // Assigning the same handle again is a no-op, which keeps the cached child
                // wrappers valid.
                if (m_pDW != value) {
                    m_pDW = value;
                    System.Collections.IDictionaryEnumerator e = m_ChildDataWindows.GetEnumerator();
                    while (e.MoveNext()) {
                        DataWindowChild v = (DataWindowChild)e.Value;
                        if (v != null) {
                            // Setting a child to IntPtr.Zero runs this same setter on the child,
                            // so its own cached children are detached recursively before its style
                            // and type are re-read.
                            v.pDW = IntPtr.Zero;
                        }
                    }
                    m_ChildDataWindows.Clear();                  
                    // Style and child type belong to the object behind the handle, so they are
                    // read again after every change of handle. When the value is unchanged, none
                    // of this runs and the cache survives.
                    m_Style       = (DataWindowStyle)SVC.GetDataWindowStyle(m_pDW);
                    m_TypeOfChild = (DataWindowChildType)SVC.GetChildType(m_pDW);
                }
            }
        }

        /// <summary>
        /// Gets the number of rows that have been deleted from the DataWindow.
        /// </summary>
        public int DeletedCount {
            get {
                // Before a DataWindow is created the counts report 0 instead of throwing. Syntax,
                // PrintProperties and the other object properties throw instead.
                if (m_pDW == IntPtr.Zero) {
                    return 0;
                }
                return SF.DeletedCount(m_pDW);
            }
        }

        /// <summary>
        /// Gets the number of rows in the filtered buffer.
        /// </summary>
        public int FilteredCount {
            get {
                if (m_pDW == IntPtr.Zero) {
                    return 0;
                }
                return SF.FilteredCount(m_pDW);
            }
        }

        /// <summary>
        /// Gets the number of rows that have been modified in the database.
        /// </summary>
        public int ModifiedCount {
            get {
                if (m_pDW == IntPtr.Zero) {
                    return 0;
                }
                return SF.ModifiedCount(m_pDW);               
            }
        }

        /// <summary>
        /// Gets the number of rows in the DataWindow.
        /// </summary>
        public int RowCount {
            get {
                if (m_pDW == IntPtr.Zero) {
                    return 0;
                }
                return SF.RowCount(m_pDW);
            }
        }

        /// <summary>
        /// Gets the number of columns in the DataWindow.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public short ColumnCount {
            get {
                // There is no handle check here. The Describe result is parsed with Int16.Parse,
                // so a non-numeric answer makes this throw a FormatException.
                string szTemp = SF.Describe(m_pDW,"DATAWINDOW.COLUMN.COUNT");
                return Int16.Parse(szTemp);
            }
        }

        /// <summary>
        /// Gets the row number of the current row in the DataWindow control.
        /// </summary>
        public int CurrentRow {
            get {
                if (m_pDW == IntPtr.Zero) {
                    return 0;
                }
                return SF.GetRow(m_pDW);
             }
        }

        /// <summary>
        /// Gets the DataWindowStyle. Either Composite, Crosstab, Grid, Graph, Group, Label, Tabular, Treeview or None.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DataWindowStyle Style {
            get {
                return m_Style;
            }
        }

        /// <summary>
        /// Gets the DataWindowChildType. Either Design, NestedChild, or DDDW,
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        DataWindowChildType TypeOfChild {
            get {
                return m_TypeOfChild;
            }
            set {
                m_TypeOfChild = value;
            }
        }

        /// <summary>
        /// Gets the DataSourceType of the DataWindow. If the DataWindow is in Design mode it returns DataSourceType.None.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DataSourceType DataSourceType {
            get {
                // For a DataWindow in Design mode this returns DataSourceType.None.
                return SHR.GetDataSourceType(m_pDW);
            }
        }

        /// <summary>
        /// Gets a string that contains the syntax that defines the current DataWindow.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Syntax {
            get {
                if (m_pDW == IntPtr.Zero) {
                    throw new DataWindowNotCreatedException("Syntax property is not accessible");
                }
                return SF.Describe(m_pDW,"DATAWINDOW.SYNTAX");
            }
        }

        /// <summary>
        /// Gets the PrintProperties for accessing the printing characteristics of the control.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public PrintProperties PrintProperties {
            get {
                if (m_pDW == IntPtr.Zero) {
                    throw new DataWindowNotCreatedException("PrintProperties are not accessible.");
                }
                // A new PrintProperties wrapper over the same handle is created on every read.
                // Settings live in the DataWindow, not in the wrapper.
                return new PrintProperties(m_pDW, SF);
            }
        }

        /// <summary>
        /// Gets a bool that indicates if the DataWindowChild contains a nested report.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ContainsNestedReport {
            get {
                if (m_pDW == IntPtr.Zero) {
                    throw new DataWindowNotCreatedException("ContainsNestedReport property is not accessible");
                }
                string DescribeValue = SF.Describe(m_pDW,"DATAWINDOW.NESTED");
                // The comparison ignores case, so "yes", "Yes" and "YES" all count as true. Any
                // other answer, including an empty string, gives false.
                if (DescribeValue.ToUpper() == "YES") {
                    return true;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Gets the TreeViewProperties object for accessing a DataWindow control's tree view properties.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TreeViewProperties TreeViewProperties {
            get {
                if (m_pDW == IntPtr.Zero) {
                    throw new DataWindowNotCreatedException("TreeViewProperties are not accessible.");
                }
                // A new wrapper over the current handle is created on every read.
                return new TreeViewProperties(m_pDW, this, SF);
            }
        }

        /// <summary>
        /// Specifies an ADO DataTable or DataView object as the source of data for the DataWindow control; this is an alternative to the Retrieve method. 
        /// The last transaction bound to the DataWindow control must be an ADOTransaction.
        /// </summary>
        /// <param name="dataTable"></param>
        public void BindAdoDataTable(DataTable dataTable) {
            SHR.BindAdoDataTable(m_pDW, dataTable);            
        }

        /// <summary>
        /// Specifies an ADO DataTable or DataView object as the source of data for the DataWindow control; this is an alternative to the Retrieve method. 
        /// The last transaction bound to the DataWindow control must be an ADOTransaction.
        /// </summary>
        /// <param name="dataView"></param>
        public void BindDataView(DataView dataView) {
            SHR.BindDataView(m_pDW, dataView);            
        }

        /// <summary>
        /// Collapses the specified row.
        /// </summary>
        public void Collapse(int rowNumber, int groupLevel) {
            SHR.Collapse(m_pDW, rowNumber, groupLevel);
        }

        /// <summary>
        /// Collapses all groups.
        /// </summary>
        public void CollapseAll() {
            SHR.CollapseAll(m_pDW);
        }

        /// <summary>
        /// Collapses all child items of the specified row.
        /// </summary>
        public void CollapseAllChildren(int rowNumber, int groupLevel) {
            SHR.CollapseAllChildren(m_pDW, rowNumber, groupLevel);
        }

        /// <summary>
        /// Collapses only the specified group and all subordinate groups.
        /// </summary>
        public void CollapseLevel(int level) {
            SHR.CollapseLevel(m_pDW, level);
        }

        /// <summary>
        /// Cancels any retrieval that is occurring asynchronously. 
        /// DbCancel can only be called from withing an Event which is what happens whenever a DataWindow control encounters a DataWindow event.
        /// </summary>
        public void DbCancel() {
            // A drop-down child cannot cancel retrieval, so this throws before the connection
            // check. A nested child passes through to validation.
            if (TypeOfChild == DataWindowChildType.DDDW) {
                throw new NotSupportedException("DbCancel is not supported for a DropDownDataWindow");
            }
            m_DbObjects.ValidateDbConnectionOrTransaction("DbCancel");
            SHR.DbCancel(m_pDW);
        }

        /// <summary>
        /// Deletes a row
        /// </summary>
        /// <param name="RowNumber"></param>
        public void DeleteRow(int RowNumber) {
            SHR.DeleteRow(m_pDW, RowNumber);
        }

        /// <summary>
        /// Returns the value of the specified row, column or heading.
        /// </summary>
        /// <param name="Syntax"></param>
        /// <returns></returns>
        public string Describe(string Syntax) {
            return SHR.Describe(m_pDW, Syntax);
        }
        
        /// <summary>
        /// Expands the specified group.
        /// </summary>
        public void Expand(int rowNumber, int groupLevel) {
            SHR.Expand(m_pDW, rowNumber, groupLevel);
        }

        /// <summary>
        /// Expands all groups.
        /// </summary>
        public void ExpandAll() {
            SHR.ExpandAll(m_pDW);
        }

        /// <summary>
        /// Expands all child items of the specified row.
        /// </summary>
        public void ExpandAllChildren(int rowNumber, int groupLevel) {
             SHR.ExpandAllChildren(m_pDW, rowNumber, groupLevel);
        }

        /// <summary>
        /// Expands only the specified level and all subordinate groups.
        /// </summary>
        public void ExpandLevel(int level) {
            SHR.ExpandLevel(m_pDW, level);
        }

        /// <summary>
        /// Applies the current filter criteria to the data in the DataWindow.
        /// </summary>
        public void Filter() {
            SHR.Filter(m_pDW);
        }

        /// <summary>
        /// Lists information about the rows in the primary DataWindow buffer in the DataWindow. 
        /// If no match is found, FindRow returns 0.
        /// </summary>
        /// <param name="Expression"></param>
        /// <param name="BeginRow"></param>
        /// <param name="EndRow"></param>
        /// <returns></returns>
        public int FindRow(string Expression, int BeginRow, int EndRow) {
            return SHR.FindRow(m_pDW, Expression, BeginRow, EndRow);
        }

        /// <summary>
        /// Finds the next row of data in a DataWindow that appears in a different control group.
        /// </summary>
        public int FindGroupChange(int RowNumber, short GroupLevel) {
            return SHR.FindGroupChange(m_pDW, RowNumber, GroupLevel);
        }

        /// <summary>
        /// Gets a DataWindowChild created by the "GetChild" method.
        /// </summary>
        /// <param name="ChildName"></param>
        /// <returns>DataWindowChild object</returns>
        public DataWindowChild GetChild(string ChildName) {
            // The cache is passed along so that repeated requests for a child can reuse the stored
            // wrapper. The pDW setter relies on the same cache to detach children.
            return SHR.GetChild(m_pDW, ChildName, m_ChildDataWindows);
        }

        /// <summary>
        /// Returns the GraphicObjectColumn object based on the DataWindow object's column number.
        /// </summary>
        /// <param name="ColumnNumber"></param>
        /// <returns>GraphicObjectColumn object</returns>
        public GraphicObjectColumn GetColumnObjectByNumber(short ColumnNumber) {
            return SHR.GetColumnObjectByNumber(m_pDW,ColumnNumber);
        }

        /// <summary>
        /// Returns the validation rule for the specified column.
        /// </summary>
        /// <param name="ColumnName"></param>
        /// <returns>Validation rule string.</returns>
        public string GetColumnValidation(string ColumnName) {
            return SHR.GetColumnValidation(m_pDW, ColumnName);
        }

        /// <summary>
        /// Returns the validation rule for the specified column
        /// </summary>
        /// <param name="ColumnNumber"></param>
        /// <returns>Validation rule string</returns>
        public string GetColumnValidation(short ColumnNumber) {
            return SHR.GetColumnValidation(m_pDW, ColumnNumber);
        }
        /// <summary>
        /// Returns a date value for a date-type column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>Date value.</returns>
        public DateTime GetItemDate(int RowNumber, short ColumnNumber) {
            return SHR.GetItemDate(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a date value from a specified buffer and column, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>Date value</returns>
        public DateTime GetItemDate(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDate(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Date value in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>Date value</returns>
        public DateTime GetItemDate(int RowNumber, string ColumnName) {
            return SHR.GetItemDate(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a Date value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>Date</returns>
        public DateTime GetItemDate(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDate(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);  
        }

        /// <summary>
        /// Returns a DateTime value from a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>DateTime</returns>
        public DateTime GetItemDateTime(int RowNumber, short ColumnNumber) {
            return SHR.GetItemDateTime(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a DateTime value from a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>DateTime</returns>
        public DateTime GetItemDateTime(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDateTime(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a DateTime value in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>DateTime</returns>
        public DateTime GetItemDateTime(int RowNumber, string ColumnName) {
            return SHR.GetItemDateTime(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a DateTime value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>DateTime</returns>
        public DateTime GetItemDateTime(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDateTime(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns an SqlDateTime value from a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlDateTime</returns>
        public System.Data.SqlTypes.SqlDateTime GetItemSqlDateTime(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemSqlDateTime(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns an SqlDateTime value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlDateTime</returns>
        public System.Data.SqlTypes.SqlDateTime GetItemSqlDateTime(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemSqlDateTime(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Decimal value from a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>decimal value</returns>
        public decimal GetItemDecimal(int RowNumber, short ColumnNumber) {
            // The Sql form is cast to decimal. If the value is null, the cast from SqlDecimal
            // throws SqlNullValueException, so check IsItemNull first when nulls are possible.
            return (decimal)GetItemSqlDecimal(RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a Decimal value from a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>decimal value</returns>
        public decimal GetItemDecimal(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return (decimal)this.GetItemSqlDecimal(RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Decimal value in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>decimal value</returns>
        public decimal GetItemDecimal(int RowNumber, string ColumnName) {
            return (decimal)this.GetItemSqlDecimal(RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a Decimal value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>decimal value</returns>
        public decimal GetItemDecimal(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return (decimal)this.GetItemSqlDecimal(RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Decimal value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlDecimal</returns>
        public System.Data.SqlTypes.SqlDecimal GetItemSqlDecimal(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDecimal(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Decimal value in the specified buffer from a column number in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlDecimal</returns>
        public System.Data.SqlTypes.SqlDecimal GetItemSqlDecimal(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDecimal(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Double value from a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>Double value</returns>
        public double GetItemDouble(int RowNumber, short ColumnNumber) {
            // Like the decimal getters, this casts from SqlDouble, which throws on a null value.
            return (double)this.GetItemSqlDouble(RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a Double value from a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>Double value</returns>
        public double GetItemDouble(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return (double)this.GetItemSqlDouble(RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Double value in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>Double value</returns>
        public double GetItemDouble(int RowNumber, string ColumnName) {
            return (double)this.GetItemSqlDouble(RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a Double value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>double value</returns>
        public double GetItemDouble(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return (double)this.GetItemSqlDouble(RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Double value in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlDouble</returns>
        public System.Data.SqlTypes.SqlDouble GetItemSqlDouble(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDouble(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a Double value in the specified buffer from a column number in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlDouble</returns>
        public System.Data.SqlTypes.SqlDouble GetItemSqlDouble(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemDouble(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns the ItemStatus value for a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <returns>ItemStatus</returns>
        public ItemStatus GetItemStatus(int RowNumber, short ColumnNumber, DataBuffer Buffer) {
            return SHR.GetItemStatus(m_pDW, RowNumber, ColumnNumber, Buffer);
        }
        
        /// <summary>
        /// Gets an ItemStatus value for a Column in a specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <returns>ItemStatus</returns>
        public ItemStatus GetItemStatus(int RowNumber, string ColumnName, DataBuffer Buffer) {
            return SHR.GetItemStatus(m_pDW, RowNumber, ColumnName, Buffer);
        }

        /// <summary>
        /// Gets the a string value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>String</returns>
        public string GetItemString(int RowNumber, short ColumnNumber) {
            // An explicit cast of a null SqlString throws rather than returning null, so null
            // items need IsItemNull or the Sql overload.
            return (string)GetItemSqlString(RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Gets the a string value for a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>String</returns>
        public string GetItemString(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return (string)this.GetItemSqlString(RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Gets the a string value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>String</returns>
        public string GetItemString(int RowNumber, string ColumnName) {
            return (string)this.GetItemSqlString(RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Gets the a string value for a column in the secified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>String</returns>
        public string GetItemString(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return (string)this.GetItemSqlString(RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Get a SqlString value for a column in a specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlString</returns>
        public System.Data.SqlTypes.SqlString GetItemSqlString(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemString(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a SqlString value in a specified buffer from a column number in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>SqlString</returns>
        public System.Data.SqlTypes.SqlString GetItemSqlString(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemString(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a DateTime string value in the primary buffer from a column in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>DateTime that represents the current time element.</returns>
        public DateTime GetItemTime(int RowNumber, short ColumnNumber) {
            return SHR.GetItemTime(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a DateTime string value in the secified buffer from a column in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>DateTime that represents the current time element.</returns>
        public DateTime GetItemTime(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemTime(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns a time value as a DateTime in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>DateTime</returns>
        public DateTime GetItemTime(int RowNumber, string ColumnName) {
            return SHR.GetItemTime(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns a time value as a DateTime in the specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>DateTime</returns>
        public DateTime GetItemTime(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.GetItemTime(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Lists the first modified row starting from RowNumber, in the specified buffer in the DataWindow.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="Buffer"></param>
        /// <returns></returns>
        public int FindNextModifiedRow(int RowNumber, DataBuffer Buffer) {
            return SHR.FindNextModifiedRow(m_pDW, RowNumber, Buffer);
        }

        /// <summary>
        /// Returns a GraphicObject object from the property or parts list of the specified DataWindow control based on its name.
        /// </summary>
        /// <param name="Name"></param>
        /// <returns>GraphicObject</returns>
        public GraphicObject GetObjectByName(string Name) {
            return SHR.GetObjectByName(m_pDW, Name);
        }

        /// <summary>
        /// Returns the settings of attributes in a DataWindow object.
        /// </summary>
        /// <param name="Syntax"></param>
        /// <returns>Setting of attributes</returns>
        public string GetProperty(string Syntax) {
            return SHR.GetProperty(m_pDW, Syntax);
        }

        /// <summary>
        /// Returns the row number from the primary buffer that matches RowID
        /// </summary>
        /// <param name="RowId"></param>
        /// <returns>Row number.</returns>
        public int GetRowFromRowId(int RowId) {
            return SHR.GetRowFromRowId(m_pDW, RowId, DataBuffer.Primary);
        }

        /// <summary>
        /// Returns the row number from buffer specified that matches RowID
        /// </summary>
        /// <param name="RowId"></param>
        /// <param name="Buffer"></param>
        /// <returns>Row number</returns>
        public int GetRowFromRowId(int RowId, DataBuffer Buffer) {
            return SHR.GetRowFromRowId(m_pDW, RowId, Buffer);
        }

        /// <summary>
        /// Gets the RowID for the given RowNumber in the primary buffer
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <returns>RowID</returns>
        public int GetRowIdFromRow(int RowNumber) {
            return SHR.GetRowIdFromRow(m_pDW,  RowNumber, DataBuffer.Primary);
        }

        /// <summary>
        /// Gets the RowID for the row in the buffer specified.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="Buffer"></param>
        /// <returns>RowID</returns>
        public int GetRowIdFromRow(int RowNumber, DataBuffer Buffer) {
            return SHR.GetRowIdFromRow(m_pDW, RowNumber, Buffer);   
        }

        /// <summary>
        /// Returns the status of the row in the buffer specified
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="Buffer"></param>
        /// <returns>RowStatus</returns>
        public RowStatus GetRowStatus(int RowNumber, DataBuffer Buffer) {
            return SHR.GetRowStatus(m_pDW, RowNumber, Buffer);
        }
               
        /// <summary>
        /// Returns the SQL SELECT statement for the DataWindow. Not valid for Nested DataWindows.
        /// </summary>
        /// <returns>SQL SELECT statement for the DataWindow.</returns>
        public string GetSqlSelect() {
            return SHR.GetSqlSelect(m_pDW);
        }

        /// <summary>
        /// Triggers the group calculations
        /// </summary>
        public void CalculateGroups() {
            SHR.CalculateGroups(m_pDW);
        }

        /// <summary>
        /// Copies information from the Windows clipboard to the DataWindows control
        /// </summary>
        /// <param name="ImportType"></param>
        /// <returns>The number of rows in the DataWindow control.</returns>
        public int ImportClipboard(FileSaveAsType ImportType) {
            // The defaults 1 and -1 mean: start at row 1, and take all remaining rows and columns
            // from the default start column. The same defaults are used by ImportFile and
            // ImportString.
            int iReturn = -1;
            iReturn = SHR.ImportClipboard(m_pDW, ImportType,1,-1,-1,-1,-1);
            return iReturn;
        }

        /// <summary>
        /// Copies information from the Windows clipboard delimited by the parameters StartRow and EndRow to the DataWindows control
        /// </summary>
        /// <param name="ImportType"></param>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="StartCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="dwStartCol"></param>
        /// <returns>The number of rows in the DataWindow control</returns>
        public int ImportClipboard(FileSaveAsType ImportType, int StartRow, int EndRow, short StartCol, short EndCol, short dwStartCol) {
            return SHR.ImportClipboard(m_pDW, ImportType, StartRow, EndRow, StartCol, EndCol, dwStartCol);
        }

        /// <summary>
        /// Retrieves data from FileName and loads it into the DataWindow
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="ImportType"></param>
        /// <returns>The number of rows in the DataWindow control</returns>
        public int ImportFile(string FileName, FileSaveAsType ImportType) {
            int iReturn = -1;
            iReturn = SHR.ImportFile(m_pDW, FileName,ImportType,1,-1,-1,-1,-1);
            return iReturn;
        }

        /// <summary>
        /// Retrieves range of data as specified by StartRow,EndRow from FileName and loads it into the DataWindow
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="ImportType"></param>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="StartCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="dwStartCol"></param>
        /// <returns>The number of rows in the DataWindow control</returns>
        public int ImportFile(string FileName, FileSaveAsType ImportType, int StartRow, int EndRow, short StartCol, short EndCol, short dwStartCol) {
            int iReturn = -1;
            iReturn = SHR.ImportFile(m_pDW, FileName, ImportType, StartRow, EndRow, StartCol, EndCol, dwStartCol);
            return iReturn;
        }

        /// <summary>
        /// Imports a string and displays it in the DataWindow control
        /// </summary>
        /// <param name="ImportString"></param>
        /// <param name="ImportType"></param>
        /// <returns>The number of rows in the DataWindow control</returns>
        public int ImportString(string ImportString, FileSaveAsType ImportType) {
            int iReturn = -1;
            iReturn = SHR.ImportString(m_pDW, ImportString, ImportType, 1, -1, -1, -1, -1);
            return iReturn;
        }

        /// <summary>
        /// Imports a string and displays it in the DataWindow control delimited by the StartRow,EndRow
        /// </summary>
        /// <param name="ImportString"></param>
        /// <param name="ImportType"></param>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="StartCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="dwStartCol"></param>
        /// <returns>The number of rows in the DataWindow control</returns>
        public int ImportString(string ImportString, FileSaveAsType ImportType, int StartRow, int EndRow, short StartCol, short EndCol, short dwStartCol) {
            int iReturn = -1;
            iReturn = SHR.ImportString(m_pDW,ImportString, ImportType, StartRow, EndRow, StartCol, EndCol, dwStartCol); 
            return iReturn;
        }

        /// <summary>
        /// Returns true if the item is null.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <returns>true if the item is null.</returns>
        public bool IsItemNull(int RowNumber, short ColumnNumber) {
            return SHR.IsItemNull(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns true a certain column in a row from a specified buffer is null.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>true if the item is null.</returns>
        public bool IsItemNull(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData) {
            return SHR.IsItemNull(m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
        }

        /// <summary>
        /// Returns true if the item is null.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <returns>true if the item is null.</returns>
        public bool IsItemNull(int RowNumber, string ColumnName) {
            return SHR.IsItemNull(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false);
        }

        /// <summary>
        /// Returns true a certain column in a row from a specified buffer is null.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalData"></param>
        /// <returns>true if the item is null.</returns>
        public bool IsItemNull(int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalData) {
            return SHR.IsItemNull(m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
        }

        /// <summary>
        /// Inserts a row in the specified position
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <returns>The row number that was inserted, or -1 for an error.</returns>
        public int InsertRow(int RowNumber) {
            return SHR.InsertRow(m_pDW, RowNumber);
        }

        /// <summary>
        /// Modifies the DataWindow object by specifying attributes for objects in the definition of the current DataWindow.
        /// </summary>
        /// <param name="Syntax"></param>
        public void Modify(string Syntax) {
            SHR.Modify(m_pDW, Syntax);
        }

        /// <summary>
        /// Prints the contents of the DataWindow object. This method displays a dialog box, which enables the user to cancel printing.
        /// </summary>
        public void Print() {
            // Printing is refused for nested children. DDDW and design children are passed
            // through.
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("Print cannot be used with a nested DataWindow.");
            }
            SHR.Print(m_pDW, (bool)false, (bool)false);
        }

        /// <summary>
        /// Prints the contents of the DataWindow object. This method displays a dialog box, which enables the user to cancel printing.
        /// </summary>
        /// <param name="ShowCancelDialog">Displays the cancel dialog if it is true.</param>
        public void Print(bool ShowCancelDialog) {
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("Print cannot be used with a nested DataWindow.");
            }
            SHR.Print(m_pDW, ShowCancelDialog, (bool)false);
        }

        /// <summary>
        /// Prints the contents of the DataWindow object.
        /// </summary>
        public void Print(bool ShowCancelDialog, bool ShowPrintDialog) {
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("Print cannot be used with a nested DataWindow.");
            }
            SHR.Print(m_pDW, ShowCancelDialog, ShowPrintDialog);
        }
        /// <summary>
        /// Cancels a print operation that is in process
        /// </summary>
        /// <returns>If PrintCancel succeeds bool is true, otherwise false.</returns>
        public bool PrintCancel() {
            // Same restriction as Print: a nested child cannot cancel printing because it cannot
            // start it.
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("PrintCancel cannot be used with a nested DataWindow.");
            }
            return SHR.PrintCancel(m_pDW);
        }

        /// <summary>
        /// Re-executes the Retrieve method for a single row in an external (SQL) data source.
        /// </summary>
        /// <param name="RowNumber"></param>
        public void ReselectRow(int RowNumber) {
            // ReselectRow calls SF directly, not SHR, and relies on this validation as its only
            // guard. It does not check the handle.
            m_DbObjects.ValidateDbConnectionOrTransaction("ReselectRow");
            SF.ReselectRow(m_pDW,  RowNumber);
        }

        /// <summary>
        /// Resets the DataWindow to its original state. It clears all rows, including those in the primary, filter, and delete buffers, and removes any changes applied to its definition.
        /// </summary>
        public void Reset() {
            SHR.Reset(m_pDW);
        }

        /// <summary>
        /// Resets the update status (called the RowModified flags and ItemDataChange flags) for an external data source. 
        /// You should call ResetUpdateStatus after a successful update of the database, which happens when UpdateData returns 1.
        /// </summary>
        public void ResetUpdateStatus() {
            SHR.ResetUpdateStatus(m_pDW);
        }

        /// <summary>
        /// Retrieves rows from a data source.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns>The number of rows retrieved</returns>
        public int Retrieve(DataTable dataTable) {
            // Only the handle is checked here, because binding a DataTable does not go through the
            // database connection.
            if (m_pDW == IntPtr.Zero) {
                throw new DataWindowNotCreatedException("BindAdoDataTable");
            }
            return SHR.Retrieve(m_pDW, dataTable);
        }

        /// <summary>
        /// Retrieves values from a SQL Select statement into a DataWindow control and arguments are bound to the arguments Select statement.  
        /// No retrieval arguments are allowed in the DataWindow object,
        /// </summary>
        /// <param name="ArgsList"></param>
        /// <returns>The number of rows retrieved</returns>
        public int Retrieve(params object [] ArgsList) {
            int iResult;
            bool   Async = false;
            // Retrieve with arguments always runs synchronously (Async is false) and needs a bound
            // connection or transaction. The DataTable overload below needs neither.
            m_DbObjects.ValidateDbConnectionOrTransaction("Retrieve");
            iResult = SHR.Retrieve(m_pDW, Async, ArgsList);
            return iResult;
        }

        /// <summary>
        /// Copies a specified range of rows and all their data to another DataWindow
        /// </summary>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="FromBuffer"></param>
        /// <param name="ToDW"></param>
        /// <param name="BeforeRow"></param>
        /// <param name="ToBuffer"></param>
        public void RowsCopy(int StartRow, int EndRow, DataBuffer FromBuffer, IDataWindowBase ToDW, int BeforeRow, DataBuffer ToBuffer) {
            SHR.RowsCopy(m_pDW, StartRow, EndRow, FromBuffer, ToDW, BeforeRow,ToBuffer);
        }

        /// <summary>
        /// Discards a specified range of rows in a buffer.
        /// </summary>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="Buffer"></param>
        public void RowsDiscard(int StartRow, int EndRow, DataBuffer Buffer) {
            // Discarding rows is refused for nested children. DeleteRow, RowsCopy and RowsMove
            // have no such check.
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("RowsDiscard is not supported for a nested DataWindow.");
            }
            SHR.RowsDiscard(m_pDW, StartRow, EndRow, Buffer);
        }

        /// <summary>
        /// Moves a specified range of rows and all their data to another DataWindow control.
        /// </summary>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="FromBuffer"></param>
        /// <param name="ToDW"></param>
        /// <param name="BeforeRow"></param>
        /// <param name="ToBuffer"></param>
        public void RowsMove(int StartRow, int EndRow, DataBuffer FromBuffer, IDataWindowBase ToDW, int BeforeRow, DataBuffer ToBuffer) {
            SHR.RowsMove(m_pDW, StartRow, EndRow, FromBuffer, ToDW, BeforeRow, ToBuffer);
        }

        /// <summary>
        /// Saves the contents of a DataWindow to a file in the requested format.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="SaveAsType"></param>
        public void SaveAs(string FileName, FileSaveAsType SaveAsType) {
            // The defaults are column headers included and UTF-16LE encoding.
            SaveAs(FileName, SaveAsType, true, FileSaveAsEncoding.Utf16LE);
        }

        /// <summary>
        /// Saves the contents of a DataWindow to a file in the requested format.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="SaveAsType"></param>
        /// <param name="IncludeColumnHeaders">If true, the column headers are included in the Save As file output,otherwise column headers are not included.</param>
        public void SaveAs(string FileName, FileSaveAsType SaveAsType, bool IncludeColumnHeaders) {
            SaveAs(FileName, SaveAsType, IncludeColumnHeaders, FileSaveAsEncoding.Utf16LE);
        }

        /// <summary>
        /// Saves the contents of a DataWindow to a file in the requested format.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="SaveAsType"></param>
        /// <param name="IncludeColumnHeaders">If true, the column headers are included in the Save As file output, otherwise column headers are not included.</param>
        /// <param name="Encoding">Specifies the encoding of the Save As file.</param>
        public void SaveAs(string FileName, FileSaveAsType SaveAsType, bool IncludeColumnHeaders, FileSaveAsEncoding Encoding) {
            SHR.SaveAs(m_pDW, FileName, SaveAsType, IncludeColumnHeaders, Encoding);
        }

        /// <summary>
        /// Saves the contents of the DataWindow control to a text file, using the tab character as the column delimiter and double quotes as the character delimiter.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns>1 if success, otherwise -1</returns>
        public int SaveAsFormattedText(string FileName) {
            // The defaults are tab separators, double-quote text delimiters, CR LF line ends,
            // embedded new-line characters not retained, and UTF-16LE encoding.
            return SHR.SaveAsFormattedText(m_pDW, FileName, "\t", "\"", "\r\n", false, FileSaveAsEncoding.Utf16LE);
        }

        /// <summary>
        /// Saves the contents of the DataWindow control to a text file, using the Separator character as the column delimiter and the Quote character as the character delimiter.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Separator"></param>
        /// <param name="Quote"></param>
        /// <param name="LineEnd"></param>
        /// <param name="RetainDataNewLineChar"></param>
        /// <param name="Encoding"></param>
        /// <returns>1 if success, otherwise -1.</returns>
        public int SaveAsFormattedText(string FileName, string Separator, string Quote, string LineEnd, bool RetainDataNewLineChar, FileSaveAsEncoding Encoding) {
            return SHR.SaveAsFormattedText(m_pDW, FileName, Separator, Quote, LineEnd, RetainDataNewLineChar, Encoding);
        }

        /// <summary>
        /// Sets the validation rule for the specified column.
        /// For valid validation rule expressions, see the PowerBuilder DataWindow Reference
        /// </summary>
        /// <param name="ColumnNumber"></param>
        /// <param name="ValidationRule"></param>
        public void SetColumnValidation(short ColumnNumber, string ValidationRule) {
            // Validation rules can only be changed on a non-nested child. Reading them with
            // GetColumnValidation is allowed for every type.
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("SetColumnValidation is not supported for a nested DataWindow.");
            }
            SHR.SetColumnValidation(m_pDW, ColumnNumber, ValidationRule);
        }

        /// <summary>
        /// Sets the validation rule for the specified column.
        /// For valid validation rule expressions, see the PowerBuilder DataWindow Reference
        /// </summary>
        /// <param name="ColumnName"></param>
        /// <param name="ValidationRule"></param>
        public void SetColumnValidation(string ColumnName, string ValidationRule) {
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("SetColumnValidation is not supported for a nested DataWindow.");
            }
            SHR.SetColumnValidation(m_pDW, ColumnName, ValidationRule);
        }

        /// <summary>
        /// Sets the detail height for a range of rows.
        /// </summary>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="NewHeight"></param>
        public void SetDetailHeight(int StartRow, int EndRow, int NewHeight) {
            SHR.SetDetailHeight(m_pDW, StartRow,EndRow, NewHeight);
        }

        /// <summary>
        /// Specifies filter criteria to determine which rows are displayed in the DataWindow control.
        /// </summary>
        /// <param name="FilterExpression"></param>
        public void SetFilter(string FilterExpression) {
            SHR.SetFilter(m_pDW, FilterExpression);
        }

        /// <summary>
        /// Sets a date value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DateValue"></param>
        public void SetItemDate(int RowNumber, short ColumnNumber, DateTime DateValue) {
            // SqlDateTime only covers the years 1753 to 9999. A DateTime outside that range, such
            // as DateTime.MinValue, throws before the native call. Every DateTime setter here has
            // the same limit.
            System.Data.SqlTypes.SqlDateTime sdDateValue = new System.Data.SqlTypes.SqlDateTime(DateValue);
            SHR.SetItemDate(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, sdDateValue);
        }

        /// <summary>
        /// Sets a date value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DateValue"></param>
        public void SetItemDate(int RowNumber, string ColumnName, DateTime DateValue) {
            System.Data.SqlTypes.SqlDateTime sdDateValue = new System.Data.SqlTypes.SqlDateTime(DateValue);
            SHR.SetItemDate(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, sdDateValue);
        }

        /// <summary>
        /// Sets a DateTime value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DateTimeValue"></param>
        public void SetItemDateTime(int RowNumber, short ColumnNumber, DateTime DateTimeValue) {
            System.Data.SqlTypes.SqlDateTime sdDateTimeValue = new System.Data.SqlTypes.SqlDateTime(DateTimeValue);
            SetItemSqlDateTime(RowNumber, ColumnNumber, sdDateTimeValue);
        }

        /// <summary>
        /// Sets a DateTime value for a column in the primary buffer from a column name in a row
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DateTimeValue"></param>
        public void SetItemDateTime(int RowNumber, string ColumnName, DateTime DateTimeValue) {
            System.Data.SqlTypes.SqlDateTime sdDateTimeValue = new System.Data.SqlTypes.SqlDateTime(DateTimeValue);
            SetItemSqlDateTime(RowNumber, ColumnName, sdDateTimeValue);
        }

        /// <summary>
        /// Sets an SqlDateTime value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DateTimeValue"></param>
        public void SetItemSqlDateTime(int RowNumber, short ColumnNumber, System.Data.SqlTypes.SqlDateTime DateTimeValue) {
            SHR.SetItemDateTime(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, DateTimeValue);
        }

        /// <summary>
        /// Sets an SqlDateTime value for a column in the primary buffer from a column name in a row
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DateTimeValue"></param>
        public void SetItemSqlDateTime(int RowNumber, string ColumnName, System.Data.SqlTypes.SqlDateTime DateTimeValue) {
            SHR.SetItemDateTime(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, DateTimeValue);
        }

        /// <summary>
        /// Sets a decimal value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DecimalValue"></param>
        public void SetItemDecimal(int RowNumber, short ColumnNumber, decimal DecimalValue) {
            // Every decimal value converts to SqlDecimal without loss, so this wrapper adds no
            // range limit of its own.
            System.Data.SqlTypes.SqlDecimal sDecimalValue = new System.Data.SqlTypes.SqlDecimal(DecimalValue);
            SetItemSqlDecimal(RowNumber, ColumnNumber, sDecimalValue);
        }

        /// <summary>
        /// Sets a decimal value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DecimalValue"></param>
        public void SetItemDecimal(int RowNumber, string ColumnName, decimal DecimalValue) {
            System.Data.SqlTypes.SqlDecimal sDecimalValue = new System.Data.SqlTypes.SqlDecimal(DecimalValue);
            SetItemSqlDecimal(RowNumber, ColumnName, sDecimalValue);
        }

        /// <summary>
        /// Sets an SqlDecimal value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DecimalValue"></param>
        public void SetItemSqlDecimal(int RowNumber, short ColumnNumber, System.Data.SqlTypes.SqlDecimal DecimalValue) {
            SHR.SetItemDecimal(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, DecimalValue);;
        }

        /// <summary>
        /// Sets an SqlDecimal value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DecimalValue"></param>
        public void SetItemSqlDecimal(int RowNumber, string ColumnName, System.Data.SqlTypes.SqlDecimal DecimalValue) {
            SHR.SetItemDecimal(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, DecimalValue);;
        }

        /// <summary>
        /// Sets a double value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DoubleValue"></param>
        public void SetItemDouble(int RowNumber, short ColumnNumber, double DoubleValue) {
            System.Data.SqlTypes.SqlDouble sDoubleValue = new System.Data.SqlTypes.SqlDouble(DoubleValue);
            SetItemSqlDouble(RowNumber, ColumnNumber, sDoubleValue);
        }

        /// <summary>
        /// Sets a double value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DoubleValue"></param>
        public void SetItemDouble(int RowNumber, string ColumnName, double DoubleValue) {
            System.Data.SqlTypes.SqlDouble sDoubleValue = new System.Data.SqlTypes.SqlDouble(DoubleValue);
            SetItemSqlDouble(RowNumber, ColumnName, sDoubleValue);
        }

        /// <summary>
        /// Sets an SqlDouble value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DoubleValue"></param>
        public void SetItemSqlDouble(int RowNumber, string ColumnName, System.Data.SqlTypes.SqlDouble DoubleValue) {
            SHR.SetItemDouble(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, DoubleValue);
        }

        /// <summary>
        /// Sets an SqlDouble value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="DoubleValue"></param>
        public void SetItemSqlDouble(int RowNumber, short ColumnNumber, System.Data.SqlTypes.SqlDouble DoubleValue) {
            SHR.SetItemDouble(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, DoubleValue);
        }

        /// <summary>
        /// Sets a column in the primary buffer, where the row is the index of item and the column is the specified column number, to null.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        public void SetItemNull(int RowNumber, short ColumnNumber) {
            SHR.SetItemNull(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary);
        }

        /// <summary>
        /// Sets a item in the primary buffer from a column name in a row to be null.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        public void SetItemNull(int RowNumber, string ColumnName) {
            SHR.SetItemNull(m_pDW, RowNumber, ColumnName, DataBuffer.Primary);
        }


        /// <summary>
        /// Sets the status of a column in a specified buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="Status"></param>
        public void SetItemStatus(int RowNumber, short ColumnNumber, DataBuffer Buffer, ItemStatus Status) {
            SHR.SetItemStatus(m_pDW, RowNumber, ColumnNumber, Buffer, Status);
        }

        /// <summary>
        /// Sets the status of a column in a specified buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="Status"></param>
        public void SetItemStatus(int RowNumber, string ColumnName, DataBuffer Buffer, ItemStatus Status) {
            SHR.SetItemStatus(m_pDW, RowNumber, ColumnName, Buffer, Status); 
        }

        /// <summary>
        /// Sets a string value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="StringValue"></param>
        public void SetItemString(int RowNumber, short ColumnNumber, string StringValue) {
            // A null string becomes SqlString.Null, so passing null here stores a null item.
            System.Data.SqlTypes.SqlString sStringValue = new System.Data.SqlTypes.SqlString(StringValue);
            SetItemSqlString(RowNumber, ColumnNumber, sStringValue);
        }

        /// <summary>
        /// Sets a string value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="StringValue"></param>
        public void SetItemString(int RowNumber, string ColumnName, string StringValue) {
            System.Data.SqlTypes.SqlString sStringValue = new System.Data.SqlTypes.SqlString(StringValue);
            SetItemSqlString(RowNumber, ColumnName, sStringValue);
        }

        /// <summary>
        /// Sets an SqlString value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="StringValue"></param>
        public void SetItemSqlString(int RowNumber, string ColumnName, System.Data.SqlTypes.SqlString StringValue) {
            SHR.SetItemString(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, StringValue);
        }

        /// <summary>
        /// Sets an SqlString value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="StringValue"></param>
        public void SetItemSqlString(int RowNumber, short ColumnNumber, System.Data.SqlTypes.SqlString StringValue) {
            SHR.SetItemString(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, StringValue);
        }

        /// <summary>
        /// Sets a time value for a column in the primary buffer, where the row is the index of item and the column is the specified column number.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="TimeValue"></param>
        public void SetItemTime(int RowNumber, short ColumnNumber, DateTime TimeValue) {
            // The whole DateTime is converted, so the SqlDateTime range limit still applies even
            // though only the time part is meant.
            System.Data.SqlTypes.SqlDateTime sTimeValue = new System.Data.SqlTypes.SqlDateTime(TimeValue);
            SHR.SetItemTime(m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, sTimeValue);
        }

        /// <summary>
        /// Sets a time value for a column in the primary buffer from a column name in a row.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="TimeValue"></param>
        public void SetItemTime(int RowNumber, string ColumnName, DateTime TimeValue) {
            System.Data.SqlTypes.SqlDateTime sTimeValue = new System.Data.SqlTypes.SqlDateTime(TimeValue);
            SHR.SetItemTime(m_pDW, RowNumber, ColumnName, DataBuffer.Primary, sTimeValue);
        }

        /// <summary>
        /// Sets the value of a property of the DataWindow object.
        /// </summary>
        /// <param name="Property"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public int SetProperty(string Property, string Value) {
            return SHR.SetProperty(m_pDW, Property, Value);
        }

        /// <summary>
        /// Sets the current row in the DataWindow control.
        /// </summary>
        /// <param name="RowNumber"></param>
        public void SetRow(int RowNumber) {
            // A nested child has no current row of its own to set. CurrentRow can still be read
            // and returns 0 when no DataWindow exists.
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("SetRow is not supported for a Nested DataWindow.");
            }
            SHR.SetRow(m_pDW,RowNumber);
        }

        /// <summary>
        /// Sets the status of a row in a specified buffer, where the row is the index of item.
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="Status"></param>
        public void SetRowStatus(int RowNumber, DataBuffer Buffer, RowStatus Status) {
            SHR.SetRowStatus(m_pDW, RowNumber, Buffer, Status);
        }

        /// <summary>
        /// Specifies sorting criteria to determine the order of rows in the DataWindow control.
        /// </summary>
        /// <param name="SortExpression"></param>
        public void SetSort(string SortExpression) {
            SHR.SetSort(m_pDW, SortExpression);
        }

        /// <summary>
        /// Sets the SQL SELECT statement for a DataWindow.
        /// </summary>
        /// <param name="SqlSyntax"></param>
        public void SetSqlSelect(string SqlSyntax) {
            // Only an SQL SELECT data source can take a new statement. The check runs before
            // connection validation, so a wrong source type is reported even when no connection is
            // bound. The message reads DataSourceType a second time.
            if (this.DataSourceType != Sybase.DataWindow.DataSourceType.SqlSelect) {
                throw new InvalidOperationException("SetSqlSelect: the DataSourceType " + this.DataSourceType + " is not valid for this operation.");
            }
            m_DbObjects.ValidateDbConnectionOrTransaction("SetSqlSelect");
            SHR.SetSqlSelect(m_pDW, SqlSyntax);
        }


        /// <summary>
        /// This is a private method used instead of SetTransaction. It binds by passing the
        /// connection fields one by one, not a transaction object, and so leaves no Transaction
        /// recorded for later validation.
        /// </summary>
        int SetTrans(Transaction Transaction) {
            if (m_pDW == IntPtr.Zero) {
                throw new DataWindowNotCreatedException("SetTrans");
            }

            if (Transaction == null) {
                throw new ArgumentNullException("Transaction");
            }
            int    iReturn; 
            string LogId;
            string LogPass;
            string UserId;
            string DbPass;

            // For Informix9 the credentials go into the user and database-password slots and the
            // log slots stay empty. For every other DBMS it is the reverse. SF.SetTrans receives
            // both pairs in fixed positions, so swapping them would send the credentials in the
            // wrong fields.
            if (Transaction.Dbms == DbmsType.Informix9) {
                LogId   = "";
                LogPass = "";
                UserId  = Transaction.UserId;
                DbPass  = Transaction.Password;
            }
            else {
                LogId   = Transaction.UserId;
                LogPass = Transaction.Password;
                UserId  = "";
                DbPass  = "";
            }
            iReturn = SF.SetTrans(m_pDW, Transaction.Database, Transaction.DbmsTypeToDmbsString(Transaction.Dbms), DbPass, LogId, LogPass, Transaction.ServerName, UserId, Transaction.DbParameter);
            // since this is an out of the ordinary method call, the DataWindowDbObjects.m_Transaction is set to null before a call to setTransObject.
            m_DbObjects.UpdateDbConnectionOrTransaction((Transaction) null);
            // The native call returns 0 on success. This is mapped to 1, and any other code
            // becomes an exception carrying that code, so callers never see a failure value
            // returned.
            if (iReturn == 0) {
                return 1; // Success
            }
            throw new MethodFailureException("SetTrans", iReturn);
	    }

        /// <summary>
        /// Sets the AdoTransaction object based on an ADO connection and transaction. 
        /// Using this method allows a DataWindow control to participate in an ADO transaction without import or inheritance.
        /// </summary>
        /// <param name="AdoTransaction">An AdoTransaction object, instantiated and bound to a Connection and Transaction.</param>
        public void SetTransaction(AdoTransaction AdoTransaction) {
            if (m_pDW == IntPtr.Zero) {
                throw new DataWindowNotCreatedException("SetTransaction");
            }
            if (AdoTransaction == null) {
                throw new ArgumentNullException("AdoTransaction", "SetTransaction specified a null AdoTransaction object for AdoTransaction.");
            }
            if (! AdoTransaction.IsBound) {
                throw new InvalidOperationException("AdoTransaction object has not been bound to the connection object.");
            }
            // A negative native result means the bind failed. The method throws before the stored
            // AdoTransaction is replaced, so on failure the previous binding stays recorded.
            int iReturn = SF.SetTransObject(m_pDW, AdoTransaction.DBCommandBlk);
            if (iReturn < 0) {
                throw new MethodFailureException("SetTransaction", iReturn);
            }

            // The references are compared as objects so that rebinding the same AdoTransaction
            // does not re-run UpdateDbConnectionOrTransaction.
            if ((Object) m_DbObjects.m_AdoTransaction != (Object) AdoTransaction) {
                m_DbObjects.UpdateDbConnectionOrTransaction(AdoTransaction);
            }
        }


        /// <summary>
        /// Sets the Transaction object based on database profile. 
        /// </summary>
        /// <param name="Transaction">An Transaction object.</param>
        public void SetTransaction(Transaction Transaction) {
            if (m_pDW == IntPtr.Zero) {
                throw new DataWindowNotCreatedException("SetTransaction");
            }
            if (Transaction == null) {
                throw new ArgumentNullException("Transaction");
            }
            // Any non-negative result records the Transaction, even a positive one, but only 0
            // counts as success. A positive code therefore leaves the new Transaction recorded and
            // still throws.
            int iReturn = SF.SetTransObject(m_pDW, Transaction.DBCommandBlk);
            if (iReturn >= 0) {
                if ((Object) m_DbObjects.m_Transaction != (Object) Transaction) {
                    m_DbObjects.UpdateDbConnectionOrTransaction(Transaction);
                }
            }
            if (iReturn == 0) {
                return; // Success
            }
            throw new MethodFailureException("SetTransaction", iReturn);
        }

        /// <summary>
        /// Enables data to be shared between the specified DataWindow and the target DataWindow.
        /// </summary>
        /// <param name="TargetDW"></param>
        public void ShareData(IDataWindowBase TargetDW) {
            // A nested child cannot be the source of shared data. ShareDataOff has no such check.
            if (TypeOfChild == DataWindowChildType.NestedChild) {
                throw new NotSupportedException("ShareData is not supported for a nested DataWindow.");
            }
            SHR.ShareData(m_pDW, TargetDW);
        }

        /// <summary>
        /// Disables the effect of ShareData. Future data retrieved into the DataWindow will not be shared with another DataWindow.
        /// </summary>
        public void ShareDataOff() {
            SHR.ShareDataOff(m_pDW);
        }

        /// <summary>
        /// Sort the data in the DataWindow using the current sorting criteria
        /// </summary>
        public void Sort() {
            SHR.Sort(m_pDW);
        }

        /// <summary>
        /// Updates changes in a buffer, primary deleted, to the database.
        /// </summary>
        public void UpdateData() {
            // When the data comes from an ADO DataTable there is no database connection to check,
            // so validation is skipped. Otherwise UpdateData throws here before anything is sent
            // when no connection or transaction is bound.
            if (! SHR.UsesADODataTable()) {
                m_DbObjects.ValidateDbConnectionOrTransaction("UpdateData");
            }
            SHR.UpdateData(m_pDW, true, true);
        }

        /// <summary>
        /// Updates changes in a buffer, primary deleted, to the database.
        /// </summary>
        /// <param name="AcceptData">
        /// true to call AcceptText to save widget data
        /// false to not call AcceptText.
        /// </param>
        public void UpdateData(bool AcceptData) {
            if (! SHR.UsesADODataTable()) {
                m_DbObjects.ValidateDbConnectionOrTransaction("UpdateData");
            }
            SHR.UpdateData(m_pDW, AcceptData, true);
        }

        /// <summary>
        /// Updates changes to the database.
        /// </summary>
        /// <param name="AcceptData">
        /// true to call AcceptText to save widget data
        /// false to not call AcceptText.
        /// </param>
        /// <param name="ResetUpdateFlags">true to set the update flags to false.</param>
        public void UpdateData(bool AcceptData, bool ResetUpdateFlags) {
            if (! SHR.UsesADODataTable()) {
                m_DbObjects.ValidateDbConnectionOrTransaction("UpdateData");
            }
            SHR.UpdateData(m_pDW, AcceptData, ResetUpdateFlags);
        }

        /// <summary>
        /// Returns the Handle to the DataWindowChild object.
        /// </summary>
        /// <returns>IntPtr</returns>
        public IntPtr GetObjectHandle() {
            // This may be IntPtr.Zero when no DataWindow has been created or after a parent handle
            // change has detached this child.
            return m_pDW;
        }

        public dwObject Get_dwObject() {
            // This overload returns a wrapper named "DATAWINDOW" over this child; the other one
            // wraps the named object.
            return new dwObject("DATAWINDOW", this, SF, SVC, SHR);
        }

        public dwObject Get_dwObject(string given_Name) {
            return new dwObject(given_Name, this, SF, SVC, SHR);
        }
    }
}
