/*
 * Event data carrying a list of StyleEntity objects, which stays null unless it is set.
 */
using FenriZa.Pdt.Entities;
using System;
using System.Collections.Generic;

namespace FenriZa.Pdt.EventArguments
{
    public class SkinInformationEventArgs : EventArgs
    {
        private List<StyleEntity> m_Styles;

        public List<StyleEntity> Styles { get => m_Styles; set => m_Styles = value; }

    }
}
