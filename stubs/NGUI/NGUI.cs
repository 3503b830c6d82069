// Stand-in for the NGUI widget kit (not NGUI): the widgets hold what they show; the tween, the scroll view's
// centring and the grid do their work in plain steps.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
}

/// <summary>While enabled, moves localPosition from `from` to `to` over duration in unscaled time, then
/// disables itself.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    float _elapsed;

    void Update()
    {
        _elapsed += Time.unscaledDeltaTime;
        transform.localPosition = Vector3.Lerp(from, to, _elapsed / duration);
        if (_elapsed >= duration)
        {
            enabled = false;
        }
    }

    /// <summary>Back at `from`, its clock started over.</summary>
    public void ResetToBeginning()
    {
        _elapsed = 0;
        transform.localPosition = from;
    }
}

public class UIScrollView : MonoBehaviour
{
    public Action onDragStarted;
    public Action onDragFinished;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
}

public class UICenterOnChild : MonoBehaviour
{
    public Action onFinished;

    /// <summary>Moves the scroll view so that target stands at the panel's centre.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 centre = transform.position + (Vector3)panel.clipOffset;
        Vector3 d = target.position - centre;
        transform.position = transform.position - d;
        panel.clipOffset = panel.clipOffset + (Vector2)d;
        GetComponent<SpringPanel>().target = transform.localPosition;
        onFinished?.Invoke();
    }
}

/// <summary>Lays its children in a row at Start, child i at x = i * cellWidth.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth;

    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0, 0);
        }
    }
}
