/*
 * Keeps one object alive across scene loads and holds shared game state that other scripts reach
 * through the static _instance. Coins, pen, mute, rect size and language go straight to
 * PlayerPrefs, so they survive restarts. Level, time, line count, flags and the open panel name
 * live only in fields. On first Awake it starts background music and fills two 66-slot sprite
 * arrays, one from PNG files on disk and one from Resources.
 */
using UnityEngine;

public class Func : MonoBehaviour {
    public static Func _instance;
    /// <summary>
    /// Clips by index: 0 and 1 are the background clips picked at random, 3 is the button sound and
    /// 4 is the star sound.
    /// </summary>
    public AudioClip[] _audio;
    int _countLine,_levelSelect;
    float _time;
    int _Coin;
    int _coinAfterGame;
    int _choicePen;
    int _numStage;
    int _isMute;
    int _rectX, rectY;
    int _languageI;
    string _nowPnlShow;
    string _language;
    AudioSource audioS;
    public float Time { get { return _time; } set {  _time = value; } }
    public int LevelSelect { get { return _levelSelect; } set { _levelSelect = value; } }
    public int CountLine { get { return _countLine; } set { _countLine = value; } }
    void Awake() {
        // Any later copy destroys itself, so the first instance keeps its state, music and
        // sprites.
        if (_instance != null) {
            Destroy(gameObject);
        }
        else {
            // _instance must be set before _playAudio and _loadPNG run, because they read IsMute
            // and RectX through it.
            _instance = this;
            audioS = GetComponent<AudioSource>();
            _playAudio();
            _tex = new Sprite[66];
            _ResourceTex = new Sprite[66];
            // Index 0 is skipped and stays null, so slot n holds the image for Level n, with n
            // from 1 to 65.
            for (int i = 1; i < _tex.Length; i++){
                // A failed read for one level is swallowed so the other levels still load, and
                // that slot stays null.
                try
                {
                    Texture2D _txt = _loadPNG("/sdcard/brainlines/Level"+i+".png");
                    if (_txt != null) {
                        _tex[i] = Sprite.Create(_txt, new Rect(0, 0, _txt.width, _txt.height), new Vector2(0f, 0f));
                    }
                }
                catch (System.Exception){
                }
        }
            for (int i = 1; i < _ResourceTex.Length; i++){
                Sprite _tx = Resources.Load<Sprite>("img/Level"+i);
                if (_tx != null) {
                    _ResourceTex[i] = _tx;
                }
            }
            DontDestroyOnLoad(gameObject);
        }
    }
    public Sprite[] _tex;
    public Sprite[] _ResourceTex;
    /// <summary>
    /// Returns null when the file does not exist. Otherwise the texture starts at RectX by RectY,
    /// both 0 unless set, and LoadImage resizes it to the image's own size.
    /// </summary>
    Texture2D _loadPNG(string name) {
        Texture2D tex = null;
        if (System.IO.File.Exists(name)) {
            byte[] fileData = System.IO.File.ReadAllBytes(name);
            tex = new Texture2D(_instance.RectX, _instance.RectY);
            tex.LoadImage(fileData);
        }
        return tex;
    }
    /// <summary>
    /// IsMute 0 means sound on; any other value disables the AudioSource, which silences music and
    /// one-shot sounds alike.
    /// </summary>
    public void _onOffSound() {
        if (_instance.IsMute == 0)
        {
            audioS.enabled = true;
        }
        else {
            audioS.enabled = false;
        }
    }
    public void _giamAm(float i) {
        audioS.volume = i;
    }
    public void _buttonSound() {
        audioS.PlayOneShot(_audio[3]);
    }
    public void _StarSound() {
        audioS.PlayOneShot(_audio[4]);

    }
    void _playAudio() {
        // Random.Range with int arguments excludes the upper bound, so this picks clip 0 or 1.
        audioS.clip = _audio[UnityEngine.Random.Range(0, 2)];
        audioS.Play();
        if (_instance.IsMute == 0)
        {
            audioS.enabled = true;
        }
        else
        {
            audioS.enabled = false;
        }
    }
    string _nameTag;
    public string NameTag { get { return _nameTag; } set { _nameTag = value; } }
    bool _isWin;
    public bool IsWin { get { return _isWin; } set {  _isWin = value; } }
    
    public int Coin { get { return PlayerPrefs.GetInt("Coin"); } set { PlayerPrefs.SetInt("Coin",value); } }
    public  int ChoicePen { get { return PlayerPrefs.GetInt("Pen",0); } set { PlayerPrefs.SetInt("Pen",value); }}
    public string NowPnlShow { get { return _nowPnlShow; } set { _nowPnlShow = value; } }
    public int NumStage { get { return _numStage; } set { _numStage = value; } }
    public int IsMute { get { return PlayerPrefs.GetInt("Mute",0); } set { PlayerPrefs.SetInt("Mute",value); } }
    public int CoinAfterGame { get { return _coinAfterGame; } set { _coinAfterGame = value; } }
    public int RectX { get { return PlayerPrefs.GetInt("RectX",0); } set { PlayerPrefs.SetInt("RectX",value); } }
    public int RectY { get { return PlayerPrefs.GetInt("RectY",0); } set { PlayerPrefs.SetInt("RectY",value); } }
    bool _isCheck;
    public bool IsCheck { get { return _isCheck; } set { _isCheck = value; } }
    public string Language{ get { return PlayerPrefs.GetString("Language",Application.systemLanguage.ToString()); } set { PlayerPrefs.SetString("Language",value); } }
    /// <summary>
    /// Best times are keyed per level, so level 7 uses "TimeBest7". A value of 0, the default,
    /// means no time is recorded yet.
    /// </summary>
    public void _setTimeTheBest(float time,int i) {
        PlayerPrefs.SetFloat("TimeBest"+i,time);  
    }
    public float _getTimeTheBest(int i) {
        return PlayerPrefs.GetFloat("TimeBest" + i, 0);
    }
}
