/*
 * Sends Email models over SMTP with one SmtpClient, built at construction from an SmtpConfig.
 * Sending builds a MailMessage, replaces placeholders in the body and attaches fresh copies of
 * each attachment. When inline resources exist, it also adds an HTML alternate view that carries
 * them. An SmtpException is rethrown as FailedToSendEmailException; other failures, such as a
 * malformed address, propagate as they are.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

using Common.Providers.Email.Enums;
using Common.Providers.Email.Exceptions;

namespace Common.Providers.Email
{
    public class SmtpEmailProvider : IEmailProvider
    {
        /// <summary>
        /// Shared by every send on this instance. SmtpClient allows only one send at a time, so
        /// concurrent calls on one provider throw.
        /// </summary>
        private readonly SmtpClient _client;

        public SmtpEmailProvider(Models.SmtpConfig config, SmtpConfigurationType type = SmtpConfigurationType.Simple)
        {
            switch (type)
            {
                // None copies only the delivery method; host, port and credentials stay at
                // whatever the parameterless SmtpClient reads from application configuration.
                case SmtpConfigurationType.None:
                    _client = new SmtpClient()
                    {
                        DeliveryMethod = config.DeliveryMethod
                    };
                    break;
                // Simple sets the connection and credentials but leaves SmtpClient's own default
                // timeout.
                case SmtpConfigurationType.Simple:
                    _client = new SmtpClient()
                    {
                        DeliveryMethod = config.DeliveryMethod,
                        Host = config.Host,
                        Port = config.Port,
                        EnableSsl = config.EnableSSL,
                        Credentials = new NetworkCredential(config.Username, config.Password),
                    };
                    break;
                // Advanced also applies the Timeout from the config.
                case SmtpConfigurationType.Advanced:
                    _client = new SmtpClient()
                    {
                        DeliveryMethod = config.DeliveryMethod,
                        Host = config.Host,
                        Port = config.Port,
                        EnableSsl = config.EnableSSL,
                        Credentials = new NetworkCredential(config.Username, config.Password),
                        Timeout = config.Timeout
                    };
                    break;
                // Values outside the enum fall back to the same minimal client as None.
                default:
                    _client = new SmtpClient()
                    {
                        DeliveryMethod = config.DeliveryMethod
                    };
                    break;
            }
        }

        public bool Send(Models.Email email)
        {
            // An empty placeholder list makes the template step return the body unchanged.
            return SendEmailTemplate(email, new List<Models.PlaceHolder>());
        }

        public bool SendEmailTemplate(Models.Email email, List<Models.PlaceHolder> placeHolders)
        {
            try
            {
                MailAddress sender = new MailAddress(email.FromAddress, email.SenderName);
                MailAddress reciever = new MailAddress(email.ToAddress, email.RecieverName);

                using (MailMessage mail = new MailMessage(sender, reciever)
                    {
                        Subject = email.Subject,
                        Body = email.Message,
                        IsBodyHtml = email.IsHtmlEmail,
                    })
                {
                    SimpleTemplateProcessor templateProcessor = new SimpleTemplateProcessor();
                    // Placeholders are replaced only in the body, not in the subject.
                    mail.Body = templateProcessor.Process(mail.Body, placeHolders);


                    if (email.Attachments.Any())
                    {
                        // Each AttachmentFile read copies the stored bytes into a new Attachment
                        // owned by this message.
                        foreach (Models.EmailAttachment attachment in email.Attachments)
                        {
                            mail.Attachments.Add(attachment.AttachmentFile);
                        }
                    }

                    if (email.EmailResources.Any())
                    {
                        // Built from the already processed body and always marked as HTML, so the
                        // message is sent as HTML even if IsHtmlEmail was false. Images in the
                        // body refer to the resources by their content ID.
                        AlternateView altView = AlternateView.CreateAlternateViewFromString(mail.Body, null, MediaTypeNames.Text.Html);

                        foreach (Models.EmailResource emailResource in email.EmailResources)
                        {
                            altView.LinkedResources.Add(emailResource.LinkedResource);
                        }

                        mail.AlternateViews.Add(altView);
                        mail.IsBodyHtml = true;
                    }

                    try
                    {
                        _client.Send(mail);
                    }
                    finally
                    {
                        // Mono's MailMessage.Dispose releases nothing, so the views are released here,
                        // and with them the files of the inline images.
                        foreach (AlternateView view in mail.AlternateViews)
                        {
                            view.Dispose();
                        }
                    }

                    // Reached only when Send returns, so this method reports failure by throwing
                    // rather than by returning false.
                    return true;
                }
            }
            catch (SmtpException smtpException)
            {
                // Only the message is carried over into the new exception.
                throw new FailedToSendEmailException(smtpException.Message);
            }
        }
    }
}
