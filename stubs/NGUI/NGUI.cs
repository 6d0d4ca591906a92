// Stand-in for NGUI: widgets, buttons, toggles, tables, tweens and NGUITools helpers.
using System;
using System.Linq;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
    public Action<GameObject> onClick;
    protected virtual void OnClick() => onClick?.Invoke(gameObject);
}

public class Button : UIWidgetContainer { }

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;
    static UIToggle() => current = null;
    public Action<bool> onStateChange;
    public bool value { get; set; }

    protected override void OnClick()
    {
        value = !value;
        var prev = current;
        current = this;
        try
        {
            onStateChange?.Invoke(value);
        }
        finally
        {
            current = prev;
        }
        base.OnClick();
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIWidget { }

public class UIAtlas : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UITable : UIWidgetContainer
{
    public Action onReposition;

    // children in their order, stacked downward in 100-unit rows
    public void Reposition()
    {
        float y = 0;
        foreach (var t in Enumerable.Range(0, transform.childCount).Select(transform.GetChild)
            .Where(t => t.gameObject.activeSelf).ToList())
        {
            t.localPosition = new Vector3(0, y, 0);
            y -= 100;
        }
        onReposition?.Invoke();
    }
}

public class UIScrollView : MonoBehaviour
{
    internal float dragX, dragY;
    public void ResetPosition() => dragX = dragY = 0;
    /// <summary>
    /// Only the two amounts are stored, updateScrollbars is ignored and nothing moves, unlike NGUI,
    /// where SetDragAmount repositions the scroll view's content.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragX = x;
        dragY = y;
    }
}

// no renderer: playing jumps straight to the end (or start) value
public abstract class UITweener : MonoBehaviour
{
    public void PlayForward() => Jump(true);
    public void PlayReverse() => Jump(false);
    internal abstract void Jump(bool end);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 0, value;
    internal override void Jump(bool end) => value = end ? to : from;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    internal override void Jump(bool end) => value = end ? to : from;
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var g = GameObject.Instantiate(prefab);
        var t = g.transform;
        t.parent = parent.transform;
        // Local rotation is left as instantiated, whereas NGUI's AddChild also resets it to
        // identity.
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        g.layer = parent.layer;
        return g;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        foreach (var t in go.GetComponentsInChildren<Transform>(true))
            t.gameObject.layer = layer;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go)
            go.SetActive(state);
    }
    public static void SetActive(this Component comp, bool state) => comp.gameObject.SetActive(state);

    public static GameObject FindChild(this GameObject go, string path)
    {
        var t = go.transform.Find(path);
        return t ? t.gameObject : null;
    }
    public static GameObject FindChild(this Component comp, string path) => comp.gameObject.FindChild(path);

    public static T FindInChild<T>(this GameObject go, string path = null) where T : Component
    {
        if (string.IsNullOrEmpty(path))
            return go.GetComponent<T>();
        var c = go.FindChild(path);
        return c ? c.GetComponent<T>() : null;
    }
    public static T FindInChild<T>(this Component comp, string path = null) where T : Component => comp.gameObject.FindInChild<T>(path);
}
