using System;

namespace Sybase.DataWindow
{
	#region TreeViewProperties class
	/// <summary>
	///    This class is used represent the properties of DataWindow Tree data source. 
	/// </summary>
	public class TreeViewProperties
	{
        /// <summary>
        /// Both fields stay null when the public parameterless constructor is used, so every
        /// property below needs the internal constructor to have supplied them first.
        /// </summary>
        private DataWindowInterop.SemanticFunctions SF;
        private IDataWindowBase IDW;

        private nint m_pDW;

        /// <summary>
        /// The trailing dot is needed because Describe and Modify append the attribute name
        /// directly, e.g. "DATAWINDOW.TREE." + "INDENT" gives "DATAWINDOW.TREE.INDENT".
        /// </summary>
        private const string m_Name = "DATAWINDOW.TREE.";
        /// <summary>
        /// No trailing dot here because StringProperty receives the prefix and the "LEAF..."
        /// attribute name as separate arguments.
        /// </summary>
        private const string m_Name2 = "DATAWINDOW.TREE";

        /// <summary>
        /// The numeric values are written out as the STATEICONALIGNMODE attribute, so they must not
        /// be renumbered.
        /// </summary>
        public enum StateIconAlignmentMode : int
        {
            Middle = 0,
            Top = 1,
            Bottom = 2
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Sybase.DataWindow.TreeViewProperties" />.
        /// </summary>
        public TreeViewProperties()
        {
        }

        internal TreeViewProperties(nint pDW, IDataWindowBase given_IDW, DataWindowInterop.SemanticFunctions given_SF)
        {
            m_pDW = pDW;
            IDW = given_IDW;
            SF = given_SF;
        }

        /// <summary>
        /// If set to true, connect lines are displayed on the tree. Note that if this 
        ///property is set to false, the ShowLeafNoteConnectLines property is ignored.
        /// </summary>
        public bool ShowConnectLines
        {
            get
            {
                // The attribute is stored as YES or NO text, which is why the setter writes those
                // literals instead of a bool.
                String value = SF.Describe(m_pDW, m_Name + "SHOWCONNECTLINES");
                return Shared.ParseBooleanFromYesNo(value);
            }
            set
            {
                if (value)
                    SF.Modify(m_pDW, m_Name + "SHOWCONNECTLINES=YES");
                else
                    SF.Modify(m_pDW, m_Name + "SHOWCONNECTLINES=NO");
            }
        }

        /// <summary>
        /// Determines whether or not connect lines are drawn for leaf nodes (rows) on the Tree.
        /// </summary>
        public bool ShowLeafNodeConnectLines
        {
            get
            {
                String value = SF.Describe(m_pDW, m_Name + "SHOWLEAFNODECONNECTLINES");
                return Shared.ParseBooleanFromYesNo(value);
            }
            set
            {
                if (value)
                    SF.Modify(m_pDW, m_Name + "SHOWLEAFNODECONNECTLINES=YES");
                else
                    SF.Modify(m_pDW, m_Name + "SHOWLEAFNODECONNECTLINES=NO");
            }
        }

        /// <summary>
        /// Number of pixels between levels in the Tree.. A "level" is that portion of the 
        /// tree at the same hierarchical level. 
        /// For example, Level 1 includes the root item and all other root items，and Level 2 
        /// includes the row items that are at the second level of hierarchy.
        /// </summary>
        public int Indent
        {
            get
            {
                String value = SF.Describe(m_pDW, m_Name + "INDENT");
                // int.Parse throws FormatException if Describe returns text that is not a plain
                // integer.
                return int.Parse(value);
            }
            set
            {
                SF.Modify(m_pDW, m_Name + "INDENT=" + value.ToString());
            }
        }

        /// <summary>
        /// Determines whether or not an icon image is displayed on each tree node.
        /// </summary>
        public bool ShowTreeNodeIcon
        {
            get
            {
                String value = SF.Describe(m_pDW, m_Name + "SHOWTREENODEICON");
                return Shared.ParseBooleanFromYesNo(value);
            }
            set
            {
                if (value)
                    SF.Modify(m_pDW, m_Name + "SHOWTREENODEICON=YES");
                else
                    SF.Modify(m_pDW, m_Name + "SHOWTREENODEICON=NO");
            }
        }

        /// <summary>
        /// Gifs that appear on the left of the tree, before each node is expanded.This 
        ///attribute is all node expanded.
        /// </summary>
        public StringProperty ExpandedTreeNodeIconName
        {
            get
            {
                return new StringProperty(IDW, SF, m_Name2, "LEAF.EXPANDEDTREENODEICONNAME");
            }
        }

        /// <summary>
        /// Gifs that appear on the left of the tree, after each node is expanded.This 
        ///attribute is all node collapsed.
        /// </summary>
        public StringProperty CollapsedTreeNodeIconName
        {
            get
            {
                return new StringProperty(IDW, SF, m_Name2, "LEAF.COLLAPSEDTREENODEICONNAME");
            }
        }

        /// <summary>
        /// Icon file name.
        /// </summary>
        public StringProperty TreeNodeIconName
        {
            get
            {
                return new StringProperty(IDW, SF, m_Name2, "LEAF.TREENODEICONNAME");
            }
        }

        /// <summary>
        /// Level of Tree to be expanded when the DataWindow is first displayed.if zero, 
        ///no tree levels are expanded. If 1 and nested and all nested levels above the 
        ///specified nesting level is expanded.
        /// </summary>
        public int DefaultExpandToLevel
        {
            get
            {
                String value = SF.Describe(m_pDW, m_Name + "DEFAULTEXPANDTOLEVEL");
                // A value of zero expands no levels when the control is first shown.
                return int.Parse(value);
            }
            set
            {
                SF.Modify(m_pDW, m_Name + "DEFAULTEXPANDTOLEVEL=" + value.ToString());
            }
        }

        /// <summary>
        /// Determine the alignment mode of the state icon related to the node text.
        /// </summary>
        public StateIconAlignmentMode StateIconAlignment
        {
            get
            {
                String value = SF.Describe(m_pDW, m_Name + "STATEICONALIGNMODE");
                // Any text other than "0" or "1", including an empty reply, is read as Bottom.
                if (value == "0")
                    return StateIconAlignmentMode.Middle;
                else if (value == "1")
                    return StateIconAlignmentMode.Top;
                else
                    return StateIconAlignmentMode.Bottom;
            }
            set
            {
                // The enum is cast to its integer before formatting so that "1" is written instead
                // of the name "Top".
                String vl = ((int)value).ToString();
                SF.Modify(m_pDW, m_Name + "STATEICONALIGNMODE=" + vl);
            }
        }
	}
	#endregion
}
