using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.Characters.FirstPerson;

// La part de l'hôte : les scènes que Unity lirait de ses fichiers, construites en code
public static class Scenes
{
    // Le build : MUSEE (0), puis NIVEAU1 (1)
    public static void Ajouter()
    {
        Engine.AddScene("MUSEE", Musee);
        Engine.AddScene("NIVEAU1", Niveau1);
    }

    // Le musée : le joueur à la première personne et un tableau qui mène au niveau 1
    public static void Musee()
    {
        GameObject joueur = new GameObject("FPSController");
        joueur.tag = "Player";
        joueur.transform.position = new Vector3(0f, 1f, 0f);
        GLOBAL global = joueur.AddComponent<GLOBAL>();
        joueur.AddComponent<FirstPersonController>();
        joueur.AddComponent<AudioSource>();
        joueur.AddComponent<Collider>();
        global.Menu = new GameObject("Menu");
        global.BoutonsNiveaux = new GameObject("BoutonsNiveaux");

        GameObject tableau = new GameObject("Tableau");
        tableau.transform.position = new Vector3(0f, 1f, 5f);
        tableau.AddComponent<Renderer>();
        TRIGGERNIVEAU trigger = tableau.AddComponent<TRIGGERNIVEAU>();
        trigger.thePlayer = joueur;
        trigger.tableau = tableau;
        trigger.niveauACharger = "NIVEAU1";
    }

    // Le niveau 1, vue de côté : GAME et son interface, le sol, le joueur, puis les composants le long du chemin
    public static void Niveau1()
    {
        GameObject game = new GameObject("GAME");
        game.AddComponent<GAME>().MusiqueDeJeu = new AudioClip("Musique", 60f);
        GameObject ui = Enfant(game, "UI");
        Enfant(ui, "UiCoeursContainer");
        Enfant(ui, "UiCoeurs");
        GameObject gagne = Enfant(game, "UiGagne");
        Texte(gagne, "UiTemps");
        Texte(gagne, "UiMorts");
        Texte(gagne, "UiScore");
        GameObject bas = Enfant(gagne, "BAS");
        Enfant(bas, "QuitterFinal");
        Enfant(bas, "UiReturn");
        GameObject pause = Enfant(game, "UiPause");
        Enfant(pause, "QuitterNiveau");
        Enfant(pause, "RevenirAuMusée");
        GameObject fond = Enfant(game, "Background");
        fond.AddComponent<CanvasScaler>();
        Enfant(fond, "Image").AddComponent<Image>().sprite = new Sprite(1920f, 1080f);

        GameObject message = new GameObject("UiMessage", typeof(RectTransform));
        Texte(message, "TEXTE");
        Enfant(message, "BG");
        Texte(Enfant(message, "OK"), "TextOK");

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();

        // Le dessus du sol est en y = -0.5, sous les pieds du joueur
        GameObject sol = new GameObject("Sol");
        sol.transform.position = new Vector3(50f, -1f, 0f);
        sol.AddComponent<BoxCollider2D>().size = new Vector2(120f, 1f);

        GameObject joueur = new GameObject("Joueur");
        joueur.tag = "Player";
        joueur.AddComponent<Rigidbody2D>().gravityScale = 3f;
        joueur.AddComponent<BoxCollider2D>();
        joueur.AddComponent<SpriteRenderer>().sprite = new Sprite(1f, 1f);
        joueur.AddComponent<Animator>();
        joueur.AddComponent<PlatformerCharacter2D>();
        joueur.AddComponent<Platformer2DUserControl>();

        Zone("Degat", 3f, 1f).AddComponent<DEGAT>();
        Zone("Vie", 6f, 1f).AddComponent<VIE>();
        Zone("Checkpoint", 9f, 1f).AddComponent<CHECKPOINT>();
        Zone("Mort", 12f, 0.5f).AddComponent<MORT>();
        Zone("Gagne", 18f, 1f).AddComponent<GAGNE>();
    }

    // Un objet d'interface sous son parent
    public static GameObject Enfant(GameObject parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent.transform;
        return go;
    }

    private static void Texte(GameObject parent, string name)
    {
        Enfant(parent, name).AddComponent<Text>();
    }

    // Une zone posée sur le sol, avec son trigger et son image
    public static GameObject Zone(string name, float x, float hauteur)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, hauteur / 2 - 0.5f, 0f);
        BoxCollider2D zone = go.AddComponent<BoxCollider2D>();
        zone.isTrigger = true;
        zone.size = new Vector2(1f, hauteur);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(1f, hauteur);
        return go;
    }
}
