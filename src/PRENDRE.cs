/*
 * Lets the player carry this object. Standing near it on the ground and releasing the key attaches
 * it to the player: it is snapped to the player's x, drawn above them, made kinematic and has its
 * solid box colliders off. The next release, leaving the ground, being blocked, death or a win
 * drops it back under its original parent. GAME.isPull is shared with TIRERCAISSE, so only one
 * object is carried or pulled at a time. Update rebuilds the interaction prompt every frame
 * through showMessage and hideMessage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PRENDRE : MonoBehaviour
{
    public KeyCode touchePourPrendre = KeyCode.E;
    public string messagePrendre = "Prendre";
    public string messageLacher = "Lacher";

    private bool isNear;
    private bool isTaken;
    private bool isMessageShow;
    private bool isMessageShowed;
    private Transform leParent;
    private Transform leJoueur;
    private GAME gameScript;
    private UnityStandardAssets._2D.PlatformerCharacter2D PC2D;
    [HideInInspector]
    public List<BoxCollider2D> colliders;
    private bool positiveMove = true;
    private int oldLayer;
    private int newLayer;
    private bool isRb;

    private void Start()
    {
        // An empty text in the inspector falls back to the default prompt.
        if (messagePrendre == "")
        {
            messagePrendre = "Prendre";
        }
        if (messageLacher == "")
        {
            messageLacher = "Lacher";
        }

        // The original parent, restored whenever the object is dropped.
        leParent = this.transform.parent;
        gameScript = GameObject.Find("GAME").GetComponent<GAME>();
        leJoueur = gameScript.JOUEUR.transform;
        PC2D = leJoueur.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>();

        BoxCollider2D[] bcs = GetComponents<BoxCollider2D>();
        bool foundTrigger = false;
        // Trigger boxes only detect the player nearby. Solid boxes go into colliders so they can
        // be switched off while carried.
        for (int i = 0; i < bcs.Length; i++)
        {
            if (bcs[i].isTrigger)
            {
                foundTrigger = true;
            }
            else
            {
                colliders.Add(bcs[i]);
            }
        }

        // With no trigger on the object, one is added and made 0.2 larger on each axis than its
        // initial size, so the player overlaps it before touching the solid box.
        if (!foundTrigger)
        {
            BoxCollider2D bc = this.gameObject.AddComponent<BoxCollider2D>();
            bc.isTrigger = true;
            bc.size = new Vector2(bc.size.x + 0.2f, bc.size.y + 0.2f);
        }
        oldLayer = GetComponent<SpriteRenderer>().sortingOrder;
        // One above the player's sorting order, so the carried object is drawn in front of the
        // player.
        newLayer = leJoueur.GetComponent<SpriteRenderer>().sortingOrder + 1;
        if (GetComponent<Rigidbody2D>())
        {
            isRb = true;
        }
    }

    private void Update()
    {
        // The body goes back to Dynamic each frame unless the carried branch below makes it
        // Kinematic.
        RigidbodyType2D changeRbType = RigidbodyType2D.Dynamic;
        isMessageShow = false;
        bool isJust = false;
        // Pickup needs proximity, ground contact, an unblocked player, and no other object already
        // carried or pulled.
        if (!isTaken && isNear && PC2D.m_Grounded && !PC2D.bloqueLeJoueur && !gameScript.isPull)
        {
            Vector3 vec = leJoueur.position - this.transform.position;
            // Acts on key release. isJust stops that same release from also counting as a drop in
            // the check below.
            if (Input.GetKeyUp(touchePourPrendre))
            {
                isTaken = true;
                this.transform.parent = leJoueur;
                gameScript.isPull = true;
                if (vec.x < 0)
                {
                    positiveMove = false;
                }
                else
                {
                    positiveMove = true;
                }
                isMessageShow = false;
                isMessageShowed = true;
                isJust = true;
                // Only x is snapped to the player, and the object keeps its own height.
                this.transform.position = new Vector2(leJoueur.position.x, this.transform.position.y);
                GetComponent<SpriteRenderer>().sortingOrder = newLayer;
            }
            else
            {
                isMessageShow = true;
                isMessageShowed = true;
            }
        }

        if (isTaken)
        {
            changeRbType = RigidbodyType2D.Kinematic;
            // Any of these ends the carry. The key is ignored on the frame of pickup thanks to
            // isJust.
            if (!PC2D.m_Grounded || PC2D.bloqueLeJoueur || gameScript.isDead || gameScript.isWin || (Input.GetKeyUp(touchePourPrendre) && !isJust))
            {
                isTaken = false;
            }
            if (!isTaken)
            {
                this.transform.parent = leParent;
                changeRbType = RigidbodyType2D.Dynamic;
                gameScript.isPull = false;
                GetComponent<SpriteRenderer>().sortingOrder = oldLayer;
            }
        }

        if (isRb)
        {
            // Only objects that had a Rigidbody2D at Start get their body type switched.
            GetComponent<Rigidbody2D>().bodyType = changeRbType;
        }

        foreach(BoxCollider2D bc in colliders)
        {
            bc.enabled = !isTaken;
        }

        // Shows the drop prompt while carrying and the pickup prompt while near. isMessageShowed
        // makes hideMessage run once when neither applies, not every frame.
        if (isMessageShow || isTaken)
        {
            isMessageShowed = true;
            if (isTaken)
            {
                gameScript.showMessage(messageLacher, touchePourPrendre, gameObject);
            }
            else
            {
                gameScript.showMessage(messagePrendre, touchePourPrendre, gameObject);
            }
        }
        else
        {
            if (isMessageShowed)
            {
                isMessageShowed = false;
                gameScript.hideMessage();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isNear = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isNear = false;
        }
    }

    /// <summary>
    /// If the object is disabled while carried, this undoes the carry so isPull, parent, layer and
    /// colliders are not left in the carried state. isTaken is false by the collider loop, so the
    /// colliders come back on.
    /// </summary>
    private void OnDisable()
    {
        if (isTaken)
        {
            isTaken = false;
            this.transform.parent = leParent;
            gameScript.isPull = false;
            GetComponent<SpriteRenderer>().sortingOrder = oldLayer;
            if (isRb)
            {
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }

            foreach (BoxCollider2D bc in colliders)
            {
                bc.enabled = !isTaken;
            }

            isMessageShowed = false;
            gameScript.hideMessage();
        }
    }
}
