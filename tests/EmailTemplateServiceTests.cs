/*
 * Tests the template service against a temporary SQLite file. Each test writes through one
 * EmailDataContext, disposes it, then reads back through fresh contexts, so every assertion sees
 * only rows that reached the file. xUnit builds a new class instance for each test, so each test
 * gets its own file, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using Common.Providers.Email.DAL;
using Common.Providers.Email.Example;
using Common.Providers.Email.Services;
using Xunit;

namespace Common.Providers.Email.Tests
{
    /// <summary>
    /// Runs only where the native SQLite library that the example copies can load.
    /// </summary>
    public sealed class X64FactAttribute : FactAttribute
    {
        public X64FactAttribute()
        {
            // A non-null Skip makes xUnit report the test as skipped, so a process that is not x64
            // never loads the native library or opens the database.
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "The native SQLite library is served for linux-x64 only.";
        }
    }

    /// <summary>
    /// Each test writes through one context on a fresh database and reads what was committed through a new one.
    /// </summary>
    public class EmailTemplateServiceTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file. SQLite opens a zero-length file as a new
        /// database, and the context constructor then adds the table.
        /// </summary>
        private readonly string _path = Path.GetTempFileName();

        private EmailTemplateService NewService(EmailDataContext context)
        {
            return new EmailTemplateService(new EmailTemplateRepository(context), context);
        }

        private T Read<T>(Func<EmailTemplateService, T> query)
        {
            using (EmailDataContext context = new EmailDataContext(_path))
            {
                // The query must finish reading inside the lambda, because the context is disposed
                // as soon as it returns.
                return query(NewService(context));
            }
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        [X64Fact]
        public void Create_IsFoundByIdNameAndInAll()
        {
            long id;
            using (EmailDataContext context = new EmailDataContext(_path))
            {
                NewService(context).CreateEmailTemplate("welcome", "Hi {name}");
                id = NewService(context).CreateEmailTemplate("reminder", "See you {day}").Id;
            }

            Assert.Equal("See you {day}", Read(service => service.GetEmailTemplate(id)).Content);
            Assert.Equal(id, Read(service => service.GetEmailTemplateByName("reminder")).Id);
            Assert.Null(Read(service => service.GetEmailTemplateByName("never stored")));
            // The query asks for no ordering, so this expects the rows back in the order they were
            // inserted.
            Assert.Equal(new[] { "welcome", "reminder" }, Read(service => service.GetAllEmailTemplates().Select(template => template.Name).ToArray()));
        }

        [X64Fact]
        public void Update_ReplacesNameAndContent()
        {
            using (EmailDataContext context = new EmailDataContext(_path))
            {
                EmailTemplateService service = NewService(context);
                service.UpdateEmailTemplate("greeting", "Hello {name}", service.CreateEmailTemplate("welcome", "Hi {name}").Id);
            }

            Assert.Equal("Hello {name}", Read(service => service.GetEmailTemplateByName("greeting")).Content);
            // The old name no longer matches anything, which shows the update replaced the row
            // rather than adding a second one.
            Assert.Null(Read(service => service.GetEmailTemplateByName("welcome")));
        }

        [X64Fact]
        public void Delete_RemovesTheTemplateAndThrowsForAnIdNeverStored()
        {
            using (EmailDataContext context = new EmailDataContext(_path))
            {
                EmailTemplateService service = NewService(context);
                Assert.True(service.DeleteEmailTemplate(service.CreateEmailTemplate("welcome", "Hi {name}").Id));
                // The fresh file has held only one row, so id 42 is absent. Find returns null,
                // Remove rejects that null with ArgumentNullException, and the service lets the
                // exception reach the caller.
                Assert.Throws<ArgumentNullException>(() => service.DeleteEmailTemplate(42));
            }

            Assert.Empty(Read(service => service.GetAllEmailTemplates()));
        }
    }
}
