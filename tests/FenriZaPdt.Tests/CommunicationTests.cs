/*
 * Drives a ClientCommunicator against a TcpListener on a free loopback port, with the test holding
 * the server's end of the socket. Messages raised by DataReceived are queued in a
 * BlockingCollection, so Next can wait up to Terminal.Timeout for each one in order. Dispose stops
 * the communicator, when one was started, and then the listener, after every test.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FenriZa.Pdt.Communication;
using Xunit;

namespace FenriZa.Pdt.Tests
{
    /// <summary>
    /// The communication library as a caller uses it, with the program's ClientConnection.
    /// </summary>
    public class CommunicationTests : IDisposable
    {
        private readonly BlockingCollection<string> m_Received = new BlockingCollection<string>();

        /// <summary>
        /// Port 0 lets the system pick a free port; Connect reads the chosen one back from
        /// LocalEndpoint.
        /// </summary>
        private readonly TcpListener m_Listener = Terminal.Listen(0);
        private ClientCommunicator m_Communicator;

        /// <summary>
        /// Starts a communicator against this test's listener, and gives the server's end.
        /// </summary>
        private NetworkStream Connect()
        {
            m_Communicator = new ClientCommunicator()
            {
                ClientConnection = new ClientConnection() { HostName = "127.0.0.1", Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port }
            };
            m_Communicator.DataReceived += (sender, e) => m_Received.Add(e.Data);
            m_Communicator.Start();
            // AcceptTcpClient blocks until Start has connected; NoDelay sends each test write at
            // once instead of holding it to merge with the next.
            TcpClient peer = m_Listener.AcceptTcpClient();
            peer.NoDelay = true;
            return peer.GetStream();
        }

        public void Dispose()
        {
            if (m_Communicator != null)
            {
                m_Communicator.Stop();
            }
            m_Listener.Stop();
        }

        private string Next()
        {
            string data;
            Assert.True(m_Received.TryTake(out data, Terminal.Timeout), "no message");
            return data;
        }

        private static void Write(NetworkStream stream, byte[] data, int offset, int count)
        {
            stream.Write(data, offset, count);
            // The pause gives the client time to read each write before the next arrives, so two
            // writes are read separately rather than together.
            Thread.Sleep(200);
        }

        [Fact]
        public void FramesWhatItSendsAndRaisesOneEventForEachMessage()
        {
            NetworkStream stream = Connect();

            m_Communicator.Send("ok");
            byte[] sent = new byte[4];
            Assert.Equal(4, stream.Read(sent, 0, 4));
            Assert.Equal("\x0001ok\x0002", Encoding.UTF8.GetString(sent));

            // Split inside the two bytes of the "ö".
            byte[] message = Encoding.UTF8.GetBytes("\x0001ErrorMessage|E7|Größe café\x0002");
            // One byte past "Gr" cuts the two-byte UTF-8 "ö" in half, so the first read ends in an
            // incomplete character that the decoder must carry over into the next read.
            int split = Encoding.UTF8.GetByteCount("\x0001ErrorMessage|E7|Gr") + 1;
            Write(stream, message, 0, split);
            Write(stream, message, split, message.Length - split);
            Assert.Equal("ErrorMessage|E7|Größe café", Next());

            // Two frames in one write must still raise two events, in order.
            byte[] two = Encoding.UTF8.GetBytes("\x0001a\x0002\x0001b\x0002");
            Write(stream, two, 0, two.Length);
            Assert.Equal("a", Next());
            Assert.Equal("b", Next());
        }

        [Fact]
        public void TextOutsideFramesAndEmptyFramesRaiseNothing()
        {
            NetworkStream stream = Connect();

            // "junk" comes before any start marker, the first frame is empty, and "x" has an end
            // marker but no start marker after the previous frame, so only "a" should be raised.
            byte[] data = Encoding.UTF8.GetBytes("junk\x0001\x0002x\x0002\x0001a\x0002");
            Write(stream, data, 0, data.Length);
            Assert.Equal("a", Next());
            // Nothing besides "a" may have been queued from the earlier text.
            Assert.Empty(m_Received);
        }

        [Fact]
        public void AClosedServerRaisesOnLostConnection()
        {
            NetworkStream stream = Connect();
            ManualResetEvent lost = new ManualResetEvent(false);
            m_Communicator.OnLostConnection += (sender, e) => lost.Set();

            // Closing the server's end makes the client's read reach end-of-stream, which should
            // raise OnLostConnection.
            stream.Close();
            Assert.True(lost.WaitOne(Terminal.Timeout));
        }

        [Fact]
        public void ARefusedConnectCallsErrorConnectingUntilStop()
        {
            // ClosedPort gives a port with no listener, so every connect attempt is refused.
            ClientConnection connection = new ClientConnection() { HostName = "127.0.0.1", Port = Terminal.ClosedPort() };
            ClientCommunicator communicator = new ClientCommunicator() { ClientConnection = connection };
            int errors = 0;
            connection.OnErrorConnecting += (sender, e) =>
            {
                if (++errors == 3)
                {
                    // The test expects Start to keep retrying on the calling thread and to return
                    // only once Stop is called here, so errors is exactly 3 when Start returns.
                    communicator.Stop();
                }
            };

            communicator.Start();
            Assert.Equal(3, errors);
        }
    }
}
