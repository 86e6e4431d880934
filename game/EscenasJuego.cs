// The game's start: the selection, comic, fight, survival-wins and LAN scenes.
using System.Linq;
using UnityEngine;

namespace Juego
{
    public static partial class Escenas
    {
        /// <summary>The height the GUI camera looks down from onto the HUD laid 10 units below.</summary>
        public const float AlturaHud = 490f;

        static void EscenaSeleccion()
        {
            var raiz = Obj.Nuevo("SeleccionJugador", tag: "SeleccionJugador");
            // The fighter image sits one unit above the root. The three faces sit one unit below
            // it.
            var imagen = Obj.Nuevo("ImagenJugador", raiz, 0, 1);
            imagen.ConRender("seleccion_Imagen");
            // The faces are placed at x = i - 1, so previous, current and next land at -1, 0 and
            // 1. visualizadores keeps that same order.
            var caras = new[] { "Cara_Anterior", "Cara_Actual", "Cara_Siguiente" }.Select((n, i) =>
            {
                var c = Obj.Nuevo(n, raiz, i - 1, -1);
                c.ConRender("seleccion_" + n);
                return c;
            }).ToArray();
            // The two captions share the position y = 2, and both are built active.
            var esp = Obj.Nuevo("Texto_Seleccion_Esp", raiz, 0, 2);
            esp.Con<TextMesh>(t => t.text = "Elige a tu peleador");
            var eng = Obj.Nuevo("Texto_Seleccion_Eng", raiz, 0, 2);
            eng.Con<TextMesh>(t => t.text = "Choose your fighter");
            raiz.Con<MenuSeleccionJugador>(m =>
            {
                m.imagen_Jugador_Seleccionado = imagen;
                m.visualizadores = caras;
                m.texto_Seleccion_Esp = esp;
                m.texto_Seleccion_Eng = eng;
            });
        }

        /// <summary>The comic: its camera travels a path through one trigger volume per panel (four
        /// for the intro, two for the ending) while the music plays.</summary>
        static void EscenaComic(bool final)
        {
            // Every comic piece uses this height so they all line up. The GUI camera and interface
            // sit 50 units above it.
            const float y = -100f;
            var raiz = Obj.Nuevo(final ? "ComicFinal" : "Comic", tag: final ? "ComicFinal" : "Comic");
            // The comic art sits at x = 10, 10 units in front of the camera row at z = -5.
            var holder = Obj.Nuevo("ComicHolder", raiz, 10, y, 5);
            holder.ConRender("comic");
            int paneles = final ? 2 : 4;
            // Path point i sits at x = 4i - 2 and panel i at x = 4i, so each panel lies midway
            // between two consecutive points. For the intro's 4 panels, the points are at x = 2,
            // 6, 10, 14, 18 and the panels at 4, 8, 12, 16.
            var ruta = Enumerable.Range(1, paneles + 1).Select(i => Obj.Nuevo("Ruta_" + i, raiz, 4 * i - 2, y, -5).transform).ToArray();
            // Each panel is a trigger box of size 2 centred on its point. The camera's sphere
            // collider is what passes through them.
            for (int i = 1; i <= paneles; i++)
                Obj.Nuevo("Panel_" + i, raiz, 4 * i, y, -5).Con<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(2, 2, 2); });
            var camara = Obj.Nuevo("ComicCamera", raiz, 0, y, -5);
            camara.Con<Camera>();
            camara.Con<AudioSource>();
            // This small sphere gives the camera a collider, so the panel triggers can register
            // it.
            camara.Con<SphereCollider>(c => c.radius = 0.2f);
            // The travel time is three seconds per path point: 3 × 5 = 15 s for the intro and 3 ×
            // 3 = 9 s for the ending.
            camara.Con<ControlComicCamera>(c => { c.cameraPath = ruta; c.comicListener = raiz; c.duracionRecorrido = 3f * (paneles + 1); });
            // The GUI camera sits 50 units above the comic row, with the interface 5 units ahead
            // of it on z.
            var guiCamara = Obj.Nuevo("GUI_Camera", raiz, 0, y + 50, 0);
            guiCamara.Con<Camera>();
            var interfaz = Obj.Nuevo("GUI_Interface", raiz, 0, y + 50, 5);
            var texto = Obj.Nuevo("GUI_Text", interfaz);
            texto.Con<TextMesh>();
            raiz.Con<ControlComic>(c =>
            {
                c.isComicFinal = final;
                c.comic_Camera = camara; c.GUI_Camera = guiCamara; c.GUI_Interface = interfaz; c.GUI_Text = texto; c.comicHolder = holder;
            });
        }

        /// <summary>The fight: the match controller, the referee with its countdown clip, the HUD bars
        /// and signs, the pause menu and the GUI cameras the touch HUD is seen through.</summary>
        static void EscenaPelea()
        {
            var raiz = Obj.Nuevo("JuegoPrincipal", tag: "JuegoPrincipal");
            // This builds two cameras whose name is also their tag, 100 units apart on x.
            // Euler(90, 0, 0) turns each camera's forward axis straight down.
            foreach (var (nombre, x) in new[] { ("GUICamera", 0f), ("GUICamera2", 100f) })
            {
                var cam = Obj.Nuevo(nombre, raiz, x, AlturaHud + 10, 0, nombre);
                cam.transform.rotation = Quaternion.Euler(90, 0, 0);
                cam.Con<Camera>();
                cam.Con<CameraTo3D>();
            }
            // Direct children of the root are lifted to AlturaHud. Deeper pieces keep a local y of
            // 0, so they inherit that height from their parent.
            GameObject Hud(string nombre, GameObject padre, float x, float z, bool activo = true)
            {
                return Obj.Nuevo(nombre, padre, x, padre == raiz ? AlturaHud : 0, z, activo: activo);
            }

            var hud = Hud("HUD_Referi", raiz, 0, 0);
            // Each bar group sits four units ahead on z, with its three special bars 0.5 back from
            // the life bar. The out parameters are copied to v and e because a lambda cannot
            // capture out parameters.
            GameObject Barras(string nombre, float x, bool izquierda, out GameObject vida, out GameObject[] especial)
            {
                var grupo = Hud(nombre, hud, x, 4);
                vida = Hud("Vida", grupo, 0, 0);
                especial = Enumerable.Range(1, 3).Select(n => Hud("Especial_" + n, grupo, 0, -0.5f)).ToArray();
                var v = vida; var e = especial;
                grupo.Con<Control_GUI_Player>(c =>
                {
                    c.barraVida = v; c.barraEspecial_A = e[0]; c.barraEspecial_B = e[1]; c.barraEspecial_C = e[2];
                    c.contornoEspecial_B = e[1]; c.contornoEspecial_C = e[2];
                    // BarraIzq and BarraDer are always opposites, set from one flag.
                    c.BarraIzq = izquierda; c.BarraDer = !izquierda;
                });
                return grupo;
            }
            // P1's bars sit at x = -3 and P2's at 3. The referee below is handed both players'
            // life and special bars.
            Barras("Barras_P1", -3, true, out var vidaP1, out var especialP1);
            Barras("Barras_P2", 3, false, out var vidaP2, out var especialP2);

            var signos = Hud("Signos", raiz, 0, 0);
            // Each call creates a new inactive sign at z = 2 under Signos, so every referee field
            // gets its own object.
            GameObject Signo(string n) { return Hud(n, signos, 0, 2, false); }
            // The pause menu's continue holder sits at z = 1 and its exit holder at z = -1.
            var pausa = Hud("MenuPausa", raiz, 0, 0);
            var continuar = Hud("Continuar_Holder", pausa, 0, 1);
            var salir = Hud("Salir_Holder", pausa, 0, -1);

            var referi = Obj.Nuevo("Referi", raiz);
            referi.Con<AudioSource>();
            // The events by time are: at 0, ApagaCamara and InicializaNumeros; at 1,
            // PrendeNumeroUno; at 2, ApagaNumeros and LlamaFight; at 3, the clip's end,
            // TerminaContador and PrendeCamara. Animation events call these method names on
            // components of the referee object.
            var cuenta = Arte.Clip("CuentaRegresiva", 3f, (0f, "ApagaCamara", 0), (0f, "InicializaNumeros", 0), (1f, "PrendeNumeroUno", 0),
                (2f, "ApagaNumeros", 0), (2f, "LlamaFight", 0), (3f, "TerminaContador", 0), (3f, "PrendeCamara", 0));
            // Automatic play is off and the clip is only added under its name, so the countdown
            // waits until something plays CuentaRegresiva.
            referi.Con<Animation>(a => { a.playAutomatically = false; a.AddClip(cuenta, cuenta.name); });
            referi.Con<Control_Referi>(r =>
            {
                r.num_1 = Signo("Numero_1"); r.num_2 = Signo("Numero_2"); r.num_3 = Signo("Numero_3");
                r.letrero_Fight = Signo("Letrero_Fight"); r.letrero_Win = Signo("Letrero_Win"); r.letrero_Lose = Signo("Letrero_Lose");
                // The referee camera is a child of the root at (0, 2, -3). It is not a HUD piece,
                // so it is not lifted.
                r.camara_Referi = Obj.Nuevo("CamaraReferi", raiz, 0, 2, -3);
                r.cuentaRegresiva = cuenta;
                r.contenedorVidaP1 = vidaP1; r.contenedorVidaP2 = vidaP2;
                r.contenedorEspecialP1_lvl_1 = especialP1[0]; r.contenedorEspecialP1_lvl_2 = especialP1[1]; r.contenedorEspecialP1_lvl_3 = especialP1[2];
                r.contenedorEspecialP2_lvl_1 = especialP2[0]; r.contenedorEspecialP2_lvl_2 = especialP2[1]; r.contenedorEspecialP2_lvl_3 = especialP2[2];
                r.combo_Letreros_Prefab = Prefabs.LetreroCombo();
                r.combo_EstelaPrefab = Prefabs.Estela();
                // Letreros is a direct child of the root, so Hud lifts it to AlturaHud, at z = -2.
                r.combo_Letreros_Transform = Hud("Letreros", raiz, 0, -2).transform;
                r.Campana = Arte.Sonido("campana", 2);
                // There are 23 comment clips per language, with one-based names: comentario_ES_1
                // to comentario_ES_23.
                r.comentarios_Esp = Enumerable.Range(1, 23).Select(i => Arte.Sonido("comentario_ES_" + i, 2)).ToArray();
                r.comentarios_Ing = Enumerable.Range(1, 23).Select(i => Arte.Sonido("comentario_IN_" + i, 2)).ToArray();
                r.menu_Pausa = pausa;
                r.menu_Pausa_Continuar_Holder = continuar; r.menu_Pausa_Salir_Holder = salir;
                // Each holder gets both language versions at the same spot, and all of them are
                // built active.
                r.menu_Pausa_Continuar_ES = Hud("Continuar", continuar, 0, 0); r.menu_Pausa_Continuar_EN = Hud("Continue", continuar, 0, 0);
                r.menu_Pausa_Salir_ES = Hud("Salir", salir, 0, 0); r.menu_Pausa_Salir_EN = Hud("Exit", salir, 0, 0);
            });
            raiz.Con<JuegoPrincipalController>(j => { j.referiController = referi; j.referiHUD = hud; j.duracionAcercamiento = 0.6f; });
        }

        /// <summary>The survival wins: the count, then a clip turns the page and ends the screen.</summary>
        static void EscenaVictorias()
        {
            // Both pages start inactive. The clip calls ShowHoja with 1 at 2 s and StopVictorias
            // at 4 s, its full length.
            var raiz = Obj.Nuevo("Victorias", tag: "Victorias");
            var hojas = Enumerable.Range(0, 2).Select(i => Obj.Nuevo("Hoja_" + i, raiz, activo: false)).ToArray();
            var contador = Obj.Nuevo("Contador", raiz);
            contador.Con<GUIText>();
            // guiTextSet is added after GUIText on the same object.
            contador.Con<guiTextSet>();
            raiz.Con<ControlVictorias>(c => c.Hojas = hojas);
            raiz.Con<Animation>(a => a.clip = Arte.Clip("MuestraVictorias", 4f, (2f, "ShowHoja", 1), (4f, "StopVictorias", 0)));
        }

        /// <summary>
        /// This makes a box of 1.5 by 0.8 by 0.2 at local (x, y). Every call in this file passes
        /// the scene root as the receiver of the named message.
        /// </summary>
        static GameObject BotonClic(string nombre, GameObject padre, GameObject receptor, string mensaje, float x, float y)
        {
            var b = Obj.Nuevo(nombre, padre, x, y, 0);
            b.Con<BoxCollider>(c => c.size = new Vector3(1.5f, 0.8f, 0.2f));
            b.Con<Collider_BroadCastMessage_Simple>(c => { c.messageListener = receptor; c.messageToSend = mensaje; });
            return b;
        }

        /// <summary>LAN VS: the menus in both languages with click buttons to host, to look for a host
        /// and to connect; it announces to the discovery address the game was given.</summary>
        static void EscenaConexion()
        {
            var raiz = Obj.Nuevo("Conexion", tag: "Conexion");
            // The root is placed at y = 200. Its camera sits 10 back on z, facing the buttons laid
            // at local z = 0.
            raiz.transform.position = new Vector3(0, 200, 0);
            Obj.Nuevo("CamaraConexion", raiz, 0, 0, -10).Con<Camera>();
            GameObject Grupo(string nombre, GameObject padre, bool activo) { return Obj.Nuevo(nombre, padre, activo: activo); }
            // The menus are returned in a fixed order: connectivity, instructions, connection,
            // connect, waiting. The ConnectController fields below read them by these indices.
            // Connect and waiting hang off the root, so hiding the connectivity menu does not
            // deactivate them.
            GameObject[] Idioma(string sufijo)
            {
                var conectividad = Grupo("MenuConectividad" + sufijo, raiz, false);
                var instrucciones = Grupo("Instrucciones" + sufijo, conectividad, true);
                // The three connectivity buttons send activar_seleccion, conectarServidor and
                // seleccionHost. The connect button sends conectarCliente.
                BotonClic("Continuar" + sufijo, instrucciones, raiz, "activar_seleccion", 0, -2);
                var conexion = Grupo("MenuConexion" + sufijo, conectividad, false);
                BotonClic("Hospedar" + sufijo, conexion, raiz, "conectarServidor", -2, 0);
                BotonClic("Buscar" + sufijo, conexion, raiz, "seleccionHost", 2, 0);
                var conectar = Grupo("Conectar" + sufijo, raiz, false);
                BotonClic("BotonConectar" + sufijo, conectar, raiz, "conectarCliente", 0, 0);
                var esperando = Grupo("Esperando" + sufijo, raiz, false);
                return new[] { conectividad, instrucciones, conexion, conectar, esperando };
            }
            var es = Idioma("_ES");
            var en = Idioma("_EN");
            raiz.Con<ConnectController>(c =>
            {
                // DireccionLan is read when this scene is built. Main sets it from --lan before
                // Iniciar runs.
                c.connectToIP = DireccionLan;
                c.menuConectividadEspañol = es[0]; c.instruccionesEspañol = es[1]; c.menuConexionEspañol = es[2]; c.conectar = es[3]; c.esperando = es[4];
                c.menuConectividadIngles = en[0]; c.instruccionesIngles = en[1]; c.menuConexionIngles = en[2]; c.connect = en[3]; c.wait = en[4];
            });
        }

        /// <summary>LAN result: one page per language, each showing the win or the loss and a button to
        /// go on.</summary>
        static void EscenaDesconexion()
        {
            var raiz = Obj.Nuevo("Desconexion", tag: "Desconexion");
            // The root is placed at y = 300, with the same camera offset as the connection scene.
            raiz.transform.position = new Vector3(0, 300, 0);
            Obj.Nuevo("CamaraDesconexion", raiz, 0, 0, -10).Con<Camera>();
            GameObject Hoja(string sufijo)
            {
                // Each page starts inactive, along with its win and loss children. Its continue
                // button sends StopVictorias to the root.
                var hoja = Obj.Nuevo("Hoja" + sufijo, raiz, activo: false);
                var gana = Obj.Nuevo("Victoria" + sufijo, hoja, activo: false);
                var pierde = Obj.Nuevo("Derrota" + sufijo, hoja, activo: false);
                BotonClic("Continuar" + sufijo, hoja, raiz, "StopVictorias", 0, -2);
                hoja.Con<ElegirEstado>(e => { e.ControlDesconectar = raiz; e.Victoria = gana; e.Derrota = pierde; });
                return hoja;
            }
            // The English page is index 0 and the Spanish page index 1, the reverse of the order
            // the connection scene builds its languages in.
            var hojas = new[] { Hoja("_EN"), Hoja("_ES") };
            raiz.Con<ControlDesconectar>(c => c.Hojas = hojas);
        }
    }
}
