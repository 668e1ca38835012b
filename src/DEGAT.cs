using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DEGAT : MonoBehaviour
{
   private bool isColliding;
   public int nombreDeViesEnMoins = 1;

   // sound
   public AudioClip sonDeCollision;
   private Vector3 PlayerPos;

   void Update()
   {
      // While the player stays inside, damage is retried every frame; chronoInvulnerable limits
      // repeats.
      if (isColliding)
      {
         confirmDegat();
      }
   }

   IEnumerator disableTempChar(GameObject thePlayer)
   {

      thePlayer.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().enabled = false;
      thePlayer.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = false;

      // Scaled wait: 0.25 s of game time, longer if timeScale is below 1.
      yield return new WaitForSeconds(0.25f);

      thePlayer.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().enabled = true;
      thePlayer.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = true;
   }

   private void confirmDegat()
   {
      GAME theGameScript = GameObject.Find("GAME").GetComponent<GAME>();

      // generic stoper (du genre si on a plus de vie on va pas aller plus loin)
      if (theGameScript.isDead)
      {
         // Cleared so Update stops retrying once the player is dead.
         isColliding = false;
         return;
      }

      // needed for respawn and other things like that
      if (theGameScript.chronoInvulnerable == 0)
      {
         theGameScript.Degat(nombreDeViesEnMoins);

         //jouer un son si son de collision
         if(sonDeCollision != null)
         {
            // PlayerPos comes from the last enter or exit, not from the current frame.
            AudioSource.PlayClipAtPoint(sonDeCollision, PlayerPos);
         }

         GameObject thePlayer = theGameScript.JOUEUR;

         // on cree un vecteur de repoussement 
         Vector3 repousse = thePlayer.transform.position - transform.position; // le pose
         repousse.Normalize();

         //désactive les contrôles le temps de la propulsion
         StartCoroutine(disableTempChar(theGameScript.JOUEUR));

         // on reinitialise la velocité du personnage pour qui ne soit pas altéré par une collision avant propulsion
         thePlayer.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
         thePlayer.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

         // on propulse le personnage a l'envers du projectiles
         thePlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(200f * repousse.x, 400f * repousse.y));
      }
   }


   public void OnTriggerEnter2D(Collider2D other)
   {
      if (other.tag == "Player")
      {
         PlayerPos = other.transform.position;
         // Damage on the entry frame, before the per-frame retries in Update start.
         confirmDegat();
         isColliding = true;
      }
   }

   public void OnTriggerExit2D(Collider2D other)
   {
      if (other.tag == "Player")
      {
         PlayerPos = other.transform.position;
         isColliding = false;
      }
   }
}
