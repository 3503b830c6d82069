/*
 * Controls the gameplay overlay panels for ads, hint and shop, and tracks which one is open in
 * Func.NowPnlShow. Opening a panel shows the background, slides the panel in with its
 * TweenPosition, sets time scale to 0 and disables LinePhysics. Closing it, by button, background
 * tap or Escape, resets the tween, clears NowPnlShow, re-enables LinePhysics and restores time
 * scale. The first ad callback from ShowAdmob reveals the hint panel. The next one opens a
 * per-level link, and after that _showPnlAds opens the link without showing the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pnlCTL : MonoBehaviour {
    public GameObject _pnlADs;
    public GameObject _pnlBG;
    public GameObject _pnlHint;
    public GameObject _Line;
    public GameObject _pnlStore;
    public GameObject _LineHint;
    public GameObject _btnX2Coin;
    /// <summary>
    /// _isWatchingADs becomes true after the first ad callback and _isWatchingLink after the
    /// second; nothing here sets either back to false.
    /// </summary>
    bool _isWatchingADs;
    bool _isWatchingLink;
    void Update() {
        // GetKeyDown fires once a press, so a held key closes the open panel without leaving the level.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Each panel branch undoes its own opening: it hides the background, resets the tween,
            // restores time scale, clears the panel name and re-enables LinePhysics.
            if (Func._instance.NowPnlShow == "Ads") {
                _pnlBG.SetActive(false);
                TweenPosition _tp = _pnlADs.GetComponent<TweenPosition>();
                _tp.ResetToBeginning();
                // While CountLine is still 0, as GamePlayManager.Start sets it, time scale stays
                // 0; otherwise normal speed resumes.
                if (Func._instance.CountLine == 0) {
                    Time.timeScale = 0f;
                }
                else {
                    Time.timeScale = 1f;
                }
                Func._instance.NowPnlShow = string.Empty;
                _Line.GetComponent<LinePhysics>().enabled = true;
            }
            else if (Func._instance.NowPnlShow == "Hint") {
                _pnlBG.SetActive(false);
                TweenPosition _tp = _pnlHint.GetComponent<TweenPosition>();
                _tp.ResetToBeginning();
                TweenPosition _txp = _LineHint.GetComponent<TweenPosition>();
                _txp.ResetToBeginning();
                if (Func._instance.CountLine == 0) {
                    Time.timeScale = 0f;
                }
                else {
                    Time.timeScale = 1f;
                }
                Func._instance.NowPnlShow = string.Empty;
                _Line.GetComponent<LinePhysics>().enabled = true;
            }
            else if (Func._instance.NowPnlShow == "Shop") {
                _pnlBG.SetActive(false);
                TweenPosition _tp = _pnlStore.GetComponent<TweenPosition>();
                _tp.ResetToBeginning();
                if (Func._instance.CountLine == 0) {
                    Time.timeScale = 0f;
                }
                else {
                    Time.timeScale = 1f;
                }
                Func._instance.NowPnlShow = string.Empty;
                _Line.GetComponent<LinePhysics>().enabled = true;
            }
            else {
                // With no panel named, Escape leaves the level and fades to StageManager.
                AutoFade.LoadLevel("StageManager", 0.25f, 0, Color.clear);
            }

            Func._instance._buttonSound();
        }
    }

    public void _showPnlAds() {
        if (_isWatchingLink == false)
        {
            _Line.GetComponent<LinePhysics>().enabled = false;
            Func._instance.NowPnlShow = "Ads";
            Time.timeScale = 0;
            _pnlBG.SetActive(true);
            // The panel is placed below the view at y -732 so the tween slides it up to the local
            // origin.
            _pnlADs.transform.localPosition = new Vector3(0, -732);
            TweenPosition _tp = _pnlADs.GetComponent<TweenPosition>();
            _tp.ResetToBeginning();
            _tp.from = new Vector3(0, -732);
            _tp.to = new Vector3(0, 0);
            _tp.enabled = true;
        }
        else {
            // Level numbers start at 1, so level 1 reads Link entry 0.
            Application.OpenURL("https://" + youtube.Link[Func._instance.LevelSelect - 1]);
        }
        Func._instance._buttonSound();
    }
    public void _closePnlAds() {

        
        Func._instance._buttonSound();
        _pnlBG.SetActive(false);
        TweenPosition _tp = _pnlADs.GetComponent<TweenPosition>();
        _tp.ResetToBeginning();
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        if (Func._instance.CountLine == 0) {
            Time.timeScale = 0f;
        }
        else {
            Time.timeScale = 1f;
        }
    }
    public void _yesAds() {

        Func._instance._buttonSound();
        // callprocesshint runs only when ShowAdmob invokes this event, so its timing depends on
        // ShowAdmob.
        UnityEvent CallProcessHint = new UnityEvent();
        CallProcessHint.AddListener(callprocesshint);
        ShowAdmob.Instance.ShowAd(CallProcessHint);
        
        
    }
    public void callprocesshint()
    {
        TweenPosition _tp = _pnlHint.GetComponent<TweenPosition>();
        TweenPosition _etp = _pnlADs.GetComponent<TweenPosition>();
        TweenPosition _txp = _LineHint.GetComponent<TweenPosition>();
        // On the first callback the ads tween resets and the hint panel slides in from x 1529. The
        // background stays up because the hint panel takes the ads panel's place.
        if (_isWatchingADs == false)
        {
            _isWatchingADs = true;
            _tp.ResetToBeginning();
            _tp.enabled = true;
            _tp.from = new Vector3(1529, 0);
            _tp.to = new Vector3(0, 0);
            Func._instance.NowPnlShow = "Hint";
            _etp.ResetToBeginning();
            _LineHint.SetActive(true);
            _txp.enabled = true;
            // GamePlayManager must sit on this same object, since its hint label is reached
            // through GetComponent.
            GetComponent<GamePlayManager>().hint.text = GameLanguage.gameTexts.getText("Hintlbl2");
        }
        else
        {
            // On later callbacks the ads panel closes, time resumes and the link opens.
            // _isWatchingLink then sends later _showPnlAds calls straight to the link.
            _etp.ResetToBeginning();
            _pnlBG.SetActive(false);
            _Line.GetComponent<LinePhysics>().enabled = true;
            _isWatchingLink = true;
            if (Func._instance.CountLine == 0)
            {
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = 1f;
            }
            Application.OpenURL("https://" + youtube.Link[Func._instance.LevelSelect-1]);
        }
    }
    public void _closeHint() {
        _pnlBG.SetActive(false);
        TweenPosition _tp = _pnlHint.GetComponent<TweenPosition>();
        _tp.ResetToBeginning();
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        TweenPosition _txp = _LineHint.GetComponent<TweenPosition>();
        _txp.ResetToBeginning();
        if (Func._instance.CountLine == 0) {
            Time.timeScale = 0f;
        }
        else {
            Time.timeScale = 1f;
        }
        Func._instance._buttonSound();
    }
    /// <summary>
    /// A background tap restores time scale first, then resets whichever panel NowPnlShow names.
    /// With no panel named, only the shared cleanup runs.
    /// </summary>
    public void _closOutside() {
        _pnlBG.SetActive(false);
        TweenPosition _tpHint = _pnlHint.GetComponent<TweenPosition>();
        TweenPosition _tpAds = _pnlADs.GetComponent<TweenPosition>();
        TweenPosition _tpStore = _pnlStore.GetComponent<TweenPosition>();
        if (Func._instance.CountLine == 0) {
            Time.timeScale = 0f;
        }
        else {
            Time.timeScale = 1f;
        }
        if (Func._instance.NowPnlShow == "Ads") {
            _tpAds.ResetToBeginning();
        }
        else if (Func._instance.NowPnlShow == "Hint") {
            _tpHint.ResetToBeginning();
            TweenPosition _txp = _LineHint.GetComponent<TweenPosition>();
            _txp.ResetToBeginning();
        }
        else if (Func._instance.NowPnlShow == "Shop") {
            _tpStore.ResetToBeginning();

        }
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        Func._instance._buttonSound();
    }
    public void _showPnlStore() {
        
         _pnlBG.SetActive(true);
        TweenPosition _tp = _pnlStore.GetComponent<TweenPosition>();
        _tp.enabled = true;
        _tp.ResetToBeginning();
        // The store slides up from y -773 to the local origin, and time stays at scale 0 until a
        // close path restores it.
        _tp.from = new Vector3(0,-773,0);
        _tp.to = Vector3.zero;
        Func._instance.NowPnlShow = "Shop";
        _Line.GetComponent<LinePhysics>().enabled = false;
        Time.timeScale = 0;
        Func._instance._buttonSound();
        
    }
    public void _closePnlStore() {
        _pnlBG.SetActive(false);
        TweenPosition _tp = _pnlStore.GetComponent<TweenPosition>();
        _tp.ResetToBeginning();
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        if (Func._instance.CountLine == 0) {
            Time.timeScale = 0f;
        }
        else {
            Time.timeScale = 1f;
        }
        Func._instance._buttonSound();
    }
    
    
}
