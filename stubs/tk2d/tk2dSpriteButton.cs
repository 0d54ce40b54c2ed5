// Stand-in for the project's own 2D Toolkit additions tk2dSpriteButton (a button's state; disabled, it blocks
// the clicks of the tk2dUIItem on its object) and tk2dOpacityAdapter (an opacity, 0 to 255 per channel).
using UnityEngine;

public class tk2dSpriteButton : MonoBehaviour
{
    /// <summary>The states; normal and disabled are other spellings of kNormal and kDisabled.</summary>
    public enum eButtonState
    {
        kNormal = 0,
        kDisabled = 1,
        normal = kNormal,
        disabled = kDisabled
    }

    [SerializeField] private eButtonState buttonState = eButtonState.kNormal;

    public eButtonState ButtonState
    {
        get { return buttonState; }
        set { buttonState = value; }
    }
}

public class tk2dOpacityAdapter : MonoBehaviour
{
    /// <summary>A color of bytes, as Unity's Color32 (which the stand-in engine doesn't have).</summary>
    [System.Serializable]
    public struct Opacity
    {
        public byte r, g, b, a;

        public Opacity(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public Opacity opacity = new Opacity(255, 255, 255, 255);
}
