// Stand-in for TextMesh Pro (TMPro): text components that hold their text and font material.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Material fontSharedMaterial = new Material();
    }

    public class TextMeshPro : TMP_Text { }
}
