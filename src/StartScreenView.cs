/*
 * Runs the start screen: each button plays a click sound, then opens a screen, popup or web page
 * and, except Facebook connect, logs an analytics event. Update polls the sign-in state every
 * frame and swaps the connect button for the user's picture once it has loaded, swapping back on
 * sign-out. _isUserInfoSet keeps each swap from repeating.
 */
using Assets.Main.src;
using Assets.Main.src.app.model;
using Assets.Main.src.user;
using UnityEngine;
using UnityEngine.UI;

public class StartScreenView : MonoBehaviour
{
    public Button StartButton;
    public Button OptionsButton;
    public Button TalneNexButton;
    public Button FbConnectButton;
    public Image UserImage;
    public ParticleSystem particels;
   

   
    /// <summary>
    /// True while UserImage shows a sprite built from the user texture; SetUserInfo and
    /// RemoveUserInfo each act only when it is in the opposite state.
    /// </summary>
    private bool _isUserInfoSet;
    /// <summary>
    /// Only CallLogin sets it, so that method starts login at most once per component.
    /// </summary>
    private bool _isLoginCalled;

    private void Awake()
    {
        StartButton.onClick.AddListener(OnClicked);
        OptionsButton.onClick.AddListener(OnClickedOptionsButton);
        TalneNexButton.onClick.AddListener(OnClickedTalneNexButton);
        FbConnectButton.onClick.AddListener(OnFBClicked);
     
    }

    private void OnClickedTalneNexButton()
    {
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        Application.OpenURL("http://www.talnenex.com");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/TalneNexButton", 0);
    }

    private void OnClickedOptionsButton()
    {
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowOptionsPopUp();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/OptionsButton", 0);
    }

    private void Start()
    {
        // Shown at start; SetUserInfo hides it when a signed-in user's picture is ready.
        FbConnectButton.gameObject.SetActive(true);
    }

    private void OnClicked()
    {
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowSelectGameScreen();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/StartButton", 0);
    }

    

    private void  OnFBClicked()
    {
        // Offline taps get a popup instead of a login attempt; taps by a signed-in user do
        // nothing.
        if (FacebookUtil.IsInternetConnectionAwailable()) 
        {
            if (!UserManager.Instance.IsLoggendIn())
            {
                FacebookHelper.Instance.Login();
            }
        }
        else
        {
            ScreenHolder.Instance.ShowInternetConnectPopup();
        
        }

    }

    void OnGui()
    {
    }

    void SetUserInfo()
    {
        if (_isUserInfoSet)
        {
            return;
        }
        // Signed in but texture not loaded yet: the flag stays false, so the next Update tries
        // again.
        if (UserManager.Instance.UserTexture != null)
        {
            // The sprite covers the whole texture with a centred pivot at 128 pixels per unit, so
            // a 256x256 texture gives a 2x2-unit sprite.
            Sprite sprite = Sprite.Create(
                UserManager.Instance.UserTexture as Texture2D, 
                new Rect(0, 0, UserManager.Instance.UserTexture.width, UserManager.Instance.UserTexture.height), new Vector2(0.5f, 0.5f), 128);

            UserImage.sprite = sprite;
            UserImage.gameObject.SetActive(true);
            FbConnectButton.gameObject.SetActive(false);

            _isUserInfoSet = true;
        }

      
    }

    /// <summary>
    /// Runs on sign-out. It restores the connect button and destroys the sprite, so a later sign-in
    /// builds a fresh one.
    /// </summary>
    void RemoveUserInfo()
    {
        if (!_isUserInfoSet)
        {
            return;
        }

        Destroy(UserImage.sprite);
        UserImage.sprite = null;
        UserImage.gameObject.SetActive(false);
        FbConnectButton.gameObject.SetActive(true);

        _isUserInfoSet = false;
    }

    private void CallLogin()
    {
        if (_isLoginCalled)
        {
            return;
        }
        _isLoginCalled = true;
        FacebookHelper.Instance.Login();
    }
    

    void Update()
    {
        // Polled every frame; the flag checks make the repeated calls return at once.
        if (UserManager.Instance.IsLoggendIn())
        {
            SetUserInfo();


        }
        else
        {
            RemoveUserInfo();
        }
    }
}
