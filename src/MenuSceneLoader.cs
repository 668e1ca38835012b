using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneLoader : MonoBehaviour
{

    //on créer le menu et on l'associe à la fonction UI
    public GameObject menuUI;
    private GameObject m_Go;


    //on instancie le menu au réveil s'il n'existe pas encore
    void Awake()
    {
        // m_Go belongs to this component, so every MenuSceneLoader creates its own menu copy.
        if (m_Go == null)
        {
            m_Go = Instantiate(menuUI);
        }
    }
}
