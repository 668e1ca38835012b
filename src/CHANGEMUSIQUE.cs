/*
 * Swaps the GAME object's current music for laMusique when the player enters the trigger. It can
 * switch back to the music captured in Start, either on leaving the zone, when the track ends, or
 * after combienDeTemps seconds. The last two use a countdown in reste, which Update decreases.
 */
using UnityEngine;

public class CHANGEMUSIQUE : MonoBehaviour
{
   public AudioClip laMusique;
   public reset revenirAuSonOriginal;
   public enum reset { non, quandOnQuitteLaZone, aLaFinDuMorceau, auBoutDUnMoment }

   [Header("Si on revient au son original au bout d'un moment")]
   public int combienDeTemps = 10;

   private float reste;
   private bool isActive;
   private AudioClip origAudio;
   private GAME theGameScript;

   void Start()
   {
      theGameScript = GameObject.Find("GAME").GetComponent<GAME>();
      origAudio = theGameScript.MusiqueDeJeu;
   }

   private void Update()
   {
      // Casting to int selects aLaFinDuMorceau (2) and auBoutDUnMoment (3), the two modes with a
      // countdown. Example: a 30-second track gives reste = 30, which reaches 0 after 30 seconds
      // of scaled time.
      if ((int)revenirAuSonOriginal > 1 && isActive == true)
      {
         reste -= Time.deltaTime;
         if (reste <= 0)
         {
            desactiverSon();
         }
      }
   }

   public void OnTriggerEnter2D(Collider2D other)
   {
      if (other.tag == "Player" && isActive == false)
      {
         activerSon();
      }
   }

   public void OnTriggerExit2D(Collider2D other)
   {
      if (other.tag == "Player" && isActive == true && revenirAuSonOriginal == reset.quandOnQuitteLaZone)
      {
         desactiverSon();
      }
   }

   private void activerSon()
   {
      theGameScript.MusiqueDeJeu = laMusique;
      theGameScript.playMusique();
      isActive = true;

      // if musique-parameters
      if (revenirAuSonOriginal == reset.aLaFinDuMorceau)
      {
         reste = laMusique.length;
      }
      else if (revenirAuSonOriginal == reset.auBoutDUnMoment)
      {
         reste = combienDeTemps;
      }
   }

   private void desactiverSon()
   {
      // In mode non, isActive stays true, so the new music remains and the zone never triggers
      // again.
      if (revenirAuSonOriginal != CHANGEMUSIQUE.reset.non)
      {
         theGameScript.MusiqueDeJeu = origAudio;
         theGameScript.playMusique();
         isActive = false;
      }
   }
}
