using System.Collections.Generic;

/// <summary>
/// A stack of parked objects. IsStackPoolNull is true while the pool still holds objects (the
/// callers loop on it), whatever its name says.
/// </summary>
public class ObjectPooling<T>
{
    private readonly Stack<T> stackPool = new Stack<T>();

    public void Store(T obj)
    {
        stackPool.Push(obj);
    }

    public T New()
    {
        return stackPool.Pop();
    }

    public bool IsStackPoolNull()
    {
        return stackPool.Count > 0;
    }
}
