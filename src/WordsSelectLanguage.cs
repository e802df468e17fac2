/*
 * Chooses the interface language at startup. Awake stores this instance and turns
 * Application.systemLanguage into a two-letter code. Start then passes a list of supported codes
 * to SetWords, which applies the device code through Words.SetLocalization when it is listed, or
 * else the list's first entry.
 */
using UnityEngine;

public class WordsSelectLanguage : MonoBehaviour {


    const string MULTI = "MULTI";

    /// <summary>
    /// Set in Awake, so the static SetWords works only after some instance has woken; if several
    /// instances exist, the last one to wake is used.
    /// </summary>
    static WordsSelectLanguage single;
	SystemLanguage deviceLanguage;
    string deviceLocalization = "undefined";
    
    
	void Awake () 
    {
        single = this;

        deviceLanguage = Application.systemLanguage;
        deviceLocalization = ConvertToLocalizationFronLanguage(deviceLanguage);
	}

	void Start ()
	{
		// "EN" comes first, so it is the fallback, and Words has no branch for it. A Polish device
		// yields "PL", which is not listed, so "EN" is applied and the strings stay unchanged.
		SetWords(new string[] { "EN", "ZH", "DE", "FR", "IT", "PT", "ES", "KO", "JA", "RU" });
	}

    public static void SetWords( string[] supportedLanguage )
    {
        if( single == null )
        {
            Debug.LogError("Add a script \"WordsSelectLanguage.cs\" in start scene!");
            return;
        }

        single._SetWords(supportedLanguage);
    }

    void _SetWords( string[] supportedLanguage )
    {
        if( BuildSupportLocalization(deviceLocalization, supportedLanguage) )
        {
            Words.SetLocalization( deviceLocalization );
        }
        else
        {
            // An empty list skips the call and leaves the current strings as they are.
            if( supportedLanguage.Length > 0 )
                Words.SetLocalization( supportedLanguage[0] );
        }
    }

    bool BuildSupportLocalization( string nLocalization, string[] nSupportedLocalization)
    {
        foreach (string word in nSupportedLocalization)
        {
            // Ordinal, case-sensitive match against each entry.
            if (nLocalization == word)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Languages not listed give "undefined"; every Chinese value gives "ZH". "EN", "PL" and "TR"
    /// can be returned, but Words has no branch for them.
    /// </summary>
    string ConvertToLocalizationFronLanguage(SystemLanguage sLanguage)
    {
        switch (sLanguage)
        {
            case SystemLanguage.English:
                return "EN";

            case SystemLanguage.German:
                return "DE";

            case SystemLanguage.Italian:
                return "IT";

            case SystemLanguage.Spanish:
                return "ES";

            case SystemLanguage.Portuguese:
                return "PT";

			case SystemLanguage.Polish:
				return "PL";

            case SystemLanguage.French:
                return "FR";

            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "ZH";

            case SystemLanguage.Japanese:
                return "JA";

            case SystemLanguage.Russian:
                return "RU";

            case SystemLanguage.Korean:
                return "KO";

            case SystemLanguage.Turkish:
                return "TR";

            default:
                return "undefined";

        }
    }


}
