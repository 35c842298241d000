/*
 * Main menu controller and singleton. Its buttons load the game scene, quit, or slide the credits
 * and options panels in and out while a decorative cat jumps away and back. Credits are shuffled
 * into a text label at start, and ButtonMenu reads its audio source and select sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class MainMenu : MonoBehaviour 
{
    public GameObject creditsPanel;
    public Text creditsText;
    public GameObject exitCreditsButton;
    public GameObject mainPanel;
    public GameObject optionPanel;
    public GameObject exitOptionButton;
    public GameObject playButton;
    public GameObject cat;

    private Vector3 catPos;
    private Vector3 creditsStartPos;

	public AudioClip[] selectSfxs;
	[SerializeField]
	public AudioSource audioSource;

	List<string> credits = new List<string>
    {
        "Causticat: Jordan Blake" ,
        "Lead Leader: Casey Morgan",
        "Graphic Gatling Gun:\nRiley Quinn",
        "Sam Porter Manager:\nSam Porter",
        "Lead Anxiety: Alex Rowan"
    };

	public static MainMenu Instance{ get; protected set; }

	/// <summary>
	/// A second instance destroys only this component, not its GameObject, and the first one stays
	/// as Instance.
	/// </summary>
	private void Awake ()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
	}

    private void Start()
    {
        
        // Saved as the home position that the close methods jump the cat back to.
        catPos = cat.transform.position;
        creditsStartPos = creditsPanel.transform.position;

        // Appends to whatever text the label already holds, one name per line, in shuffled order.
        Shuffle(credits);
        foreach(string s in credits)
        {
            creditsText.text += s + "\n";
        }

        
    }

    #region Button Functions
    public void Play()
    {
        SceneManager.LoadScene("THEscene");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void OpenCredits()
    {
        if (!creditsPanel.activeSelf)
        {
            // The cat jumps 10 units above home in 0.8 seconds and is hidden when the jump ends.
            cat.transform.DOJump(catPos + Vector3.up * 10f, 1f, 1, 0.8f, false).OnComplete(() => cat.SetActive(false));
            // Dims the main panel to 60% alpha over one second.
            mainPanel.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0.6f), 1f);
            creditsPanel.SetActive(true);
            // Tweening the pivot X from 0.5 to 1.5 shifts the panel sideways by its own width over
            // 1.5 seconds; closing tweens it back to 0.5.
            creditsPanel.GetComponent<RectTransform>().DOPivotX(1.5f, 1.5f).SetEase(Ease.OutBounce);
            // Moves controller focus to the exit button, so the panel can be closed without a
            // mouse.
            EventSystem.current.SetSelectedGameObject(exitCreditsButton);
        }

    }

    public void CloseCredits()
    {
        // The guard keeps a second close from restarting the animations.
        if (creditsPanel.activeSelf)
        {
            cat.SetActive(true);
            // Kills a running open jump, so its end does not hide the cat again.
            cat.transform.DOKill();
            cat.transform.DOJump(catPos, 1f, 1, 0.5f, false);
            mainPanel.GetComponent<Image>().DOColor(Color.white, 1f);
            // The panel is deactivated only after the slide back ends, so it stays visible while
            // it moves.
            creditsPanel.GetComponent<RectTransform>().DOPivotX(0.5f, 1.5f).OnComplete(() => creditsPanel.SetActive(false));
            // Returns focus to the play button.
            EventSystem.current.SetSelectedGameObject(playButton);
        }


    }

    public void OpenOptions()
    {
        if (!optionPanel.activeSelf)
        {
            // Same sequence as OpenCredits, for the options panel.
            cat.transform.DOJump(catPos + Vector3.up * 10f, 1f, 1, 0.8f, false).OnComplete(() => cat.SetActive(false));
            mainPanel.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0.6f), 1f);
            optionPanel.SetActive(true);
            optionPanel.GetComponent<RectTransform>().DOPivotX(1.5f, 1.5f).SetEase(Ease.OutBounce);
            EventSystem.current.SetSelectedGameObject(exitOptionButton);
        }
    }

    public void CloseOptions()
    {
        if (optionPanel.activeSelf)
        {
            cat.SetActive(true);
            // Same close sequence as CloseCredits, including killing the open jump.
            cat.transform.DOKill();
            cat.transform.DOJump(catPos, 1f, 1, 0.5f, false);
            mainPanel.GetComponent<Image>().DOColor(Color.white, 1f);
            optionPanel.GetComponent<RectTransform>().DOPivotX(0.5f, 1.5f).OnComplete(() => optionPanel.SetActive(false));
            EventSystem.current.SetSelectedGameObject(playButton);
        }
    }
    #endregion

    #region Credits

    /// <summary>
    /// Fisher–Yates shuffle in place: each position i swaps with a random index from i to the end,
    /// e.g. for 5 items i runs from 0 to 3, and for i = 3 the index r is 3 or 4. The int
    /// Random.Range excludes n, so r stays a valid index; lists of 0 or 1 items are left as they
    /// are.
    /// </summary>
    public void Shuffle(List<string> s)
    {
        int n = s.Count;
        for (int i = 0; i < n - 1; i++)
        {
            int r = UnityEngine.Random.Range(i, n);
            string t = s[i];
            s[i] = s[r];
            s[r] = t;
        }
    }
    #endregion
}
