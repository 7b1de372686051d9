// Stand-in for the Unity engine, which cannot run here: objects, components and the scene hierarchy,
// with only what the game's scripts and the host that builds its scenes call.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661 // == is Unity's, Equals and GetHashCode stay by reference
/// <summary>
/// Any string is accepted as a tag here, while Unity throws when a tag is set that the project does
/// not define.
/// </summary>
public class Object
#pragma warning restore CS0660, CS0661
{
    const BindingFlags ownFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public string name { get; set; }

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => ReferenceEquals(Existing(a), Existing(b));
    public static bool operator !=(Object a, Object b) => !(a == b);

    static Object Existing(Object o) => o is GameObject { destroyed: true } || o is Component c && (c.destroyed || c.gameObject.destroyed) ? null : o;

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    // Copies the whole hierarchy, arrays included; a field that points inside it points at the copy.
    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        GameObject root = original as GameObject ?? (original as Component).gameObject;
        var map = new Dictionary<Object, Object>();
        Copy(root, map);
        foreach (Object copy in map.Values)
        {
            for (System.Type type = copy.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(ownFields))
                {
                    field.SetValue(copy, Remap(field.GetValue(copy), map));
                }
            }
        }
        var clone = (GameObject)map[root];
        clone.name = root.name + "(Clone)";
        clone.transform.parentTransform = parent;
        parent?.children.Add(clone.transform);
        clone.transform.localPosition = parent == null ? root.transform.position : root.transform.localPosition;
        Engine.objects.AddRange(map.Values.OfType<GameObject>());
        // Unity also runs Awake on the copies' scripts before OnEnable; this stub never sends
        // Awake, here or in AddComponent.
        if (clone.activeInHierarchy)
        {
            Engine.Broadcast(clone, "OnEnable");
        }
        return (T)map[original];
    }

    static void Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = (GameObject)original.MemberwiseClone();
        copy.prefab = false;
        map[original] = copy;
        foreach (Component component in original.components)
        {
            map[component] = (Object)component.MemberwiseClone();
            if (map[component] is MonoBehaviour script)
            {
                script.started = false;
            }
        }
        foreach (Transform child in original.transform.children)
        {
            Copy(child.gameObject, map);
        }
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
        if (value is Object o)
        {
            return map.TryGetValue(o, out Object copy) ? copy : o;
        }
        if (value is IList list)
        {
            var copy = list is System.Array array ? (IList)array.Clone() : (IList)System.Activator.CreateInstance(list.GetType(), list);
            for (int i = 0; i < copy.Count; i++)
            {
                copy[i] = Remap(copy[i], map);
            }
            return copy;
        }
        return value;
    }

    // Removes a GameObject with its children, or a component, at once.
    public static void Destroy(Object obj)
    {
        // Unity destroys at the end of the current frame and sends OnDestroy; this stub removes
        // the object at once and sends only OnDisable.
        if (obj is GameObject gameObject && !gameObject.destroyed)
        {
            if (gameObject.activeInHierarchy)
            {
                Engine.Broadcast(gameObject, "OnDisable");
            }
            gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
            Remove(gameObject);
        }
        else if (obj is Component component && !component.destroyed)
        {
            if (component is MonoBehaviour script)
            {
                Engine.Call(script, "OnDisable");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }
    }

    static void Remove(GameObject gameObject)
    {
        gameObject.destroyed = true;
        Engine.objects.Remove(gameObject);
        gameObject.transform.children.ForEach(child => Remove(child.gameObject));
    }
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool active = true;
    internal bool prefab;
    internal bool destroyed;
    public string tag = "Untagged";
    public Transform transform { get; }

    public GameObject() : this("New Game Object") { }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    // For the host: an object that stays out of the scene, to be copied by Instantiate.
    public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

    // In the scene, not destroyed, and active with all its parents.
    public bool activeInHierarchy => !destroyed && active && (transform.parent?.gameObject.activeInHierarchy ?? !prefab);

    public void SetActive(bool value)
    {
        if (!value && activeInHierarchy)
        {
            Engine.Broadcast(this, "OnDisable");
        }
        bool enabling = !active && value;
        active = value;
        if (enabling && activeInHierarchy)
        {
            Engine.Broadcast(this, "OnEnable");
        }
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour script && activeInHierarchy)
        {
            Engine.Call(script, "OnEnable");
        }
        return component;
    }

    /// <summary>
    /// Unity throws here for a tag the project does not define; this stub simply returns null.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
}

public class Component : Object
{
    internal bool destroyed;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // What the show command prints of this component, or null.
    internal virtual string Show() => null;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

    // The script's public number, bool and string fields.
    internal override string Show() => GetType().Name + string.Concat(GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
        .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string))
        .Select(f => " " + f.Name + "=" + System.Convert.ToString(f.GetValue(this), CultureInfo.InvariantCulture)));
}

// Position is the world position: a child moves with its parent.
public class Transform : Component
{
    internal Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    internal Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles { get; private set; }

    public Vector3 position
    {
        // Unlike Unity, the parent's rotation and scale play no part in the world position: it is
        // the plain sum of the local offsets.
        get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
        set => localPosition = parentTransform == null ? value : value - parentTransform.position;
    }

    // Setting the parent keeps the world position.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    /// <summary>
    /// Angles are added axis by axis and never wrapped, whereas Unity composes rotations and
    /// reports eulerAngles between 0 and 360.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;

    public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
}
