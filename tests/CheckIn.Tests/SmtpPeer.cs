/*
 * The constructor binds a loopback listener and starts Serve on a background task right away. Port
 * 0 lets the system choose a free port, and Port reports the one actually bound. Received waits
 * for that task, stops the listener and returns the transcript. Serve accepts a single client,
 * answers each command with a fixed reply, and records every line the client sends, message body
 * included.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace CheckIn.Tests
{
    // A minimal SMTP server on 127.0.0.1 for the mail tests: takes one message and keeps the whole dialogue.
    class SmtpPeer
    {
        readonly TcpListener listener;
        readonly Task<string> dialogue;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public SmtpPeer(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            // Serving begins before the constructor returns, so a client can connect as soon as
            // the object exists.
            dialogue = Task.Run(() => Serve());
        }

        public string Received()
        {
            // If Serve failed, Wait rethrows its exception wrapped in an AggregateException
            // instead of returning.
            if (!dialogue.Wait(TimeSpan.FromSeconds(20))) throw new TimeoutException("no mail came");
            listener.Stop();
            return dialogue.Result;
        }

        string Serve()
        {
            var all = new StringBuilder();
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost");
                int authSteps = 0;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    all.AppendLine(line);
                    // After AUTH LOGIN the next two lines are the client's answers: authSteps goes
                    // 2 to 1 and sends a second 334 challenge, then goes 1 to 0 and sends 235.
                    if (authSteps > 0) writer.WriteLine(--authSteps > 0 ? "334 UGFzc3dvcmQ6" : "235 OK");
                    else if (line.StartsWith("EHLO")) writer.WriteLine("250-localhost\r\n250 AUTH LOGIN");
                    else if (line.StartsWith("AUTH LOGIN")) { authSteps = 2; writer.WriteLine("334 VXNlcm5hbWU6"); }
                    else if (line == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        while ((line = reader.ReadLine()) != null && line != ".") all.AppendLine(line);
                        writer.WriteLine("250 queued");
                    }
                    else if (line == "QUIT") { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 OK");
                }
            }
            return all.ToString();
        }
    }
}
