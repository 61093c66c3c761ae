// Stand-in for the game engine (UnityEngine): the base of every engine object.
// SKELETON written first so that the other stand-ins compile; the engine-core work fills it in.
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public sealed class GameObject : Object
    {
        public Transform transform { get; internal set; }
        public T GetComponent<T>() => default;
        public T AddComponent<T>() where T : Component, new() => default;
    }

    public class Transform : Component
    {
    }

    public class YieldInstruction
    {
    }
}
