/*
 * Plays the Menu and Duel scenes through Program.Step, one console line per frame, and checks the
 * objects and logged lines that result. The constructor sends Console output to a fresh
 * StringWriter, resets Time.timeScale and loads Menu, so each test begins on the menu; StartDuel
 * then presses LoadLvl to enter Duel. Round rolls both dice by key and overwrites the two private
 * rolls by reflection before Space, so the round is resolved with chosen numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Drives the start's own scenes a line a frame, as a player would, and reads the scene's objects
// and the lines that the game wrote.
public class DuelTests
{
    readonly StringWriter output = new StringWriter();

    public DuelTests()
    {
        // Console output is process-wide, so each test instance gets its own writer and Said sees
        // only that test's lines.
        Console.SetOut(output);
        // Time.timeScale is static and PauseGame can leave it at 0.
        Time.timeScale = 1f;
        // GameObject.live is static, so objects kept by DontDestroyOnLoad in earlier tests stay
        // beside the new menu.
        Program.Load();
    }

    // What the game wrote, less the screen.
    string[] Said()
    {
        // RemoveEmptyEntries drops the empty piece after the final newline.
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(line => !line.StartsWith("| ")).ToArray();
    }

    static test StartDuel()
    {
        // Step presses LoadLvl before the frame runs, so the new duel has had Start and one Update
        // by the time this returns.
        Program.Step("LoadMenu.LoadLvl");
        return PlayerLoop.Live<test>().Single();
    }

    static void SetDice(test duel, int dice1, int dice2)
    {
        // Renaming these private fields makes GetField return null and SetValue throw.
        typeof(test).GetField("dice1num", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(duel, dice1);
        typeof(test).GetField("dice2num", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(duel, dice2);
    }

    static void Round(test duel, int dice1, int dice2)
    {
        Program.Step("W");
        Program.Step("UpArrow");
        SetDice(duel, dice1, dice2);
        Program.Step("Space");
    }

    [Fact]
    public void RollingShowsEachDieAndTheMoveForItsRoleOncePerRound()
    {
        test duel = StartDuel();
        Program.Step("W");
        string die = duel.dice1text.text;
        int roll = int.Parse(die);
        Assert.InRange(roll, 1, 6);
        // Rolls map in pairs, e.g. roll 4 gives (4 - 1) / 2 = 1, "attack medium".
        Assert.Equal(new[] { "attack high", "attack medium", "attack low" }[(roll - 1) / 2], duel.combatTypeD1.text);
        Assert.Equal("X", duel.dice2text.text);
        // Further W presses in the same round must not reroll.
        for (int i = 0; i < 10; i++)
        {
            Program.Step("W");
            Assert.Equal(die, duel.dice1text.text);
        }
        Program.Step("UpArrow");
        roll = int.Parse(duel.dice2text.text);
        Assert.InRange(roll, 1, 6);
        Assert.Equal(new[] { "block", "dodge", "jump" }[(roll - 1) / 2], duel.combatTypeD2.text);
    }

    [Fact]
    public void RoundWaitsForBothDiceThenHitsTheDefenderAndSwapsRoles()
    {
        test duel = StartDuel();
        Program.Step("W");
        Program.Step("Space");
        Assert.NotEqual("X", duel.dice1text.text);
        Program.Step("UpArrow");
        SetDice(duel, 1, 3);
        Program.Step("Space");
        Assert.Equal(new[] { "LoadLevel", "Player1 trigger AttackHigh", "Player2 trigger Dodge", "hit", "Sfx plays Axe_Hit01" }, Said());
        // A hit costs 3 of maxHP 15, so the bar scales to 12 / 15 = 0.8.
        Assert.Equal(0.8f, duel.healthBarP2.transform.localScale.x);
        Assert.Equal(1f, duel.healthBarP1.transform.localScale.x);
        Assert.Contains("| DiceP2: X  MoveP2: X  RoleP2: Attack  HealthBarP2: 0.8", output.ToString());
        Assert.Equal(new[] { "X", "X", "X", "X", "Defense", "Attack" },
            new[] { duel.dice1text, duel.dice2text, duel.combatTypeD1, duel.combatTypeD2, duel.atDefTextP1, duel.atDefTextP2 }.Select(text => text.text));
    }

    [Fact]
    public void WinScreenNamesTheOtherPlayerAtZeroHealth()
    {
        test duel = StartDuel();
        // Each pass: 1 against 1 is blocked, roles swap, then player 2's 1 beats player 1's 3,
        // costing 3; five passes take 15 to 0.
        for (int i = 0; i < 5; i++)
        {
            Assert.False(duel.winScreen.activeSelf);
            Round(duel, 1, 1);
            Round(duel, 3, 1);
        }
        // The win screen is checked after one more frame.
        Program.Step("W");
        Assert.True(duel.winScreen.activeSelf);
        Assert.Equal("Player 2 won", duel.winText.text);
        Assert.Equal(0f, duel.healthBarP1.transform.localScale.x);
    }

    [Fact]
    public void MenuButtonsLoadALevelPauseAndQuit()
    {
        LoadMenu menuButtons = PlayerLoop.Live<LoadMenu>().Single();
        // An unknown scene only logs an error, leaving the live objects untouched.
        menuButtons.lvlName = "Nowhere";
        Program.Step("LoadMenu.LoadLvl");
        Assert.Same(menuButtons, PlayerLoop.Live<LoadMenu>().Single());
        Assert.Empty(PlayerLoop.Live<test>());
        menuButtons.lvlName = "Duel";
        Program.Step("LoadMenu.LoadLvl");
        Assert.Equal("Menu", PlayerLoop.Live<LoadMenu>().Single().lvlName);
        Assert.Single(PlayerLoop.Live<test>());
        Program.Step("LoadMenu.PauseGame");
        Assert.Equal(0f, Time.timeScale);
        Program.Step("LoadMenu.PauseGame");
        Assert.Equal(1f, Time.timeScale);
        Program.Step("LoadMenu.PauseGame");
        Program.Step("LoadMenu.LoadLvl");
        // Loading a level while paused sets timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
        // Run stops once QuitGame fires Application.quitting, so the LoadLvl line after it is
        // never read.
        Program.Run(new StringReader("LoadMenu.QuitGame\nLoadMenu.LoadLvl\n"));
        Assert.Equal("Quit", Said().Last());
    }

    [Fact]
    public void UltraManagerStaysThroughASceneLoad()
    {
        // Last, since live can still hold managers kept by earlier tests.
        UltraManager manager = PlayerLoop.Live<UltraManager>().Last();
        StartDuel();
        Assert.Contains(manager, PlayerLoop.Live<UltraManager>());
    }

    [Fact]
    public void PlayAnimsTriggersEachPlayersAnimatorAndPlaysShippedClipsOnly()
    {
        StartDuel();
        Program.Step("PlayAnims.PlayAnimP1 Block");
        Program.Step("PlayAnims.PlayAnimP2 Dodge");
        Program.Step("PlayAnims.PlaySound Parry01");
        // No file under Resources matches Parry1, so Load returns null.
        Program.Step("PlayAnims.PlaySound Parry1");
        Assert.Equal(new[] { "LoadLevel", "Player1 trigger Block", "Player2 trigger Dodge", "Sfx plays Parry01", "Sfx has no clip to play" }, Said());
    }

    // Each pair of rolls (1-2, 3-4, 5-6) blocks the attack in the same pair; every other attack
    // costs the defender 3 health. Either way a shipped clip plays.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DefenderBlocksOnlyTheAttackInItsOwnPair(bool player1Defends)
    {
        for (int attack = 1; attack <= 6; attack++)
        {
            for (int defence = 1; defence <= 6; defence++)
            {
                Program.Load();
                test duel = StartDuel();
                if (player1Defends)
                {
                    // The blocked first round swaps roles, so in the second Round dice1 is player
                    // 1's defence.
                    Round(duel, 1, 1);
                    Round(duel, defence, attack);
                }
                else
                {
                    Round(duel, attack, defence);
                }
                bool blocked = (attack - 1) / 2 == (defence - 1) / 2;
                Assert.Equal(blocked ? 15 : 12, player1Defends ? duel.p1Hp : duel.p2Hp);
                Assert.Equal(15, player1Defends ? duel.p2Hp : duel.p1Hp);
                // Said()[^2] is the outcome and [^1] the sound that follows it.
                Assert.Equal(blocked ? "blocked" : "hit", Said()[^2]);
                Assert.StartsWith("Sfx plays ", Said()[^1]);
            }
        }
    }
}
