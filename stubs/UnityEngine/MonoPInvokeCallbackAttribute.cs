// Stands in for the Unity engine's AOT attribute that marks native callbacks; the game's files name it without a namespace.
using System;

[AttributeUsage(AttributeTargets.Method)]
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type t) { }
}
