/*
 * Controls the stage screen's shop panel and back key. NowPnlShow on the shared Func object
 * records whether the shop is open. When it is, Escape closes the shop; otherwise Escape fades to
 * the Play scene. Both paths play the button sound.
 */
using UnityEngine;

public class LevelStageCTL : MonoBehaviour
{
    public GameObject _bG;
    public GameObject _pnlStore;


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Func._instance.NowPnlShow == "Shop")
            {
                Func._instance.NowPnlShow = string.Empty;
                _bG.SetActive(false);
                TweenPosition sss = _pnlStore.GetComponent<TweenPosition>();
                sss.ResetToBeginning();
            }
            else
            {
                Debug.Log("yeah");
                AutoFade.LoadLevel("Play", 0.25f, 0, Color.clear);
            }
           
            Func._instance._buttonSound();
        }
    } 
    public void _closeShop()
    {
        _bG.SetActive(false);
        TweenPosition sss = _pnlStore.GetComponent<TweenPosition>();
        sss.ResetToBeginning();
        Func._instance._buttonSound();
        Func._instance.NowPnlShow = string.Empty;
    }
    /// <summary>
    /// Enables the panel's TweenPosition and rewinds it, so the opening movement restarts from its
    /// beginning each time.
    /// </summary>
    public void _showStore()
    {
        _bG.SetActive(true);
        TweenPosition sss = _pnlStore.GetComponent<TweenPosition>();
        sss.enabled = true;
        sss.ResetToBeginning();
        Func._instance._buttonSound();
        Func._instance.NowPnlShow = "Shop";
    }

}
