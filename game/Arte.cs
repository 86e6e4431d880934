// The game's start: blank art (empty textures, silent clips that only have a length, animation
// clips with their events) and the small helpers the scene and prefab builders use.
using System;
using UnityEngine;

namespace Juego
{
    static class Arte
    {
        public static Texture2D Textura(string nombre) { return new Texture2D(4, 4) { name = nombre }; }

        public static AudioClip Sonido(string nombre, float segundos)
        {
            return AudioClip.Create(nombre, (int)(segundos * 44100), 1, 44100, false, false);
        }

        public static Material Material(string nombre) { return new Material(nombre); }

        /// <summary>An animation clip of the given length whose events call methods on its object.</summary>
        public static AnimationClip Clip(string nombre, float duracion, params (float tiempo, string funcion, int valor)[] eventos)
        {
            var clip = new AnimationClip { name = nombre, length = duracion };
            foreach (var e in eventos) clip.AddEvent(new AnimationEvent { time = e.tiempo, functionName = e.funcion, intParameter = e.valor });
            return clip;
        }
    }

    static class Obj
    {
        /// <summary>A new object at a local position under its parent.</summary>
        public static GameObject Nuevo(string nombre, GameObject padre = null, float x = 0, float y = 0, float z = 0, string tag = null, bool activo = true)
        {
            var go = new GameObject(nombre);
            if (tag != null) go.tag = tag;
            if (padre != null) go.transform.parent = padre.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            if (!activo) go.SetActive(false);
            return go;
        }

        public static T Con<T>(this GameObject go, Action<T> configurar = null) where T : Component
        {
            T c = go.AddComponent<T>();
            configurar?.Invoke(c);
            return c;
        }

        public static Renderer ConRender(this GameObject go, string material)
        {
            return go.Con<Renderer>(r => r.sharedMaterial = Arte.Material(material));
        }
    }
}
