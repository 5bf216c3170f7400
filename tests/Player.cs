using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a freshly loaded scene "Main" as a player does, through the command reader of game/.
/// </summary>
public class Player
{
    public StringWriter Output = new StringWriter();
    Commands commands;

    public Player(string name = null)
    {
        commands = new Commands(Output);
        MainScene.Load();
        if (name != null) Do("type NameInput " + name, "click NameOK");
    }

    public Player Do(params string[] lines)
    {
        foreach (string line in lines) commands.Run(line);
        return this;
    }

    public static GameObject Find(string name) => Commands.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static Menus Current => Object.FindObjectOfType<GameController>().currentMenu;

    /// <summary>Any component of the scene, active or not.</summary>
    public static T Component<T>() => Engine.Hierarchy(false).Select(h => h.obj.GetComponent<T>()).First(c => c != null);

    public Player BreakPlay() => Do("click Play", "click Play", "click Play", "click Play", "wait 3");

    /// <summary>Enters the Realm from the main menu, again and again, until the door comes up; then takes it.</summary>
    public Player Through(string door)
    {
        for (int i = 0; i < 100 && Find(door) == null; i++) Do("click RealmBack", "click HiddenRoom");
        return Do("click " + door);
    }

    /// <summary>Clicks the teleporting door until the sign jumps onto it, then wins and goes on to the maze.</summary>
    public Player ThroughDoor()
    {
        Do("click Exit", "wait 3");
        for (int i = 0; i < 300 && !Component<Ezam>().mainDoorOpen; i++) Do("click TeleportDoor");
        return Do("click MainDoor", "click Continue");
    }

    public Player TurnTo(string fase)
    {
        for (int i = 0; i < 100 && Find(fase) == null; i++) Do("click " + new[] { "Turn1", "Turn2", "Turn3", "Turn4" }.First(t => Find(t) != null));
        return this;
    }

    /// <summary>Picks the fly up in the maze, opens the gate and takes her to Toad's house.</summary>
    public static Player FlyToToad() =>
        new Player("7").BreakPlay().ThroughDoor().TurnTo("Fase3").Do("click PrincessFly").TurnTo("Fase4").Do("drag MazeKey Gate", "click Leave").Through("ToToad");

    public Player Enter(SolutionController.Solution solution) =>
        Do("slide Audio " + solution.audio, "slide Video " + solution.video, "slide FOV " + solution.fov, "slide Dificulty " + solution.dificulty);
}
