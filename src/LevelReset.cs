/*
 * Clicking the UI element holding this component reloads, by name, the first scene in the
 * loaded-scene list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelReset : MonoBehaviour, IPointerClickHandler // Cf. Ui System de Unity
{
    public void OnPointerClick(PointerEventData data)
    {
        // GetSceneAt(0) indexes currently loaded scenes, not build settings, so it can differ from
        // the active scene.
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }

    void Update()
    {
    }
}
