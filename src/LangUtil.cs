/*
 * Looks up display text for a key in the English or Chinese table, chosen by PrefsUtil's language.
 */
using System;

public class LangUtil
{
    public static string GetValue(string key)
    {
        Language nowLanguage = PrefsUtil.GetLanguage();
        string value = string.Empty;
        if (Language.English.Equals(nowLanguage))
        {
            // A missing key makes TryGetValue set value to null, so null is returned rather than
            // empty.
            LangValue.EnglishMap.TryGetValue(key, out value);
        }
        else
        {
            LangValue.ChineseMap.TryGetValue(key, out value);
        }
        return value;
    }
}
