// The game's start: the input device fed from a script of timed input. Commands set the device's
// state; "wait N" runs N frames. Presses, key strokes and clicks last one frame.
//
//   wait N                      run N frames
//   press NAME [NAME...]        buttons down for one frame (several in one line: the same frame)
//   hold NAME / release NAME    a button down until released
//   axis NAME VALUE             set an axis (it stays)
//   key NAME                    a key down for one frame (Unity key names: escape, 1, k, [+])
//   keydown NAME / keyup NAME   a key held / let go
//   mouse X Y | mouse @OBJECT   move the pointer to a screen point or onto an object
//   click X Y | click @OBJECT   move there and click (down one frame, then up)
//   mousedown / mouseup         the left button held / let go
//   touch begin|move|end ID X Y | ... ID @OBJECT   a finger begins, moves or lifts
//   tilt X Y Z                  the accelerometer's reading
//
// Points are in pixels from the bottom left. "@OBJECT" is the screen point of a named active object
// as its camera sees it (for touches, the camera carrying the touch manager), kept on the screen
// when the object sits at its edge; a hidden object is aimed at where it is, and a command aimed at an
// object that is not in the scene does nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Juego
{
    public sealed class Guion
    {
        readonly List<string[]> lineas;
        int siguiente;
        int esperar;
        readonly List<Action> alTerminarFrame = new List<Action>();

        public Guion(string texto)
        {
            lineas = texto.Split('\n')
                .Select(l => l.Split('#')[0].Trim())
                .Where(l => l.Length > 0)
                .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .ToList();
        }

        /// <summary>Applies commands up to the next frame to run; false once the script is over.</summary>
        public bool SiguienteFrame()
        {
            while (esperar == 0)
            {
                if (siguiente >= lineas.Count) return false;
                Aplicar(lineas[siguiente++]);
            }
            esperar--;
            return true;
        }

        /// <summary>Releases what lasts one frame and moves fingers on, after a frame ran.</summary>
        public void FrameTerminado()
        {
            var acciones = alTerminarFrame.ToList();
            alTerminarFrame.Clear();
            foreach (var a in acciones) a();
            var toques = Host.Device.Touches;
            toques.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < toques.Count; i++)
                if (toques[i].phase == TouchPhase.Began || toques[i].phase == TouchPhase.Moved)
                    toques[i] = new Touch { fingerId = toques[i].fingerId, position = toques[i].position, phase = TouchPhase.Stationary };
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        void Aplicar(string[] c)
        {
            Device d = Host.Device;
            switch (c[0])
            {
                case "wait": esperar = int.Parse(c[1]); break;
                case "press":
                    foreach (var n in c.Skip(1)) { d.SetButton(n, true); alTerminarFrame.Add(() => d.SetButton(n, false)); }
                    break;
                case "hold": d.SetButton(c[1], true); break;
                case "release": d.SetButton(c[1], false); break;
                case "axis": d.SetAxis(c[1], F(c[2])); break;
                case "key":
                    KeyCode k = Device.ParseKey(c[1]);
                    d.SetKey(k, true);
                    alTerminarFrame.Add(() => d.SetKey(k, false));
                    break;
                case "keydown": d.SetKey(Device.ParseKey(c[1]), true); break;
                case "keyup": d.SetKey(Device.ParseKey(c[1]), false); break;
                case "mouse": d.MousePosition = Punto(c, 1, false) ?? d.MousePosition; break;
                case "click":
                    Vector3? donde = Punto(c, 1, false);
                    if (donde == null) break;
                    d.MousePosition = donde.Value;
                    d.SetMouseButton(0, true);
                    alTerminarFrame.Add(() => d.SetMouseButton(0, false));
                    break;
                case "mousedown": d.SetMouseButton(0, true); break;
                case "mouseup": d.SetMouseButton(0, false); break;
                case "touch":
                    int id = int.Parse(c[2]);
                    var fase = c[1] == "begin" ? TouchPhase.Began : c[1] == "move" ? TouchPhase.Moved : TouchPhase.Ended;
                    int i = d.Touches.FindIndex(t => t.fingerId == id);
                    Vector3? punto = c.Length > 3 ? Punto(c, 3, true) : i >= 0 ? d.Touches[i].position : (Vector3?)null;
                    if (punto == null) break;
                    Vector2 p = punto.Value;
                    var toque = new Touch { fingerId = id, position = p, phase = fase };
                    if (i >= 0) d.Touches[i] = toque; else d.Touches.Add(toque);
                    break;
                case "tilt": d.Acceleration = new Vector3(F(c[1]), F(c[2]), F(c[3])); break;
                default: throw new FormatException("Unknown input command: " + string.Join(" ", c));
            }
        }

        /// <summary>The screen point aimed at; null when the named object is not in the scene, so
        /// the finger or click lands nowhere.</summary>
        static Vector3? Punto(string[] c, int i, bool toque)
        {
            if (!c[i].StartsWith("@")) return new Vector3(F(c[i]), F(c[i + 1]), 0);
            string nombre = c[i].Substring(1);
            GameObject go = GameObject.Find(nombre) ?? Host.FindInScene(nombre);
            return go == null ? (Vector3?)null : EnPantalla(go, nombre, toque);
        }

        static Vector3 EnPantalla(GameObject go, string nombre, bool toque)
        {
            Vector3 centro = go.collider != null ? go.transform.TransformPoint(Centro(go.collider)) : go.transform.position;
            var camaras = UnityEngine.Object.FindObjectsOfType<Camera>()
                .Where(k => k.enabled)
                .OrderByDescending(k => toque && k.GetComponent<CameraTo3D>() != null)
                .ThenByDescending(k => k.depth);
            foreach (var cam in camaras)
            {
                Vector3 s = cam.WorldToScreenPoint(centro);
                if (s.z > 0 && s.x >= -50 && s.x <= Screen.width + 50 && s.y >= -50 && s.y <= Screen.height + 50)
                    return new Vector3(Mathf.Clamp(s.x, 0, Screen.width - 1), Mathf.Clamp(s.y, 0, Screen.height - 1), 0);
            }
            throw new FormatException("No camera sees " + nombre);
        }

        static Vector3 Centro(Collider c) { return c is BoxCollider b ? b.center : c is SphereCollider s ? s.center : Vector3.zero; }
    }
}
