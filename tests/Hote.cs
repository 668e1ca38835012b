using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Le stand-in est statique : un essai à la fois
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Ce que fait l'hôte pour les essais : le build de l'exemple chargé, et des images
public static class Hote
{
    // Le musée et le niveau 1 de l'exemple, que `ajout` complète comme un concepteur ; le niveau est chargé et démarré
    public static GAME Niveau(Action ajout = null)
    {
        Engine.Reset();
        Engine.AddScene("MUSEE", Scenes.Musee);
        Engine.AddScene("NIVEAU1", () =>
        {
            Scenes.Niveau1();
            ajout?.Invoke();
        });
        Charger("NIVEAU1");
        // Les cœurs rattrapent les vies du début
        Images(8);
        GAME game = GameObject.Find("GAME").GetComponent<GAME>();
        Joueur = game.JOUEUR;
        return game;
    }

    public static GameObject Joueur { get; private set; }

    // Les contacts du joueur, comme les enverrait le moteur physique
    public static void Entre(GameObject zone)
    {
        zone.SendMessage("OnTriggerEnter2D", Joueur.GetComponent<BoxCollider2D>());
    }

    public static void Sort(GameObject zone)
    {
        zone.SendMessage("OnTriggerExit2D", Joueur.GetComponent<BoxCollider2D>());
    }

    // Les cœurs affichés : 128 px chacun
    public static float Coeurs()
    {
        return Ui("UI/UiCoeurs").GetComponent<RectTransform>().sizeDelta.x / 128;
    }

    // Un objet de l'interface de GAME, par son chemin
    public static GameObject Ui(string chemin)
    {
        Transform t = GameObject.Find("GAME").transform;
        foreach (string nom in chemin.Split('/'))
        {
            t = t.Find(nom);
        }
        return t.gameObject;
    }

    public static string Texte(string chemin)
    {
        return Ui(chemin).GetComponent<UnityEngine.UI.Text>().text;
    }

    // Le build de l'exemple, avec le musée que `ajout` complète ; le musée est chargé et démarré
    public static GLOBAL Musee(Action ajout = null)
    {
        Engine.Reset();
        Engine.AddScene("MUSEE", () =>
        {
            Scenes.Musee();
            ajout?.Invoke();
        });
        Engine.AddScene("NIVEAU1", Scenes.Niveau1);
        Charger("MUSEE");
        return GameObject.Find("FPSController").GetComponent<GLOBAL>();
    }

    public static void Charger(string scene)
    {
        SceneManager.LoadScene(scene);
        Images(2);
    }

    public static void Images(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame(0.02f);
        }
    }

    // Appuyer puis lâcher
    public static void Touche(KeyCode touche)
    {
        Engine.Press(touche);
        Images(1);
        Engine.Release(touche);
        Images(1);
    }
}
