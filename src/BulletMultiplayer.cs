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
        if (!IsOwner) return;
        if (collision.name == "Spring")
        {
            var g = collision.gameObject.transform.parent;
            StartAnimationServerRpc(g.GetComponent<NetworkObject>());
        }
        if (collision.name != "Middle")
        parent.DestroyServerRpc(GetComponent<NetworkObject>());
    }

    [ServerRpc(RequireOwnership = false)]
    void StartAnimationServerRpc(NetworkObjectReference networkObject)
    {
        if (networkObject.TryGet(out NetworkObject networkObject1))
        {
            networkObject1.GetComponent<Animator>().SetTrigger("OpenPipe");
        }
    }
}
