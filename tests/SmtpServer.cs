/*
 * Runs a local SMTP server process for tests and reads back what it delivers. The constructor
 * takes host and port from a default SmtpClient, starts aiosmtpd under python3 with a Mailbox
 * handler writing into a randomly named temp directory, then polls the port until a connection
 * succeeds. Read searches the Maildir's new folder, and Dispose kills the process and removes the
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;

namespace Common.Providers.Email.Tests
{
    /// <summary>
    /// Debian's aiosmtpd on the host and port of App.config's mailSettings, storing each message in a
    /// temporary Maildir.
    /// </summary>
    public sealed class SmtpServer : IDisposable
    {
        public string Host { get; }
        public int Port { get; }

        private readonly string _mailbox = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process _server;

        public SmtpServer()
        {
            SmtpClient defaults = new SmtpClient();
            Host = defaults.Host;
            Port = defaults.Port;
            _server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l {Host}:{Port} -c aiosmtpd.handlers.Mailbox {_mailbox}") { UseShellExecute = false });

            // Attempts 0 to 99 swallow a refused connection and sleep 100 ms, so after roughly ten
            // seconds attempt 100 lets the SocketException escape the constructor.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    new TcpClient(Host, Port).Close();
                    return;
                }
                catch (SocketException) when (attempt < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// The raw text of the one stored message with this subject.
        /// </summary>
        public string Read(string subject)
        {
            // Single throws when no stored message, or more than one, contains the subject header.
            return Directory.GetFiles(Path.Combine(_mailbox, "new")).Select(File.ReadAllText).Single(message => message.Contains("Subject: " + subject));
        }

        public void Dispose()
        {
            _server.Kill();
            Directory.Delete(_mailbox, true);
        }
    }
}
