// Stand-in des Standard Assets de Unity que les scripts appellent : l'entrée multiplateforme, qui passe la main à
// Input, et le contrôleur à la première personne, un simple MonoBehaviour que GLOBAL allume et éteint.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
    }
}
