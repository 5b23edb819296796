using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DieMultiplayer : NetworkBehaviour
{
    private void Update()
    {
        if (transform.position.y > 35f || transform.position.y < -25)
        {
            DeadServerRpc();
        }
    }

    [ServerRpc(RequireOwnership = false)]
    private void DeadServerRpc()
    {
        gameObject.GetComponent<NetworkObject>().Despawn();
        if (NetworkManager != null) Destroy(NetworkManager);
        NetworkManager.Singleton.SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        Destroy(gameObject);
    }
}
