/*
 * Manages stored email templates through the repository, committing the unit of work after every
 * write so each call saves on its own. Reads go straight to the repository without a commit.
 */
using System.Collections.Generic;

using Common.Data.Interfaces;
using Common.Providers.Email.Entities;
using Common.Providers.Email.Intefaces.DAL;
using Common.Providers.Email.Intefaces.Services;

namespace Common.Providers.Email.Services
{
    public class EmailTemplateService : IEmailTemplateService
    {
        private readonly IEmailTemplateRepository _emailTemplateRepository;
        private readonly IUnitOfWork _unitOfWork;

        public EmailTemplateService(IEmailTemplateRepository emailTemplateRepository, IUnitOfWork unitOfWork)
        {
            _emailTemplateRepository = emailTemplateRepository;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns the same instance that was handed to the repository, after the commit has run.
        /// </summary>
        public EmailTemplate CreateEmailTemplate(string name, string content)
        {
            EmailTemplate emailTemplate = new EmailTemplate
            {
                Name = name,
                Content = content
            };

            _emailTemplateRepository.Create(emailTemplate);
            _unitOfWork.Commit();

            return emailTemplate;
        }

        public EmailTemplate UpdateEmailTemplate(string name, string content, long id)
        {
            // The entity is loaded first and changed in place, so both Name and Content are always
            // overwritten, even with null.
            EmailTemplate emailTemplate = _emailTemplateRepository.Get(id);

            emailTemplate.Name = name;
            emailTemplate.Content = content;

            _emailTemplateRepository.Update(emailTemplate);
            _unitOfWork.Commit();

            return emailTemplate;
        }

        /// <summary>
        /// Returns true whenever Delete and Commit finish without throwing; no false result is
        /// produced here.
        /// </summary>
        public bool DeleteEmailTemplate(long id)
        {
            _emailTemplateRepository.Delete(id);
            _unitOfWork.Commit();

            return true;
        }

        public IEnumerable<EmailTemplate> GetAllEmailTemplates()
        {
            return _emailTemplateRepository.GetAll();
        }

        public EmailTemplate GetEmailTemplate(long id)
        {
            return _emailTemplateRepository.Get(id);
        }

        public EmailTemplate GetEmailTemplateByName(string name)
        {
            // Matches the name exactly; GetBy decides which record comes back when names repeat.
            return _emailTemplateRepository.GetBy(x => x.Name == name);
        }
    }
}
