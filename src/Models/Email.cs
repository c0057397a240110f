/*
 * Plain data holder for one outgoing message, which SmtpEmailProvider reads to build a
 * MailMessage.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace Common.Providers.Email.Models
{
    public class Email
    {
        public string SenderName { get; set; }
        public string FromAddress { get; set; }
        public string RecieverName { get; set; }
        public string ToAddress { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public bool IsHtmlEmail { get; set; }
        public List<EmailAttachment> Attachments { get; set; }
        public List<EmailResource> EmailResources { get; set; }

        /// <summary>
        /// Both lists start empty so the provider can call Any on them; setting either to null
        /// makes sending throw.
        /// </summary>
        public Email()
        {
            Attachments = new List<EmailAttachment>();
            EmailResources = new List<EmailResource>();
        }
    }
}
