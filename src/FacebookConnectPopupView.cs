/*
 * Asks the player to connect to Facebook. The single button plays the click sound; with an
 * internet connection it starts a login only when the user is not yet logged in and then closes
 * this popup, and without one it swaps itself for the internet-connection popup. FadeIn grows the
 * panel from zero scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Assets.Main;
using Assets.Main.src;
using Assets.Main.src.app.model;
using Assets.Main.src.user;

public class FacebookConnectPopupView : MonoBehaviour {

    public GameObject Panel;
    public Button Button;

    // Use this for initialization
    void Awake () {
        Button.onClick.AddListener(OnButtonClicked);
	}

    private void OnButtonClicked()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (FacebookUtil.IsInternetConnectionAwailable())
        {
            // A user who is already logged in just sees the popup close, with no second login
            // started.
            if (!UserManager.Instance.IsLoggendIn())
            {
                FacebookHelper.Instance.Login();
            }
            ScreenHolder.Instance.CloseLastPopup();
        }
        else
        {
            // This closes itself, so the connection popup it opens next takes its place and stays.
            ScreenHolder.Instance.CloseLastPopup();
            ScreenHolder.Instance.ShowInternetConnectPopup();
        }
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
        // Scales from (0,0,0) to (1,1,1) over 0.5 seconds; EaseOutBack briefly overshoots full
        // size.
        HOTween.To(Panel.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
    }
}
