/*
 * Fills a template by plain string replacement of each key with its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Providers.Email.Models;

namespace Common.Providers.Email
{
    public class SimpleTemplateProcessor : ITemplateProcessor
    {
        public string Process(string template, List<PlaceHolder> placeHolders)
        {
            // A null or empty list leaves the template as is. Keys run in list order, so the pairs
            // ({a},{b}) then ({b},2) turn "{a}" into "2".
            if (placeHolders != null && placeHolders.Any())
                template = placeHolders.Aggregate(template, (current, placeHolder) => current.Replace(placeHolder.Key, placeHolder.Value));

            return template;
        }
    }
}
