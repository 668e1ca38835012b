/*
 * These xUnit tests drive the GAME component of a Unity level through the Hote helpers. Each test
 * starts from a freshly reset Engine with only the scenes it registers. Time moves only through
 * Engine.Frame, either directly or through Hote.Images at 0.02 s per frame, so every assertion
 * depends on how many frames have run since the last action. The heart count is read from the
 * width of UiCoeurs, which lags behind damage and healing and catches up over later frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

public class GameTests
{
    [Fact]
    public void AuDepartLeNiveauEstPretEnVueDeCote()
    {
        // Hote.Niveau has already run ten frames, two for loading and eight more, so the heart
        // display has caught up with the starting lives.
        GAME game = Hote.Niveau();

        Assert.False(game.vueDuDessus);
        Assert.Equal(3f, game.JOUEUR.GetComponent<Rigidbody2D>().gravityScale);
        RectTransform coeurs = Hote.Ui("UI/UiCoeursContainer").GetComponent<RectTransform>();
        // A width of 640 holds five hearts at 128 px each.
        Assert.Equal(new Vector2(640f, 128f), coeurs.sizeDelta);
        Assert.Equal(256f, coeurs.localPosition.x);
        // Three lives show as a UiCoeurs width of 384 px, which Hote.Coeurs divides by 128.
        Assert.Equal(3f, Hote.Coeurs());
        Assert.False(Hote.Ui("UiGagne").activeSelf);
        Assert.False(Hote.Ui("UiPause").activeSelf);
        Assert.Null(GameObject.Find("UiMessage"));
        Assert.Equal(new Vector2(1920f, 1080f), Hote.Ui("Background/Image").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector2(1920f, 1080f), Hote.Ui("Background").GetComponent<CanvasScaler>().referenceResolution);
        AudioSource musique = game.GetComponent<AudioSource>();
        Assert.True(musique.isPlaying && musique.loop);
        Assert.Equal(0.25f, musique.volume);
        // Le musée est dans le build : les boutons du musée restent, ceux pour quitter le jeu sont cachés
        Assert.True(Hote.Ui("UiPause/RevenirAuMusée").activeSelf);
        Assert.True(Hote.Ui("UiGagne/BAS/UiReturn").activeSelf);
        Assert.False(Hote.Ui("UiPause/QuitterNiveau").activeSelf);
        Assert.False(Hote.Ui("UiGagne/BAS/QuitterFinal").activeSelf);
    }

    [Fact]
    public void SansMuseeLesBoutonsPourQuitterRestent()
    {
        // Only NIVEAU1 is registered here, with no MUSEE scene, and that is what hides the museum
        // buttons and keeps the quit buttons.
        Engine.Reset();
        Engine.AddScene("NIVEAU1", Scenes.Niveau1);
        Hote.Charger("NIVEAU1");

        Assert.False(Hote.Ui("UiPause/RevenirAuMusée").activeSelf);
        Assert.False(Hote.Ui("UiGagne/BAS/UiReturn").activeSelf);
        Assert.True(Hote.Ui("UiPause/QuitterNiveau").activeSelf);
        Assert.True(Hote.Ui("UiGagne/BAS/QuitterFinal").activeSelf);
    }

    [Fact]
    public void LesCoeursSuiventDegatSoinEtMortPuisLeJoueurRevientAuDepart()
    {
        GAME game = Hote.Niveau();
        SpriteRenderer image = game.JOUEUR.GetComponent<SpriteRenderer>();

        game.Degat(2);
        // The display loses hearts gradually: after two frames it shows 2, and after two more it
        // shows 1, so the two lost hearts appear one at a time.
        Hote.Images(2);
        Assert.Equal(2f, Hote.Coeurs());
        Hote.Images(2);
        Assert.Equal(1f, Hote.Coeurs());
        // Invulnérable : le joueur clignote et les dégâts ne comptent pas
        Assert.False(image.enabled);
        game.Degat();
        game.Soin(9);
        Hote.Images(8);
        Assert.Equal(5f, Hote.Coeurs());
        Hote.Images(100);
        // After another 100 frames the blinking has ended and the sprite is shown again.
        Assert.True(image.enabled);

        // The player is moved away from the origin so the test can check that death puts them back
        // at Vector3.zero.
        game.JOUEUR.transform.position = new Vector3(7f, 0f, 0f);
        game.Degat(9);
        // A lethal hit sets isDead at once and blocks the controls until the respawn.
        Assert.True(game.isDead);
        Assert.True(game.JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur);
        Hote.Images(10);
        Assert.Equal(0f, Hote.Coeurs());
        Hote.Images(100);
        Assert.False(game.JOUEUR.activeSelf);
        Assert.Equal(Vector3.zero, game.JOUEUR.transform.position);
        // The respawn comes 65 frames after the reset to the start, with three hearts and the
        // controls unblocked.
        Hote.Images(65);
        Assert.True(game.JOUEUR.activeSelf);
        Assert.False(game.isDead);
        Assert.Equal(3f, Hote.Coeurs());
        Assert.False(game.JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur);
    }

    [Fact]
    public void EchapMetEnPauseEtReprend()
    {
        GAME game = Hote.Niveau();
        AudioSource musique = game.GetComponent<AudioSource>();

        // Hote.Touche presses and releases the key over two frames, so each call toggles the pause
        // once, and the second call below resumes.
        Hote.Touche(KeyCode.Escape);
        Assert.True(Hote.Ui("UiPause").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(musique.isPlaying);

        Hote.Touche(KeyCode.Escape);
        Assert.False(Hote.Ui("UiPause").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(musique.isPlaying);
    }

    [Fact]
    public void LaVictoireDonneLeTempsLesMortsEtLeScore()
    {
        GAME game = Hote.Niveau();
        // This sets a one-minute limit, so the score formula divides by 60 seconds.
        game.tempsPourFinirLeJeu = 1;
        // This counts as the single death on the win screen and costs the 1000 points.
        game.Mort();
        for (int i = 0; i < 4; i++)
        {
            Engine.Frame(1f);
        }
        // Together with the frames run by Hote.Niveau, this gives a counted time of 30.505 s,
        // shown as minutes, seconds and hundredths.
        Engine.Frame(26.325f);

        game.Gagne();
        Assert.True(Hote.Ui("UiGagne").activeSelf);
        Assert.Equal("Temps : 0'30''50", Hote.Texte("UiGagne/UiTemps"));
        Assert.Equal("Nombre de morts : 1", Hote.Texte("UiGagne/UiMorts"));
        // (100 × (60 - 30.505) / 60)² = 2417, moins 1000 par mort
        Assert.Equal("Score : 1417 pts", Hote.Texte("UiGagne/UiScore"));
        Assert.True(Cursor.visible);

        // Après la victoire, plus de dégât ni de pause
        game.Degat(9);
        Hote.Touche(KeyCode.Escape);
        Assert.False(game.isDead);
        Assert.False(Hote.Ui("UiPause").activeSelf);
    }

    [Fact]
    public void AuDelaDuTempsLimiteLeScoreEstNul()
    {
        GAME game = Hote.Niveau();
        // This sets a limit of 90 minutes, or 5400 s, which the win screen shows as 1h30.
        game.tempsPourFinirLeJeu = 90;
        // This one 5400 s frame, added to the loading frames, takes the time past the limit, and
        // the score is then shown as 0, not as a negative number.
        Engine.Frame(5400f);

        game.Gagne();
        Assert.Equal("Temps : Plus de 1h30", Hote.Texte("UiGagne/UiTemps"));
        Assert.Equal("Score : 0 pts", Hote.Texte("UiGagne/UiScore"));
    }

    [Fact]
    public void LeMessageSeDimensionneEtNommeSaTouche()
    {
        GAME game = Hote.Niveau();
        GameObject cadre = game.cadreDuMessage;

        // The frame is sized from the text: TEXTE keeps a width of 450 while its height follows
        // the line count, 47 for two lines and 91 for five below.
        game.showMessage("Une ligne de trente caractères\nDeux", KeyCode.Space);
        Assert.True(cadre.activeSelf);
        Assert.Equal("Une ligne de trente caractères\nDeux", cadre.transform.Find("TEXTE").GetComponent<Text>().text);
        Assert.Equal(new Vector2(450f, 47f), cadre.transform.Find("TEXTE").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector2(320f, 57f), cadre.transform.Find("BG").GetComponent<RectTransform>().sizeDelta);
        GameObject ok = cadre.transform.Find("OK").gameObject;
        Assert.True(ok.activeSelf);
        Assert.Equal("Espace", ok.transform.Find("TextOK").GetComponent<Text>().text);
        Assert.Equal(new Vector2(157f, 36f), ok.GetComponent<RectTransform>().anchoredPosition);

        // An empty message still shows the frame, at a BG size of 120 by 35, and arrow keys are
        // named by a symbol.
        game.showMessage("", KeyCode.UpArrow);
        Assert.Equal("▲", ok.transform.Find("TextOK").GetComponent<Text>().text);
        Assert.Equal(new Vector2(120f, 35f), cadre.transform.Find("BG").GetComponent<RectTransform>().sizeDelta);
        game.showMessage("Cinq\nlignes\net\nplus\nencore", KeyCode.E);
        Assert.Equal("E", ok.transform.Find("TextOK").GetComponent<Text>().text);
        Assert.Equal(new Vector2(450f, 91f), cadre.transform.Find("TEXTE").GetComponent<RectTransform>().sizeDelta);
        // When no key is given, the OK prompt is hidden.
        game.showMessage("Sans touche");
        Assert.False(ok.activeSelf);

        // Blocking is set by hand here to check that hideMessage releases the player as well as
        // hiding the frame.
        game.JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur = true;
        game.hideMessage();
        Assert.False(cadre.activeSelf);
        Assert.False(game.JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur);
    }

    [Fact]
    public void LeMenuRecommenceQuitteLeNiveauOuLeJeu()
    {
        GAME game = Hote.Niveau();

        // The reload is done by the next frame, and the old GAME is destroyed, so Unity's
        // overloaded == reports it as null while a new GAME exists in the reloaded scene.
        game.ResetLevel();
        Hote.Images(1);
        Assert.Equal("NIVEAU1", SceneManager.GetActiveScene().name);
        Assert.True(game == null);
        Assert.NotNull(GameObject.Find("GAME"));

        // Quitté en pause, le niveau rend le temps et le son
        Hote.Touche(KeyCode.Escape);
        // P, pressed while paused, goes back to MUSEE, which exists here because Hote.Niveau
        // registers it.
        Hote.Touche(KeyCode.P);
        Assert.Equal("MUSEE", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);

        Hote.Charger("NIVEAU1");
        game = GameObject.Find("GAME").GetComponent<GAME>();
        // QuitTheGame sets Engine.QuitRequested, which is checked below, and QuitLevel loads
        // MUSEE, which is active one frame later.
        game.QuitTheGame();
        game.QuitLevel();
        Hote.Images(1);
        Assert.Equal("MUSEE", SceneManager.GetActiveScene().name);
        Assert.True(Engine.QuitRequested);
    }
}
