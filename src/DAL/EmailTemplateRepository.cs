/*
 * Repository for stored email templates. All create, read, update and delete behaviour comes from
 * GenericRepository, bound here to the email provider data context.
 */
using Common.Data;
using Common.Providers.Email.Entities;
using Common.Providers.Email.Intefaces.DAL;
using Common.Providers.Email.Intefaces.Data;

namespace Common.Providers.Email.DAL
{
    public class EmailTemplateRepository : GenericRepository<EmailTemplate>, IEmailTemplateRepository
    {
        public EmailTemplateRepository(IEmailProviderDataContext context) : base(context)
        {
        }
    }
}
