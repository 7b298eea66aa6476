/*
 * Holds one language's name and a lookup from key to text. The name is stored upper-cased and
 * trimmed. A key that is missing gives an empty string, not an exception.
 */
using System.Collections.Generic;
namespace Localization
{
    public class Language
    {
        public string name;
        //Key-Value pair from from the file
        public Dictionary<string, string> keyValuePair = new Dictionary<string, string>();

        public Language(string languageName)
        {
            //Standardize it
            name = languageName.ToUpper().Trim();
       
        }

        //Localized text value for key
        public string ValueOfKey(string key)
        {
            if (keyValuePair.ContainsKey(key))
            {
                return keyValuePair[key];
            }
            else
            {
                return string.Empty;
            }
        }

        public void SetKeyValue(string key, string value)
        {
            // Dictionary.Add throws on a key that is already present, so each key can be set only
            // once.
            keyValuePair.Add(key, value);
        }
    }

}
