using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{
    PauseMenu m_PauseMenu; //le script du menu Pause


    void Awake()
    {
        // A PauseMenu must exist among the children, because SceneLoad calls it before every load.
        m_PauseMenu = GetComponentInChildren<PauseMenu>(); //référencement du Pause Menu
    }


    public void SceneLoad(string sceneName)  //fonction qui change de scéne
    {
        m_PauseMenu.MenuOff(); //appel de la fonction MenuOff pour désactiver le pause menu
        SceneManager.LoadScene(sceneName); //chargement de la de la scéne
    }


    public void LoadURL(string url) //fonction pour charger une adresse web (librairie credits)
    {
        Application.OpenURL(url);
    }
}
