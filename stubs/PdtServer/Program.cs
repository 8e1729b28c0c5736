// Stand-in for the PDT server, which cannot be had here. It asks each terminal that connects for
// its subscription and always refuses it: it holds no licences, and it sends no screens.
namespace FenriZa.Pdt.Stubs
{
    #region Libraries

    using System;
    using System.Globalization;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    #endregion

    static class Program
    {
        #region Constants

        const int DefaultPort = 18181;

        #endregion

        /// <summary>
        /// Listens on 127.0.0.1 at the port given as the first argument, or 18181, and serves one
        /// client at a time until it is stopped.
        /// </summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : DefaultPort;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("PDT server stand-in listening on 127.0.0.1:{0}", port);

            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Console.WriteLine("Client connected: {0}", client.Client.RemoteEndPoint);
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (System.IO.IOException)
                    {
                    }
                    Console.WriteLine("Client disconnected");
                }
            }
        }

        /// <summary>
        /// Reads \x0001 text \x0002 frames in UTF-8, however they are split across reads, until the
        /// client closes the connection.
        /// </summary>
        private static void Serve(NetworkStream stream)
        {
            Send(stream, "RequestSubscriptionInformation");

            byte[] buffer = new byte[1024 * 4];
            Decoder decoder = Encoding.UTF8.GetDecoder();
            StringBuilder data = new StringBuilder();
            int byteCount;
            while ((byteCount = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                char[] chars = new char[decoder.GetCharCount(buffer, 0, byteCount)];
                data.Append(chars, 0, decoder.GetChars(buffer, 0, byteCount, chars, 0));

                string text = data.ToString();
                int end;
                while ((end = text.IndexOf('\x0002')) > -1)
                {
                    // Text before the start marker is dropped with its frame.
                    int start = text.LastIndexOf('\x0001', end);
                    if (start > -1)
                    {
                        Received(stream, text.Substring(start + 1, end - start - 1));
                    }
                    text = text.Substring(end + 1);
                }
                data.Clear().Append(text);
            }
        }

        private static void Received(NetworkStream stream, string message)
        {
            Console.WriteLine(message);

            // The licence check stays in force: every subscription is refused.
            if (message.Split('|')[0] == "SubscriptionInformation")
            {
                Send(stream, "InvalidSubscriptionInformation");
            }
        }

        private static void Send(NetworkStream stream, string message)
        {
            byte[] data = Encoding.UTF8.GetBytes("\x0001" + message + "\x0002");
            stream.Write(data, 0, data.Length);
        }
    }
}
