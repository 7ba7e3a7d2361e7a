/*
 * Hands out GameObjects by name. OutPool first reactivates a pooled object that is inactive and
 * named cName; otherwise it clones the Resources prefab of that name and keeps the clone for
 * reuse. Callers reach the pool through the static instance that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: 用完的对象自己 SetActive(false), 再取时复用; 不够时从 Resources 里按名字克隆.
/// </summary>
public class ScrPoolManger : MonoBehaviour
{
    public static ScrPoolManger instance;

    private readonly List<GameObject> pool = new List<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    public GameObject OutPool(string cName)
    {
        foreach (var go in pool)
        {
            if (go != null && !go.activeSelf && go.name == cName)
            {
                go.SetActive(true);
                return go;
            }
        }
        // This path runs only when no inactive pooled object has this name.
        var prefab = Resources.Load<GameObject>(cName);
        if (prefab == null)
        {
            return null;
        }
        var clone = Instantiate(prefab);
        // Instantiate appends "(Clone)" to the name, and without this rename the name check above
        // would never match later.
        clone.name = cName;
        pool.Add(clone);
        return clone;
    }
}
