// Stand-in for Unity's UI components (UnityEngine.UI.Text, Image, RawImage, Button): plain holders
// of what they show; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        /// <summary>No font: a fixed 10 units a character.</summary>
        public float preferredWidth { get { return (text ?? "").Length * 10f; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : Behaviour { }
}
