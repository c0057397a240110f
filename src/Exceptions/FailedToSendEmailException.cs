/*
 * Raised by SmtpEmailProvider in place of an SmtpException, carrying only that exception's
 * message.
 */
using System;

namespace Common.Providers.Email.Exceptions
{
    public class FailedToSendEmailException : Exception
    {
        public FailedToSendEmailException(string message)
            : base(message)
        {
        }
    }
}
