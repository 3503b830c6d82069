/*
 * Builds the level-select screen. Awake creates _numTranParent empty grid pages under _tran. Start
 * then instantiates one button per _levelList entry, six to a page, and sets up each button from
 * PlayerPrefs: "Level{n}" holds the unlock flag and "Level{n}Star" holds a 0–3 star count, with n
 * counting from 1. Star counts are summed into the _sumStar label, and afterwards the unlock flags
 * of all LevelButton-tagged objects are written back. The grid pages must exist before _fillList
 * runs, and the Awake-then-Start order provides this.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LevelMNGNgui : MonoBehaviour
{
    /// <summary>
    /// Per-level entry edited in the Inspector. When _isLock is true, the button's collider is
    /// enabled, so the level can be pressed.
    /// </summary>
    [System.Serializable]
    public class _buttonCTl
    {
        public int _numLevel;
        public int _unlock;
        public bool _isLock;
    }
    public GameObject _sumStar;
    public GameObject _txtCoin;
    public int _numTranParent;
    public GameObject _gird1;
    public Transform _tran;
    public GameObject _button;
    public GameObject _gb;
    public List<_buttonCTl> _levelList;

    GameObject newButton;
    ButtonNgui button;
    /// <summary>
    /// g is the index of the page receiving buttons, and b is how many buttons are already placed
    /// on it.
    /// </summary>
    int g;
    int b;
    int allsum;
    public UILabel _select;
    public UILabel _level;
    private void Awake()
    {
        _createGrid();
    }
    void Start()
    {
        if(Func._instance == null)
        {
            _gb.SetActive(true);
        }    
        // Levels 1 and 2 are written as unlocked on every visit, before the buttons read their
        // flags.
        PlayerPrefs.SetInt("Level" + 1, 1);
        PlayerPrefs.SetInt("Level" + 2, 1);
        _fillList();
        Time.timeScale = 1;
        _text();
        _txtCoin.GetComponent<UILabel>().text = Func._instance.Coin.ToString();
    }
    void _text()
    {
        _select.text = GameLanguage.gameTexts.getText("Select");
        _level.text = GameLanguage.gameTexts.getText("Level");
    }    
    void _fillList()
    {
        foreach (_buttonCTl item in _levelList)
        {
            GameObject newButton = Instantiate(_button);
            ButtonNgui button = newButton.GetComponent<ButtonNgui>();
            button.numLevel = (_levelList.IndexOf(item)+1);
            newButton.name = "Level "+ (_levelList.IndexOf(item) + 1);
            // Six buttons go on each page. The seventh entry (index 6) arrives with b reset to 0
            // and g at 1, so it lands on the second page. _tran needs at least one page for every
            // six entries.
            if (b < 6)
            {
                newButton.transform.SetParent(_tran.GetChild(g));
                b += 1;
            }
            if (b == 6)
            {
                b = 0;
                g += 1;
            }
            
            if (newButton != null)
            {
                newButton.transform.localScale = Vector3.one;
                    // A saved flag of 1 marks the entry unlocked and hides the lock overlay.
                    // Otherwise the entry keeps its Inspector values.
                    if (PlayerPrefs.GetInt("Level" + button.numLevel) == 1)
                        {
                            item._unlock = 1;
                            item._isLock = true;
                            button._unlockImage.SetActive(false);
                        }
                    button._unlock = item._unlock;
                    button.GetComponent<BoxCollider>().enabled = (item._isLock);
                    // A star count of 1, 2 or 3 activates that many star objects; any other value
                    // shows none.
                    if (PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 1 )
                    {
                        button._star1.SetActive(true);
                    }
                    else if(PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 2)
                    {
                        button._star1.SetActive(true);
                        button._star2.SetActive(true);

                    }
                    else if (PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 3)
                    {
                        button._star1.SetActive(true);
                        button._star2.SetActive(true);
                        button._star3.SetActive(true);
                    }

            // Levels with no stars show the stock preview from _ResourceTex. Levels with stars use
            // _tex and fall back to _ResourceTex when that slot is null. Both arrays are indexed
            // by the 1-based level number, and the sprite sits on child 1 of the button.
            if(PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 0)
            {
                UI2DSprite _ui = button.gameObject.transform.GetChild(1).GetComponent<UI2DSprite>();
                _ui.sprite2D = Func._instance._ResourceTex[button.numLevel];
            }
            else
            {
                    UI2DSprite _ui = button.gameObject.transform.GetChild(1).GetComponent<UI2DSprite>();
                    if(Func._instance._tex[button.numLevel] != null)
                    {
                        _ui.sprite2D = Func._instance._tex[button.numLevel];
                    }
                    else
                    {
                        _ui.sprite2D = Func._instance._ResourceTex[button.numLevel];
                    }    
            }    

            // Running star total. The label is rewritten after every button and ends with the sum
            // over all levels.
            allsum += (PlayerPrefs.GetInt("Level" + button.numLevel + "Star"));
            _sumStar.GetComponent<UILabel>().text = allsum.ToString();
            }
        }
        _saveAll();
    }
    /// <summary>
    /// Writes each button's _unlock back to its Level{n} key. Buttons are found by the LevelButton
    /// tag, so the button prefab must carry that tag.
    /// </summary>
    void _saveAll()
    {
        GameObject[] obj = GameObject.FindGameObjectsWithTag("LevelButton");
        foreach (var item in obj)
        {
            ButtonNgui newBut = item.GetComponent<ButtonNgui>();
            PlayerPrefs.SetInt("Level" + newBut.numLevel, newBut._unlock);
        }
    }
    void _createGrid()
    {
        for (int i = 0; i < _numTranParent; i++)
        {
            GameObject grid = Instantiate(_gird1);
            grid.transform.SetParent(_tran);
            grid.transform.localScale = Vector3.one;
            grid.name = "Level" + i;
        }
    }
    /// <summary>
    /// Marks every level in _levelList as unlocked in PlayerPrefs without changing buttons that are
    /// already built.
    /// </summary>
    void _unlock()
    {
        foreach (_buttonCTl item in _levelList)
        {
            PlayerPrefs.SetInt("Level" + (_levelList.IndexOf(item) + 1), 1);
        }
    }
}
