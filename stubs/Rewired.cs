// Stand-in for the Rewired input library, not the library: one Player per id for the whole run,
// whose axes and buttons the host program sets in place of a pad.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired {
public static class ReInput {
    public static PlayerManager players = new();
}

public class PlayerManager {
    readonly Dictionary<int, Player> byId = new();
    public Player GetPlayer(int id) => byId.TryGetValue(id, out var p) ? p : byId[id] = new Player();
}

// A press or a release is seen by GetButtonDown or GetButtonUp in the one frame after it.
public class Player {
    readonly Dictionary<string, float> axes = new();
    readonly Dictionary<string, int> downAt = new(), upAt = new();
    readonly HashSet<string> held = new();

    public float GetAxis(string name) => axes.GetValueOrDefault(name);
    public bool GetButton(string name) => held.Contains(name);
    public bool GetButtonDown(string name) => downAt.GetValueOrDefault(name, -1) == Time.frameCount;
    public bool GetButtonUp(string name) => upAt.GetValueOrDefault(name, -1) == Time.frameCount;
    public bool GetAnyButtonDown() => downAt.ContainsValue(Time.frameCount);
    public void SetAxis(string name, float value) => axes[name] = value;

    public void Press(string name) {
        held.Add(name);
        downAt[name] = Time.frameCount + 1;
    }

    public void Release(string name) {
        held.Remove(name);
        upAt[name] = Time.frameCount + 1;
    }
}
}
