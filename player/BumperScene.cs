// The drag-and-shoot ball: the ball named "Bumper" resting at its start, three lines around it and
// a hole below it, in world units (a screen point is the world point).
using UnityEngine;

public static partial class Scenes
{
    public static void Bumper()
    {
        Line("TopLine", new Vector3(0, 250), new Vector2(400, 20));
        Line("LeftLine", new Vector3(-250, 0), new Vector2(20, 400));
        Line("RightLine", new Vector3(250, 0), new Vector2(20, 400));

        var hole = new GameObject("Hole");
        hole.transform.position = new Vector3(0, -250);
        hole.AddComponent<CircleCollider2D>().radius = 50;
        hole.GetComponent<CircleCollider2D>().isTrigger = true;
        hole.AddComponent<Hole>().Borders = Child(hole, "Borders");

        var ball = new GameObject("Bumper");
        ball.transform.position = new Vector3(0, 0, -1);
        ball.AddComponent<Rigidbody2D>().drag = 2;
        ball.AddComponent<CircleCollider2D>().radius = 40;
        var pointer = Child(ball, "PointerSprite").AddComponent<Pointer>();
        pointer.PointerLine = Child(pointer.gameObject, "PointerLine", true);
        pointer.PointerArrow = Child(pointer.gameObject, "PointerArrow", true);
        var bumper = ball.AddComponent<Bumper>();
        bumper.LoaderSprite = Child(ball, "LoaderSprite");
        bumper.PointerSprite = pointer.gameObject;

        new GameObject("Main Camera").AddComponent<Camera>();

        Engine.ShowPositions = true;
        // The loader turns and the pointer's line is turned and stretched: the screen tells by how much.
        Engine.Collapse = go => go.name == "LoaderSprite" || go.name == "PointerLine"
            ? $"{go.name} @({go.transform.position.x:0},{go.transform.position.y:0}) turned {go.transform.rotation.zAngle:0} scaled {go.transform.localScale.y:0.0}"
            : null;
    }

    private static void Line(string name, Vector3 position, Vector2 size)
    {
        var line = new GameObject(name);
        line.transform.position = position;
        line.AddComponent<BoxCollider2D>().size = size;
        line.AddComponent<BumperLine>();
    }

    private static GameObject Child(GameObject parent, string name, bool active = false)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.SetActive(active);
        return child;
    }
}
