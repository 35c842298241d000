/*
 * A menu button that grows with a bouncing tween when selected, shrinks back when deselected, and
 * plays a random select sound through the shared main menu's audio source.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonMenu : Button {

    private Tween _scaleTween;

	protected override void Start ()
    {
        base.Start();
        transform.localScale = new Vector3(1f, 1f, 0f);
    }

    public override void OnSelect(BaseEventData eventData)
    {
		// Killing the running tween first keeps a select and a deselect from animating the scale
		// at the same time.
		_scaleTween.Kill();
        _scaleTween = transform.DOScale(new Vector3(1.15f, 1.15f, 0f), 0.45f).SetEase(Ease.OutBounce);
		PlaySfx ();
	}

    public override void OnDeselect(BaseEventData eventData)
    {
		_scaleTween.Kill();
        _scaleTween = transform.DOScale(new Vector3(1f, 1f, 0f), 0.25f);
	}

	public void PlaySfx()
    {
		// Random.Range with int bounds excludes the upper one, so any index of selectSfxs can be
		// picked; MainMenu.Instance must exist when a button is selected.
		MainMenu.Instance.audioSource.clip = MainMenu.Instance.selectSfxs[ UnityEngine.Random.Range(0, MainMenu.Instance.selectSfxs.Length) ];
		MainMenu.Instance.audioSource.Play();

	}
}
