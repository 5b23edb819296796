/*
 * Spawns networked pipes: the owner adds frame time until it reaches spawnRate, then asks the
 * server to instantiate the prefab at this object's x and a random height and spawn it for all
 * clients.
 */
using Unity.Netcode;
using UnityEngine;

public class GameplayManager : NetworkBehaviour
{
    [SerializeField] private float spawnRate = 4;
    [SerializeField] private GameObject prefab;
    [SerializeField] private float heightOffset = 10f;

    private float timer = 0;

    void Update()
    {
        if (!IsOwner) return;

        if (timer < spawnRate)
        {
            timer += Time.deltaTime;
        }
        else
        {
            SpawnPipeServerRpc();
            // Reset to 0, so time beyond spawnRate is dropped.
            timer = 0;
        }
    }

    [ServerRpc(RequireOwnership = false)]
    void SpawnPipeServerRpc()
    {
        // With y 0 and heightOffset 10, the pipe lands between -10 and 10.
        float lowestPoint = transform.position.y - heightOffset;
        float highestPoint = transform.position.y + heightOffset;
        GameObject newObject = Instantiate(prefab, new Vector3(transform.position.x,
            Random.Range(lowestPoint, highestPoint), 0), transform.rotation);
        var newNetworkObject = newObject.GetComponent<NetworkObject>();

        newNetworkObject.Spawn();
    }

}
