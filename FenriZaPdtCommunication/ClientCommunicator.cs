/*
 * Connects a TcpClient to a host and port, then exchanges text messages framed by \x0001 and
 * \x0002 control characters, encoded as UTF-8. Start fills a missing host or port from the
 * settings or from fixed fallbacks, retries the connect until it succeeds or Stop is called, saves
 * the endpoint to the settings and starts a chain of asynchronous reads. Each read callback
 * decodes the bytes, splits out complete frames, raises DataReceived for each non-empty payload
 * and issues the next read. A zero-byte read or an IOException raises OnLostConnection. Stop sets
 * a flag that the connect loop, Send and the read callback all check, and closes the client.
 */
using FenriZa.Pdt.Communication.EventArguments;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace FenriZa.Pdt.Communication
{
    public class ClientCommunicator : Interfaces.IClientCommunicator
    {
        public event EventHandler<ClientDataReceivedEventArgs> DataReceived;
        /// <summary>
        /// Shared by every read. Only one read is pending at a time, because the next BeginRead is
        /// issued only after the callback has consumed the previous bytes.
        /// </summary>
        private byte[] m_Buffer = new byte[1024 * 4];
        private TcpClient m_Client;
        /// <summary>
        /// Set by Stop and cleared by Start. It ends the connect retry loop and makes Send and any
        /// read callback that completes afterwards do nothing.
        /// </summary>
        private bool m_Stopping = false;
        /// <summary>
        /// Holds decoded text that does not yet form a complete frame, carried over to the next
        /// read.
        /// </summary>
        private StringBuilder m_data = new StringBuilder();
        private Decoder m_Decoder = Encoding.UTF8.GetDecoder();

        public event EventHandler OnLostConnection;

        public Interfaces.IClientConnection ClientConnection { get; set; }
        public Interfaces.IClientSettings ClientSettings { get; set; }

        /// <summary>
        /// Blocks the caller until the connect loop ends. Send expects Start to have created the
        /// client first.
        /// </summary>
        public void Start()
        {
            m_Stopping = false;
            NetworkStream stream;

            

            if (ClientConnection != null)
            {
                m_Client = new TcpClient();

                if (ClientSettings != null)
                {
                    // Settings are loaded before the defaults are applied, so stored values can
                    // fill an empty host or a zero port.
                    ClientSettings.Load();
                }
                if (string.IsNullOrEmpty(ClientConnection.HostName))
                {
                    if (ClientSettings != null)
                    {
                        ClientConnection.HostName = ClientSettings.HostName;
                    }
                    else
                    {
                        ClientConnection.HostName = "127.0.0.1";
                    }
                }
                if (ClientConnection.Port == 0)
                {
                    if (ClientSettings != null)
                    {
                        ClientConnection.Port = ClientSettings.Port;
                    }
                    else
                    {
                        ClientConnection.Port = 18181;
                    }
                }

                
                ClientConnection.IsConnecting = true;
                // On each SocketException, ErrorConnecting is called and the connect is tried
                // again, unless that call clears IsConnecting or Stop sets the flag.
                while (ClientConnection.IsConnecting && !m_Stopping)
                {
                    try
                    {
                        m_Client.Connect(ClientConnection.HostName, ClientConnection.Port);
                        ClientConnection.IsConnecting = false;
                        
                    }
                    catch (SocketException)
                    {
                        ClientConnection.ErrorConnecting();
                    }
                }

                // Reading starts only when no error is flagged and Stop was not called during the
                // connect. In that case the endpoint just used is written back to the settings.
                if (!ClientConnection.HasError)
                {
                    if (!m_Stopping)
                    {
                        if (ClientSettings != null)
                        {
                            ClientSettings.HostName = ClientConnection.HostName;
                            ClientSettings.Port = ClientConnection.Port;
                            ClientSettings.Save();
                        }

                        stream = m_Client.GetStream();
                        // The stream is passed as the state object, so the callback can end this
                        // read and issue the next one on the same stream.
                        stream.BeginRead(m_Buffer, 0, m_Buffer.Length, new AsyncCallback(ReadCallback), stream);
                    }
                }
            }
        }

        /// <summary>
        /// Because the flag is set before Close, a read that is aborted by the close sees
        /// m_Stopping and returns without raising OnLostConnection.
        /// </summary>
        public void Stop()
        {
            m_Stopping = true;
            if (m_Client != null)
            {
                m_Client.Close();
                m_Client = null;
            }
        }

        /// <summary>
        /// Wraps the payload in the start and end markers. For example, "abc" is sent as the five
        /// bytes 01 61 62 63 02. The receiver ends a frame at the first \x0002, so a payload that
        /// contains either marker arrives split.
        /// </summary>
        public void Send(string data)
        {
            if (!m_Stopping)
            {
                NetworkStream stream = m_Client.GetStream();
                byte[] _data = Encoding.UTF8.GetBytes(string.Format(CultureInfo.InvariantCulture, "\x0001{0}\x0002", data));
                stream.BeginWrite(_data, 0, _data.Length, new AsyncCallback(WriteCallback), stream);
            }
        }

        private void WriteCallback(IAsyncResult ar)
        {
            NetworkStream stream = (NetworkStream)ar.AsyncState;
            if (stream != null && stream.CanRead)
            {
                try
                {
                    stream.EndWrite(ar);
                    Trace.WriteLine("Message sent");
                }
                catch (IOException)
                {
                    // A connection reset while the write was pending fails it here; the pending
                    // read reports the lost connection.
                }
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            if (!m_Stopping)
            {
                try
                {
                    NetworkStream stream = (NetworkStream)ar.AsyncState;
                    // A return of zero means the remote side closed the connection.
                    int byteCount = stream.EndRead(ar);
                    if (byteCount > 0)
                    {
                        // The decoder keeps the bytes of a character split across two reads
                        // until the next read completes it.
                        char[] chars = new char[m_Decoder.GetCharCount(m_Buffer, 0, byteCount)];
                        string data = new string(chars, 0, m_Decoder.GetChars(m_Buffer, 0, byteCount, chars, 0));
                        if (!string.IsNullOrEmpty(data))
                        {
                            m_data.Append(data);
                            data = m_data.ToString();

                            // The buffered text is consumed only when both markers are present.
                            // Otherwise it waits in m_data for more bytes.
                            if (data.IndexOf("\x0001") > -1 && data.IndexOf("\x0002") > -1)
                            {
                                // Clears the whole buffer. Any unparsed tail is appended back
                                // after the loop.
                                m_data.Remove(0, data.Length);

                                // Example: "\x0001ab\x0002\x0001cd" raises "ab", leaves
                                // "\x0001cd", and the loop stops because no end marker remains.
                                while (data.IndexOf("\x0001") > -1 && data.IndexOf("\x0002") > -1)
                                {
                                    int start = data.IndexOf("\x0001");
                                    int end = data.IndexOf("\x0002");

                                    // When an end marker comes before the next start marker, the
                                    // text through that end marker is dropped without an event.
                                    // For example, "x\x0002\x0001y\x0002" yields only "y".
                                    if (start < end)
                                    {
                                        string value = data.Substring(start + 1, (end - start) - 1);
                                        // An empty frame, "\x0001\x0002", raises nothing.
                                        if (!string.IsNullOrEmpty(value))
                                        {
                                            //Send an event with data.
                                            var handler = DataReceived;
                                            if (handler != null)
                                            {
                                                // Runs on the thread that completed the read. The
                                                // next BeginRead is not issued until every handler
                                                // returns.
                                                handler(this, new ClientDataReceivedEventArgs() { Data = value });
                                            }
                                        }
                                    }
                                    data = data.Substring(end + 1);
                                }

                                if (!string.IsNullOrEmpty(data))
                                {
                                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Still to parse: {0}", data));
                                    m_data.Append(data);
                                }
                            }

                        }
                    }
                    else
                    {
                        // Returning here issues no further read, which ends the read chain.
                        LostConnection();
                        return;
                    }

                    if (stream.CanRead)
                    {
                        stream.BeginRead(m_Buffer, 0, m_Buffer.Length, new AsyncCallback(ReadCallback), stream);
                    }

                }
                catch (IOException)
                {
                    // A connection reset or close during EndRead or BeginRead is reported as a
                    // lost connection, and no further read is issued.
                    LostConnection();
                }
            }
        }

        private void LostConnection()
        {
            // Copying the handler to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            var handler = OnLostConnection;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
