/*
 * Loads a named asset from Resources, instantiates it at the origin and returns it as a
 * GameObject.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PrefabUtil : MonoBehaviour
{
    public static GameObject ProducePrefab(String preName)
    {
        Object pre = Resources.Load(preName);
        Object gameObj = Instantiate(pre, Vector3.zero, Quaternion.identity);

        return gameObj as GameObject;
    }
}
