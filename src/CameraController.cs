/*
 * Holds a player reference, but Update is empty, so the camera is not moved.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private GameObject player;

    void Update()
    {
    }
}
