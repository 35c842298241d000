/*
 * Exercises the main menu: shuffled credits, Play, Quit, the button bounce on selection, and the
 * Credits and Options panels, which move the menu cat away and dim the main panel while open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests : Game {
    [Fact]
    public void MenuOpensWithTheFiveCreditsInShuffledOrder() {
        var orders = new HashSet<string>();
        // Restarts six times without reseeding, so the shuffle can differ; the length check allows
        // only the five lines plus one newline each, and at least two orders must appear.
        for (int i = 0; i < 6; i++) {
            Program.Start();
            Run("wait 0.1");
            var text = MainMenu.Instance.creditsText.text;
            var credits = new[] { "Causticat: Jordan Blake", "Lead Leader: Casey Morgan", "Graphic Gatling Gun:\nRiley Quinn", "Sam Porter Manager:\nSam Porter", "Lead Anxiety: Alex Rowan" };
            Assert.Equal(credits.Sum(c => c.Length + 1), text.Length);
            foreach (var line in credits) Assert.Contains(line + "\n", text);
            orders.Add(text);
        }
        Assert.True(orders.Count > 1);
    }

    [Fact]
    public void PlayLoadsTheMatch() {
        Assert.Contains("scene: THEscene", Run("click Play", "wait 0.1"));
        Assert.NotNull(Cat(0));
    }

    [Fact]
    public void QuitEndsTheProgram() {
        // Main reads commands from standard input; after Quit the output must end with the quit
        // line.
        Console.SetIn(new StringReader("click Quit\nclick Play\n"));
        Program.Main();
        Assert.EndsWith("quit\n", Run());
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SelectingGrowsAButtonWithABounceAndDeselectingShrinksIt() {
        Run("wait 0.5");
        var options = GameObject.Find("Options").transform;
        Assert.Equal("(1.00, 1.00, 0.00)", options.localScale.ToString());
        // Selecting plays exactly one of three select sounds, whichever was chosen.
        int sounds = Count("sound: select1") + Count("sound: select2") + Count("sound: select3");
        Run("select Options");
        Assert.Equal(sounds + 1, Count("sound: select1") + Count("sound: select2") + Count("sound: select3"));
        var scales = new List<float>();
        for (int i = 0; i < 30; i++) {
            Run("wait 0.0167");
            scales.Add(options.localScale.x);
        }
        // Over 30 frames the scale drops at least once, the bounce, and ends at 1.15 while Play
        // stays at 1.
        Assert.Contains(scales.Zip(scales.Skip(1)), s => s.Second < s.First);
        Assert.Equal(new[] { 1.15f, 1.15f, 0 }, new[] { options.localScale.x, options.localScale.y, options.localScale.z });
        Assert.Equal("(1.00, 1.00, 0.00)", GameObject.Find("Play").transform.localScale.ToString());
        Run("select Quit", "wait 0.3");
        Assert.Equal(new[] { 1f, 1f, 0 }, new[] { options.localScale.x, options.localScale.y, options.localScale.z });
    }

    [Theory]
    [InlineData("Credits", "CreditsPanel", "ExitCredits")]
    [InlineData("Options", "OptionsPanel", "ExitOptions")]
    public void PanelOpensAndCloses(string button, string panelName, string exit) {
        Run("wait 0.1");
        // Holds the reference because GameObject.Find does not return inactive objects, and the
        // cat is hidden later.
        var cat = GameObject.Find("Cat");
        var start = cat.transform.position;
        var main = Find<UnityEngine.UI.Image>("MainPanel");
        Run("click " + button, "wait 0.4");
        var panel = GameObject.Find(panelName).GetComponent<RectTransform>();
        // Within 0.4 s the cat rises over 5.5 and the exit is selected; by 0.85 s it is hidden; by
        // 1.55 s the main alpha is 0.6 and pivot x is 1.5.
        Assert.True(cat.transform.position.y > start.y + 5.5f);
        Assert.Equal(exit, EventSystem.current.currentSelectedGameObject.name);
        Run("wait 0.45");
        Assert.False(cat.activeSelf);
        Run("wait 0.7");
        Assert.Equal(0.6f, main.color.a);
        Assert.Equal(1.5f, panel.pivot.x);
        // Closing restores the cat and selects Play within 0.25 s; the panel stays active until
        // the pivot and the main colour are reset.
        Run("click " + exit, "wait 0.25");
        Assert.True(cat.activeSelf);
        Assert.Equal("Play", EventSystem.current.currentSelectedGameObject.name);
        Run("wait 0.3");
        Assert.Equal(start.ToString(), cat.transform.position.ToString());
        Assert.True(panel.gameObject.activeSelf);
        Run("wait 1");
        Assert.Equal(Color.white.ToString(), main.color.ToString());
        Assert.Equal(0.5f, panel.pivot.x);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void OpeningAnOpenPanelDoesNothing() {
        foreach (var button in new[] { "Credits", "Options" }) {
            // Clicking a panel's button while it is open keeps Play selected and the cat hidden.
            Run("click " + button, "wait 2", "select Play", "click " + button, "wait 0.5");
            Assert.Equal("Play", EventSystem.current.currentSelectedGameObject.name);
            Assert.True(GameObject.Find("Cat") == null);
        }
    }
}
