/*
 * Shows a hidden object when the player enters this trigger and hides it again on one of three
 * conditions: a key is released, a real-time timer runs out, or the player leaves the trigger.
 * While the object is shown, the game can be paused (timeScale 0) or the player's movement
 * blocked. Reprendre is the one exit path for all three conditions. It clears isActive, hides the
 * object, sets timeScale back to 1 and unblocks the player. isActive keeps the display from
 * restarting while it is already showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class APPARAITRE : MonoBehaviour
{
   [Header("Que fait-on apparaître ?")]
   public GameObject objetAAfficher;

   [Header("Type d'apparition/disparition")]
   public nbApparitions apparaitUneSeuleFois;
   public actionAfficher action;
   public disparait commentLeMessageDisparait;
   public enum actionAfficher { metLeJeuEnPause, bloqueLeJoueur, neFaitRien }
   public enum nbApparitions { oui, non }
   public enum disparait { appuiSurUneTouche, avecUnChrono, quandLeJoueurPart}

   [Header("Si on fait disparaitre avec une touche...")]
   public KeyCode quelleTouche = KeyCode.E;

   [Header("Si on fait disparaitre avec un chrono...")]
   public int combienDeTemps = 10;

   //private
   private GAME theGameScript;
   private bool isActive;
   private bool isDisabled;


   void Start()
   {
      theGameScript = GameObject.Find("GAME").GetComponent<GAME>();

      objetAAfficher.SetActive(false);

      // let quandLeJoueurPart if there isn't defined how to disappear
      if (commentLeMessageDisparait == APPARAITRE.disparait.appuiSurUneTouche && quelleTouche == KeyCode.None)
      {
         commentLeMessageDisparait = APPARAITRE.disparait.quandLeJoueurPart;
      }
   }

   public void Update()
   {
      // Update still runs every frame while timeScale is 0, so a key release can end a pause.
      if (isActive == true && commentLeMessageDisparait == APPARAITRE.disparait.appuiSurUneTouche && Input.GetKeyUp(quelleTouche))
         {
            Reprendre();
         }
   }

   public void OnTriggerEnter2D(Collider2D other)
   {
      if (other.tag == "Player" && isActive == false && isDisabled == false)
      {
         objetAAfficher.SetActive(true);
         isActive = true;
         if (apparaitUneSeuleFois == APPARAITRE.nbApparitions.oui)
         {
            // isDisabled is never reset, so in one-shot mode any later entry is ignored, even
            // after the object has been hidden.
            isDisabled = true;
         }

         // Pausing and blocking are skipped in leave-the-zone mode, because that mode only ends
         // when the player moves out of the trigger.
         if (action == APPARAITRE.actionAfficher.metLeJeuEnPause && commentLeMessageDisparait != APPARAITRE.disparait.quandLeJoueurPart)
         {
            Time.timeScale = 0;
         }
         else if (action == APPARAITRE.actionAfficher.bloqueLeJoueur && commentLeMessageDisparait != APPARAITRE.disparait.quandLeJoueurPart)
         {
            theGameScript.JOUEUR.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().bloqueLeJoueur = true;
         }

         if (commentLeMessageDisparait == APPARAITRE.disparait.avecUnChrono)
         {
            StartCoroutine(chrono());
         }
      }
   }

   public void OnTriggerExit2D(Collider2D other)
   {
      if (other.tag == "Player" && isActive == true && commentLeMessageDisparait == APPARAITRE.disparait.quandLeJoueurPart)
      {
         Reprendre();
      }
   }

   IEnumerator chrono()
   {
      // The real-time wait keeps counting while timeScale is 0. With a scaled wait, a paused timer
      // would never end.
      yield return new WaitForSecondsRealtime(combienDeTemps);
      Reprendre();
   }

   public void Reprendre()
   {
      isActive = false;

      objetAAfficher.SetActive(false);
      // The time scale is reset to 1 whatever the chosen action, so calling this also ends any
      // pause that is in effect.
      Time.timeScale = 1;
      if (action == APPARAITRE.actionAfficher.bloqueLeJoueur)
      {
         theGameScript.JOUEUR.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().bloqueLeJoueur = false;
      }
   }
}
