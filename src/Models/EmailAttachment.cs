using System.IO;
using System.Net.Mail;
using System.Text;

namespace Common.Providers.Email.Models
{
    /// <summary>
    /// In-memory attachment content with a fixed media type chosen by the constructor used.
    /// </summary>
    public class EmailAttachment
    {
        public Stream Data { get { return _stream; } }
        public string Filename { get { return _filename; } }
        public string MediaType { get { return _mediaType; } }
        /// <summary>
        /// Each read wraps a new copy of the content in a new Attachment, so the same email can be
        /// sent again.
        /// </summary>
        public Attachment AttachmentFile { get { return new Attachment(new MemoryStream(_stream.ToArray()), Filename, MediaType); } }

        private readonly MemoryStream _stream;
        private readonly string _filename;
        private readonly string _mediaType;

        public EmailAttachment(byte[] data, string filename)
        {
            _stream = new MemoryStream(data);
            _filename = filename;

            // Binary data gets the generic octet-stream type, whatever the file name says.
            _mediaType = "application/octet-stream";
        }

        /// <summary>
        /// String content is stored as UTF-8 bytes and sent as text/html.
        /// </summary>
        public EmailAttachment(string data, string filename)
        {
            _stream = new MemoryStream(Encoding.UTF8.GetBytes(data));
            _filename = filename;
            _mediaType = "text/html";
        }
    }
}
