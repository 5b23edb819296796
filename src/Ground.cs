/*
 * Once the score reports hitGoal, slides the map left at 3 units per second until its x reaches
 * -30.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ground : MonoBehaviour
{
    [SerializeField] private Score score;
    [SerializeField] private GameObject map;
    void Update()
    {
        if (score.hitGoal)
        {
            if (map.transform.position.x > -30)
            {
                map.transform.position = map.transform.position + Vector3.left * 3 * Time.deltaTime;
            }
        }
    }
}
