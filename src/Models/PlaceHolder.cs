/*
 * One search-and-replace pair: every occurrence of Key in a template becomes Value.
 */
namespace Common.Providers.Email.Models
{
    public class PlaceHolder
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public PlaceHolder(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
