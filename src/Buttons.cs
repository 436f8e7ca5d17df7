/*
 * Button handlers that each load a named scene, the scene selector, options or info, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public void Select_Scene()
    {
        SceneManager.LoadScene("Scene_selector");
    }
    public void Options()
    {
        SceneManager.LoadScene("Options");
    }
    public void Info()
    {
        SceneManager.LoadScene("Info");
    }
    public void Exit()
    {
        Application.Quit();
    }
}
