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
        return GameObject.Find("GAME").GetComponent<GAME>();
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
