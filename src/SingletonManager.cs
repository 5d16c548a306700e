/*
 * Singleton registry of MonoBehaviours keyed by type name. GetInstanceByType returns the entry for
 * a name, or null when the name is not registered.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingletonManager : Singleton<SingletonManager>
{
    public Dictionary<string, MonoBehaviour> singletons = new Dictionary<string, MonoBehaviour>();

    public MonoBehaviour GetInstanceByType(string typeName)
    {
        if (singletons.ContainsKey(typeName))
        {
            return singletons[typeName];
        }

        return null;
    }
}
