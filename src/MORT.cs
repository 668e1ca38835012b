/*
 * A trigger zone that kills the player, enemies or both, depending on quiMeurt. For the player it
 * plays the collision sound, then either runs the shrinking fall (tombe, Aventure games only),
 * waits 0.25 s, or calls MortFinal at once. MortFinal forwards to Mort on the GAME object. For an
 * enemy it switches off ENNEMIBOUGE first, then hides it, makes it blink, drops it or swaps it for
 * a death animation. The death effects are coroutines started on this zone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets._2D;

public class MORT : MonoBehaviour
{
    public enum BoutonEnnemiType { LeJoueur, lesEnnemis, Tout }
    public enum mortJoueurType { mortHabituelle, tombe }
    public enum mortEnnemyType { disparaitDUnCoup, clignotte, tombe, animation }
    public bool delais;
    public AudioClip sonDeCollision;
    [Header("Qui meurt et comment ?")]
    public BoutonEnnemiType quiMeurt;
    public mortJoueurType typeDeMortPourLeJoueur;
    [Header("Pour les ennemis")]
    public mortEnnemyType typeDeMortPourLesEnnemis;
    public float siTombeDecalageBas;
    public AudioClip sonDeMortEnnemi;
    public GameObject animationDeMortEnnemi;

    /// <summary>
    /// The player's local scale, read once in Start. tombeAventure puts it back on the player after
    /// shrinking it, so a later respawn has normal size.
    /// </summary>
    private Vector2 playerLs;

    public void Start()
    {
        // Needs an object named GAME carrying a GAME component with JOUEUR assigned. This reads
        // the scale before the player can reach the zone and be shrunk.
        playerLs = GameObject.Find("GAME").GetComponent<GAME>().JOUEUR.transform.localScale;
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // LeJoueur and Tout both pass this test, so only lesEnnemis spares the player.
        if (other.tag == "Player" && quiMeurt != BoutonEnnemiType.lesEnnemis)
        {
            Vector3 pos = other.transform.position;
            if (sonDeCollision != null)
            {
                AudioSource.PlayClipAtPoint(sonDeCollision, pos);
            }

            // The fall is used only in Aventure games. In other game types a tombe setting goes on
            // to the delay or immediate-death branches.
            if (typeDeMortPourLeJoueur == mortJoueurType.tombe && GameObject.Find("GAME").GetComponent<GAME>().typeDeJeu == GAME.GameType.Aventure)
            {
                // The zone's own position is the fall target, so the player shrinks toward the
                // zone's centre, lowered by siTombeDecalageBas.
                StartCoroutine(tombeAventure(other.gameObject, transform.position, 1, 0, true));
            }
            else if (delais)
            {
                StartCoroutine(delaisMort());
            }
            else
            {
                MortFinal();
            }
        }
        else if ((other.tag == "Enemy" || other.tag == "Ennemy") && quiMeurt != BoutonEnnemiType.LeJoueur)
        {
            // Enemies must carry ENNEMIBOUGE. Its enabled flag works as an already-dead marker:
            // the first contact disables it, so later triggers on the same enemy do nothing.
            if (other.GetComponent<ENNEMIBOUGE>().enabled)
            {
                other.GetComponent<ENNEMIBOUGE>().enabled = false;

                // The animation type with no prefab assigned falls back to instant disappearance.
                if (typeDeMortPourLesEnnemis == mortEnnemyType.disparaitDUnCoup || (typeDeMortPourLesEnnemis == mortEnnemyType.animation && animationDeMortEnnemi == null))
                {
                    other.gameObject.SetActive(false);
                }
                else if (typeDeMortPourLesEnnemis == mortEnnemyType.clignotte)
                {
                    StartCoroutine(clignotte(other.gameObject));
                }
                else if (typeDeMortPourLesEnnemis == mortEnnemyType.tombe)
                {
                    if (GameObject.Find("GAME").GetComponent<GAME>().typeDeJeu == GAME.GameType.Aventure)
                    {
                        StartCoroutine(tombeAventure(other.gameObject, transform.position, 1, 0, true));
                    }
                    else
                    {
                        StartCoroutine(tombePlateforme(other.gameObject));
                    }
                }
                else if (typeDeMortPourLesEnnemis == mortEnnemyType.animation && animationDeMortEnnemi != null)
                {
                    Transform t = other.transform;
                    // The copy takes the enemy's position, rotation and scale, and sorting order
                    // 99 draws it over most sprites. The enemy is hidden, then the copy waits 0.5
                    // s and shrinks at speed 5 without rotating. Since its target is its own
                    // position, it only slides down by siTombeDecalageBas.
                    GameObject animation = Instantiate(animationDeMortEnnemi, t.position, t.rotation);
                    animation.transform.localScale = other.transform.localScale;
                    animation.GetComponent<SpriteRenderer>().sortingOrder = 99;
                    other.gameObject.SetActive(false);
                    StartCoroutine(tombeAventure(animation, t.position, 5, 0.5f, false));
                }

                if (sonDeMortEnnemi != null)
                {
                    // The enemy death sound plays at the zone's position, not at the enemy's.
                    AudioSource.PlayClipAtPoint(sonDeMortEnnemi, transform.position);
                }
            }
        }
    }
    /// <summary>
    /// Toggles the object on and off with six 0.15 s waits, about 0.9 s in all, and leaves it
    /// hidden.
    /// </summary>
    IEnumerator clignotte(GameObject elm)
    {
        elm.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        elm.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        elm.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        elm.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        elm.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        elm.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        elm.SetActive(false);
    }
    /// <summary>
    /// Shrinks elm to nothing while moving it toward finalpos. Each step takes at least 0.01 s and
    /// lowers ft by 0.01 × speed, so speed 1 gives about 100 steps and speed 5 about 20. wait
    /// delays the start. rotate only affects non-players.
    /// </summary>
    IEnumerator tombeAventure(GameObject elm, Vector3 finalpos, float speed = 1, float wait = 0, bool rotate = true)
    {
        bool isPlayer = false;
        Vector2 ls = elm.transform.localScale;
        Vector3 lr = elm.transform.localEulerAngles;
        if (elm.GetComponent<Collider2D>() && elm.GetComponent<Collider2D>().tag == "Player")
        {
            isPlayer = true;
            // For the player, the scale captured in Start is used instead of the current one, with
            // the x sign flipped when the player faces left. That keeps the facing direction.
            ls = playerLs;
            if (elm.transform.localScale.x < 0)
            {
                ls = new Vector2(-ls.x, ls.y);
            }
            // The character is disabled before the wait, so the player cannot move during the
            // fall.
            GameObject.Find("GAME").GetComponent<GAME>().disableCharacter();
        }
        yield return new WaitForSeconds(wait);
        if (isPlayer)
        {
            // Player death is reported before the shrink starts, so the game's death handling runs
            // while the animation plays.
            MortFinal();
        }
        Vector3 lp = elm.transform.position;
        // fp is the full offset from the start to the target, lowered by siTombeDecalageBas.
        // Example: start (2,0), target (0,0), decalage 1 gives fp (-2,-1).
        Vector3 fp = finalpos - elm.transform.position;
        fp = new Vector3(fp.x, fp.y - siTombeDecalageBas, fp.z);
        float ft = 1;
        while (ft >= 0)
        {
            elm.transform.localScale = new Vector2(ls.x * ft, ls.y * ft);
            // Position is lp + fp × (1 − ft) and scale is ls × ft. With the example above, at ft
            // 0.5 the object sits at (1,-0.5) at half size.
            elm.transform.position = new Vector3(lp.x + (fp.x - (fp.x * ft)), lp.y + (fp.y - (fp.y * ft)), lp.z);
            if (!isPlayer)
            {
                if (rotate)
                {
                    // Adds up to 50 degrees of z rotation by the end, on top of the starting
                    // angle.
                    elm.transform.localEulerAngles = new Vector3(lr.x, lr.y, lr.z + ((1 - ft) * 50));
                }
            }
            yield return new WaitForSeconds(0.01f);
            ft -= 0.01f * speed;
        }
        if (isPlayer)
        {
            // The player's scale is restored before hiding, so a reactivated player is not left at
            // zero size.
            elm.transform.localScale = ls;
            elm.SetActive(false);
        }
        else
        {
            elm.SetActive(false);
        }
        // After 0.05 s the object is hidden again if something reactivated it in the meantime.
        yield return new WaitForSeconds(0.05f);
        if (elm.activeSelf)
        {
            elm.SetActive(false);
        }
    }
    /// <summary>
    /// Falling death for platform games: an upward push, gravity scale 8, and every BoxCollider2D
    /// switched off so the body drops through the ground. It is hidden after 5 s. Requires a
    /// Rigidbody2D, and colliders of other shapes stay on.
    /// </summary>
    IEnumerator tombePlateforme(GameObject elm)
    {
        Rigidbody2D rb = elm.GetComponent<Rigidbody2D>();
        rb.AddForce(new Vector2(0, 500));
        rb.gravityScale = 8;
        foreach (BoxCollider2D co in elm.GetComponents<BoxCollider2D>())
        {
            co.enabled = false;
        }
        yield return new WaitForSeconds(5);
        elm.SetActive(false);
    }
    IEnumerator disableLater(GameObject elm, float timeWait)
    {
        yield return new WaitForSeconds(timeWait);
        elm.SetActive(false);
    }
    /// <summary>
    /// Public entry point for killing the player. Also called by tombeAventure and delaisMort.
    /// </summary>
    public void MortFinal()
    {
        GameObject.Find("GAME").GetComponent<GAME>().Mort();
    }
    IEnumerator delaisMort()
    {
        yield return new WaitForSeconds(0.25f);
        MortFinal();
    }
}
