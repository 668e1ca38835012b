using UnityEngine;

// Le menu pause : MenuOff le ferme
public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        // Le temps et le son reprennent, le menu est caché
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        gameObject.SetActive(false);
    }
}
