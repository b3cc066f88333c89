/*
 * A minimal SMTP server that listens on a free loopback port and serves one client at a time on a
 * background task. It answers every command with a success code and records each client's lines,
 * including the two credential lines after AUTH LOGIN and the message body up to the closing dot.
 * Each completed DATA adds the dialogue so far to Mails, where a test can block until a mail
 * arrives. Dispose stops the listener, which makes the pending accept fail and so ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace LORRIRIA.Tests
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 that accepts every mail and keeps the dialogue of each.
    /// </summary>
    internal sealed class SmtpListener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system choose a free port, which Port reads back after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

        public SmtpListener()
        {
            _listener.Start();
            // The listener is started before the loop runs, so a client can connect as soon as the
            // constructor returns.
            Task.Run(Serve);
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>The dialogue of each mail received: the client's lines, its message included.</summary>
        public BlockingCollection<string> Mails { get; } = new BlockingCollection<string>();

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    // Once Dispose stops the listener, this await throws and the loop returns.
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                // Connections are served one after another; a second client waits until the first
                // disconnects or sends QUIT.
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    // SMTP lines end in CRLF, and each reply has to reach the client at once,
                    // hence NewLine and AutoFlush on the writer.
                    var dialogue = new StringBuilder();
                    writer.WriteLine("220 127.0.0.1 ready");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        dialogue.AppendLine(line);
                        string command = line.ToUpperInvariant();
                        // The multiline EHLO reply advertises AUTH LOGIN, so a client that
                        // authenticates uses that exchange.
                        if (command.StartsWith("EHLO"))
                            writer.WriteLine("250-127.0.0.1\r\n250 AUTH LOGIN");
                        else if (command.StartsWith("AUTH LOGIN"))
                        {
                            // After each of the two prompts the client sends one line, which is
                            // recorded.
                            writer.WriteLine("334 VXNlcm5hbWU6");
                            dialogue.AppendLine(reader.ReadLine());
                            writer.WriteLine("334 UGFzc3dvcmQ6");
                            dialogue.AppendLine(reader.ReadLine());
                            writer.WriteLine("235 Authenticated");
                        }
                        else if (command == "DATA")
                        {
                            writer.WriteLine("354 Go ahead");
                            // Body lines up to the lone dot are recorded; the dot itself is not.
                            while ((line = reader.ReadLine()) != null && line != ".")
                                dialogue.AppendLine(line);
                            writer.WriteLine("250 Queued");
                            // The builder is not cleared here, so a second mail on the same
                            // connection would also contain the first.
                            Mails.Add(dialogue.ToString());
                        }
                        else if (command == "QUIT")
                        {
                            writer.WriteLine("221 Bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 OK");
                    }
                }
            }
        }
    }
}
