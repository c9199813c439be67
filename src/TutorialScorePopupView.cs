/*
 * Runs a popup with one button that plays the click sound and closes every popup through
 * CloseAllPopups, so any popup beneath it closes too; it does no navigation and logs no analytics
 * event. FadeIn zooms the panel in from zero scale, and Init does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Assets.Main;
using Assets.Main.src.app.model;

public class TutorialScorePopupView : MonoBehaviour {

    public GameObject Panel;
    public Button Button;

    // Use this for initialization
    void Awake () {
        Button.onClick.AddListener(OnButtonClicked);
	}

    private void OnButtonClicked()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        ScreenHolder.Instance.CloseAllPopups();
    }

    void Start () {
	
	}

    void Update () {
	
	}

    public void Init()
    {

    }

    public void FadeIn()
    {
        Panel.transform.localScale = new Vector3(0, 0, 0);
        HOTween.To(Panel.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
    }
}
