// Stand-in for the Unity engine's animation, sound and rendering parts (UnityEngine), not the
// engine: the speakers are text, so a sound prints its clip's name, and renderers keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
public class Sprite : Object { }

public class Camera : Behaviour { }

public class Renderer : Behaviour { }

public class SpriteRenderer : Renderer {
    public Color color = Color.white;
}

public class LineRenderer : Renderer {
    public Color startColor, endColor;
    public Vector3[] positions = new Vector3[2];
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
}

public class ParticleSystem : Component {
    public Color startColor;
    public MainModule main => new() { system = this };

    public struct MainModule {
        internal ParticleSystem system;
        public Color startColor { set => system.startColor = value; }
    }
}

public class AudioClip : Object {
    public float length;
}

public class AudioSource : MonoBehaviour {
    public AudioClip clip;
    public bool playOnAwake;
    float end;

    public bool isPlaying => Time.time < end;

    void OnEnable() {
        if (playOnAwake) Play();
    }

    public void Play() {
        end = Time.time + clip.length;
        PlayOneShot(clip);
    }

    public void Stop() => end = 0;
    public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, transform.position);
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
}

// The controller's states: each plays for its clip's length; a state with an exit then goes on to
// that state, the others loop.
public class Animator : MonoBehaviour {
    public float speed = 1, time;
    public string state;
    public Dictionary<string, float> clips = new();
    public Dictionary<string, string> exits = new();

    public void Play(string stateName, int layer = -1, float normalizedTime = 0) {
        state = stateName;
        time = normalizedTime * clips[stateName];
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new() { name = state, normalizedTime = time / clips[state] };

    void Update() {
        time += Time.deltaTime * speed;
        if (exits.TryGetValue(state, out var next) && time >= clips[state]) Play(next);
    }
}

public struct AnimatorStateInfo {
    internal string name;
    public float normalizedTime;
    public bool IsName(string stateName) => stateName == name;
}
}
