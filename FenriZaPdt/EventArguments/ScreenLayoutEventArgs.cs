/*
 * Event data pairing a list of ScreenLayoutEntity items with their ScreenType. Controls stays null
 * until set, and handlers get the list itself, not a copy.
 */
using System;
using System.Collections.Generic;
using FenriZa.Pdt.Entities;

namespace FenriZa.Pdt.EventArguments
{
    public class ScreenLayoutEventArgs : EventArgs
    {
        private List<ScreenLayoutEntity> m_Controls;
        private ScreenType m_ScreenType;

        public List<ScreenLayoutEntity> Controls
        {
            get { return m_Controls; }
            set { m_Controls = value; }
        }

        public ScreenType ScreenType
        {
            get { return m_ScreenType; }
            set { m_ScreenType = value; }
        }
    }
}
