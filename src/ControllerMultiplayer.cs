/*
 * Networked flying player: the owner flaps locally with Space and asks the server by RPC to fire
 * with W. The server instantiates the bullet, lists it in spawnedBullet, links it back here and
 * spawns it. BulletMultiplayer later calls DestroyServerRpc to despawn, unlist and destroy it.
 */
using Unity.Netcode;
using UnityEngine;
using System.Collections.Generic;

public class ControllerMultiplayer : NetworkBehaviour
{
    [SerializeField] private float flapStrenght = 10f;
    [SerializeField] private Transform spawnPoint;
    [SerializeField] private GameObject bullet;
    private Rigidbody2D rb;
    [SerializeField] private List<GameObject> spawnedBullet = new List<GameObject>();

    public override void OnNetworkSpawn()
    {
        base.OnNetworkSpawn();

        // A pure client, not the host, asks the server on spawn to place this player at (-7, 3,
        // 0).
        if (IsClient && !IsHost)
        {
            UpdatePositionServerRpc();
        }
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (!IsOwner) return;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            rb.velocity = Vector2.up * flapStrenght;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            ShootServerRpc();
        }
    }

    [ServerRpc(RequireOwnership = false)]
    void ShootServerRpc()
    {
        GameObject obj = Instantiate(bullet, spawnPoint.position, transform.rotation);
        spawnedBullet.Add(obj);
        obj.GetComponent<BulletMultiplayer>().parent = this;
        var networkObject = obj.GetComponent<NetworkObject>();

        // False means the bullet is not destroyed when the scene unloads.
        networkObject.Spawn(false);
    }

    [ServerRpc(RequireOwnership = false)]
    public void DestroyServerRpc(NetworkObjectReference bulletReference)
    {
        // References that no longer resolve are ignored.
        if (!bulletReference.TryGet(out NetworkObject networkObject)) return;
        GameObject obj = networkObject.gameObject;

        networkObject.Despawn();
        spawnedBullet.Remove(obj);
        Destroy(obj);
    }
    [ServerRpc(RequireOwnership = false)]
    void UpdatePositionServerRpc()
    {
        transform.position = new Vector3(-7, 3, 0);
    }
}
