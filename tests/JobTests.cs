/*
 * Plays each feature of the game from its first screen, one xUnit fact apiece, and every test
 * builds a new Player, which loads the scene again and, when given a name, types it and confirms
 * it. Actions go in as text lines through Player.Do, and results are read back through the
 * statically imported Find, Text, Component and Current. Where the game picks things at random, a
 * test repeats an action under a fixed cap until the wanted state shows. PlayerPrefs and the
 * random generator are static, so both carry over from one test to the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

/// <summary>
/// One test a job of ../shared/jobs.md, each from a freshly loaded scene.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheMainMenu()
    {
        // With no name given, the name field and its OK button stay up, and Options appears only
        // once Play has broken.
        new Player();
        Assert.Equal("MainMenu", Current.name);
        Assert.All(new[] { "Title", "NameInput", "NameOK", "Play" }, name => Assert.NotNull(Find(name)));
        Assert.Null(Find("Options"));
    }

    [Fact]
    public void NameIsTrimmedSavedSeedsRandomAndGoesIntoTheCredits()
    {
        new Player(" 7 ");
        // The first draw after confirming " 7 ". Loading again with "7" has to give the same draw,
        // so the seed is set from the trimmed name and is set the same way each time.
        int drawn = Random.Range(0, 1000000);
        new Player("7");
        Assert.Equal(drawn, Random.Range(0, 1000000));
        Assert.Equal("7", Component<GameController>().PlayerName);
        string players = PlayerPrefs.GetString("Players");
        Assert.StartsWith("Larry,", players);
        // Each of the two loads above saved the trimmed name, so "7" comes last twice. PlayerPrefs
        // lives for the whole process, so other tests may have added names between "Larry" and
        // these two.
        Assert.EndsWith(",7,7", players);
        Assert.Null(Find("NameInput"));
        Assert.Null(Find("NameOK"));
        // The credits list the saved players one per line, under a "Players" heading.
        Assert.Contains("\nPlayers\n" + players.Replace(',', '\n') + "\n", Component<Credts>().creditsText.text);
        new Player("   ");
        Assert.Equal("", Component<GameController>().PlayerName);
    }

    [Fact]
    public void PlayBreaksOnTheFourthClickAndShowsTheHiddenButtons()
    {
        // Three clicks and a three-second wait leave Play and the title as they were. Only the
        // fourth click on the same scene removes Play and changes the title.
        var player = new Player().Do("click Play", "click Play", "click Play", "wait 3");
        Assert.NotNull(Find("Play"));
        Assert.Equal("Menu", Text("Title"));
        player.Do("click Play", "wait 3");
        Assert.Null(Find("Play"));
        Assert.Equal("Fix the Menu", Text("Title"));
        Assert.All(new[] { "Options", "Credits", "Exit", "HiddenRoom" }, name => Assert.NotNull(Find(name)));
    }

    [Fact]
    public void OptionsOpensAndReturnsAndDarkModeTogglesEveryBackground()
    {
        // BreakPlay comes first because Options exists only after Play has broken.
        var player = new Player().BreakPlay().Do("click Options");
        Assert.Equal("OptionsMenu", Current.name);
        player.Do("click Return");
        Assert.Equal("MainMenu", Current.name);
        player.Do("click Options", "click DarkMode");
        // MenusList holds every menu, not only the one on show, so DarkMode has to recolour menus
        // that are hidden as well.
        List<Menus> menus = Component<GameController>().MenusList;
        Assert.All(menus, menu => Assert.Equal(Color.black, menu.Background.color));
        player.Do("click DarkMode");
        Assert.All(menus, menu => Assert.Equal(Color.white, menu.Background.color));
    }

    [Fact]
    public void ThreeSolutionsFixTheMenuAndReturnReloads()
    {
        // Moving a slider also writes its value to the label beside it, so 42 shows as "42".
        var player = new Player().BreakPlay().Do("click Options", "slide Audio 42");
        Assert.Equal("42", Text("AudioValue"));
        SolutionController solutions = Component<SolutionController>();
        string[] messages = { "First Solution Entered. Keep Going!", "Second Solution Entered. Just one more!", "Final Solution Entered. The Menu has been fixed!" };
        for (int i = 0; i < 3; i++)
        {
            // Enter moves all four sliders to one stored solution. The 2.5-second wait gives the
            // message board time to fade in.
            player.Enter(solutions.solutions[i]).Do("click Apply", "wait 2.5");
            Assert.Equal(messages[i], Text("MessageText"));
            // An alpha within 0.01 of 1 shows that the fade-in has finished.
            Assert.Equal(1, Find("MessageBoard").GetComponent<Image>().color.a, 0.01);
        }
        // One wait of 0.02 is exactly one frame of the stub clock, enough for a pending scene load
        // to run. A different SolutionController instance then proves that the scene was rebuilt.
        player.Do("click Return", "wait 0.02");
        Assert.NotSame(solutions, Component<SolutionController>());
        Assert.Equal("MainMenu", Current.name);
        Assert.NotNull(Find("Play"));
    }

    [Fact]
    public void CreditsRollWithThePlayersAndGoBack()
    {
        var player = new Player("7").BreakPlay().Do("click Credits");
        Transform roll = Find("RoolOut").transform;
        // The roll's height is read right after opening Credits, so that its movement can be
        // measured from there.
        float start = roll.localPosition.y;
        player.Do("wait 1");
        // Within one second the roll has to climb more than 100 units.
        Assert.True(roll.localPosition.y > start + 100);
        Assert.Contains("Players\nLarry\n", Text("CreditsText"));
        player.Do("wait 11");
        Assert.Equal("MainMenu", Current.name);
        // Twelve seconds in, the credits have gone back to the main menu, and the roll is back
        // within 10 units of where it started.
        Assert.True(roll.localPosition.y < start + 10);
    }

    [Fact]
    public void ElfLettersTeachQuenya()
    {
        // The four-second wait comes before the letters are clicked. E, L, F is the winning order,
        // while RuleTests shows that E, F, L resets the puzzle.
        var player = new Player("7").BreakPlay().Do("click Credits", "wait 4", "click E", "click L", "click F");
        Assert.All(new[] { "E", "L", "F" }, name => Assert.Equal(Color.green, Find(name).GetComponentInChildren<Text>().color));
        Assert.Equal("You have learned the language of the Elf, Quenya!", Text("MessageText"));
        // After the letters are learned, the Quenya room's opening is shown in plain English, in
        // Arial.
        player.Do("wait 10").Through("ToQuenya");
        Assert.Equal("Hail, wanderer! May the word find you.", Text("Opening"));
        Assert.Equal("Arial", Find("Opening").GetComponent<Text>().font.name);
    }

    [Fact]
    public void DoorOpensOnTheTeleportingDoorAndWinsIntoTheMaze()
    {
        // After 2.9 seconds the teleporting door is still absent, and 0.1 seconds later it is
        // there.
        var player = new Player("7").BreakPlay().Do("click Exit", "wait 2.9");
        Assert.Null(Find("TeleportDoor"));
        player.Do("wait 0.1");
        Vector3 first = Find("TeleportDoor").transform.position;
        player.Do("wait 1");
        // One second later the door has jumped somewhere else.
        Assert.NotEqual(first, Find("TeleportDoor").transform.position);
        // The DoNotDisturb sign moves onto the teleporting door after some number of clicks. The
        // loop stops as soon as it does, or after 300 clicks.
        for (int i = 0; i < 300 && Find("DoNotDisturb").transform.parent.name != "TeleportDoor"; i++) player.Do("click TeleportDoor");
        player.Do("click MainDoor");
        Assert.NotNull(Find("WinScreen"));
        player.Do("click Continue");
        Assert.Equal("MazeMenu", Current.name);
    }

    [Fact]
    public void MazeTurnsAndTheKeyOpensTheGate()
    {
        // Turn1 hides Fase1 and shows exactly one of the other three faces.
        var player = new Player("7").BreakPlay().ThroughDoor().Do("click Turn1");
        Assert.Null(Find("Fase1"));
        Assert.Single(new[] { "Fase2", "Fase3", "Fase4" }, name => Find(name) != null);
        // TurnTo clicks whichever Turn button is on show until Fase4 comes up, because a turn can
        // land on any face.
        player.TurnTo("Fase4").Do("drag MazeKey Gate");
        Assert.NotNull(Find("End"));
        Assert.Null(Find("MazeKey"));
        player.Do("click Leave");
        // Leaving the maze puts it back to its start: only Fase1 is active, and every other face
        // and the end panel are off.
        Assert.Equal("Realm", Current.name);
        Maze maze = Component<Maze>();
        Assert.True(maze.fase1.activeSelf);
        Assert.All(maze.fases.Append(maze.end), fase => Assert.False(fase.activeSelf));
    }

    [Fact]
    public void InventoryTakesTheKeyOnceAndLetsItOut()
    {
        var player = new Player("7").BreakPlay().ThroughDoor().TurnTo("Fase4");
        GameObject key = Find("MazeKey");
        // The key starts at one of the spawn points listed in its RandomSpawn, matched by local
        // position.
        Assert.Contains((Vector2)key.transform.localPosition, key.GetComponent<RandomSpawn>().SpawnPoints);
        Vector3 start = key.transform.position;
        // A drag from the maze straight onto Turn4 leaves the key where it was.
        player.Do("drag MazeKey Turn4");
        Assert.Equal(start, key.transform.position);
        // A right click opens the inventory panel, and a second right click closes it.
        player.Do("right");
        Assert.NotNull(Find("InventoryPanel"));
        // Clicking the key twice stores it only once.
        player.Do("click MazeKey", "click MazeKey");
        Assert.Equal(new[] { key }, Component<Inventory>().Itens);
        Assert.Equal("InventoryPanel", key.transform.parent.name);
        // Dragging the key out of the inventory drops it onto Turn4's position and puts it back
        // under MazeMenu.
        player.Do("drag MazeKey Turn4");
        Assert.Empty(Component<Inventory>().Itens);
        Assert.Equal("MazeMenu", key.transform.parent.name);
        Assert.Equal(Find("Turn4").transform.position, key.transform.position);
        player.Do("right");
        Assert.Null(Find("InventoryPanel"));
    }

    [Fact]
    public void RealmRollsItsTitleAndEachDoorOnEveryEntry()
    {
        var player = new Player("7").BreakPlay();
        var seen = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            player.Do("click HiddenRoom");
            Assert.Contains(Text("RealmTitle"), new[] { "Realm of Possibility", "Realm of Probability" });
            seen.Add(Text("RealmTitle"));
            foreach (string door in new[] { "ToToad", "ToQuenya", "ToMultiplayer", "ToDance" }) seen.Add(door + (Find(door) != null));
            player.Do("click RealmBack");
        }
        // Two titles, plus four doors each seen present and absent, gives 2 + 4 × 2 = 10. Forty
        // entries are expected to show every one of these cases.
        Assert.Equal(10, seen.Count);
    }

    [Fact]
    public void ToadsRestFadesAndHeAsksForThePrincess()
    {
        var player = new Player("7").BreakPlay().Through("ToToad").Do("click Rest", "wait 1");
        // One second into the rest, the panel's alpha is between 0.3 and 0.7, so it is partway
        // through fading.
        Assert.InRange(Find("RestPanel").GetComponent<Image>().color.a, 0.3f, 0.7f);
        player.Do("wait 4");
        Assert.Equal("You Feel Rested.", Text("MessageText"));
        Assert.StartsWith("Now that you have rested I have a favor to ask.", Text("ToadSays"));
        // The panel is gone 7.5 seconds after Rest was clicked.
        player.Do("wait 2.5");
        Assert.Null(Find("RestPanel"));
    }

    [Fact]
    public void PrincessFlyGoesHomeToToad()
    {
        Player player = FlyToToad();
        Assert.StartsWith("Don't give me to King Toad Friend.", Text("MessageText"));
        // The voice lines are copied now, before the fly is delivered and before any rest.
        List<string> lines = Component<HouseOfToad>().VoiceLines.ToList();
        player.Do("right", "drag PrincessFly Toad");
        Assert.Equal("Princess Fly? How did you know she was missing. Thank you so much fellow traveler! I hope this help you in your journey. "
            + Component<SolutionController>().GetSolutionText(0), Text("ToadSays"));
        Assert.Equal("ToadHouse", Find("PrincessFly").transform.parent.name);
        var said = new List<string>();
        // Each rest cycle takes 7.5 seconds, so every pass reads what Toad says once the cycle has
        // finished.
        for (int i = 0; i < 6; i++)
        {
            player.Do("click Rest", "wait 7.5");
            said.Add(Text("ToadSays"));
        }
        // The three voice lines each come out once, in any order, before anything repeats. The
        // next two start with "Safe travels.", and the sixth matches no voice line and differs
        // from the fifth.
        Assert.Equal(lines.OrderBy(line => line), said.Take(3).OrderBy(line => line));
        Assert.All(said.Skip(3).Take(2), line => Assert.StartsWith("Safe travels.", line));
        Assert.DoesNotContain(said[5], lines.Append(said[4]));
    }

    [Fact]
    public void QuenyaRiddlesGiveTheThirdSolution()
    {
        // "FrIeNd" passes, so the first answer is checked without regard to case.
        var player = new Player("7").BreakPlay().Through("ToQuenya").Do("type Answer1 FrIeNd", "click Submit1");
        Assert.Null(Find("Stage1"));
        Assert.NotNull(Find("Stage2"));
        // The second answer, "7", is the same as the player name entered above.
        player.Do("type Answer2 7", "click Submit2", "click MountDoom");
        Assert.Equal(Component<SolutionController>().GetSolutionText(2), Text("MountDoomSolution"));
    }

    [Fact]
    public void MultiplayerMatchRanksTheLastWithTheSecondSolution()
    {
        var player = new Player("7").BreakPlay().Through("ToMultiplayer").Do("wait 0.5");
        Assert.StartsWith("Connecting.", Text("CountDown"));
        // Waits one frame at a time, for at most 1000 frames (20 seconds), until the countdown
        // stops showing "Connecting".
        for (int i = 0; i < 1000 && Text("CountDown").StartsWith("Connecting"); i++) player.Do("wait 0.02");
        Assert.Equal("3", Text("CountDown"));
        // Adding a dot and checking for ".." catches any name that ends in a dot or contains two
        // dots in a row. For example, "Bob." becomes "Bob..", which fails.
        Assert.All(new[] { "Cpu1Name", "Cpu2Name", "Cpu3Name" }, name => Assert.DoesNotContain("..", Text(name).Trim() + "."));
        player.Do("wait 3", "click You");
        BoxMash you = Component<Multiplayer>().player;
        // One click scores the value of one coin: 1, 5 or 10.
        Assert.Contains(you.score, new[] { 1, 5, 10 });
        Assert.Equal(you.score.ToString(), Text("YouScore"));
        // A single click leaves the player last, so the prize is the consolation line that carries
        // the second solution.
        player.Do("wait 10");
        Assert.Equal("O man, you finished last. Don't worry, I have a consolation prize in mind. I bet you like this. "
            + Component<SolutionController>().GetSolutionText(1), Text("PrizeMessage"));
        string[] scores = { "Cpu1Score", "Cpu2Score", "Cpu3Score" };
        string[] final = scores.Select(Text).ToArray();
        // The scores 1.5 seconds after the match must be the same as those read when it ended, so
        // nothing keeps changing them.
        player.Do("wait 1.5");
        Assert.Equal(final, scores.Select(Text));
    }

    [Fact]
    public void CoinsFallAndAreDestroyedOnTheFloor()
    {
        var player = new Player("7").BreakPlay().Through("ToMultiplayer");
        // Waits one frame at a time, for at most 1000 frames, until the You button can be clicked.
        for (int i = 0; i < 1000 && !Find("You").GetComponent<Button>().interactable; i++) player.Do("wait 0.02");
        player.Do("click You", "click You");
        GameObject coin = Find("You").transform.Cast<Transform>().Single(child => child.name.EndsWith("Coin(Clone)")).gameObject;
        // The score has to equal the value of the one coin that was spawned: bronze gives 1,
        // silver gives 5 and any other coin gives 10.
        Assert.Equal(coin.name == "BronzeCoin(Clone)" ? 1 : coin.name == "SilverCoin(Clone)" ? 5 : 10, Component<Multiplayer>().player.score);
        float top = coin.transform.position.y;
        player.Do("wait 0.2");
        Assert.True(coin.transform.position.y < top);
        player.Do("wait 1");
        // Within 1.2 seconds the coin has reached the floor and been switched off, and it is no
        // longer a child of You.
        Assert.False(coin.activeInHierarchy);
        Assert.DoesNotContain(Find("You").transform.Cast<Transform>(), child => child.name.EndsWith("Coin(Clone)"));
    }

    [Fact]
    public void DanceRoomEasesFromColourToColour()
    {
        var player = new Player("7").BreakPlay().Through("ToDance");
        Image background = Component<DanceRoom>().Background;
        var colours = new List<Color>();
        for (int i = 0; i < 6; i++)
        {
            // The colour is sampled every half second, six times in all.
            player.Do("wait 0.5");
            colours.Add(background.color);
        }
        // Six different samples show that the colour keeps moving, with full alpha and red always
        // between 0 and 1.
        Assert.Equal(6, colours.Distinct().Count());
        Assert.All(colours, colour => Assert.True(colour.a == 1 && colour.r >= 0 && colour.r <= 1));
    }
}
