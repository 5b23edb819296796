// Plays the engine's part: builds the scenes in code and plays each line read as frames.
using System;
using System.Linq;
using TMPro;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Engine;

public static class Program
{
    /// <summary>
    /// Step runs the builder at the pending scene index, so each entry's action creates that
    /// scene's whole object tree in code.
    /// </summary>
    static Program() => Scenes.AddRange([("MainMenu", Menu), ("Level1", () => Level(true)), ("EndlessLevel", () => Level(false)),
        ("Multiplayer", Multiplayer), ("Lobby", Lobby)]);

    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    public static string Start(string scene = "MainMenu")
    {
        // Kept objects are destroyed too, so every start begins empty; the frame that Run("")
        // steps removes them at its end and returns the first state.
        Objects.ForEach(UnityEngine.Object.Destroy);
        SceneManager.LoadScene(scene);
        return Run("");
    }

    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A click finds the first active object with that name and presses its Button if it has
        // one; the words are then emptied so exactly one idle frame follows.
        if (words is ["click", var name])
        {
            Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy)?.GetComponent<Button>()?.onClick.Invoke();
            words = [];
        }
        // Each non-number is a key held for the whole line, parsed case-insensitively, so "space"
        // works and an unknown word throws.
        var keys = words.Where(w => !float.TryParse(w, out _)).Select(w => Enum.Parse<KeyCode>(w, true)).ToArray();
        // Numbers add up as seconds at 0.02 s per frame: "D 1" gives 50 frames, "S 3.1" 155, and a
        // line without a number 0.
        var frames = Math.Round(words.Where(w => float.TryParse(w, out _)).Sum(float.Parse) / Time.deltaTime);
        // At least one frame always runs, and only the first sees the keys as newly pressed, so
        // GetKeyDown fires once per line while held keys act on every frame.
        for (int frame = 0; frame == 0 || frame < frames; frame++)
            Step(keys, frame == 0);
        return State();
    }

    /// <summary>
    /// One entry per active root after the scene name: world position, scale only when x or y
    /// differs from 1, text on one line, and every trigger the Animator got, as in "Bird (-5, 0.5)
    /// scale (-1, 1)".
    /// </summary>
    static string State() => string.Join(" | ", Objects.Where(g => g.transform.parent == null && g.activeInHierarchy).Select(g =>
        $"{g.name} {g.transform.position}" + (g.transform.localScale is { x: 1, y: 1 } ? "" : " scale " + g.transform.localScale)
        + (g.GetComponent<TextMeshProUGUI>() is { } t ? $" \"{t.text.Replace('\n', ' ')}\"" : "")
        + string.Concat(g.GetComponent<Animator>()?.triggers.Select(name => " " + name) ?? []))
        .Prepend(SceneManager.GetActiveScene().name));

    /// <summary>
    /// x and y are world coordinates and SetParent keeps them: the SpawnPoint added at (1.5, 0.5)
    /// under the bird at (0, 0.5) sits 1.5 to its right and moves with it.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y);
        obj.transform.SetParent(parent?.transform);
        return obj;
    }

    /// <summary>
    /// Fields come as name/value pairs set by reflection through the base classes; a name found in
    /// none of them makes the search run past object and throw.
    /// </summary>
    static T Add<T>(GameObject obj, params object[] fields) where T : Component, new() => Set(obj.AddComponent<T>(), fields);

    /// <summary>
    /// Every collider is a plain Collider2D box; the GameObject comes back so callers can chain a
    /// layer or another component.
    /// </summary>
    static GameObject Box(GameObject obj, float width, float height, bool trigger = false) =>
        Add<Collider2D>(obj, "size", new Vector2(width, height), "isTrigger", trigger).gameObject;

    static ButtonClickedEvent Click(string name, GameObject parent) => Add<Button>(Add(name, parent)).onClick;

    static void Menu()
    {
        var menu = Add<MainMenu>(Add("MainMenu"));
        Click("Campaign", menu.gameObject).AddListener(menu.StartCampaign);
        Click("Endless", menu.gameObject).AddListener(menu.StartEndless);
        Click("Multiplayer", menu.gameObject).AddListener(menu.StartMultiplayer);
    }

    static void Level(bool campaign)
    {
        var logic = Add("Logic", tag: "Logic");
        var gameOver = Add("GameOver");
        var pauseMenu = Add("PauseMenu");
        var movementText = Add<TextMeshProUGUI>(Add("MovementText"));
        var restart = Add<RestartLevel>(logic, "gameOverScreen", gameOver);
        // The campaign's Score has a goal of 2, so the second point sets hitGoal; the endless
        // level only counts.
        SimpleScore score = campaign ? Add<Score>(logic, "goal", 2) : Add<SimpleScore>(logic);
        // scoreText is private to SimpleScore, so Set finds it only by walking up from Score's
        // type.
        Set(score, "scoreText", Add<TextMeshProUGUI>(Add("ScoreText")));
        var menu = Add<MenuController>(logic, "menu", pauseMenu);
        Click("Restart", gameOver).AddListener(restart.Restart);
        Click("Back", pauseMenu).AddListener(menu.BackToMenu);
        // Deactivated after their buttons are added, so Restart and Back cannot be clicked until
        // their parent is shown.
        gameOver.SetActive(false);
        pauseMenu.SetActive(false);
        Add("Camera", tag: "MainCamera");

        var bird = Add("Bird", null, 0, 0.5f, "Character");
        // Layer 8 lies outside the layer-6 mask given to Movement as jumpableGround, while the
        // ground boxes below are put on layer 6.
        bird.layer = 8;
        Add<Rigidbody2D>(bird, "gravityScale", 5f);
        bird.AddComponent<CircleCollider2D>();
        bird.AddComponent<Animator>();
        var die = bird.AddComponent<Die>();
        var movement = Add<Movement>(bird, "jumpableGround", new LayerMask(1 << 6), "isDead", die, "canFly", true, "movementText", movementText);
        // The Controller starts disabled, and canLand is true only in the campaign.
        Add<Controller>(bird, "enabled", false, "spawnPoint", Add("SpawnPoint", bird, 1.5f, 0.5f).transform,
            "bullet", new GameObject("Bullet", b => Bullet(b, false)), "movementText", movementText, "isDead", die, "canLand", campaign);

        var startMap = Add("StartMap");
        // A box 1 high centred at y -0.5 has its top at 0, so a body 1 high rests at y 0.5, where
        // the bird starts.
        Box(Add("StartGround", startMap, 0, -0.5f), 30, 1).layer = 6;
        var moveGrid = Add<MoveGrid>(startMap, "map", startMap, "move", movement);
        // With the spawner at y 3 and heightOffset 0.5, pipe centres fall between 2.5 and 3.5.
        Add<PipeSpawnScript>(Add("PipeSpawner", null, 25, 3), "pipe", new GameObject("Pipe", p => Pipe(p, false)),
            "heightOffset", 0.5f, "moveGrid", moveGrid);
        if (campaign)
        {
            var map = Add("LandingMap");
            Add<Ground>(map, "score", score, "map", map);
            // The landing ground spans x 25 to 75; the Trap-tagged spike stands at 45, the Finish
            // trigger at 60, and End is a solid wall at 64 from y -0.5 to 5.5.
            Box(Add("LandingGround", map, 50, -0.5f), 50, 1).layer = 6;
            Box(Add("Spike", map, 45, 0.5f, "Trap"), 1, 1);
            Box(Add("Finish", map, 60, 0.5f), 1, 1, true).AddComponent<Finish>();
            Box(Add("End", map, 64, 2.5f), 1, 6).AddComponent<End>();
        }
    }

    static void Pipe(GameObject pipe, bool networked)
    {
        pipe.AddComponent<Animator>();
        // Top and Bottom are 4 high, centred 6 above and below the pipe, leaving a gap from -4 to
        // 4 that the Middle and Spring triggers fill.
        Box(Add("Top", pipe, 0, 6, "Pipe"), 1, 4);
        Box(Add("Bottom", pipe, 0, -6, "Pipe"), 1, 4);
        var middle = Box(Add("Middle", pipe), 0.5f, 8, true);
        Box(Add("Spring", pipe), 0.5f, 8, true);
        if (networked)
        {
            pipe.AddComponent<NetworkObject>();
            pipe.AddComponent<MovePipeMultiplayer>();
        }
        else
        {
            pipe.AddComponent<PipeMoveScript>();
            middle.AddComponent<PipeMiddle>();
        }
    }

    static void Bullet(GameObject bullet, bool networked)
    {
        var rb = Add<Rigidbody2D>(Box(bullet, 0.5f, 0.5f, true), "gravityScale", 0f);
        // The type is written as global::Bullet, since inside Program the bare name means this
        // method.
        if (networked)
            Add<BulletMultiplayer>(bullet, "rb", rb).gameObject.AddComponent<NetworkObject>();
        else
            Add<global::Bullet>(bullet, "rb", rb);
    }

    static void Multiplayer()
    {
        // The prefab's build code runs on every Instantiate, so each spawned bird gets fresh
        // components and its own SpawnPoint 1.5 to its right.
        Add<NetworkManager>(Add("NetworkManager"), "PlayerPrefab", new GameObject("Bird", bird =>
        {
            bird.AddComponent<Rigidbody2D>();
            bird.AddComponent<CircleCollider2D>();
            bird.AddComponent<NetworkObject>();
            bird.AddComponent<OwnerNetworkAnimator>();
            Add<ControllerMultiplayer>(bird, "spawnPoint", Add("SpawnPoint", bird, 1.5f).transform, "bullet", new GameObject("Bullet", b => Bullet(b, true)));
            bird.AddComponent<DieMultiplayer>();
        }));
        var ui = Add("NetworkManagerUI");
        Add<NetworkManagerUI>(ui, "hostBtn", Add<Button>(Add("Host", ui)), "joinBtn", Add<Button>(Add("Join", ui)));
    }

    static void Lobby() => Add<GameplayManager>(Add<NetworkObject>(Add("GameplayManager", null, 25)).gameObject,
        "prefab", new GameObject("Pipe", p => Pipe(p, true)), "heightOffset", 1f);
}
