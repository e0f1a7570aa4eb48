/*
 * Holds both team scores and copies them into their UI Text fields every frame, so other code only
 * has to change the integers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    // Public properties
    public int TeamAScore;
    public int TeamBScore;
    public Text TeamAScoreText;
    public Text TeamBScoreText;
    public Transform TeamASpawnPoint;
    public Transform TeamBSpawnPoint;

    void Update()
    {
        TeamAScoreText.text = TeamAScore.ToString();
        TeamBScoreText.text = TeamBScore.ToString();
    }
}
