// Stand-in for the game's time server: answers every request on 127.0.0.1 with 200 and its clock
// in the Date header. Arguments: [port, default 8642] [days to shift the clock by, default 0].
// Program.Start and Program.Serve are the tests' handle: a test runs a server of its own on a free port.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TimeServer
{
    public static class Program
    {
        static int shiftDays;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8642;
            TcpListener listener = Start(port, args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 0);
            Console.WriteLine("time server on http://127.0.0.1:" + port + "/");
            Serve(listener);
        }

        /// <summary>Listens on 127.0.0.1:port with the clock shifted by days.</summary>
        public static TcpListener Start(int port, int days)
        {
            shiftDays = days;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            return listener;
        }

        /// <summary>Answers requests until the listener is stopped.</summary>
        public static void Serve(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Task.Run(() => Answer(client));
                }
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>Reads the request head and answers it, whatever it asks for.</summary>
        static void Answer(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StringBuilder head = new StringBuilder();
                byte[] buffer = new byte[4096];
                while (head.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal) < 0)
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read == 0) return;
                    head.Append(Encoding.ASCII.GetString(buffer, 0, read));
                }
                string now = DateTime.UtcNow.AddDays(shiftDays).ToString("R", CultureInfo.InvariantCulture);
                string response = "HTTP/1.1 200 OK\r\nDate: " + now + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n";
                byte[] bytes = Encoding.ASCII.GetBytes(response);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
