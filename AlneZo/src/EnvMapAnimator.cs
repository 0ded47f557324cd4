using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Simple behaviour demonstrating how to programmatically animate properties of a material assigned to an object with some text.
/// </summary>
public class EnvMapAnimator : MonoBehaviour
{
    public Vector3 RotationSpeeds;

    private TMP_Text m_textMeshPro;
    private Material m_material;

    void Awake()
    {
        m_textMeshPro = GetComponent<TMP_Text>();
        // fontSharedMaterial is shared, so the rotation affects every text using this material.
        m_material = m_textMeshPro.fontSharedMaterial;
    }

    IEnumerator Start()
    {
        Matrix4x4 matrix = new Matrix4x4();

        while (true)
        {
            // Angles grow with Time.time. With RotationSpeeds.y at 30, the y rotation reaches 90
            // degrees after 3 seconds.
            matrix.SetTRS(Vector3.zero, Quaternion.Euler(Time.time * RotationSpeeds.x, Time.time * RotationSpeeds.y, Time.time * RotationSpeeds.z), Vector3.one);
            m_material.SetMatrix("_EnvMatrix", matrix);

            yield return null;
        }
    }
}
