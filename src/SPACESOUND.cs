using UnityEngine;

public class SPACESOUND : MonoBehaviour {

    // On définit les variables
    bool isInSpace;
    /// <summary>
    /// Previous-frame state, so the AudioSource is switched only on entering or leaving, not every
    /// frame.
    /// </summary>
    bool wasInSpace;
    AudioSource AS;

    // Use this for initialization
    void Start () {
        // Needs an object named FPSController that carries an AudioSource.
        AS = GameObject.Find("FPSController").GetComponent<AudioSource>(); // On enregistre l'AudioSource du FPS Controller.
        }
	
	// Update is called once per frame
	void Update () {
        // On vérifie si l'on là on est sorti ou non ce qui nous arrange bien
        if (isInSpace && !wasInSpace)
        {
            AS.enabled = false; // on désactive le son
            wasInSpace = true;
            return; // on rentre dedans qu'une seule fois
        }
        else if (!isInSpace && wasInSpace) // on vient de sortir de la zone, on réactive le son
        {
            AS.enabled = true;
            wasInSpace = false;
        }
    }

    // Vérifier si le joueur est dans la zone, avec le OnTrigger 3D
    public void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player count, and Unity needs this object's collider set as a
        // trigger.
        if(other.tag == "Player") { // On regarde si c'est le tag "player"
            isInSpace = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInSpace = false;
        }
    }
}
