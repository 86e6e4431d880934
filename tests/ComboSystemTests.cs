// The menu input job: ComboSystem on the application controller, as MainApp holds it, turning the
// device's axes and buttons into the messages its children take.
using System.Collections.Generic;
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;

/// <summary>
/// Montar starts the application through Arranque with output silenced and lets ten frames pass. It
/// then puts an Oyente under the app so it receives ComboSystem's messages. The tests set axes and
/// buttons on Host.Device and compare the recorded messages in order. The last test checks the
/// fuzzy-logic memberships and operators at their breakpoints.
/// </summary>
public class ComboSystemTests
{
    static Oyente Montar()
    {
        Host.Output = null;
        GameObject app = Arranque.Iniciar(1);
        Arranque.Correr(new Guion("wait 10"));
        Assert.True(app.GetComponent<ComboSystem>().enabled);
        var oyente = new GameObject("Oyente");
        oyente.transform.parent = app.transform;
        return oyente.AddComponent<Oyente>();
    }

    static void Eje(float h, float v)
    {
        Host.Device.SetAxis("Horizontal", h);
        Host.Device.SetAxis("Vertical", v);
        // Two frames per setting give the combo time to report the change.
        Partida.Frames(2);
    }

    [Fact]
    public void Stick_directions_reach_the_listener_clockwise_from_up()
    {
        Oyente oyente = Montar();
        var esperado = new List<string>();
        float d = 0.7071f;
        // The stick points run clockwise from up and are reported as 1 to 8; each return to (0, 0)
        // is reported as 0.
        var puntos = new[] { (0f, 1f), (d, d), (1f, 0f), (d, -d), (0f, -1f), (-d, -d), (-1f, 0f), (-d, d) };
        for (int i = 0; i < puntos.Length; i++)
        {
            Eje(puntos[i].Item1, puntos[i].Item2);
            Eje(0, 0);
            esperado.Add("dir " + (i + 1));
            esperado.Add("dir 0");
        }
        // (0.05, 0) produces no message, and (0.3, -0.2) is reported as 3, right, not as a
        // diagonal.
        Eje(0.05f, 0f);
        Eje(0.3f, -0.2f);
        esperado.Add("dir 3");
        Assert.Equal(esperado, oyente.recibidos.Where(r => r.StartsWith("dir")).ToList());
    }

    [Fact]
    public void Buttons_reach_the_listener_down_combined_and_up()
    {
        Oyente oyente = Montar();
        Host.Device.SetButton("B", true);
        Partida.Frames(1);
        Host.Device.SetButton("B", false);
        Partida.Frames(1);
        ComboSystem combo = oyente.transform.parent.GetComponent<ComboSystem>();
        // GetButtonUp is true in the frame after B is released.
        Assert.True(combo.GetButtonUp("B"));
        Host.Device.SetButton("X", true);
        Host.Device.SetButton("Y", true);
        Partida.Frames(1);
        Host.Device.SetButton("Y", false);
        Partida.Frames(2);
        // X and Y pressed together give one "combined XY" and no separate downs. Releasing Y alone
        // gives "up Y", since X is still held. Two frames later neither up is still reported.
        Assert.False(combo.GetButtonUp("B") || combo.GetButtonUp("Y"));
        Assert.Equal(new[] { "down B", "up B", "combined XY", "up Y" }, oyente.recibidos.Where(r => !r.StartsWith("dir")));
    }

    [Fact]
    public void Fuzzy_memberships_and_operators_follow_their_breakpoints()
    {
        Assert.Equal(0f, LogicaDifusa.FuncionGrado(0.75f, 0.75f, 1f));
        // FuncionGrado rises linearly from 0 at 0.75 to 1 at 1, so the midpoint 0.875 gives 0.5.
        Assert.Equal(0.5f, LogicaDifusa.FuncionGrado(0.875f, 0.75f, 1f), 4);
        Assert.Equal(1f, LogicaDifusa.FuncionGrado(1f, 0.75f, 1f));
        Assert.Equal(1f, LogicaDifusa.FuncionGradoInversa(0f, 0f, 0.25f));
        Assert.Equal(0f, LogicaDifusa.FuncionGradoInversa(0.25f, 0f, 0.25f));
        Assert.Equal(0f, LogicaDifusa.FuncionTriangulo(0.5f, 0.5f, 0.75f, 0.95f));
        Assert.Equal(1f, LogicaDifusa.FuncionTriangulo(0.75f, 0.5f, 0.75f, 0.95f));
        // The triangle peaks at 0.75; 0.85 is halfway down to 0.95, which gives 0.5.
        Assert.Equal(0.5f, LogicaDifusa.FuncionTriangulo(0.85f, 0.5f, 0.75f, 0.95f), 4);
        Assert.Equal(0f, LogicaDifusa.FuncionTrapezoide(0.25f, 0.25f, 0.45f, 0.55f, 0.75f));
        Assert.Equal(1f, LogicaDifusa.FuncionTrapezoide(0.5f, 0.25f, 0.45f, 0.55f, 0.75f));
        // The trapezoid is 1 between 0.45 and 0.55; 0.65 is halfway from 0.55 to 0.75, which gives
        // 0.5.
        Assert.Equal(0.5f, LogicaDifusa.FuncionTrapezoide(0.65f, 0.25f, 0.45f, 0.55f, 0.75f), 4);
        Assert.Equal(0.2f, LogicaDifusa.OperadorAND(0.2f, 0.7f));
        Assert.Equal(0.7f, LogicaDifusa.OperadorOR(0.2f, 0.7f));
        // AND takes the minimum, OR the maximum, and NOT gives 1 - 0.2 = 0.8.
        Assert.Equal(0.8f, LogicaDifusa.OperadorNOT(0.2f), 4);
    }
}
