/*
 * Lets the player pull or push this crate while holding a key, when standing beside it on the
 * ground. The angle from the crate to the player picks the side. It also sets which axis the
 * player is locked to (PC2D.freezeX or freezeY) and the direction flag positiveMove. While held
 * the crate is parented to the player and kinematic, and flipping is locked. It is released when
 * the key is let go, the player leaves the ground or is blocked, jumps in Aventure, dies or wins.
 * GAME.isPull is shared with PRENDRE to allow one held object at a time.
 */
using UnityEngine;

public class TIRERCAISSE : MonoBehaviour
{
    public KeyCode toucheMaintien = KeyCode.E;
    public string message = "Tirer";
    public int hauteurJoueur = 20;

    private Transform leJoueur;
    private Transform leParent;
    private GAME gameScript;
    private bool isNear;
    private bool isPressed;
    UnityStandardAssets._2D.PlatformerCharacter2D PC2D;
    private bool positiveMove = true;
    private Rigidbody2D origRigidBody;
    private bool is4Axis;
    private bool isMessageShow;
    private bool isMessageShowed;
    private bool freezeX;
    private bool freezeY;

    private void Start()
    {
        leParent = this.transform.parent;
        gameScript = GameObject.Find("GAME").GetComponent<GAME>();
        leJoueur = gameScript.JOUEUR.transform;
        // The top-down view works on four sides. The side view only pulls horizontally, so Y is
        // frozen.
        if (gameScript.vueDuDessus)
        {
            is4Axis = true;
        }
        else
        {
            freezeY = true;
        }
        
        // A trigger is always added, 0.2 larger than its initial size on each axis, to detect the
        // player next to the solid crate.
        BoxCollider2D bc = this.gameObject.AddComponent<BoxCollider2D>();
        bc.isTrigger = true;
        bc.size = new Vector2(bc.size.x + 0.2f, bc.size.y + 0.2f);

        PC2D = leJoueur.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>();
    }

    private void Update()
    {
        RigidbodyType2D changeRbType = RigidbodyType2D.Dynamic;
        isMessageShow = false;
        if (isNear && !isPressed && !PC2D.bloqueLeJoueur && PC2D.m_Grounded && !gameScript.isPull)
        {
            Vector3 vec = leJoueur.transform.position - this.transform.position;
            // Degrees in the range −180 to 180: 0 means the player is to the right of the crate,
            // 90 above it, 180 to its left.
            float angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;

            bool isInZone = false;
            positiveMove = true;
            int marge = hauteurJoueur;
            // Side view: the angle is folded to 0–180. The margin grows by 10 when the player is
            // below the crate's centre. Example: vec (1, 0.2) gives about 11.3°, under the default
            // 20, so the player is on the right side and positiveMove is false.
            if (!is4Axis)
            {
                freezeY = true;
                if (angle < 0)
                {
                    angle = -angle;
                    marge += 10;
                }
                if (angle < marge)
                {
                    isInZone = true;
                    positiveMove = false;
                }
                else if (180 - angle < marge)
                {
                    isInZone = true;
                }
            }
            else
            {
                // Top-down view with margin 10: 80°–100° means above or below and freezes X, with
                // positiveMove false when above. 140°–170° means the left side and 10°–40° the
                // right side, and both freeze Y.
                marge = 10;
                freezeX = false;
                freezeY = false;
                float change = angle;
                if (change < 0)
                {
                    change = -change;
                }
                if (change < 90 + marge && change > 90 - marge)
                {
                    isInZone = true;
                    freezeX = true;
                    if (angle > 0)
                    {
                        positiveMove = false;
                    }
                }
                else if (change > 150 - marge && change < 180 - marge)
                {
                    isInZone = true;
                    freezeY = true;
                }
                else if (change > marge && change < marge + 30)
                {
                    isInZone = true;
                    freezeY = true;
                    positiveMove = false;
                }
            }

            if (isInZone)
            {
                // Unlike PRENDRE, this needs the key held, not released.
                if (Input.GetKey(toucheMaintien))
                {
                    isPressed = true;
                    // Clearing isNear means a new grab needs a fresh trigger entry after release.
                    isNear = false;
                    this.transform.parent = leJoueur;
                    PC2D.freezeX = freezeX;
                    PC2D.freezeY = freezeY;
                    PC2D.positiveMove = positiveMove;
                    gameScript.isPull = true;
                }
                else
                {
                    isMessageShow = true;
                    isMessageShowed = true;
                }
            }
        }

        if (isPressed)
        {
            changeRbType = RigidbodyType2D.Kinematic;
            if (!Input.GetKey(toucheMaintien))
            {
                isPressed = false;
            }
            else if (!PC2D.m_Grounded || PC2D.bloqueLeJoueur || (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Jump") && gameScript.typeDeJeu == GAME.GameType.Aventure) || gameScript.isDead || gameScript.isWin)
            {
                isPressed = false;
            }
            // The player cannot turn around while holding the crate.
            PC2D.lockFlip = isPressed;
            if (!isPressed)
            {
                this.transform.parent = leParent;
                changeRbType = RigidbodyType2D.Dynamic;
                PC2D.freezeX = false;
                PC2D.freezeY = false;
                PC2D.positiveMove = true;
                gameScript.isPull = false;
            }
        }

        // The crate must have a Rigidbody2D. Its type is set every frame: Kinematic while held,
        // Dynamic otherwise.
        GetComponent<Rigidbody2D>().bodyType = changeRbType;

        if (isMessageShow)
        {
            isMessageShowed = true;
            gameScript.showMessage(message, toucheMaintien, gameObject);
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
    /// Undoes the hold if the crate is disabled mid-pull, so the player's freezes, direction and
    /// flip lock are not left set.
    /// </summary>
    private void OnDisable()
    {
        if (isMessageShow)
        {
            isMessageShowed = false;
            gameScript.hideMessage();
        }
        if (isPressed)
        {
            this.transform.parent = leParent;
            PC2D.freezeX = false;
            PC2D.freezeY = false;
            PC2D.positiveMove = true;
            gameScript.isPull = false;
            PC2D.lockFlip = false;
        }
    }
}
