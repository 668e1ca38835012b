/*
 * Implements a floor switch that shows or hides objetCible, or, with reinitialiseLObjet, spawns
 * and destroys a copy of it. GetTheTag decides which colliders count. The plain variants latch
 * pressed once triggered. The chrono variants start a countdown when the last tracked occupant
 * leaves and undo their action when it expires. Two occupant slots let the countdown wait until
 * both have left.
 */
using UnityEngine;

public class INTERRUPTEUR : MonoBehaviour
{
    public enum Bouton { ActiveUnObjet, DésactiveUnObjet, ActiveUnObjetAvecChrono, DésactiveUnObjetAvecChrono}
    public Bouton typeDeBouton;

    public enum Activateur { Tout, LeJoueur, LesBoîtes, LesEnnemis, UnObjetSpécifique }
    public Activateur quiActiveLeBouton;

    public GameObject objetCible;
    [Header("Options")]
    public int tempsAvantDeDesactiverLeBouton;
    public bool reinitialiseLObjet;
    public GameObject objetSpecifique;

    public bool isPressed;
    private bool isChrono;
    private float tempsRestant;

    [Header("Image du bouton (optionnel)")]
    public Sprite boutonActif;
    public Sprite boutonPresse;

    [Header("Le son")]
    public AudioClip sonValide;
    public AudioClip sonChrono;
    public AudioClip sonTropTard;
    private Vector3 PlayerPos;

    private Collider2D theCollider;
    private Collider2D theSecondCollider;

    private GameObject instance;
    
    void Start()
    {
        // Missing sprites fall back to the current sprite, which makes the sprite swaps no-ops.
        if(boutonActif == null)
        {
            boutonActif = gameObject.GetComponent<SpriteRenderer>().sprite;
        }

        if(boutonPresse == null)
        {
            boutonPresse = gameObject.GetComponent<SpriteRenderer>().sprite;
        }

        if (typeDeBouton == Bouton.ActiveUnObjet || typeDeBouton == Bouton.ActiveUnObjetAvecChrono)
        {
            // Start dereferences objetCible for the activating variants without a null check, so
            // it must be assigned for them.
            objetCible.SetActive(false); //au départ, pour les boutons qui activent un objet
        }
    }

    void Update()
    {
        if(isChrono == true)
        {
            // On expiry the action is undone: the activating variant hides or destroys the target
            // and the deactivating one shows it again. Resetting the sprite and isChrono lets the
            // switch be pressed again.
            tempsRestant -= Time.deltaTime;
            if (tempsRestant <= 0)
            {
                if (sonTropTard != null)
                {
                    AudioSource.PlayClipAtPoint(sonTropTard, PlayerPos);
                }
                gameObject.GetComponent<SpriteRenderer>().sprite = boutonActif;
                isChrono = false;
                if(typeDeBouton == Bouton.ActiveUnObjetAvecChrono)
                {
                    desactiverObjet();
                }
                else
                {
                    activerObjet();
                }
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Ignored while latched or counting down, and for colliders the filter rejects.
        if (isPressed == false && isChrono == false && GetTheTag(other) == true)
        {
            if (theCollider == null)
            {
                theCollider = other;
                PlayerPos = other.transform.position;
                GetComponent<SpriteRenderer>().sprite = boutonPresse;
                if (sonValide != null)
                {
                    AudioSource.PlayClipAtPoint(sonValide, PlayerPos);
                }

                // Plain variants latch here, and nothing in this class clears isPressed
                // afterwards.
                if (typeDeBouton == Bouton.ActiveUnObjet || typeDeBouton == Bouton.DésactiveUnObjet)
                {
                    isPressed = true;
                }

                if (typeDeBouton == Bouton.ActiveUnObjet || typeDeBouton == Bouton.ActiveUnObjetAvecChrono)
                {
                    activerObjet();
                }
                else
                {
                    desactiverObjet();
                }
            }
            else
            {
                // A second occupant is only tracked; a third one overwrites that slot.
                theSecondCollider = other;

                if (typeDeBouton == Bouton.ActiveUnObjet || typeDeBouton == Bouton.DésactiveUnObjet)
                {
                    isPressed = true;
                }
            }
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if(theCollider == other)
        {
            // When the first occupant leaves, the second takes its place, and the countdown starts
            // only if nobody is left.
            theCollider = theSecondCollider;
            theSecondCollider = null;
           
            if (theCollider == null && (typeDeBouton == Bouton.ActiveUnObjetAvecChrono || typeDeBouton == Bouton.DésactiveUnObjetAvecChrono))
            {
                isChrono = true;
                if (sonChrono != null)
                {
                    AudioSource.PlayClipAtPoint(sonChrono, PlayerPos);
                }
                // The integer option becomes the countdown in seconds.
                tempsRestant = tempsAvantDeDesactiverLeBouton;
            }
        }
        else if(theSecondCollider == other)
        {
            theSecondCollider = null;
        }
    }

    private void activerObjet()
    {
        if (objetCible != null)
        {
            if (reinitialiseLObjet)
            {
                // The copy takes the template's transform while the template itself stays
                // inactive, so each activation spawns a fresh copy. desactiverObjet destroys that
                // copy, and only falls back to hiding the template when no copy exists.
                instance = Instantiate(objetCible);
                instance.transform.position = objetCible.transform.position;
                instance.transform.rotation = objetCible.transform.rotation;
                instance.transform.localScale = objetCible.transform.localScale;
                instance.SetActive(true);
            }
            else
            {
                objetCible.SetActive(true);
            }
        }
    }

    private void desactiverObjet()
    {
        if (objetCible != null)
        {
            if (reinitialiseLObjet && instance != null)
            {
                Destroy(instance);
                instance = null;
            }
            else
            {
                objetCible.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Tout accepts any collider. The other choices match the "Player", "Box" or "Enemy" tag, or
    /// the exact objetSpecifique object.
    /// </summary>
    private bool GetTheTag(Collider2D coll)
    {
        if(quiActiveLeBouton == Activateur.Tout)
        {
            return true;
        }

        else if(quiActiveLeBouton == Activateur.LeJoueur && coll.tag == "Player")
        {
            return true;
        }

        else if(quiActiveLeBouton == Activateur.LesBoîtes && coll.tag == "Box")
        {
            return true;
        }

        else if(quiActiveLeBouton == Activateur.LesEnnemis && coll.tag == "Enemy")
        {
            return true;
        }

        else if(quiActiveLeBouton == Activateur.UnObjetSpécifique && coll.gameObject == objetSpecifique)
        {
            return true;
        }

        return false;
    }
}
