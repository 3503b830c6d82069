/*
 * Sets up a level's HUD from Func and runs its countdown and play clock. Start resets the shared
 * per-level state and loads the level's time limit from TimeData. FixedUpdate counts down once
 * IsCheck is set and until the win, adds elapsed time to Func.Time, and on the win picks the stars
 * and shows the win panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {
    public GameObject _txtQuest;
    public GameObject _showTime;
    public GameObject _txtLevel;
    public GameObject _txtTimeBest;
    public GameObject _pnlWin;
    /// <summary>
    /// Static so pnlWinCTL can read the star count; Start resets it to 0 for each level.
    /// </summary>
    public static int _setStar=0;

    public UILabel hint;
    public UILabel Yes;
    public UILabel No;

    float time;
    float _timeDF;
	// Use this for initialization
	void Start () {
        Func._instance._giamAm(0.75f);
        Func._instance.IsCheck = false;
        _text();
        UILabel quest = _txtQuest.GetComponent<UILabel>();
        UILabel lv = _txtLevel.GetComponent<UILabel>();
        int i = Func._instance.LevelSelect;
        lv.text = i.ToString();
        _setStar = 0;
        Func._instance.CountLine = 0;
        Func._instance.Time = 0;
        Func._instance.IsWin = false;
        _showQuest(quest);
        UILabel timeShow = _showTime.GetComponent<UILabel>();
        _setTime();
        // _timeDF keeps the full limit so the star thresholds can compare against it after time
        // counts down.
        _timeDF = time;
        timeShow.text = time.ToString();

        // A stored best of 0 means none is recorded. Otherwise "0.#" shows at most one decimal, so
        // 12.34 appears as 12.3.
        if (Func._instance._getTimeTheBest(Func._instance.LevelSelect) == 0)
        {
            _txtTimeBest.GetComponent<UILabel>().text = "0";
        }
        else
        {
            _txtTimeBest.GetComponent<UILabel>().text = Func._instance._getTimeTheBest(Func._instance.LevelSelect).ToString("0.#");
        }
        
    }
    void _text(){
        hint.text = GameLanguage.gameTexts.getText("Hintlbl");
        Yes.text = GameLanguage.gameTexts.getText("Yes");
        No.text = GameLanguage.gameTexts.getText("No");
    }
    void FixedUpdate()
    {
        // The first time the level is seen won, the stars are set and the win panel opens.
        if (Func._instance.IsWin && !_pnlWin.activeSelf)
        {
            _setStarWin();
            _pnlWin.SetActive(true);
        }
        if (!Func._instance.IsWin && Func._instance.IsCheck)
        {
            time -= Time.deltaTime;
        }
        // The label stops updating once time goes below 0, though the count itself keeps going
        // negative.
        if (time >= 0 && !Func._instance.IsWin)
        {
            _showTime.GetComponent<UILabel>().text = time.ToString("0.#");
        }
        if (!Func._instance.IsWin)
        {
            Func._instance.Time += Time.deltaTime;
        }
    }
    void _showQuest(UILabel txt) {
        txt.text = GameLanguage.gameTexts.getText("Mission" + Func._instance.LevelSelect);
    }
    void _setTime() {
        time = TimeData.Time[Func._instance.LevelSelect];
    }

    /// <summary>
    /// With a 30 second limit the threshold is 10: 12 left gives 3 stars, 5 left gives 2, and below
    /// 0 gives 1.
    /// </summary>
    public void _setStarWin() {
        if (time > _timeDF / 3 && Func._instance.IsWin)
        {
            _setStar = 3;
        }
        else if (time <= _timeDF / 3 && time >= 0 && Func._instance.IsWin)
        {
            _setStar = 2;
        }
        else if (time < 0 && Func._instance.IsWin) {
            _setStar = 1;
        }
    }

}
