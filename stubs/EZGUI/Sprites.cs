// Stand-in for the EZ GUI toolkit's sprites and text (SpriteRoot, SpriteBase, SimpleSprite, PackedSprite,
// SpriteText): not the toolkit and no renderer, only what the game's scripts call. Each holds what the code
// sets (text, colour, size, shown or hidden, the animation played) and gives it back.
using UnityEngine;

public struct Rect3D
{
}

public class SpriteRoot : MonoBehaviour
{
    bool hidden;

    public float width;
    public float height;
    public bool autoResize;
    public bool Clipped;
    public Rect3D ClippingRect;
    public Color Color = Color.white;

    public virtual void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
    public void SetColor(Color c) { Color = c; }
    public Color color { get { return Color; } }

    public void SetSize(float w, float h)
    {
        width = w;
        height = h;
    }

    public void CopyAll(SpriteRoot other)
    {
        width = other.width;
        height = other.height;
        autoResize = other.autoResize;
        Color = other.Color;
        hidden = other.hidden;
    }
}

public class SpriteBase : SpriteRoot
{
    public delegate void AnimCompleteDelegate(SpriteBase sprite);
}

public class SimpleSprite : SpriteBase
{
}

// A named frame animation of a sprite; its frames are art, which is not here.
public class UVAnimation
{
    public string name;
}

public class AutoSpriteBase : SpriteBase
{
    AnimCompleteDelegate animCompleteDelegate;
    int animating;

    public UVAnimation[] animations = new UVAnimation[0];

    // The name (or index) of the animation last played, and whether it was played in reverse.
    public string animationPlayed;
    public bool animationPlayedInReverse;

    public void PlayAnim(int index) { PlayAnim(index >= 0 && index < animations.Length && animations[index] != null ? animations[index].name : index.ToString(), false); }
    public void PlayAnim(string anim) { PlayAnim(anim, false); }
    public void PlayAnimInReverse(string anim) { PlayAnim(anim, true); }

    // With no frames to show, an animation ends on the next frame and then tells the delegate.
    void PlayAnim(string anim, bool reverse)
    {
        animationPlayed = anim;
        animationPlayedInReverse = reverse;
        animating++;
        int playing = animating;
        FrameLoop.After(0f, delegate
        {
            if (playing != animating || IsDestroyed) { return; }
            animating = 0;
            if (animCompleteDelegate != null) { animCompleteDelegate(this); }
        });
    }

    public void StopAnim() { animating = 0; }
    public bool IsAnimating() { return animating != 0; }
    public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animCompleteDelegate = del; }
}

public class PackedSprite : AutoSpriteBase
{
}

public class SpriteText : MonoBehaviour
{
    public enum Anchor_Pos { Upper_Left, Upper_Center, Upper_Right, Middle_Left, Middle_Center, Middle_Right, Lower_Left, Lower_Center, Lower_Right }

    bool hidden;

    public string Text = "";
    public Color Color = Color.white;
    public Anchor_Pos anchor;
    public float characterSize = 1f;
    public TextAsset font;
    public bool Clipped;
    public Rect3D ClippingRect;

    public void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
    public void SetColor(Color c) { Color = c; }
    public void SetCharacterSize(float size) { characterSize = size; }

    public void SetFont(TextAsset fontDef, Material fontMaterial)
    {
        font = fontDef;
        if (renderer != null) { renderer.material = fontMaterial; }
    }
}
