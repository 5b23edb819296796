// Stand-in for Netcode for GameObjects: this process is server and client, so a ServerRpc runs where it is called.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Unity.Netcode
{
    public class ServerRpcAttribute : Attribute
    {
        public bool RequireOwnership;
    }

    public class NetworkManager : MonoBehaviour
    {
        internal GameObject player;
        public GameObject PlayerPrefab;
        public NetworkManager SceneManager => this;
        public static NetworkManager Singleton;
        public bool IsServer, IsClient;
        public bool IsHost => IsServer && IsClient;

        private void Awake() => DontDestroyOnLoad((Singleton = this).gameObject);

        public void StartHost()
        {
            IsServer = true;
            StartClient();
        }

        public void StartClient()
        {
            IsClient = true;
            DontDestroyOnLoad(player = Instantiate(PlayerPrefab, default, default));
            player.GetComponent<NetworkObject>().Spawn();
        }

        public void Shutdown() => IsServer = IsClient = false;

        public void LoadScene(string sceneName, LoadSceneMode mode) => UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, mode);
    }

    public class NetworkObject : MonoBehaviour
    {
        /// <summary>
        /// destroyWithScene is ignored here.
        /// </summary>
        public void Spawn(bool destroyWithScene = false) => gameObject.components.OfType<NetworkBehaviour>().ToList().ForEach(b => b.OnNetworkSpawn());

        public void Despawn(bool destroy = true)
        {
            // With destroy false nothing happens here, where Netcode still despawns the object and
            // keeps only its GameObject.
            if (destroy)
                Destroy(gameObject);
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkManager NetworkManager => NetworkManager.Singleton;
        public bool IsOwner => NetworkManager.IsServer || NetworkManager.player == gameObject;
        public bool IsClient => NetworkManager.IsClient;
        public bool IsHost => NetworkManager.IsHost;

        public virtual void OnNetworkSpawn()
        {
        }
    }

    public record struct NetworkObjectReference(NetworkObject networkObject)
    {
        public static implicit operator NetworkObjectReference(NetworkObject networkObject) => new(networkObject);

        public bool TryGet(out NetworkObject networkObject) => (networkObject = this.networkObject) != null;
    }
}

namespace Unity.Netcode.Components
{
    public class NetworkAnimator : NetworkBehaviour
    {
        protected virtual bool OnIsServerAuthoritative() => true;
    }
}
