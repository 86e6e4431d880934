// The game's start: the objects that Unity's scenes held, built in code. _MainApp is built when the
// game starts; every other scene is registered under the number its loader names in levelsToLoad.
using System.Linq;
using UnityEngine;

namespace Juego
{
    public static partial class Escenas
    {
        /// <summary>
        /// Scene numbers run 1 to 10 with no gaps. That lets escenaDeCargador hold them in order,
        /// so that loader index i maps to scene i + 1. Number 0 is not used here.
        /// </summary>
        public const int Banners = 1, MenuPrincipal = 2, Creditos = 3, Seleccion = 4, Comic = 5, Pelea = 6,
            ComicFinal = 7, Victorias = 8, Conexion = 9, Desconexion = 10;

        /// <summary>Loader i loads scene i + 1.</summary>
        static readonly int[] escenaDeCargador = { Banners, MenuPrincipal, Creditos, Seleccion, Comic, Pelea, ComicFinal, Victorias, Conexion, Desconexion };

        /// <summary>The discovery address the LAN connection scene announces to.</summary>
        public static string DireccionLan = "127.0.0.1";

        /// <summary>
        /// Only delegates go into Host.Scenes here. This call creates no scene object, so its order
        /// relative to MainApp is not tied to what either builds.
        /// </summary>
        public static void Registrar()
        {
            Host.Scenes[Banners] = EscenaBanners;
            Host.Scenes[MenuPrincipal] = EscenaMenuPrincipal;
            Host.Scenes[Creditos] = EscenaCreditos;
            Host.Scenes[Seleccion] = EscenaSeleccion;
            // One builder serves both comics. Each lambda fixes the flag: false for the intro
            // number, true for the ending number.
            Host.Scenes[Comic] = () => EscenaComic(false);
            Host.Scenes[ComicFinal] = () => EscenaComic(true);
            Host.Scenes[Pelea] = EscenaPelea;
            Host.Scenes[Victorias] = EscenaVictorias;
            Host.Scenes[Conexion] = EscenaConexion;
            Host.Scenes[Desconexion] = EscenaDesconexion;
        }

        /// <summary>The start scene: the application controller with its menu input, music, roster
        /// and loaders, and the prefabs the fights are built from.</summary>
        public static GameObject MainApp()
        {
            // The root carries the AppController tag. The music manager, roster and loaders are
            // parented under it, and the prefabs are referenced from its MainApp component.
            var raiz = Obj.Nuevo("_MainApp", tag: "AppController");
            raiz.Con<NetworkView>();
            // This sets recibeInputsHumanos on the root's own combo system. The per-player one
            // comes from the ComboSystemJugador prefab instead.
            raiz.Con<ComboSystem>(c => c.recibeInputsHumanos = true);

            var musica = Obj.Nuevo("MusicManager", raiz);
            // The AudioSource goes onto the same object before MusicManager. Con runs its callback
            // right after AddComponent, so the source already exists when the manager is
            // configured.
            musica.Con<AudioSource>();
            var manager = musica.Con<MusicManager>(m =>
            {
                m.musicaMenu = Arte.Sonido("musica_Menu", 120);
                // Track names are one-based: i = 0 gives musica_Peleador1 and i = 9 gives
                // musica_Peleador10. Each is a silent two-minute clip.
                m.musicaJugador = Enumerable.Range(0, 10).Select(i => Arte.Sonido("musica_Peleador" + (i + 1), 120)).ToArray();
            });

            var roster = Obj.Nuevo("Roster", raiz);
            // There is one roster entry per fighter index, 0 to Peleadores - 1, each built by
            // Prefabs.Personaje.
            roster.Con<RosterJugadores>(r => r.roster = Enumerable.Range(0, Prefabs.Peleadores).Select(Prefabs.Personaje).ToArray());

            // One loader is made per entry of escenaDeCargador. The array reaches MainApp as
            // loaderControl in creation order, so an element's index equals its LoaderID.
            var cargadores = new GameObject[escenaDeCargador.Length];
            for (int i = 0; i < cargadores.Length; i++)
            {
                var cargador = cargadores[i] = Obj.Nuevo("Loader_" + i, raiz);
                // id is both the LoaderID and the index into escenaDeCargador. For example, id 5
                // gives levelsToLoad = { escenaDeCargador[5] } = { Pelea }, which is 6.
                int id = i;
                // Only loader 1, the one for MenuPrincipal, gets a GUITexture and the animated
                // LoaderScript. Every other index uses LoaderScript_Simple.
                if (i == 1)
                {
                    cargador.transform.position = new Vector3(0, 0, 0);
                    cargador.Con<GUITexture>();
                    cargador.Con<LoaderScript>(l =>
                    {
                        l.LoaderID = id; l.Listener = raiz; l.levelsToLoad = new[] { escenaDeCargador[id] };
                        // There are eleven frames, loader_0 through loader_10.
                        l.LoaderFrames = Enumerable.Range(0, 11).Select(f => Arte.Textura("loader_" + f)).ToArray();
                    });
                }
                else
                {
                    cargador.Con<LoaderScript_Simple>(l => { l.LoaderID = id; l.Listener = raiz; l.levelsToLoad = new[] { escenaDeCargador[id] }; });
                }
            }

            // MainApp is added last. Every loader, manager, roster and prefab it references
            // therefore exists when its callback assigns them.
            raiz.Con<MainApp>(m =>
            {
                m.loaderControl = cargadores;
                m.audioManager = manager;
                m.rosterDeJugadores = roster;
                // There are eight three-second clips per language, with names indexed 0 to 7.
                m.audiosPresentacionPelea_ES = Enumerable.Range(0, 8).Select(i => Arte.Sonido("presentacion_ES_" + i, 3)).ToArray();
                m.audiosPresentacionPelea_IN = Enumerable.Range(0, 8).Select(i => Arte.Sonido("presentacion_IN_" + i, 3)).ToArray();
                // Each of these calls builds its prefab once. The two touch HUDs differ only in
                // the player-2 flag passed to ControlesMovil.
                m.escenariosPrefab = Prefabs.Escenarios();
                m.comboSystemPrefab = Prefabs.ComboSystemJugador();
                m.cameraPeleaPrefab = Prefabs.CamaraPelea();
                m.controlesMovilPrefab = Prefabs.ControlesMovil(false);
                m.controlesMovilPrefab2 = Prefabs.ControlesMovil(true);
            });
            return raiz;
        }

        static void EscenaBanners()
        {
            // The banner scene is a single tagged object carrying LlamarAds.
            Obj.Nuevo("Banner", tag: "Banners").Con<LlamarAds>();
        }

        static void EscenaMenuPrincipal()
        {
            var raiz = Obj.Nuevo("MenuPrincipal", tag: "MenuPrincipal");
            // The language menu and the game-modes menu both start inactive.
            var idioma = Obj.Nuevo("Menu_Idioma", raiz, activo: false);
            // The two language choices sit two units either side of the menu's centre on x.
            var spanish = Obj.Nuevo("Spanish", idioma, -2);
            var english = Obj.Nuevo("English", idioma, 2);
            var modos = Obj.Nuevo("Menu_ModosJuego", raiz, activo: false);

            // This builds one inactive language menu under Menu_ModosJuego, with option i stacked
            // at y = -i. It returns the menu first and then its options in the order given: index
            // 0 is the menu and 1 to 4 are the options.
            GameObject[] Opciones(string nombre, params string[] opciones)
            {
                var menu = Obj.Nuevo(nombre, modos, activo: false);
                var elementos = opciones.Select((o, i) =>
                {
                    var e = Obj.Nuevo(o, menu, 0, -i);
                    // Each option gets a half-second appear clip named after it, e.g.
                    // aparece_Historia.
                    e.Con<Animation>(a => a.clip = Arte.Clip("aparece_" + o, 0.5f));
                    return e;
                }).ToArray();
                // Only elementos[0..3] are read here. With fewer than four options, this callback
                // would throw IndexOutOfRangeException as soon as Con runs it.
                menu.Con<MenuAnimaSubElementos>(m => { m.elem1 = elementos[0]; m.elem2 = elementos[1]; m.elem3 = elementos[2]; m.elem4 = elementos[3]; });
                return new[] { menu }.Concat(elementos).ToArray();
            }
            // Both lists keep the same order, because indices 1 to 4 feed matching scale_ fields:
            // Historia/History, JuegoRapido/QuickGame, Creditos/Credits, Contra/Versus.
            var es = Opciones("Menu_Espanol", "Historia", "JuegoRapido", "Creditos", "Contra");
            var en = Opciones("Menu_Ingles", "History", "QuickGame", "Credits", "Versus");

            var fondo = Obj.Nuevo("PersonajesFondo", raiz);
            var logo = Obj.Nuevo("Logo", raiz);
            var logoFx = Obj.Nuevo("LogoFx3", raiz);
            logoFx.Con<Animation>(a => a.clip = Arte.Clip("logo_Fx3", 1f));

            raiz.Con<MainMenuController>(m =>
            {
                m.menu_Idioma = idioma; m.menu_ModosJuego = modos;
                m.GUI_PersonajesFondo = fondo; m.GUI_Logo = logo; m.logoFx3 = logoFx;
                // There is one background per fighter, with one-based names: fondo_Peleador1 up to
                // fondo_Peleador3.
                m.BG_ImagenesJugadores = Enumerable.Range(0, Prefabs.Peleadores).Select(i => Arte.Textura("fondo_Peleador" + (i + 1))).ToArray();
                // es[0] and en[0] are the menu objects themselves, not options.
                m.menuEspanol = es[0]; m.menuIngles = en[0];
                m.scale_Spanish = spanish; m.scale_English = english;
                m.scale_Historia = es[1]; m.scale_JuegoRapido = es[2]; m.scale_Creditos = es[3]; m.scale_Contra = es[4];
                m.scale_History = en[1]; m.scale_QuickGame = en[2]; m.scale_Credits = en[3]; m.scale_Versus = en[4];
            });
        }

        /// <summary>Three pages rolled by the clip's events, which also end the credits.</summary>
        static void EscenaCreditos()
        {
            var raiz = Obj.Nuevo("Creditos", tag: "Creditos");
            // Pages Hoja_0 to Hoja_2 are created active, at the root's origin.
            var hojas = Enumerable.Range(0, 3).Select(i => Obj.Nuevo("Hoja_" + i, raiz)).ToArray();
            raiz.Con<ControlCreditos>(c => c.Hojas = hojas);
            // ShowHoja receives 1 at 3 s and 2 at 6 s, so no event names page 0. StopCredits fires
            // at 9 s, the clip's full length.
            raiz.Con<Animation>(a => a.clip = Arte.Clip("RollCreditos", 9f, (3f, "ShowHoja", 1), (6f, "ShowHoja", 2), (9f, "StopCredits", 0)));
        }
    }
}
