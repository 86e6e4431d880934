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
        Guion g = Empezar(guion, semilla);
        Arranque.Correr(g);
        return Host.Log.ToList();
    }

    /// <summary>Starts the game with the seed; the script is run with Hasta.</summary>
    public static Guion Empezar(string guion, int semilla = 1)
    {
        Host.Output = null;
        Arranque.Iniciar(semilla);
        return new Guion(guion);
    }

    /// <summary>Runs the script's frames until the condition holds; false if the script ends first.</summary>
    public static bool Hasta(Guion g, System.Func<bool> condicion)
    {
        while (!condicion())
        {
            if (!g.SiguienteFrame()) return false;
            Host.Step();
            g.FrameTerminado();
        }
        return true;
    }

    public static bool En(MainApp.EstadosPosibles estado) { return App.estadoActual == estado; }

    public static int Veces(string linea) { return Host.Log.Count(l => l == linea); }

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
