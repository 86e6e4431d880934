// Touch controls: the fight played through the HUD, and CameraTo3D's finger slots and messages.
using System.Collections.Generic;
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;

public class TactilTests
{
    /// <summary>
    /// Builds a script that puts finger 1 on the named button, holds it for one frame, lifts it,
    /// then waits one more frame, so each tap is a full press and release.
    /// </summary>
    static string Toque(string boton) { return $"touch begin 1 @{boton}\nwait 1\ntouch end 1\nwait 1\n"; }

    [Fact]
    public void A_story_fight_played_by_touch_alone_is_won_through_the_HUD()
    {
        // One cycle is eight face-button taps spaced 18 frames apart, then the special, a 70-frame
        // pause, and the guard held for 30 frames.
        string ciclo = string.Concat(new[] { "Boton_X", "Boton_Y", "Boton_A", "Boton_B", "Boton_X", "Boton_Y", "Boton_B", "Boton_A" }.Select(b => Toque(b) + "wait 18\n"))
            + Toque("Boton_Especial") + "wait 70\ntouch begin 1 @Boton_Guardia\nwait 30\ntouch end 1\nwait 4\n";
        // After the fight is reached, finger 0 grabs the stick and drags it to screen point (140,
        // 173), then the cycle repeats 12 times.
        Guion g = Partida.Empezar(PeleaTests.HastaPelea + "wait 520\ntouch begin 0 @Stick\nwait 2\ntouch move 0 140 173\nwait 2\n"
            + string.Concat(Enumerable.Repeat(ciclo, 12)), 4);
        Assert.True(Partida.Hasta(g, () => Partida.En(MainApp.EstadosPosibles._14_Pelea) && PeleaTests.Juego.estadoPelea == JuegoPrincipalController.estadosPelea._03_pelea));
        Partida.Frames(2);
        Camera gui = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
        // The HUD layout is checked once the fight runs: the right button group sits at or beyond
        // 91% of the screen width.
        Assert.True(gui.WorldToScreenPoint(GameObject.Find("BotonesDerecha").transform.position).x >= 0.91f * Screen.width);
        // The joystick base must sit within 4 pixels of the left edge.
        Assert.True(gui.WorldToScreenPoint(GameObject.Find("BaseJoystick").transform.position).x <= 4);
        Assert.True(Partida.Hasta(g, () => Partida.En(MainApp.EstadosPosibles._16_Victoria)));
        // Exactly two round wins are expected for player 1.
        Assert.Equal(2, Host.Log.Count(l => l == "Player 1 Wins!"));
        Assert.Contains("Especial No 1", Host.Log);
    }

    public class Tocado : MonoBehaviour
    {
        /// <summary>
        /// Messages are kept in arrival order so the tests can check the sequence per object.
        /// </summary>
        public readonly List<string> recibidos = new List<string>();
        void OnTouchDown(int dedo) { recibidos.Add("down " + dedo); }
        void OnTouchUp(int dedo) { recibidos.Add("up " + dedo); }
        void OnTouchEnter(int dedo) { recibidos.Add("enter " + dedo); }
        void OnTouchExit(int dedo) { recibidos.Add("exit " + dedo); }
    }

    static Tocado Boton(string nombre, float x) { return Escena.Caja(nombre, x, 0, 10).AddComponent<Tocado>(); }

    [Fact]
    public void The_touch_manager_keeps_finger_slots_and_tells_objects_down_enter_exit_and_up()
    {
        Escena.Nueva();
        CameraTo3D manager = new GameObject("Camara").AddComponent<CameraTo3D>();
        manager.gameObject.AddComponent<Camera>();
        Tocado a = Boton("A", -2), b = Boton("B", 2);
        var g = new Guion("touch begin 2 @A\nwait 1");
        Arranque.Correr(g);
        Assert.True(manager.getTouchesInfo_enabled(2));
        Assert.Equal(TouchPhase.Began, manager.getTouchesInfo_touchPhase(2));
        // The slot records that finger 2 landed on an object.
        Assert.True(manager.getTouchesInfo_firstHit(2));
        Assert.Same(a.gameObject, manager.getTouchesInfo_firstHitObject(2));
        Arranque.Correr(new Guion("touch move 2 @B\nwait 1\ntouch begin 3 640 700\nwait 1"));
        Vector3 sobreB = manager.GetComponent<Camera>().WorldToScreenPoint(b.transform.position);
        Assert.Equal(sobreB.x, manager.getTouchesInfo_touchPosition2D(2).x, 2);
        // The first-hit object stays A even though the finger has moved over B.
        Assert.Same(a.gameObject, manager.getTouchesInfo_firstHitObject(2));
        // Finger 3 starts at (640, 700), where no box is hit.
        Assert.False(manager.getTouchesInfo_firstHit(3));
        Arranque.Correr(new Guion("touch end 2\nwait 1"));
        Assert.False(manager.getTouchesInfo_enabled(2));
        Assert.Equal(TouchPhase.Ended, manager.getTouchesInfo_touchPhase(2));
        // A gets down and then exit when the finger slides off, while B gets enter and, at
        // release, up.
        Assert.Equal(new[] { "down 2", "exit 2" }, a.recibidos);
        Assert.Equal(new[] { "enter 2", "up 2" }, b.recibidos);
    }
}
