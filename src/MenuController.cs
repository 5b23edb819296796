/*
 * Escape toggles the pause menu object, with isMenuOn tracking its state; BackToMenu loads the
 * MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    [SerializeField] private GameObject menu;

    private bool isMenuOn = false;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            menu.SetActive(!isMenuOn);
            isMenuOn = !isMenuOn;
        }
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
