/*
 * Drives one enemy whose body type, movement mode and vulnerability come from three inspector
 * enums. Start turns those choices into Rigidbody2D settings and movement flags, and reads the
 * player from the "GAME" object. Update dereferences that player, so Start must have run first.
 * Update moves the enemy each frame unless the player's bloqueLeJoueur flag is set, and it
 * reverses on contact with any non-player trigger. OnTriggerEnter2D either kills the enemy, when
 * the player is above it, or damages and knocks back the player through confirmDegat. Coroutines
 * time the short windows that freeze the player, suppress repeated hits and blink the sprite
 * before destruction.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets._2D;

public class ENNEMIBOUGE : MonoBehaviour
{
    public enum BoutonEnnemiType { Terrestre, Volant }
    public enum BoutonDeplaceType { Fixe, Avance, AllerRetour, VersLeJoueur }
    public enum BoutonMortType { Immortel, VulnerableDessus }
    public BoutonEnnemiType typeDEnnemi;
    public BoutonDeplaceType typeDeDeplacement;
    public BoutonMortType typeDeMort;

    //Réglages (à modifier dans l'Inspector)
    public int VitesseDeplacement = 5;
    public int DistanceMaxAllerRetour = 5;
    /// <summary>
    /// Sign of the horizontal travel, starting leftwards; each reversal multiplies it by -1, and a
    /// negative value shows the sprite unflipped.
    /// </summary>
    private int moveDirection = -1;
    public int nombreDeViesEnMoins = 1;

    //Sons (à modifier dans l'Inspector)
    public AudioClip sonDeCollision; //pour les dégâts
    public AudioClip sonDeMort; //pour la mort

    //Variables privées
    private Vector3 PlayerPos;
    private bool mustMove;
    private bool mustRebound;
    /// <summary>
    /// Starting position, set only for Avance and AllerRetour; used as the bounce centre and as the
    /// locked height when anyDir is set.
    /// </summary>
    private Vector3 initPos;
    private bool mustMoveGamer;
    /// <summary>
    /// Last non-player object that caused a reversal, so repeated enter events from that same
    /// object do not flip the direction again.
    /// </summary>
    private GameObject colliderTemp;
    private bool isFlipped;
    private bool anyDir;
    private GameObject thePlayer;
    /// <summary>
    /// Seconds since that reversal while still blocked; after one second the enemy turns around
    /// again.
    /// </summary>
    private float tempBlocked;
    private bool isBlocked;
    private bool isColliding;
    private Renderer m_Renderer;
    /// <summary>
    /// True for 0.1 s after a handled player contact, so overlapping triggers cannot resolve the
    /// same touch twice.
    /// </summary>
    private bool preventDoubleCollider;

    private void Start()
    {
        // Fixe sets no movement flag, so Update never moves it.
        if (typeDeDeplacement == BoutonDeplaceType.Avance)
        {
            mustMove = true;
            initPos = transform.position;
        }
        else if (typeDeDeplacement == BoutonDeplaceType.AllerRetour)
        {
            mustMove = true;
            mustRebound = true;
            initPos = transform.position;
        }
        else if (typeDeDeplacement == BoutonDeplaceType.VersLeJoueur)
        {
            mustMoveGamer = true;
            m_Renderer = GetComponent<Renderer>();
            if (typeDEnnemi == BoutonEnnemiType.Volant)
            {
                anyDir = true;
            }         
        }

        if (typeDeDeplacement == BoutonDeplaceType.Fixe)
        {
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
        }

        // A flying body gets near-zero mass, huge drag and no gravity, so it hovers and barely
        // reacts to being pushed.
        if (typeDEnnemi == BoutonEnnemiType.Volant)
        {
            GetComponent<Rigidbody2D>().mass = 0.001f;
            GetComponent<Rigidbody2D>().drag = 10000;
            GetComponent<Rigidbody2D>().gravityScale = 0f;
        }
        else
        {
            GetComponent<Rigidbody2D>().mass = 1;
            GetComponent<Rigidbody2D>().drag = 0;
            GetComponent<Rigidbody2D>().gravityScale = 1f;
        }

        // GameObject.Find returns null when no object is named "GAME", and the GetComponent call
        // on it then throws, so the scene must contain one.
        GAME gameScript = GameObject.Find("GAME").GetComponent<GAME>();
        thePlayer = gameScript.JOUEUR;

        // Top-down view: stomping is disabled and gravity removed. Flying enemies also lose their
        // solid box colliders and keep only their triggers, so they pass over obstacles but still
        // detect the player.
        if(gameScript.vueDuDessus)
        {
            typeDeMort = BoutonMortType.Immortel;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            anyDir = true;
            if(typeDEnnemi == BoutonEnnemiType.Volant)
            {
                BoxCollider2D[] myBCList = transform.GetComponents<BoxCollider2D>();
                for (int i = 0; i < myBCList.Length; i++)
                {
                    if (myBCList[i].enabled == true && myBCList[i].isTrigger == false)
                    {
                        myBCList[i].enabled = false;
                    }
                }
            }
        }
    }

    private void Update()
    {
        // If the blocking object has not been left within one second, the enemy turns back again
        // and forgets that object.
        if(isBlocked == true)
        {
            tempBlocked += Time.deltaTime;
            if(tempBlocked > 1)
            {
                moveDirection *= -1;
                colliderTemp = null;
                isBlocked = false;
            }
        }

        bool playerBlocked = thePlayer.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur;

        if (mustMove == true)
        {
            if(playerBlocked == false)
            {
                // Speed is divided by 10: with VitesseDeplacement 5, the enemy covers 0.5 units
                // per second along its local x axis.
                transform.Translate(Vector3.right * Time.deltaTime * moveDirection * VitesseDeplacement / 10);
                if(mustRebound == true)
                {
                    // Past the limit, the direction is set to point back toward initPos. With
                    // initPos.x 0, a limit of 5 and x at -5.2, the difference is 5.2 > 0, so
                    // moveDirection becomes 1. The direction is assigned, not toggled, so
                    // repeating it while still outside the limit is harmless.
                    if(Vector3.Distance(initPos, transform.position) > DistanceMaxAllerRetour && isFlipped == false)
                    {
                        isFlipped = true;
                        if(initPos.x - transform.position.x < 0f)
                        {
                            moveDirection = -1;
                        }
                        else
                        {
                            moveDirection = 1;
                        }
                    }
                    else
                    {
                        isFlipped = false; //pour gérer le petit délai du retournement, que je ne comprends pas                       
                    }                   
                }

                if(moveDirection < 0)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                }
                else
                {
                    GetComponent<SpriteRenderer>().flipX = true;
                }

                // Pins y to the starting height, so a free-moving enemy stays on its line.
                if(anyDir == true) //pour ne pas qu'il s'enfouisse dans une pente
                {
                    transform.position = new Vector3(transform.position.x, initPos.y, 0f);
                }
            }

            
        }
        else if(mustMoveGamer == true && m_Renderer.isVisible)
        {
            if(playerBlocked == false)
            {
                // Unit vector toward the player. A ground enemy keeps only its x part, so with dir
                // (0.6, 0.8) it moves at 0.6 of its speed.
                Vector3 dir = (thePlayer.transform.position - transform.position).normalized;

                if(anyDir == true)
                {
                    transform.Translate(dir * Time.deltaTime * VitesseDeplacement / 10);
                }
                else
                {
                    Vector3 dirForTerrestre = new Vector3(dir.x, 0f, 0f);
                    transform.Translate(dirForTerrestre * Time.deltaTime * VitesseDeplacement / 10);
                }

                if(dir.x < 0f)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                }
                else
                {
                    GetComponent<SpriteRenderer>().flipX = true;
                }
            }

            // While the player stays overlapped, damage is retried each frame, so it lands again
            // as soon as GAME.chronoInvulnerable is back at 0.
            if (isColliding == true && preventDoubleCollider == false)
            {
                confirmDegat();
            }            
        }
    }

    /// <summary>
    /// Returns true only when damage was actually applied. Callers use that result to decide
    /// whether to knock the player back.
    /// </summary>
    private bool confirmDegat()
    {
        GAME gameScript = GameObject.Find("GAME").GetComponent<GAME>();

        if (gameScript.isDead || thePlayer.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur) //dans le cas où le joueur est en train de mourir
        {
            // Clearing isColliding stops the Update retry while the player is dying or frozen.
            isColliding = false;
            return false;           
        }

        if (gameScript.chronoInvulnerable == 0)
        {
            gameScript.Degat(nombreDeViesEnMoins);
            if (sonDeCollision != null)
            {
                // PlayerPos holds the position from the last trigger event, not the current one.
                AudioSource.PlayClipAtPoint(sonDeCollision, PlayerPos);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Freezes the player for 0.25 s of knockback. Every enemy reads the same flag in Update, so
    /// all of them pause too.
    /// </summary>
    IEnumerator disableTempChar()
    {
        thePlayer.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur = true;
        yield return new WaitForSeconds(0.25f);
        thePlayer.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur = false;
    }

    /// <summary>
    /// The Animator is disabled so it cannot redraw the sprite. The sprite then blinks three times
    /// over 0.6 s before the object is destroyed.
    /// </summary>
    IEnumerator dieAnim()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        GetComponent<Animator>().enabled = false;
        sr.enabled = false;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(0.1f);
        dieFinal();
    }

    IEnumerator disablePreventCollider()
    {
        preventDoubleCollider = true;
        yield return new WaitForSeconds(0.1f);
        preventDoubleCollider = false;
    }

    private void dieFinal()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            PlayerPos = col.transform.position;
            // Vector from enemy to player, used for the stomp angle and the knockback direction.
            Vector3 diff = thePlayer.transform.position - transform.position;

            if (typeDeMort == BoutonMortType.VulnerableDessus && preventDoubleCollider == false)
            {
                StartCoroutine(disablePreventCollider());

                // Angle of the player around the enemy, in degrees. Between 40 and 140 means the
                // player is above: diff (0, 1) gives 90 and (1, 1) gives 45, so both stomp, while
                // (1, 0.5) gives about 26.6 and hurts the player.
                float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

                if (angle > 40 && angle < 140)
                {
                    mustMove = false;
                    mustRebound = false;
                    isBlocked = false;
                    // All box colliders are disabled so the dying enemy touches nothing else.
                    BoxCollider2D[] myBoxColl = GetComponents<BoxCollider2D>();
                    foreach (BoxCollider2D col2D in myBoxColl)
                    {
                        col2D.enabled = false;
                    }
                    // The player's velocity is zeroed so the bounce does not depend on fall speed.
                    // The old horizontal speed is reapplied as a force together with an upward
                    // force of 600.
                    float Xvelocity = thePlayer.GetComponent<Rigidbody2D>().velocity.x;
                    thePlayer.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
                    thePlayer.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    thePlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(Xvelocity, 60 * 10));
                    if (GetComponent<Rigidbody2D>() != null)
                    {
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(diff.x, diff.y * 5));
                    }
                    StartCoroutine(dieAnim());
                    if (sonDeMort != null)
                    {
                        AudioSource.PlayClipAtPoint(sonDeMort, PlayerPos);
                    }
                }
                else
                {
                    // On a side hit, knockback happens only if damage landed. isColliding is set
                    // either way so the chase-mode retry in Update can apply damage later.
                    if (confirmDegat() == true)
                    {
                        diff.Normalize();
                        StartCoroutine(disableTempChar());
                        thePlayer.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
                        thePlayer.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                        // Knockback along the normalised diff, scaled 200 horizontally and 400
                        // vertically; a player directly to the right, (1, 0), gets (200, 0).
                        thePlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(20 * 10 * diff.x, 40 * 10 * diff.y));
                        isColliding = true;
                    }
                    else
                    {
                        isColliding = true;
                    }
                }
            }
            else
            {
                // confirmDegat is evaluated before the preventDoubleCollider test, so that window
                // only gates the knockback and coroutines, not the damage itself.
                if (confirmDegat() == true && preventDoubleCollider == false)
                {
                    StartCoroutine(disablePreventCollider());
                    diff.Normalize();
                    StartCoroutine(disableTempChar());
                    thePlayer.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
                    thePlayer.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    thePlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(20 * 10 * diff.x, 40 * 10 * diff.y));
                    isColliding = true;
                }
                else
                {
                    isColliding = true;
                }
            }
        }
        else
        {
            // Any other trigger reverses the enemy once per distinct object and starts the
            // one-second block timer.
            if (col.gameObject != colliderTemp)
            {
                moveDirection *= -1;
                colliderTemp = col.gameObject;
                isBlocked = true;
                tempBlocked = 0;
            }
        }   
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            PlayerPos = col.transform.position;
            // Stops the per-frame damage retry once the player has left.
            isColliding = false;
        }
        else
        {
            // Leaving the blocking object ends the block and clears the timer condition.
            if(col.gameObject == colliderTemp)
            {
                isBlocked = false;
                colliderTemp = null;
            }
        }
    }
}
