/*
 * Exercises stroke drawing in level 1 by dragging the pointer and reading the Line object and its
 * Rigidbody2D. Drags are in screen pixels. With the camera at the origin, ScreenToWorldPoint moves
 * them by half the 1280 by 720 screen, so a press at (300, 300) lands at (-340, -60).
 */
using UnityEngine;
using Xunit;

public class DrawingTests
{
    static UILine Line { get { return Game.Find<UILine>("Line"); } }

    /// <summary>A level opened with the pen saved as chosen, and a 200-unit stroke drawn in it.</summary>
    static Rigidbody2D Draw(int pen)
    {
        Game.OpenLevel(1, () => PlayerPrefs.SetInt("Pen", pen));
        Game.DrawLine();
        return Game.Find<Rigidbody2D>("Line");
    }

    [Fact]
    public void AFinishedStrokeBecomesADynamicBody()
    {
        Rigidbody2D body = Draw(0);
        // The end x of -140 is the pointer's 500 minus the half-width 640. A press alone already
        // gives two positions, as the single-point drag below shows, so one move makes three.
        Assert.Equal(3, Line.numPositions);
        Assert.Equal(new Vector2(-140, -60), Line.GetPosition(2));
        Assert.False(body.isKinematic);
        Assert.Equal(2, body.mass, 4);
        Assert.Equal(0.6f, body.drag);
        Assert.Equal("1", Game.Text("LineCount"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.Find("MissionFrame"));
        Assert.Equal("pen0", Game.Find<UISprite>("Pen").spriteName);
    }

    [Fact]
    public void EachPenBuildsItsOwnBody()
    {
        Rigidbody2D body = Draw(1);
        LineRenderer rendered = body.GetComponent<LineRenderer>();
        Assert.Equal(3, rendered.positionCount);
        Assert.Equal(0.24f, body.mass, 4);
        Assert.Equal(0.4f, body.drag);

        body = Draw(2);
        Assert.Equal(4, body.mass, 4);
        Assert.Equal(1, body.drag);
        Assert.Equal(new Vector2(20, 20), (Vector2)Game.Find("PenCap").transform.localScale);

        body = Draw(3);
        Assert.Equal(5, body.mass, 4);
        Assert.Equal(new Vector2(12.5f, 12.5f), (Vector2)Game.Find("PenTip").transform.localScale);
        Assert.Equal(new Color(209 / 255f, 202 / 255f, 49 / 255f, 1), Line.color);
    }

    [Fact]
    public void AStrokeWithoutLengthGetsTheFixedMass()
    {
        Game.OpenLevel(1);
        Game.Do("drag 300 300");
        Assert.Equal(2, Line.numPositions);
        Assert.Equal(0.5f, Game.Find<Rigidbody2D>("Line").mass, 4);
    }

    [Fact]
    public void NoStrokeStartsInsideANoDrawZone()
    {
        Game.OpenLevel(1);
        // The press lands at world (-200, 200), inside the zone, so the whole drag is refused and
        // the check flag stays off.
        Game.Do("drag 440 560 640 560 640 460");
        Assert.Null(Game.Find("Line"));
        Assert.Equal("0", Game.Text("LineCount"));
        Assert.False(Func._instance.IsCheck);
    }

    [Fact]
    public void PointsUnderFiveUnitsApartAreNotAdded()
    {
        Game.OpenLevel(1);
        // The move to 303 is only 3 units from the last point and is dropped. The move to 310 is
        // 10 units away and becomes the end point: 310 - 640 = -330.
        Game.Do("drag 300 300 303 300 310 300");
        Assert.Equal(3, Line.numPositions);
        Assert.Equal(new Vector2(-330, -60), Line.GetPosition(2));
    }

    [Fact]
    public void AStrokeIsCheckedAndReleasedWhereTheDrawingObjectStands()
    {
        foreach (int pen in new[] { 0, 1 })
        {
            Game.OpenLevel(1, () => PlayerPrefs.SetInt("Pen", pen));
            // For both pens the Lines object is moved up by 100. The drag from the zone is still
            // refused, and a later accepted stroke's Line still has a local position of zero.
            Game.Do("move Lines 0 100", "drag 440 560 640 560 640 460");
            Assert.Null(Game.Find("Line"));
            Game.DrawLine();
            Assert.Equal(Vector3.zero, Game.Find("Line").transform.localPosition);
        }
    }

    [Fact]
    public void AStrokeStartedAgainstAnObstacleEndsAtThePointer()
    {
        Game.OpenLevel(1);
        // In world units this drag runs from (200, 150) to (300, 150), so the expected end point
        // equals the pointer's last position.
        Game.Do("drag 840 510 940 510");
        Assert.Equal(3, Line.numPositions);
        Assert.Equal(new Vector2(300, 150), Line.GetPosition(2));
        Assert.Equal(0.472f, Game.Find<Rigidbody2D>("Line").mass, 3);
    }

    [Fact]
    public void TheEndStopsShortOfAnObstacle()
    {
        Game.OpenLevel(1);
        // The drag heads from world (0, 150) toward (200, 150), but the end is expected at x
        // 144.8, short of where the pointer stops.
        Game.Do("drag 640 510 840 510");
        Vector2 end = Line.GetPosition(Line.numPositions - 1);
        Assert.Equal(144.8f, end.x, 2);
        Assert.Equal(150, end.y, 2);
    }
}
