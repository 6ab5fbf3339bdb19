/*
 * Keeps one stack of spare instances per runtime type behind a lock. GetInstance pops one from its
 * type's stack if there is one, else creates a new instance. ReturnInstance pushes an object onto
 * the stack for its own type, without resetting it.
 */
using System;
using System.Collections.Generic;

public static class ObjectPool
{
    private static readonly Dictionary<Type, Stack<object>> _pools = new Dictionary<Type, Stack<object>>();

    public static T GetInstance<T>(Type type)
    {
        lock (_pools)
        {
            Stack<object> pool;
            if (_pools.TryGetValue(type, out pool) && pool.Count > 0)
            {
                return (T)pool.Pop();
            }
        }
        // Runs outside the lock and needs a parameterless constructor. The new object joins a pool
        // only once it is returned.
        return (T)Activator.CreateInstance(type);
    }

    public static void ReturnInstance(object obj)
    {
        lock (_pools)
        {
            Stack<object> pool;
            if (!_pools.TryGetValue(obj.GetType(), out pool))
            {
                pool = new Stack<object>();
                _pools.Add(obj.GetType(), pool);
            }
            pool.Push(obj);
        }
    }
}
