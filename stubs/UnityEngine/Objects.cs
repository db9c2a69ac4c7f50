// Stand-in for the Unity engine: objects, components and the transform hierarchy. It leaves out
// drawing, sound output (a sound prints a line) and physics beyond sphere overlaps.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var source = original as GameObject ?? (original as Component).gameObject;
        var copy = Copy(source, null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return original == source ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
    }

    static GameObject Copy(GameObject source, Transform parent)
    {
        var copy = new GameObject(source.name) { tag = source.tag };
        copy.SetActive(source.activeSelf);
        copy.transform.parent = parent;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.localRotation = source.transform.localRotation;
        foreach (var component in source.components.Skip(1))
        {
            // A shallow copy: fields that point at other objects of the source, such as another
            // component, still point at the source's, unlike Unity, which points such references
            // at the matching parts of the clone.
            copy.Add((Component)component.MemberwiseClone());
        }
        source.transform.children.ForEach(c => Copy(c.gameObject, copy.transform));
        return copy;
    }

    /// <summary>
    /// Casts to GameObject, so passing a component throws, unlike Unity, which removes just that
    /// component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);

    public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    // A prefab is not in play: it is copied, never run.
    public GameObject(string name, bool inPlay = true)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (inPlay)
        {
            Engine.objects.Add(this);
        }
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Sends no OnEnable or OnDisable, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => transform.children.Where(c => c.gameObject.activeSelf).Select(c => c.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class Behaviour : Component
{
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    internal readonly List<Transform> children = new();
    Transform parentTransform;

    public Vector3 position
    {
        get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
        set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
    }

    public Quaternion rotation
    {
        get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
        set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public int childCount => children.Count;

    public Transform parent
    {
        get => parentTransform;
        set => SetParent(value);
    }

    // Keeps the world position and rotation.
    public void SetParent(Transform newParent)
    {
        var (worldPosition, worldRotation) = (position, rotation);
        parentTransform?.children.Remove(this);
        parentTransform = newParent;
        newParent?.children.Add(this);
        position = worldPosition;
        rotation = worldRotation;
    }

    public void Translate(Vector3 translation) => position += rotation * translation;

    public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

// A sphere around its object's position.
public class Collider : Component
{
    public float radius = 0.5f;
    public bool isTrigger;
}

public class Collision
{
    public Collider collider;
    public GameObject gameObject;
}

// Looks straight down on a screen of 800x600 pixels, 40 pixels to a world unit.
public class Camera : Behaviour
{
    public Ray ScreenPointToRay(Vector3 pos)
    {
        var at = transform.position;
        return new Ray(new Vector3(at.x + (pos.x - 400) / 40, at.y, at.z + (pos.y - 300) / 40), new Vector3(0, -1, 0));
    }
}

public class Animator : Behaviour
{
    readonly Dictionary<string, float> values = new();

    /// <summary>
    /// Stores the value at once, ignoring dampTime and deltaTime, unlike Unity, which damps toward
    /// it.
    /// </summary>
    public void SetFloat(string name, float value, float dampTime, float deltaTime) => values[name] = value;
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    public void Play() => PlayClipAtPoint(clip, transform.position);

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("Sound: " + clip.name);
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}
