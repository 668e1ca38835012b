/*
 * Implements a breakable object that loses lives to colliding objects carrying MORT, DEGAT or
 * ENNEMIBOUGE components, each source enabled by its own flag. When its lives run out it either
 * disappears or returns to its starting pose. A collision only records the pending damage and
 * snaps the object back to its last pose. Update applies that damage once no invulnerability timer
 * is running, then starts a 2 s blinking period. posLast and rotLast are refreshed on each quiet
 * frame, so a hit undoes the movement that led into it.
 */
using UnityEngine;

public class FRAGILE : MonoBehaviour
{
    public enum DestructionType { Disparait, SeRéinitialise }
    [Header("Type de destruction")]
    public DestructionType quelTypeDeDestruction;

    private Vector3 posOrig;
    private Quaternion rotOrig;
    private Vector3 posLast;
    private Quaternion rotLast;
    [HideInInspector]
    public float chronoInvulnerable;
    private int prendDegats;
    public int nombreDeVies = 1;
    private int nombreDeViesRestant = 1;
    private GameObject objectDegats;
    private bool isReset;

    [Header("Les scripts qui peuvent détruire l'objet")]
    public bool detruitParDegats;
    public bool detruitParMort;
    public bool detruitParEnnemis;

    void Start()
    {
        posOrig = transform.position;
        rotOrig = transform.rotation;
        posLast = transform.position;
        rotLast = transform.rotation;
        nombreDeViesRestant = nombreDeVies;
    }

    void Update()
    {
        if(chronoInvulnerable > 0)
        {
            chronoInvulnerable -= Time.deltaTime;
            // Blinking: the sprite is shown when Round(chrono × 10) is even, so visibility changes
            // about every 0.1 s; at 1.76 it rounds to 18 and shows, at 1.74 to 17 and hides.
            // During a reset it stays hidden.
            if (Mathf.Round(chronoInvulnerable * 10) % 2 == 0 && !isReset)
            {
                GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            // After the hidden reset period, a second 2 s timer starts, so the object blinks
            // before it can be hit again.
            if (isReset)
            {
                chronoInvulnerable = 2;
                GetComponent<SpriteRenderer>().enabled = false;
                isReset = false;
                if (GetComponent<Rigidbody2D>())
                {
                    GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                }
            }
            else
            {
                chronoInvulnerable = 0;
                GetComponent<SpriteRenderer>().enabled = true;
                // prendDegats is cleared only on exit, so while contact lasts, lives drop again
                // every 2 s. With 3 lives and a DEGAT of 1, contact gives 3, then 2, then 1 two
                // seconds later.
                if (prendDegats > 0)
                {
                    chronoInvulnerable = 2;
                    nombreDeViesRestant -= prendDegats;
                    if (nombreDeViesRestant <= 0)
                    {
                        if (quelTypeDeDestruction == DestructionType.Disparait)
                        {
                            Destroy(gameObject);
                        }
                        else
                        {
                            resetObject();
                        }
                    }
                }
                else
                {
                    // Pose from the last undamaged frame, restored when the next hit arrives.
                    posLast = transform.position;
                    rotLast = transform.rotation;
                }
            }
        }
    }

    /// <summary>
    /// Restores the start pose, lives and velocity, and hides the sprite. isReset keeps it hidden
    /// for 2 s before the normal blinking.
    /// </summary>
    public void resetObject()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        objectDegats = null;
        prendDegats = 0;
        transform.position = posOrig;
        transform.rotation = rotOrig;
        nombreDeViesRestant = nombreDeVies;
        chronoInvulnerable = 2;
        isReset = true;
        posLast = posOrig;
        rotLast = rotOrig;
        if (GetComponent<Rigidbody2D>())
        {
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if(detruitParMort == true && other.gameObject.GetComponent<MORT>() != null)
        {
            objectDegats = other.gameObject;
            // A MORT contact queues damage equal to the full starting lives, which empties them in
            // one application.
            prendDegats = nombreDeVies;
            transform.position = posLast;
            transform.rotation = rotLast;
        }
        else if(detruitParDegats == true && other.gameObject.GetComponent<DEGAT>() != null)
        {
            objectDegats = other.gameObject;
            prendDegats = other.gameObject.GetComponent<DEGAT>().nombreDeViesEnMoins;
            transform.position = posLast;
            transform.rotation = rotLast;
        }
        else if(detruitParEnnemis == true && other.gameObject.GetComponent<ENNEMIBOUGE>() != null)
        {
            objectDegats = other.gameObject;
            prendDegats = other.gameObject.GetComponent<ENNEMIBOUGE>().nombreDeViesEnMoins;
            transform.position = posLast;
            transform.rotation = rotLast;
        }
    }

    public void OnCollisionExit2D(Collision2D other)
    {
        // Only the object that caused the recorded damage clears it, so other contacts ending
        // leave the damage pending.
        if(other.gameObject == objectDegats)
        {
            objectDegats = null;
            prendDegats = 0;
        }
    }
}
