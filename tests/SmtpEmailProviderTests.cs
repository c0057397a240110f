/*
 * Sends real messages through the provider to the SMTP server shared by the class fixture, then
 * reads each one back by its subject and checks headers and body text. The tests cover plain and
 * template sends, attachments, inline resources, both configuration types, the provider presets
 * and the two failure exceptions. Each test uses its own subjects, so messages on the shared
 * server do not mix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mime;
using System.Net.Sockets;

using Common.Providers.Email.Enums;
using Common.Providers.Email.Exceptions;
using Common.Providers.Email.Models;
using Xunit;

namespace Common.Providers.Email.Tests
{
    public class SmtpEmailProviderTests : IClassFixture<SmtpServer>
    {
        private readonly SmtpServer _server;

        public SmtpEmailProviderTests(SmtpServer server)
        {
            _server = server;
        }

        private SmtpConfig LocalConfig()
        {
            return new SmtpConfig { Host = _server.Host, Port = _server.Port, Username = "user", Password = "secret" };
        }

        private static Models.Email NewEmail(string subject, string message)
        {
            return new Models.Email { SenderName = "Ann Sender", FromAddress = "ann@example.com", RecieverName = "Bob Reader", ToAddress = "bob@example.com", Subject = subject, Message = message };
        }

        [Fact]
        public void Send_DeliversSendersReceiverSubjectAndBody()
        {
            Assert.True(new SmtpEmailProvider(LocalConfig()).Send(NewEmail("Plain send", "Hello Bob")));

            string message = _server.Read("Plain send");
            // Display names are expected in quotes, before the address in angle brackets.
            Assert.Contains("From: \"Ann Sender\" <ann@example.com>", message);
            Assert.Contains("To: \"Bob Reader\" <bob@example.com>", message);
            Assert.Contains("Hello Bob", message);
        }

        [Fact]
        public void SendEmailTemplate_FillsEveryOccurrenceOfEachPlaceholder()
        {
            List<PlaceHolder> placeHolders = new List<PlaceHolder> { new PlaceHolder("{name}", "Bob"), new PlaceHolder("{day}", "Monday") };

            new SmtpEmailProvider(LocalConfig()).SendEmailTemplate(NewEmail("Template send", "Dear {name}, see you {day}. Bye {name}"), placeHolders);

            Assert.Contains("Dear Bob, see you Monday. Bye Bob", _server.Read("Template send"));
        }

        [Fact]
        public void Send_CarriesAttachmentsWithTheirNamesAndMediaTypes()
        {
            Models.Email email = NewEmail("Attachments", "See attached");
            email.Attachments.Add(new EmailAttachment(new byte[] { 1, 2, 3 }, "data.bin"));
            email.Attachments.Add(new EmailAttachment("<p>report</p>", "report.html"));

            new SmtpEmailProvider(LocalConfig()).Send(email);

            string message = _server.Read("Attachments");
            // The byte attachment is expected as application/octet-stream and the string
            // attachment named report.html as text/html. Each carries its file name as the name
            // parameter, and header case is ignored.
            Assert.Contains("Content-Type: application/octet-stream; name=data.bin", message, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("Content-Type: text/html; name=report.html", message, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void Send_PutsInlineImagesInAnHtmlViewUnderTheirContentId()
        {
            string path = Path.GetTempFileName();
            // The bytes go to a temporary file because the resource is read from a path, where it
            // is labelled image/gif.
            File.WriteAllBytes(path, new byte[] { 71, 73, 70, 56, 57, 97 });
            Models.Email email = NewEmail("Inline image", "<img src=\"cid:logo\">");
            email.EmailResources.Add(new EmailResource("logo", path, new ContentType("image/gif")));

            new SmtpEmailProvider(LocalConfig()).Send(email);

            string message = _server.Read("Inline image");
            // Opening with FileShare.None throws if the file is still held open, so this checks
            // that the provider released the resource file once sending finished.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            File.Delete(path);
            Assert.Contains("Content-Type: text/html", message, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("Content-ID: <logo>", message, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void Send_WithNoneTakesHostAndPortFromAppConfigAndAdvancedWithTimeoutArrives()
        {
            // With the None type and an empty config, host and port are expected to come from the
            // mailSettings section of the application configuration. That section must therefore
            // name this fixture's server. The Advanced send below also carries a 5000 ms timeout.
            new SmtpEmailProvider(new SmtpConfig(), SmtpConfigurationType.None).Send(NewEmail("None type", "From mailSettings"));
            SmtpConfig advanced = LocalConfig();
            advanced.Timeout = 5000;
            new SmtpEmailProvider(advanced, SmtpConfigurationType.Advanced).Send(NewEmail("Advanced type", "With a timeout"));

            Assert.Contains("From mailSettings", _server.Read("None type"));
            Assert.Contains("With a timeout", _server.Read("Advanced type"));
        }

        [Fact]
        public void Presets_SendWithoutSslAndFailWithSslWhereTheServerOffersNoStartTls()
        {
            SmtpConfig sendGrid = SmtpConfig.GetConfigForSendGrid("user", "secret");
            sendGrid.Host = _server.Host;
            sendGrid.Port = _server.Port;
            new SmtpEmailProvider(sendGrid).Send(NewEmail("SendGrid preset", "Plain preset"));
            Assert.Contains("Plain preset", _server.Read("SendGrid preset"));

            // These three presets turn on SSL. The fixture's server offers no STARTTLS, so each
            // send is expected to fail with a FailedToSendEmailException that carries the
            // SmtpClient message. The SendGrid preset above sends plainly once its host and port
            // are replaced.
            foreach (SmtpConfig ssl in new[] { SmtpConfig.GetConfigForGmail("u", "p"), SmtpConfig.GetConfigForOutlook("u", "p"), SmtpConfig.GetConfigForMailGun("u", "p") })
            {
                ssl.Host = _server.Host;
                ssl.Port = _server.Port;
                FailedToSendEmailException failure = Assert.Throws<FailedToSendEmailException>(() => new SmtpEmailProvider(ssl).Send(NewEmail("SSL preset", "Never sent")));
                Assert.Equal("Server does not support secure connections.", failure.Message);
            }
        }

        [Fact]
        public void Send_FailsWithFailedToSendEmailExceptionWhenUnreachableAndFormatExceptionOnBadAddress()
        {
            // Binding to port 0 lets the system choose a free port. Stopping the listener at once
            // leaves a port with nothing listening, so the connection is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            SmtpConfig closed = LocalConfig();
            closed.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            FailedToSendEmailException failure = Assert.Throws<FailedToSendEmailException>(() => new SmtpEmailProvider(closed).Send(NewEmail("Unreachable", "Never sent")));
            Assert.Equal("Message could not be sent.", failure.Message);

            Models.Email malformed = NewEmail("Malformed", "Never sent");
            malformed.ToAddress = "not an address";
            // A malformed address is expected to surface as FormatException from address parsing,
            // not wrapped in the provider's exception.
            Assert.Throws<FormatException>(() => new SmtpEmailProvider(LocalConfig()).Send(malformed));
        }
    }
}
