/*
 * Data context contract that exposes the email template set the template repository works on.
 */
using System.Data.Entity;

using Common.Data.Interfaces;
using Common.Providers.Email.Entities;

namespace Common.Providers.Email.Intefaces.Data
{
    public interface IEmailProviderDataContext : IDbContext
    {
        DbSet<EmailTemplate> EmailTemplates { get; set; }
    }
}
