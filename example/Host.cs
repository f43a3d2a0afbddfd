using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The host's side of a play session: the user's input (keys, mouse, pad and clicks on named UI
/// objects) handed to the engine, and the frames it runs.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.02f;

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>Runs frames until the condition holds or the limit is reached; says whether it held.</summary>
    public static bool FramesUntil(Func<bool> condition, int limit)
    {
        for (int i = 0; i < limit; i++)
        {
            if (condition())
            {
                return true;
            }
            Engine.Frame(FrameTime);
        }
        return condition();
    }

    public static void Key(KeyCode key, int frames = 1)
    {
        Input.SetKey(key, true);
        Frames(frames);
        Input.SetKey(key, false);
        Frames(1);
    }

    public static void MouseMove(float x, float y)
    {
        Input.SetMousePosition(new Vector3(x, y, 0));
    }

    public static void MouseClick(float x, float y, int button = 0)
    {
        MouseMove(x, y);
        Input.SetMouseButton(button, true);
        Frames(1);
        Input.SetMouseButton(button, false);
        Frames(1);
    }

    /// <summary>An axis (mouse movement, scroll wheel) held for one frame.</summary>
    public static void Axis(string axis, float value)
    {
        Input.SetAxis(axis, value);
        Frames(1);
        Input.SetAxis(axis, 0);
    }

    /// <summary>The controller's left stick and action buttons, held until set again.</summary>
    public static void Pad(float stickX, float stickY, bool action1, bool action2)
    {
        InControl.InputDevice device = InControl.InputManager.ActiveDevice;
        device.LeftStickX.SetValue(stickX);
        device.LeftStickY.SetValue(stickY);
        device.Action1.SetValue(action1 ? 1 : 0);
        device.Action2.SetValue(action2 ? 1 : 0);
        Frames(1);
    }

    /// <summary>The index-th active object with that name, in creation order; null when there is none.</summary>
    public static GameObject Find(string name, int index = 0)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.name == name)
            {
                found.Add(t.gameObject);
            }
        }
        return index < found.Count ? found[index] : null;
    }

    static GameObject Require(string name, int index)
    {
        GameObject go = Find(name, index);
        if (go == null)
        {
            throw new ArgumentException("No active object " + name + " #" + index);
        }
        return go;
    }

    public static void Hover(string name, int index = 0)
    {
        GameObject go = Require(name, index);
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (IPointerEnterHandler handler in go.GetComponents<IPointerEnterHandler>())
        {
            handler.OnPointerEnter(data);
        }
        Frames(1);
    }

    public static void Leave(string name, int index = 0)
    {
        GameObject go = Require(name, index);
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (IPointerExitHandler handler in go.GetComponents<IPointerExitHandler>())
        {
            handler.OnPointerExit(data);
        }
        Frames(1);
    }

    /// <summary>A click as the event system gives it: enter, select, press, release, click.</summary>
    public static void Click(string name, int index = 0)
    {
        GameObject go = Require(name, index);
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (IPointerEnterHandler handler in go.GetComponents<IPointerEnterHandler>())
        {
            handler.OnPointerEnter(data);
        }
        EventSystem.current.SetSelectedGameObject(go);
        foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
        Frames(1);
    }

    public static void SetSlider(string name, float value)
    {
        Require(name, 0).GetComponent<Slider>().value = value;
        Frames(1);
    }

    /// <summary>A Toggle takes the value; a ToggleButton is clicked when it shows the other one.</summary>
    public static void SetToggle(string name, bool value)
    {
        GameObject go = Require(name, 0);
        ToggleButton button = go.GetComponent<ToggleButton>();
        if (button == null)
        {
            go.GetComponentInChildren<Toggle>().isOn = value;
        }
        else if (button.Value != value)
        {
            button.OnPointerUp(new PointerEventData(EventSystem.current));
        }
        Frames(1);
    }

    public static void SetDropdown(string name, int value)
    {
        Require(name, 0).GetComponent<Dropdown>().value = value;
        Frames(1);
    }

    /// <summary>What the screen shows of an object: the texts in and below it.</summary>
    public static string Show(string name, int index = 0)
    {
        List<string> texts = new List<string>();
        foreach (Text text in Require(name, index).GetComponentsInChildren<Text>())
        {
            texts.Add(text.text);
        }
        string shown = string.Join(" | ", texts);
        Console.WriteLine(name + ": " + shown);
        return shown;
    }

    /// <summary>
    /// Runs one line of the input file. Returns false for a line it does not know.
    /// </summary>
    public static bool Command(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return true;
        }
        // Only the lines that name an object read a third word, as its index.
        int Index() => w.Length > 2 ? Int(w[2]) : 0;
        switch (w[0])
        {
            case "frames": Frames(Int(w[1])); return true;
            case "key": Key(Enum.Parse<KeyCode>(w[1]), w.Length > 2 ? Int(w[2]) : 1); return true;
            case "mouse": MouseMove(Float(w[1]), Float(w[2])); return true;
            case "click": MouseClick(Float(w[1]), Float(w[2]), w.Length > 3 ? Int(w[3]) : 0); return true;
            case "ui": Click(w[1], Index()); return true;
            case "hover": Hover(w[1], Index()); return true;
            case "leave": Leave(w[1], Index()); return true;
            case "slider": SetSlider(w[1], Float(w[2])); return true;
            case "toggle": SetToggle(w[1], w[2] == "on"); return true;
            case "dropdown": SetDropdown(w[1], Int(w[2])); return true;
            case "look": Input.SetAxis("Mouse X", Float(w[1])); Axis("Mouse Y", Float(w[2])); Input.SetAxis("Mouse X", 0); return true;
            case "scroll": Axis("Mouse ScrollWheel", Float(w[1])); return true;
            case "pad": Pad(Float(w[1]), Float(w[2]), w[3] == "1", w[4] == "1"); return true;
            case "net" when w[1] == "host" || w[1] == "client": NetworkBehaviour.SetRoles(w[1] == "host", true, true); return true;
            case "show": Show(w[1], Index()); return true;
            case "until": FramesUntil(() => Find(w[1]) != null, Int(w[2])); return true;
            default: return false;
        }
    }

    static int Int(string s)
    {
        return int.Parse(s, CultureInfo.InvariantCulture);
    }

    static float Float(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
