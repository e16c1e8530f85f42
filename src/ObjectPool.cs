/*
 * Pool of preconstructed objects, each wrapped with a used flag. Allocate appends new unused items
 * and can be called again to grow the pool. Get claims the first free item in list order and
 * returns null when all are in use; it never grows the pool. Release and Clear only reset flags,
 * so values keep their prior state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolItem<T>
{
    public T value;
    public bool used;
}

public class ObjectPool<T> where T: new()
{
    //  Create a list of objects
    private readonly List<ObjectPoolItem<T>> items = new List<ObjectPoolItem<T>>();

    public void Allocate(int numItems)
    {
        //  Allocate a list of really objects
        for (int i = 0; i < numItems; ++i)
        {
            ObjectPoolItem<T> item = new ObjectPoolItem<T>();

            item.value = new T();
            item.used = false;

            items.Add(item);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < items.Count; ++i)
        {
            items[i].used = false;
        }
    }

    public void Release(ObjectPoolItem<T> item)
    {
        item.used = false;
    }

    public ObjectPoolItem<T> Get()
    {
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].used == false)
            {
                items[i].used = true;
                return items[i];
            }
        }

        return null;
    }

    public ObjectPoolItem<T> GetByIndex(int index)
    {
        if (index < items.Count)
        {
            return items[index];
        }

        return null;
    }

    public int Size()
    {
        return items.Count;
    }
}
