/*
 * Ends the level when the player first touches this trigger: it plays the victory sound, stops the
 * music through GAME, and calls GAME.Gagne. With a positive delaisAvantVictoire, the player is
 * frozen and Gagne is called after that many seconds.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets._2D;

public class GAGNE : MonoBehaviour
{
    public AudioClip sonDeVictoire;
    public int delaisAvantVictoire;
    private bool victoireEnCours; // pendant le délai, pour ne gagner qu'une fois

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            GAME gameScript = GameObject.Find("GAME").GetComponent<GAME>();

            if (gameScript.isWin == false && !victoireEnCours)
            {
                Vector3 PlayerPos = other.transform.position;
                if (sonDeVictoire != null)
                {
                    AudioSource.PlayClipAtPoint(sonDeVictoire, PlayerPos);
                }
                gameScript.stopMusique();
                // A delay of zero or less calls Gagne at once, without freezing the player.
                if (delaisAvantVictoire > 0)
                {
                    gameScript.JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur = true;
                    victoireEnCours = true;
                    StartCoroutine(winDelay(gameScript));
                }
                else
                {
                    gameScript.Gagne();
                }
            }
        }
    }

    private IEnumerator winDelay(GAME g)
    {
        yield return new WaitForSeconds(delaisAvantVictoire);
        g.Gagne();
    }
}
