// The host's part that Unity plays for these scripts, and no more: it builds the car-select screen and the
// levels with every [SerializeField] field set, calls Awake and then Start, runs frames and delivers
// trigger contacts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host keeps every scene object in the objects list in creation order. Frame, Touch, Find, Get
/// and Screen work only through that list, and Build replaces its scene part whenever the active
/// scene's name changes.
/// </summary>
public class Game
{
    /// <summary>
    /// Shared by the CarSelect and GameManager wiring as "mesh", so an index means the same car in
    /// both scenes: 0 is the sedan, 1 the taxi and 2 the police car. Their names are what Screen
    /// prints.
    /// </summary>
    private static readonly Mesh[] meshes = {
        new Mesh { name = "sedan" }, new Mesh { name = "taxi" }, new Mesh { name = "police" } };
    /// <summary>
    /// Wired as "materials" in both scenes, so colour index 1 is "red" on the select screen and in
    /// the level alike.
    /// </summary>
    private static readonly Material[] colours = {
        new Material { name = "white" }, new Material { name = "red" }, new Material { name = "blue" } };

    private readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Objects that have no mesh, Text or Button but still count as shown. Screen prints them by
    /// name while they are active.
    /// </summary>
    private readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Name of the scene the list was last built for. Frame compares it with the active scene to
    /// notice a LoadScene made by a script.
    /// </summary>
    private string builtScene;

    /// <summary>
    /// The scene is built here and not on the first frame, so Awake and Start have already run when
    /// the caller first looks at the screen.
    /// </summary>
    public Game(string scene) {
        SceneManager.LoadScene(scene);
        Build();
    }

    /// <summary>
    /// First throws when no object has the name. With duplicate names, the earliest added object is
    /// returned.
    /// </summary>
    public GameObject Find(string name) => objects.First(o => o.name == name);

    /// <summary>
    /// Returns the first component of type T in creation order, and throws when no object has one.
    /// </summary>
    public T Get<T>() where T : Component => objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    // One frame: a scene loaded since the last one is built first, then each active object gets Update.
    public void Frame(float deltaTime) {
        // Only a change of name triggers a build, so loading the scene that is already active does
        // not rebuild it.
        if (SceneManager.GetActiveScene().name != builtScene) {
            Build();
        }
        Time.deltaTime = deltaTime;
        // The active objects are copied before the loop. An object that is deactivated by an
        // earlier Update still gets its Update this frame, and one activated mid-loop waits until
        // the next frame.
        foreach (var o in objects.Where(o => o.activeSelf).ToList()) {
            o.SendMessage("Update");
        }
    }

    public void Run(float seconds) {
        // One 0.25 s frame per step until the total reaches seconds, so Run(2) gives 8 frames and
        // Run(0.75) gives 3. 0.25 is exact in binary, so the sum does not drift.
        for (float t = 0; t < seconds; t += 0.25f) {
            Frame(0.25f);
        }
    }

    // A trigger contact as Unity reports it: each object gets the message with the other's collider.
    public void Touch(string first, string second, string message) {
        // The first object hears first. Each side gets the other's Collider, or null if the other
        // has none.
        Find(first).SendMessage(message, Find(second).GetComponent<Collider>());
        Find(second).SendMessage(message, Find(first).GetComponent<Collider>());
    }

    // What the screen shows: the scene, the car in its colour, and each text, button and panel showing.
    public string Screen() {
        // The scene name always comes first. The rest follow creation order, which is why the
        // tests' expected arrays list entries in the order the scene builders add objects.
        var shown = new List<string> { SceneManager.GetActiveScene().name };
        foreach (var o in objects.Where(o => o.activeSelf)) {
            if (o.GetComponent<MeshFilter>() != null) {
                // The Rigidbody is searched upward through parents. In a level, CarBody's
                // Rigidbody sits on PlayerCar, and in CarSelect there is none, so that car never
                // shows as frozen.
                bool frozen = o.GetComponentInParent<Rigidbody>()?.isKinematic == true;
                // This assumes the scripts have set the mesh and material of every active car
                // before Screen is called.
                shown.Add($"car: {o.GetComponent<MeshFilter>().sharedMesh.name} {o.GetComponent<MeshRenderer>().material.name}"
                    + (frozen ? " (frozen)" : ""));
            } else if (o.GetComponent<Text>() != null) {
                // The checks run in order, so an object with both Text and Button is shown as
                // text.
                shown.Add($"{o.name}: {o.GetComponent<Text>().text}");
            } else if (o.GetComponent<Button>() != null) {
                shown.Add($"{o.name}: {(o.GetComponent<Button>().interactable ? "on" : "off")}");
            } else if (panels.Contains(o)) {
                shown.Add(o.name);
            }
        }
        return string.Join(" | ", shown);
    }

    private void Build() {
        builtScene = SceneManager.GetActiveScene().name;
        // Kept objects stay at the front of the list. They are not sent Awake or Start again.
        objects.RemoveAll(o => !o.dontDestroyOnLoad);
        panels.Clear();
        // Marks where the new scene's objects begin in the list.
        int kept = objects.Count;
        // Any other name, such as "Level03" or "LevelSelect", builds nothing, and only the kept
        // objects remain.
        switch (builtScene) {
            case "CarSelect": CarSelectScene(); break;
            case "Level01": LevelScene("Level02", 2); break;
            case "Level02": LevelScene("Level03", 3); break;
        }
        var added = objects.Skip(kept).ToList();
        // Every new object gets Awake before any gets Start, so a Start can rely on another
        // object's Awake. Inactive objects get both too, whereas Unity waits until they are
        // activated.
        added.ForEach(o => o.SendMessage("Awake"));
        added.ForEach(o => o.SendMessage("Start"));
    }

    private GameObject Add(string name, bool active = true, bool panel = false) {
        var o = new GameObject(name);
        o.SetActive(active);
        objects.Add(o);
        if (panel) {
            panels.Add(o);
        }
        return o;
    }

    // Sets [SerializeField] fields as Unity does from the scene: field names, each followed by its value.
    private static void Wire(Component script, params object[] fields) {
        // The arguments are name/value pairs, so an odd count runs past the end. Each name must be
        // a non-public instance field that the script's own type declares, or GetField returns
        // null and SetValue throws.
        for (int i = 0; i < fields.Length; i += 2) {
            script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(script, fields[i + 1]);
        }
    }

    private SceneFader Fader() {
        // fadeTime is left at its default of 1 s, which is the one-second fade that Player.Fades
        // checks.
        var fader = Add("Fader").AddComponent<SceneFader>();
        Wire(fader, "img", fader.gameObject.AddComponent<Image>());
        return fader;
    }

    /// <summary>
    /// MeshFilter and MeshRenderer start empty. The scripts choose the mesh and the material.
    /// </summary>
    private GameObject Car(string name) {
        var car = Add(name);
        car.AddComponent<MeshFilter>();
        car.AddComponent<MeshRenderer>();
        return car;
    }

    private void CarSelectScene() {
        var getCoins = Add("GetCoins").AddComponent<Button>();
        // Unlock starts hidden and is shown only if a script activates it.
        var unlock = Add("Unlock", false);
        // The arguments run left to right, so the objects are added as CarSelect, Fader, Car,
        // Start, Gem, Cars, SedanColours, TaxiColours, PoliceColours and EngineSound. That is the
        // order Screen uses, after GetCoins and Unlock, which were added first.
        Wire(Add("CarSelect").AddComponent<CarSelect>(), "fader", Fader(), "car", Car("Car"),
            "mesh", meshes, "materials", colours, "start", Add("Start").AddComponent<Button>(),
            "getCoinsButton", getCoins, "getCoinsButtonGO", getCoins.gameObject,
            "unlock", unlock, "unlockText", unlock.AddComponent<Text>(), "gem", Add("Gem").AddComponent<Text>(),
            "content", Add("Cars", true, true), "sedanMat", Add("SedanColours", false, true),
            "taxiMat", Add("TaxiColours", false, true), "policeMat", Add("PoliceColours", false, true),
            "carEngineStart", Add("EngineSound").AddComponent<AudioSource>());
        Add("AdmobManager").AddComponent<AdmobManager>();
    }

    /// <summary>
    /// Level01 passes ("Level02", 2) and Level02 passes ("Level03", 3). Level03 itself is never
    /// built.
    /// </summary>
    private void LevelScene(string nextLevel, int levelToUnlock) {
        var playerCar = Add("PlayerCar");
        // The visible car is a child of PlayerCar, so Screen's parent search finds the Rigidbody
        // added to PlayerCar below.
        var body = Car("CarBody");
        body.transform.SetParent(playerCar.transform);
        var music = Add("Music").AddComponent<AudioSource>();
        // Music is already playing when the scripts wake.
        music.Play();
        var gameManager = Add("GameManager").AddComponent<GameManager>();
        Wire(gameManager, "sceneFader", Fader(), "gameOverUI", Add("GameOverUI", false, true), "car", body,
            "mesh", meshes, "materials", colours, "music", music, "win", Add("WinSound").AddComponent<AudioSource>(),
            "nextLevel", nextLevel, "levelToUnlock", levelToUnlock);
        // This Collider is what Touch hands to the bay, the edges and the wall.
        playerCar.AddComponent<Collider>();
        Wire(playerCar.AddComponent<Collision>(), "gameManager", gameManager);
        var spot = Add("ParkingSpot");
        spot.AddComponent<Collider>();
        Wire(spot.AddComponent<ParkingSpot>(), "gameManager", gameManager,
            "levelComplatedUI", Add("LevelComplatedUI", false, true), "timeUI", Add("Timer").AddComponent<Text>(),
            "player", playerCar.AddComponent<Rigidbody>());
        // Four edge triggers, children of the bay. The tests touch them by these names.
        foreach (var side in new[] { "Back", "Front", "Left", "Right" }) {
            var edge = Add("ParkingSpot" + side);
            edge.transform.SetParent(spot.transform);
            edge.AddComponent<Collider>();
            edge.AddComponent<ChildTrigger>();
        }
        // The wall carries no script. Any reaction to touching it comes from the scripts on
        // PlayerCar.
        Add("Wall").AddComponent<Collider>();
    }
}
