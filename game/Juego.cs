// The game's start: builds _MainApp and registers the scenes, then runs the frames, feeding the input
// device from the script until Application.Quit or the script's end.
//
//   dotnet run --project game -- [--script FILE|-] [--seed N] [--lan ADDRESS] [--trace]
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace Juego
{
    public static class Arranque
    {
        /// <summary>Starts a new game: the engine reset with the seed, the scenes registered and the
        /// start scene built.</summary>
        public static GameObject Iniciar(int semilla)
        {
            Host.Reset(semilla);
            Escenas.Registrar();
            return Escenas.MainApp();
        }

        /// <summary>Runs the script's frames; a network match, and the LAN connection screen that
        /// waits on the other game, run at wall-clock pace.</summary>
        public static void Correr(Guion guion)
        {
            var reloj = Stopwatch.StartNew();
            double tiempoJuego = 0;
            while (!Host.QuitRequested && guion.SiguienteFrame())
            {
                Host.Step();
                guion.FrameTerminado();
                tiempoJuego += Host.FrameTime;
                if (Network.isServer || Network.isClient || GameObject.FindGameObjectWithTag("Conexion") != null)
                {
                    double adelanto = tiempoJuego - reloj.Elapsed.TotalSeconds;
                    if (adelanto > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(adelanto));
                }
                else
                {
                    reloj.Restart();
                    tiempoJuego = 0;
                }
            }
        }

        public static int Main(string[] args)
        {
            string script = null;
            int semilla = 1;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--script": script = args[++i]; break;
                    case "--seed": semilla = int.Parse(args[++i]); break;
                    case "--lan": Escenas.DireccionLan = args[++i]; break;
                    case "--trace": Host.Trace = true; break;
                    default:
                        Console.Error.WriteLine("usage: game [--script FILE|-] [--seed N] [--lan ADDRESS] [--trace]");
                        return 2;
                }
            }
            string texto = script == null || script == "-" ? Console.In.ReadToEnd() : File.ReadAllText(script);
            var guion = new Guion(texto);
            Iniciar(semilla);
            try { Correr(guion); }
            catch (FormatException e)
            {
                Console.Error.WriteLine("input script, frame " + Time.frameCount + ": " + e.Message);
                return 2;
            }
            Console.WriteLine(Host.QuitRequested ? "(Application.Quit at frame " + Time.frameCount + ")" : "(end of the input script at frame " + Time.frameCount + ")");
            Network.Disconnect(200);
            return 0;
        }
    }
}
