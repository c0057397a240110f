using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Common.Providers.Email.Entities;

namespace Common.Providers.Email.Intefaces.DAL
{
    /// <summary>
    /// Stages template changes; EmailTemplateService commits them through the unit of work.
    /// </summary>
    public interface IEmailTemplateRepository
    {
        void Create(EmailTemplate emailTemplate);
        EmailTemplate Get(long id);
        void Update(EmailTemplate emailTemplate);
        void Delete(long id);
        IEnumerable<EmailTemplate> GetAll();
        EmailTemplate GetBy(Expression<Func<EmailTemplate, bool>> predicate);
    }
}
