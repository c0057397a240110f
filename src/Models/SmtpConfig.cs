/*
 * Connection settings for SmtpEmailProvider, with static factories that fill in host, port and SSL
 * for several preset mail services and take only the account credentials. Which fields are
 * actually used depends on the SmtpConfigurationType given to the provider.
 */
using System.Net.Mail;

namespace Common.Providers.Email.Models
{
    public class SmtpConfig
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public SmtpDeliveryMethod DeliveryMethod { get; set; }
        public bool EnableSSL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Read only under the Advanced configuration type, where it becomes SmtpClient.Timeout in
        /// milliseconds; the other types ignore it.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Network delivery is the default. Host and Port stay null and 0 unless set, and the
        /// Simple and Advanced types pass them on as they are.
        /// </summary>
        public SmtpConfig()
        {
            DeliveryMethod = SmtpDeliveryMethod.Network;
        }

        /// <summary>
        /// Each factory returns a fresh instance, with the credentials passed through unchanged and
        /// Timeout left at 0.
        /// </summary>
        public static SmtpConfig GetConfigForGoDaddy(string username, string password)
        {
            return new SmtpConfig()
            {
                Host = "smtpout.secureserver.net",
                Port = 25,
                EnableSSL = false,
                Username = username,
                Password = password
            };
        }

        public static SmtpConfig GetConfigForGmail(string username, string password)
        {
            return new SmtpConfig()
            {
                Host = "smtp.gmail.com",
                Port = 587,
                EnableSSL = true,
                Username = username,
                Password = password
            };
        }

        public static SmtpConfig GetConfigForOutlook(string username, string password)
        {
            return new SmtpConfig()
            {
                Host = "smtp-mail.outlook.com",
                Port = 25,
                EnableSSL = true,
                Username = username,
                Password = password
            };
        }

        public static SmtpConfig GetConfigForMailGun(string username, string password)
        {
            return new SmtpConfig()
            {
                Host = "smtp.mailgun.org",
                Port = 587,
                EnableSSL = true,
                Username = username,
                Password = password
            };
        }

        /// <summary>
        /// EnableSSL is not set here, so this preset keeps its false default.
        /// </summary>
        public static SmtpConfig GetConfigForSendGrid(string username, string password)
        {
            return new SmtpConfig()
            {
                Host = "smtp.sendgrid.net",
                Port = 587,
                Username = username,
                Password = password
            };
        }
    }
}
