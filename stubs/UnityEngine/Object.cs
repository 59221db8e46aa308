// Stand-in for the Unity engine: objects, components and the attributes of its serializer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeReference : Attribute
    {
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Clones a GameObject with its components; references to the original's own object and
        /// components point at the clone's, as Unity remaps them.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = clone, [original.transform] = clone.transform };
            object Remap(object value) => value != null && map.TryGetValue(value, out object copy) ? copy : value;
            foreach (Component component in original.components.Skip(1))
            {
                map[component] = clone.AddComponent((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Component component in original.components)
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    // Copies every instance field, private and unserialized ones too, and remaps
                    // references only in single fields and Object arrays. Unity copies only
                    // serialized fields and also remaps references held in lists.
                    foreach (var field in type.GetFields(Engine.Fields | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object[] array)
                        {
                            var copy = (Object[])array.Clone();
                            for (int i = 0; i < copy.Length; i++)
                            {
                                copy[i] = (Object)Remap(array[i]);
                            }
                            value = copy;
                        }
                        field.SetValue(map[component], Remap(value));
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(original.activeSelf);
            return clone;
        }

        /// <summary>
        /// Removes the object from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// A new object is part of the loaded scene; Engine.Prefab keeps one out of it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(new T());
        }

        internal Component AddComponent(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag with no active match gives null. This stub keeps no tag list, unlike Unity,
            // which throws for a tag that is not defined.
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
    }
}
