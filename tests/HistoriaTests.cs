// Story mode up to the fight: the character selection carousel and the intro comic.
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives story mode from the main menu and checks three things: the character carousel, the intro
/// comic that follows a pick, and leaving that comic with Escape. Each test starts a fresh game
/// with Partida.Jugar, then keeps feeding the same running game further scripts through
/// Arranque.Correr. The checks read tagged scene objects and MainApp's current state.
/// </summary>
public class HistoriaTests
{
    /// <summary>Spanish, then story from the main menu.</summary>
    const string HastaSeleccion = "wait 10\npress A\nwait 10\npress A\nwait 40\n";

    /// <summary>
    /// Reads the texture name on each of the selection menu's displays, in display order, so a test
    /// sees which face sits in which slot.
    /// </summary>
    static string[] Caras()
    {
        var menu = GameObject.FindGameObjectWithTag("SeleccionJugador").GetComponent<MenuSeleccionJugador>();
        return menu.visualizadores.Select(v => v.renderer.material.mainTexture.name).ToArray();
    }

    /// <summary>
    /// One carousel step: the stick is held at h for three frames and released for three, so a
    /// single move registers before the next one.
    /// </summary>
    static string Mover(float h) { return $"axis Horizontal {h}\nwait 3\naxis Horizontal 0\nwait 3\n"; }

    [Fact]
    public void Selection_carousel_wraps_both_ways_and_A_picks()
    {
        Partida.Jugar(HastaSeleccion + Mover(1) + Mover(1));
        // After two right moves the order is Halcon, Lobo, Toro; one more right move shifts every
        // face one slot left, and the first wraps to the end.
        Assert.Equal(new[] { "cara_Halcon", "cara_Lobo", "cara_Toro" }, Caras());
        Arranque.Correr(new Guion(Mover(1)));
        Assert.Equal(new[] { "cara_Lobo", "cara_Toro", "cara_Halcon" }, Caras());
        // One left move undoes that shift, and A picks Lobo, the face then in the second slot,
        // which moves MainApp into the comic state.
        Arranque.Correr(new Guion(Mover(-1) + "press A\nwait 5"));
        Assert.Equal("Personaje_Lobo", Partida.App.Historia_PersonajeSeleccionado.name);
        Assert.Equal(MainApp.EstadosPosibles._12_Comic, Partida.App.estadoActual);
    }

    [Fact]
    public void Intro_comic_plays_its_music_shows_each_panel_text_and_goes_on_at_the_path_end()
    {
        // The extra right move before the first A changes the language choice HastaSeleccion
        // makes, which is why the panel texts below begin with "Toro, panel". The last A picks the
        // first fighter, Toro.
        Partida.Jugar("wait 10\n" + Mover(1) + "press A\nwait 10\npress A\nwait 40\npress A\nwait 30");
        GameObject comic = GameObject.FindGameObjectWithTag("Comic");
        AudioSource musica = comic.GetComponent<ControlComic>().comic_Camera.audio;
        Assert.Equal("musica_Intro_Toro", musica.clip.name);
        Assert.True(musica.isPlaying);
        TextMesh texto = comic.GetComponent<ControlComic>().GUI_Text.GetComponent<TextMesh>();
        var vistos = new System.Collections.Generic.List<string> { texto.text };
        // Steps one frame at a time while the comic runs, keeping each text only when it differs
        // from the last, so every panel text is collected once, in display order.
        while (Partida.App.estadoActual == MainApp.EstadosPosibles._12_Comic)
        {
            Partida.Frames(1);
            if (texto.text != vistos.Last()) vistos.Add(texto.text);
        }
        // "Toro, panel 1:" is 14 characters long, so Substring(0, 14) compares exactly that prefix
        // for panels 1 to 4.
        Assert.Equal(new[] { 1, 2, 3, 4 }.Select(k => $"Toro, panel {k}:"), vistos.Select(t => t.Substring(0, 14)));
        Assert.All(vistos, t => Assert.Contains("\n", t));
        Partida.Frames(2);
        Assert.Equal(MainApp.EstadosPosibles._10_ConfiguracionPelea, Partida.App.estadoActual);
    }

    [Fact]
    public void Escape_in_the_comic_returns_to_a_selection_that_waits_for_a_new_pick()
    {
        // The Escape during the comic goes back to selection. The next script then checks that a
        // new pick is taken: one right move and A give Halcon, and the comic loads Halcon's intro
        // texture.
        Partida.Jugar(HastaSeleccion + "press A\nwait 60\nkey escape\nwait 60");
        Assert.Equal(MainApp.EstadosPosibles._11_SeleccionJugador, Partida.App.estadoActual);
        Arranque.Correr(new Guion(Mover(1) + "press A\nwait 30"));
        Assert.Equal("Personaje_Halcon", Partida.App.Historia_PersonajeSeleccionado.name);
        GameObject comic = GameObject.FindGameObjectWithTag("Comic");
        Assert.Equal("comic_Intro_Halcon", comic.GetComponent<ControlComic>().comicHolder.renderer.material.mainTexture.name);
    }
}
