// LAN VS: two game processes on this machine, one hosting and one joining, fighting by touch.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Juego;
using Xunit;

public class RedTests
{
    /// <summary>Holds the stick forward and taps the given button (if any) about three times a
    /// second, then clicks the result screen's button. Once the match is over the games are no
    /// longer paced, so a long script costs nothing.</summary>
    static string Pelear(string boton, int segundos)
    {
        // With a button, each tap is finger 1 down for one frame, one frame up, then 18 frames
        // more, 21 frames in all; without one it is 20 frames of waiting. Finger 1 leaves finger 0
        // free to keep holding the stick.
        string toque = (boton == null ? "wait 2\n" : $"touch begin 1 @{boton}\nwait 1\ntouch end 1\nwait 1\n") + "wait 18\n";
        // One block puts finger 0 on @Stick, drags it to pixel (140, 173) and then taps three
        // times, so 2 + 3 × 21 = 65 frames with a button and 62 without.
        string segundo = "touch begin 0 @Stick\nwait 1\ntouch move 0 140 173\nwait 1\n" + toque + toque + toque;
        // The block repeats once per requested second. Then the stick finger lifts, 120 frames
        // pass, and the result screen's button is clicked ten times, 20 frames apart.
        return string.Concat(Enumerable.Repeat(segundo, segundos)) + "touch end 0\nwait 120\n"
            + string.Concat(Enumerable.Repeat("click @Continuar_ES\nwait 20\n", 10));
    }

    static Process Juego(string guion, string nombre)
    {
        // Naming the file by role and by this test process's id keeps the two scripts, and
        // concurrent test runs, apart.
        string archivo = Path.Combine(Path.GetTempPath(), "lan_" + nombre + "_" + Environment.ProcessId + ".txt");
        File.WriteAllText(archivo, guion);
        string dll = Path.Combine(AppContext.BaseDirectory, "game.dll");
        // Both games get seed 1 and the loopback address; stdout is redirected so the test can
        // read what each game logged.
        var info = new ProcessStartInfo("dotnet", $"\"{dll}\" --script \"{archivo}\" --seed 1 --lan 127.0.0.1") { RedirectStandardOutput = true, UseShellExecute = false };
        return Process.Start(info);
    }

    const string Menu = "wait 10\npress A\nwait 10\npress X\nwait 40\n";
    const string Hospedar = "press A\nwait 40\nclick @Continuar_ES\nwait 5\nclick @Hospedar_ES\nwait 60\n";
    /// <summary>
    /// This ends with "wait " and the caller appends the frame count before connecting: 30 for the
    /// first join, 240 when the host joins the second match.
    /// </summary>
    const string Buscar = "axis Horizontal 1\nwait 3\naxis Horizontal 0\nwait 3\npress A\nwait 40\nclick @Continuar_ES\nwait 5\nclick @Buscar_ES\nwait ";
    /// <summary>From the result screen through the credits back to versus in the main menu.</summary>
    const string OtraVez = "wait 700\npress X\nwait 40\n";

    /// <summary>The first match's host wins; then the guest hosts the second match and wins it.</summary>
    [Fact]
    public void Two_games_host_and_join_fight_and_one_sees_the_win_the_other_the_loss_then_they_swap()
    {
        Process anfitrion = Juego(Menu + Hospedar + Pelear("Boton_X", 90) + OtraVez + Buscar + "240\nclick @BotonConectar_ES\nwait 60\n" + Pelear(null, 90), "host");
        var salidaAnfitrion = new System.Collections.Generic.List<string>();
        string linea;
        while ((linea = anfitrion.StandardOutput.ReadLine()) != null && !linea.StartsWith("Server initialized")) salidaAnfitrion.Add(linea);
        Task<string> resto = anfitrion.StandardOutput.ReadToEndAsync();
        Process invitado = Juego(Menu + Buscar + "30\nclick @BotonConectar_ES\nwait 60\n" + Pelear(null, 90) + OtraVez + Hospedar + Pelear("Boton_X", 90), "guest");
        string salidaInvitado = invitado.StandardOutput.ReadToEnd();
        // The guest gets 240 seconds, then the host 60 seconds more to finish.
        Assert.True(invitado.WaitForExit(240000) && anfitrion.WaitForExit(60000));
        string todoAnfitrion = string.Join("\n", salidaAnfitrion) + "\n" + resto.Result;
        Assert.Contains("Conectado Cliente 1", salidaInvitado);
        foreach (string salida in new[] { todoAnfitrion, salidaInvitado })
        {
            var estados = Partida.Estados(salida.Split('\n').Select(l => l.Trim()));
            string resumen = string.Join("\n", salida.Split('\n').Where(l => l.StartsWith("[ MainApp") || l.Contains("Wins") || l.StartsWith("(")));
            var partido = new[] { "19", "10", "14", "16", "20", "05" };
            // From the first "19", the next six states must match the match sequence. The second
            // assertion finds the next "19" after those six and checks the second match the same
            // way.
            Assert.True(estados.SkipWhile(e => e != "19").Take(6).SequenceEqual(partido), resumen);
            Assert.True(estados.SkipWhile(e => e != "19").Skip(6).SkipWhile(e => e != "19").Take(6).SequenceEqual(partido), resumen);
            Assert.Equal(4, salida.Split('\n').Count(l => l.Trim() == "Player 1 Wins!"));
        }
        // "Conectado Cliente" splits the host's output between its two matches, and "Server
        // initialized" splits the guest's the same way, so each side records a win in the match it
        // hosts and a loss in the other.
        Assert.Contains("\nVictoria\n", todoAnfitrion.Substring(0, todoAnfitrion.IndexOf("Conectado Cliente")));
        Assert.Contains("\nDerrota\n", todoAnfitrion.Substring(todoAnfitrion.IndexOf("Conectado Cliente")));
        Assert.Contains("\nDerrota\n", salidaInvitado.Substring(0, salidaInvitado.IndexOf("Server initialized")));
        Assert.Contains("\nVictoria\n", salidaInvitado.Substring(salidaInvitado.IndexOf("Server initialized")));
    }

    [Fact]
    public void Choosing_to_join_before_any_game_is_hosted_keeps_the_game_running()
    {
        Guion g = Partida.Empezar(Menu + Buscar + "30\n");
        // This runs on a task so the 30-second wait can catch a loop that never ends.
        var partida = Task.Run(() => Arranque.Correr(g));
        Assert.True(partida.Wait(TimeSpan.FromSeconds(30)));
        Assert.Equal(MainApp.EstadosPosibles._19_conexion, Partida.App.estadoActual);
        // Resetting the engine leaves an empty scene for the tests that follow.
        Escena.Nueva();
    }
}
