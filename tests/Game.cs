using System;
using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example afresh for each test, with a fixed random seed, and types its commands, as a
// user would.
public abstract class Game {
    readonly StringWriter output = new();

    protected Game() {
        Console.SetOut(output);
        ReInput.players = new();
        UnityEngine.Random.InitState(1);
        Program.Start();
    }

    protected string Run(params string[] lines) {
        foreach (var line in lines) Program.Run(line);
        return output.ToString();
    }

    protected int Count(string text) => output.ToString().Split('\n').Count(l => l == text);

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static CatController Cat(int id) => Find<CatController>("Cat" + id);

    // Plays the match until the six drops are made, clears the pickups, and arms cat 0 with the
    // given weapons, the right side first.
    protected void Match(params CatComponentType[] armed) {
        Run("click Play", "wait 1.1");
        foreach (var p in UnityEngine.Object.FindObjectsOfType<CatComponent_Trigger>()) UnityEngine.Object.Destroy(p.gameObject);
        foreach (var type in armed) Cat(0).AddComponent(type);
    }

    protected static CatComponent_Weapon Weapon(int cat, CatComponentType type) => Cat(cat).rightWeapons.First(w => w.catComponentType == type);
}
