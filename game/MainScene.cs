/*
 * Builds the scene "Main" entirely in code. Load hands Build to the engine, which clears the
 * previous scene, runs Build and only then activates the root objects that are still active. Build
 * creates the controller object and one hidden full-screen Canvas per menu through Menu<T>. It
 * then fills each menu with labels, fields, sliders and buttons placed relative to their parent,
 * stores them in the menu components' fields and hooks button listeners to menu and controller
 * methods. Because the engine sends no Awake or OnEnable while Build runs, every field set here is
 * in place before any behaviour starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene "Main" built in code, as a Unity scene would hold it: the objects, the values of their
/// fields and the listeners of their buttons. The screen is 800 by 600, each menu a Canvas at its
/// centre; the message board takes the top strip and the inventory the bottom one.
/// </summary>
public static class MainScene
{
    public static void Load()
    {
        Engine.LoadScene("Main", Build);
    }

    /// <summary>
    /// The parent is set before localPosition on purpose: SetParent keeps the world position and
    /// rewrites localPosition, so only a value written afterwards stays relative to the parent. A
    /// label at (0, 200) under a menu centred at (400, 300) thus ends at world (400, 500).
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float width, float height)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector2(x, y);
        obj.transform.sizeDelta = new Vector2(width, height);
        return obj;
    }

    /// <summary>
    /// Returns its argument so a creation can be hidden inline; while Build runs, SetActive only
    /// records activeSelf, since the engine skips activation during a load.
    /// </summary>
    static GameObject Hide(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    static Text Label(string name, Transform parent, float x, float y, string text, float width = 300, float height = 40)
    {
        Text label = Make(name, parent, x, y, width, height).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption is a child Text of the same size at the button's centre, so look lists it one
    /// level under the button; a null onClick leaves the button with no listener from here.
    /// </summary>
    static Button MakeButton(string name, Transform parent, float x, float y, string label, UnityAction onClick, float width = 150, float height = 50)
    {
        GameObject obj = Make(name, parent, x, y, width, height);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        Label("Text", obj.transform, 0, 0, label, width, height);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static InputField Field(string name, Transform parent, float x, float y)
    {
        GameObject obj = Make(name, parent, x, y, 250, 40);
        obj.AddComponent<Image>();
        return obj.AddComponent<InputField>();
    }

    /// <summary>
    /// Each menu is a root at the screen centre with a full-size Background image, hidden at once
    /// so that a menu shows only when something activates it.
    /// </summary>
    static T Menu<T>(string name) where T : Menus
    {
        GameObject obj = Make(name, null, 400, 300, 800, 600);
        obj.AddComponent<Canvas>();
        T menu = obj.AddComponent<T>();
        menu.Background = Make("Background", obj.transform, 0, 0, 800, 600).AddComponent<Image>();
        Hide(obj);
        return menu;
    }

    static Text Elvish(string name, Transform parent, float y, string text, string translation)
    {
        Text label = Label(name, parent, 0, y, text, 600);
        label.font = new Font("Elvish");
        label.gameObject.AddComponent<translatable>().translation = translation;
        return label;
    }

    /// <summary>
    /// A 30 by 30 coin with a large gravityScale and a box collider; made under the hidden Prefabs
    /// holder, it stays inactive, and the match lanes receive these three as their coin objects.
    /// </summary>
    static GameObject Coin(string name, Transform holder)
    {
        GameObject coin = Make(name, holder, 0, 0, 30, 30);
        coin.AddComponent<Image>();
        coin.AddComponent<Rigidbody2D>().gravityScale = 100;
        coin.AddComponent<BoxCollider2D>();
        return coin;
    }

    static void Build()
    {
        // One root carries GameController, SolutionController and Inventory, which the fields and
        // listeners below refer to.
        GameObject controller = new GameObject("GameController");
        GameController gc = controller.AddComponent<GameController>();
        SolutionController solutions = controller.AddComponent<SolutionController>();
        Inventory inventory = controller.AddComponent<Inventory>();
        new GameObject("EventSystem").AddComponent<EventSystem>();

        MainMenu main = Menu<MainMenu>("MainMenu");
        Options options = Menu<Options>("OptionsMenu");
        Credts credits = Menu<Credts>("CreditsMenu");
        Ezam door = Menu<Ezam>("DoorMenu");
        Maze maze = Menu<Maze>("MazeMenu");
        RealmOfPossibilities realm = Menu<RealmOfPossibilities>("Realm");
        HouseOfToad house = Menu<HouseOfToad>("ToadHouse");
        Quenya quenya = Menu<Quenya>("QuenyaMenu");
        Multiplayer match = Menu<Multiplayer>("MultiplayerMenu");
        DanceRoom dance = Menu<DanceRoom>("DanceRoom");
        // Prefabs is hidden so the coins under it stay inactive; Overlay is an active root centred
        // like the menus.
        GameObject prefabs = Hide(new GameObject("Prefabs"));
        GameObject overlay = Make("Overlay", null, 400, 300, 800, 600);

        // The controller's menu list holds all ten menus; of them only the main menu is switched
        // back on here.
        gc.MenusList = new List<Menus> { main, options, credits, door, maze, realm, house, quenya, match, dance };
        gc.MainMenu = main;
        gc.Arial = new Font("Arial");
        gc.PlayerName = "";
        main.gameObject.SetActive(true);

        // Main menu
        Transform parent = main.transform;
        main.Title = Label("Title", parent, 0, 200, "Menu", 400, 60);
        InputField nameInput = Field("NameInput", parent, 0, 120);
        // NameOK is a child of the field, so x 200 is measured from the field's centre; it passes
        // the field's object to setName and then calls UpdateCredits on the credits menu.
        MakeButton("NameOK", nameInput.transform, 200, 0, "OK", () =>
        {
            gc.setName(nameInput.gameObject);
            credits.UpdateCredits();
        }, 80, 40);
        // Play gets no listener; its Rigidbody2D has simulated off, so the engine's physics leaves
        // it in place, and the gravityScale of 50 only takes effect once simulation is turned on.
        Button play = MakeButton("Play", parent, 0, 40, "Play", null, 200);
        Rigidbody2D body = play.gameObject.AddComponent<Rigidbody2D>();
        body.simulated = false;
        body.gravityScale = 50;
        main.PlayButton = play.gameObject.AddComponent<PlayButton>();
        main.PlayButton.PlayBroken = new UnityEvent();
        main.Options = MakeButton("Options", parent, -255, -60, "Options", () => gc.SwapTo(options));
        main.Credits = MakeButton("Credits", parent, -85, -60, "Credits", () => gc.SwapTo(credits));
        main.Exit = MakeButton("Exit", parent, 85, -60, "Exit", () => gc.SwapTo(door));
        main.HiddenRoom = MakeButton("HiddenRoom", parent, 255, -60, "???", () => gc.SwapTo(realm));
        foreach (Button hidden in new[] { main.Options, main.Credits, main.Exit, main.HiddenRoom }) Hide(hidden.gameObject);

        // Options: the sliders whose combinations are the solutions
        parent = options.transform;
        var sliders = new List<Slider>();
        foreach (string name in new[] { "Audio", "Video", "FOV", "Dificulty", "Bananas" })
        {
            // Sliders stack 60 apart from y 200 down, since sliders.Count is the index of the one
            // being made: 200, 140, 80, 20, -40.
            Slider slider = Make(name, parent, -100, 200 - 60 * sliders.Count, 300, 30).AddComponent<Slider>();
            slider.maxValue = 100;
            SliderTrack track = slider.gameObject.AddComponent<SliderTrack>();
            track.value = Label(name + "Value", slider.transform, 220, 0, "0", 80, 30);
            // Each slider's SliderTrack gets a value label 220 to the right, and every change of
            // the value calls its SetValue.
            slider.onValueChanged.AddListener(value => track.SetValue());
            sliders.Add(slider);
        }
        // Chained assignment gives the options menu and the solution checker the very same
        // sliders; Bananas goes only to the options menu.
        options.Audio = solutions._audio = sliders[0];
        options.Video = solutions._video = sliders[1];
        options.FOV = solutions._fov = sliders[2];
        options.Dificulty = solutions._dificulty = sliders[3];
        options.Bananas = sliders[4];
        MakeButton("Apply", parent, -200, -120, "Apply", solutions.ValidateSolution);
        MakeButton("DarkMode", parent, 0, -120, "Dark Mode", gc.ToggleModes);
        solutions._return = MakeButton("Return", parent, 200, -120, "Return", gc.GoToMainMenu);

        // Credits, rolling up from below the screen, with the letters of the Elf
        credits.RoolOut = Make("RoolOut", credits.transform, 0, -600, 600, 600);
        // RoolOut begins 600 below the credits menu's centre, so its contents start below the
        // screen; destination is set further down to (0, 600, 0).
        parent = credits.RoolOut.transform;
        credits.creditsText = Label("CreditsText", parent, -50, 0, "Fix the Menu\n\nA game about a broken menu\n&\nThank you for playing", 400, 500);
        credits.E = MakeButton("E", parent, 250, 100, "E", null, 40, 40).gameObject;
        credits.L = MakeButton("L", parent, 250, 0, "L", null, 40, 40).gameObject;
        credits.F = MakeButton("F", parent, 250, -100, "F", null, 40, 40).gameObject;
        foreach (GameObject letter in new[] { credits.E, credits.L, credits.F })
        {
            // The foreach variable is fresh on each pass, so each letter's listener passes its own
            // object to ProgressPuzzle.
            letter.GetComponent<Button>().onClick.AddListener(() => credits.ProgressPuzzle(letter));
        }
        credits.destination = new Vector3(0, 600, 0);
        credits.aceleration = 2.4f;
        credits.textColor = Color.white;

        // The door
        parent = door.transform;
        door.mainDoor = MakeButton("MainDoor", parent, -150, 40, "Door", null, 150, 250).gameObject;
        door.doNotDisturb = Label("DoNotDisturb", door.mainDoor.transform, 0, 0, "Do Not Disturb", 140, 30).gameObject;
        // The second door is hidden, calls Jump when clicked and also carries a Buttons component.
        door.teleportingDoor = Hide(MakeButton("TeleportDoor", parent, 150, 100, "Door", () => door.Jump(), 100, 150).gameObject);
        door.teleportingDoor.AddComponent<Buttons>();
        door.GetOutCat = Hide(Label("GetOutCat", parent, 0, -170, "Get out! Can't you read the sign?", 400).gameObject);
        door.WinScreen = Hide(Label("WinScreen", parent, 0, 100, "You got in!", 400).gameObject);
        // Continue lives under WinScreen, so it appears only with that label; it resets the door
        // menu before swapping to the maze.
        MakeButton("Continue", door.WinScreen.transform, 0, -60, "Continue", () =>
        {
            door.ResetWin();
            gc.SwapTo(maze);
        });
        door.SpawnPoints = new List<Vector2> { new Vector2(100, 120), new Vector2(280, 120), new Vector2(190, -100) };
        door.sprites = new List<Sprite> { new Sprite(), new Sprite() };

        // The maze
        maze.fases = new List<GameObject>();
        // Four stacked phases share the maze's centre and only Fase1 starts visible; fase is
        // declared inside the loop, so each Turn button passes its own phase to ChangeFase.
        var fases = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject fase = Make("Fase" + i, maze.transform, 0, 0, 800, 400);
            MakeButton("Turn" + i, fase.transform, 0, -150, "Turn", () => maze.ChangeFase(fase));
            if (i > 1) Hide(fase);
            fases.Add(fase);
        }
        // The end label starts hidden; the gate lock's OpenLock event shows it, and its Leave
        // button resets the maze before going to the realm.
        GameObject end = Hide(Label("End", maze.transform, 0, 150, "The gate is open", 400).gameObject);
        MakeButton("Leave", end.transform, 0, -100, "Leave", () =>
        {
            maze.ResteMaze();
            gc.SwapTo(realm);
        });
        GameObject gate = Make("Gate", fases[3].transform, 250, 50, 120, 160);
        gate.AddComponent<Image>();
        Lock gateLock = gate.AddComponent<Lock>();
        gateLock.OpenLock = new UnityEvent();
        gateLock.OpenLock.AddListener(() => end.SetActive(true));
        // The key sits in the fourth phase, has the gate as its Lock and three SpawnPoints for its
        // RandomSpawn.
        GameObject mazeKey = Make("MazeKey", fases[3].transform, 0, 0, 60, 60);
        mazeKey.AddComponent<Image>();
        Key key = mazeKey.AddComponent<Key>();
        key.Lock = gateLock;
        key.KeyUsed = new UnityEvent();
        mazeKey.AddComponent<RandomSpawn>().SpawnPoints = new List<Vector2> { new Vector2(-250, 100), new Vector2(-150, -50), new Vector2(-300, -50) };
        // The fly lives in the third phase but is also handed to Toad's house below, so one object
        // links the maze and the house; its RandomSpawn has Unique set to false.
        GameObject princess = Make("PrincessFly", fases[2].transform, 0, 0, 50, 50);
        princess.AddComponent<Image>();
        Fly fly = princess.AddComponent<Fly>();
        RandomSpawn flight = princess.AddComponent<RandomSpawn>();
        flight.Unique = false;
        flight.SpawnPoints = new List<Vector2> { new Vector2(-250, 100), new Vector2(250, 100), new Vector2(-200, -100) };

        // The Realm and its doors
        parent = realm.transform;
        realm.Title = Label("RealmTitle", parent, 0, 200, "", 400);
        realm.HouseOfToad = MakeButton("ToToad", parent, -255, 50, "Toad", () => gc.SwapTo(house)).gameObject;
        realm.Quenya = MakeButton("ToQuenya", parent, -85, 50, "Elf", () => gc.SwapTo(quenya)).gameObject;
        realm.Multiplayer = MakeButton("ToMultiplayer", parent, 85, 50, "Multiplayer", () => gc.SwapTo(match)).gameObject;
        realm.Dancer = MakeButton("ToDance", parent, 255, 50, "Dance", () => gc.SwapTo(dance)).gameObject;
        MakeButton("RealmBack", parent, 0, -120, "Back", gc.GoToMainMenu);

        // Toad's house
        parent = house.transform;
        GameObject toad = Make("Toad", parent, -150, 50, 150, 150);
        toad.AddComponent<Image>();
        // Toad's own lock has SaveThePrincess on its OpenLock event; the fly below is given this
        // lock, not the gate's.
        Lock toadLock = toad.AddComponent<Lock>();
        toadLock.OpenLock = new UnityEvent();
        toadLock.OpenLock.AddListener(house.SaveThePrincess);
        house.message = Label("ToadSays", parent, 120, 170, "Ribbit. You look tired, traveler.", 450, 60);
        MakeButton("Rest", parent, 120, 50, "Rest", house.Rest);
        house.RestPanel = Hide(Make("RestPanel", parent, 120, -60, 300, 80));
        house.RestPanel.AddComponent<Image>();
        MakeButton("ToadBack", parent, -150, -150, "Back", () => gc.SwapTo(realm));
        house.PrincessFly = princess;
        house.VoiceLines = new List<string>
        {
            "Ribbit. Every fly in this realm is my daughter's friend.",
            "The menu was not always broken, you know.",
            "I once jumped so high I saw the credits roll by."
        };
        // The fly is wired back to the house, to Toad's lock and to the third maze phase, and its
        // KeyUsed event calls its own Settle.
        fly.House = house;
        fly.Lock = toadLock;
        fly.MazeToFlee = fases[2];
        fly.KeyUsed = new UnityEvent();
        fly.KeyUsed.AddListener(fly.Settle);
        fly.positionToFlee = new Vector2(-250, 100);
        fly.positionToSettle = new Vector2(300, -150);

        // The elf's riddles
        parent = quenya.transform;
        quenya.RealmOfPossibility = realm;
        quenya.Opening = Elvish("Opening", parent, 210, "Aiya, ranyar! Nai i quetta hiruva lyé.", "Hail, wanderer! May the word find you.").gameObject;
        // Only Stage1 starts visible; Stage2 and FinalStage are hidden, and each Submit hands its
        // captured answer field to the matching query method.
        quenya.Stage1 = Make("Stage1", parent, 0, 60, 100, 100);
        Elvish("Riddle", quenya.Stage1.transform, 80, "Queta meldo ar mina.", "Speak friend and enter.");
        InputField answer1 = Field("Answer1", quenya.Stage1.transform, -80, 0);
        MakeButton("Submit1", quenya.Stage1.transform, 120, 0, "Submit", () => quenya.firstQuery(answer1), 100, 40);
        quenya.Stage2 = Hide(Make("Stage2", parent, 0, 60, 100, 100));
        Elvish("Question", quenya.Stage2.transform, 80, "Mana i essë lyenya?", "What is your name?");
        InputField answer2 = Field("Answer2", quenya.Stage2.transform, -80, 0);
        MakeButton("Submit2", quenya.Stage2.transform, 120, 0, "Submit", () => quenya.secondQuery(answer2), 100, 40);
        quenya.FinalStage = Hide(Make("FinalStage", parent, 0, 60, 100, 100));
        MakeButton("MountDoom", quenya.FinalStage.transform, 0, 20, "Mount Doom", quenya.SolveMountDoom);
        quenya.solutionMountDoom = Label("MountDoomSolution", quenya.FinalStage.transform, 0, -40, "");
        MakeButton("QuenyaBack", parent, 0, -170, "Back", () => gc.SwapTo(realm));

        // The button-mashing match, its coins in a holder as prefabs are
        parent = match.transform;
        GameObject gold = Coin("GoldCoin", prefabs.transform);
        GameObject silver = Coin("SilverCoin", prefabs.transform);
        GameObject bronze = Coin("BronzeCoin", prefabs.transform);
        // A local generic helper builds one lane: a box 40 above the menu centre at x, a name
        // label above it, a score label starting at "0" below, and the three coin templates.
        T Lane<T>(string name, float x) where T : BoxMash
        {
            GameObject lane = Make(name, match.transform, x, 40, 100, 100);
            lane.AddComponent<Image>();
            T mash = lane.AddComponent<T>();
            mash.Nome = Label(name + "Name", lane.transform, 0, 65, "", 180, 30);
            mash.Score = Label(name + "Score", lane.transform, 0, -65, "0", 100, 30);
            mash.GoldCoin = gold;
            mash.SilverCoin = silver;
            mash.BronzeCoin = bronze;
            return mash;
        }
        // Lanes stand at x -300, -100, 100 and 300: the player's on the left and three computer
        // lanes after it.
        match.player = Lane<BoxMash>("You", -300);
        Button mash = match.player.gameObject.AddComponent<Button>();
        // The player's lane gets a Button that starts not interactable, so clicking it calls
        // SpawnCoin only once that is turned on.
        mash.interactable = false;
        mash.onClick.AddListener(match.player.SpawnCoin);
        match.Players = new List<BoxMashIA> { Lane<BoxMashIA>("Cpu1", -100), Lane<BoxMashIA>("Cpu2", 100), Lane<BoxMashIA>("Cpu3", 300) };
        match.CountDown = Label("CountDown", parent, 0, 210, "");
        match.PrizeMessage = Label("PrizeMessage", parent, 0, 160, "", 780);
        Hide(match.PrizeMessage.gameObject);
        match.startTimer = 3;
        match.Duration = 10;
        // An 800-wide trigger strip 150 below the centre with a CoinKiller; being a trigger, it
        // makes the engine send OnTriggerEnter2D to both sides of each overlap.
        GameObject floor = Make("Floor", parent, 0, -150, 800, 20);
        floor.AddComponent<Image>();
        floor.AddComponent<BoxCollider2D>().isTrigger = true;
        floor.AddComponent<CoinKiller>();
        MakeButton("MultiplayerBack", parent, 0, -185, "Back", () => gc.SwapTo(realm), 150, 30);

        MakeButton("DanceBack", dance.transform, 0, -150, "Back", () => gc.SwapTo(realm));

        // The overlay: messages on top, the inventory along the bottom
        MessageSystem messages = overlay.AddComponent<MessageSystem>();
        // The message board spans the top strip, 270 above the overlay's centre, and starts hidden
        // with an empty text child.
        messages.MessageBoard = Make("MessageBoard", overlay.transform, 0, 270, 800, 60);
        messages.MessageBoard.AddComponent<Image>();
        Label("MessageText", messages.MessageBoard.transform, 0, 0, "", 800, 60);
        Hide(messages.MessageBoard);
        // The inventory panel sits 250 below the centre, starts hidden, carries the tag
        // "Inventory" and begins with an empty item list.
        inventory.Panel = Hide(Make("InventoryPanel", overlay.transform, 0, -250, 800, 100));
        inventory.Panel.AddComponent<Image>();
        inventory.Panel.tag = "Inventory";
        inventory.Itens = new List<GameObject>();
    }
}
