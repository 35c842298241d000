// The example start: does the engine's part for the game's scripts and no more. It registers the
// scenes, loads "MainMenu" and runs the frame loop at 60 frames a second on commands typed one a
// line, until the input ends or the game quits.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Start();
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;) {
            try {
                Run(line);
            } catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Start() {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static void Run(string line) {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var pad = a.Length > 2 ? ReInput.players.GetPlayer(int.Parse(a[1])) : null;
        switch (a.FirstOrDefault()) {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(a[1]) * 60); i > 0; i--) Engine.Frame();
                break;
            case "axis":
                pad.SetAxis(a[2], float.Parse(a[3]));
                break;
            case "press":
                pad.Press(a[2]);
                break;
            case "release":
                pad.Release(a[2]);
                break;
            case "select":
                EventSystem.current.SetSelectedGameObject(GameObject.Find(a[1]));
                break;
            case "click":
                (GameObject.Find(a[1]) ?? throw new ArgumentException("no active " + a[1])).GetComponent<Button>().onClick.Invoke();
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: wait S, axis P NAME V, press P NAME, release P NAME, select NAME, click NAME, show");
                break;
        }
    }

    // Each active object with its position and scale, and the public fields of its components.
    static void Show() {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
            Console.WriteLine($"{t.name} {t.position} {t.localScale}");
            foreach (var c in t.gameObject.GetComponents<Component>().Where(c => c.GetType() != typeof(Transform)))
                Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ",
                    c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Text(f.GetValue(c)))));
        }
    }

    static string Text(object v) => v is IEnumerable e && v is not string ? $"[{string.Join(", ", e.Cast<object>().Select(Text))}]"
        : v is null || v is UnityEngine.Object ? (v as UnityEngine.Object ? (v as UnityEngine.Object).name : "none") : $"{v}";
}
