    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityStandardAssets.Characters.FirstPerson;

    public class GLOBAL : MonoBehaviour
    {
        
        // On définit les variables
        public GameObject Menu; // Il faut mettre l'objet du Menu Général dans l'inspecteur
        public GameObject BoutonsNiveaux; // Le liens pour charger les niveaux

        private bool isPaused; // Pour mettre en pause le jeu

        // A associer si il y a un tableau d'accès à un niveau
        public GameObject tableauView;
        public string tableauScene;

    /// <summary>
    /// Set once a level load starts, so repeated key presses do not load the scene twice.
    /// </summary>
    private bool isLoading;

        // Cette fonction est appelée si le jeu se ferme
        private void OnDestroy()
        {
            // On sauvegarde la position du personnage
            PlayerPrefs.SetFloat("PositionX", this.transform.position.x);
            // These keys are written whenever this object is destroyed, including when loading a
            // level unloads the hub, so the next Start restores them.
            PlayerPrefs.SetFloat("PositionY", this.transform.position.y);
            PlayerPrefs.SetFloat("PositionZ", this.transform.position.z);

            // On sauvegarde l'orientation de la caméra
            PlayerPrefs.SetFloat("RotationX", this.transform.rotation.x);
            // Rotation is stored as the four raw quaternion components and rebuilt in the same
            // order in Start.
            PlayerPrefs.SetFloat("RotationY", this.transform.rotation.y);
            PlayerPrefs.SetFloat("RotationZ", this.transform.rotation.z);
            PlayerPrefs.SetFloat("RotationW", this.transform.rotation.w);
            Debug.Log("ON SAUVEGARDE : " + PlayerPrefs.GetFloat("PositionX") + " - " + PlayerPrefs.GetFloat("PositionY") + " - " + PlayerPrefs.GetFloat("PositionZ"));

    }

        // Use this for initialization
        void Start()
        {
            // Time and listener volume start again at 1, whatever the previous scene left.
            AudioListener.volume = 1f; // Pour que l'on puisse entendre
        Time.timeScale = 1f; // On met le temps sur 1 (normal, comme au démarrage du jeu)
            Menu.SetActive(false); // On cache le menu
            Cursor.visible = false; // On cache la souris
            Cursor.lockState = CursorLockMode.Locked; // On la bloque au centre de l'écran
            isPaused = false; // On met le jeu en pause à false (car le jeu n'en est pas du tout dans ce cas.
        BoutonsNiveaux.SetActive(false); // On cache le liens, vu qu'on est pas à proximité
        // Cleared so no painting is selected until a TRIGGERNIVEAU reports one.
        tableauView = null; // On met le tableau en vue à aucun tableau.
        tableauScene = "";

            enableCharacter();

            // Si la position du perso a déjà été sauvegarder : --> Donc on a déja joué au jeu
            if (PlayerPrefs.HasKey("PositionX"))
            {
                // The controller is off while the saved transform is written, and Reactivate
                // switches it back on 0.1 s later.
                disableCharacter();
                // On enregistre la position
                this.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionX"), PlayerPrefs.GetFloat("PositionY"), PlayerPrefs.GetFloat("PositionZ"));

                // On enregistre la rotation
                this.transform.rotation = new Quaternion(PlayerPrefs.GetFloat("RotationX"), PlayerPrefs.GetFloat("RotationY"), PlayerPrefs.GetFloat("RotationZ"), PlayerPrefs.GetFloat("RotationW"));

                // Pour être sur que la camera soit complétement rechargée on attend 0.1 seconde
                StartCoroutine(Reactivate());
            }
        }

        IEnumerator Reactivate()
        {
            yield return new WaitForSeconds(0.1f);
            enableCharacter();
        }

        // Update is called once per frame
        void Update()
        {
            // Menu Pause
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (!isPaused)
                    // Dans ce script il y a la désactivation de l'objet Character, donc l'impossibilité de bouger.
                    pauseGame3D();
                else
                {
                    resumeGame3D();
                }
            }

            // Affichage du lien / passage au niveau
            if (tableauView != null && tableauScene != null)
            {
                // tableauView is the real test, because TRIGGERNIVEAU clears tableauScene to an
                // empty string, not null.
                BoutonsNiveaux.SetActive(true);
                if ((Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.E)) && !isLoading)
                {
                isLoading = true;
                SceneManager.LoadScene(tableauScene);
                }
            }
            else
            {
                BoutonsNiveaux.SetActive(false);
            }
        }

        // La fonction pour désactiver le perso
        public void disableCharacter()
        {
            GetComponent<FirstPersonController>().enabled = false;
        }

        // La fonction pour réactiver le perso
        public void enableCharacter()
        {
            GetComponent<FirstPersonController>().enabled = true;
        }

        // La fonction pauseGame3D() -> Le menu "Pause"
        public void pauseGame3D()
        {
            AudioListener.volume = 0f;
            Time.timeScale = 0f;
            Menu.SetActive(true);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            isPaused = true;

            disableCharacter();
        }

        // La fonction resumeGame3D() -> Le menu "Pause"
        public void resumeGame3D()
        {
            AudioListener.volume = 1f;
            Time.timeScale = 1f;
            Menu.SetActive(false);
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            isPaused = false;

            enableCharacter();
        }

        // QUITTER LE JEU
        public void quitGame3D()
        {
            Application.Quit();
        }
    }
