/*
 * When the owning player goes above y 35 or below -25, it reports death once to the server, which
 * despawns the player, loads MainMenu and shuts the network down.
 */
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DieMultiplayer : NetworkBehaviour
{
    private bool isDead;

    private void Update()
    {
        if (IsOwner && !isDead && (transform.position.y > 35f || transform.position.y < -25))
        {
            isDead = true;
            DeadServerRpc();
        }
    }

    [ServerRpc(RequireOwnership = false)]
    private void DeadServerRpc()
    {
        gameObject.GetComponent<NetworkObject>().Despawn();
        NetworkManager.Singleton.SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        NetworkManager.Shutdown();
        Destroy(gameObject);
    }
}
