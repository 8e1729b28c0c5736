using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenriZa.Pdt.Tests
{
    /// <summary>
    /// Runs the program's MainForm on a thread of its own, as Program.Main does, against a
    /// TcpListener on which the test plays the server's side.
    /// </summary>
    public sealed class Terminal : IDisposable
    {
        public const int Timeout = 10000;

        private TcpListener m_Listener;
        private TcpClient m_Peer;
        private readonly List<byte> m_Pending = new List<byte>();
        private Thread m_Thread;

        public Terminal()
        {
            m_Listener = Listen(0);
            Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        }

        public int Port { get; }

        public MainForm Form { get; private set; }

        public static TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            return listener;
        }

        /// <summary>
        /// A port on this machine at which nothing listens.
        /// </summary>
        public static int ClosedPort()
        {
            TcpListener probe = Listen(0);
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Saves the default settings with the given port through the program's ClientSettings.
        /// </summary>
        public static ClientSettings SaveSettings(int port)
        {
            File.Delete("Config.xml");
            ClientSettings settings = new ClientSettings();
            settings.Load();
            settings.Port = port;
            settings.Save();
            return settings;
        }

        /// <summary>
        /// Starts the program against the given port, or against this terminal's listener.
        /// </summary>
        public void Run(int port = 0, Action<ClientSettings> change = null)
        {
            ClientSettings settings = SaveSettings(port == 0 ? Port : port);
            if (change != null)
            {
                change(settings);
                settings.Save();
            }
            m_Thread = new Thread(() =>
            {
                Form = new MainForm();
                Application.Run(Form);
            });
            m_Thread.Start();
            Until(() => Form != null && Form.IsHandleCreated, false);
        }

        public void Accept()
        {
            var accept = m_Listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(Timeout), "the client did not connect");
            m_Peer = accept.Result;
            m_Peer.ReceiveTimeout = Timeout;
            m_Pending.Clear();
        }

        public void Subscribe()
        {
            Accept();
            Send("RequestSubscriptionInformation");
            Assert.Equal("SubscriptionInformation|PDT|DeviceId1|LicenceCode|Version", Receive());
        }

        /// <summary>
        /// Answers the subscription as an accepting server would, up to StartProcess.
        /// </summary>
        public void BehindSubscription(string skin = "")
        {
            Subscribe();
            Send("DeviceInformation|1|4|8");
            Assert.Equal("RequestSkinInformation|DeviceId1", Receive());
            Send("SkinInformation" + skin);
            Assert.Equal("StartProcess|DeviceId1", Receive());
        }

        public void Send(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes("\x0001" + message + "\x0002");
            m_Peer.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>
        /// The next frame the client sent, or null once it has closed the connection.
        /// </summary>
        public string Receive()
        {
            byte[] buffer = new byte[4096];
            int end;
            while ((end = m_Pending.IndexOf(2)) < 0)
            {
                int count = m_Peer.GetStream().Read(buffer, 0, buffer.Length);
                if (count == 0)
                {
                    m_Peer.Close();
                    m_Peer = null;
                    return null;
                }
                m_Pending.AddRange(buffer.Take(count));
            }
            int start = m_Pending.LastIndexOf(1, end);
            string message = Encoding.UTF8.GetString(m_Pending.ToArray(), start + 1, end - start - 1);
            m_Pending.RemoveRange(0, end + 1);
            return message;
        }

        public void CloseConnection()
        {
            m_Peer.Close();
            m_Peer = null;
        }

        public void StopListening()
        {
            m_Listener.Stop();
        }

        public void StartListening()
        {
            m_Listener = Listen(Port);
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        /// <summary>
        /// The screen control of the given type, and whether it is the one shown.
        /// </summary>
        public T Find<T>() where T : Control
        {
            return Ui(() => Form.Controls.OfType<T>().First());
        }

        public bool Shows<T>() where T : Control
        {
            return Ui(() => Form.Controls.OfType<T>().Any(c => c.Visible));
        }

        public void Until(Func<bool> condition, bool onUi = true)
        {
            DateTime end = DateTime.Now.AddMilliseconds(Timeout);
            while (!(onUi ? Ui(condition) : condition()))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Quiets the client through its own Disconnect with a long delay, then closes the form.
        /// </summary>
        public void Dispose()
        {
            if (m_Peer != null)
            {
                Send("Disconnect|600000");
                while (Receive() != null)
                {
                }
            }
            if (Form != null)
            {
                Form.BeginInvoke(new Action(Form.Close));
                m_Thread.Join(Timeout);
            }
            m_Listener.Stop();
        }
    }
}
