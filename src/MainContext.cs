/*
 * Bootstraps the app. Awake publishes the static Instance, attaches the Facebook, user, storage,
 * game-model and ads components to this GameObject, and starts Facebook SDK setup. Start then
 * opens an analytics session and shows the start screen.
 */
using System.Net.Mail;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;
using Assets.Main.src.user;
using Facebook.Unity;
using UnityEngine;
using Assets.Main.src;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MainContext : MonoBehaviour
{
    public static MainContext Instance;

    private FacebookHelper FacebookHelper;
    private UserManager UserManager;
    private LocalStorage LocalStorage;
    private GameModel GameModel;
    private AdsHelper AdsHelper;
    public GoogleAnalyticsV3 GoogleAnalyticsV3;
    private void Awake()
    {

        

		Instance = this;
      
        this.FacebookHelper = gameObject.AddComponent<FacebookHelper>();
        this.UserManager = gameObject.AddComponent<UserManager>();
        this.LocalStorage = gameObject.AddComponent<LocalStorage>();
        this.GameModel = gameObject.AddComponent<GameModel>();
        this.AdsHelper = gameObject.AddComponent<AdsHelper>();

        // Both callbacks are empty, so nothing waits for the SDK to finish initialising.
        FB.Init(SetInit, OnHideUnity);
    }

    // Use this for initialization
    private void Start ()
    {
        GoogleAnalyticsV3.StartSession();

        // This runs in Start rather than Awake: Unity calls every active scene object's Awake
        // before any Start, so ScreenHolder has built its screens by now.
        ScreenHolder.Instance.ShowStartScreen();

    }
    void OnHideUnity(bool isunityshown)
    {

    }
    void SetInit()
    {
        
    }
    // Update is called once per frame
    private void Update ()
    {
		

    }

   
}
