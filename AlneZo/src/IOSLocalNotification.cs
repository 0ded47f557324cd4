/*
 * An empty class declaration with no fields or methods.
 */
using UnityEngine;

public class IOSLocalNotification
{
}
