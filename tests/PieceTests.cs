/*
 * Checks the track pieces of level 1: triggers that react to the car, timed life spans, moving and
 * rotating terrain, the car physics fix, spawners, the slamming object and the selection labels.
 * Pieces are found by object name. Destruction is checked through Unity's overloaded null
 * comparison, because the C# reference itself stays non-null after Destroy.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PieceTests
{
    static T Piece<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Compares the car body's gravity scale and angular drag, and the suspension angle and
    /// frequency of every wheel joint; 1, 0.05, 90 and 8 are the values with no CarFix in effect.
    /// </summary>
    static void Suspension(float gravity, float drag, float angle, float frequency)
    {
        var body = Car.GetComponent<Rigidbody2D>();
        Assert.Equal((gravity, drag), (body.gravityScale, body.angularDrag));
        Assert.All(Car.GetComponents<WheelJoint2D>(), j => Assert.Equal((angle, frequency), (j.suspension.angle, j.suspension.frequency)));
    }

    [Fact]
    public void TheCarEnteringActivatesSwitchesCollidersAndEndsLifeSpans()
    {
        ToRace(1, 1, 1);
        var bridge = Piece<ActiveObject>("ActiveObject").ActiveTarget;
        var ramp = Piece<ColliderActive>("ColliderActive").TargetObject.GetComponent<PolygonCollider2D>();
        var log = Piece<LifeSpan>("LifeSpan").Target;
        // A collider that is not the car is sent to each trigger; four seconds later nothing has
        // changed, which shows the pieces react only to the car.
        var stranger = new GameObject("Stone").AddComponent<BoxCollider2D>();
        foreach (var name in new[] { "ActiveObject", "ColliderActive", "LifeSpan" }) GameObject.Find(name).SendMessage("OnTriggerEnter2D", stranger);
        Lines("wait 4");
        Assert.False(bridge.activeSelf);
        Assert.False(ramp.enabled);
        Assert.True(log != null);

        Lines("enter ActiveObject", "enter ColliderActive");
        Assert.True(bridge.activeSelf);
        Assert.True(ramp.enabled);
        // ColliderActive and ColliderController each remove their own object once used.
        Assert.Null(GameObject.Find("ColliderActive"));
        Lines("enter ColliderController");
        Assert.False(ramp.enabled);
        Assert.Null(GameObject.Find("ColliderController"));
        // The log is still there 2.9 s after the car enters LifeSpan and is gone by 3.1 s.
        Lines("enter LifeSpan", "wait 2.9");
        Assert.True(log != null);
        Lines("wait 0.2");
        Assert.True(log == null);
    }

    [Fact]
    public void MovingAndRotatingTerrainReachTheirTargetThenEndTheirCarFix()
    {
        ToRace(1, 1, 1);
        // After 0.2 s the lift is still below y 5; by 0.5 s it sits at (50, 5), its second child
        // is off and the suspension is back to the defaults, so reaching the target also ends the
        // CarFix.
        Lines("enter CarFix", "enter MoveTerrain", "wait 0.2");
        Assert.True(GameObject.Find("Lift").transform.position.y < 5);
        Lines("wait 0.3");
        var lift = GameObject.Find("Lift").transform;
        Assert.Equal((50f, 5f), (lift.position.x, lift.position.y));
        Assert.False(lift.GetChild(1).gameObject.activeSelf);
        Suspension(1, 0.05f, 90, 8);

        Lines("enter RotateTerrain", "wait 1");
        var turntable = GameObject.Find("Turntable").transform;
        Assert.Equal(90, turntable.rotation.eulerAngles.z);
        Assert.False(turntable.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void CarFixGivesTheCarItsGravityDragAndSuspensionUntilItLeaves()
    {
        ToRace(1, 1, 1);
        Lines("enter CarFix");
        Suspension(3, 2, 0, 100);
        Lines("leave CarFix");
        Suspension(1, 0.05f, 90, 8);
    }

    [Fact]
    public void ObstaclesAndParticlesAppearWhereTheTriggerWasForTheirLifeSpan()
    {
        ToRace(1, 1, 1);
        Lines("enter ObstacleCreator");
        Assert.Null(GameObject.Find("ObstacleCreator"));
        // The rock spawns at the trigger's x of 70, the trigger removes itself, and the rock is
        // gone within 2.1 s.
        Assert.Equal(70, GameObject.Find("Rock(Clone)").transform.position.x);
        Lines("wait 2.1");
        Assert.Null(GameObject.Find("Rock(Clone)"));

        var wheel = new GameObject("Wheel") { tag = "Wheel" };
        // Only an object tagged Wheel fires the spawn; the dust lasts between 1.9 and 2.1 s.
        GameObject.Find("ParticleSpawn").SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = wheel });
        Assert.Null(GameObject.Find("ParticleSpawn"));
        Assert.Equal(80, GameObject.Find("Dust(Clone)").transform.position.x);
        Lines("wait 1.9");
        Assert.NotNull(GameObject.Find("Dust(Clone)"));
        Lines("wait 0.2");
        Assert.Null(GameObject.Find("Dust(Clone)"));
    }

    [Fact]
    public void ASlamingObjectGoesBackAndForthBetweenItsBounds()
    {
        ToRace(1, 1, 1);
        var slam = Piece<SlamingObject>("SlamingObject");
        // Over 100 frames the object may pass each bound by at most one Speed step, and its lowest
        // x comes before its highest, so it heads for MinX first.
        var xs = Enumerable.Range(0, 100).Select(_ => { Engine.Frame(); return slam.transform.position.x; }).ToList();
        Assert.InRange(xs.Min(), slam.MinX - slam.Speed, slam.MinX);
        Assert.InRange(xs.Max(), slam.MaxX, slam.MaxX + slam.Speed);
        Assert.True(xs.IndexOf(xs.Min()) < xs.IndexOf(xs.Max()));
    }

    [Fact]
    public void PlayerSelectionShowsTheChosenMapCarAndLevel()
    {
        ToRace(2, 5, 8);
        // The car label prints deltaY followed by the car number.
        Assert.Equal(new[] { "Map: 2", "deltaY: 5", "Level: 8" },
            new[] { "Map", "Car", "Level" }.Select(n => GameObject.Find(n).GetComponent<UnityEngine.UI.Text>().text));
    }
}
