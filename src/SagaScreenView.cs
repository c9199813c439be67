/*
 * Builds a saga map: level items are placed on the nodes of a Bezier path inside a scrolling
 * content holder, and a marker walks along the path's waypoints to whichever level is clicked.
 * Start adds ten levels, puts the marker at level 1 and scrolls the view there. Every lookup by
 * level id goes through _levelDictionary, so a level must be added before the view can scroll or
 * the marker can walk to it.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class SagaScreenView : MonoBehaviour
{
    public GameObject LevelItemPrefab;
    public GameObject Path;
    private PolyBezier _polyBezier;
    private ScrollCotentHolderController _scrollCotentHolderController;
    public GameObject Trubi;
    [HideInInspector]
    public int CurrentWayPoint;

    public readonly Signal<string> OnLevelClicked = new Signal<string>();
    public readonly Signal OnTrubiMoveFinished = new Signal();
    private Dictionary<string, GameObject> _levelDictionary = new Dictionary<string, GameObject>();

    void Awake()
    {
        _polyBezier = Path.GetComponentInChildren<PolyBezier>();
        _scrollCotentHolderController = GetComponentInChildren<ScrollCotentHolderController>();
    }
    // Use this for initialization
    void Start()
    {
        AddLevel("1", 0);
        AddLevel("2", 1);
        AddLevel("3", 2);
        AddLevel("4", 3);
        AddLevel("5", 4);
        AddLevel("6", 5);
        AddLevel("7", 6);
        AddLevel("8", 7);
        AddLevel("9", 8);
        AddLevel("10", 9);
        ShowTrubiToLevel("1");
        TweenToLevel("1");
    }
    

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowTrubiToLevel(string levelId)
    {
        // The field is overwritten with the new instance, so later position updates move the clone
        // rather than the prefab.
        Trubi = GameObject.Instantiate(Trubi, new Vector3(_polyBezier._waypoints[0].x, _polyBezier._waypoints[0].y), new Quaternion());
        Trubi.transform.SetParent(Path.transform, false);

        PutTrubiToLevel(levelId);
    }

    public void AddLevel(string levelId, int index)
    {
        // A level whose index has no path node is skipped and never enters the dictionary, so
        // later lookups of its id throw. Adding the same id twice throws from Dictionary.Add.
        if (_polyBezier.bezier.nodes.Length > index )
        {
            GameObject levelItem = GameObject.Instantiate(LevelItemPrefab, new Vector3(_polyBezier.bezier.nodes[index].x, _polyBezier.bezier.nodes[index].y, _polyBezier.bezier.nodes[index].z), new Quaternion());
            // The node is a position on the path, so it stays the stage's local position.
            levelItem.transform.SetParent(Path.transform, false);
            levelItem.GetComponentInChildren<Text>().text = (index + 1).ToString("d");
            levelItem.GetComponent<Button>().onClick.AddListener(() => TweenTrubiToLevel(levelId));
            _levelDictionary.Add(levelId,levelItem);
        }
        else
        {
            
        }
    }

    public void ScrollToLevel(string levelId)
    {
        GameObject levelItem = _levelDictionary[levelId];
        // The position is not clamped here; the holder's Update clamps it on the next frame.
        _scrollCotentHolderController.ScrollToLevelY(levelItem.transform.localPosition.y);
    }

    public void TweenToLevel(string levelId)
    {
        GameObject levelItem = _levelDictionary[levelId];
        _scrollCotentHolderController.TweenToLevelY(levelItem.transform.localPosition.y);
    }

    private void PutTrubiToLevel(string levelId)
    {
        GameObject levelItem = _levelDictionary[levelId];
        int nearestWaypoint = _polyBezier._getNearestWaypoint(levelItem.transform.localPosition);
        CurrentWayPoint = nearestWaypoint;
        UpdateTrubiPosition();
    }

    public void TweenTrubiToLevel(string levelId)
    {
        GameObject levelItem = _levelDictionary[levelId];
        int nearestWaypoint = _polyBezier._getNearestWaypoint(levelItem.transform.localPosition);

        // HOTween steps the integer from the current waypoint to the target over one second.
        // OnUpdate places the marker on each waypoint it passes, so the marker follows the curve
        // instead of cutting straight across.
        HOTween.To(this, 1.0f, new TweenParms().Prop("CurrentWayPoint", nearestWaypoint).OnUpdate(UpdateTrubiPosition).OnComplete(OnTrubiTweenComplete));
    }

    private void OnTrubiTweenComplete()
    {
        OnTrubiMoveFinished.Dispatch();
    }

    private void UpdateTrubiPosition()
    {
        Trubi.transform.localPosition = new Vector3(_polyBezier._waypoints[CurrentWayPoint].x, _polyBezier._waypoints[CurrentWayPoint].y, _polyBezier._waypoints[CurrentWayPoint].z);
    }
}
