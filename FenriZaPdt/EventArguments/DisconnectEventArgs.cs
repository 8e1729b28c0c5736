/*
 * Event data for a disconnect, carrying a reconnect time as an integer.
 */
using System;

namespace FenriZa.Pdt.EventArguments
{
    public class DisconnectEventArgs : EventArgs
    {
        private int m_ReconnectTime;

        public int ReconnectTime { get => m_ReconnectTime; set => m_ReconnectTime = value; }
    }
}
