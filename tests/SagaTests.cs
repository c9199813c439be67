/*
 * The tests open the "saga" map, whose PolyBezier turns its bezier nodes into evenly spaced
 * waypoints and a 300-point line, and check that ten level stages sit on the nodes, that the
 * marker Trubi rides the waypoints to a pressed level, and that the scroll content stays within
 * its bounds. Level finds a stage by name, Path finds the shown PolyBezier, and Y reads a world y
 * position. BezierComplex is also tested alone as a curve through every node.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SagaTests
{
    private static GameObject Level(int n) => Player.Shown().First(g => g.name == "Level" + n);
    private static PolyBezier Path => Scene.Find<PolyBezier>();
    private static float Y(Component c) => c.transform.position.y;

    [Fact]
    public void MapOpensWithTenLevelsOnThePathAndTheMarkerAtLevelOne()
    {
        Scene.Start("saga");
        Vector3[] nodes = Path.bezier.nodes;
        // Stages start scaled below half size and reach full size within a second.
        Assert.All(Enumerable.Range(1, 10), n => Assert.True(Level(n).transform.localScale.x < 0.5f));
        Scene.Run("wait 1");
        for (int n = 1; n <= 10; n++)
        {
            Assert.Equal(n.ToString(), Level(n).GetComponentInChildren<UnityEngine.UI.Text>().text);
            Assert.Equal(nodes[n - 1], Level(n).transform.localPosition);
            Assert.Equal(Vector3.one, Level(n).transform.localScale);
        }
        var line = Path.GetComponent<LineRenderer>();
        // The line is drawn with 300 points, and each node lies within 10 units of one of them.
        Assert.Equal(300, line.positionCount);
        var points = Enumerable.Range(0, 300).Select(line.GetPosition).ToList();
        Assert.All(nodes, node => Assert.True(points.Min(p => Vector3.Distance(p, node)) < 10));
        Assert.True(Vector3.Distance(nodes[0], Scene.Find<SagaScreenView>().Trubi.transform.localPosition) < 2);
        // Level 1 sits at y -810: the content would go to 810, but 2000 / 2 - 370 is its bound.
        Assert.Equal(630, Y(Scene.Find<ScrollCotentHolderController>()), 3);
    }

    [Fact]
    public void StagesAndMarkerAgreeWhenTheMapIsMovedAndScaled()
    {
        Engine.Reset();
        new GameObject("Main Camera").AddComponent<Camera>();
        // The map is moved and halved, so stage and marker are compared by local position and by
        // lossy scale.
        var map = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Saga/SagaScreen"));
        map.transform.position = new Vector3(40, 630);
        map.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Scene.Run("wait 1");
        Vector3[] nodes = Path.bezier.nodes;
        Button[] stages = map.GetComponentsInChildren<Button>();
        for (int n = 0; n < 10; n++) Assert.Equal(nodes[n], stages[n].transform.localPosition);
        Transform trubi = map.GetComponent<SagaScreenView>().Trubi.transform;
        Assert.True(Vector3.Distance(nodes[0], trubi.localPosition) < 2);
        Assert.True(Vector3.Distance(stages[0].transform.lossyScale, trubi.lossyScale) < 0.01f);
    }

    [Fact]
    public void APathOfFewWaypointsIsDrawnFromEndToEnd()
    {
        Engine.Reset();
        var go = new GameObject("Path");
        // The object stays inactive until the nodes are set, since components added to an inactive
        // object do not start up until it is activated.
        go.SetActive(false);
        var line = go.AddComponent<LineRenderer>();
        var path = go.AddComponent<PolyBezier>();
        path.bezier.nodes = new[] { new Vector3(0, 0), new Vector3(0, 50), new Vector3(0, 100) };
        go.SetActive(true);
        Engine.Frame(1f / 60f);
        // Three nodes 100 units apart give fewer than 300 waypoints, yet the 300-point line still
        // begins at the first waypoint and ends at the last.
        Assert.True(path._waypoints.Count < 300);
        Assert.Equal(path._waypoints[0], line.GetPosition(0));
        Assert.Equal(path._waypoints[path._waypoints.Count - 1], line.GetPosition(299));
    }

    [Fact]
    public void PressingALevelMovesTheMarkerAlongThePathInOneSecond()
    {
        Scene.Start("saga");
        Scene.Run("wait 1");
        var view = Scene.Find<SagaScreenView>();
        Transform trubi = view.Trubi.transform;
        int finished = 0;
        view.OnTrubiMoveFinished.AddListener(() => finished++);
        Player.Press("Level3");
        float maxX = float.MinValue;
        // Fifty-nine frames of 1/60 s fall just short of a second, so the move has not finished;
        // on each frame the marker sits exactly on a waypoint.
        for (int i = 0; i < 59; i++)
        {
            Engine.Frame(1f / 60f);
            Assert.Contains(trubi.localPosition, Path._waypoints);
            maxX = System.Math.Max(maxX, trubi.localPosition.x);
        }
        // Levels 1 and 3 both sit at x -150; the path between them goes round level 2 at x 150.
        Assert.True(maxX > 100);
        Assert.Equal(0, finished);
        // The next 0.02 s passes one second and fires OnTrubiMoveFinished with the marker at level
        // 3's node.
        Assert.Contains("OnTrubiMoveFinished", Scene.Run("wait 0.02"));
        Assert.True(Vector3.Distance(Path.bezier.nodes[2], trubi.localPosition) < 2);
    }

    [Fact]
    public void BezierComplexRunsThroughEveryNodeInOrder()
    {
        var nodes = new[] { new Vector3(0, 0), new Vector3(100, 50), new Vector3(-40, 120), new Vector3(30, 300) };
        var bezier = new BezierComplex { nodes = nodes };
        for (int i = 0; i < nodes.Length; i++)
            Assert.True(Vector3.Distance(nodes[i], bezier.GetPointAtTime(i / 3f)) < 0.01f);
        Assert.True(Vector3.Distance(nodes[3], bezier.GetPointAtTime(0.999999f)) < 0.01f);
    }

    [Fact]
    public void PolyBezierWaypointsAreEvenlySpacedAndLookedUpByPositionAndDistance()
    {
        Scene.Start("saga");
        var wp = Path._waypoints;
        Vector3[] nodes = Path.bezier.nodes;
        Assert.True(wp.Count > 1000);
        for (int i = 1; i < wp.Count; i++)
            Assert.InRange(Vector3.Distance(wp[i - 1], wp[i]), 2f, 2.01f);
        Assert.Equal(nodes[0], wp[0]);
        Assert.True(Vector3.Distance(nodes[9], wp[wp.Count - 1]) < 2);

        // A point half a unit off waypoint 700 maps back to index 700; a far point maps to the
        // last index.
        Assert.Equal(700, Path._getNearestWaypoint(wp[700] + new Vector3(0.5f, -0.5f)));
        Assert.Equal(wp.Count - 1, Path._getNearestWaypoint(new Vector3(400, 1200)));

        float length = Path._length();
        // _getPosition takes a distance along the path: half the length gives the middle waypoint,
        // and distances below 0 or beyond the length are clamped to the ends.
        Assert.Equal(wp[wp.Count / 2], Path._getPosition(length / 2));
        Assert.Equal(wp[0], Path._getPosition(-10));
        Assert.Equal(wp[wp.Count - 1], Path._getPosition(length * 2));
    }

    [Fact]
    public void ScrollContentIsKeptWithinItsBounds()
    {
        Scene.Start("saga");
        Scene.Run("wait 1");
        var content = Scene.Find<ScrollCotentHolderController>();
        // ScrollToLevelY moves the content at once to the negated level y, or to -630 when that
        // passes the bound.
        content.ScrollToLevelY(100);
        Scene.Run("wait 0.02");
        Assert.Equal(-100, Y(content), 3);
        content.ScrollToLevelY(2000);
        Scene.Run("wait 0.02");
        Assert.Equal(-630, Y(content), 3);

        // TweenToLevelY gets there over time and is clamped the same way.
        content.TweenToLevelY(-400);
        Scene.Run("wait 1");
        Assert.Equal(400, Y(content), 3);
        content.TweenToLevelY(5000);
        Scene.Run("wait 1");
        Assert.Equal(-630, Y(content), 3);
    }
}
