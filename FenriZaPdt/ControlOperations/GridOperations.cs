/*
 * Lays controls out on a uniform grid: the constructor fixes one cell size from the screen size
 * and counts, and AssignPosition turns cell indices and spans into pixel bounds.
 */
using FenriZa.Pdt.Properties;
using System;
using System.Windows.Forms;

namespace FenriZa.Pdt.ControlOperations
{
    public class GridOperations
    {
        private int m_ColumnSize;
        private int m_RowSize;

        public GridOperations(int screenWidth, int screenHeight, int columns, int rows)
        {
            // The height passed in is cut by 38 only when the primary screen is taller than 640
            // pixels.
            if(Screen.PrimaryScreen.Bounds.Height > 640)
            {
                screenHeight -= 38;
            }

            // A zero count becomes 1 so the divisions below cannot fail, and integer division
            // drops remainders: width 250 over 4 columns gives 62.
            if(columns == 0)
            {
                columns = 1;
            }

            if(rows == 0)
            {
                rows = 1;
            }

            this.m_ColumnSize = screenWidth / columns;
            this.m_RowSize = screenHeight / rows;
        }

        public void AssignPosition(Control control, int column, int row, int columnSpan, int rowSpan)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            // Example: with 60-pixel columns, column 2 with span 3 gives Left 120 and Width 180.
            control.Left = this.m_ColumnSize * column;
            control.Top = this.m_RowSize * row;
            control.Width = this.m_ColumnSize * columnSpan;
            control.Height = this.m_RowSize * rowSpan;            
        }
    }
}
