/*
 * Runs the template service and the SMTP provider end to end. One context on templates.db serves
 * as both the repository's store and the unit of work. A template named welcome is fetched, or
 * created and committed, and its content is mailed with its placeholders filled to the host and
 * port given as arguments.
 */
using System;
using System.Collections.Generic;

using Common.Providers.Email.DAL;
using Common.Providers.Email.Entities;
using Common.Providers.Email.Models;
using Common.Providers.Email.Services;

namespace Common.Providers.Email.Example
{
    /// <summary>
    /// Finds or stores a welcome template in templates.db and sends it through the SMTP server named
    /// on the command line: HOST PORT.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Missing arguments throw IndexOutOfRangeException, and a port that is not a number
            // throws FormatException from int.Parse.
            SmtpConfig config = new SmtpConfig { Host = args[0], Port = int.Parse(args[1]) };

            using (EmailDataContext context = new EmailDataContext("templates.db"))
            {
                EmailTemplateService service = new EmailTemplateService(new EmailTemplateRepository(context), context);
                // A null lookup means no welcome row exists yet, so only the first run creates
                // one; later runs print the stored row.
                EmailTemplate template = service.GetEmailTemplateByName("welcome") ?? service.CreateEmailTemplate("welcome", "Hello {name}, welcome to {place}.");
                Console.WriteLine("Stored template {0} '{1}': {2}", template.Id, template.Name, template.Content);

                Models.Email email = new Models.Email { SenderName = "Example", FromAddress = "sender@example.com", RecieverName = "Ann", ToAddress = "ann@example.com", Subject = "Welcome", Message = template.Content };
                List<PlaceHolder> placeHolders = new List<PlaceHolder> { new PlaceHolder("{name}", "Ann"), new PlaceHolder("{place}", "the example") };
                new SmtpEmailProvider(config).SendEmailTemplate(email, placeHolders);
                Console.WriteLine("Sent '{0}' to {1}", email.Subject, email.ToAddress);
            }
        }
    }
}
