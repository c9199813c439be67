/*
 * Drives the bumper scene with text commands given to Scene.Run (down, move, up and wait with
 * coordinates or seconds), then checks the printed text and the ball's transform and Rigidbody2D.
 * Each test calls Scene.Start first, and Ball and Body look the bumper up again at each use.
 */
using UnityEngine;
using Xunit;

public class BumperTests
{
    private static Bumper Ball => Scene.Find<Bumper>();
    private static Rigidbody2D Body => Ball.GetComponent<Rigidbody2D>();
    /// <summary>The screen printed after the last command.</summary>
    private static string Last(string output) => output.Substring(output.LastIndexOf("> "));

    [Fact]
    public void PullShowsPointerAndReleaseShootsTheOtherWay()
    {
        Scene.Start("bumper");
        Assert.Contains("PointerLine @(-18,24) turned 217 scaled 6.7", Last(Scene.Run("down 10 10", "move -30 40")));
        Assert.DoesNotContain("LoaderSprite", Scene.Run("up -30 40"));
        Vector3 p = Ball.transform.position;
        // The ball sits at the origin, so a release at (-30,40) sends it toward (30,-40), a
        // multiple of (3,-4), which keeps 4x + 3y at 0 along the shot.
        Assert.True(p.x > 50 && System.Math.Abs(p.x * 4 + p.y * 3) < 1, "shot along (3, -4): " + p);
        Assert.Contains("LoaderSprite", Scene.Run("wait 2"));
    }

    [Fact]
    public void HitLineIsRemovedAndLogged()
    {
        Scene.Start("bumper");
        string output = Scene.Run("down 0 0", "move 0 -100", "up 0 -100");
        Assert.Contains("log: Detected collision between TopLine and Bumper", output);
        Assert.DoesNotContain("TopLine @", Last(output));
        Assert.True(Body.velocity.y < 0, "bounced back");
    }

    [Fact]
    public void HoleTakesBallAndPutsItBack()
    {
        Scene.Start("bumper");
        string caught = Last(Scene.Run("down 0 0", "move 0 100", "up 0 100"));
        Assert.Contains("Borders", caught);
        string back = Scene.Run("wait 2");
        Assert.DoesNotContain("Borders", back);
        Assert.Contains("Bumper @(0,0)\n  LoaderSprite", back);
        Assert.Equal(0.9f, Ball.transform.localScale.x, 3);
        Scene.Run("down 0 0", "move 0 -100", "up 0 -100");
        Assert.True(Ball.transform.position.y > 40, "shot again");
    }

    [Fact]
    public void PullIsCappedAt150()
    {
        Scene.Start("bumper");
        // Pulls of 300 and of 150 must leave the ball at the same height, so any length past 150
        // counts as 150.
        Assert.Contains("scaled 40.0", Last(Scene.Run("down 0 0", "move 0 300")));
        Scene.Run("up 0 300");
        float capped = Ball.transform.position.y;
        Scene.Start("bumper");
        Scene.Run("down 0 0", "move 0 150", "up 0 150");
        Assert.Equal(Ball.transform.position.y, capped, 0);
    }

    [Fact]
    public void PressWithin45AndReleaseOffTheBall()
    {
        Scene.Start("bumper");
        // A press 46 away from the ball shows no pointer, while a press 44 away does.
        Assert.DoesNotContain("PointerSprite", Last(Scene.Run("down 46 0", "move 0 100", "up 0 100")));
        Assert.Contains("PointerSprite", Last(Scene.Run("down 0 0", "move 35 0")));
        Scene.Run("up 35 0");
        // The cast to Vector2 drops z, so only x and y are compared with zero.
        Assert.Equal(Vector3.zero, (Vector3)(Vector2)Ball.transform.position);
        Assert.Contains("PointerSprite", Last(Scene.Run("down 44 0", "move 0 100")));
    }

    [Fact]
    public void LoaderShowsAtOrBelow20PerAxis()
    {
        Scene.Start("bumper");
        // A speed of 20 on an axis shows the loader and 21 hides it; after a further second the
        // body has come to rest.
        Body.velocity = new Vector2(20, 0);
        Assert.Contains("LoaderSprite", Scene.Run("wait 0.02"));
        Body.velocity = new Vector2(0, -21);
        Assert.DoesNotContain("LoaderSprite", Scene.Run("wait 0.02"));
        Assert.Contains("LoaderSprite", Scene.Run("wait 1"));
        Assert.Equal(0, Body.velocity.magnitude);
    }

    [Fact]
    public void HoleDrawsBallInAtOrBelow40PerAxis()
    {
        Scene.Start("bumper");
        // With no drag the set speed holds, so 41 keeps the scale at 1, and 40 starts shrinking
        // the ball.
        Body.drag = 0;
        Ball.transform.position = new Vector3(0, -250, -1);
        Body.velocity = new Vector2(0, 41);
        Assert.Contains("Borders", Scene.Run("wait 0.5"));
        Assert.Equal(1, Ball.transform.localScale.x);
        Body.velocity = new Vector2(0, 40);
        Scene.Run("wait 0.02");
        Assert.True(Ball.transform.localScale.x < 1, "drawn in");
        Body.velocity = Vector2.zero;
        Assert.DoesNotContain("LoaderSprite", Scene.Run("wait 0.2"));
    }
}
