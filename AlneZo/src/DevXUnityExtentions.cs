/*
 * Extension methods that route member calls and field and property reads and writes on any value
 * through DevXUnity's matching Ex methods. Each passes the instance and member name, with null as
 * the first and third arguments, and returns what that call returns.
 */
using UnityEngine;

internal static class DevXUnityExtentions
{
    internal static object CallMethodSecured<T>(this T instance, string method_name, params object[] args)
    {
        return DevXUnity.CallMethodEx(null, instance, null, method_name, args);
    }

    internal static object GetFieldSecured<T>(this T instance, string field_name)
    {
        return DevXUnity.GetFieldEx(null, instance, null, field_name);
    }

    internal static object SetFieldSecured<T>(this T instance, string field_name, object value)
    {
        return DevXUnity.SetFieldEx(null, instance, null, field_name, value);
    }

    internal static object GetPropertySecured<T>(this T instance, string property_name)
    {
        return DevXUnity.GetPropertyEx(null, instance, null, property_name);
    }

    internal static object SetPropertySecured<T>(this T instance, string property_name, object value)
    {
        return DevXUnity.SetPropertyEx(null, instance, null, property_name, value);
    }
}
