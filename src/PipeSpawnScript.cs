/*
 * While MoveGrid's isSpawnerOn is set, adds frame time to a timer until it reaches spawnRate, then
 * clones the pipe prefab at the spawner's x and a random height within heightOffset of its y. The
 * spawning frame adds no time, so each cycle lasts spawnRate plus one frame.
 */
using UnityEngine;

public class PipeSpawnScript : MonoBehaviour
{
    [SerializeField] private float spawnRate = 4;
    [SerializeField] private GameObject pipe;
    [SerializeField] private float heightOffset = 10f;
    [SerializeField] private MoveGrid moveGrid;
    private float timer = 0;

    void Update()
    {
        if (!moveGrid.isSpawnerOn) return;

        if (timer < spawnRate)
        {
            timer += Time.deltaTime;
        }
        else
        {
            float y = Random.Range(transform.position.y - heightOffset, transform.position.y + heightOffset);
            Instantiate(pipe, new Vector3(transform.position.x, y, 0), transform.rotation);
            timer = 0;
        }
    }
}
