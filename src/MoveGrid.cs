/*
 * While Movement is disabled, scrolls the map left at 3 units per second and sets isSpawnerOn;
 * once past x -50 the map is deactivated.
 */
using UnityEngine;

public class MoveGrid : MonoBehaviour
{
    [SerializeField] private GameObject map;
    [SerializeField] private Movement move;

    public bool isSpawnerOn;
    void Update()
    {
        if (!move.enabled)
        {
            map.transform.position = map.transform.position + Vector3.left * 3 * Time.deltaTime;
            isSpawnerOn = true;
        }

        if (map.transform.position.x < -50)
        {
            map.SetActive(false);
        }
    }
}
