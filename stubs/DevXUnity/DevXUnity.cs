// Stand-in for DevXUnity's member access helpers: members are reached by name through reflection.
// The first argument is the type to search (else the instance's), the third a type name (unused).
using System;
using System.Linq;
using System.Reflection;

public static class DevXUnity
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static Type TypeOf(Type type, object instance) { return type ?? instance.GetType(); }

    public static object CallMethodEx(Type type, object instance, string typeName, string methodName, params object[] args)
    {
        args = args ?? new object[0];
        MethodInfo m = TypeOf(type, instance).GetMethods(All).First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
        return m.Invoke(instance, args);
    }

    public static object GetFieldEx(Type type, object instance, string typeName, string fieldName)
    {
        return TypeOf(type, instance).GetField(fieldName, All).GetValue(instance);
    }

    public static object SetFieldEx(Type type, object instance, string typeName, string fieldName, object value)
    {
        TypeOf(type, instance).GetField(fieldName, All).SetValue(instance, value);
        return value;
    }

    public static object GetPropertyEx(Type type, object instance, string typeName, string propertyName)
    {
        return TypeOf(type, instance).GetProperty(propertyName, All).GetValue(instance);
    }

    public static object SetPropertyEx(Type type, object instance, string typeName, string propertyName, object value)
    {
        TypeOf(type, instance).GetProperty(propertyName, All).SetValue(instance, value);
        return value;
    }
}
