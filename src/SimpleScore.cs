/*
 * Keeps a running integer score and writes it as digits to scoreText on every AddScore.
 */
using TMPro;
using UnityEngine;

public class SimpleScore : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI scoreText;
    protected int score;

    public virtual void AddScore(int scoreToAdd)
    {
        score += scoreToAdd;
        scoreText.text = score.ToString();
    }
}
