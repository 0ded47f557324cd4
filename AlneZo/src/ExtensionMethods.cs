/*
 * Extension helpers that make UI images, texts and sprites fully opaque or fully transparent while
 * keeping their RGB, and move a transform in x and y while keeping its depth.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethods 
{ 
    public static void ColorNonTransparent(this Image img)
    {
        // Color is a struct, so the value read from the property is a copy; a new Color must be
        // assigned back for the alpha change to take effect.
        Color tempColor = img.color;

        img.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1.0f);
    }

    public static void ColorNonTransparent(this Text txt)
    {
        Color tempColor = txt.color;

        txt.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1.0f);
    }

    public static void ColorNonTransparent(this SpriteRenderer spriteRen)
    {
        var tempColor = spriteRen.color;

        spriteRen.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1.0f);
    }

    public static void SetPos2D(this Transform trans, Vector3 posNew)
    {
        // z is taken from the current position and posNew.z is ignored; for example, (1, 2, 5)
        // applied to a transform at z = -3 gives (1, 2, -3).
        trans.position = new Vector3(posNew.x, posNew.y, trans.position.z);
    }


    public static void ColorTransparent(this SpriteRenderer spriteRen)
    {
        var tempColor = spriteRen.color;

        spriteRen.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.0f);
    }

    public static void ColorTransparent(this Image img)
    {
        Color tempColor = img.color;
        img.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.0f);
    }

    public static void ColorTransparent(this Text txt)
    {
        Color tempColor = txt.color;
        txt.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.0f);
    }
}
