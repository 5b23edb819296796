/*
 * Scrolls a networked pipe left every frame on each instance; when the owner sees it pass x -35,
 * it asks the server to despawn and destroy it.
 */
using Unity.Netcode;
using UnityEngine;

public class MovePipeMultiplayer : NetworkBehaviour
{
    [SerializeField] private float moveSpeed = 5;
    float deadZone = -35;

    void Update()
    {
        transform.position = transform.position + Vector3.left * moveSpeed * Time.deltaTime;

        if (IsOwner && transform.position.x < deadZone)
        {
            DestroyPipeServerRpc();
        }
    }
    [ServerRpc(RequireOwnership = false)]
    void DestroyPipeServerRpc()
    {
        gameObject.GetComponent<NetworkObject>().Despawn(true);
        Destroy(gameObject);
    }
}
