/*
 * Template management contract: create, update and delete by id, plus lookup by id, by name or all
 * at once, each returning the stored entities.
 */
using System.Collections.Generic;

using Common.Providers.Email.Entities;

namespace Common.Providers.Email.Intefaces.Services
{
    public interface IEmailTemplateService
    {
        EmailTemplate CreateEmailTemplate(string name, string content);
        EmailTemplate UpdateEmailTemplate(string name, string content, long id);
        bool DeleteEmailTemplate(long id);
        IEnumerable<EmailTemplate> GetAllEmailTemplates();
        EmailTemplate GetEmailTemplate(long id);
        EmailTemplate GetEmailTemplateByName(string name);
    }
}
