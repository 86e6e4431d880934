// The game's start: the prefabs MainApp and the referee instantiate (fighters, the player combo
// system, the arenas controller, the fight camera, the touch HUDs, effects and combo signs). They
// are kept outside the scene until cloned.
using System.Linq;
using UnityEngine;

namespace Juego
{
    /// <summary>
    /// Every builder here passes a lambda to Host.Prefab and returns its result. Nested prefabs and
    /// shared assets are made before that call, outside the lambda, which captures only the
    /// finished objects.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// Personaje and Peleador index nombres with 0 to Peleadores - 1, so this count must not
        /// exceed the three names.
        /// </summary>
        public const int Peleadores = 3;
        static readonly string[] nombres = { "Toro", "Halcon", "Lobo" };

        /// <summary>A roster entry: the fighter's art, texts in both languages, music and its
        /// playable prefab.</summary>
        public static GameObject Personaje(int i)
        {
            // The index picks the name: 0 is Toro, 1 is Halcon, 2 is Lobo. Any other index throws
            // IndexOutOfRangeException.
            string n = nombres[i];
            // The playable fighter prefab is made first, outside the lambda, and the roster entry
            // only references it.
            GameObject jugable = Peleador(i);
            return Host.Prefab(() =>
            {
                var go = Obj.Nuevo("Personaje_" + n);
                go.Con<PropiedadesPersonaje>(p =>
                {
                    p.PersonajeJugable = jugable;
                    p.intro_Comic = Arte.Textura("comic_Intro_" + n);
                    p.ending_Comic = Arte.Textura("comic_Final_" + n);
                    // The intro and ending tracks last 60 seconds and the fight track 120.
                    p.intro_Music = Arte.Sonido("musica_Intro_" + n, 60);
                    p.ending_Music = Arte.Sonido("musica_Final_" + n, 60);
                    p.fight_Music = Arte.Sonido("musica_Pelea_" + n, 120);
                    p.Seleccion_FaceFlag = Arte.Textura("cara_" + n);
                    p.Seleccion_FighterArt = Arte.Textura("arte_" + n);
                    // This returns a pair for comic panel k: Spanish at index 0, English at index
                    // 1. For example, Toro's Texto(2) begins "Toro, viñeta 2" and "Toro, panel 2".
                    string[] Texto(int k)
                    {
                        return new[] { n + ", viñeta " + k + ": el camino al campeonato sigue; cada golpe cuenta y el rival de esta noche no perdona errores.",
                            n + ", panel " + k + ": the road to the title goes on; every punch counts and tonight's rival forgives no mistakes." };
                    }
                    // The six intro texts take k = 1 to 6 in field order.
                    p.textoIntro1 = Texto(1); p.textoIntro2 = Texto(2); p.textoIntro3 = Texto(3);
                    p.textoIntro4 = Texto(4); p.textoIntro5 = Texto(5); p.textoIntro6 = Texto(6);
                });
                return go;
            });
        }

        static GameObject Efecto(string nombre)
        {
            // The effect object carries KillMeOverTime with a life of one second.
            return Host.Prefab(() => { var go = Obj.Nuevo(nombre); go.Con<KillMeOverTime>(k => k.life = 1f); return go; });
        }

        /// <summary>A fighter: gloves ahead of it at arm's reach, head and body points, camera and
        /// look-at points, clips with lengths.</summary>
        static GameObject Peleador(int i)
        {
            string n = nombres[i];
            // The hit and block effects are built per fighter, before the fighter prefab, so each
            // fighter references its own pair.
            GameObject golpe = Efecto("Impacto"), bloqueo = Efecto("Bloqueo");
            return Host.Prefab(() =>
            {
                var raiz = Obj.Nuevo("Peleador_" + n);
                raiz.Con<Animator>();
                raiz.Con<AudioSource>();
                // The gloves sit at height 1.5, 0.75 ahead on z and 0.1 either side of centre.
                // Each is a 0.15 trigger sphere tagged Guantes that reports to the fighter root
                // with its arm.
                GameObject Guante(string nombre, float x, ColisionGuantes.Brazo brazo)
                {
                    var g = Obj.Nuevo(nombre, raiz, x, 1.5f, 0.75f, "Guantes");
                    g.Con<SphereCollider>(c => { c.isTrigger = true; c.radius = 0.15f; });
                    g.Con<ColisionGuantes>(c => { c.listenerPlayer = raiz; c.brazo = brazo; });
                    return g;
                }
                // Body points sit on the centre line at the given height, tagged PuntoImpacto. The
                // head is at 1.6 with radius 0.25, the torso at 1.1 with radius 0.3.
                GameObject Punto(string nombre, float y, float radio, ColisionCuerpo.ParteCuerpo parte)
                {
                    var p = Obj.Nuevo(nombre, raiz, 0, y, 0, "PuntoImpacto");
                    p.Con<SphereCollider>(c => { c.isTrigger = true; c.radius = radio; });
                    p.Con<ColisionCuerpo>(c => { c.listenerPlayer = raiz; c.parteCuerpo = parte; });
                    return p;
                }
                // The array order is left glove then right; for the body points, head then torso.
                var guantes = new[] { Guante("GuanteIzq", -0.1f, ColisionGuantes.Brazo.Izquierdo), Guante("GuanteDer", 0.1f, ColisionGuantes.Brazo.Derecho) };
                var puntos = new[] { Punto("Cabeza", 1.6f, 0.25f, ColisionCuerpo.ParteCuerpo.Cabeza), Punto("Torso", 1.1f, 0.3f, ColisionCuerpo.ParteCuerpo.Torso) };
                raiz.Con<Control_Player>(p =>
                {
                    // indicePeleador is one-based, so i = 0 gives 1.
                    p.indicePeleador = i + 1;
                    p.recibeInputs = true;
                    p.fuerzaGolpe = 8f;
                    p.duracionDeEvasion = 0.5f;
                    p.velocidadRotacion = 8f;
                    p.guantes = guantes;
                    p.puntosImpacto = puntos;
                    p.hitPrefab = golpe;
                    p.blockPrefab = bloqueo;
                    // The four camera points sit at ±1.5 on x and 1.5 behind on z, the top ones at
                    // y = 2.2 and the bottom ones at 0.8. LookAtMe shares the head point's height
                    // of 1.6.
                    p.p_Camera_Top_Right = Obj.Nuevo("Cam_TopRight", raiz, 1.5f, 2.2f, -1.5f).transform;
                    p.p_Camera_Top_Left = Obj.Nuevo("Cam_TopLeft", raiz, -1.5f, 2.2f, -1.5f).transform;
                    p.p_Camera_Buttom_Right = Obj.Nuevo("Cam_ButtomRight", raiz, 1.5f, 0.8f, -1.5f).transform;
                    p.p_Camera_Buttom_Left = Obj.Nuevo("Cam_ButtomLeft", raiz, -1.5f, 0.8f, -1.5f).transform;
                    p.t_YouLookAtMe = Obj.Nuevo("LookAtMe", raiz, 0, 1.6f, 0).transform;
                    // Punches X and Y last 0.5 s, A and B 0.6 s, the paired XA and YB 0.8 s, and
                    // the specials 1, 1.2 and 1.5 s. No clip here has events.
                    p.ani_Golpe_X = Arte.Clip("golpe_X", 0.5f); p.ani_Golpe_Y = Arte.Clip("golpe_Y", 0.5f);
                    p.ani_Golpe_A = Arte.Clip("golpe_A", 0.6f); p.ani_Golpe_B = Arte.Clip("golpe_B", 0.6f);
                    p.ani_Golpe_XA = Arte.Clip("golpe_XA", 0.8f); p.ani_Golpe_YB = Arte.Clip("golpe_YB", 0.8f);
                    p.ani_Combo1 = Arte.Clip("especial_1", 1f); p.ani_Combo2 = Arte.Clip("especial_2", 1.2f); p.ani_Combo3 = Arte.Clip("especial_3", 1.5f);
                    // Every fighter sound effect is a silent 0.3-second clip.
                    p.soundfx_GanchoDer = Arte.Sonido("gancho_Der", 0.3f); p.soundfx_GanchoIzq = Arte.Sonido("gancho_Izq", 0.3f);
                    p.soundfx_JabDer = Arte.Sonido("jab_Der", 0.3f); p.soundfx_JabIzq = Arte.Sonido("jab_Izq", 0.3f);
                    p.soundfx_impact_Cabeza = Arte.Sonido("impacto_Cabeza", 0.3f); p.soundfx_impact_Cuerpo = Arte.Sonido("impacto_Cuerpo", 0.3f);
                    p.soundfx_impact_Guard = Arte.Sonido("impacto_Guardia", 0.3f);
                });
                return raiz;
            });
        }

        /// <summary>The player's input: the ten buttons Control_Player.pedirInputs reads.</summary>
        public static GameObject ComboSystemJugador()
        {
            return Host.Prefab(() =>
            {
                var go = Obj.Nuevo("ComboSystem_Jugador", tag: "comboSystem");
                // Seven of these names, X, Y, B, A, LB, RB and START, are the same values the
                // player-1 touch HUD buttons send.
                go.Con<ComboSystem>(c => c.botonesArr = new[] { "X", "Y", "B", "A", "LB", "RB", "SELECT", "START", "LT", "RT" });
                return go;
            });
        }

        /// <summary>The arenas controller: two arenas, the spawn and corner points and the ring's
        /// limits.</summary>
        public static GameObject Escenarios()
        {
            // The two empty arena prefabs are built before the controller prefab and captured by
            // its lambda.
            var arenas = Enumerable.Range(0, 2).Select(i => Host.Prefab(() => Obj.Nuevo("Arena_" + i))).ToArray();
            return Host.Prefab(() =>
            {
                var raiz = Obj.Nuevo("Escenarios", tag: "Escenario");
                // Points sit on the z axis at the root's height, turned giro degrees about y.
                Transform Punto(string nombre, float z, float giro = 0)
                {
                    var t = Obj.Nuevo(nombre, raiz, 0, 0, z).transform;
                    t.localRotation = Quaternion.Euler(0, giro, 0);
                    return t;
                }
                raiz.Con<ControlArenas>(c =>
                {
                    c.arenas = arenas;
                    c.arenaSpawnPoint = Punto("ArenaSpawn", 0);
                    c.centroArena = Punto("CentroArena", 0);
                    // The spawns face each other: P1 at z = -1.5 unturned, P2 at z = 1.5 turned
                    // 180°. The corner points repeat this at ±3.5.
                    c.spawnPointPlayer1 = Punto("Spawn_P1", -1.5f);
                    c.spawnPointPlayer2 = Punto("Spawn_P2", 1.5f, 180);
                    c.spawnCornerPointPlayer1 = Punto("Esquina_P1", -3.5f);
                    c.spawnCornerPointPlayer2 = Punto("Esquina_P2", 3.5f, 180);
                    // The limits are opposite corners of an 8 by 8 square around the centre, at
                    // (x, z) = (4, -4) and (-4, 4).
                    c.limiteInferiorDerecho = Obj.Nuevo("LimiteInferiorDerecho", raiz, 4, 0, -4).transform;
                    c.limiteSuperiorIzquierdo = Obj.Nuevo("LimiteSuperiorIzquierdo", raiz, -4, 0, 4).transform;
                });
                return raiz;
            });
        }

        /// <summary>The fight camera, running, with its versus position following the fighters'
        /// centre.</summary>
        public static GameObject CamaraPelea()
        {
            return Host.Prefab(() =>
            {
                var raiz = Obj.Nuevo("CamaraPelea");
                // The game camera is tagged MainCamera at (0, 3, -6). PosicionVS starts at that
                // same point.
                var camara = Obj.Nuevo("GameCamera", raiz, 0, 3, -6, "MainCamera");
                camara.Con<Camera>();
                var centro = Obj.Nuevo("CentroJugadores", raiz, 0, 1.4f, 0);
                var vs = Obj.Nuevo("PosicionVS", raiz, 0, 3, -6);
                // PosicionVS is given CentroJugadores, at height 1.4, as its SmoothFollow_cs
                // target.
                vs.Con<SmoothFollow_cs>(s => s.target = centro.transform);
                raiz.Con<ControlCamaraPelea>(c =>
                {
                    c.isEnabled = true;
                    c.gameCamera = camara;
                    c.centroJugadores = centro.transform;
                    c.posicionVS = vs;
                    // transVelocidad is 1.05 and transPorcentaje is 1.
                    c.transVelocidad = 1.05f;
                    c.transPorcentaje = 1f;
                });
                return raiz;
            });
        }

        /// <summary>The touch HUD, laid flat under the GUI camera that looks down on it: buttons A, B,
        /// X, Y, guard, special and pause, the drag joystick and its base. Player 2's sends the "_2"
        /// names.</summary>
        public static GameObject ControlesMovil(bool jugador2)
        {
            // The suffix is appended to every button value: for player 2, "A" becomes "A_2".
            // Player 1 sends the bare names.
            string sufijo = jugador2 ? "_2" : "";
            // Both materials are made once per HUD, outside the lambda, and every button shares
            // them.
            var arriba = Arte.Material("boton_Arriba");
            var abajo = Arte.Material("boton_Abajo");
            return Host.Prefab(() =>
            {
                var raiz = Obj.Nuevo(jugador2 ? "ControlesMovil_2" : "ControlesMovil");
                const float y = Escenas.AlturaHud;
                // Buttons placed straight under the root get y = AlturaHud. Those under
                // BotonesDerecha, which already sits at that height, keep a local y of 0. The box
                // is thin on y, the axis the camera above looks along.
                GameObject Boton(string nombre, GameObject padre, float x, float z, string valor)
                {
                    var b = Obj.Nuevo(nombre, padre, x, padre == raiz ? y : 0, z);
                    b.Con<BoxCollider>(c => c.size = new Vector3(0.8f, 0.2f, 0.8f));
                    b.ConRender("boton_" + valor);
                    b.Con<Collider_Button_String>(c =>
                    {
                        // Down and Enter share one message, and Up and Exit share the other. All
                        // four carry the same value.
                        c.messageToSend_Down = c.messageToSend_Enter = "SetButtonDown_Humano";
                        c.messageToSend_Up = c.messageToSend_Exit = "SetButtonUp_Humano";
                        c.valueToSend = valor + sufijo;
                        c.material_Up = arriba;
                        c.material_Down = abajo;
                    });
                    return b;
                }
                // The face buttons form a diamond one unit out from BotonesDerecha at (5, -2): A
                // below, B right, X left, Y above. The guard button sits at (-1, 2) from it.
                var derecha = Obj.Nuevo("BotonesDerecha", raiz, 5, y, -2);
                var a = Boton("Boton_A", derecha, 0, -1, "A");
                var bb = Boton("Boton_B", derecha, 1, 0, "B");
                var x = Boton("Boton_X", derecha, -1, 0, "X");
                var yy = Boton("Boton_Y", derecha, 0, 1, "Y");
                var g = Boton("Boton_Guardia", derecha, -1, 2, "LB");
                // Special and pause sit directly under the root, at (-2, 0) and (0, 4).
                var s = Boton("Boton_Especial", raiz, -2, 0, "RB");
                var pausa = Boton("Boton_Pausa", raiz, 0, 4, "START");
                // The joystick base sits 0.1 below the stick at (-6, -3), so the stick lies over
                // it as seen from above.
                var baseStick = Obj.Nuevo("BaseJoystick", raiz, -6, y - 0.1f, -3);
                var stick = Obj.Nuevo("Stick", raiz, -6, y, -3);
                stick.Con<SphereCollider>(c => c.radius = 0.5f);
                // Player 1's stick is controller 1 with Joystick1 set. Player 2's is controller 2
                // with it cleared. Both have a maximum distance of 1.
                stick.Con<DragJoystick>(d => { d.distanciaMaxima = 1f; d.numeroControlador = jugador2 ? 2 : 1; d.Joystick1 = !jugador2; });
                raiz.Con<HUD_ControlesMovil>(h =>
                {
                    h.boton_A = a; h.boton_B = bb; h.boton_X = x; h.boton_Y = yy; h.boton_G = g; h.boton_S = s;
                    h.boton_Pause = pausa; h.boton_Stick = stick; h.botonRight = derecha; h.joystickMovement = baseStick;
                    h.ControlesPlayer1 = !jugador2;
                });
                return raiz;
            });
        }

        /// <summary>The combo sign the referee pools: two rows of digits and an appear clip per side,
        /// each ending by hiding the sign.</summary>
        public static GameObject LetreroCombo()
        {
            return Host.Prefab(() =>
            {
                var raiz = Obj.Nuevo("LetreroCombo");
                // There are ten inactive digit objects per place, where index d holds digit d:
                // units at x = 0.5, tens at x = -0.5.
                var unidades = Enumerable.Range(0, 10).Select(d => Obj.Nuevo("Unidades_" + d, raiz, 0.5f, activo: false)).ToArray();
                var decenas = Enumerable.Range(0, 10).Select(d => Obj.Nuevo("Decenas_" + d, raiz, -0.5f, activo: false)).ToArray();
                // Every appear clip lasts one second and calls Esconder at its end.
                AnimationClip Aparece(string nombre) { return Arte.Clip(nombre, 1f, (1f, "Esconder", 0)); }
                var clips = new[] { Aparece("aparece_Neutral"), Aparece("aparece_P1"), Aparece("aparece_P2") };
                // Automatic play is off and the clips are only added by name, so none plays until
                // one is asked for.
                raiz.Con<Animation>(an => { an.playAutomatically = false; foreach (var c in clips) an.AddClip(c, c.name); });
                raiz.Con<HitComboDisplay>(h =>
                {
                    h.num_0X = unidades; h.num_X0 = decenas;
                    h.ani_appearNeutral = clips[0]; h.ani_appearP1 = clips[1]; h.ani_appearP2 = clips[2];
                });
                return raiz;
            });
        }

        /// <summary>
        /// The trail prefab is an empty object with only its Transform.
        /// </summary>
        public static GameObject Estela() { return Host.Prefab(() => Obj.Nuevo("EstelaGuante")); }
    }
}
