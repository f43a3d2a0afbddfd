/*
 * Creates objects and components with their settings in one call each, for MainScene and Prefabs
 * to lay out scenes and prefab assets in code. Obj places a new object under its parent; the other
 * helpers add a component to a given object and return it for further setup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Small helpers that lay objects out the way a scene or prefab file holds them.
/// </summary>
public static class Make
{
    public const int MapLayer = 8;
    public const int PlacementLayer = 9;

    public static GameObject Obj(string name, Transform parent = null, Vector3 localPosition = default(Vector3), bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps local values, so the localPosition below is relative
            // to the parent; with no parent it is a world position.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = localPosition;
        if (!active)
        {
            // Deactivation comes after parenting and positioning, so an inactive object already
            // has its place.
            go.SetActive(false);
        }
        return go;
    }

    /// <summary>Sets a serialized field, private ones too, as the scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        Engine.SetField(target, field, value);
    }

    public static Rigidbody Body(GameObject go, float drag = 1f, bool gravity = false)
    {
        Rigidbody body = go.AddComponent<Rigidbody>();
        // Gravity is off and drag 1 unless the caller asks otherwise; projectiles pass 0 and true.
        body.useGravity = gravity;
        body.drag = drag;
        return body;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    public static SphereCollider Sphere(GameObject go, float radius)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        return sphere;
    }

    public static Text Label(string name, Transform parent, string text, bool active = true)
    {
        Text label = Obj(name, parent, default(Vector3), active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A menu button: label, click wiring, hover/click sounds and bounce.</summary>
    public static Button Button(string name, Transform parent, string label, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        // The caption is a child named Text, so Host.Show on a button returns it.
        Label("Text", go.transform, label);
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        go.AddComponent<UIHoverAndClick>();
        go.AddComponent<UIClickBounce>();
        return button;
    }

    public static void Trigger(GameObject go, EventTriggerType type, UnityAction<BaseEventData> call)
    {
        // An existing EventTrigger is reused, so several calls add entries to one component, as
        // UnitButton's enter, exit and click entries do.
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = go.AddComponent<EventTrigger>();
        }
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }

    public static Material Material(string name, Color emission)
    {
        Material material = new Material();
        material.name = name;
        material.color = emission;
        material.SetColor("_EmissionColor", emission);
        return material;
    }
}
