using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets._2D;

/* -------------------------
 * Ce script gère le jeu 2D.
 * Il gère la vie (points de vie, mort et respawn) du joueur, 
 * le système de sauvegarde (avec les checkpoints préalablements crées dans le jeu),
 * le Timer, les sons du jeu, la PauseMenu,
 * et l'UI (vus spécifiques des éléments du jeu)
 * 
 * 
 * Le jeu peut être soit du Run&Gun, soit du Platformer.
 * C'est le choix "typeDeJeu" (qui a la valeur Plateforme ou Aventure)
 * qui va définir quelle sera la vue du jeu : Vue de côté ou vue du dessus
 * En mode Plateforme -> vue de côté
 * En mode Aventure -> vue du dessus
 * 
 */

[DefaultExecutionOrder(-100)]
public class GAME : MonoBehaviour {

    [Header("Paramètres généraux")]
    public GameType typeDeJeu;		//Le jeu est de type Platformer ou Aventure, changé dans les préférences.

    /// <summary>
    /// Derived in Start from typeDeJeu: true only for Aventure (top-down view). Any value set in
    /// the Inspector is overwritten.
    /// </summary>
    [HideInInspector]
    public bool vueDuDessus;

    [Header("La musique du jeu")]
    public AudioClip MusiqueDeJeu;

    [HideInInspector]
    public GameObject JOUEUR; // Le personnage
    private GameObject UI;
	public GameObject cadreDuMessage;	// Le message UI pour transmettre des infos dans le jeu

    // Audio
    private AudioSource audioSource; // La source de la musique
    /// <summary>
    /// Set only by playMusique. It guards every Pause and Play, so levels without music never touch
    /// a missing AudioSource.
    /// </summary>
    private bool isAudio; // Si, plus tard, la musique est chargée
    [Range(0f, 1f)]
    public float Volume = 0.25f; // Le volume de la musique
    
    // Le temps, en minutes, que le joueur a pour finir le jeu
    public int tempsPourFinirLeJeu = 10;

	// PointDeSauvegarde
	private GameObject PointDeSauvegarde;
	private Vector3 startPosition;

	// Invulnérabilité après un dégât
	[HideInInspector]
	public float chronoInvulnerable;

    // Nombre de vies du Joueur
    [Header("Nombre de vies du Joueur")]
	public int nbeDeViesMax = 5;
	public int nbeDeViesDebut = 3;
	/// <summary>
	/// Vies is the real life count. ViesEcran is how many hearts are drawn, and it catches up one
	/// step at a time in updateVies.
	/// </summary>
	private int Vies;
	private int ViesEcran;

    // Chronomètre
    private float Chrono;
	// Nombre de morts
	private int NombreMorts;

	// Mort et respawn du joueur
	[HideInInspector]
	public bool isDead = false;

	// Gagner
	[HideInInspector]
	public bool isWin = false;
	private Vector3 winPosition;

	// Utilisé polur que l'update des vies se fasse après que PC2D ait mis à jour les Vies
	private bool waitForVies = false;

	// Général
	private float refX;
	private float refY;
	private CHECKPOINT allTheCheckpoints;

	// UI victoire
	private GameObject UiGagne;
	private Text UiTemps;
	private Text UiMorts;
	private Text UiScore;

	// Pause
	private GameObject UiPause;
	private bool isPaused;

	// Déclaration du script du joueur (pour le bloquerLeJoueur, etc)
	private PlatformerCharacter2D PC2D;

    // L'UI des vies
    private RectTransform rt;

    // Pour déplacer une caisse
    [HideInInspector]
    public bool isPull = false;
	/// <summary>
	/// Set by showMessage. Update clears it and ends pull mode once the object is no longer in a
	/// valid scene.
	/// </summary>
	private GameObject pullObject;


	// Use this for initialization
	void Start () {

        // ResumeGame overrides this a few lines later, hiding and locking the cursor.
        Cursor.visible = true;
		// Séléction du cadreDuMessage
		cadreDuMessage = GameObject.Find ("UiMessage");

        GameObject okButton = cadreDuMessage.transform.Find("OK").gameObject;
        okButton.SetActive(false);
        cadreDuMessage.SetActive(false);

        if (typeDeJeu == GameType.Aventure)
        {
            vueDuDessus = true;
        }
        else
        {
            vueDuDessus = false;
        }

        // Le script associé au joueur
        JOUEUR = FindObjectsOfType<PlatformerCharacter2D>()[0].gameObject;
        // JOUEUR is the first PlatformerCharacter2D found. The scene needs at least one, or
        // indexing [0] throws.
        PC2D = JOUEUR.GetComponent<PlatformerCharacter2D>();

        PC2D.vueDuDessus = vueDuDessus;

        PC2D.setGS();

        // Séléction de l'affichage des vies
        UI = transform.Find("UI").gameObject;
		rt = UI.transform.Find("UiCoeursContainer").GetComponent<RectTransform>();

		// Séléction des éléments du texte UiGagne
		UiGagne = transform.Find("UiGagne").gameObject;

		UiTemps = UiGagne.transform.Find ("UiTemps").GetComponent<Text>();
		UiMorts = UiGagne.transform.Find ("UiMorts").GetComponent<Text>();
		UiScore = UiGagne.transform.Find ("UiScore").GetComponent<Text>();

		// On prend la position du character au Start (si il y a plusieurs respawn différents, il y aura un point de sauvegarde avant)
		startPosition = JOUEUR.transform.position;

		// Gestion du nombre de vies
		ViesEcran = 0;
		Vies = nbeDeViesDebut;
		refX = rt.localPosition.x;
		refY = rt.localPosition.y;
		// The container holds nbeDeViesMax hearts of 128 px. With 5 max lives it is 640 x 128,
		// shifted 256 px right of refX (integer half of 128 per extra heart).
		rt.sizeDelta = new Vector2(128 * nbeDeViesMax, 128);
		rt.localPosition = new Vector3((128 * (nbeDeViesMax - 1))/2 + refX, refY, 0);

		// Afficher les proprietés "Gagner" à faux
		UiGagne.SetActive(false);

		// Récupérer l'objet comportant l'UI de la PAUSE et le définir à faux; il sera appelé plus tard
		UiPause = transform.Find ("UiPause").gameObject;
		// Must run after UiPause is found: it hides the pause menu, locks the cursor, and sets
		// timeScale and listener volume to 1. isAudio is still false here, so music starts only in
		// playMusique below.
		ResumeGame ();

		// On définit la taille du bach comme le sprite
		transform.Find("Background").gameObject.SetActive(true);
		// The background image and the canvas reference resolution both take the sprite's size, so
		// the canvas scales against that sprite.
		Sprite spr = transform.Find("Background").transform.Find("Image").GetComponent<Image>().sprite;
		float wBg = spr.bounds.size.x;
		float hBg = spr.bounds.size.y;
		transform.Find("Background").transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(wBg, hBg);
		transform.Find("Background").GetComponent<CanvasScaler>().referenceResolution = new Vector2(wBg, hBg);

		// Si le niveau a une musique
		if (MusiqueDeJeu != null) {
			playMusique ();
		}

        // True when a scene named MUSEE is in the build. Then the museum-return buttons stay and
        // the quit buttons are hidden; otherwise the reverse.
        if (Application.CanStreamedLevelBeLoaded("MUSEE")) {	// Si la scène existe, alors c'est un niveau 3D
			transform.Find ("UiGagne").transform.Find ("BAS").transform.Find ("QuitterFinal").gameObject.SetActive (false);
			UiPause.transform.Find ("QuitterNiveau").gameObject.SetActive (false);
		} else {	// Sinon c'est un niveau 2D
			UiPause.transform.Find ("RevenirAuMusée").gameObject.SetActive (false);
			transform.Find ("UiGagne").transform.Find ("BAS").transform.Find ("UiReturn").gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {

		// Si le joueur a gagné, bloquer le jeu
		if (!isWin) {
            // Mettre le jeu en Pause (le menu)
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (!isPaused)
                {
                    PauseGame();
                }

                else
                {
                    ResumeGame();
                }
            }
            // Pour retourner au Musée (s'il y a un musée, i.e. s'il y a le niveau "MUSEE" de définit).
            if (Input.GetKeyUp(KeyCode.P))
            {
                // Works even when not paused, and always loads build index 0.
                QuitLevel();
            }

            // Le chronomètre
            Chrono += Time.deltaTime;

            // Mise a jour des Vies
            if (Vies != ViesEcran) {
                // Each mismatch alternates a skipped frame and a one-heart step, so going from 0
                // to 3 shown hearts takes five frames. Chrono above uses scaled time and stops
                // while paused.
                if (waitForVies)
                {
                    waitForVies = false; // Pour ne pas attendre la prochaine fois (sinon il faudra forcer 2 fois le changement)
                }
                else {
                    updateVies();
                }
			}

			// Si le Joueur a une invulnérabilité (depuis qu'il a pris un dégât), décompter le chrono
			if (chronoInvulnerable > 0) {
				// Scaled time, so invulnerability freezes during pause. Visibility flips every 0.1
				// s: the player is shown when the rounded count of tenths is even.
				chronoInvulnerable -= Time.deltaTime;

				// Effet Clignotant
                if (Mathf.Round(chronoInvulnerable * 10) % 2 == 0){// Alors montrer le JOUEUR
					JOUEUR.GetComponent<SpriteRenderer> ().enabled = true;
				} else {	// Alors cacher le joueur
					JOUEUR.GetComponent<SpriteRenderer>().enabled = false;
				}
			} else {	// Si il n'y a pas d'invulnérabilité, alors c'est bon
				// Clamps the negative overshoot left by the last decrement.
				chronoInvulnerable = 0;
				JOUEUR.GetComponent<SpriteRenderer> ().enabled = true;
			}
		}

		// Si la caisse sur laquelle le joueur tire a été détruite.
		if ((object)pullObject != null) {
			// Once the pulled object is destroyed or no longer in a valid scene, pull mode ends and
			// the message is hidden, which also unblocks the player.
			if (pullObject == null || !pullObject.scene.IsValid ()) { // Alors tout est bon.
				pullObject = null;
				isPull = false;
				hideMessage ();
			}
		}
    }

	// Bloquer et débloquer le joueur lors de son passage de checkpoints
	public void disableCharacter() {
		PC2D.bloqueLeJoueur = true;
	}
	public void enableCharacter() {
		PC2D.bloqueLeJoueur = false;
	}

	//---------------------------------- GAMEPLAY ------------------------------


	// Le Respawn du joueur à sa mort
	IEnumerator respawn() {
		// Timeline in scaled time: 2 s after death the player is hidden and moved, shown 1 s
		// later, and re-enabled 0.25 s after that. Pausing stretches it.
		yield return new WaitForSeconds (2);
		JOUEUR.SetActive (false);
        // The last checkpoint passed wins. Without one, the player returns to the position
        // recorded in Start.
        if (PointDeSauvegarde != null) {
			JOUEUR.transform.position = PointDeSauvegarde.transform.position;
		} else {
			JOUEUR.transform.position = startPosition;
		}
		yield return new WaitForSeconds (1);
		JOUEUR.GetComponent<Animator> ().Play ("Idle");
		JOUEUR.SetActive (true);
		chronoInvulnerable = 2;
		// Lives are reset to 3 on every respawn, independent of nbeDeViesDebut and nbeDeViesMax.
		Vies = 3;
		isDead = false;

        // Il y avait des problèmes avec le movement, il semble que ça ai été résolu par ça.
        yield return new WaitForSeconds(0.25f);

        enableCharacter();
    }

	// Les status du Personnage
	private void updateVies(){
		RectTransform rt1 = UI.transform.Find ("UiCoeurs").GetComponent<RectTransform> ();
		// Reaching 0 lives clears all hearts at once. Otherwise the display moves only one heart
		// per call toward Vies.
		if (Vies == 0) {
			ViesEcran = 0;
		}
		else if (Vies < ViesEcran) {		// Bizzarement si l'on met 2 fois inférieur ou supérieur, ça met le Coeurs UI en error et on a pas les bonnes vies, donc il y a cette condition ainsi que celle en dessous
			ViesEcran--;
		} else if (Vies > ViesEcran) {
			ViesEcran++;
		}
		// ViesEcran 3 gives 384 px wide and x = 128 + refX. With 0 hearts the width is 0.
		rt1.sizeDelta = new Vector2(128 * ViesEcran, 128);
		rt1.localPosition = new Vector3((128 * (ViesEcran - 1))/2 + refX, refY, 0);
		// Makes Update skip the next frame before comparing again.
		waitForVies = true;	// Pour attendre une frame avant de regarder si les vies sont différentes des vies sur l'écran.
	}

	// La fonction pour soigner le joueur (temporairement)
	public void Soin(int nbeVies = 1){
		// Healing is ignored after a win or while dead, and never exceeds nbeDeViesMax.
		if (!isWin && !isDead) {
			Vies += nbeVies;
			if (Vies > nbeDeViesMax) {
				Vies = nbeDeViesMax;
			}
		}
	}

	// La fonction pour appeler les dégâts
	public void Degat(int nbeVies = 1) {
		// Damage during the 2 s invulnerability window or after a win is ignored. Surviving a hit
		// starts a new 2 s window.
		if (chronoInvulnerable <= 0 && !isWin) {		// On appelle ça juste si le joueur n'a pas d'invulnérabilité
			Vies -= nbeVies;
			// Lives are floored at 0 before Mort, so overkill never shows negative hearts.
			if (Vies < 1) {		// le joueur a 0 Vies ou moins, il meurt
				Vies = 0;
				Mort ();
			} else {	// Le joueur perd des vies, mais n'est pas encore mort
				chronoInvulnerable = 2;
			}
		}
	}

	// La fonction pour appeler la Mort du joueur
	public void Mort() {
		// isDead blocks repeated deaths until respawn clears it, so NombreMorts counts each death
		// once.
		if (!isDead && !isWin) {
			isDead = true;
			NombreMorts++;
			PC2D.CharacterDie ();
			StartCoroutine(respawn());
		}
	}

	// La fonction checkpoint
	public void CheckPoint(GameObject elm) {
		if (!isWin) {	// Si le joueur n'a pas encore gagné le niveau
			// Quand on passe un checkpoint, on enregistre sa position afin de le respawn à ce checkpoint la 
            PointDeSauvegarde = elm;        // Le point de sauvegarde prend la valeurs de l'objet "point de sauvegarde/passage"

            // Every CHECKPOINT in the scene receives the newly reached one through
            // DesactivateCheckPoint.
            foreach (CHECKPOINT c in FindObjectsOfType(typeof(CHECKPOINT)) as CHECKPOINT[])
            {
                c.DesactivateCheckPoint(elm); // Désactiver les les checkpoints des autres, on garde que celui de notre enregistrement de point de sauvegarde en cas de mort
            }
        }
	}

	// La fonction gagner
	public void Gagne() {
		if (!isWin) {

			// Once isWin is set below, damage, death, healing, pause, checkpoints and the timed
			// part of Update all stop.
			disableCharacter ();

            JOUEUR.GetComponent<Animator>().enabled = false;

            isWin = true;

            // Mettre la musique du jeu en pause (si la musique sur Pause est celle du jeu)
            if (isAudio)
            {
				audioSource.Pause ();
			}


			int Score = 0;
			int chronometreMinutes = 0;
			int chronometreSecondes = 0;
			int chronometreCentimes = 0;

			// Le text qui sera afficher comme temps limite == temps du chrono le plus élevé
			string tempsLimiteText = "Plus de " + tempsPourFinirLeJeu.ToString () + " minutes";
			// Convertir les minutes limites en heures, si le temps est supérieur à 60 minutes
			if (tempsPourFinirLeJeu > 60) {
				// Limits above 60 minutes read as hours plus unpadded minutes: 90 gives "Plus de
				// 1h30" and 65 gives "1h5". Exactly 60 stays in minutes.
				int heures = tempsPourFinirLeJeu/60;
				int minutes = tempsPourFinirLeJeu - heures*60;
				tempsLimiteText = "Plus de " + heures.ToString () + "h" + minutes.ToString ();
			}

			// Only a finish under the limit scores; otherwise the text stays "Plus de ..." and
			// Score is 0. With a limit of 0 this test is never true, so the division below never
			// divides by zero.
			if (Chrono < tempsPourFinirLeJeu * 60) {	// Si le chrono est bien inférieur au chrono le plus élevé, alors il y a un score.
				chronometreMinutes = Mathf.FloorToInt (Chrono / 60);
				chronometreSecondes = Mathf.FloorToInt (Chrono - chronometreMinutes * 60);
				// Chrono 125.37 gives 2, 5 and 37, shown as 2'5''37.
				chronometreCentimes = Mathf.FloorToInt (Chrono * 100 - (chronometreMinutes * 6000 + chronometreSecondes * 100));
				tempsLimiteText = chronometreMinutes.ToString () + "\'" + chronometreSecondes.ToString () + "\'\'" + chronometreCentimes.ToString ();
				// Calculer le score (plus on finit vite, plus il y a de points, on prend en compte les morts, on sait que le temps max est tempsPourFinirLeJeu
				float avancementChrono = 100 * ((tempsPourFinirLeJeu * 60 - Chrono) / (tempsPourFinirLeJeu * 60));
				// Score is the squared percentage of time left, at most 10000. A 10 min limit
				// finished at 150 s gives 75, so 5625 points. Each death costs 1000, floored at 0.
				Score = (int) Mathf.Round (avancementChrono * avancementChrono);
				Score -= NombreMorts * 1000;
				if (Score < 0) {	// Mettre le score à 0 si cela passe en négatif
					Score = 0;
				}
			}

			// Montrer le curseur et l'UI de victoire
			Cursor.visible = true;
			// The cursor is freed so the victory buttons can be clicked.
			Cursor.lockState = CursorLockMode.None;
			UiGagne.SetActive (true);
			UiTemps.text = "Temps : " + tempsLimiteText;
			UiMorts.text = "Nombre de morts : " + NombreMorts.ToString ();
			UiScore.text = "Score : " + Score.ToString () + " pts";
		}
	}

	// La fonction pauseGame() -> Le menu "Pause"
	public void PauseGame() {
		// On appelle la fonction que si le joueur n'a pas gagner et que le jeu n'est pas déjà en pause
		if (!isWin && !isPaused) {
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			isPaused = true;
			UiPause.SetActive (true);
			// timeScale 0 stops every scaled timer: Chrono, invulnerability and the respawn waits.
			Time.timeScale = 0f;
			// Mutes every sound. ResumeGame restores volume 1.
			AudioListener.volume = 0f; // Pour ne plus entendre les sons du jeu.
			// Mettre la musique du jeu en pause (si la musique sur Pause est celle du jeu)
			if (isAudio) {
				audioSource.Pause ();
			}
		}
	}

	// La fonction resumeGame() -> Le menu "Continuer"
	public void ResumeGame() {
		// On appelle la fonction que si le joueur n'a pas gagner (on ne sait pas si le jeu est déjà en pause, car la fonction est utilisé au Début pour initialiser le setup)
		if (!isWin) {
			// Also called from Start to set the initial state, so it must not rely on the game
			// having been paused.
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
			isPaused = false;
			UiPause.SetActive (false);
			Time.timeScale = 1.0f;
			AudioListener.volume = 1f;
			if (isAudio) {
				audioSource.Play ();
			}
		}
	}

	// La fonction resetLevel() -> Le menu "Recommencer niveau"
	// La fonction peut être appelée avec un événement associé à un bouton dans l'inspect
	public void ResetLevel() {
		// Charger à nouveau le level avec Scene Manager
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	// La fonction quitLevel() -> Le menu "Quitter niveau"
	// La fonction peut être appelée avec un événement associé à un bouton dans l'inspect
	public void QuitLevel() {
		// Retourner au Musée, ou au menu principal, on utilise la build settings pour ça
		Time.timeScale = 1f;	// Quitté depuis la pause, rendre le temps et le son
		AudioListener.volume = 1f;
		SceneManager.LoadScene (0);
	}

	// QUITTER LE JEU
	public void QuitTheGame () {
		Application.Quit ();
	}

	// ------------------------------------ Les Messages -------------------------------
	// Afficher un message
	public void showMessage(string message, KeyCode touche = KeyCode.None, GameObject go = null) {

		Text textMessage = cadreDuMessage.transform.Find("TEXTE").GetComponent<Text>();
		RectTransform fondCadre = cadreDuMessage.transform.Find("BG").GetComponent<RectTransform>();
		GameObject okButton = cadreDuMessage.transform.Find("OK").gameObject;
		Text textOk = okButton.transform.Find("TextOK").GetComponent<Text>();

		textMessage.text = message;
		string[] message_en_ligne = message.Split('\n');
		// Sizing looks only at the first 4 lines: height is 25 px plus 22 per extra line, width is
		// 10 px per character of the longest line, kept between 100 and 450. 2 lines with 30
		// characters give 300 x 47, background 320 x 57. An empty message counts as one line and
		// gets width 100.
		int nbeDeLignes = message_en_ligne.Length;
		if (nbeDeLignes > 4) {
			nbeDeLignes = 4;
		}
		int longueurMax = 0;
		for(int i = 0; i < nbeDeLignes ; i++)
		{
			if (message_en_ligne[i].Length > longueurMax)
			{
				longueurMax = message_en_ligne[i].Length;
			}
		}
		int textHeight = 25 + (nbeDeLignes-1)*22;
		int textWidth = longueurMax * 10;
		if (textWidth > 450){
			textWidth = 450;
		} else if (textWidth < 100) {
			textWidth = 100;
		}
		// Redimensionner la boite de texte sur l'écran en fonction de la taille du message, et du nombre de ligne
		textMessage.GetComponent<RectTransform>().sizeDelta = new Vector2(450, textHeight);
		// Redimensionner le fond du message
		fondCadre.sizeDelta = new Vector2(textWidth + 20, textHeight + 10);

		// Si le message attend un input
		okButton.SetActive(false);
		// Keys without a case below show their enum name.
		if (touche != KeyCode.None) {
			okButton.SetActive(true);
			// Pour pouvoir traduir les nom des touches dans une autre langue
			string touche_en_texte = touche.ToString ();
			switch (touche_en_texte)
			{
			case "UpArrow":
				touche_en_texte = "▲";
				break;
			case "RightArrow":
				touche_en_texte = "►";
				break;
			case "DownArrow":
				touche_en_texte = "▼";
				break;
			case "LeftArrow":
				touche_en_texte = "◄";
				break;
			case "Return":
				touche_en_texte = "Entrée";
				break;
			case "Escape":
				touche_en_texte = "Échap";
				break;
			case "Space":
				touche_en_texte = "Espace";
				break;
			case "LeftAlt":
				touche_en_texte = "Alt";
				break;
			case "RightAlt":
				touche_en_texte = "Alt";
				break;
			case "LeftShift":
				touche_en_texte = "ꜛMaj";
				break;
			case "RightShift":
				touche_en_texte = "ꜛMaj";
				break;
			}
			textOk.text = touche_en_texte;

			// Places the key label from the background width and line count; with the example
			// above, x = 157 and y = 36.
			float xPos = (textWidth+20)/2 -3;
			float yPos = 47 - (nbeDeLignes-1)*11;
			okButton.GetComponent<RectTransform> ().anchoredPosition  = new Vector2(xPos, yPos);
		}

		// Afficher le message
		cadreDuMessage.SetActive(true);

		// Overwritten on every call, so a message shown without an object clears the link.
		pullObject = go;
	}

	// Cacher le message
	public void hideMessage() {
		cadreDuMessage.SetActive(false);
		// Always unblocks the player, even when the message did not block it.
		JOUEUR.GetComponent<PlatformerCharacter2D>().bloqueLeJoueur = false;
	}

	// -------------------------- Audio ---------------------------

	// Jouer la musique du niveau actuel
	public void playMusique() {

        // Reuses an AudioSource already on this object instead of adding a second one.
        if (gameObject.GetComponent<AudioSource>() == null) {	// S'il n'y a pas d'audio, alors il faudra en ajouter un
            Debug.Log("new");
			audioSource = gameObject.AddComponent<AudioSource>();
		} else {	// Si il y a un audio, le récupérer
			audioSource = gameObject.GetComponent<AudioSource>();
            Debug.Log("upd");
		}
		audioSource.clip = MusiqueDeJeu;
		audioSource.loop = true;
        audioSource.volume = Volume;
        isAudio = true;
        audioSource.Play ();
	}

	// Arêter la musique du niveau actuel
	public void stopMusique() {
		if (gameObject.GetComponent<AudioSource> () != null) {
			gameObject.GetComponent<AudioSource> ().Stop ();
		}
	}

	/// <summary>
	/// Plateforme gives the side view, Aventure the top-down view (vueDuDessus).
	/// </summary>
	public enum GameType{
		Plateforme,
		Aventure,
	}

}
