/*
 * Keeps one persistent game-wide object that holds session state, saved settings, audio playback
 * and the level images. Awake keeps the first instance, survives scene loads, starts background
 * music and fills two sprite tables indexed by level number. Properties backed by fields (level,
 * timers, win and check flags) last only for the running session. Properties backed by PlayerPrefs
 * (coins, pen, mute, language, ads, image size, best times) persist between runs. Other scripts
 * reach all of this through the static _instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Func : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; every other script relies on it being non-null, so this object must
    /// exist in the first scene that loads.
    /// </summary>
    public static Func _instance;
	public AudioClip[] _audio;

    private int _countLine;
    private int _levelSelect;
    private float _time;
    private int _Coin;
    private int _coinAfterGame;
    private int _choicePen;
    private int _numStage;
    private int _isMute;
    private int _rectX;
    private int rectY;
    private int _languageI;
    private int _removeAds;

    private string _nowPnlShow;
    private string _language;

    private AudioSource audioS;
    private bool _isWin;
    private bool _isCheck;

    public Sprite[] _tex;
    public Sprite[] _ResourceTex;

    private string _nameTag;
    public float Time
    {
        get { return _time; }
        set { _time = value; }
    }
    public int LevelSelect
    {
        get { return _levelSelect; }
        set { _levelSelect = value; }
    }
    public int CountLine
    {
        get { return _countLine; }
        set { _countLine = value; }
    }

    void Awake()
    {
        // A second copy, for example one in a scene that is loaded again, destroys itself, so only
        // the first instance survives.
        if (_instance != null)
            Destroy(gameObject);
        else
        {
            _instance = this;
            audioS = GetComponent<AudioSource>();
            // _instance is already assigned here, which _playAudio needs for its mute check.
            _playAudio();
            // Both tables hold 66 slots, and the loops start at 1, so index 0 stays null and
            // levels 1 to 65 map directly to their level number.
            _tex = new Sprite[66];
            _ResourceTex = new Sprite[66];
            for (int i = 1; i < _tex.Length; i++)
            {
                try
                {
                    // Any exception while reading a file is swallowed, so a missing or unreadable
                    // image simply leaves that slot null.
                    Texture2D tex = _loadPNG("/sdcard/brainlines/Level" + i + ".png");
                    if (tex != null)
                        _tex[i] = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
                }
                catch (System.Exception)
                {

                }
            }
            for (int i = 1; i < _ResourceTex.Length; i++)
            {
                // Sprites bundled under Resources/img; a level with no asset keeps a null entry.
                Sprite tex = Resources.Load<Sprite>("img/Level" + i);
                if (tex != null)
                    _ResourceTex[i] = tex;
            }
            // Without this the object and its loaded sprites would be destroyed on the next scene
            // change.
            DontDestroyOnLoad(gameObject);
        }
    }
    private Texture2D _loadPNG(string name)
    {
        Texture2D Tex2D = null;
        // Returns null when the file does not exist.
        if (System.IO.File.Exists(name))
        {
            byte[] FileData = System.IO.File.ReadAllBytes(name);
            // The width and height come from the saved RectX and RectY preferences, which default
            // to 0.
            Tex2D = new Texture2D(_instance.RectX, _instance.RectY);     //Create new "empty" texture
            Tex2D.LoadImage(FileData);           //Load the imagedata into the texture (size is set automatically)
        }
        return Tex2D;
    }
    public void _onOffSound()
    {
        if (_instance.IsMute == 0)
            audioS.enabled = true;
        else audioS.enabled = false;
    }
    public void _giamAm(float i)
    {
        audioS.volume = i;
    }
    public void _buttonSound()
    {
        // Index 3 of _audio is the click clip and index 4 is the star clip, so the array needs at
        // least five entries.
        audioS.PlayOneShot(_audio[3]);
    }
	public void _StarSound()
    {
        audioS.PlayOneShot(_audio[4]);
    }
    void _playAudio()
    {
        // The integer overload of Random.Range excludes the upper bound, so the music is clip 0 or
        // clip 1.
        audioS.clip = _audio[Random.Range(0, 2)];
        audioS.Play();
        // The music keeps playing, but disabling the AudioSource silences it while the saved Mute
        // value is non-zero.
        if (_instance.IsMute == 0)
            audioS.enabled = true;
        else audioS.enabled = false;
    }

    public string NameTag
    {
        get { return _nameTag; }
        set { _nameTag = value; }
    }
    public bool IsWin
    {
        get { return _isWin; }
        set { _isWin = value; }
    }
    public int Coin
    {
        // With no stored value, GetInt returns 0.
        get { return PlayerPrefs.GetInt("Coin"); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }
    public int ChoicePen
    {
        get { return PlayerPrefs.GetInt("Pen", 0); }
        set { PlayerPrefs.SetInt("Pen", value); }
    }
    public string NowPnlShow
    {
        get { return _nowPnlShow; }
        set { _nowPnlShow = value; }
    }
    public int NumStage
    {
        get { return _numStage; }
        set { _numStage = value; }
    }
    public int IsMute
    {
        get { return PlayerPrefs.GetInt("Mute", 0); }
        set { PlayerPrefs.SetInt("Mute", value); }
    }
    public int CoinAfterGame
    {
        get { return _coinAfterGame; }
        set { _coinAfterGame = value; }
    }
    public int RectX
    {
        get { return PlayerPrefs.GetInt("RectX", 0); }
        set { PlayerPrefs.SetInt("RectX", value); }
    }
    public int RectY
    {
        get { return PlayerPrefs.GetInt("RectY", 0); }
        set { PlayerPrefs.SetInt("RectY", value); }
    }
    public bool IsCheck
    {
        get { return _isCheck; }
        set { _isCheck = value; }
    }
    public string Language
    {
        // Until a language is saved, this falls back to the device's system language name.
        get { return PlayerPrefs.GetString("Language", Application.systemLanguage.ToString()); }
        set { PlayerPrefs.SetString("Language", value); }
    }
    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("ADS", 0); ; }
        set { PlayerPrefs.SetInt("ADS", value); }
    }
    public void _setTimeTheBest(float time, int i)
    { 
        // Each level has its own key, for example level 7 uses "TimeBest7".
        PlayerPrefs.SetFloat("TimeBest" + i.ToString(), time);
    }
    public float _getTimeTheBest(int i)
    {
        // A result of 0 means no best time has been recorded for that level.
        return PlayerPrefs.GetFloat("TimeBest" + i.ToString(),0);
    }
}
