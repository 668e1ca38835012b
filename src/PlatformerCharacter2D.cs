using UnityEngine;

namespace UnityStandardAssets._2D
{
    /* -------------------------
     * Le personnage du joueur, en vue de côté ou en vue du dessus.
     * Move est appelé par Platformer2DUserControl à chaque FixedUpdate.
     * Le personnage regarde vers la droite quand son localScale.x est positif.
     */
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float maxSpeed = 10f;       // La vitesse maximale
        public float jumpForce = 400f;     // La force du saut

        [HideInInspector]
        public bool vueDuDessus;           // Donné par GAME, puis setGS()
        [HideInInspector]
        public bool bloqueLeJoueur;        // Le joueur ne peut plus bouger
        [HideInInspector]
        public bool freezeX;               // Pour tirer une caisse : l'axe horizontal est ignoré
        [HideInInspector]
        public bool freezeY;               // Pour tirer une caisse : l'axe vertical (et le saut) est ignoré
        [HideInInspector]
        public bool lockFlip;              // Le personnage ne se retourne plus...
        [HideInInspector]
        public bool positiveMove = true;   // ... et regarde vers la droite si vrai, vers la gauche sinon

        public bool m_Grounded;            // Le joueur touche le sol

        const float k_GroundedRadius = .2f; // Le rayon du cercle sous les pieds
        private Rigidbody2D m_Rigidbody2D;
        private float m_GravityScale;       // La gravité propre du corps
        private float m_FeetOffset = .5f;   // La distance entre le centre et les pieds

        private void Awake()
        {
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
            m_GravityScale = m_Rigidbody2D.gravityScale;
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            if (box)
            {
                m_FeetOffset = box.size.y * Mathf.Abs(transform.localScale.y) / 2;
            }
        }

        // Pas de gravité en vue du dessus
        public void setGS()
        {
            m_Rigidbody2D.gravityScale = vueDuDessus ? 0f : m_GravityScale;
        }

        private void FixedUpdate()
        {
            // Vue du dessus : toujours au sol. Vue de côté : un collider solide, autre que le sien, sous les pieds
            m_Grounded = vueDuDessus;
            if (!vueDuDessus)
            {
                Vector2 pieds = new Vector2(transform.position.x, transform.position.y - m_FeetOffset);
                foreach (Collider2D col in Physics2D.OverlapCircleAll(pieds, k_GroundedRadius))
                {
                    if (col.gameObject != gameObject && !col.isTrigger)
                    {
                        m_Grounded = true;
                    }
                }
            }
        }

        public void Move(float move, float vertical, bool jump)
        {
            // Joueur bloqué : comme si aucune touche n'était appuyée
            if (bloqueLeJoueur)
            {
                move = 0f;
                vertical = 0f;
                jump = false;
            }
            if (freezeX)
            {
                move = 0f;
            }
            if (freezeY)
            {
                vertical = 0f;
                jump = false;
            }

            if (vueDuDessus)
            {
                m_Rigidbody2D.velocity = new Vector2(move * maxSpeed, vertical * maxSpeed);
            }
            else
            {
                m_Rigidbody2D.velocity = new Vector2(move * maxSpeed, m_Rigidbody2D.velocity.y);
                if (jump && m_Grounded)
                {
                    m_Grounded = false;
                    m_Rigidbody2D.AddForce(new Vector2(0f, jumpForce));
                }
            }

            // Se tourner dans le sens du mouvement, ou dans le sens imposé
            if (bloqueLeJoueur)
            {
                return;
            }
            bool faceDroite = transform.localScale.x > 0;
            if (lockFlip ? positiveMove != faceDroite : (move > 0 && !faceDroite) || (move < 0 && faceDroite))
            {
                Flip();
            }
        }

        // Le joueur meurt : bloqué et arrêté, jusqu'au respawn de GAME
        public void CharacterDie()
        {
            bloqueLeJoueur = true;
            m_Rigidbody2D.velocity = Vector2.zero;
        }

        private void Flip()
        {
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
