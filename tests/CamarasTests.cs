// The camera components, each placed the way a scene would: the transition rig (GameCameraController,
// Camara_ControlTransiciones, Camera_OrbitHelper, Player_Camera_PosicionesPorBoton), the players'
// centre, and the fight camera's nine shots.
using System.Linq;
using Juego;
using UnityEngine;
using Xunit;
using static Escena;

/// <summary>
/// Each test builds its objects with the Escena helpers, runs frames and device input as a script
/// through Correr, then checks which transform the camera is parented to, where it sits and which
/// viewpoint index it reports. Montar builds the scene for the first two tests. The players' centre
/// test and the fight-camera test build their own scenes, the latter from the CamaraPelea prefab
/// with two Peleador fighters. Plano compares positions on the ground plane only, so the
/// orbit-radius checks ignore height.
/// </summary>
public class CamarasTests
{
    /// <summary>
    /// Keeps the transforms the tests assert against after Montar returns; ring, p1 and p2 are also
    /// passed into ActivateCamera.
    /// </summary>
    class Rig
    {
        public Camara_ControlTransiciones camara;
        public Camera_OrbitHelper orbita;
        public Transform ring, p1, p2, vs, comboP2B;
    }

    /// <summary>The camera rig on its first frame; the fight then hands it its viewpoints.</summary>
    static Rig Montar()
    {
        Nueva();
        var r = new Rig { ring = Objeto("Ring").transform, p1 = Objeto("P1", -2).transform, p2 = Objeto("P2", 2).transform };
        r.vs = Objeto("PosicionVS", 0, 3, -8).transform;
        var orbita = Objeto("Orbita");
        r.orbita = orbita.AddComponent<Camera_OrbitHelper>();
        // All three orbit centres are the ring, which is why the first test measures the default
        // orbit's radius from the ring.
        r.orbita.centros = new[] { r.ring, r.ring, r.ring };
        var cam = Objeto("CamaraTransiciones", 0, 5, -10);
        // The Camera starts disabled so the first test can show that the rig switches it on.
        cam.AddComponent<Camera>().enabled = false;
        r.camara = cam.AddComponent<Camara_ControlTransiciones>();
        r.camara.velocidad = 0.125f;
        r.camara.posicionVS = r.vs;
        r.camara.centroVS = Objeto("CentroVS").transform;
        r.camara.orbitPoint = orbita.transform;
        r.camara.orbitTarget = Objeto("MiraCamara").transform;
        r.camara.orbit = orbita;
        r.camara.posiciones = new[] { r.vs };
        r.camara.targets = new[] { r.camara.centroVS };
        var combo = Objeto("Controles").AddComponent<ComboSystem>();
        combo.recibeInputsHumanos = true;
        // The button switcher is a child of the ComboSystem, which passes its input on to its
        // children as messages; this is how the tests' presses reach it.
        Objeto("Botones", padre: combo.gameObject).AddComponent<Player_Camera_PosicionesPorBoton>().camera = cam;
        var control = Objeto("Controlador").AddComponent<GameCameraController>();
        control.mainCamera = cam;
        // One frame runs first, so every behaviour has had its Start before ActivateCamera hands
        // over the viewpoints.
        Correr("wait 1");
        // Every viewpoint made by T sits at z = -2.
        Transform T(string n, float x, float y) { return Objeto(n, x, y, -2).transform; }
        r.comboP2B = T("ComboP2B", 3, 1);
        // Only comboP2B is kept in the rig, because the first test checks that the camera settles
        // on it after pressing X.
        control.ActivateCamera(T("ComboP1A", -3, 2), T("ComboP1B", -3, 1), T("ComboP2A", 3, 2), r.comboP2B,
            T("MiraVS", 0, 1), r.p2, r.p2, r.p1, r.p1, r.ring, r.p1, r.p2);
        return r;
    }

    /// <summary>
    /// a and b are struct copies, so zeroing y leaves the caller's vectors alone; for example, (3,
    /// 5, 4) against (0, 0, 0) gives 5.
    /// </summary>
    static float Plano(Vector3 a, Vector3 b) { a.y = b.y = 0; return Vector3.Distance(a, b); }

    [Fact]
    public void The_transition_rig_flies_between_eight_viewpoints_and_orbits_ring_and_players()
    {
        Rig r = Montar();
        Transform cam = r.camara.transform, orbita = r.orbita.transform;
        Assert.True(cam.GetComponent<Camera>().enabled);
        // ActivateCamera leaves the rig at index 5; twenty frames later the camera has flown there
        // and hangs under the orbit helper.
        Assert.Equal(5, r.camara.iPosCamara);
        Correr("wait 20");
        Assert.Same(orbita, cam.parent);
        Cerca(orbita.position, cam.position);
        Vector3 antes = orbita.position;
        Correr("wait 10");
        // The helper circles the ring at radius 3 on the ground plane, and moving more than 0.5 in
        // ten frames shows it is turning.
        Assert.Equal(3f, Plano(orbita.position, r.ring.position), 2);
        Assert.True(Vector3.Distance(antes, orbita.position) > 0.5f);

        // X steps the index down from 5 to 4, the ComboP2B shot. After three frames the camera is
        // unparented and still more than 1 away, so it is in flight. Ten frames later it is
        // parented there, and the orbit helper has stopped.
        Correr("press X\nwait 3");
        Assert.Equal(4, r.camara.iPosCamara);
        Assert.Null(cam.parent);
        Assert.True(Vector3.Distance(cam.position, r.comboP2B.position) > 1f);
        antes = orbita.position;
        Correr("wait 10");
        Assert.Same(r.comboP2B, cam.parent);
        Cerca(r.comboP2B.position, cam.position);
        Cerca(antes, orbita.position);

        // Two B presses step the index 4 → 5 → 6, the orbit about p1 at radius 0.6.
        Correr("press B\nwait 2\npress B\nwait 20");
        Assert.Equal(6, r.camara.iPosCamara);
        Assert.Same(orbita, cam.parent);
        Assert.Equal(0.6f, Plano(orbita.position, r.p1.position), 2);

        // Y jumps from 6 straight to 0, the versus viewpoint. X then steps down from 0 and wraps
        // to 7, the orbit about p2, so the eight viewpoints are numbered 0 to 7.
        Correr("press Y\nwait 20");
        Assert.Equal(0, r.camara.iPosCamara);
        Assert.Same(r.vs, cam.parent);
        Cerca(r.vs.position, cam.position);
        Correr("press X\nwait 20");
        Assert.Equal(7, r.camara.iPosCamara);
        Assert.Equal(0.6f, Plano(orbita.position, r.p2.position), 2);
    }

    [Fact]
    public void The_transition_camera_looks_at_its_target_and_steps_with_keys_3_and_4()
    {
        Rig r = Montar();
        Correr("wait 20");
        Cerca((r.ring.position - r.camara.transform.position).normalized, r.camara.transform.forward);
        // Key 4 steps up like B (5 → 6); key 3 steps down like X (6 → 5 → 4).
        Correr("key 4\nwait 2");
        Assert.Equal(6, r.camara.iPosCamara);
        Correr("key 3\nwait 2\nkey 3\nwait 2");
        Assert.Equal(4, r.camara.iPosCamara);
    }

    [Fact]
    public void The_players_centre_sits_between_them_facing_player_2_and_sets_the_versus_zoom()
    {
        Nueva();
        Transform j1 = Objeto("Jugador1", -2).transform, j2 = Objeto("Jugador2", 1, 0, 4).transform;
        var vs = Objeto("PosicionVS").AddComponent<SmoothFollow_cs>();
        var centro = Objeto("Centro").AddComponent<Camara_CalculaCentroJugadores>();
        vs.target = centro.transform;
        centro.posicionVS = vs.gameObject;
        centro.jugador1 = j1;
        centro.jugador2 = j2;
        Correr("wait 2");
        // With j1 at (-2, 0, 0) and j2 at (1, 0, 4), the midpoint is (-0.5, 0, 2), and the
        // direction from j1 to j2 is (3, 0, 4) / 5 = (0.6, 0, 0.8).
        Cerca(new Vector3(-0.5f, 0, 2), centro.transform.position);
        Cerca(new Vector3(0.6f, 0, 0.8f), centro.transform.forward);
        // The follow distance is 6 for a separation of 5, and 5 for the separation of 4 checked
        // below. The height is 5 * 1.3 / 5.5.
        Assert.Equal(6f, vs.distance, 3);
        Assert.Equal(5 * 1.3f / 5.5f, vs.height, 3);
        // The versus point is the centre moved back 6 along forward: -0.5 - 0.6 * 6 = -4.1 and 2 -
        // 0.8 * 6 = -2.8.
        Cerca(new Vector3(-0.5f - 3.6f, 5 * 1.3f / 5.5f, 2 - 4.8f), vs.transform.position);
        j2.position = new Vector3(2, 0, 0);
        Correr("wait 1");
        Cerca(Vector3.zero, centro.transform.position);
        Cerca(Vector3.right, centro.transform.forward);
        Assert.Equal(5f, vs.distance, 3);
    }

    /// <summary>A fighter as the fight camera reads it: a Control_Player carrying its camera points.</summary>
    static Control_Player Peleador(string nombre, float z, float giro)
    {
        var go = Objeto(nombre, 0, 0, z);
        go.transform.rotation = Quaternion.Euler(0, giro, 0);
        var p = go.AddComponent<Control_Player>();
        // Disabled, so it never receives Start or Update and only carries the camera points as
        // child transforms.
        p.enabled = false;
        Transform P(string n, float x, float y, float zz) { var t = Objeto(n, padre: go).transform; t.localPosition = new Vector3(x, y, zz); return t; }
        p.p_Camera_Top_Right = P("TopRight", 1.5f, 2.2f, -1.5f);
        p.p_Camera_Top_Left = P("TopLeft", -1.5f, 2.2f, -1.5f);
        p.p_Camera_Buttom_Right = P("ButtomRight", 1.5f, 0.8f, -1.5f);
        p.p_Camera_Buttom_Left = P("ButtomLeft", -1.5f, 0.8f, -1.5f);
        p.t_YouLookAtMe = P("LookAtMe", 0, 1.6f, 0);
        return p;
    }

    [Fact]
    public void The_fight_camera_steps_through_its_nine_shots_both_ways()
    {
        Nueva();
        var c = ((GameObject)Object.Instantiate(Prefabs.CamaraPelea())).GetComponent<ControlCamaraPelea>();
        Control_Player j1 = Peleador("J1", -1.5f, 0), j2 = Peleador("J2", 1.5f, 180);
        c.jugador1 = j1.gameObject;
        c.jugador2 = j2.gameObject;
        c.centroEscenario = Objeto("CentroArena").transform;
        c.duracionIntro = 4;
        c.transVelocidad = 0.5f;
        Correr("wait 1");
        Transform mosca = GameObject.Find("orbitMosca1").transform, centro = c.centroJugadores;
        // The table is indexed by camera index 0 to 8, each entry pairing the camera's parent with
        // the parent of the look target.
        var tomas = new (Transform pos, Transform mira)[]
        {
            (c.centroEscenario, GameObject.Find("Helper Temporal").transform), (mosca, centro), (c.posicionVS.transform, centro),
            (j1.p_Camera_Top_Right, j2.t_YouLookAtMe), (j1.p_Camera_Buttom_Right, j2.t_YouLookAtMe), (mosca, j1.t_YouLookAtMe),
            (j2.p_Camera_Top_Left, j1.t_YouLookAtMe), (j2.p_Camera_Buttom_Left, j1.t_YouLookAtMe), (mosca, j2.t_YouLookAtMe),
        };
        Transform cam = c.gameCamera.transform;
        // Range(1, 9) with k % 9 gives 1 … 8, 0, so nine forward steps wrap from 8 to 0; the final
        // (false, 8) is one backward step from 0 to 8.
        foreach (var (siguiente, i) in Enumerable.Range(1, 9).Select(k => (true, k % 9)).Append((false, 8)))
        {
            c.CambiarCamara(siguiente);
            Correr("wait 10");
            // Ten frames into a change, the camera hangs under the fight camera's own transform;
            // for shot 1 the look target has already reached the players' centre.
            Assert.Same(c.transform, cam.parent);
            if (i == 1) Cerca(centro.position, c.gameCameraLookTarget.transform.position);
            // After thirty more frames the index, the logged "Camara: i" line and both parents
            // match the shot's table entry.
            Correr("wait 30");
            Assert.Equal(i, c.indiceCamaraActual);
            Assert.Equal("Camara: " + i, Host.Log.Last());
            Assert.Same(tomas[i].pos, cam.parent);
            Assert.Same(tomas[i].mira, c.gameCameraLookTarget.transform.parent);
            Cerca(tomas[i].pos.position, cam.position);
            if (i == 3 || i == 7) Cerca((tomas[i].mira.position - cam.position).normalized, cam.forward);
            // The fly point circles the centre at radius 6 for shot 1, and circles the watched
            // fighter at radius 2 for shots 5 and 8.
            if (i == 1) Assert.Equal(6f, Plano(mosca.position, centro.position), 2);
            if (i == 5 || i == 8) Assert.Equal(2f, Plano(mosca.position, (i == 5 ? j1 : j2).transform.position), 2);
        }
        // After the sequence, the pivot's RotateForever is enabled and turns about Vector3.down.
        var giro = GameObject.Find("orbitPivote1").GetComponent<RotateForever>();
        Assert.True(giro.enabled);
        Assert.Equal(Vector3.down, giro.axis);
    }
}
