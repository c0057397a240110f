/*
 * Sending contract: send a plain email, or one whose body has its placeholder keys replaced first.
 */
using System.Collections.Generic;

using Common.Providers.Email.Models;

namespace Common.Providers.Email
{
    public interface IEmailProvider
    {
        bool Send(Models.Email email);
        bool SendEmailTemplate(Models.Email email, List<PlaceHolder> placeHolders);
    }
}
