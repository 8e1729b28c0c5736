/*
 * Holds the settings of one screen layout item in plain fields behind get/set properties, with no
 * validation or logic of its own. Each setter stores the value as given and each getter returns it
 * unchanged, so negative spans or null strings pass through untouched. The list and DataTable
 * properties hand out the same object reference they were given, so changes made through either
 * side are shared.
 */
using System.Collections.Generic;
using System.Data;

namespace FenriZa.Pdt.Entities
{
    /// <summary>
    /// One layout item placed on a grid by Column and Row, covering ColumnSpan by RowSpan cells.
    /// </summary>
    public class ScreenLayoutEntity
    {
        private string m_Name;
        private string m_ItemType;
        /// <summary>
        /// Column and Row start at 0 until set, and the class does not check them against any grid
        /// size.
        /// </summary>
        private int m_Column;
        private int m_Row;
        /// <summary>
        /// Spans also start at 0, not 1, so an item whose spans are never set covers zero cells by
        /// this count; with ColumnSpan 2 and RowSpan 3 it covers 2 × 3 = 6 cells.
        /// </summary>
        private int m_ColumnSpan;
        private int m_RowSpan;
        private string m_Text;
        private ControlAction m_ControlAction;
        private int m_ProcessId;
        private int m_StyleId;
        /// <summary>
        /// The list fields start null and are only set from outside, so readers must expect null.
        /// </summary>
        private List<string> m_ReturnVariables;
        private int m_TabIndex;
        /// <summary>
        /// Stores the DataTable reference as given; nothing here ties its columns to ColumnHeaders
        /// or ColumnWidths.
        /// </summary>
        private DataTable m_Table;
        /// <summary>
        /// ColumnHeaders and ColumnWidths are read by the same index, so their counts should match.
        /// </summary>
        private List<string> m_ColumnHeaders;
        private List<int> m_ColumnWidths;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string ItemType
        {
            get { return m_ItemType; }
            set { m_ItemType = value; }
        }

        public int Column
        {
            get { return m_Column; }
            set { m_Column = value; }
        }

        public int Row
        {
            get { return m_Row; }
            set { m_Row = value; }
        }

        public int ColumnSpan
        {
            get { return m_ColumnSpan; }
            set { m_ColumnSpan = value; }
        }

        public int RowSpan
        {
            get { return m_RowSpan; }
            set { m_RowSpan = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public ControlAction ControlAction
        {
            get { return m_ControlAction; }
            set { m_ControlAction = value; }
        }

        public int ProcessId
        {
            get { return m_ProcessId; }
            set { m_ProcessId = value; }
        }

        public int StyleId
        {
            get { return m_StyleId; }
            set { m_StyleId = value; }
        }

        public List<string> ReturnVariables
        {
            // Returns the stored list itself, so adding to the result changes this item's list.
            get { return m_ReturnVariables; }
            set { m_ReturnVariables = value; }
        }

        public int TabIndex
        {
            get { return m_TabIndex; }
            set { m_TabIndex = value; }
        }

        public DataTable Table
        {
            get { return m_Table; }
            set { m_Table = value; }
        }

        public List<string> ColumnHeaders
        {
            get { return m_ColumnHeaders; }
            set { m_ColumnHeaders = value; }
        }

        public List<int> ColumnWidths
        {
            get { return m_ColumnWidths; }
            set { m_ColumnWidths = value; }
        }
    }
}
