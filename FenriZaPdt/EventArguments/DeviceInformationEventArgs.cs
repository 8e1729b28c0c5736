/*
 * Carries a skin id and a grid size of columns by rows as event data, in plain settable properties
 * that start at 0.
 */
using System;

namespace FenriZa.Pdt.EventArguments
{
    public class DeviceInformationEventArgs : EventArgs
    {
        private int m_SkinId;
        private int m_GridColumns;
        private int m_GridRows;

        public int SkinId { get { return m_SkinId; } set { m_SkinId = value; } }
        public int GridColumns { get { return m_GridColumns; } set { m_GridColumns = value; } }
        public int GridRows { get { return m_GridRows; } set { m_GridRows = value; } }
    }
}
