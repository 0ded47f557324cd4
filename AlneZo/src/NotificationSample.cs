/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AlneZo;

public class NotificationSample : MonoBehaviour
{
}
