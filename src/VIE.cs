/*
 * Health pickup. When the player enters, it plays the sound, asks GAME to heal by 1, and then
 * either hides its sprite for a respawn delay or destroys itself when no respawns are left. 100
 * respawns means unlimited. A player still standing on it when it reappears is healed again from
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class VIE : MonoBehaviour
{
    [Range(1f, 60f)]
    public int tempsAvantDeReapparaitre = 10;
    [Range(0, 100)]
    public int nombreDeReapparitions;
    public AudioClip sonDeSoin;

    private Vector3 PlayerPos;
    private float chronoReapparition;
    private bool doitReapparaitre;
    private bool isColliding;

    private void Update()
    {
        if (doitReapparaitre)
        {
            if (chronoReapparition > 0)
            {
                chronoReapparition -= Time.deltaTime;
            }
            else
            {
                chronoReapparition = 0;
                doitReapparaitre = false;
                // 100 is never decremented, so the pickup respawns forever. Example: 2 gives three
                // heals in total before the object is destroyed.
                if (nombreDeReapparitions != 100)
                {
                    nombreDeReapparitions--;
                }
                GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else if (isColliding)
        {
            // The player is still inside the trigger when the pickup reappears, so they are healed
            // again without re-entering.
            Soigne();
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Entering while hidden does not heal but still marks the player as inside, so the
            // heal happens when the sprite comes back.
            if (!doitReapparaitre)
            {
                PlayerPos = other.transform.position;
                Soigne();
            }
            isColliding = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Keeps the heal sound position current for a heal triggered later from Update.
            PlayerPos = other.transform.position;
            isColliding = false;
        }
    }

    public void Soigne()
    {
        if (sonDeSoin != null)
        {
            AudioSource.PlayClipAtPoint(sonDeSoin, PlayerPos);
        }
        GameObject.Find("GAME").GetComponent<GAME>().Soin(1);
        // With no respawns left, including a starting value of 0, the first heal destroys the
        // pickup.
        if (nombreDeReapparitions > 0)
        {
            chronoReapparition = tempsAvantDeReapparaitre;
            doitReapparaitre = true;
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
