// The other components a scene places on objects: the movement benches, tilt detection, the GUI
// switcher, dragging by touch, mouse events, the iTween samples and the things that turn or die over
// time. Each test builds its few objects through the stand-in and drives them from the device.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Escena;

/// <summary>
/// Controles makes a ComboSystem that takes human input, which the components placed under it or
/// handed it then read. Grados turns a pair of coordinates into degrees for the heading checks.
/// Each test runs frames and device events through Correr, or frames directly through Partida. It
/// then checks transforms, animator parameters, materials or whether an object still exists.
/// </summary>
public class ComponentesTests
{
    static ComboSystem Controles()
    {
        var combo = Objeto("Controles").AddComponent<ComboSystem>();
        combo.recibeInputsHumanos = true;
        return combo;
    }

    /// <summary>
    /// Atan2 takes y first: Grados(1, 0) is 90 and Grados(0, -1) is 180. Each caller picks the
    /// components, so the zero direction differs per test.
    /// </summary>
    static float Grados(float y, float x) { return (float)(Math.Atan2(y, x) * 180 / Math.PI); }

    [Fact]
    public void The_movement_bench_walks_with_the_stick_punches_with_XYBA_and_dodges_with_LB_and_RB()
    {
        Nueva();
        ComboSystem combo = Controles();
        var j = Objeto("Jugador", padre: combo.gameObject);
        Animator an = j.AddComponent<Animator>();
        var m = j.AddComponent<PruebasMovimiento>();
        m.contrincante = Objeto("Rival", 0, 0, 10);
        m.comboControl = combo;
        m.duracionDeEvasion = 0.5f;
        m.layer_ParteSuperior = 1;
        m.layer_ParteInferior = 2;
        m.ani_Golpe_X = m.ani_Golpe_Y = m.ani_Golpe_A = m.ani_Golpe_B = m.ani_Combo1 = m.ani_Combo2 = m.ani_Combo3 = new AnimationClip { length = 1 };
        Correr("wait 1\naxis Horizontal 1\nwait 30");
        Assert.Equal(1.5f, j.transform.position.z, 3);
        // Horizontal 1 is direction 3, the same number ComboSystem uses for right; after thirty
        // frames the player has moved to z = 1.5.
        Assert.Equal(3, an.GetInteger("direccion"));
        Assert.Equal(1f, an.GetFloat("horizontal"));
        Correr("axis Horizontal 0\nwait 2");
        // Each button sets its own golpe value, which is cleared two frames later. While the hit
        // plays, puedePegar is false and layer 2 (layer_ParteInferior) has weight 1; sixty frames
        // later the player may hit again.
        foreach (var (boton, golpe) in new[] { ("X", 1), ("Y", 2), ("B", 3), ("A", 4) })
        {
            Correr($"press {boton}\nwait 1");
            Assert.Equal(golpe, an.GetInteger("golpe"));
            Correr("wait 2");
            Assert.Equal(0, an.GetInteger("golpe"));
            Assert.False(an.GetBool("puedePegar"));
            Assert.Equal(1f, an.GetLayerWeight(2));
            Correr("wait 60");
            Assert.True(an.GetBool("puedePegar"));
        }
        foreach (string lado in new[] { "L", "R" })
        {
            // During a dodge, z stays fixed for 25 frames even though the stick is held. Once the
            // dodge flag clears, the frames in between have moved the player on by more than 0.1.
            Correr($"axis Horizontal 1\npress {lado}B\nwait 1");
            float z = j.transform.position.z;
            Assert.True(an.GetBool("dodge" + lado));
            Correr("wait 25");
            Assert.Equal(z, j.transform.position.z);
            Correr("wait 10\naxis Horizontal 0\nwait 1");
            Assert.False(an.GetBool("dodge" + lado));
            Assert.True(j.transform.position.z > z + 0.1f);
        }
    }

    [Fact]
    public void Fighters_move_by_their_combo_system_or_by_keys_facing_each_other_inside_the_arena()
    {
        Nueva();
        ComboSystem combo = Controles();
        Transform inf = Objeto("LimInfIzq", -4, 0, -4).transform, sup = Objeto("LimSupDer", 4, 0, 4).transform;
        Control_Player_Movimiento Jugador(string nombre, float z, int player)
        {
            var p = Objeto(nombre, 0, 0, z).AddComponent<Control_Player_Movimiento>();
            p.limInfIzq = inf;
            p.limSupDer = sup;
            p.comboController = combo;
            p.player = player;
            return p;
        }
        Control_Player_Movimiento a = Jugador("J1", -3, 1), b = Jugador("J2", 3, 2);
        a.enemigo = b.gameObject;
        b.enemigo = a.gameObject;
        Transform ta = a.transform, tb = b.transform;
        // J1 starts at z = -3 and after twelve frames of right stick stands at (0, 0, -1).
        Correr("wait 1\naxis Horizontal 1\nwait 12\naxis Horizontal 0\nwait 1");
        Cerca(new Vector3(0, 0, -1), ta.position);
        // Holding j brings J2 toward J1 but stops 0.33 to 0.5 away; holding l takes it back to
        // about 4. J2 keeps facing J1 throughout.
        Correr("keydown j\nwait 40\nkeyup j\nwait 1");
        Assert.InRange(Vector3.Distance(ta.position, tb.position), 0.33f, 0.5f);
        Correr("keydown l\nwait 40\nkeyup l\nwait 1");
        Assert.InRange(Vector3.Distance(ta.position, tb.position), 4f, 4.17f);
        Cerca((ta.position - tb.position).normalized, tb.forward);
        // Holding k moves J2 until its x rests on the arena limit 4 while it still faces J1.
        // Holding on, z reaches -4, so positions stay inside LimInfIzq and LimSupDer.
        Correr("keydown k\nwait 36");
        Assert.Equal(4f, tb.position.x, 4);
        Cerca((ta.position - tb.position).normalized, tb.forward);
        Correr("wait 24\nkeyup k\nwait 1");
        Assert.Equal(-4f, tb.position.z, 4);
    }

    [Fact]
    public void Tilt_readings_give_status_minus_1_when_raised_1_when_lowered_else_0()
    {
        Nueva();
        var d = Objeto("Telefono").AddComponent<Control_Player_DetectaAgacharse>();
        var estados = new List<int>();
        Correr("wait 1");
        foreach (string x in new[] { "-0.9", "-0.9", "0.9", "-0.3" })
        {
            // Each reading is held for thirteen frames. The second -0.9 gives 0, so holding a tilt
            // does not keep the status at -1; -0.3 after 0.9 also gives 0.
            Correr($"tilt {x} 0 0\nwait 13");
            estados.Add(d.status);
        }
        Assert.Equal(new[] { -1, 0, 1, 0 }, estados);
    }

    [Fact]
    public void The_GUI_switcher_takes_keys_1_2_3_and_keypad_plus_minus_and_reduces_life()
    {
        Nueva();
        var material = new Material("GUIs");
        GameObject moviles = Objeto("ControlesMovil"), vida1 = Objeto("VidaP1"), vida2 = Objeto("VidaP2");
        var g = Objeto("ApagarGUIs").AddComponent<ApagarGUIs>();
        g.materialGUIs = material;
        g.controlesMobil = moviles;
        g.contenedorVidaP1 = vida1;
        g.contenedorVidaP2 = vida2;
        // Keys 1 and 2 set the GUI material's offset to 0.25 and 0.5; key 3 toggles the mobile
        // controls off and on again.
        Correr("wait 1\nkey 1\nwait 2");
        Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").x);
        Correr("key 2\nwait 2");
        Assert.Equal(0.5f, material.GetTextureOffset("_MainTex").x);
        Correr("key 3\nwait 2");
        Assert.False(moviles.activeSelf);
        Correr("key 3\nwait 2");
        Assert.True(moviles.activeSelf);
        // Five frames of keypad minus leave the two life bars at 95 and 99, so the two bars drop
        // at different rates.
        Correr("keydown [-]\nwait 5\nkeyup [-]\nwait 1");
        Assert.Equal(new[] { 95f, 99f }, new[] { vida1.transform.localScale.z, vida2.transform.localScale.z });
        // Both bars end at 100 though they started at 95 and 99, so the refill stops at 100.
        Correr("keydown [+]\nwait 10\nkeyup [+]\nwait 1");
        Assert.Equal(new[] { 100f, 100f }, new[] { vida1.transform.localScale.z, vida2.transform.localScale.z });
        // 100 - 130 gives 0, not a negative bar; 100 - 20 gives 80.
        g.reducirVida(1, 130);
        g.reducirVida(2, 20);
        Assert.Equal(new[] { 0f, 80f }, new[] { vida1.transform.localScale.z, vida2.transform.localScale.z });
    }

    /// <summary>Draggable ground seen from above, a wall on it, and the draggable piece standing on the wall.</summary>
    static Transform Superficies()
    {
        Nueva();
        // Layer 8 is the draggable ground and layer 9 the wall, named so the dragging code can
        // pick surfaces by layer name.
        Host.LayerNames[8] = "SurfaceDraggable";
        Host.LayerNames[9] = "SurfaceNotDraggable";
        GameObject cam = Camara(true);
        cam.transform.position = new Vector3(0, 12, 0);
        // The camera sits 12 above the origin and looks straight down.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject suelo = Caja("Suelo", 0, -0.5f), pared = Caja("Pared", 4, 1, 2);
        suelo.layer = 8;
        suelo.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        pared.layer = 9;
        pared.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        Objeto("Marca", -4, 0, 2);
        Objeto("Marca2", -6, 0, -3);
        // The ground's top is at y = 0 and the wall's at y = 2, so the piece at 3.25 rests 1.25
        // above the wall.
        Transform ficha = Caja("Ficha", 4, 3.25f, 2).transform;
        ficha.gameObject.AddComponent<DragOnSurface>().blobShadow = Objeto("Sombra").transform;
        Correr("wait 1");
        return ficha;
    }

    [Fact]
    public void A_touch_begun_on_the_object_drags_it_over_draggable_ground_but_not_over_a_wall()
    {
        Transform ficha = Superficies(), sombra = GameObject.Find("Sombra").transform;
        Vector3 enPared = new Vector3(4, 3.25f, 2);
        // The shadow sits 0.1 above the surface under the piece: 2.1 over the wall.
        Cerca(new Vector3(4, 2.1f, 2), sombra.position);
        Correr("touch begin 0 @Ficha\nwait 1\ntouch move 0 @Pared\nwait 2");
        Cerca(enPared, ficha.position);
        // A second touch that did not begin on the piece does not move it.
        Correr("touch begin 1 @Marca2\nwait 1\ntouch move 1 @Marca\nwait 2\ntouch end 1\nwait 1");
        Cerca(enPared, ficha.position);
        Correr("touch move 0 @Marca\nwait 2");
        // Over the ground at Marca (-4, 0, 2), the piece again rests 1.25 above the surface and
        // the shadow 0.1 above it.
        Cerca(new Vector3(-4, 1.25f, 2), ficha.position);
        Cerca(new Vector3(-4, 0.1f, 2), sombra.position, 0.1f);
    }

    [Fact]
    public void The_touch_stick_under_a_moved_parent_reads_zero_at_rest()
    {
        Nueva();
        GameObject app = Objeto("App");
        app.tag = "AppController";
        // The AppController-tagged object carries MainApp disabled, so the app itself runs no
        // frames.
        app.AddComponent<MainApp>().enabled = false;
        Camara(true).tag = "GUICamera";
        var combo = Objeto("Controles").AddComponent<ComboSystem>();
        combo.recibeInputsHumanos = true;
        // The stick and its HUD parent are both given (3, 0, 2), so the stick is away from the
        // origin; the test shows it still reads zero on both axes at rest.
        var stick = Objeto("Stick", 3, 0, 2, Objeto("HUD", 3, 0, 2)).AddComponent<DragJoystick>();
        stick.distanciaMaxima = 1;
        stick.positionListener = combo.gameObject;
        Correr("wait 2");
        Assert.Equal(0f, combo.GetAxisHorizontal());
        Assert.Equal(0f, combo.GetAxisVertical());
    }

    [Fact]
    public void A_touch_drags_the_object_across_the_camera_plane_keeping_its_grip_and_a_mouse_press_makes_it_kinematic()
    {
        Nueva();
        Camara(true);
        GameObject caja = Caja("Caja");
        caja.AddComponent<Rigidbody>();
        caja.AddComponent<DragRelativeToCameraTouch>();
        Objeto("Agarre", 0.3f, 0.3f, 0, caja);
        Objeto("Marca", 3, 2);
        Correr("wait 1\nmouse @Caja\nmousedown\nwait 1");
        // The mouse press makes the rigidbody kinematic, and the release clears it again.
        Assert.True(caja.rigidbody.isKinematic);
        Correr("mouseup\nwait 1");
        Assert.False(caja.rigidbody.isKinematic);
        Correr("touch begin 0 @Agarre\nwait 1\ntouch move 0 @Marca\nwait 1\ntouch end 0\nwait 1");
        // The grip child is at (0.3, 0.3, 0) and Marca at (3, 2, 0). The box moves by their
        // difference and ends at (2.7, 1.7, 0), so the grip lands on Marca.
        Cerca(new Vector3(2.7f, 1.7f, 0), caja.transform.position);
    }

    [Fact]
    public void Mouse_enter_down_drag_up_and_exit_move_the_child_and_swap_the_material()
    {
        Nueva();
        Camara();
        GameObject boton = Caja("Boton");
        Renderer r = boton.AddComponent<Renderer>();
        var e = boton.AddComponent<RayCastEvents>();
        e.Child = Objeto("Hijo", padre: boton).transform;
        e.materiales = new[] { new Material("suelto"), new Material("arrastrado"), new Material("otro") };
        // Hovering lifts the child to (0, 2, 0), pressing moves it to (2, 2, 0) with the second
        // material, and releasing restores both. Moving the pointer away returns the child to the
        // origin.
        Correr("wait 1\nmouse @Boton\nwait 1");
        Cerca(new Vector3(0, 2, 0), e.Child.position);
        Correr("mousedown\nwait 2");
        Cerca(new Vector3(2, 2, 0), e.Child.position);
        Assert.Same(e.materiales[1], r.sharedMaterial);
        Correr("mouseup\nwait 1");
        Cerca(new Vector3(0, 2, 0), e.Child.position);
        Assert.Same(e.materiales[0], r.sharedMaterial);
        Correr("mouse 5 5\nwait 1");
        Cerca(Vector3.zero, e.Child.position);
    }

    [Fact]
    public void The_iTween_samples_ping_pong_a_move_and_a_turn_after_their_delays()
    {
        Nueva();
        Transform mover = Objeto("MoveSample").AddComponent<MoveSample>().transform;
        Transform girar = Objeto("RotateSample").AddComponent<RotateSample>().transform;
        var x = new List<float>();
        var angulo = new List<float>();
        for (int i = 0; i < 270; i++)
        {
            Partida.Frames(1);
            x.Add(mover.position.x);
            // -forward.y against forward.z is the pitch in degrees: a +90 turn about x points
            // forward to (0, -1, 0), which gives 90.
            angulo.Add(Grados(-girar.forward.y, girar.forward.z));
        }
        // Reaches the value within the frames [desde, hasta).
        bool Llega(List<float> l, float valor, int desde, int hasta) { return l.Skip(desde).Take(hasta - desde).Any(v => Math.Abs(v - valor) < 0.01f); }
        // The move stays at 0 for six frames, then ping-pongs between 0 and 2 roughly every 120
        // frames.
        Assert.All(x.Take(6), v => Assert.Equal(0f, v));
        Assert.True(Llega(x, 2, 60, 75) && Llega(x, 0, 120, 135) && Llega(x, 2, 180, 195));
        Assert.True(x[80] > x[110] + 1 && angulo[100] > angulo[120] + 50);
        Assert.All(angulo.Take(23), v => Assert.Equal(0f, v));
        // The turn stays at 0 for 23 frames, then goes past 95 before settling at 90, and swings
        // between 90 and 0 in the same rhythm.
        Assert.True(angulo.Skip(23).Take(60).Max() > 95);
        Assert.True(Llega(angulo, 90, 80, 90) && Llega(angulo, 0, 140, 150) && Llega(angulo, 90, 200, 210));
    }

    [Fact]
    public void Orbit_auto_rotate_and_rotate_forever_turn_their_objects_at_their_rates()
    {
        Nueva();
        Transform orbita = Objeto("Orbit").AddComponent<Orbit>().transform;
        var auto = Objeto("AutoRotate").AddComponent<MC_AutoRotate>();
        auto.rotation = new Vector3(0, 90, 0);
        var giro = Objeto("RotateForever", padre: Controles().gameObject).AddComponent<RotateForever>();
        giro.transform.rotation = Quaternion.Euler(0, 30, 0);
        giro.speed = 90;
        giro.axis = Vector3.up;
        giro.buttonTrigger = "A";
        Correr("wait 61");
        Vector3 p = orbita.position;
        Assert.Equal(2f, p.y, 3);
        // The orbiting object is 2 up and 3 out on the ground plane, at 0.33 of a turn measured
        // from +x toward -z.
        Assert.Equal(3f, new Vector2(p.x, p.z).magnitude, 3);
        Assert.Equal(0.33f * 360, Grados(-p.z, p.x), 1);
        Cerca(-p.normalized, orbita.forward);
        Cerca(Vector3.right, auto.transform.forward);
        // Grados(x, z) is the heading from +z toward +x: Euler(0, 30, 0) gives forward (0.5, 0,
        // 0.866), which is 30.
        Assert.Equal(30f, Grados(giro.transform.forward.x, giro.transform.forward.z), 2);
        Correr("press A\nwait 61");
        // RotateForever does nothing until A is pressed. After A it gains 90 degrees in these
        // frames; a second A puts it back to its starting 30.
        Assert.Equal(120f, Grados(giro.transform.forward.x, giro.transform.forward.z), 1);
        Correr("press A\nwait 2");
        Assert.Equal(30f, Grados(giro.transform.forward.x, giro.transform.forward.z), 2);
    }

    [Fact]
    public void An_effect_destroys_itself_once_its_life_is_over()
    {
        Nueva();
        var efecto = Objeto("Efecto");
        efecto.AddComponent<KillMeOverTime>().life = 0.55f;
        Correr("wait 33");
        // The checks at 33 and 36 frames bracket the 0.55 life. After that the object compares
        // false, and Find no longer returns it.
        Assert.True(efecto);
        Correr("wait 3");
        Assert.False(efecto);
        Assert.Null(GameObject.Find("Efecto"));
    }
}
