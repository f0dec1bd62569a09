/*
 * Logs the device's system language once at startup and declares a nested language enum that,
 * inside this class, hides Unity's own SystemLanguage by name.
 */
using UnityEngine;

public class check_l : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // The property is typed as Unity's enum, so the log shows Unity's name for the language,
        // not a member of the nested enum below.
        Debug.Log(Application.systemLanguage);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public enum SystemLanguage
    {
        Afrikaans,
        Arabic,
        Basque,
        Belarusian,
        Bulgarian,
        Catalan,
        Chinese,
        Czech,
        Danish,
        Dutch,
        English,
        Estonian,
        Faroese,
        Finnish,
        French,
        German,
        Greek,
        Hebrew,
        Hungarian,
        /// <summary>
        /// This alias shares Hungarian's value 18, so the two names compare equal and the next
        /// member, Icelandic, continues from it at 19.
        /// </summary>
        Hugarian = Hungarian,
        Icelandic,
        Indonesian,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Lithuanian,
        Norwegian,
        Polish,
        Portuguese,
        Romanian,
        Russian,
        SerboCroatian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Vietnamese,
        Unknown
    }
}
