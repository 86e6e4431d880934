// Test helpers for the component tests: a bare scene built object by object through the stand-in,
// the way a Unity scene would hold them, and a listener that records the messages it receives.
using System.Collections.Generic;
using Juego;
using UnityEngine;
using Xunit;

static class Escena
{
    /// <summary>An empty scene: the engine reset, nothing printed.</summary>
    public static void Nueva()
    {
        Host.Output = null;
        Host.Reset(1);
    }

    public static GameObject Objeto(string nombre, float x = 0, float y = 0, float z = 0, GameObject padre = null)
    {
        var go = new GameObject(nombre);
        if (padre != null) go.transform.parent = padre.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>An object with a box collider, the way clickable and touchable things are placed.</summary>
    public static GameObject Caja(string nombre, float x = 0, float y = 0, float z = 0)
    {
        var go = Objeto(nombre, x, y, z);
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>A camera tagged MainCamera, looking along +z from z = -10 unless turned.</summary>
    public static GameObject Camara(bool tactil = false)
    {
        var go = Objeto("Camara", 0, 0, -10);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        if (tactil) go.AddComponent<CameraTo3D>();
        return go;
    }

    /// <summary>Runs an input script on the device (see game/Guion.cs).</summary>
    public static void Correr(string guion) { Arranque.Correr(new Guion(guion)); }

    public static void Cerca(Vector3 esperado, Vector3 real, float tolerancia = 0.01f)
    {
        Assert.True(Vector3.Distance(esperado, real) < tolerancia, $"expected {esperado}, got ({real.x:F3}, {real.y:F3}, {real.z:F3})");
    }
}

/// <summary>Records the messages the buttons and touch areas send.</summary>
public class Receptor : MonoBehaviour
{
    public readonly List<string> recibidos = new List<string>();
    void Entero(int v) { recibidos.Add("Entero " + v); }
    void Logico(bool v) { recibidos.Add("Logico " + v); }
    void Simple() { recibidos.Add("Simple"); }
    void Texto(string v) { recibidos.Add("Texto " + v); }
    void SetButtonDown(string b) { recibidos.Add("down " + b); }
    void SetButton(string b) { recibidos.Add("hold " + b); }
    void SetButtonUp(string b) { recibidos.Add("up " + b); }
    void TouchedDown(float id) { recibidos.Add("TouchedDown " + id); }
    void TouchedUp(float id) { recibidos.Add("TouchedUp " + id); }
}
