namespace FenriZa.Pdt
{
    #region Libraries

    using System;
    using Communication.Interfaces;

    #endregion

    /// <summary>
    /// Interface implementation to define communication with the client
    /// </summary>
    public class ClientConnection : IClientConnection
    {
        #region Attributes

        private string m_HostName;

        private int m_Port;

        private bool m_IsConnecting = false;

        private bool m_HasError = false;

        #endregion

        #region EventHandlers

        public event EventHandler OnErrorConnecting;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set client host name
        /// </summary>
        public string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value; }
        }

        /// <summary>
        /// Get or set client is currently trying to connect to server
        /// </summary>
        public bool IsConnecting
        {
            get { return m_IsConnecting; }
            set { m_IsConnecting = value; }
        }

        /// <summary>
        /// Get or set client has got an error connecting to the server
        /// </summary>
        public bool HasError
        {
            get { return m_HasError; }
            set { m_HasError = value; }
        }

        /// <summary>
        /// Get or set port number to connect with the client
        /// </summary>
        public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        #endregion

        /// <summary>
        /// Method to trigger the event error connecting
        /// </summary>
        public void ErrorConnecting()
        {
            // With no subscriber, a failure is dropped without notice.
            if (OnErrorConnecting != null)
            {
                OnErrorConnecting(this, EventArgs.Empty);
            }
        }
    }
}
