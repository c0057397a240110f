/*
 * Contract for turning a template string into final text using key-value placeholders.
 */
using System.Collections.Generic;

using Common.Providers.Email.Models;

namespace Common.Providers.Email
{
    public interface ITemplateProcessor
    {
        string Process(string template, List<PlaceHolder> placeHolders);
    }
}
