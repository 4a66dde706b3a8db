// Stand-in for the EZ GUI kit (Above and Beyond Software): sprites, texts, buttons, lists, panels and tweens keep their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO { }
public class EZDragDropParams { }
public interface IUIObject { }
public interface IEZDragDrop { }
public class CSpriteFrame { }
public class TextureAnim { }

public interface IKeyFocusable
{
    string Content { get; }
    void SetInputText(string text, ref int insert);
}

public interface IUIListObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
}

public class SpriteRoot : MonoBehaviour
{
    public enum ANCHOR_METHOD { UPPER_LEFT, MIDDLE_CENTER }

    bool m_hidden;
    public bool IsNeedAlwayHide;
    public Color Color = Color.white;
    public Vector2 ImageSize;
    public Vector2 PixelSize;

    public float width { get { return PixelSize.x; } }
    public float height { get { return PixelSize.y; } }

    public void Start()
    {
        if (PixelSize.x == 0 && PixelSize.y == 0)
            PixelSize = ImageSize;
    }

    public bool IsHidden() { return m_hidden; }
    public void Hide(bool tf) { m_hidden = tf; }
    public void SetHideForScroll(bool tf) { m_hidden = tf || IsNeedAlwayHide; }
    public void SetColor(Color c) { Color = c; }
}

public class SimpleSprite : SpriteRoot
{
    public void TruncateTopAndButton(float pct) { PixelSize.y *= pct; }
}

public class PackedSprite : SpriteRoot
{
    Rect m_uvs;
    public Rect GetUVs() { return m_uvs; }
    public void SetUVs(Rect uvs) { m_uvs = uvs; }
}

public class SpriteText : SpriteRoot
{
    public const float CharWidth = 16;
    public string Text = string.Empty;

    public float TotalScreenWidth { get { return GetScreenWidth(Text); } }
    /// <summary>
    /// Gives a fixed 16 units per character in this stub, whereas EZ GUI measures the width from
    /// the font's glyph data.
    /// </summary>
    public float GetScreenWidth(string s) { return s.Length * CharWidth; }
}

public class UIButton : SpriteRoot
{
    public string ButtonStrParam;
    public int ButtonParam;
    public bool controlIsEnabled = true;
}

public class UIRadioBtn : SpriteRoot
{
    public enum CONTROL_STATE { True, False, Disabled }

    int m_state = (int)CONTROL_STATE.False;
    public void SetState(int s) { m_state = s; }

    public bool Value
    {
        get { return m_state == (int)CONTROL_STATE.True; }
        set { m_state = (int)(value ? CONTROL_STATE.True : CONTROL_STATE.False); }
    }
}

public class UITextField : SpriteText, IKeyFocusable
{
    public delegate void FocusDelegate(UITextField field);
    public delegate string ValidationDelegate(UITextField field, string text);

    FocusDelegate m_focus;
    EZKeyboardCommitDelegate m_commit;
    ValidationDelegate m_validation;

    public string Content { get { return Text; } }
    public void AddFocusDelegate(FocusDelegate del) { m_focus += del; }
    public void AddCommitDelegate(EZKeyboardCommitDelegate del) { m_commit += del; }
    public void SetValidationDelegate(ValidationDelegate del) { m_validation = del; }

    public void SetInputText(string text, ref int insert)
    {
        Text = text;
        insert = text.Length;
    }

    // The keyboard: focus the field, type, commit.
    public void Type(string text)
    {
        if (m_focus != null)
            m_focus(this);
        Text = m_validation != null ? m_validation(this, text) : text;
        if (m_commit != null)
            m_commit(this);
    }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject { }

public class UIScrollList : MonoBehaviour
{
    public const float ItemSpacing = 100;
    List<UIListItemContainer> m_items = new List<UIListItemContainer>();
    public float extraEndSpacing;
    public Camera renderCamera;
    public Vector2 viewableArea;
    public int m_scrollIndex;

    public int Count { get { return m_items.Count; } }
    public IUIListObject GetItem(int index) { return index < m_items.Count ? m_items[index] : null; }

    public void AddItem(GameObject item)
    {
        item.transform.parent = transform;
        m_items.Add(item.GetComponent<UIListItemContainer>());
        PositionItems();
    }

    public void ClearList(bool destroy)
    {
        if (destroy)
            foreach (UIListItemContainer item in m_items)
                Destroy(item.gameObject);
        m_items.Clear();
    }

    public void PositionItems()
    {
        for (int i = 0; i < m_items.Count; ++i)
            m_items[i].transform.localPosition = new Vector3(0, -i * ItemSpacing, 0);
    }

    public void RepositionItems() { PositionItems(); }
    /// <summary>
    /// Only records the index, ignoring scrollTime and moving no items, whereas EZ GUI scrolls the
    /// list to the item over scrollTime.
    /// </summary>
    public void ScrollToItem(int index, float scrollTime) { m_scrollIndex = index; }

    public void SetViewableAreaPixelDimensions(Camera cam, int width, int height)
    {
        renderCamera = cam;
        viewableArea = new Vector2(width, height);
    }
}

public class UIPanelManager
{
    public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

// Transitions end at once: bringing in shows a hidden panel, dismissing hides it.
public class UIPanel : MonoBehaviour
{
    /// <summary>
    /// Always false in this stub; EZ GUI reports true while a panel transition is still playing.
    /// </summary>
    public bool IsTransitioning { get { return false; } }

    public void StartTransition(UIPanelManager.SHOW_MODE mode)
    {
        bool bringIn = mode == UIPanelManager.SHOW_MODE.BringInForward || mode == UIPanelManager.SHOW_MODE.BringInBack;
        if (bringIn != gameObject.active)
            gameObject.SetActiveRecursively(bringIn);
    }
}

public class UIManager
{
    public static readonly UIManager instance = new UIManager();
    public int m_specialCheckLayer = -1;

    public void SetSpecialCheckLayer(int layer) { m_specialCheckLayer = layer; }
    public void UnSetSpecialCheckLayer() { m_specialCheckLayer = -1; }
}

public class EZScreenPlacement : MonoBehaviour
{
    public Vector3 screenPos;
    public Transform relativeObject;

    public void PositionOnScreen(int x, int y, float depth) { PositionOnScreen(new Vector3(x, y, depth)); }
    // The screen is the world here (see Camera): the object moves to the pixel position, from its relative object.
    public void PositionOnScreen(Vector3 pos)
    {
        screenPos = pos;
        transform.position = relativeObject != null ? relativeObject.position + pos : pos;
    }
}

// Tweens end at once: the end value is set and the end delegate called.
public class EZAnimation
{
    public enum ANIM_MODE { To, FromTo, By }
    public enum EASING_TYPE { Linear }
    public delegate float Interpolator(float time, float start, float delta, float duration);
    public delegate void CompletionDelegate(EZAnimation anim);

    public static Interpolator GetInterpolator(EASING_TYPE type) { return (t, start, delta, duration) => start + delta * t / duration; }

    protected void End(CompletionDelegate endDel)
    {
        if (endDel != null)
            endDel(this);
    }
}

public class AnimatePosition : EZAnimation
{
    /// <summary>
    /// mode, begin, interp, duration and delay are ignored and startDel is never called, whereas EZ
    /// GUI moves the object over the duration after the delay and calls the start delegate when the
    /// tween begins.
    /// </summary>
    public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
    {
        AnimatePosition anim = new AnimatePosition();
        sub.transform.position = dest;
        anim.End(endDel);
        return anim;
    }
}

public class FadeSprite : EZAnimation
{
    public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
    {
        FadeSprite anim = new FadeSprite();
        sprite.Color = dest;
        anim.End(endDel);
        return anim;
    }
}
