/*
 * Drops a copy of objetAFaireTomber onto whatever triggers this zone. The template is hidden at
 * start. Each qualifying entry clones it at the top edge of the camera, above the collider's x. In
 * top-down view the clone's solid colliders are off while tomberObjet slides it down to the
 * collider's position and shrinks it from double size. In platform view a Rigidbody2D is ensured
 * so gravity drops it. preventdouble blocks further drops and is re-armed after 1 s unless
 * actifUneSeuleFois.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TOMBER : MonoBehaviour
{
    public enum BoutonEnnemiType { LeJoueur, lesEnnemis, Tout }
    public GameObject objetAFaireTomber;
    public BoutonEnnemiType quiActionneLeBouton;
    public bool preventdouble;
    public bool actifUneSeuleFois = true;

    void Start()
    {
        objetAFaireTomber.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!preventdouble)
        {
            // Tout accepts any collider, tagged or not.
            if ((collision.tag == "Player" && quiActionneLeBouton != BoutonEnnemiType.lesEnnemis) || (collision.tag == "Enemy" && quiActionneLeBouton != BoutonEnnemiType.LeJoueur) || quiActionneLeBouton == BoutonEnnemiType.Tout)
            {
                Debug.Log("dedans : " + collision.gameObject);
                preventdouble = true;
                // World point of the screen's top-left corner at the near clip plane. Only its y
                // is used as the spawn height.
                Vector3 topLeftCam = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelHeight, Camera.main.nearClipPlane));

                GameObject go = Instantiate(objetAFaireTomber);
                go.transform.position = new Vector3(collision.transform.position.x, topLeftCam.y, 0);
                go.SetActive(true);
                if (GameObject.Find("GAME").GetComponent<GAME>().vueDuDessus)
                {// Vue du dessus
                    BoxCollider2D[] bcs = go.GetComponents<BoxCollider2D>();
                    CircleCollider2D[] ccs = go.GetComponents<CircleCollider2D>();
                    for (int i = 0; i < bcs.Length; i++)
                    {
                        if (!bcs[i].isTrigger)
                        {
                            bcs[i].enabled = false;
                        }
                    }

                    for (int i = 0; i < ccs.Length; i++)
                    {
                        if (!ccs[i].isTrigger)
                        {
                            ccs[i].enabled = false;
                        }
                    }

                    StartCoroutine(tomberObjet(go.transform, new Vector3(collision.transform.position.x, topLeftCam.y, 0), new Vector3(collision.transform.position.x, collision.transform.position.y, 0), bcs, ccs));
                }
                else
                {// mode plateforme
                    // Platform view relies on the Rigidbody2D's gravity for the fall.
                    if (!go.GetComponent<Rigidbody2D>())
                    {
                        go.AddComponent<Rigidbody2D>();
                    }
                }

                if (!actifUneSeuleFois)
                {
                    StartCoroutine(reenable());
                }
            }
        }
    }
    IEnumerator reenable()
    {
        yield return new WaitForSeconds(1f);
        preventdouble = false;
    }

    /// <summary>
    /// Moves the object in 25 equal steps, one per physics step, from origPos.y to finalPos.y. Its
    /// scale goes from 2× back to 1×. Example: origPos.y 5 and finalPos.y −1 give a segment of
    /// −0.24; at i = 25 y is −1 and the factor 2 − 25/25 is 1. Colliders come back only once it has
    /// landed.
    /// </summary>
    IEnumerator tomberObjet(Transform objet, Vector3 origPos, Vector3 finalPos, BoxCollider2D[] bc, CircleCollider2D[] cc)
    {
        float segment = (finalPos.y - origPos.y) / 25;
        Vector3 origScale = objet.localScale;
        objet.localScale = new Vector3(origScale.x * 2, origScale.y * 2, origScale.z * 2);
        for (float i = 1; i < 26; i++)
        {
            yield return new WaitForFixedUpdate();
            objet.transform.position = new Vector3(objet.transform.position.x, origPos.y + (segment * i), 0);
            objet.localScale = new Vector3(origScale.x * (2 - (i / 25)), origScale.y * (2 - (i / 25)), origScale.z * (2 - (i / 25)));
        }

        for (int i = 0; i < bc.Length; i++)
        {
            bc[i].enabled = true;
        }
        for (int i = 0; i < cc.Length; i++)
        {
            cc[i].enabled = true;
        }
    }
}
