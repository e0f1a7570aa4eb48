/*
 * Runs the game headless: builds the scene, plays a per-second input script for the given number
 * of seconds (70 by default), runs 50 frames a second and prints one status line after each
 * second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays Unity's part: builds the scene, runs its frames with a scripted player, and prints a line a second.
GameScene.Build();
var seconds = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 70;
var santa = GameObject.Find("Santa1");
var score = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
var snow = GameObject.Find("Snow").GetComponent<ParticleSystem>();

// Each action is keyed by the second it runs before. Hold keeps a key down until it is released
// and counts as pressed in its first frame. Press lasts one frame only, since every frame ends by
// clearing presses. Second 0 flies Santa1 right and up and pushes Santa2 right; second 1 boosts
// Santa1 and drops a present from Santa2.
var script = new Dictionary<int, Action>
{
    [0] = () =>
    {
        Input.Hold(KeyCode.D, true);
        Input.Hold(KeyCode.W, true);
        Input.SetAxis("L_XAxis_2", 1);
    },
    [1] = () =>
    {
        Input.Press(KeyCode.Q);
        Input.Press("A_2");
    },
    [2] = () =>
    {
        Input.Press(KeyCode.E);
        Input.SetAxis("L_XAxis_2", 0);
    },
    [3] = () =>
    {
        Input.Hold(KeyCode.D, false);
        Input.Hold(KeyCode.W, false);
        Input.Hold(KeyCode.A, true);
    },
    [4] = () => Input.Hold(KeyCode.A, false),
    [15] = () => Input.Press(KeyCode.M),
};

for (int s = 0; s < seconds; s++)
{
    if (script.TryGetValue(s, out var act)) act();
    Engine.Run(1);
    if (s == 0)
    {
        // Child 2 of a house is its Body.
        Console.WriteLine("HouseB body sprite: " + GameObject.Find("HouseB").transform.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
    }
    var presents = UnityEngine.Object.FindObjectsOfType<Present>();
    var texts = UnityEngine.Object.FindObjectsOfType<AnnouncerText>().Select(a => a.GetComponent<Text>().text);
    Console.WriteLine(string.Join(" | ",
        $"{Engine.time,5:F2}s",
        $"presents falling {presents.Count(p => p.tag == "FallingPresent")}, god {presents.Count(p => p.name == "GodPresent")}, dropped {presents.Count(p => p.tag == "FiredPresent")}",
        "frenzy " + (GameObject.Find("CrazyCamera") != null ? "on" : "off"),
        $"Santa1 at {santa.transform.position}, speed {santa.GetComponent<Rigidbody2D>().velocity.magnitude:F1}, facing {(santa.GetComponent<SantaMovement>().FacingRight ? "right" : "left")}, trail {santa.GetComponentInChildren<TrailRenderer>().startWidth}",
        "texts [" + string.Join(", ", texts) + "]",
        $"snow {snow.emission.rate.constant}",
        $"score {score.TeamAScoreText.text}:{score.TeamBScoreText.text}"));
}
