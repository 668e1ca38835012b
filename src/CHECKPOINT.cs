/*
 * A checkpoint flag that swaps between an off sprite and an on sprite. The first time the player
 * touches it, it shows the on sprite, registers itself with GAME.CheckPoint and plays an optional
 * sound at the player's position. DesactivateCheckPoint returns it to the off state unless it is
 * the object passed in, which lets it be triggered again.
 */
using UnityEngine;

public class CHECKPOINT : MonoBehaviour
{
   private bool isActive;

   // var for drapeau
   public Sprite drapeauOn;
   public Sprite drapeauOff;

   // var for audio
   public AudioClip sonDActivation;


   void Start()
   {
      // initiate drapeaux if null
      if (drapeauOn == null && GetComponent<SpriteRenderer>())
      {
         drapeauOn = GetComponent<SpriteRenderer>().sprite;
      }
      if (drapeauOff == null && GetComponent<SpriteRenderer>())
      {
         drapeauOff = GetComponent<SpriteRenderer>().sprite;
      }
      if (GetComponent<SpriteRenderer>())
      {
         GetComponent<SpriteRenderer>().sprite = drapeauOff;
      }
   }

   public void OnTriggerEnter2D(Collider2D other)
   {
      if (other.tag == "Player" && isActive == false)
      {
         isActive = true;

         ActivateCheckPoint();

         Vector3 PlayerPos = other.transform.position;
         //jouer un son si son d'activation
         if (sonDActivation != null)
         {
            AudioSource.PlayClipAtPoint(sonDActivation, PlayerPos);
         }
      }
   }

   public void ActivateCheckPoint()
   {
      // change sprite
      if (GetComponent<SpriteRenderer>())
      {
         GetComponent<SpriteRenderer>().sprite = drapeauOn;
      }
      GameObject.Find("GAME").GetComponent<GAME>().CheckPoint(gameObject);
   }

   public void DesactivateCheckPoint(GameObject elm)
   {
      // The checkpoint passed in is the one that stays active, and every other one resets.
      if (elm != gameObject)
      {
         GetComponent<SpriteRenderer>().sprite = drapeauOff;
         isActive = false;
      }
   }
}
