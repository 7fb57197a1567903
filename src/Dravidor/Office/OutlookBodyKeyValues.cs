using System;
using System.Collections.Generic;
using System.Net;

namespace Dravidor.Office
{
    public class OutlookBodyKeyValues : Dictionary<string, string>
    {
        public string ReplaceKeys(string body, bool isBodyHtml)
        {
            string BodyNew = body;

            foreach (KeyValuePair<string, string> keyvalue in this)
            {
                string ReplaceText = keyvalue.Value;
                // The value is HTML-encoded and only Environment.NewLine becomes a break, so a lone
                // "\n" in a value stays as is.
                if (isBodyHtml)
                    ReplaceText = WebUtility.HtmlEncode(ReplaceText).Replace(Environment.NewLine, "<br>");

                // Replacements run in dictionary order, so a value containing another key may
                // itself be replaced later.
                BodyNew = BodyNew.Replace(keyvalue.Key, ReplaceText);
            }

            return BodyNew;
        }
    }
}
