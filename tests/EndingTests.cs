/*
 * Drives the ending slideshow with Run commands and checks its timing through sprite names, image
 * alpha and console lines. Run returns all output printed since the test began, hence Contains and
 * EndsWith.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndingTests : Game {
    SlideshowBehaviour Slideshow() => Find<SlideshowBehaviour>("Slideshow");

    [Fact]
    public void SlidesFadeInTurnAndTheShowLeadsBackToTheMenu() {
        SceneManager.LoadScene("SlideShow_Ending");
        Run("wait 0.05");
        var image = Find<UnityEngine.UI.Image>("Slide");
        var audio = Find<AudioSource>("Slideshow");
        Assert.Equal(1, Count("sound: intro"));
        Assert.Equal("slide1", image.sprite.name);
        // By 1.3 s the alpha exceeds one; by 4.3 s it has fallen to 0.6–0.8, and slide two shows
        // at 5.1 s.
        Run("wait 1.25");
        Assert.InRange(image.color.a, 1.1f, 1.3f);
        Run("wait 3");
        Assert.InRange(image.color.a, 0.6f, 0.8f);
        Run("wait 0.8");
        Assert.Equal("slide2", image.sprite.name);
        Assert.True(audio.isPlaying);
        Run("wait 5");
        Assert.Equal("slide3", image.sprite.name);
        Assert.False(audio.isPlaying);
        Assert.Equal(1, Count("sound: roar"));
        Assert.Contains("scene: MainMenu\n", Run("wait 5.1"));
        // Five colons means all five credits, one colon each, were written.
        Assert.Equal(5, MainMenu.Instance.creditsText.text.Split(':').Length - 1);
        Assert.Equal("Play", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
    }

    [Fact]
    public void AButtonSkipsASlidePauseLeavesAndNoSlidesLeaveAtOnce() {
        SceneManager.LoadScene("SlideShow_Ending");
        Run("wait 1", "press 0 LeftFire", "wait 0.05");
        Assert.Equal("slide2", Find<UnityEngine.UI.Image>("Slide").sprite.name);
        // Pause prints the close sound this frame; the menu loads on the next.
        var output = Run("press 0 Pause", "release 0 Pause", "wait 0.0167");
        Assert.EndsWith("sound: close\n", output);
        Assert.Contains("scene: MainMenu\n", Run("wait 0.0167"));
        // Builds the ending, then empties its slides; with none left, the intro plays and the menu
        // loads at once.
        SceneManager.scenes["NoSlides"] = () => {
            SceneManager.scenes["SlideShow_Ending"]();
            Slideshow().Slides.Clear();
        };
        SceneManager.LoadScene("NoSlides");
        Run("wait 0.0167");
        Assert.Contains("scene: NoSlides\nsound: intro\nscene: MainMenu\n", Run("wait 0.0167"));
    }
}
