using UnityEngine;

public class TRIGGERNIVEAU : MonoBehaviour {

    // On définit les variables
    public GameObject thePlayer; // Pour acceder au script GLOBAL
    public GameObject tableau; // Le tableau pour acceder à son renderer
    public string niveauACharger; // Le niveau à charger

    GLOBAL G;
    Renderer m_Renderer; // Le renderer
    bool isNear; // Si il est proche du tableau
    bool wasVisible; // Si il était visible avant

    // Use this for initialization
    void Start () {
        // tableau must have a Renderer. isVisible stays true while any camera renders it.
        m_Renderer = tableau.GetComponent<Renderer>(); // On récupère le renderer

        if (thePlayer != null) // Si le joueur a été assigné.
        {
                // Without thePlayer, G stays null and Update fails on its first write.
                G = thePlayer.GetComponent<GLOBAL>(); // On récupère le script GLOBAL du joueur
        } else
        {
            Debug.Log("Le joueur n'a pas été assigné");
        }
    }
	
	// Update is called once per frame
	void Update () {

        // Si il est visible et proche // On change les infos dans le GLOBAL
        if (isNear && m_Renderer.isVisible)
        {
            // GLOBAL is written only on the transition into near-and-visible and cleared only on
            // the way out, so each painting touches it once per visit.
            if (!wasVisible) // Si il n'était pas visible avant et est maintenant visible
            {
                G.tableauView = this.gameObject; // on donne au tableau en vue l'objet
                G.tableauScene = niveauACharger; // on donne au tableauScene le niveau à charger
            }
            wasVisible = true; // on dit qu'il était visible
            return; // on return
        }
        else if (wasVisible && G.tableauView == this.gameObject) // Si on était visible avant, on reset les infos dans le GLOBAL (s'il parle encore de ce tableau)
        {
            G.tableauView = null;
            G.tableauScene = "";

        }
        wasVisible = false; // On dit que il n'est plus visible
	}

    // Vérifier si le joueur est dans la zone, avec le OnTrigger 3D
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isNear = true; // Si oui alors on dit qu'il est près
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isNear = false; // Sinon on dit qu'il n'est pas près
        }
    }
}
