/*
 * Singleton holding a shared map from integer keys to ObjectBase objects.
 */
using UnityEngine;
using EasyFramework;
using System.Collections.Generic;

public class ObjectManager : Singleton<ObjectManager>
{
    public Dictionary<int, ObjectBase> ObjectBaseMap;
}
