/*
 * Intro slideshow that shows sprites one at a time, removing each from the list as it appears and
 * fading it in and out. Any button skips to the next slide, releasing Pause leaves for NextScene,
 * and when the last slide's time runs out the next scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Rewired;

public class SlideshowBehaviour : MonoBehaviour
{
    public List<Sprite> Slides = new List<Sprite>();
    public int SlideIntervalSeconds = 5;
    public AudioClip Intro, Close, Roar;
    public Image ImageContainer;
    public string NextScene;

    private float FadeSeconds;
    private float slideTimeCountdown;
    private Player playerInput;
    private AudioSource audioSrc;

    // Start is called before the first frame update
    void Start()
    {
        // Half the interval each way: an interval of 5 gives a fade of 2.5 seconds.
        FadeSeconds = SlideIntervalSeconds > 0 ? (SlideIntervalSeconds / 2f) : 0;
        audioSrc = GetComponent<AudioSource>();

        if (Slides.Count > 0)
            showCurrentSlideOrDie();
    }

    void Update()
    {
        // Player 0 is read each frame through Rewired.
        playerInput = ReInput.players.GetPlayer(0);
        audioSrc = GetComponent<AudioSource>();

        // Stopping the fades and setting the countdown below zero means that, unless Pause is
        // released, this same frame shows the next slide.
        if (playerInput.GetAnyButtonDown() == true)
        {
            StopAllCoroutines();
            slideTimeCountdown = -1f;
        }

        if (playerInput.GetButtonUp("Pause"))
        {
            StopAllCoroutines();
            audioSrc.Stop();
            // The close sound starts just before the scene load.
            audioSrc.PlayOneShot(Close);
            SceneManager.LoadScene(NextScene);
        }
        else if (slideTimeCountdown > 0)
            slideTimeCountdown -= Time.deltaTime;
        else
            showCurrentSlideOrDie();
    }
    
    private void showCurrentSlideOrDie()
    {
        // Slides works as a queue: the front sprite is shown and removed, so the list shrinks by
        // one for each slide.
        if (Slides.Count > 0)
        {
            slideTimeCountdown = SlideIntervalSeconds;
            ImageContainer.sprite = Slides[0];
            Slides.RemoveAt(0);
            StartCoroutine(FadeIn());

            // The last slide replaces whatever audio is playing with the roar.
            if(Slides.Count == 0)
            {
                audioSrc.Stop();
                audioSrc.PlayOneShot(Roar);
            }
        }
        else
        {
            // Reached when the last slide's countdown expires, and also on the first Update when
            // Slides starts empty.
            SceneManager.LoadScene(NextScene);
        }
    }

    IEnumerator FadeIn()
    {
        // Alpha rises with frame time from 0 to FadeSeconds; with an interval of 5 it climbs to
        // 2.5, and values above 1 render as fully opaque.
        for (float i = 0f; i <= FadeSeconds; i += Time.deltaTime)
        {
            ImageContainer.color = new Color(1, 1, 1, i);
            yield return null;
        }
        // The fade-out follows straight on, counting alpha back down to 0, so the two fades
        // together last about one interval.
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        for (float i = FadeSeconds; i >= 0f; i -= Time.deltaTime)
        {
            ImageContainer.color = new Color(1, 1, 1, i);
            yield return null;
        }
    }
}
