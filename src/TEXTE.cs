/*
 * Shows a message through GAME when the player enters the trigger. It hides it after a timer, on a
 * key release, or when the player leaves, chosen by faireDisparaitre. apparaitUneSeuleFois makes
 * the trigger go dead after the first hide; otherwise it can show again on the next entry. Update
 * handles the timer and key modes, and OnTriggerExit2D handles the leave mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TEXTE : MonoBehaviour
{
    public enum disparaitre { avecUnChrono, quandLeJoueurPart, appuiSurUneTouche }
    [TextArea]
    public string message = "Hello World";
    [Header("Type d'apparition/disparition")]
    public bool apparaitUneSeuleFois = true;
    [Header("Si on fait disparaître avec un chrono :")]
    public int tempsAvantDisparition = 1;
    [Header("Si on fait disparaître avec une touche :")]
    public KeyCode toucheDisparition = KeyCode.E;
    public bool bloqueLeJoueur;
    public disparaitre faireDisparaitre;

    private float resteAvantDisparition;
    private bool isActive;
    private bool isDisabled;
    
    private GAME theGameScript;
    private RectTransform theBg;
    private GameObject theOkBtn;
    private Text theText;
    private Text theTextOk;
    private GameObject thePlayer;

    private void Start()
    {
        theGameScript = GameObject.Find("GAME").GetComponent<GAME>();
        // Without a message frame in GAME the component stays inert for the whole scene.
        if (theGameScript.cadreDuMessage == null)
        {
            isDisabled = true;
        }
    }

    public void Update()
    {
        if (!isDisabled && isActive)
        {
            if (faireDisparaitre == disparaitre.avecUnChrono)
            {
                resteAvantDisparition -= Time.deltaTime;
                if (resteAvantDisparition <= 0)
                {
                    isActive = false;
                    theGameScript.hideMessage();
                    // With apparaitUneSeuleFois false, isDisabled stays false and the message can
                    // be shown again on the next entry.
                    isDisabled = apparaitUneSeuleFois;
                }
            }
            else if (faireDisparaitre == disparaitre.appuiSurUneTouche)
            {
                if (Input.GetKeyUp(toucheDisparition))
                {
                    isActive = false;
                    theGameScript.hideMessage();
                    isDisabled = apparaitUneSeuleFois;
                }
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && !isDisabled && !isActive)
        {
            // KeyCode.None is passed unless the message is closed by a key, so only that mode gets
            // a key shown with the message.
            KeyCode key = KeyCode.None;
            if (faireDisparaitre == disparaitre.avecUnChrono)
            {
                resteAvantDisparition = tempsAvantDisparition;
            }
            else if (faireDisparaitre == disparaitre.appuiSurUneTouche)
            {
                key = toucheDisparition;
            }

            theGameScript.showMessage(message, key);
            isActive = true;
            // Blocking is applied only in the timer and key modes.
            if (faireDisparaitre != disparaitre.quandLeJoueurPart && bloqueLeJoueur)
            {
                other.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().bloqueLeJoueur = true;
            }
        }
    }
    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" && isActive && faireDisparaitre == disparaitre.quandLeJoueurPart)
        {
            isActive = false;
            theGameScript.hideMessage();
            isDisabled = apparaitUneSeuleFois;
            // Leaving in the leave mode always clears the player's block flag.
            other.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().bloqueLeJoueur = false;
        }
    }
}
