// The story fight against the AI, its pause menu, and the referee's rules the fight rests on.
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays story mode into a fight and checks the fight flow, the pause menu, and Control_Referi's
/// rules for life, the special meter and combos. Round takes a game to its first fighting frame and
/// returns the referee. The rule tests then call ReducirVida and UsarEspecial directly and step
/// frames themselves. HastaPelea, Combate and Juego are public so RecorridoTests can reuse them.
/// </summary>
public class PeleaTests
{
    /// <summary>Spanish, story, the first fighter, the comic skipped.</summary>
    public const string HastaPelea = "wait 10\npress A\nwait 10\npress A\nwait 40\npress A\nwait 30\npress A\n";

    /// <summary>Closing in with the stick held: punches, X+A, the special, guard and both dodges.</summary>
    public static string Combate(int ciclos)
    {
        // Every press is followed by a wait before the next one; LB is held for 50 frames and then
        // released.
        const string ciclo = "press X\nwait 20\npress Y\nwait 20\npress A\nwait 36\npress B\nwait 36\npress X A\nwait 50\npress RB\nwait 90\n"
            + "hold LB\nwait 50\nrelease LB\nwait 4\npress LT\nwait 36\npress RT\nwait 36\n";
        // The stick stays held right through every cycle and is released only after the last one.
        return "axis Horizontal 1\n" + string.Concat(Enumerable.Repeat(ciclo, ciclos)) + "axis Horizontal 0\n";
    }

    public static JuegoPrincipalController Juego { get { return GameObject.FindGameObjectWithTag("JuegoPrincipal").GetComponent<JuegoPrincipalController>(); } }

    /// <summary>Runs a story game into its first round, with nobody moving yet.</summary>
    static Control_Referi Round()
    {
        Partida.Jugar(HastaPelea + "wait 300");
        while (Juego.estadoPelea != JuegoPrincipalController.estadosPelea._03_pelea) Partida.Frames(1);
        Partida.Frames(1);
        return Juego.referiController.GetComponent<Control_Referi>();
    }

    [Fact]
    public void Story_fight_against_the_AI_ends_after_two_round_wins()
    {
        // With seed 20 this input wins the fight. Only the round results logged before MainApp's
        // Victoria line are counted.
        var log = Partida.Jugar(HastaPelea + "wait 470\n" + Combate(5), 20);
        int fin = log.IndexOf("[ MainApp ] 16 - Victoria");
        Assert.True(fin > 0);
        var rounds = log.Take(fin).Where(l => l.EndsWith(" Wins!")).ToList();
        Assert.Equal(2, rounds.Count(l => l == "Player 1 Wins!"));
        Assert.Contains("Especial No 1", log);
        // The last JuegoPrincipalController state logged before victory must be Fin Pelea.
        Assert.Equal("[ JuegoPrincipalController ] 05 - Fin Pelea", log.Take(fin).Last(l => l.StartsWith("[ Juego")));
    }

    [Fact]
    public void Pause_stops_time_moves_between_its_items_and_resumes_or_exits()
    {
        Round();
        Arranque.Correr(new Guion("press START\nwait 10"));
        float pausado = Time.time;
        Control_Referi referi = Juego.referiController.GetComponent<Control_Referi>();
        Assert.True(referi.menu_Pausa.activeSelf);
        Arranque.Correr(new Guion("axis Horizontal 1\nwait 3\naxis Horizontal 0\nwait 30"));
        // Time.time stays frozen across 36 paused frames while the pause items change; moving
        // right enlarges the exit item to 4.6.
        Assert.Equal(pausado, Time.time);
        Assert.Equal(4.6f, referi.menu_Pausa_Salir_Holder.transform.localScale.x);
        Arranque.Correr(new Guion("axis Horizontal -1\nwait 3\naxis Horizontal 0\nwait 3\npress A\nwait 10"));
        // A on the first item resumes: the menu closes and time runs again.
        Assert.False(referi.menu_Pausa.activeSelf);
        Assert.True(Time.time > pausado);
        Arranque.Correr(new Guion("press START\nwait 10\naxis Horizontal 1\nwait 3\naxis Horizontal 0\nwait 3\npress A\nwait 10"));
        Assert.Equal(MainApp.EstadosPosibles._04_MenuPrincipal, Partida.App.estadoActual);
        Assert.Empty(GameObject.FindGameObjectsWithTag("JuegoPrincipal"));
        // START, right and A exit to the main menu. The fight scene is removed, and timeScale is
        // back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Life_stops_at_zero_and_a_knockout_ends_the_round()
    {
        Control_Referi referi = Round();
        // Life is the bar's localScale.z out of 100: 100 - 30 gives 70.
        referi.ReducirVida(2, 30);
        Assert.Equal(70f, referi.contenedorVidaP2.transform.localScale.z);
        referi.ReducirVida(2, 150);
        // A further 150 stops at 0 instead of going negative.
        Assert.Equal(0f, referi.contenedorVidaP2.transform.localScale.z);
        // Two frames let the referee see the knockout and end the round, with the loser's derrota
        // flag set.
        Partida.Frames(2);
        Assert.Equal(JuegoPrincipalController.estadosPelea._04_finRound, Juego.estadoPelea);
        Assert.Equal("Player 1 Wins!", Host.Log.Last(l => l.EndsWith(" Wins!")));
        Animator perdedor = Juego.jugador2.GetComponent<Animator>();
        Assert.True(perdedor.GetBool("derrota") && !perdedor.GetBool("victoria"));
    }

    [Fact]
    public void When_both_reach_zero_player_one_loses()
    {
        Control_Referi referi = Round();
        // Both lives are emptied before any frame runs; the round goes to player 2.
        referi.ReducirVida(2, 100);
        referi.ReducirVida(1, 100);
        Partida.Frames(2);
        Assert.Equal("Player 2 Wins!", Host.Log.Last(l => l.EndsWith(" Wins!")));
    }

    [Fact]
    public void The_special_meter_fills_by_levels_from_hits_and_spends_every_full_level()
    {
        Control_Referi referi = Round();
        // Twelve hits of 1 on player 2 fill player 1's meter to 100, 100 and 40, so each hit added
        // 20 here.
        for (int i = 0; i < 12; i++) referi.ReducirVida(2, 1);
        Assert.Equal(new[] { 100f, 100f, 40f }, new[] { referi.contenedorEspecialP1_lvl_1, referi.contenedorEspecialP1_lvl_2, referi.contenedorEspecialP1_lvl_3 }.Select(b => b.transform.localScale.z));
        // UsarEspecial returns how many full levels it spent: 2. The partial 40 moves down to
        // level 1.
        Assert.Equal(2, referi.UsarEspecial(1));
        Assert.Equal(new[] { 40f, 0f, 0f }, new[] { referi.contenedorEspecialP1_lvl_1, referi.contenedorEspecialP1_lvl_2, referi.contenedorEspecialP1_lvl_3 }.Select(b => b.transform.localScale.z));
        // With no full level left, it spends nothing and returns 0.
        Assert.Equal(0, referi.UsarEspecial(1));
    }

    [Fact]
    public void Hits_within_the_tolerance_count_as_a_combo_and_show_its_sign()
    {
        Control_Referi referi = Round();
        // Player 2's AI is switched off before the hits are dealt.
        Juego.jugador2.GetComponent<Control_Player>().comboControl.gameObject.GetComponent<Player_IA>().activo = false;
        referi.ReducirVida(2, 1);
        referi.ReducirVida(2, 1);
        referi.ReducirVida(2, 1);
        var signo = referi.combo_Letreros_Transform.GetComponentsInChildren().Last(h => h.gameObject.activeSelf);
        // After three quick hits, the last active combo sign shows its 3 digit.
        Assert.True(signo.num_0X[3].activeSelf);
        Arranque.Correr(new Guion("wait 120"));
        referi.ReducirVida(1, 1);
        referi.ReducirVida(2, 1);
        // The 120 frame wait and the hit on player 1 break the chain, so the next hit on player 2
        // shows no 4.
        Assert.DoesNotContain(referi.combo_Letreros_Transform.GetComponentsInChildren(), h => h.gameObject.activeSelf && h.num_0X[4].activeSelf);
    }
}

/// <summary>
/// Extension that lists the HitComboDisplay of each direct child of the transform, in child order.
/// </summary>
static class Letreros
{
    public static HitComboDisplay[] GetComponentsInChildren(this Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<HitComboDisplay>()).ToArray();
    }
}
