// Test helpers: a game started the way the README starts it, run on an input script, and the
// listener that records the messages a component broadcasts.
using System.Collections.Generic;
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Partida
{
    /// <summary>Starts the game with the seed, runs the script and returns what was logged.</summary>
    public static List<string> Jugar(string guion, int semilla = 1)
    {
        Host.Output = null;
        Arranque.Iniciar(semilla);
        Arranque.Correr(new Guion(guion));
        return Host.Log.ToList();
    }

    public static MainApp App { get { return GameObject.FindGameObjectWithTag("AppController").GetComponent<MainApp>(); } }

    /// <summary>MainApp's state lines, as "01", "02"...</summary>
    public static List<string> Estados(IEnumerable<string> log)
    {
        return log.Where(l => l.StartsWith("[ MainApp ]")).Select(l => l.Substring(12, 2)).ToList();
    }

    /// <summary>Runs frames on the engine alone, with the device as the test sets it.</summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Host.Step();
    }
}

/// <summary>Records the messages it receives, the way a scene's listener would take them.</summary>
public class Oyente : MonoBehaviour
{
    public readonly List<string> recibidos = new List<string>();
    void OnDirectionChanged(int d) { recibidos.Add("dir " + d); }
    void OnButtonDown(string b) { recibidos.Add("down " + b); }
    void OnCombinedButtonsDown(string b) { recibidos.Add("combined " + b); }
    void OnButtonUp(string b) { recibidos.Add("up " + b); }
}
