// Start, language menu, main menu and credits, run from the game's own scenes and input script.
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the front end from the game's own scenes: language menu, main menu and credits. The
/// credits are left by running out, by Escape, or by Escape while they are still loading. The
/// scripts build on each other as constants, and the assertions read the state lines that MainApp
/// logs.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Two right moves on the language menu, then A; the first test checks that this leaves
    /// language 1.
    /// </summary>
    const string HastaMenu = @"
        wait 10
        axis Horizontal 1
        wait 3
        axis Horizontal 0
        wait 3
        axis Horizontal 1
        wait 3
        axis Horizontal 0
        wait 3
        press A
        wait 10";

    /// <summary>
    /// On the main menu: one move right, then two moves left, then A. The menu wraps around, and
    /// this route opens the credits.
    /// </summary>
    const string ACreditos = HastaMenu + @"
        axis Horizontal 1
        wait 3
        axis Horizontal 0
        wait 3
        axis Horizontal -1
        wait 3
        axis Horizontal 0
        wait 3
        axis Horizontal -1
        wait 3
        axis Horizontal 0
        wait 3
        press A";

    const string HastaCreditos = ACreditos + "\nwait 30";

    [Fact]
    public void Start_language_and_main_menu_wrap_to_the_credits_and_escape_quits()
    {
        var log = Partida.Jugar(HastaCreditos + "\nwait 600\nkey escape\nwait 50");
        // The credits (05) end by themselves during the 600 frames and return to 04. The Escape
        // pressed at that menu then requests quit.
        Assert.Equal(new[] { "01", "02", "04", "03", "04", "05", "04" }, Partida.Estados(log));
        Assert.Contains("------------ StartLoading() Loader ID: 1", log);
        Assert.Contains("-------------- Loader ID: 1 Level: 2 --------------------", log);
        Assert.Equal(1, Partida.App.getIdioma());
        Assert.Contains("Opcion 1", log);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Credits_pages_roll_by_their_clip_and_return_to_the_menu()
    {
        Partida.Jugar(HastaCreditos);
        GameObject creditos = GameObject.FindGameObjectWithTag("Creditos");
        var hojas = creditos.GetComponent<ControlCreditos>().Hojas;
        // Only the first page shows at first; each later page replaces the previous one after
        // about 180 frames.
        Assert.True(hojas[0].activeSelf && !hojas[1].activeSelf);
        Arranque.Correr(new Guion("wait 180"));
        Assert.True(!hojas[0].activeSelf && hojas[1].activeSelf);
        Arranque.Correr(new Guion("wait 180"));
        Assert.True(hojas[2].activeSelf);
        Arranque.Correr(new Guion("wait 200"));
        Assert.Equal(MainApp.EstadosPosibles._04_MenuPrincipal, Partida.App.estadoActual);
        // Unity's overloaded == makes the destroyed credits object compare equal to null.
        Assert.True(creditos == null);
    }

    [Fact]
    public void Escape_leaves_the_credits_before_they_end()
    {
        // The second script presses Escape while the credits are still loading, then again.
        foreach (string guion in new[] { HastaCreditos + "\nkey escape\nwait 5", ACreditos + "\nwait 2\nkey escape\nwait 5\nkey escape\nwait 5" })
        {
            var log = Partida.Jugar(guion);
            Assert.Equal(new[] { "01", "02", "04", "03", "04", "05", "04" }, Partida.Estados(log));
            // Escape only leaves the credits; unlike Escape on the menu, it never requests quit,
            // and no Creditos object is left.
            Assert.False(Host.QuitRequested);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Creditos"));
        }
    }
}
