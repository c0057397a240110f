/*
 * Checks the placeholder processor on its own, with no database or mail server involved.
 */
using System.Collections.Generic;

using Common.Providers.Email.Models;
using Xunit;

namespace Common.Providers.Email.Tests
{
    public class SimpleTemplateProcessorTests
    {
        private readonly ITemplateProcessor _processor = new SimpleTemplateProcessor();

        [Fact]
        public void Process_ReplacesEveryOccurrenceOfEachKeyCaseSensitively()
        {
            List<PlaceHolder> placeHolders = new List<PlaceHolder> { new PlaceHolder("{name}", "Ann"), new PlaceHolder("{day}", "Monday") };

            // Both {name} occurrences are filled, while {Name} differs only in case and is left as
            // it is.
            Assert.Equal("Ann, see you Monday. Ann, {Name}!", _processor.Process("{name}, see you {day}. {name}, {Name}!", placeHolders));
        }

        [Fact]
        public void Process_LeavesTextUnchangedForNullOrEmptyList()
        {
            // A null list and an empty list both return the text unchanged.
            Assert.Equal("Hi {name}", _processor.Process("Hi {name}", null));
            Assert.Equal("Hi {name}", _processor.Process("Hi {name}", new List<PlaceHolder>()));
        }
    }
}
