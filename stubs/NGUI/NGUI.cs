// Stand-in for the NGUI interface library: the widgets, panel, grid, centring helper, slider and
// tweens the game uses. Widgets hold their values; TweenColor really fades a widget's colour.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;

    /// <summary>
    /// Does nothing here. NGUI's version resizes and repositions the widget to whole pixels.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public float fillAmount = 1f;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;

    public void CenterOn(Transform target) { centeredObject = target.gameObject; }
}

public class UITweener : MonoBehaviour
{
    public bool ignoreTimeScale;
    public float duration = 1f;
}

/// <summary>
/// Animates nothing here, unlike NGUI's.
/// </summary>
public class TweenScale : UITweener { }

public class TweenAlpha : UITweener { }

public class TweenRotation : UITweener { }

public class TweenColor : UITweener
{
    public Color from, to;
    float elapsed;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : color;
        tween.to = color;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.ignoreTimeScale = false;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, t);
        if (t >= 1f) enabled = false;
    }
}
