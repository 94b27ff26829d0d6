/// <summary>
/// Texts of LanguageData in the current language; cleared (_gameTexts = null) when it changes.
/// </summary>
public class GameLanguage {

    public static GameLanguage _gameTexts;
    static string[] _languages = { "English", "Vietnamese", "Russian", "Chinese", "French", "Portuguese", "Spanish", "Indonesian", "German" };
    int _slot;

    public static GameLanguage gameTexts
    {
        get
        {
            if (_gameTexts == null)
            {
                _gameTexts = new GameLanguage();
                // Any other language reads slot 0 (English).
                _gameTexts._slot = System.Math.Max(0, System.Array.IndexOf(_languages, Func._instance.Language));
            }
            return _gameTexts;
        }
    }

    public string getText(string key)
    {
        if (key == "Taptostart")
            key = "Tap_To_Start";
        return ((string[])typeof(LanguageData).GetField(key).GetValue(null))[_slot];
    }
}
