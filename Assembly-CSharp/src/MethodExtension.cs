/*
 * Extension methods on GameObject that fetch a component of type T: GetOrAddComponent adds one
 * when none is found, while GetOrDebComponentCC only logs an error and still returns the null
 * result.
 */
using UnityEngine;

public static class MethodExtension
{
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        if (com == null)
        {
            com = go.AddComponent<T>();
        }

        return com;
    }


    public static T GetOrDebComponentCC<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        if ((Object)com == null)
        {
            Debug.LogError("找不到范性 t" + typeof(T));
        }

        return com;
    }
}
