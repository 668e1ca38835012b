/*
 * Turns CrossPlatformInputManager input into calls to PlatformerCharacter2D.Move: Update only
 * latches a "Jump" press, and FixedUpdate sends the horizontal and vertical axes with that flag,
 * then clears it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets._2D
{
    // Passe le clavier au personnage
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;

        private void Awake()
        {
            m_Character = GetComponent<PlatformerCharacter2D>();
        }

        private void Update()
        {
            // L'appui sur "Jump" est gardé jusqu'au prochain FixedUpdate
            if (!m_Jump)
            {
                m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");
            }
        }

        private void FixedUpdate()
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            m_Character.Move(h, v, m_Jump);
            // Clearing the flag after Move means a press reaches at most one Move call with jump
            // set.
            m_Jump = false;
        }
    }
}
