using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity editor's part: builds in code what the game's scene and prefabs hold, on a fresh
/// scene of the stand-in. Art is blank: a sprite is only a name.
/// </summary>
public static class GameScene
{
    // The sprites that a team A house shows; the "bouncylegs2" sheet holds each with "2" added.
    static readonly string[] houseSprites = { "leg", "body", "window", "windowBright", "star", "cannon" };

    public static void Build()
    {
        Engine.NewScene();

        var present = New("Present_roman");
        present.AddComponent<SpriteRenderer>();
        present.AddComponent<Rigidbody2D>();
        present.AddComponent<CircleCollider2D>();
        present.AddComponent<Present>();
        // Added only once all its components are on, so every Instantiate copy of
        // "Prefab/Present_roman" carries them; PresentDropper loads this path in Awake.
        Resources.Add("Prefab/Present_roman", present);

        var aura = New("GodPresentAura");
        aura.AddComponent<SpriteRenderer>().sprite = Art("aura");
        aura.AddComponent<AuraEffect>();
        aura.transform.localScale = new Vector3(.3f, .3f, .3f);
        Resources.Add("Prefab/GodPresentAura", aura);

        var godModeText = New("GodModeText");
        godModeText.AddComponent<Text>();
        godModeText.AddComponent<AnnouncerText>();
        Resources.Add("Prefab/GodModeText", godModeText);

        // The sheet is an array of sprites in houseSprites order, "leg2", "body2" and so on;
        // sprites are not GameObjects, so Add stores them without touching the scene.
        Resources.Add("bouncylegs2", houseSprites.Select(s => Art(s + "2")).ToArray());

        var music = New("Music").AddComponent<AudioSource>();
        // Music plays from the start; the frenzy test expects it to stop during a frenzy while the
        // spawner's own AudioSource plays, and to resume afterwards.
        music.Play();
        var spawnerObject = New("PresentSpawner");
        spawnerObject.AddComponent<AudioSource>();
        var spawner = spawnerObject.AddComponent<PresentSpawner>();
        spawner.MainAudio = music;
        // CrazyCamera is a plain object in the scene; the host and the tests count the frenzy as
        // on whenever GameObject.Find, which skips inactive objects, finds it.
        spawner.CrazyCameraObject = New("CrazyCamera");
        spawner.CrazyModeText = godModeText;
        // The god present sprite comes first; the tests expect ordinary falling presents never to
        // show "godPresent".
        spawner.PresentSprites = new List<Sprite> { Art("godPresent"), Art("presentRed"), Art("presentGreen"), Art("presentBlue") };

        // The edges carry no components, only positions: x from -40 to 40 and y from -20 to 25.
        // The tests expect new falling presents within x -40 to 40 and y 25 to 35.
        New("leftEdge", null, -40, 0);
        New("rightEdge", null, 40, 0);
        New("bottomEdge", null, 0, -20);
        New("topEdge", null, 0, 25);

        var godMode = New("GodMode");
        godMode.AddComponent<GodMode>();
        godMode.AddComponent<AudioSource>();

        // Santa1 reads the keyboard, and Santa2 a controller whose axis and button names end in
        // "_2", as the host's script uses.
        Santa("Santa1", InputType.Keyboard, 1, -20);
        Santa("Santa2", InputType.XboxController, 2, 20);

        // House returns the house transform, which Shield passes to FollowHouse; team A is red at
        // x -30, team B blue at x 30.
        Shield("A", House("HouseA", "A", -30), new Color(1, 0, 0));
        Shield("B", House("HouseB", "B", 30), new Color(0, 0, 1));

        var score = New("ScoreManager").AddComponent<ScoreManager>();
        score.TeamAScoreText = New("TeamAScoreText").AddComponent<Text>();
        score.TeamBScoreText = New("TeamBScoreText").AddComponent<Text>();
        score.TeamASpawnPoint = New("TeamASpawnPoint", null, -30, 0).transform;
        score.TeamBSpawnPoint = New("TeamBSpawnPoint", null, 30, 0).transform;

        var snow = New("Snow");
        snow.AddComponent<ParticleSystem>();
        snow.AddComponent<Snowing>();
        var stomp = New("Stomp");
        var stompParticles = stomp.AddComponent<ParticleSystem>();
        // A duration of 1 second; the stomp test expects the Stomp object to be gone between 1.1
        // and 1.14 seconds.
        stompParticles.duration = 1;
        stomp.AddComponent<StompParticles>().Particles = stompParticles;
    }

    /// <summary>
    /// The parent is set before the position because the parent setter keeps the world position.
    /// Setting localPosition afterwards makes x and y relative to the parent, e.g. a Trail at -1
    /// under Santa1 at -20 sits at world -21.
    /// </summary>
    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Each call makes a new Sprite, so two calls with one name give two distinct objects that only
    /// share the name.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static GameObject SpriteObject(string name, string sprite, Transform parent)
    {
        var go = New(name, parent);
        go.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        return go;
    }

    static void Santa(string name, InputType input, int id, float x)
    {
        var santa = New(name, null, x, 0);
        santa.AddComponent<Rigidbody2D>().gravityScale = 0;
        var player = santa.AddComponent<Player>();
        player.InputMethod = input;
        player.PlayerID = id;
        santa.AddComponent<SantaMovement>();
        santa.AddComponent<SantaBehaviour>();
        SpriteObject("Sleigh", "sleigh", santa.transform).AddComponent<SpriteFlipper>();
        var trail = New("Trail", santa.transform, -1, 0);
        trail.AddComponent<TrailRenderer>();
        trail.AddComponent<SledgeTrail>();
        trail.AddComponent<TrailFlipper>();
        New("Dropper", santa.transform, 0, -1).AddComponent<PresentDropper>();
        var catcher = New("Catcher", santa.transform);
        catcher.AddComponent<CircleCollider2D>();
        catcher.AddComponent<PresentCatcher>();
    }

    /// <summary>Children in the order that SetTeamSpritesHouse reads them.</summary>
    static Transform House(string name, string letter, float x)
    {
        var house = New(name, null, x, -15);
        house.AddComponent<SetTeamSpritesHouse>().TeamLetter = letter;
        SpriteObject("LeftLeg", "leg", house.transform);
        SpriteObject("RightLeg", "leg", house.transform);
        // Body is child 2 of the house, which the host prints; Door, Windows, Chimney and Cannons
        // sit under it in that order.
        var body = SpriteObject("Body", "body", house.transform).transform;
        New("Door", body);
        var windows = New("Windows", body).transform;
        New("Chimney", body);
        var cannons = New("Cannons", body).transform;
        // All four windows are made before the Star, so the Star is child 4 of Windows, which the
        // sheet test reads. Only Window0 gets a HouseWindow.
        for (int i = 0; i < 4; i++) SpriteObject("Window" + i, "window", windows);
        var window = windows.GetChild(0).gameObject.AddComponent<HouseWindow>();
        window.Dark = Art("window");
        window.Bright = Art("windowBright");
        SpriteObject("Star", "star", windows);
        foreach (var side in new[] { "LeftCannon", "RightCannon" })
        {
            var cannon = SpriteObject(side, "cannon", cannons);
            cannon.AddComponent<ParticleSystem>();
            cannon.AddComponent<ShotParticle>();
        }
        return house.transform;
    }

    /// <summary>
    /// The shield starts with its renderer and collider off. It is a top-level object, not a child
    /// of its house, so it keeps up with the house only through FollowHouse.
    /// </summary>
    static void Shield(string letter, Transform house, Color teamColor)
    {
        var shield = New("Shield" + letter);
        shield.AddComponent<SpriteRenderer>().enabled = false;
        shield.AddComponent<CircleCollider2D>().enabled = false;
        shield.AddComponent<GodModeShield>().TeamColor = teamColor;
        shield.AddComponent<FollowHouse>().House = house;
    }
}
