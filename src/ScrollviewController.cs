/*
 * Pages an NGUI scroll view of level groups. On the first Update it jumps the view to the page
 * holding the selected level. After a drag or a next/previous button press, it centers a group
 * through UICenterOnChild. The current group is the child of _tran whose horizontal distance to
 * the _tranDefault marker is smallest. UICenterOnChild is switched off when a drag begins and
 * again when a centering spring finishes. _dis is created in Start with one slot per child of
 * _tran, so the child count must not change afterwards.
 */
using UnityEngine;
using UnityEngine.Experimental.UIElements;
using UnityEngine.UI;

public class ScrollviewController : MonoBehaviour
{
    public Transform _tran;
    public Transform _tranDefault;
    /// <summary>
    /// Horizontal distance from each child of _tran to _tranDefault, refilled before every paging
    /// decision.
    /// </summary>
    float[] _dis;
    public UIScrollView scrview;
    private bool _isPageSet;

    Vector3 _startPos;
    void Start()
    {
        _dis = new float[_tran.childCount];
        scrview.onDragStarted += StartDrag;
        scrview.onDragFinished += OnDragEnd;
        scrview.GetComponent<UICenterOnChild>().onFinished += DoneSpring;
        _isPageSet = false;
    }
    private void Update()
    {
        if (_isPageSet == false)
        {
            _isPageSet = true;
            // Six levels per page: levels up to 6 map to page 0, levels 7–12 to page 1, and so on
            // up to 61–66 on page 10. Above 66, the stored NumStage is left unchanged.
            if (Func._instance.LevelSelect <= 6)
            {
                Func._instance.NumStage = 0;
            }
            else if (Func._instance.LevelSelect > 6 && Func._instance.LevelSelect <= 12)
            {
                Func._instance.NumStage = 1;

            }
            else if (Func._instance.LevelSelect > 12 && Func._instance.LevelSelect <= 18)
            {
                Func._instance.NumStage = 2;
            }
            else if (Func._instance.LevelSelect > 18 && Func._instance.LevelSelect <= 24)
            {
                Func._instance.NumStage = 3;

            }
            else if (Func._instance.LevelSelect > 24 && Func._instance.LevelSelect <= 30)
            {
                Func._instance.NumStage = 4;

            }
            else if (Func._instance.LevelSelect > 30 && Func._instance.LevelSelect <= 36)
            {
                Func._instance.NumStage = 5;

            }
            else if (Func._instance.LevelSelect > 36 && Func._instance.LevelSelect <= 42)
            {
                Func._instance.NumStage = 6;
            }
            else if (Func._instance.LevelSelect > 42 && Func._instance.LevelSelect <= 48)
            {
                Func._instance.NumStage = 7;

            }
            else if (Func._instance.LevelSelect > 48 && Func._instance.LevelSelect <= 54)
            {
                Func._instance.NumStage = 8;

            }
            else if (Func._instance.LevelSelect > 54 && Func._instance.LevelSelect <= 60)
            {
                Func._instance.NumStage = 9;

            }
            else if (Func._instance.LevelSelect > 60 && Func._instance.LevelSelect <= 66)
            {
                Func._instance.NumStage = 10;
            }

            // Pages are 1196 units apart, and the first sits at x 292. For page 2 the view goes to
            // 292 - 2392 = -2100 and the clip offset to +2100, keeping the panel's visible region
            // aligned. The SpringPanel target is set to the same spot, so an active spring stays
            // there.
            scrview.gameObject.transform.localPosition = new Vector2(292 + Func._instance.NumStage * -1196, 0);
            scrview.gameObject.GetComponent<SpringPanel>().target = new Vector2(292 + Func._instance.NumStage * -1196, 0);
            scrview.GetComponent<UIPanel>().clipOffset = new Vector2(-(292 + Func._instance.NumStage * -1196), 0);
        }
    }
    public void CenterGroup(Transform t)
    {
        scrview.GetComponent<UICenterOnChild>().CenterOn(t);
    }
    /// <summary>
    /// A drag shorter than 150 pixels re-centers the nearest group. A longer drag moves one group
    /// in its horizontal direction: leftward (negative x) to the next child, rightward to the
    /// previous one. A drag with no horizontal component moves nothing.
    /// </summary>
    void OnDragEnd()
    {
        for (int i = 0; i < _tran.childCount; i++)
        {
            _dis[i] = Mathf.Abs(_tranDefault.position.x - _tran.GetChild(i).position.x);
        }

        float minDis = Mathf.Min(_dis);
        for (int i = 0; i < _tran.childCount; i++)
        {
            // Measured in screen pixels from the press position that StartDrag recorded.
            Vector2 _dir = (Vector2)Input.mousePosition - (Vector2)_startPos;
            if (_dir.magnitude < 150)
            {
                if (minDis == _dis[i])
                {
                    CenterGroup(_tran.GetChild(i));
                }
            }
            else
            {
                _dir.Normalize();
                if (minDis == _dis[i]) // Kiểm tra khoảng cách ngắn nhất
                {
                    if (i != 0 && i != _tran.childCount - 1)
                    {
                        if (_dir.x < 0)
                        {
                            CenterGroup(_tran.GetChild(i + 1));
                        }

                        if (_dir.x > 0)
                        {
                            CenterGroup(_tran.GetChild(i - 1));
                        }
                    }

                    // At the first or last group, only the inward move is taken; dragging outward
                    // centers no group.
                    if (i == 0)
                    {
                        if (_dir.x < 0)
                        {
                            CenterGroup(_tran.GetChild(i + 1));
                        }
                    }
                    else if (i == _tran.childCount - 1)
                    {
                        if (_dir.x > 0)
                        {
                            CenterGroup(_tran.GetChild(i - 1));
                        }
                    }
                }

            }
        }
    }
    void StartDrag()
    {
        // Turns centering off for the drag and records where it began, for OnDragEnd to compare
        // with the release point.
        scrview.GetComponent<UICenterOnChild>().enabled = false;
        _startPos = Input.mousePosition;
    }
    void DoneSpring()
    {
        scrview.GetComponent<UICenterOnChild>().enabled = false;
    }
    /// <summary>
    /// Centers the group after the nearest one. At the last group nothing moves, but the sound
    /// still plays.
    /// </summary>
    public void _nextGird()
    {
        for (int i = 0; i < _tran.childCount; i++)
        {
            _dis[i] = Mathf.Abs(_tranDefault.position.x - _tran.GetChild(i).position.x);
        }

        float minDis = Mathf.Min(_dis);
        for (int i = 0; i < _tran.childCount; i++)
        {
            if (minDis == _dis[i] && i + 1 < _tran.childCount)
            {
                CenterGroup(_tran.GetChild(i + 1));
            }
        }
        Func._instance._buttonSound();
    }
    /// <summary>
    /// Centers the group before the nearest one. At the first group nothing moves, but the sound
    /// still plays.
    /// </summary>
    public void _preGird()
    {
        for (int i = 0; i < _tran.childCount; i++)
        {
            _dis[i] = Mathf.Abs(_tranDefault.position.x - _tran.GetChild(i).position.x);
        }

        float minDis = Mathf.Min(_dis);
        for (int i = 0; i < _tran.childCount; i++)
        {
            if (minDis == _dis[i] && i != 0)
            {
                CenterGroup(_tran.GetChild(i - 1));
            }
        }
        Func._instance._buttonSound();
    }
}
