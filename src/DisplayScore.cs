/*
 * Shows the last saved score and the high score, read once in Start from PlayerPrefs. Each
 * defaults to 0 if it was never stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayScore : MonoBehaviour
{
    public Text CurrentScore;
    public Text HighScore;
    int current_score;
    int high_score;
	void Start ()
    {
        current_score = PlayerPrefs.GetInt("Player Score", 0);
        high_score = PlayerPrefs.GetInt("HighScore", 0);
        CurrentScore.text = "Your Score : " + current_score;
        HighScore.text = "High Score : " + high_score;
	}
	
	void Update ()
    {
		
	}
}
