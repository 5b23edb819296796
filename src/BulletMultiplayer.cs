/*
 * Networked bullet that flies along its facing; its owning instance sends trigger hits to the
 * server, which plays the pipe's OpenPipe trigger on a Spring hit.
 */
using Unity.Netcode;
using UnityEngine;

public class BulletMultiplayer : NetworkBehaviour
{
    [SerializeField] private float speed = 20f;
    [SerializeField] private Rigidbody2D rb;
    public ControllerMultiplayer parent;

    void Start()
    {
        rb.velocity = transform.right * speed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the owner reports hits, so one collision sends one set of RPCs.
        if (!IsOwner) return;
        if (collision.name == "Spring")
        {
            var pipe = collision.gameObject.transform.parent;
            StartAnimationServerRpc(pipe.GetComponent<NetworkObject>());
        }
        // Any hit but Middle asks the spawning controller to despawn this bullet on the server.
        if (collision.name != "Middle")
        parent.DestroyServerRpc(GetComponent<NetworkObject>());
    }

    [ServerRpc(RequireOwnership = false)]
    void StartAnimationServerRpc(NetworkObjectReference networkObject)
    {
        if (networkObject.TryGet(out NetworkObject pipe))
        {
            pipe.GetComponent<Animator>().SetTrigger("OpenPipe");
        }
    }
}
