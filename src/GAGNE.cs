using System.Collections;
using UnityEngine;
using UnityStandardAssets._2D;

public class GAGNE : MonoBehaviour
{
    public AudioClip sonDeVictoire;
    public int delaisAvantVictoire;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            GAME gameScript = GameObject.Find("GAME").GetComponent<GAME>();

            if (gameScript.isWin == false)
            {
                Vector3 PlayerPos = other.transform.position;
                if (sonDeVictoire != null)
                {
                    AudioSource.PlayClipAtPoint(sonDeVictoire, PlayerPos);
                }
                gameScript.stopMusique();
                if (delaisAvantVictoire > 0)
                {
                    gameScript.JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur = true;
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
