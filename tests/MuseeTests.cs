/*
 * These tests check the museum, driven by GLOBAL on the first-person controller: Escape pauses, a
 * painting that is both near and visible selects its level, and the player's place survives a trip
 * to a level and back. Smaller components follow: sound zones, camera cycling, menu and scene
 * loaders, level reset, and the wheel blur. The last test reads AutoTile and CollisionData from
 * XML. Setup callbacks passed to Hote.Musee add the extra objects each test needs.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// Le musée, les menus et les données
public class MuseeTests
{
    /// <summary>
    /// The painting is looked up by name on each access, so it resolves in whichever museum scene
    /// is loaded.
    /// </summary>
    static GameObject Tableau { get { return GameObject.Find("Tableau"); } }

    static void Approche(GLOBAL global)
    {
        // Sending OnTriggerEnter with the player's collider stands in for walking into the
        // painting's trigger, with no physics movement.
        Tableau.SendMessage("OnTriggerEnter", global.GetComponent<Collider>());
    }

    [Fact]
    public void GLOBALEchapMetEnPauseEtReprend()
    {
        GLOBAL global = Hote.Musee();

        // The first Escape shows the menu, stops time and sound, frees the cursor and disables the
        // FPS controller. The second Escape restores each of these.
        Hote.Touche(KeyCode.Escape);
        Assert.True(global.Menu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(global.GetComponent<FirstPersonController>().enabled);

        Hote.Touche(KeyCode.Escape);
        Assert.False(global.Menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(global.GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void GLOBALDevantUnTableauVuMontreLesBoutonsEtEChargeSonNiveau()
    {
        GLOBAL global = Hote.Musee();
        Assert.False(global.BoutonsNiveaux.activeSelf);

        Approche(global);
        // Visibility is set by hand because being close alone does not show the level buttons.
        Tableau.GetComponent<Renderer>().isVisible = true;
        Hote.Images(2);
        Assert.True(global.BoutonsNiveaux.activeSelf);
        Hote.Touche(KeyCode.E);
        Assert.Equal("NIVEAU1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GLOBALGardeLaPlaceDuJoueurEntreLeMuseeEtLeNiveau()
    {
        GLOBAL global = Hote.Musee();
        Assert.Equal(new Vector3(0f, 1f, 0f), global.transform.position);
        global.transform.position = new Vector3(2f, 1f, 4f);
        // The quaternion has length 1 (0.36 + 0.64), a pure turn about Y, so the rotation can be
        // compared exactly after reloading.
        global.transform.rotation = new Quaternion(0f, 0.6f, 0f, 0.8f);

        Hote.Charger("NIVEAU1");
        Hote.Charger("MUSEE");
        // The old reference belonged to the unloaded scene, so GLOBAL is fetched again from
        // FPSController.
        global = GameObject.Find("FPSController").GetComponent<GLOBAL>();
        Assert.Equal(new Vector3(2f, 1f, 4f), global.transform.position);
        Assert.Equal(new Quaternion(0f, 0.6f, 0f, 0.8f), global.transform.rotation);
        // Control is off right after the return and back on within six frames.
        Assert.False(global.GetComponent<FirstPersonController>().enabled);
        Hote.Images(6);
        Assert.True(global.GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void TRIGGERNIVEAUDesigneLeTableauProcheEtVuSeulement()
    {
        GLOBAL global = Hote.Musee();
        Renderer rendu = Tableau.GetComponent<Renderer>();

        Approche(global);
        Hote.Images(1);
        // Being near without being seen selects nothing.
        Assert.Null(global.tableauView);

        rendu.isVisible = true;
        Hote.Images(1);
        Assert.Same(Tableau, global.tableauView);
        Assert.Equal("NIVEAU1", global.tableauScene);

        // Going out of view clears both the painting and its scene name, which becomes the empty
        // string.
        rendu.isVisible = false;
        Hote.Images(1);
        Assert.Null(global.tableauView);
        Assert.Equal("", global.tableauScene);

        rendu.isVisible = true;
        Hote.Images(1);
        // Leaving the trigger clears the selection even while the painting is still visible.
        Tableau.SendMessage("OnTriggerExit", global.GetComponent<Collider>());
        Hote.Images(1);
        Assert.Null(global.tableauView);
    }

    [Fact]
    public void SPACESOUNDFaitTaireLeJoueurDansSaZone()
    {
        GLOBAL global = Hote.Musee(() => new GameObject("Espace").AddComponent<SPACESOUND>());
        GameObject zone = GameObject.Find("Espace");
        AudioSource son = global.GetComponent<AudioSource>();

        // Inside the Espace zone the player's AudioSource is disabled, and leaving the zone
        // re-enables it.
        zone.SendMessage("OnTriggerEnter", global.GetComponent<Collider>());
        Hote.Images(1);
        Assert.False(son.enabled);
        zone.SendMessage("OnTriggerExit", global.GetComponent<Collider>());
        Hote.Images(1);
        Assert.True(son.enabled);
    }

    [Fact]
    public void CameraSwitchMontreLaSuivanteEtRevientALaPremiere()
    {
        GameObject[] cameras = null;
        Text bouton = null;
        Hote.Musee(() =>
        {
            cameras = new[] { new GameObject("Vue"), new GameObject("Haut"), new GameObject("Loin") };
            bouton = new GameObject("Bouton").AddComponent<Text>();
            CameraSwitch c = new GameObject("Cameras").AddComponent<CameraSwitch>();
            c.objects = cameras;
            c.text = bouton;
        });
        // Only one CameraSwitch exists, so index 0 is the one built in the callback.
        CameraSwitch cs = Object.FindObjectsOfType<CameraSwitch>()[0];
        Assert.Equal("Vue", bouton.text);

        // Each call activates only the next camera and writes its name on the button. Three calls
        // wrap around: Vue, Haut, Loin, Vue.
        cs.NextCamera();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(cameras, c => c.activeSelf));
        Assert.Equal("Haut", bouton.text);
        cs.NextCamera();
        cs.NextCamera();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(cameras, c => c.activeSelf));
        Assert.Equal("Vue", bouton.text);
    }

    [Fact]
    public void MenuSceneLoaderFaitSonMenuAuReveil()
    {
        Hote.Musee(() =>
        {
            GameObject menu = new GameObject("MenuUI");
            new GameObject("Chargeur").AddComponent<MenuSceneLoader>().menuUI = menu;
        });

        // The menu is instantiated exactly once when the loader wakes.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "MenuUI (Clone)");
    }

    [Fact]
    public void SceneAndURLLoaderFermeLaPauseAvantDeChargerEtOuvreLesAdresses()
    {
        GameObject pause = null;
        SceneAndURLLoader loader = null;
        Hote.Musee(() =>
        {
            loader = new GameObject("Chargeur").AddComponent<SceneAndURLLoader>();
            pause = new GameObject("Pause");
            pause.transform.parent = loader.transform;
            pause.AddComponent<PauseMenu>();
        });
        // Starting from a paused state shows that SceneLoad resets time and volume to 1 and hides
        // the child pause object.
        Time.timeScale = 0f;
        AudioListener.volume = 0f;

        loader.LoadURL("https://example.org/credits");
        Assert.Equal("https://example.org/credits", Engine.OpenedURL);
        loader.SceneLoad("NIVEAU1");
        Assert.False(pause.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Hote.Images(1);
        // The new scene is only active after a frame.
        Assert.Equal("NIVEAU1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelResetRechargeLaSceneChargee()
    {
        GAME game = Hote.Niveau();
        new GameObject("Recommencer").AddComponent<LevelReset>().OnPointerClick(new PointerEventData());
        Hote.Images(1);

        Assert.Equal("NIVEAU1", SceneManager.GetActiveScene().name);
        // Unity's overloaded == reports the destroyed GAME as null. A fresh GAME exists in the
        // reloaded NIVEAU1.
        Assert.True(game == null);
        Assert.NotNull(GameObject.Find("GAME"));
    }

    [Fact]
    public void ExampleWheelControllerTourneEtDonneSonFlouAuMateriau()
    {
        Rigidbody roue = null;
        Renderer rendu = null;
        Hote.Musee(() =>
        {
            GameObject go = new GameObject("Roue");
            roue = go.AddComponent<Rigidbody>();
            rendu = go.AddComponent<Renderer>();
            ExampleWheelController w = go.AddComponent<ExampleWheelController>();
            w.acceleration = 500f;
            w.motionVectorRenderer = rendu;
        });
        // The shader property ID for _MotionAmount is fetched once and used for every read.
        int flou = Shader.PropertyToID("_MotionAmount");

        Engine.Press(KeyCode.UpArrow);
        Hote.Images(1);
        // After one frame the spin is -10 on x and the blur 0.1. After 20 more frames the spin
        // reaches -100 while the blur stops at 0.25.
        Assert.Equal(-10f, roue.angularVelocity.x, 3);
        Assert.Equal(0.1f, rendu.material.GetFloat(flou), 3);
        Hote.Images(20);
        Assert.Equal(-100f, roue.angularVelocity.x, 3);
        Assert.Equal(0.25f, rendu.material.GetFloat(flou));

        Engine.Release(KeyCode.UpArrow);
        Engine.Press(KeyCode.DownArrow);
        Hote.Images(15);
        // Once reversed, the blur becomes -0.25 (doubled to -0.5 here).
        Assert.Equal(-0.5f, rendu.material.GetFloat(flou) * 2, 3);
    }

    [Fact]
    public void AutoTileEtCollisionDataSeLisentDeLeurXml()
    {
        // The XML names differ from the fields: root ATSAutotile, name maps to autoTileName, and
        // the two empty tile elements give two entries.
        AutoTile tuiles = (AutoTile)new XmlSerializer(typeof(AutoTile)).Deserialize(new StringReader(
            "<ATSAutotile><name>Herbe</name><textureWidth>64</textureWidth><textureHeight>32</textureHeight><tile /><tile /></ATSAutotile>"));
        Assert.Equal("Herbe", tuiles.autoTileName);
        Assert.Equal(64, tuiles.textureWidth);
        Assert.Equal(32, tuiles.textureHeight);
        Assert.Equal(2, tuiles.autoTileData.Count);

        CollisionData collisions = (CollisionData)new XmlSerializer(typeof(CollisionData)).Deserialize(new StringReader(
            "<ATSCollisions><collision>Full</collision><collision>None</collision></ATSCollisions>"));
        Assert.Equal(new[] { TileInfo.CollisionType.Full, TileInfo.CollisionType.None }, collisions.collisions);
    }
}
