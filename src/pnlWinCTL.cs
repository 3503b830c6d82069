/*
 * Runs the win panel. Start sets time scale to 0, hides the mini camera, stops LinePhysics and
 * shows the play time. It also unlocks the next level, pays coins for stars beyond the saved best
 * and records the best time. Stars two and three appear with a sound when _setStar2 and _setStar3
 * are called. The ad callback only enqueues its coin bonus on the static ExecuteOnMainThread
 * queue, which Update drains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pnlWinCTL : MonoBehaviour {
    public GameObject _line;
    public GameObject _txtTime;
    public GameObject _star1;
    public GameObject _star2;
    public GameObject _star3;
    public UILabel _coinAFterGame;
    public UILabel x50;
    public MiniCam _min;
    public SetStar _wwin;
    public GameObject _nextButton;
    int _coin;
    void Awake() {
        // From level 59 on the next button is hidden, so _nextLevel from here never takes
        // LevelSelect beyond 59.
        if (Func._instance.LevelSelect >= 59) {
            _nextButton.SetActive(false);
        }
    }
    void Start () {
        
        this.StopAllCoroutines();
        x50.text = GameLanguage.gameTexts.getText("x50Coin");
        Time.timeScale = 0;
        _min._minCamHide();
        _line.GetComponent<LinePhysics>().enabled = false;
        _showTime(_txtTime.GetComponent<UILabel>());

        // Marks the next level as unlocked; winning level 7 sets the key Level8 to 1.
        PlayerPrefs.SetInt("Level"+(Func._instance.LevelSelect+1),1);
        // Star one shows for any result from 1 to 3 stars; stars two and three wait for _setStar2
        // and _setStar3.
        if (GamePlayManager._setStar == 1)
        {
            _star1.SetActive(true);
        }
        else if (GamePlayManager._setStar == 2)
        {
            _star1.SetActive(true);
        }
        else if (GamePlayManager._setStar == 3)
        {
            _star1.SetActive(true);
        }
        // Only stars above the saved best pay, 10 coins each: a saved 1 and a new 3 pays 20 and
        // saves 3. Otherwise the x50 offer's parent is hidden and nothing is paid.
        if (GamePlayManager._setStar > PlayerPrefs.GetInt("Level" + Func._instance.LevelSelect + "Star"))
        {
            Func._instance.CoinAfterGame = (GamePlayManager._setStar - PlayerPrefs.GetInt("Level" + Func._instance.LevelSelect + "Star")) * 10;
            PlayerPrefs.SetInt("Level" + Func._instance.LevelSelect + "Star", GamePlayManager._setStar);
        }
        else
        {
            x50.gameObject.transform.parent.gameObject.SetActive(false);
            Func._instance.CoinAfterGame = 0;
        }
        _coinAFterGame.text = Func._instance.CoinAfterGame.ToString();
        Func._instance.Coin += Func._instance.CoinAfterGame;
        // A nonzero best is replaced only by a lower Time. A best of 0, meaning none is stored, is
        // always replaced by this run's Time.
        if (Func._instance._getTimeTheBest(Func._instance.LevelSelect) != 0 && Func._instance._getTimeTheBest(Func._instance.LevelSelect) > Func._instance.Time)
        {
            Func._instance._setTimeTheBest(Func._instance.Time, Func._instance.LevelSelect);
        }
        if (Func._instance._getTimeTheBest(Func._instance.LevelSelect) == 0) {
            Func._instance._setTimeTheBest(Func._instance.Time, Func._instance.LevelSelect);
        }
    }
    public void _setStar2()
    {
        if (GamePlayManager._setStar == 2 || GamePlayManager._setStar == 3)
        {
            _star2.SetActive(true);
            Func._instance._StarSound();
        }
    }
    public void _setStar3()
    {
        if (GamePlayManager._setStar == 3)
        {
            _star3.SetActive(true);
            Func._instance._StarSound();
        }
    }
    public void _soundEndStar3()
    {
        Func._instance._StarSound();
    }

    void _showTxt(Text txt) {
        txt.text = Func._instance.CountLine.ToString();
    }
    void _showTime(UILabel txt) {
        txt.text = Func._instance.Time.ToString("0.#");
        
    }

    public void x2Coin() {
        
        
        Func._instance._buttonSound();
        UnityEvent CallProcess = new UnityEvent();
        CallProcess.AddListener(callprocesscongtien);
        ShowAdmob.Instance.ShowAd(CallProcess);
    }

    public void callprocesscongtien()
    {
        ExecuteOnMainThread.Enqueue(() =>
        {
          _coin = Func._instance.CoinAfterGame;
          // Adds half again, so 20 becomes 30; Start already paid the 20, so only the 10 is paid.
          Func._instance.CoinAfterGame += _coin/2;
          _coinAFterGame.text = Func._instance.CoinAfterGame.ToString();
          Func._instance.Coin += _coin/2;
          Func._instance._buttonSound();
          x50.gameObject.transform.parent.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Goes on to the next level the way a level button opens one.
    /// </summary>
    public void _nextLevel() {
        // LevelSelect must change before the load, because the new scene's GamePlayManager.Start
        // reads it.
        Func._instance.LevelSelect += 1;
        AutoFade.LoadLevel("GamePlay", 0.25f, 0, Color.clear);
        Func._instance._buttonSound();
    }

    public void _share() {
        Func._instance._buttonSound();
        NativeShare _ns = FindObjectOfType<NativeShare>();
        if (_ns != null) {
            _ns.ShareScreenshotWithText("Congratulations ! Brain Lines Physics the new level of success.");
        }
    }
	// Update is called once per frame
	void Update () {
        // Update still runs while time scale is 0, so queued ad rewards are applied on the frozen
        // win screen.
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue()();
        }
    }
    public static Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();
}
