// The start: the host's part of the Unity editor and player. It registers the two scenes as the
// build settings, creates their objects wired as the inspector would, runs a frame for each line
// read (a key, or a button line Component.Method [argument]) and prints the screen after it.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    // Runs until QuitGame is pressed or the input ends.
    public static void Run(TextReader input)
    {
        bool quit = false;
        Action stop = () => quit = true;
        Application.quitting += stop;
        Load();
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            Step(line);
        }
        Application.quitting -= stop;
    }

    public static void Load()
    {
        SceneManager.buildSettings["Menu"] = Menu;
        SceneManager.buildSettings["Duel"] = Duel;
        SceneManager.LoadScene("Menu");
    }

    // One frame: the key that the line names is down in it, or the line is sent as a button press first.
    public static void Step(string line)
    {
        KeyCode? key = null;
        if (Enum.IsDefined(typeof(KeyCode), line))
        {
            key = Enum.Parse<KeyCode>(line);
        }
        else if (!Press(line))
        {
            Debug.Log("Nothing answers '" + line + "': type W, UpArrow, Space or Component.Method [argument]");
        }
        PlayerLoop.Frame(key);
        Show();
    }

    // Sends the line to that method of every live component of that class; false where none took it.
    static bool Press(string line)
    {
        string[] words = line.Split(' ', 2);
        string[] names = words[0].Split('.');
        string[] args = words.Skip(1).ToArray();
        bool taken = false;
        if (names.Length != 2)
        {
            return false;
        }
        foreach (Component component in PlayerLoop.Live<Component>().ToList())
        {
            if (component.GetType().Name == names[0])
            {
                taken |= PlayerLoop.Call(component, names[1], args);
            }
        }
        return taken;
    }

    static void Menu()
    {
        new GameObject("UltraManager").AddComponent<UltraManager>();
        new GameObject("MenuButtons").AddComponent<LoadMenu>().lvlName = "Duel";
    }

    static void Duel()
    {
        test duel = new GameObject("Duel").AddComponent<test>();
        duel.dice1text = Text("DiceP1");
        duel.dice2text = Text("DiceP2");
        duel.combatTypeD1 = Text("MoveP1");
        duel.combatTypeD2 = Text("MoveP2");
        duel.atDefTextP1 = Text("RoleP1");
        duel.atDefTextP2 = Text("RoleP2");
        duel.winScreen = new GameObject("WinScreen");
        duel.winScreen.SetActive(false);
        duel.winText = duel.winScreen.AddComponent<TMP_Text>();
        duel.healthBarP1 = new GameObject("HealthBarP1");
        duel.healthBarP2 = new GameObject("HealthBarP2");
        duel.p1Animator = new GameObject("Player1").AddComponent<Animator>();
        duel.p2Animator = new GameObject("Player2").AddComponent<Animator>();
        duel.sfxSource = new GameObject("Sfx").AddComponent<AudioSource>();
        duel.sides = 6;
        duel.maxHP = 15;
        PlayAnims anims = new GameObject("PlayAnims").AddComponent<PlayAnims>();
        anims.animatorP1 = duel.p1Animator;
        anims.animatorP2 = duel.p2Animator;
        anims.audioSource = duel.sfxSource;
        new GameObject("DuelButtons").AddComponent<LoadMenu>().lvlName = "Menu";
    }

    static TMP_Text Text(string name)
    {
        TMP_Text text = new GameObject(name).AddComponent<TMP_Text>();
        text.text = "X";
        return text;
    }

    static void Show()
    {
        foreach (test duel in PlayerLoop.Live<test>())
        {
            ShowPlayer(duel.dice1text, duel.combatTypeD1, duel.atDefTextP1, duel.healthBarP1);
            ShowPlayer(duel.dice2text, duel.combatTypeD2, duel.atDefTextP2, duel.healthBarP2);
            if (duel.winScreen.activeSelf)
            {
                Console.WriteLine("| " + duel.winText.name + ": " + duel.winText.text);
            }
        }
        if (Time.timeScale == 0)
        {
            Console.WriteLine("| Paused");
        }
    }

    static void ShowPlayer(TMP_Text dice, TMP_Text move, TMP_Text role, GameObject healthBar)
    {
        string texts = string.Join("  ", new[] { dice, move, role }.Select(text => text.name + ": " + text.text));
        Console.WriteLine("| " + texts + "  " + healthBar.name + ": " + healthBar.transform.localScale.x);
    }
}
