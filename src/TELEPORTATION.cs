/*
 * Teleports the player with a squash effect. On entry the player is blocked and the sound plays at
 * the destination. The x scale then shrinks to 0, the player moves to the destination, the scale
 * grows back, and the player is unblocked. percentAct runs from 1 to 0 and back at
 * vitesseDeTeleportation / 10 per second. The default 50 gives 5 per second, so each half takes
 * about 0.2 s.
 */
using UnityEngine;

public class TELEPORTATION : MonoBehaviour
{
    public GameObject destination;
    public int vitesseDeTeleportation = 50;
    public AudioClip sonAJouer;

    private Transform thePlayer;
    private float percentAct = 1;
    bool playAnim;
    bool playFin;
    /// <summary>
    /// The player's x scale at entry, sign included, so facing is kept when the scale is restored.
    /// </summary>
    float origX = 1;
    
    void Update()
    {
        if (playAnim) {
            playFin = false;
            percentAct -= Time.deltaTime * vitesseDeTeleportation / 10;
            if (percentAct > 0) {
                thePlayer.localScale = new Vector3(origX * percentAct, thePlayer.localScale.y, thePlayer.localScale.z);
            }
            else {
                percentAct = 0;
                playFin = true;
                playAnim = false;
                // The player moves only once fully flattened, then the grow phase starts on the
                // next frame.
                thePlayer.position = destination.transform.position;
                thePlayer.localScale = new Vector3(0, thePlayer.localScale.y, thePlayer.localScale.z);
            }
        }
        else if (playFin) {
            playAnim = false;
            percentAct += Time.deltaTime * vitesseDeTeleportation / 10;
            if (percentAct < 1) {
                thePlayer.localScale = new Vector3(origX * percentAct, thePlayer.localScale.y, thePlayer.localScale.z);
            }
            else {
                playFin = false;
                thePlayer.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().bloqueLeJoueur = false;
                thePlayer.localScale = new Vector3(origX, thePlayer.localScale.y, thePlayer.localScale.z);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // A new entry is ignored while either phase runs, so one teleport cannot restart another.
        if ((col.tag == "Player") && (destination != null) && (!playAnim && !playFin)) {
            col.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().bloqueLeJoueur = true;
            thePlayer = col.transform;
            origX = thePlayer.localScale.x;
            if (sonAJouer != null)
            {
                AudioSource.PlayClipAtPoint(sonAJouer, destination.transform.position);
            }
            playAnim = true;
        }
    }
}
