using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects; //tableau des objets gameObject
    public Text text; //le nom du texte du bouton pour changer de caméra
    int m_CurrentActiveObject;//l'index de l'objet actif


    void OnEnable()
    {
        // objects must not be empty. Index 0 is current until NextCamera runs.
        text.text = objects[m_CurrentActiveObject].name; //on affiche le nom de l'objet actif
    }


    public void NextCamera() //le passage à la caméra suivante
    {
        // Wraps to 0 after the last entry: with 3 objects, index 2 goes to 0.
        int nextActiveObject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1; //index de la caméra suivante (retour au début en fin de liste)

        for (int i = 0; i < objects.Length; i++) //on parcourt tous les objets
        {
            // Exactly one object stays active after the loop.
            objects[i].SetActive(i == nextActiveObject); //l'objects i est actif si c’est le prochain objet dans la liste a ce moment de la boucle
                                                         //une seule caméra est active a chaque tours de boucle

        }

        m_CurrentActiveObject = nextActiveObject; //on met a jour l'index de l'objet actif
        text.text = objects[m_CurrentActiveObject].name;//le texte comporte le nom du gameObject actif (si overview caméra overview)
    }
}
