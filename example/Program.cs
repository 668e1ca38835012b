using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Le départ : l'hôte charge le musée, entre dans le niveau 1 par son tableau, le joue jusqu'à la victoire,
// puis revient au musée. Il fait avancer le joueur selon sa vitesse et lui envoie ses contacts ; le reste est
// fait par les scripts du projet.
public static class Program
{
    const float Pas = 0.02f;
    static GameObject s_Joueur;
    static readonly HashSet<BoxCollider2D> s_Dedans = new HashSet<BoxCollider2D>();

    public static void Main()
    {
        Scenes.Ajouter();
        SceneManager.LoadScene(0);
        Engine.Frame(Pas);
        Engine.Frame(Pas);

        // Le joueur s'approche du tableau et le regarde
        GameObject fps = GameObject.Find("FPSController");
        GameObject tableau = GameObject.Find("Tableau");
        fps.transform.position = new Vector3(0f, 1f, 4f);
        fps.transform.rotation = new Quaternion(0f, 0.6f, 0f, 0.8f);
        tableau.SendMessage("OnTriggerEnter", fps.GetComponent<Collider>());
        tableau.GetComponent<Renderer>().isVisible = true;
        Engine.Frame(Pas);
        Engine.Frame(Pas);
        Console.WriteLine("Musée : le joueur est devant le tableau, boutons des niveaux affichés : " + (GameObject.Find("BoutonsNiveaux") != null));
        Touche(KeyCode.Return);
        Engine.Frame(Pas);
        Console.WriteLine("Entrée : scène " + SceneManager.GetActiveScene().name);

        // Le niveau : à droite, jusqu'à la mort, puis de nouveau à droite en sautant les pics
        GAME game = GameObject.Find("GAME").GetComponent<GAME>();
        s_Joueur = game.JOUEUR;
        Jusqua(() => Coeurs() == 3);
        Console.WriteLine("Départ : " + Coeurs() + " cœurs");
        Engine.Press(KeyCode.RightArrow);
        Jusqua(() => Coeurs() == 2);
        Console.WriteLine("Dégât : " + Coeurs() + " cœurs");
        Jusqua(() => Coeurs() == 3);
        Console.WriteLine("Soin : " + Coeurs() + " cœurs");
        Jusqua(() => game.isDead);
        Console.WriteLine("Mort en " + s_Joueur.transform.position);
        Jusqua(() => s_Joueur.activeSelf && !game.isDead);
        Console.WriteLine("Retour au checkpoint en " + s_Joueur.transform.position);
        Jusqua(() => s_Joueur.transform.position.x >= 10f);
        Engine.Press(KeyCode.Space);
        Jusqua(() => game.isWin);
        Engine.Release(KeyCode.Space);
        Engine.Release(KeyCode.RightArrow);
        foreach (string texte in new[] { "UiTemps", "UiMorts", "UiScore" })
        {
            Console.WriteLine(game.transform.Find("UiGagne").Find(texte).GetComponent<Text>().text);
        }

        // Le bouton UiReturn de l'écran de victoire ramène au musée
        game.QuitLevel();
        Engine.Frame(Pas);
        Engine.Frame(Pas);
        Console.WriteLine("Retour : scène " + SceneManager.GetActiveScene().name + ", GLOBAL remet le joueur en " + GameObject.Find("FPSController").transform.position);
    }

    static void Touche(KeyCode touche)
    {
        Engine.Press(touche);
        Engine.Frame(Pas);
        Engine.Release(touche);
        Engine.Frame(Pas);
    }

    // Les cœurs affichés : 128 px chacun
    static int Coeurs()
    {
        return (int)(GameObject.Find("UiCoeurs").GetComponent<RectTransform>().sizeDelta.x / 128);
    }

    // Des images, jusqu'à ce que la condition soit vraie (30 s au plus)
    static void Jusqua(Func<bool> condition)
    {
        for (int i = 0; i < 1500 && !condition(); i++)
        {
            Engine.Frame(Pas);
            if (s_Joueur.activeSelf)
            {
                Bouger();
                Contacts();
            }
        }
        if (!condition())
        {
            throw new InvalidOperationException("Le niveau ne se déroule pas comme prévu");
        }
    }

    // Le joueur suit sa vitesse et la gravité ; le sol l'arrête en y = 0
    static void Bouger()
    {
        Rigidbody2D corps = s_Joueur.GetComponent<Rigidbody2D>();
        Vector3 p = s_Joueur.transform.position + (Vector3)(corps.velocity * Pas);
        corps.velocity = new Vector2(corps.velocity.x, corps.velocity.y - 9.81f * corps.gravityScale * Pas);
        if (p.y <= 0f)
        {
            p.y = 0f;
            corps.velocity = new Vector2(corps.velocity.x, 0f);
        }
        s_Joueur.transform.position = p;
    }

    // OnTriggerEnter2D et OnTriggerExit2D pour les zones que la boîte du joueur touche ou quitte
    static void Contacts()
    {
        BoxCollider2D boite = s_Joueur.GetComponent<BoxCollider2D>();
        foreach (BoxCollider2D zone in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
        {
            Vector3 d = zone.transform.position - s_Joueur.transform.position;
            bool dedans = zone.isTrigger && zone.enabled && Math.Abs(d.x) < (1f + zone.size.x) / 2 && Math.Abs(d.y) < (1f + zone.size.y) / 2;
            if (dedans && s_Dedans.Add(zone))
            {
                Console.WriteLine("Le joueur entre dans " + zone.name);
                zone.gameObject.SendMessage("OnTriggerEnter2D", boite);
            }
            else if (!dedans && s_Dedans.Remove(zone))
            {
                zone.gameObject.SendMessage("OnTriggerExit2D", boite);
            }
        }
    }
}
