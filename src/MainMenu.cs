/*
 * Button handlers for the main menu: campaign loads the next scene by build index, and the others
 * load EndlessLevel or Multiplayer by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void StartCampaign()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void StartEndless()
    {
        SceneManager.LoadScene("EndlessLevel");
    }

    public void StartMultiplayer()
    {
        SceneManager.LoadScene("Multiplayer");
    }
}
