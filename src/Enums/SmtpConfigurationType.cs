/*
 * Picks which SmtpConfig fields SmtpEmailProvider copies onto its SmtpClient.
 */
namespace Common.Providers.Email.Enums
{
    public enum SmtpConfigurationType
    {
        None,
        Simple,
        Advanced
    }
}
