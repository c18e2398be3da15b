/*
 * Pops up a Text reading "+points" on a new object, and that object destroys itself once its
 * half-second life, counted down by deltaTime each Update, runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour
{
    private float life = 0.5f;

    // Shows "+points" for a moment.
    internal static void CreateScoreUI(int points)
    {
        GameObject scoreUI = new GameObject();
        scoreUI.AddComponent<Text>().text = "+" + points;
        scoreUI.AddComponent<ScoreUI>();
    }

    private void Update()
    {
        life -= Time.deltaTime;
        if (life <= 0)
        {
            Destroy(gameObject);
        }
    }
}
