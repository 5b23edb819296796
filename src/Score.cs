/*
 * Extends SimpleScore with a goal: after each AddScore, hitGoal turns true once the total reaches
 * goal.
 */
using UnityEngine;

public class Score : SimpleScore
{
    [SerializeField] private int goal = 10;
    public bool hitGoal;

    public override void AddScore(int scoreToAdd)
    {
        base.AddScore(scoreToAdd);
        if (score >= goal)
        {
            hitGoal = true;
        }
    }
}
