/*
 * Describes an inline file embedded in an HTML body under a content ID.
 */
using System.Net.Mail;
using System.Net.Mime;

namespace Common.Providers.Email.Models
{
    public class EmailResource
    {
        /// <summary>
        /// Each read builds a new LinkedResource that opens the file at the path, so each caller
        /// owns what it gets.
        /// </summary>
        public LinkedResource LinkedResource { get { return new LinkedResource(_path) { ContentId = _resourceId, ContentType = _contentType }; } }
        private readonly string _path;
        private readonly string _resourceId;
        private readonly ContentType _contentType;

        public EmailResource(string resourceId, string path, ContentType contentType)
        {
            _resourceId = resourceId;
            _path = path;
            _contentType = contentType;
        }
    }
}
