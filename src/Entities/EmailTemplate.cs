/*
 * A stored email template: a name used for lookup and content that holds placeholder keys.
 */
using Common.Data.Entities;

namespace Common.Providers.Email.Entities
{
    public class EmailTemplate : EntityBase
    {
        public string Name { get; set; }
        public string Content { get; set; }

        public EmailTemplate()
        {
        }
    }
}
