using System;

/// <summary>
/// Read by Singleton&lt;T&gt;.Init and SingletonUICanvas&lt;T&gt;: the object gets this name, and a
/// persistent one survives scene loads.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class SingletonAttribute : Attribute
{
    public readonly string name;
    public readonly bool persistent;

    public SingletonAttribute(string name, bool persistent)
    {
        this.name = name;
        this.persistent = persistent;
    }
}
