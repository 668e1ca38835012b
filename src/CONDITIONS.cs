using UnityEngine;

/// <summary>
/// Every frame, shows or hides cetObjet from the active states of siLesObjets.
/// </summary>
public class CONDITIONS : MonoBehaviour
{
   public GameObject[] siLesObjets;
   public Types sont;
   public enum Types { TousActivés, TousDésactivés, AuMoinsUnActivé, AuMoinsUnDesactivé }
   private bool conditionsOk;
   private bool conditionsOkKeep;
   private bool compare;
   public AlorsTypes alors;
   public enum AlorsTypes { Activer, Desactiver }

   // action
   public GameObject cetObjet;
   private bool valActive;

   // sound
   public AudioClip jouerSonQuandActive;
   public AudioClip jouerSonQuandDesactive;
   private GameObject thePlayer;

   void Start()
   {
      //détermine la valeur dont on a besoin pour compare au sein de la boucle for
      if (sont == Types.TousActivés || sont == Types.AuMoinsUnActivé)
      {
         // compare is the activeSelf value being counted: true for the "activé" modes, false for
         // the "désactivé" ones.
         compare = true;
      }
      else
         compare = false;

      //détermine la valeur active pour objet (activer ou desactiver?)
      if (alors == AlorsTypes.Activer)
         valActive = true;
      else
         valActive = false;

      GAME theGameScript = GameObject.Find("GAME").GetComponent<GAME>();
      thePlayer = theGameScript.JOUEUR;
   }

   void Update()
   {
      int i = 0;

      //bloque for qui cherche false ou true dans les cases
      for (int c = 0; c < siLesObjets.Length; c++)
      {
         //evite les erreurs de null
         if (siLesObjets[c] == null)
         {
            //un objet détruit compte comme désactivé
            if (compare == false)
            {
               i += 1;
            }
         }
         //check if gameobject is active or not
         else if (siLesObjets[c].activeSelf == compare)
         {
            i += 1;
         }
      }

      //détermine si conditions sont remplies
      if (sont == Types.TousActivés || sont == Types.TousDésactivés)
      {
         // Example: 3 objects, 2 active, TousActivés gives i = 2, not 3, so !valActive. An empty
         // array gives 0 == 0, so the "Tous" modes pass and the "AuMoinsUn" modes fail.
         if (i == siLesObjets.Length)
         {
            conditionsOk = valActive;
         }
         else
         {
            // With Desactiver the result is inverted: met conditions hide cetObjet.
            conditionsOk = !valActive;
         }
      }
      else
      {
         if (i > 0)
         {
            conditionsOk = valActive;
         }
         else
         {
            conditionsOk = !valActive;
         }
      }

      //rend l'objet actif
      cetObjet.SetActive(conditionsOk);

      //plays sound
      if (conditionsOkKeep != conditionsOk)
      {
         if (conditionsOk == true && alors == CONDITIONS.AlorsTypes.Activer)
         {
            if(jouerSonQuandActive != null)
            {
               Debug.Log("playaudio1");
               AudioSource.PlayClipAtPoint(jouerSonQuandActive, thePlayer.transform.position);
            }
         }
         else if (conditionsOk == false && alors == CONDITIONS.AlorsTypes.Desactiver)
         {
            if (jouerSonQuandDesactive != null)
            {
               Debug.Log("playaudio2");
               AudioSource.PlayClipAtPoint(jouerSonQuandDesactive, thePlayer.transform.position);   
            }
         }
         conditionsOkKeep = conditionsOk;
      }
   }
}
