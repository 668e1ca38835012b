/*
 * Exercises each level component by building it into a level through Hote.Niveau, whose lambda
 * creates objects and sets fields on freshly added components before the level runs. Each test
 * then drives the player in and out of trigger zones, sends messages, presses keys and steps
 * frames, and asserts on visible state: active flags, sprites, velocities, hearts and GAME flags.
 * Timings are checked on both sides of a threshold: a one-second delay is still pending after 49
 * frames and over after 51, which matches a 0.02 s step. The static PC2D shortcut and the Ennemi
 * helper are shared by several tests. Within a test the order of calls matters, because later
 * assertions depend on the state left by earlier ones.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

// Les composants du niveau, posés dans le niveau 1 de l'exemple comme le ferait un concepteur
public class ComposantsTests
{
    /// <summary>
    /// Looked up again on every read, so it always follows whatever object Hote.Joueur holds in the
    /// running test.
    /// </summary>
    static PlatformerCharacter2D PC2D { get { return Hote.Joueur.GetComponent<PlatformerCharacter2D>(); } }

    [Fact]
    public void APPARAITREMontreLObjetEtBloqueLeJoueurJusquALaTouche()
    {
        GameObject panneau = null, zone = null;
        Hote.Niveau(() =>
        {
            panneau = new GameObject("Panneau");
            zone = Scenes.Zone("Zone", 30f, 1f);
            APPARAITRE a = zone.AddComponent<APPARAITRE>();
            a.objetAAfficher = panneau;
            a.action = APPARAITRE.actionAfficher.bloqueLeJoueur;
            a.apparaitUneSeuleFois = APPARAITRE.nbApparitions.oui;
        });
        // The panel is created active but is expected hidden once the level has run, before the
        // player comes near.
        Assert.False(panneau.activeSelf);

        Hote.Entre(zone);
        Assert.True(panneau.activeSelf);
        // In blocking mode the character's bloqueLeJoueur flag is raised while the panel shows,
        // and one press of E must both hide the panel and clear the flag.
        Assert.True(PC2D.bloqueLeJoueur);
        Hote.Touche(KeyCode.E);
        Assert.False(panneau.activeSelf);
        Assert.False(PC2D.bloqueLeJoueur);

        // With apparaitUneSeuleFois set to oui, leaving and entering again must not bring the
        // panel back.
        Hote.Sort(zone);
        Hote.Entre(zone);
        Assert.False(panneau.activeSelf);
    }

    [Fact]
    public void APPARAITREEnPauseSeFermeAuChronoEtSansToucheQuandLeJoueurPart()
    {
        GameObject panneau = null, zone = null, autre = null, seconde = null;
        Hote.Niveau(() =>
        {
            panneau = new GameObject("Panneau");
            zone = Scenes.Zone("Zone", 30f, 1f);
            APPARAITRE a = zone.AddComponent<APPARAITRE>();
            a.objetAAfficher = panneau;
            a.commentLeMessageDisparait = APPARAITRE.disparait.avecUnChrono;
            a.combienDeTemps = 1;
            autre = new GameObject("Autre");
            seconde = Scenes.Zone("Seconde", 40f, 1f);
            a = seconde.AddComponent<APPARAITRE>();
            a.objetAAfficher = autre;
            // KeyCode.None is the value that selects the no-key case checked at the end of this
            // test.
            a.quelleTouche = KeyCode.None;
        });

        Hote.Entre(zone);
        // The timed panel pauses the game with a time scale of 0, yet its one-second chrono still
        // ends between frame 49 and frame 51, so the wait cannot depend on scaled time.
        Assert.Equal(0f, Time.timeScale);
        Hote.Images(49);
        Assert.True(panneau.activeSelf);
        Hote.Images(2);
        Assert.False(panneau.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Sans touche, le message part avec le joueur, et le jeu n'est pas mis en pause
        Hote.Entre(seconde);
        Assert.True(autre.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Hote.Sort(seconde);
        Assert.False(autre.activeSelf);
    }

    [Fact]
    public void CHANGEETAGEMetLeJoueurAuPlanDonne()
    {
        GameObject zone = null;
        Hote.Niveau(() => zone = Scenes.Zone("Zone", 30f, 1f).AddComponent<CHANGEETAGE>().gameObject);

        Hote.Entre(zone);
        // No field is set on the component, so the sortingOrder of 2 comes from its own defaults.
        Assert.Equal(2, Hote.Joueur.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void CHANGEMUSIQUEChangeLaMusiqueJusquALaSortie()
    {
        AudioClip air = new AudioClip("Air", 30f);
        GameObject zone = null;
        GAME game = Hote.Niveau(() =>
        {
            zone = Scenes.Zone("Zone", 30f, 1f);
            CHANGEMUSIQUE c = zone.AddComponent<CHANGEMUSIQUE>();
            c.laMusique = air;
            c.revenirAuSonOriginal = CHANGEMUSIQUE.reset.quandOnQuitteLaZone;
        });
        // Music plays through the AudioSource on the GAME object, and its clip before entry is
        // kept so the test can check that it is restored on exit.
        AudioSource source = game.GetComponent<AudioSource>();
        AudioClip original = source.clip;

        Hote.Entre(zone);
        Assert.Same(air, source.clip);
        Assert.True(source.isPlaying);
        Hote.Sort(zone);
        Assert.Same(original, source.clip);
    }

    [Fact]
    public void CHANGEMUSIQUEReprendLaMusiqueALaFinDuMorceauOuJamais()
    {
        GameObject morceau = null, toujours = null;
        GAME game = Hote.Niveau(() =>
        {
            morceau = Scenes.Zone("Morceau", 30f, 1f);
            CHANGEMUSIQUE c = morceau.AddComponent<CHANGEMUSIQUE>();
            c.laMusique = new AudioClip("Court", 1f);
            c.revenirAuSonOriginal = CHANGEMUSIQUE.reset.aLaFinDuMorceau;
            toujours = Scenes.Zone("Toujours", 40f, 1f);
            toujours.AddComponent<CHANGEMUSIQUE>().laMusique = new AudioClip("Long", 9f);
        });
        AudioSource source = game.GetComponent<AudioSource>();
        AudioClip original = source.clip;

        Hote.Entre(morceau);
        // In aLaFinDuMorceau mode, leaving does not restore the original music. The one-second
        // clip ends within 51 frames, about 1.02 s, and only then is the original clip back.
        Hote.Sort(morceau);
        Assert.Equal("Court", source.clip.name);
        Hote.Images(51);
        Assert.Same(original, source.clip);

        // With revenirAuSonOriginal left at its default, the nine-second clip must stay even after
        // the exit and 100 frames, which is 2 s.
        Hote.Entre(toujours);
        Hote.Sort(toujours);
        Hote.Images(100);
        Assert.Equal("Long", source.clip.name);
    }

    [Fact]
    public void CHECKPOINTLeveSonDrapeauBaisseLAutreEtLeJoueurYRevient()
    {
        Sprite on = new Sprite(1f, 2f), off = new Sprite(1f, 1f);
        GameObject a = null, b = null;
        GAME game = Hote.Niveau(() =>
        {
            a = Scenes.Zone("A", 30f, 1f);
            b = Scenes.Zone("B", 40f, 1f);
            foreach (GameObject go in new[] { a, b })
            {
                CHECKPOINT c = go.AddComponent<CHECKPOINT>();
                c.drapeauOn = on;
                c.drapeauOff = off;
            }
        });
        // Checkpoints start with the lowered flag.
        Assert.Same(off, a.GetComponent<SpriteRenderer>().sprite);

        Hote.Entre(a);
        Assert.Same(on, a.GetComponent<SpriteRenderer>().sprite);
        // Touching B lowers A, so of the two checkpoints only the last one touched shows the
        // raised sprite.
        Hote.Entre(b);
        Assert.Same(off, a.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(on, b.GetComponent<SpriteRenderer>().sprite);

        // After Mort, the player is expected to be active again within 160 frames (3.2 s) and
        // standing exactly at B, the last checkpoint raised.
        game.Mort();
        Hote.Images(160);
        Assert.True(Hote.Joueur.activeSelf);
        Assert.Equal(b.transform.position, Hote.Joueur.transform.position);
    }

    [Fact]
    public void CONDITIONSMontreOuCacheSelonSesQuatreModes()
    {
        GameObject a = null, b = null;
        GameObject[] cibles = new GameObject[5];
        Hote.Niveau(() =>
        {
            a = new GameObject("a");
            b = new GameObject("b");
            b.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                CONDITIONS c = new GameObject("Conditions").AddComponent<CONDITIONS>();
                c.siLesObjets = new[] { a, b };
                // i % 4 walks through the Types values 0 to 3 for i = 0 to 3 and wraps back to 0
                // for i = 4. That fifth target uses Desactiver, so it shows the inverse of the
                // first.
                c.sont = (CONDITIONS.Types)(i % 4);
                c.alors = i < 4 ? CONDITIONS.AlorsTypes.Activer : CONDITIONS.AlorsTypes.Desactiver;
                c.cetObjet = cibles[i] = new GameObject("Cible");
            }
        });
        // a actif, b inactif : TousActivés, TousDésactivés, AuMoinsUnActivé, AuMoinsUnDesactivé, puis TousActivés inversé
        Assert.Equal(new[] { false, false, true, true, true }, System.Array.ConvertAll(cibles, c => c.activeSelf));

        // Un objet détruit compte comme inactif
        a.SetActive(false);
        Object.Destroy(b);
        // With a hidden and b destroyed, the results are TousActivés false, TousDésactivés true,
        // AuMoinsUnActivé false and AuMoinsUnDesactivé true. The fifth target stays active because
        // its condition is still false. Two frames let Destroy take effect at the end of the frame
        // and the conditions be evaluated again.
        Hote.Images(2);
        Assert.Equal(new[] { false, true, false, true, true }, System.Array.ConvertAll(cibles, c => c.activeSelf));
    }

    [Fact]
    public void DEGATRepousseLeJoueurLeBloqueUnInstantEtRecommenceSIlReste()
    {
        GameObject zone = null;
        Hote.Niveau(() => zone = Scenes.Zone("Pics", 1f, 1f).AddComponent<DEGAT>().gameObject);

        Hote.Entre(zone);
        // A hit sets the player's velocity to (-4, 0) and disables both the character and its user
        // control for a short stun.
        Assert.Equal(new Vector2(-4f, 0f), Hote.Joueur.GetComponent<Rigidbody2D>().velocity);
        Assert.False(PC2D.enabled);
        Assert.False(Hote.Joueur.GetComponent<Platformer2DUserControl>().enabled);
        // The stun lasts less than 13 frames (0.26 s), and the hit has taken the hearts from 3 to
        // 2.
        Hote.Images(13);
        Assert.True(PC2D.enabled);
        Assert.Equal(2f, Hote.Coeurs());

        // Invulnérable 2 s, puis de nouveau touché tant qu'il reste dedans
        Hote.Images(80);
        Assert.Equal(2f, Hote.Coeurs());
        // After 13 + 80 frames, 1.86 s have passed, still inside the two-second window. Thirty
        // more frames reach 2.46 s, so a second hit lands while the player stays inside.
        Hote.Images(30);
        Assert.Equal(1f, Hote.Coeurs());
        Hote.Sort(zone);
        // Once the player is out of the zone, 120 frames cost no further heart.
        Hote.Images(120);
        Assert.Equal(1f, Hote.Coeurs());
    }

    /// <summary>
    /// Builds an enemy on a trigger zone, moves it to (x, y), tags it Enemy, gives it a Rigidbody2D
    /// and an Animator, and makes it vulnerable only from above.
    /// </summary>
    static GameObject Ennemi(float x, float y, ENNEMIBOUGE.BoutonDeplaceType deplacement)
    {
        GameObject go = Scenes.Zone("Ennemi", x, 1f);
        go.transform.position = new Vector3(x, y, 0f);
        go.tag = "Enemy";
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        ENNEMIBOUGE e = go.AddComponent<ENNEMIBOUGE>();
        e.typeDeDeplacement = deplacement;
        e.typeDeMort = ENNEMIBOUGE.BoutonMortType.VulnerableDessus;
        return go;
    }

    [Fact]
    public void ENNEMIBOUGEAvanceEtMeurtQuandOnLuiSauteDessus()
    {
        GameObject ennemi = null;
        Hote.Niveau(() => ennemi = Ennemi(5f, 0f, ENNEMIBOUGE.BoutonDeplaceType.Avance));

        float x = ennemi.transform.position.x;
        Hote.Images(50);
        // Avance moves it left at 0.5 units per second: 50 frames of 0.02 s move it 0.5, checked
        // to three decimals, and flipX stays false.
        Assert.Equal(x - 0.5f, ennemi.transform.position.x, 3);
        Assert.False(ennemi.GetComponent<SpriteRenderer>().flipX);

        // Placed 1.2 above the enemy, the player counts as landing on it. The bounce sets a
        // vertical speed of 12, the enemy's collider turns off and no heart is lost.
        Hote.Joueur.transform.position = ennemi.transform.position + new Vector3(0f, 1.2f, 0f);
        Hote.Entre(ennemi);
        Assert.Equal(12f, Hote.Joueur.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.False(ennemi.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(3f, Hote.Coeurs());
        Hote.Images(35);
        // After 35 more frames (0.7 s) the enemy is destroyed, seen through Object's == null,
        // which treats a destroyed object as null.
        Assert.True(ennemi == null);
    }

    [Fact]
    public void ENNEMIBOUGETouchéDeCotéBlesseEtRepousseLeJoueur()
    {
        GameObject ennemi = null;
        Hote.Niveau(() => ennemi = Ennemi(1f, 0f, ENNEMIBOUGE.BoutonDeplaceType.Fixe));

        Hote.Entre(ennemi);
        // A side hit gives the same knockback as DEGAT: -4 on x, the player blocked for under 13
        // frames and one heart lost. The enemy's body is also made kinematic.
        Assert.Equal(new Vector2(-4f, 0f), Hote.Joueur.GetComponent<Rigidbody2D>().velocity);
        Assert.True(PC2D.bloqueLeJoueur);
        Hote.Images(13);
        Assert.False(PC2D.bloqueLeJoueur);
        Assert.Equal(2f, Hote.Coeurs());
        Assert.True(ennemi.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void ENNEMIBOUGEFaitDemiTourAuBoutDeSaCourseEtContreUnObstacle()
    {
        GameObject ennemi = null, mur = null;
        Hote.Niveau(() =>
        {
            ennemi = Ennemi(20f, 0f, ENNEMIBOUGE.BoutonDeplaceType.AllerRetour);
            ennemi.GetComponent<ENNEMIBOUGE>().DistanceMaxAllerRetour = 1;
            mur = Scenes.Zone("Mur", 22f, 1f);
        });

        // 0.5 par seconde : au bout d'un peu plus de 2 s, il repart vers la droite
        Hote.Images(110);
        Assert.True(ennemi.GetComponent<SpriteRenderer>().flipX);
        Hote.Images(100);
        // The loose bound only checks that after its turn the enemy has come back toward its
        // starting x of 20.
        Assert.True(ennemi.transform.position.x > 19.4f);

        // Contre un obstacle, il repart dans l'autre sens, à chaque fois
        for (int fois = 0; fois < 3; fois++)
        {
            bool versLaDroite = ennemi.GetComponent<SpriteRenderer>().flipX;
            // The wall's collider is handed straight to the trigger handlers through SendMessage,
            // so no physics overlap is needed. Sending the exit as well keeps each of the three
            // rounds a separate entry.
            ennemi.SendMessage("OnTriggerEnter2D", mur.GetComponent<BoxCollider2D>());
            Hote.Images(30);
            Assert.NotEqual(versLaDroite, ennemi.GetComponent<SpriteRenderer>().flipX);
            ennemi.SendMessage("OnTriggerExit2D", mur.GetComponent<BoxCollider2D>());
        }
    }

    [Fact]
    public void ENNEMIBOUGEVaVersLeJoueurQuandIlEstVu()
    {
        GameObject ennemi = null;
        Hote.Niveau(() => ennemi = Ennemi(5f, 0f, ENNEMIBOUGE.BoutonDeplaceType.VersLeJoueur));

        Hote.Images(50);
        // While its renderer is not visible the enemy does not move at all. Once isVisible is set,
        // 50 frames move it 0.5 toward smaller x.
        Assert.Equal(5f, ennemi.transform.position.x);
        ennemi.GetComponent<SpriteRenderer>().isVisible = true;
        Hote.Images(50);
        Assert.Equal(4.5f, ennemi.transform.position.x, 2);
    }

    [Fact]
    public void FRAGILEDisparaitSousLesDegatsOuSeReinitialise()
    {
        GameObject vase = null, caisse = null, pics = null;
        Hote.Niveau(() =>
        {
            pics = Scenes.Zone("Pics", 30f, 1f);
            pics.AddComponent<DEGAT>();
            vase = Scenes.Zone("Vase", 31f, 1f);
            vase.AddComponent<FRAGILE>().detruitParDegats = true;
            caisse = Scenes.Zone("Caisse", 32f, 1f);
            FRAGILE f = caisse.AddComponent<FRAGILE>();
            f.detruitParDegats = true;
            f.quelTypeDeDestruction = FRAGILE.DestructionType.SeRéinitialise;
        });

        // The crate is moved away from its start first, so that its reset can be seen bringing it
        // back to x = 32.
        caisse.transform.position = new Vector3(35f, 0f, 0f);
        Hote.Images(1);
        // Hits arrive directly as OnCollisionEnter2D messages whose Collision2D carries the
        // spikes, the object holding DEGAT.
        vase.SendMessage("OnCollisionEnter2D", new Collision2D(pics));
        caisse.SendMessage("OnCollisionEnter2D", new Collision2D(pics));
        Hote.Images(2);
        // The vase is destroyed. The crate, in SeRéinitialise mode, goes back to x = 32 and hides
        // its sprite, which shows again within 250 frames (5 s).
        Assert.True(vase == null);
        Assert.Equal(32f, caisse.transform.position.x);
        Assert.False(caisse.GetComponent<SpriteRenderer>().enabled);
        Hote.Images(250);
        Assert.True(caisse.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void FRAGILEIgnoreCeQuiNeLeDetruitPas()
    {
        GameObject vase = null, pics = null;
        Hote.Niveau(() =>
        {
            pics = Scenes.Zone("Pics", 30f, 1f);
            pics.AddComponent<DEGAT>();
            vase = Scenes.Zone("Vase", 31f, 1f);
            vase.AddComponent<FRAGILE>().detruitParMort = true;
        });

        // With only detruitParMort set, a hit from a DEGAT object must leave the vase in place.
        vase.SendMessage("OnCollisionEnter2D", new Collision2D(pics));
        Hote.Images(2);
        Assert.True(vase != null);
    }

    [Fact]
    public void GAGNEFaitGagnerApresSonDelai()
    {
        GameObject zone = null;
        GAME game = Hote.Niveau(() => zone = Scenes.Zone("Arrivee", 30f, 1f).AddComponent<GAGNE>().gameObject);
        zone.GetComponent<GAGNE>().delaisAvantVictoire = 1;

        Hote.Entre(zone);
        // On entry the music stops and the player is blocked, but UiGagne waits out the delay.
        // After 51 frames, just past one second, isWin is set and the screen shows.
        Assert.False(game.GetComponent<AudioSource>().isPlaying);
        Assert.True(PC2D.bloqueLeJoueur);
        Assert.False(Hote.Ui("UiGagne").activeSelf);
        Hote.Images(51);
        Assert.True(game.isWin);
        Assert.True(Hote.Ui("UiGagne").activeSelf);
    }

    [Fact]
    public void INTERRUPTEURMontreSaCibleEtLaGarde()
    {
        GameObject bouton = null, porte = null;
        Hote.Niveau(() =>
        {
            porte = new GameObject("Porte");
            bouton = Scenes.Zone("Bouton", 30f, 1f);
            INTERRUPTEUR i = bouton.AddComponent<INTERRUPTEUR>();
            i.objetCible = porte;
            i.quiActiveLeBouton = INTERRUPTEUR.Activateur.LeJoueur;
            i.boutonPresse = new Sprite(1f, 0.5f);
        });
        Assert.False(porte.activeSelf);

        // The player pressing the button shows the hidden target and swaps in the pressed sprite.
        // In the default button type, the target is still shown 100 frames after the player
        // leaves.
        Hote.Entre(bouton);
        Assert.True(porte.activeSelf);
        Assert.Same(bouton.GetComponent<INTERRUPTEUR>().boutonPresse, bouton.GetComponent<SpriteRenderer>().sprite);
        Hote.Sort(bouton);
        Hote.Images(100);
        Assert.True(porte.activeSelf);
    }

    [Fact]
    public void INTERRUPTEURAChronoRevientApresLeDepartDeLaBoite()
    {
        GameObject bouton = null, porte = null, boite = null;
        Hote.Niveau(() =>
        {
            porte = new GameObject("Porte");
            boite = Scenes.Zone("Boite", 30f, 1f);
            boite.tag = "Box";
            bouton = Scenes.Zone("Bouton", 30f, 1f);
            INTERRUPTEUR i = bouton.AddComponent<INTERRUPTEUR>();
            i.objetCible = porte;
            i.typeDeBouton = INTERRUPTEUR.Bouton.ActiveUnObjetAvecChrono;
            i.quiActiveLeBouton = INTERRUPTEUR.Activateur.LesBoîtes;
            i.tempsAvantDeDesactiverLeBouton = 1;
            i.reinitialiseLObjet = true;
        });

        // Le joueur n'est pas une boîte
        Hote.Entre(bouton);
        // With reinitialiseLObjet set, the button works on a copy, so the test looks for "Porte
        // (Clone)" rather than at the original.
        Assert.Null(GameObject.Find("Porte (Clone)"));

        bouton.SendMessage("OnTriggerEnter2D", boite.GetComponent<BoxCollider2D>());
        Assert.NotNull(GameObject.Find("Porte (Clone)"));
        bouton.SendMessage("OnTriggerExit2D", boite.GetComponent<BoxCollider2D>());
        // The one-second chrono starts when the box leaves: the copy is still there after 48
        // frames (0.96 s) and gone after 51 (1.02 s).
        Hote.Images(48);
        Assert.NotNull(GameObject.Find("Porte (Clone)"));
        Hote.Images(3);
        Assert.Null(GameObject.Find("Porte (Clone)"));

        // Un bouton qui désactive cache d'abord sa cible, puis en remet une copie neuve
        bouton.GetComponent<INTERRUPTEUR>().typeDeBouton = INTERRUPTEUR.Bouton.DésactiveUnObjetAvecChrono;
        // The target is shown by hand first, so that the button hiding it can be seen.
        porte.SetActive(true);
        bouton.SendMessage("OnTriggerEnter2D", boite.GetComponent<BoxCollider2D>());
        Assert.False(porte.activeSelf);
        bouton.SendMessage("OnTriggerExit2D", boite.GetComponent<BoxCollider2D>());
        Hote.Images(51);
        Assert.NotNull(GameObject.Find("Porte (Clone)"));
        Assert.False(porte.activeSelf);
    }

    [Fact]
    public void MORTTueLeJoueurEtFaitDisparaitreLesEnnemis()
    {
        GameObject piege = null, ennemi = null;
        GAME game = Hote.Niveau(() =>
        {
            piege = Scenes.Zone("Piege", 30f, 1f);
            piege.AddComponent<MORT>().quiMeurt = MORT.BoutonEnnemiType.Tout;
            ennemi = Ennemi(31f, 0f, ENNEMIBOUGE.BoutonDeplaceType.Fixe);
        });

        // With quiMeurt set to Tout, an enemy entering the trap is deactivated and its ENNEMIBOUGE
        // disabled.
        piege.SendMessage("OnTriggerEnter2D", ennemi.GetComponent<BoxCollider2D>());
        Assert.False(ennemi.activeSelf);
        Assert.False(ennemi.GetComponent<ENNEMIBOUGE>().enabled);

        Hote.Entre(piege);
        Assert.True(game.isDead);

        // Ce qui n'est ni joueur ni ennemi passe sans erreur
        piege.GetComponent<MORT>().OnTriggerEnter2D(Scenes.Zone("Boite", 30f, 1f).GetComponent<BoxCollider2D>());
    }

    [Fact]
    public void PRENDREPrendEtLacheLObjetAvecSaTouche()
    {
        GameObject pot = null;
        GAME game = Hote.Niveau(() =>
        {
            pot = new GameObject("Pot");
            pot.transform.position = new Vector3(0.8f, 0f, 0f);
            pot.AddComponent<BoxCollider2D>();
            pot.AddComponent<SpriteRenderer>();
            pot.AddComponent<PRENDRE>();
        });
        GameObject cadre = game.cadreDuMessage;

        UnityEngine.UI.Text texte = cadre.transform.Find("TEXTE").GetComponent<UnityEngine.UI.Text>();

        Hote.Entre(pot);
        // One frame after entering, the GAME message frame shows "Prendre" in its TEXTE child.
        Hote.Images(1);
        Assert.True(cadre.activeSelf);
        Assert.Equal("Prendre", texte.text);

        Hote.Touche(KeyCode.E);
        // E parents the pot to the player, switches the prompt to Lacher, turns off the pot's
        // first BoxCollider2D and sets isPull.
        Assert.Same(Hote.Joueur.transform, pot.transform.parent);
        Assert.Equal("Lacher", texte.text);
        Assert.False(pot.GetComponents<BoxCollider2D>()[0].enabled);
        Assert.True(game.isPull);
        Hote.Joueur.transform.position = new Vector3(3f, 0f, 0f);
        // The pot follows its parent to x = 3, so picking it up must have reset its offset from
        // the player to zero on x.
        Assert.Equal(3f, pot.transform.position.x);

        // A second E undoes everything the first one did.
        Hote.Touche(KeyCode.E);
        Assert.Null(pot.transform.parent);
        Assert.True(pot.GetComponents<BoxCollider2D>()[0].enabled);
        Assert.False(game.isPull);

        // Détruit, l'objet emporte son message
        Object.Destroy(pot);
        Hote.Images(2);
        Assert.False(cadre.activeSelf);
    }

    [Fact]
    public void TELEPORTATIONEmmeneLeJoueurADestination()
    {
        GameObject porte = null, arrivee = null;
        Hote.Niveau(() =>
        {
            arrivee = new GameObject("Arrivee");
            arrivee.transform.position = new Vector3(40f, 2f, 0f);
            porte = Scenes.Zone("Porte", 30f, 1f);
            porte.AddComponent<TELEPORTATION>().destination = arrivee;
        });

        Hote.Entre(porte);
        Assert.True(PC2D.bloqueLeJoueur);
        // The jump is animated. After 5 frames the player is shrinking, and by frame 25 it stands
        // at the destination at full scale and free to move.
        Hote.Images(5);
        Assert.True(Hote.Joueur.transform.localScale.x < 1f);
        Hote.Images(20);
        Assert.Equal(arrivee.transform.position, Hote.Joueur.transform.position);
        Assert.Equal(1f, Hote.Joueur.transform.localScale.x);
        Assert.False(PC2D.bloqueLeJoueur);
    }

    [Fact]
    public void TEXTEMontreSonMessageUneFoisEtBloqueLeJoueurJusquAuChrono()
    {
        GameObject zone = null;
        GAME game = Hote.Niveau(() =>
        {
            zone = Scenes.Zone("Panneau", 30f, 1f);
            TEXTE t = zone.AddComponent<TEXTE>();
            t.message = "Bonjour";
            t.bloqueLeJoueur = true;
        });

        Hote.Entre(zone);
        Assert.True(game.cadreDuMessage.activeSelf);
        Assert.Equal("Bonjour", game.cadreDuMessage.transform.Find("TEXTE").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(PC2D.bloqueLeJoueur);
        // The default closing is by chrono, so 51 frames close the frame and unblock the player.
        // By default it also shows only once, so entering again shows nothing.
        Hote.Images(51);
        Assert.False(game.cadreDuMessage.activeSelf);
        Assert.False(PC2D.bloqueLeJoueur);

        Hote.Sort(zone);
        Hote.Entre(zone);
        Assert.False(game.cadreDuMessage.activeSelf);
    }

    [Fact]
    public void TEXTESeFermeAvecSaToucheOuQuandLeJoueurPart()
    {
        GameObject touche = null, depart = null;
        GAME game = Hote.Niveau(() =>
        {
            touche = Scenes.Zone("Touche", 30f, 1f);
            touche.AddComponent<TEXTE>().faireDisparaitre = TEXTE.disparaitre.appuiSurUneTouche;
            depart = Scenes.Zone("Depart", 40f, 1f);
            TEXTE t = depart.AddComponent<TEXTE>();
            t.faireDisparaitre = TEXTE.disparaitre.quandLeJoueurPart;
            t.apparaitUneSeuleFois = false;
        });
        GameObject ok = game.cadreDuMessage.transform.Find("OK").gameObject;

        Hote.Entre(touche);
        // In key mode the frame's OK child is shown, and 100 frames (2 s) do not close the frame;
        // E does.
        Assert.True(ok.activeSelf);
        Hote.Images(100);
        Assert.True(game.cadreDuMessage.activeSelf);
        Hote.Touche(KeyCode.E);
        Assert.False(game.cadreDuMessage.activeSelf);

        // With quandLeJoueurPart and apparaitUneSeuleFois false, each of the two visits shows the
        // frame without OK and closes it on exit.
        for (int fois = 0; fois < 2; fois++)
        {
            Hote.Entre(depart);
            Assert.True(game.cadreDuMessage.activeSelf);
            Assert.False(ok.activeSelf);
            Hote.Sort(depart);
            Assert.False(game.cadreDuMessage.activeSelf);
        }
    }

    [Fact]
    public void TIRERCAISSETireLaCaisseTantQueLaToucheEstTenue()
    {
        GameObject caisse = null;
        GAME game = Hote.Niveau(() =>
        {
            caisse = new GameObject("Caisse");
            caisse.transform.position = new Vector3(1f, 0f, 0f);
            caisse.AddComponent<Rigidbody2D>();
            caisse.AddComponent<TIRERCAISSE>();
        });

        Hote.Entre(caisse);
        Hote.Images(1);
        Assert.Equal("Tirer", game.cadreDuMessage.transform.Find("TEXTE").GetComponent<UnityEngine.UI.Text>().text);
        // Engine.Press holds E down until Engine.Release, and the pull lasts only while E is held.
        Engine.Press(KeyCode.E);
        Hote.Images(1);
        Assert.Same(Hote.Joueur.transform, caisse.transform.parent);
        Assert.Equal(RigidbodyType2D.Kinematic, caisse.GetComponent<Rigidbody2D>().bodyType);
        // While pulling, the crate is parented to the player and kinematic, and the character has
        // freezeY, lockFlip and positiveMove set.
        Assert.True(PC2D.freezeY && PC2D.lockFlip && PC2D.positiveMove);

        // Il recule en regardant la caisse
        Engine.Press(KeyCode.LeftArrow);
        Hote.Images(2);
        // The left arrow gives an x speed of -10, while localScale.x stays positive, so the player
        // keeps facing the crate.
        Assert.Equal(-10f, Hote.Joueur.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(Hote.Joueur.transform.localScale.x > 0);

        // Releasing E frees the crate, makes it dynamic again and clears the character flags and
        // isPull.
        Engine.Release(KeyCode.E);
        Hote.Images(1);
        Assert.Null(caisse.transform.parent);
        Assert.False(PC2D.freezeY || PC2D.lockFlip || game.isPull);
        Assert.Equal(RigidbodyType2D.Dynamic, caisse.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void TOMBERFaitTomberUneCopieDuHautDeLEcran()
    {
        GameObject bouton = null, rocher = null;
        Hote.Niveau(() =>
        {
            rocher = new GameObject("Rocher");
            bouton = Scenes.Zone("Bouton", 2f, 1f);
            bouton.AddComponent<TOMBER>().objetAFaireTomber = rocher;
        });
        // The object to drop starts hidden. Entering the button spawns a copy at the player's x =
        // 2 and at y = 5, with a Rigidbody2D the original did not have.
        Assert.False(rocher.activeSelf);

        Hote.Joueur.transform.position = new Vector3(2f, 0f, 0f);
        Hote.Entre(bouton);
        GameObject copie = GameObject.Find("Rocher (Clone)");
        Assert.Equal(2f, copie.transform.position.x);
        Assert.Equal(5f, copie.transform.position.y, 3);
        Assert.NotNull(copie.GetComponent<Rigidbody2D>());

        Hote.Sort(bouton);
        Hote.Entre(bouton);
        // Entering again drops no second copy: exactly one Rigidbody2D named "Rocher (Clone)" must
        // exist.
        Assert.Single(Object.FindObjectsOfType<Rigidbody2D>(), r => r.name == "Rocher (Clone)");
    }

    [Fact]
    public void VIESoigneRevientUneFoisPuisDisparait()
    {
        GameObject coeur = null;
        GAME game = Hote.Niveau(() =>
        {
            coeur = Scenes.Zone("Coeur", 30f, 1f);
            VIE v = coeur.AddComponent<VIE>();
            v.nombreDeReapparitions = 1;
            v.tempsAvantDeReapparaitre = 1;
        });

        Hote.Entre(coeur);
        Hote.Images(2);
        // The pickup takes the hearts from 3 to 4 and hides the sprite. Once the player has left,
        // 51 frames, just past one second, bring the pickup back.
        Assert.Equal(4f, Hote.Coeurs());
        Assert.False(coeur.GetComponent<SpriteRenderer>().enabled);
        Hote.Sort(coeur);
        Hote.Images(51);
        Assert.True(coeur.GetComponent<SpriteRenderer>().enabled);

        Hote.Entre(coeur);
        Hote.Images(2);
        // With nombreDeReapparitions at 1 the reappearance is spent, so the second pickup heals to
        // 5 and destroys the object.
        Assert.Equal(5f, Hote.Coeurs());
        Assert.True(coeur == null);
    }

    [Fact]
    public void VueDuDessusLesComposantsSAdaptent()
    {
        GameObject ennemi = null, piege = null, caisse = null, bouton = null, rocher = null;
        GAME game = Hote.Niveau(() =>
        {
            // GAME is switched to Aventure first thing in the level builder, before any component
            // is added.
            GameObject.Find("GAME").GetComponent<GAME>().typeDeJeu = GAME.GameType.Aventure;
            ennemi = Ennemi(0f, -1.2f, ENNEMIBOUGE.BoutonDeplaceType.Fixe);
            piege = Scenes.Zone("Trou", 30f, 1f);
            piege.AddComponent<MORT>().typeDeMortPourLeJoueur = MORT.mortJoueurType.tombe;
            caisse = new GameObject("Caisse");
            caisse.transform.position = new Vector3(0f, -1f, 0f);
            caisse.AddComponent<Rigidbody2D>();
            caisse.AddComponent<TIRERCAISSE>();
            rocher = new GameObject("Rocher");
            rocher.AddComponent<BoxCollider2D>();
            bouton = Scenes.Zone("Bouton", 0f, 1f);
            bouton.AddComponent<TOMBER>().objetAFaireTomber = rocher;
        });

        // Un ennemi ne meurt pas quand on lui saute dessus, il blesse
        Assert.Equal(0f, ennemi.GetComponent<Rigidbody2D>().gravityScale);
        Hote.Entre(ennemi);
        // The enemy sits 1.2 below the player, the offset that counted as a stomp in the platform
        // test. Here its collider stays on, and 13 frames later a heart is lost.
        Assert.True(ennemi.GetComponent<BoxCollider2D>().enabled);
        Hote.Images(13);
        Assert.Equal(2f, Hote.Coeurs());

        // La caisse sous le joueur se tire de haut en bas
        Hote.Entre(caisse);
        Engine.Press(KeyCode.E);
        Hote.Images(2);
        // With the crate below the player, pulling freezes x instead of y and clears positiveMove.
        Assert.True(PC2D.freezeX && !PC2D.freezeY && !PC2D.positiveMove);
        Engine.Release(KeyCode.E);

        // Le rocher tombe en 25 pas, puis devient solide
        Hote.Entre(bouton);
        GameObject copie = GameObject.Find("Rocher (Clone)");
        Assert.False(copie.GetComponent<BoxCollider2D>().enabled);
        Hote.Images(25);
        // The copy has no active collider while it falls. After 25 frames it rests at the origin
        // under the button, at scale 1, with its collider on.
        Assert.Equal(Vector3.zero, copie.transform.position);
        Assert.Equal(1f, copie.transform.localScale.x, 3);
        Assert.True(copie.GetComponent<BoxCollider2D>().enabled);

        // Le joueur tombe dans le trou : il rapetisse et meurt
        Hote.Images(120);
        Hote.Entre(piege);
        Hote.Images(2);
        // Abs because the player's x scale takes its sign from the facing direction, as the
        // positive-scale check in the pulling test shows.
        Assert.True(Mathf.Abs(Hote.Joueur.transform.localScale.x) < 1f);
        Assert.True(game.isDead);
    }
}
