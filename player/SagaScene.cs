// The saga scene: the level map and a camera. Each level button is named after its label
// ("press Level5"), and the renderer gives positions, so a person can read where things are.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Saga()
    {
        var map = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Saga/SagaScreen"));
        new GameObject("Main Camera").AddComponent<Camera>();
        map.GetComponent<SagaScreenView>().OnTrubiMoveFinished.AddListener(() => System.Console.WriteLine("OnTrubiMoveFinished"));
        Engine.ShowPositions = true;
        Engine.Frame(1f / 60f); // the view's Start adds the level buttons
        foreach (Button b in map.GetComponentsInChildren<Button>()) b.name = "Level" + b.GetComponentInChildren<Text>().text;
    }
}
