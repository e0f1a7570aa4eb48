using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's scene is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the example's scene, acts as the host would and runs the loop.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a rebuilt scene with the
    /// clock at 0.
    /// </summary>
    public GameTests() => GameScene.Build();

    /// <summary>
    /// Find sees only active objects, so a missing or inactive name ends in a
    /// NullReferenceException here.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Present[] Presents(string tag) => Object.FindObjectsOfType<Present>().Where(p => p.tag == tag).ToArray();
    static float Speed(string santa) => Get<Rigidbody2D>(santa).velocity.magnitude;
    static void Near(Vector2 expected, Vector2 actual) => Assert.True((actual - expected).magnitude < 1e-4, $"{actual.x}, {actual.y}");

    [Fact]
    public void KeyboardFlight()
    {
        var movement = Get<SantaMovement>("Santa1");
        // Each key is held for two frames and should then give a thrust of 2 along its direction.
        // Releasing it and running one more frame clears the hold before the next key.
        foreach (var (key, x, y) in new[] { (KeyCode.D, 1, 0), (KeyCode.A, -1, 0), (KeyCode.W, 0, 1), (KeyCode.S, 0, -1) })
        {
            Input.Hold(key, true);
            Engine.Run(.04f);
            Near(new Vector2(x * 2, y * 2), movement.Thrust);
            Input.Hold(key, false);
            Engine.Frame();
        }
        Input.Hold(KeyCode.D, true);
        Engine.Run(4);
        Assert.Equal(new Vector2(100, 0), movement.Thrust);
        // FixedUpdate caps the speed at 60, then the physics step adds one frame of thrust.
        Assert.InRange(Speed("Santa1"), 59.9f, 62.01f);
        Assert.True(GameObject.Find("Santa1").transform.position.x > 0);
    }

    [Fact]
    public void ControllerFlight()
    {
        var movement = Get<SantaMovement>("Santa2");
        // The Y axis comes out inverted: axes (1, 0.5) should give thrust (1, -0.5). The A_2 press
        // drops one present in the same frame, and a B_2 press leaves boost off.
        Input.SetAxis("L_XAxis_2", 1);
        Input.SetAxis("L_YAxis_2", .5f);
        Input.Press("A_2");
        Engine.Frame();
        Near(new Vector2(1, -.5f), movement.Thrust);
        Assert.Single(Presents("FiredPresent"));
        Input.Press("B_2");
        Engine.Frame();
        Assert.False(movement.boostEnabled);
    }

    [Fact]
    public void BoostLiftsTheCapForTwoSeconds()
    {
        // Two seconds of D reach the cap. Two frames after Q the speed should be 150 to 156, and a
        // second Q during the boost should add under 5. About 1.98 seconds after the first Q the
        // speed should still exceed 60, and by about 2.08 seconds it should be back at the cap.
        Input.Hold(KeyCode.D, true);
        Engine.Run(2);
        Input.Press(KeyCode.Q);
        Engine.Run(.04f);
        var boosted = Speed("Santa1");
        Assert.InRange(boosted, 150f, 156f);
        Input.Press(KeyCode.Q);
        Engine.Run(.04f);
        Assert.InRange(Speed("Santa1") - boosted, 0f, 5f);
        Engine.Run(1.9f);
        Assert.True(Speed("Santa1") > 60);
        Engine.Run(.1f);
        Assert.InRange(Speed("Santa1"), 59.9f, 62.01f);
    }

    [Fact]
    public void DroppingAtTheDropper()
    {
        // One frame runs first so that every behaviour has had Awake and Start before the press.
        Engine.Frame();
        Input.Press(KeyCode.E);
        Engine.Frame();
        var dropped = Assert.Single(Presents("FiredPresent"));
        // Child 2 of a Santa is its Dropper; the fired present should appear exactly at its world
        // position.
        Assert.Equal(GameObject.Find("Santa1").transform.GetChild(2).position, dropped.transform.position);
    }

    [Fact]
    public void FacingFlipsSleighAndTrail()
    {
        var santa = GameObject.Find("Santa1").transform;
        // Holding A for one frame should flip the sleigh sprite and move the trail from x -1 to 1;
        // holding D turns both back.
        Input.Hold(KeyCode.A, true);
        Engine.Frame();
        Assert.True(santa.GetChild(0).GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1, santa.GetChild(1).localPosition.x);
        Input.Hold(KeyCode.A, false);
        Input.Hold(KeyCode.D, true);
        Engine.Frame();
        Assert.False(santa.GetChild(0).GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-1, santa.GetChild(1).localPosition.x);
    }

    [Fact]
    public void TrailThinsDuringBoost()
    {
        var trail = GameObject.Find("Santa1").GetComponentInChildren<TrailRenderer>();
        Engine.Frame();
        // The widths are read after one frame; a boost should halve both.
        Assert.Equal(("Santa", .4f, .2f), (trail.sortingLayerName, trail.startWidth, trail.endWidth));
        Input.Press(KeyCode.Q);
        Engine.Frame();
        Assert.Equal((.2f, .1f), (trail.startWidth, trail.endWidth));
    }

    [Fact]
    public void PresentsRainBetweenTheEdges()
    {
        var seen = new HashSet<Present>();
        // 250 frames make 5 seconds. Where(seen.Add) passes a present only the first time it is
        // seen, so each present is checked in the frame it appears.
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            foreach (var p in Presents("FallingPresent").Where(seen.Add))
            {
                Assert.Equal("present", p.name);
                Assert.InRange(p.transform.position.x, -40, 40);
                Assert.InRange(p.transform.position.y, 25, 35);
                Assert.Equal((.25f, .5f), (p.GetComponent<Rigidbody2D>().gravityScale, p.GetComponent<Rigidbody2D>().mass));
                Assert.NotEqual("godPresent", p.GetComponent<SpriteRenderer>().sprite.name);
            }
        }
        Assert.True(seen.Count >= 4);

        // A fresh scene whose top edge is destroyed before the first frame, so the spawner starts
        // without it and should then use a y range of 58 to 60.
        GameScene.Build();
        Object.Destroy(GameObject.Find("topEdge"));
        Engine.Frame();
        Assert.Equal((58f, 60f), (Get<PresentSpawner>("PresentSpawner").MinY, Get<PresentSpawner>("PresentSpawner").MaxY));
    }

    [Fact]
    public void FrenzyForTenSeconds()
    {
        var music = Get<AudioSource>("Music");
        var frenzyMusic = Get<AudioSource>("PresentSpawner");
        // The first frame after M should show one announcer text and swap Music for the spawner's
        // own source.
        Input.Press(KeyCode.M);
        Engine.Frame();
        var text = Object.FindObjectsOfType<AnnouncerText>().Single().GetComponent<Text>();
        Assert.Equal(("It's raining Christmas!", Color.green), (text.text, text.color));
        Assert.NotNull(GameObject.Find("CrazyCamera"));
        Assert.False(music.isPlaying);
        Assert.True(frenzyMusic.isPlaying);
        Engine.Run(1);
        // A second M press one second in should not add a text; the first text lasts 3 seconds, so
        // only one should exist at 2 seconds.
        Input.Press(KeyCode.M);
        Engine.Run(1);
        Assert.Single(Object.FindObjectsOfType<AnnouncerText>());
        var before = Presents("FallingPresent").Length;
        Engine.Run(1);
        Assert.InRange(Presents("FallingPresent").Length - before, 14, 21);
        // The clock reads 9.92 seconds here and 10.02 after the next 5 frames, so the frenzy
        // should end in between.
        Engine.Run(6.9f);
        Assert.NotNull(GameObject.Find("CrazyCamera"));
        Engine.Run(.1f);
        Assert.Null(GameObject.Find("CrazyCamera"));
        Assert.True(music.isPlaying);
        Assert.False(frenzyMusic.isPlaying);
    }

    [Fact]
    public void GodPresentAnnouncedWithinThirtySeconds()
    {
        Present god = null;
        // Runs frames until a present named "GodPresent" appears or the clock passes 30.1 seconds;
        // it should not appear before 20 seconds.
        while (god == null && Engine.time < 30.1f)
        {
            Engine.Frame();
            god = Object.FindObjectsOfType<Present>().FirstOrDefault(p => p.name == "GodPresent");
        }
        Assert.InRange(Engine.time, 20, 30.1f);
        var text = GameObject.Find("GodMode").GetComponentInChildren<Text>();
        Assert.Equal(("Super Shield Present!", new Color(230f / 255, 38f / 255, 134f / 255)), (text.text, text.color));
        Assert.True(Get<AudioSource>("GodMode").isPlaying);
        Assert.Equal("godPresent", god.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(god.GetComponentInChildren<AuraEffect>());
        Assert.InRange(god.transform.position.x, -30, 30);
    }

    [Fact]
    public void AuraPulses()
    {
        Engine.Frame();
        // SpawnGodPresent is called directly after one frame instead of waiting up to 30 seconds.
        Get<PresentSpawner>("PresentSpawner").SpawnGodPresent();
        var aura = Object.FindObjectsOfType<AuraEffect>().Single().transform;
        var sizes = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            sizes.Add(aura.localScale.magnitude);
        }
        // The ratios of successive scale magnitudes should each be 0.95 or 1.05, so the aura grows
        // or shrinks by 5 percent every frame.
        var ratios = sizes.Zip(sizes.Skip(1), (a, b) => b / a).ToList();
        Assert.All(ratios, r => Assert.True(System.Math.Abs(r - .95f) < 1e-4 || System.Math.Abs(r - 1.05f) < 1e-4));
        Assert.InRange(sizes.Min(), .28f, .3f);
        Assert.InRange(sizes.Max(), .7f, .74f);
        // a < 1 != b < 1 is true where a shrink meets a grow; needing two such turns in 60 frames
        // means the pulse reverses both ways.
        Assert.True(ratios.Zip(ratios.Skip(1), (a, b) => a < 1 != b < 1).Count(turned => turned) >= 2);
    }

    [Fact]
    public void ShieldFadesAndTurnsOff()
    {
        var shield = Get<GodModeShield>("ShieldA");
        var renderer = Get<SpriteRenderer>("ShieldA");
        Engine.Frame();
        // The shield is activated at 0.02 seconds. At 5.02 its alpha should be mid-fade and at
        // 10.22 it should still be on. By 10.32 the renderer and collider should be off, with the
        // colour back to white.
        shield.Activate();
        Assert.True(renderer.enabled && Get<CircleCollider2D>("ShieldA").enabled);
        Assert.Equal(new Color(1, 0, 0), renderer.color);
        Engine.Run(5);
        Assert.InRange(renderer.color.a, .3f, .7f);
        Engine.Run(5.2f);
        Assert.True(renderer.enabled);
        Engine.Run(.1f);
        Assert.False(renderer.enabled || Get<CircleCollider2D>("ShieldA").enabled);
        Assert.Equal(Color.white, renderer.color);
    }

    [Fact]
    public void ShieldStopsOnlyFiredPresents()
    {
        // 1.1 seconds ensures that at least one falling present exists for the [0] index; E then
        // fires one from Santa1.
        Engine.Run(1.1f);
        Input.Press(KeyCode.E);
        Engine.Frame();
        Get<GodModeShield>("ShieldA").Activate();
        var falling = Presents("FallingPresent")[0];
        foreach (var present in new[] { Presents("FiredPresent")[0], falling })
        {
            GameObject.Find("ShieldA").SendMessage("OnTriggerEnter2D", present.GetComponent<Collider2D>());
        }
        Assert.Empty(Presents("FiredPresent"));
        Assert.Contains(falling, Presents("FallingPresent"));
    }

    [Fact]
    public void CatcherCatchesPresentsNotGodPresents()
    {
        Engine.Run(1.1f);
        Get<PresentSpawner>("PresentSpawner").SpawnGodPresent();
        var catcher = GameObject.Find("Santa1").transform.GetChild(3).gameObject;
        foreach (var present in Presents("FallingPresent"))
        {
            catcher.SendMessage("OnTriggerEnter2D", present.GetComponent<Collider2D>());
        }
        // Every ordinary falling present should be caught, leaving only the god present.
        Assert.Equal("GodPresent", Assert.Single(Presents("FallingPresent")).name);
    }

    [Fact]
    public void ScoresShown()
    {
        var score = Get<ScoreManager>("ScoreManager");
        score.TeamAScore = 3;
        score.TeamBScore = 12;
        Engine.Frame();
        Assert.Equal(("3", "12"), (score.TeamAScoreText.text, score.TeamBScoreText.text));
    }

    [Fact]
    public void TeamBHouseTakesTheSecondSheet()
    {
        Engine.Frame();
        var a = GameObject.Find("HouseA").GetComponentsInChildren<SpriteRenderer>();
        var b = GameObject.Find("HouseB").GetComponentsInChildren<SpriteRenderer>();
        Assert.All(a, r => Assert.DoesNotContain("2", r.sprite.name));
        // GetComponentsInChildren walks the tree depth first in child order, so the two houses'
        // renderers pair up one to one and each B sprite is the A name plus "2".
        Assert.Equal(a.Select(r => r.sprite.name + "2"), b.Select(r => r.sprite.name));
        var window = GameObject.Find("HouseB").GetComponentInChildren<HouseWindow>();
        Assert.Equal(("window2", "windowBright2"), (window.Dark.name, window.Bright.name));
        // Child 4 of Windows is the Star; both it and the window with the HouseWindow should be
        // scaled to 0.9.
        var star = window.transform.parent.GetChild(4);
        Assert.All(new[] { window.transform, star }, t => Assert.Equal(new Vector3(.9f, .9f, .9f), t.localScale));
        Assert.Equal("window", GameObject.Find("HouseA").GetComponentInChildren<HouseWindow>().Dark.name);
    }

    [Fact]
    public void ShieldFollowsHouse()
    {
        var house = GameObject.Find("HouseA").transform;
        house.position = new Vector3(5, 6);
        house.localEulerAngles = new Vector3(0, 0, 30);
        Engine.Frame();
        var shield = GameObject.Find("ShieldA").transform;
        // The shield should sit at the house position plus (1, 1, 1) and copy the house's angles.
        Assert.Equal((new Vector3(6, 7, 1), house.localEulerAngles), (shield.position, shield.localEulerAngles));
    }

    [Fact]
    public void ShotEffectPlays()
    {
        var cannon = GameObject.Find("HouseA").GetComponentInChildren<ShotParticle>();
        Engine.Frame();
        cannon.PlayShotEffect();
        Assert.True(cannon.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void SnowRateChangesOften()
    {
        // The emission module writes through to its system, so this one copy can set and read the
        // rate later.
        var emission = Get<ParticleSystem>("Snow").emission;
        Engine.Run(10.1f);
        Assert.InRange(emission.rate.constant, 500, 1999);
        emission.rate = new ParticleSystem.MinMaxCurve(0);
        // After the rate is zeroed, 10 more seconds should bring it back into 500 to 1999.
        Engine.Run(10);
        Assert.InRange(emission.rate.constant, 500, 1999);
    }

    [Fact]
    public void StompGoesAfterItsDuration()
    {
        // Stomp should still exist at 1.1 seconds and be gone by 1.14.
        Engine.Run(1.1f);
        Assert.NotNull(GameObject.Find("Stomp"));
        Engine.Run(.04f);
        Assert.Null(GameObject.Find("Stomp"));
    }
}
