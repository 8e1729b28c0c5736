/*
 * Carries one received frame payload, the text between the markers, to DataReceived handlers.
 */
using System;

namespace FenriZa.Pdt.Communication.EventArguments
{
    public class ClientDataReceivedEventArgs:EventArgs
    {
        string m_Data;

        public string Data
        {
            get
            {

                return m_Data;
            }
            set
            {

                m_Data = value;
            }
        }

    }
}
