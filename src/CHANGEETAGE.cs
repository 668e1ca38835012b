/*
 * When the player enters the trigger, the player's sprite sorting order is set to etage, which
 * changes its draw order.
 */
using UnityEngine;

public class CHANGEETAGE : MonoBehaviour
{
   public int etage = 2;


   public void OnTriggerEnter2D(Collider2D col)
   {
      if (col.tag == "Player")
      {
         col.GetComponent<SpriteRenderer>().sortingOrder = etage;
      }
   }
}
