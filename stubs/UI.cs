// Stand-in for the Unity engine's UI, event system, events and scene loading
// (UnityEngine.UI, .EventSystems, .Events, .SceneManagement), not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events {
public class UnityEvent {
    Action calls;
    public void AddListener(Action call) => calls += call;
    public void Invoke() => calls?.Invoke();
}
}

namespace UnityEngine.UI {
public class Selectable : MonoBehaviour {
    protected virtual void Start() { }
    public virtual void OnSelect(BaseEventData eventData) { }
    public virtual void OnDeselect(BaseEventData eventData) { }
}

public class Button : Selectable {
    public UnityEvent onClick = new();
}

public class Image : Behaviour {
    public Color color = Color.white;
    public Sprite sprite;
}

public class Text : Behaviour {
    public string text = "";
}
}

namespace UnityEngine.EventSystems {
public class BaseEventData { }

public class EventSystem : MonoBehaviour {
    public static EventSystem current;
    public GameObject firstSelectedGameObject, currentSelectedGameObject;

    void OnEnable() => current = this;
    void Start() => SetSelectedGameObject(firstSelectedGameObject);

    // Deselects the object that had the focus and selects the new one.
    public void SetSelectedGameObject(GameObject selected) {
        if (currentSelectedGameObject == selected) return;
        currentSelectedGameObject?.GetComponent<UI.Selectable>()?.OnDeselect(new BaseEventData());
        currentSelectedGameObject = selected;
        selected?.GetComponent<UI.Selectable>()?.OnSelect(new BaseEventData());
    }
}
}

namespace UnityEngine.SceneManagement {
// The scenes are built in code by the host; a scene asked for loads at the start of the next
// frame, and all its objects are made and wired before any of their Awake runs.
public static class SceneManager {
    public static Dictionary<string, Action> scenes = new();
    internal static bool loading;
    static string next;

    public static void LoadScene(string sceneName) => next = sceneName;

    internal static void LoadPending() {
        if (next == null) return;
        var name = next;
        next = null;
        foreach (var g in GameObject.all.Where(g => g.transform.parent is null).ToArray()) Object.Destroy(g);
        Console.WriteLine("scene: " + name);
        loading = true;
        scenes[name]();
        loading = false;
        foreach (var g in GameObject.all.ToArray())
            if (g.activeInHierarchy) foreach (var m in g.GetComponents<MonoBehaviour>()) m.Live(true);
    }
}
}
