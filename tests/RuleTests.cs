/*
 * Checks the edge cases and failure paths under the game's features: the command reader's replies
 * to bad input, exact matching of solutions, wrong puzzle input, the door's throw-out rule, a
 * dropped fly, wrong riddle answers and the match ranking. Each test starts from a new Player, and
 * most then work through the scene with text commands. The ranking test instead sets scores on the
 * Multiplayer component and calls EndGame directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void CommandReaderShowsTheSceneAndReportsHarmlessMistakes()
    {
        // Each bad command prints one line of its own and changes nothing, so the final "click
        // Play" is still the first click that counts.
        var player = new Player().Do("look", "click Nowhere", "drag Play Nowhere", "type Nowhere x", "fly away", "wait soon", "click Play");
        // In the "look" listing each level of nesting adds two spaces. An object with Text or an
        // input field shows that text after a colon, so the empty name field prints "NameInput: ".
        Assert.Equal(new[]
        {
            "GameController", "EventSystem", "MainMenu", "  Background", "  Title: Menu", "  NameInput: ", "    NameOK", "      Text: OK",
            "  Play", "    Text: Play", "Overlay", "no active object named Nowhere", "no active object named Nowhere",
            "no active object named Nowhere", "unknown command: fly away", "unknown command: wait soon"
        }, player.Output.ToString().TrimEnd().Split(player.Output.NewLine));
        Assert.Equal(1, Find("Play").GetComponent<PlayButton>().TimesClicked);
    }

    [Fact]
    public void SolutionCountsOnceAndOnlyOnAnExactMatch()
    {
        var player = new Player().BreakPlay().Do("click Options");
        SolutionController solutions = Component<SolutionController>();
        SolutionController.Solution first = solutions.solutions[0];
        // Adding 1 modulo 101 always changes the value while keeping it within 0 to 100. For
        // example, 37 becomes 38 and 100 becomes 0.
        first.dificulty = (first.dificulty + 1) % 101;
        player.Enter(first).Do("click Apply");
        Assert.Equal(0, solutions.SolutionsSolved);
        // After one wrong Apply, the exact values applied twice still count only once.
        player.Enter(solutions.solutions[0]).Do("click Apply", "click Apply");
        Assert.Equal(1, solutions.SolutionsSolved);
        player.Do("click Return");
        Assert.Equal("MainMenu", Current.name);
    }

    [Fact]
    public void WrongElfLetterResetsThePuzzle()
    {
        var player = new Player().BreakPlay().Do("click Credits", "wait 4", "click E", "click F", "click L");
        Credts credits = Component<Credts>();
        // A letter clicked in the wrong order leaves all three letters in the credits' normal text
        // colour, and translation stays off.
        Assert.All(new[] { "E", "L", "F" }, name => Assert.Equal(credits.textColor, Find(name).GetComponentInChildren<Text>().color));
        Assert.False(Component<GameController>().Translate);
    }

    [Fact]
    public void DoorNeverOpensUnderFiveClicksAndAMissThrowsThePlayerOut()
    {
        var player = new Player("7").BreakPlay().Do("click Exit", "wait 3");
        // Four clicks are never enough to open the main door.
        for (int i = 0; i < 4; i++)
        {
            player.Do("click TeleportDoor");
            Assert.False(Component<Ezam>().mainDoorOpen);
        }
        // Clicking the closed main door brings out GetOutCat and removes the door, and two seconds
        // later the game is back at the main menu.
        player.Do("click MainDoor");
        Assert.NotNull(Find("GetOutCat"));
        Assert.Null(Find("MainDoor"));
        player.Do("wait 2");
        Assert.Equal("MainMenu", Current.name);
        player.Do("click Exit", "wait 3");
        Assert.Null(Find("GetOutCat"));
        for (int i = 0; i < 300 && !Component<Ezam>().mainDoorOpen; i++) player.Do("click TeleportDoor");
        // Once the main door is open, one more click on the teleporting door also throws the
        // player out.
        player.Do("click TeleportDoor");
        Assert.NotNull(Find("GetOutCat"));
        Assert.Null(Find("TeleportDoor"));
    }

    [Fact]
    public void FlyDroppedAwayFromToadFleesToTheMaze()
    {
        // Dropping the fly on ToadBack instead of Toad makes her escape to Fase3 and takes her out
        // of the inventory.
        FlyToToad().Do("right", "drag PrincessFly ToadBack");
        Assert.Equal("So long sucker. I'm never coming back", Text("MessageText"));
        Assert.Equal("Fase3", Component<Fly>().transform.parent.name);
        Assert.DoesNotContain(Component<Fly>().gameObject, Component<Inventory>().Itens);
    }

    [Fact]
    public void WrongQuenyaAnswersOpenTheRealm()
    {
        // A wrong first answer goes straight back to the Realm, and a right first answer followed
        // by a wrong second one does the same.
        var player = new Player("7").BreakPlay().Through("ToQuenya").Do("type Answer1 enemy", "click Submit1");
        Assert.Equal("Realm", Current.name);
        player.Through("ToQuenya").Do("type Answer1 friend", "click Submit1", "type Answer2 Larry", "click Submit2");
        Assert.Equal("Realm", Current.name);
    }

    [Fact]
    public void MatchRankCountsOnlyHigherScoresAndTiesFavourThePlayer()
    {
        // No name and no Play break are needed here, because Component also finds the Multiplayer
        // in inactive menus.
        new Player();
        Multiplayer match = Component<Multiplayer>();
        var prizes = new List<string>();
        // With the player on 5, the rank is the number of CPUs scoring strictly higher. Thus 5,5,5
        // gives 0 (won), 5,6,5 gives 1 (second), 6,6,4 gives 2 and 6,6,6 gives 3 (last).
        foreach (int[] scores in new[] { new[] { 5, 5, 5 }, new[] { 5, 6, 5 }, new[] { 6, 6, 4 }, new[] { 6, 6, 6 } })
        {
            match.player.score = 5;
            for (int i = 0; i < 3; i++) match.Players[i].score = scores[i];
            match.EndGame();
            prizes.Add(match.PrizeMessage.text);
        }
        Assert.Equal("Congratulations!!!! You Won!!!!", prizes[0]);
        Assert.Equal("You came in second. Good Effort!", prizes[1]);
        Assert.Equal("Hey, it could be worst, right?", prizes[2]);
        Assert.EndsWith(Component<SolutionController>().GetSolutionText(1), prizes[3]);
    }
}
