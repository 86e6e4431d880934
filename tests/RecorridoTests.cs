// Fights in a row: the story run to its ending, the rematch after a loss, survival to its wins
// screen, with the music and ads along the way, and the rules they rest on.
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;
using E = MainApp.EstadosPosibles;

/// <summary>
/// Runs whole sequences of fights from one script: story won to its ending, story lost into a
/// rematch, and survival until a loss. It also checks MainApp's survival values and opponent order.
/// Partida.Empezar starts the game, and Partida.Hasta runs the same script only until a condition
/// holds. A test can therefore stop mid-run to check music, fighters or scores, then finish the
/// script with Arranque.Correr.
/// </summary>
public class RecorridoTests
{
    static AudioSource Musica { get { return GameObject.Find("MusicManager").audio; } }

    static string PistaDelRival()
    {
        // Each opponent's track name is built from player 2's fighter index.
        return "musica_Peleador" + PeleaTests.Juego.jugador2.GetComponent<Control_Player>().indicePeleador;
    }

    [Fact]
    public void Story_run_won_to_the_end_shows_the_ending_comic_then_the_credits_then_the_menu()
    {
        Guion g = Partida.Empezar(PeleaTests.HastaPelea + "wait 520\n" + PeleaTests.Combate(15) + "wait 1900", 8);
        Assert.True(Partida.Hasta(g, () => Partida.En(E._14_Pelea)));
        Assert.Equal(PistaDelRival(), Musica.clip.name);
        Assert.True(Partida.Hasta(g, () => Partida.Veces("[ MainApp ] 14 - Pelea") == 2));
        // The second opponent's hit strength, compared to three decimals.
        Assert.Equal(8.6f, PeleaTests.Juego.jugador2.GetComponent<Control_Player>().fuerzaGolpe, 3);
        Assert.Equal(PistaDelRival(), Musica.clip.name);
        Assert.True(Partida.Hasta(g, () => Partida.En(E._06_Final) && GameObject.FindGameObjectWithTag("ComicFinal") != null));
        Partida.Frames(1);
        // One frame after the ending comic appears, the music manager has stopped; the comic's own
        // camera plays the ending music.
        Assert.False(Musica.isPlaying);
        var final = GameObject.FindGameObjectWithTag("ComicFinal").GetComponent<ControlComic>();
        Assert.Equal("musica_Final_Toro", final.comic_Camera.audio.clip.name);
        Assert.StartsWith("Toro, viñeta 5:", final.GUI_Text.GetComponent<TextMesh>().text);
        Arranque.Correr(g);
        // States from the first fight on: two won fights, then 06, the credits (05) and the menu
        // (04).
        Assert.Equal(new[] { "14", "16", "09", "10", "14", "16", "09", "06", "05", "04" }, Partida.Estados(Host.Log).SkipWhile(e => e != "14"));
        // The interstitial is requested once and displayed twice over the run.
        Assert.Equal(1, Partida.Veces("[AdMob stand-in] requestInterstital ca-app-pub-0000000000000000/0000000000"));
        Assert.Equal(2, Partida.Veces("[AdMob stand-in] displayInterstital"));
        Assert.Equal("musica_Menu", Musica.clip.name);
    }

    [Fact]
    public void A_lost_story_fight_brings_a_rematch_against_the_same_opponent()
    {
        // No fighting input after HastaPelea, so the player loses the first fight.
        Guion g = Partida.Empezar(PeleaTests.HastaPelea + "wait 4000");
        Assert.True(Partida.Hasta(g, () => Partida.En(E._14_Pelea)));
        string rival = PeleaTests.Juego.jugador2.name;
        Assert.True(Partida.Hasta(g, () => Partida.Veces("[ MainApp ] 14 - Pelea") == 2));
        // After the loss (17), the game goes through setup (10) straight into a fight against the
        // rival recorded before.
        Assert.Equal(new[] { "14", "17", "10", "14" }, Partida.Estados(Host.Log).SkipWhile(e => e != "14"));
        Assert.Equal(rival, PeleaTests.Juego.jugador2.name);
    }

    [Fact]
    public void Survival_keeps_life_and_falls_between_fights_and_a_loss_shows_the_wins()
    {
        // One right move on the main menu picks survival instead of story.
        const string supervivencia = "wait 10\npress A\nwait 10\naxis Horizontal 1\nwait 3\naxis Horizontal 0\nwait 3\npress A\nwait 40\npress A\nwait 30\npress A\nwait 470\n";
        Guion g = Partida.Empezar(supervivencia + PeleaTests.Combate(6) + "wait 6000", 10);
        Assert.True(Partida.Hasta(g, () => Partida.En(E._16_Victoria)));
        float vida = Partida.App.GetVida(-1);
        // GetVida(-1) returns the stored survival life, which the win left between 1 and 99, along
        // with one fall.
        Assert.InRange(vida, 1, 99);
        Assert.Equal(1, Partida.App.GetCaidas(-1));
        Assert.True(Partida.Hasta(g, () => Partida.En(E._14_Pelea) && PeleaTests.Juego.estadoPelea == JuegoPrincipalController.estadosPelea._02_conteo));
        Partida.Frames(1);
        // One frame into the next countdown, player 1's bar starts at that stored life rather than
        // full.
        Assert.Equal(vida, PeleaTests.Juego.referiController.GetComponent<Control_Referi>().contenedorVidaP1.transform.localScale.z);
        Assert.True(Partida.Hasta(g, () => Partida.En(E._18_NumVictorias) && GameObject.FindGameObjectWithTag("Victorias") != null));
        Partida.Frames(2);
        Assert.Equal(" 1 ", GameObject.Find("Contador").guiText.text);
        Arranque.Correr(g);
        Assert.Equal(new[] { "14", "16", "09", "10", "14", "17", "18", "05", "04" }, Partida.Estados(Host.Log).SkipWhile(e => e != "14"));
        // In survival a single round lost to player 2 ends the run and opens the wins screen.
        Assert.Equal(1, Host.Log.Skip(Host.Log.LastIndexOf("[ MainApp ] 14 - Pelea")).Count(l => l == "Player 2 Wins!"));
    }

    [Fact]
    public void Survival_life_and_falls_are_reset_at_the_menu_and_ignored_outside_survival()
    {
        Partida.Jugar("wait 10\npress A\nwait 10\naxis Horizontal 1\nwait 3\naxis Horizontal 0\nwait 3\npress A\nwait 40");
        MainApp app = Partida.App;
        app.SetVida(40);
        app.SetCaidas(1);
        // In survival the stored 40 is returned instead of the argument.
        Assert.Equal(40f, app.GetVida(100));
        Arranque.Correr(new Guion("key escape\nwait 10"));
        // Escape to the menu resets the stored life, so the default 100 comes back.
        Assert.Equal(100f, app.GetVida(100));
        app.SetVida(40);
        // Outside survival the stored life is ignored and the argument, 70, is returned.
        Assert.Equal(70f, app.GetVida(70));
        Arranque.Correr(new Guion("axis Horizontal 1\nwait 3\naxis Horizontal 0\nwait 3\npress A\nwait 40"));
        // Entering survival again starts with full life and no falls.
        Assert.Equal(100f, app.GetVida(-1));
        Assert.Equal(0, app.GetCaidas(-1));
    }

    [Fact]
    public void The_opponent_order_holds_every_other_fighter_once()
    {
        Partida.Jugar("wait 1");
        MainApp app = Partida.App;
        for (int semilla = 0; semilla < 20; semilla++)
        {
            int[] orden = app.OrdenaAleatorio(3, 8);
            // Over 20 calls, OrdenaAleatorio(3, 8) returns 0 to 7 without 3, each exactly once.
            Assert.Equal(new[] { 0, 1, 2, 4, 5, 6, 7 }, orden.OrderBy(i => i));
        }
        // An excluded index outside the range removes nothing; (0, 2) leaves only 1.
        Assert.Equal(new[] { 0, 1, 2 }, app.OrdenaAleatorio(5, 3).OrderBy(i => i));
        Assert.Single(app.OrdenaAleatorio(0, 2), 1);
    }
}
