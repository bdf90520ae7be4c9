using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Meter is the greatest height the player has reached in this run, shown as a whole number.
/// </summary>
public class ScoreScript : MonoBehaviour
{
    public GameObject Player;
    public Text ScoreText;
    public float Meter;

    void Update ()
    {
        if (Player.transform.position.y > Meter)
        {
            Meter = Player.transform.position.y;
        }
        ScoreText.text = ((int)Meter).ToString();
    }
}
