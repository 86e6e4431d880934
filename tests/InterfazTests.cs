// The interface components a scene places: the OnGUI widgets (boxes, texts, message buttons, the
// scene button), the GUITexture touch button, the collider buttons and the touch hit area.
using Juego;
using UnityEngine;
using Xunit;
using static Escena;

/// <summary>
/// Builds bare scenes with the Escena helpers and checks each interface component on its own: OnGUI
/// widgets through Host.Drawn, message buttons clicked by screen position or by object name, a
/// GUITexture button driven by touches, and a touch hit area. Each test calls Nueva first, so
/// nothing drawn or built by an earlier test remains. The Receptor sits on a child of the listener
/// object, so an assertion passes only if a send to the listener reaches its children.
/// </summary>
public class InterfazTests
{
    [Fact]
    public void GUI_boxes_show_their_label_and_simple_texts_their_text()
    {
        Nueva();
        var caja = Objeto("Caja").AddComponent<GUI_Box>();
        var texto = Objeto("Texto").AddComponent<SimpleText>();
        texto.texto = "Round 1";
        Correr("wait 1");
        // After one frame the box draws its default label "Boton" and the text draws its own.
        Assert.Equal(new[] { "Boton", "Round 1" }, Host.Drawn);
        caja.SendMessage("Mostrar", "K.O.");
        texto.gameObject.SetActive(false);
        Correr("wait 1");
        // Mostrar replaces the box label, and the deactivated text object draws nothing.
        Assert.Equal(new[] { "K.O." }, Host.Drawn);
    }

    [Fact]
    public void GUI_message_buttons_broadcast_their_message_and_value_when_clicked()
    {
        Nueva();
        var oyente = Objeto("Oyente");
        var receptor = Objeto("Receptor", padre: oyente).AddComponent<Receptor>();
        var entero = Objeto("Entero").AddComponent<GUI_BroadCastMessage>();
        (entero.messageListener, entero.messageToSend, entero.valueToSend, entero.positionPercent) = (oyente, "Entero", 7, new Vector2(20, 20));
        var logico = Objeto("Logico").AddComponent<GUI_BroadCastMessage_Bool>();
        (logico.messageListener, logico.messageToSend, logico.valueToSend, logico.positionPercent) = (oyente, "Logico", true, new Vector2(40, 20));
        var simple = Objeto("Simple").AddComponent<GUI_BroadCastMessage_Simple>();
        (simple.messageListener, simple.messageToSend, simple.positionPercent) = (oyente, "Simple", new Vector2(60, 20));
        var texto = Objeto("Texto").AddComponent<GUI_BroadCastMessage_String>();
        (texto.messageListener, texto.messageToSend, texto.valueToSend, texto.positionPercent) = (oyente, "Texto", "hola", new Vector2(80, 20));
        // Each button is 128x72 pixels centred 20% from the top: clicked near its top left corner,
        // then once on the first one's mirror image and once just right of it.
        Correr("wait 1\nclick 196 610\nwait 2\nclick 452 610\nwait 2\nclick 708 610\nwait 2\nclick 964 610\nwait 2\nclick 256 144\nwait 2\nclick 320 576\nwait 2");
        // One message per button, in click order; the two clicks off the buttons add nothing.
        Assert.Equal(new[] { "Entero 7", "Logico True", "Simple", "Texto hola" }, receptor.recibidos);
    }

    [Fact]
    public void The_GUI_scene_button_loads_its_scene_when_clicked()
    {
        Nueva();
        // Host.Scenes maps index 3 to a builder, so loading that scene creates an object named
        // Escena3 that the test can find.
        Host.Scenes[3] = () => Objeto("Escena3");
        Objeto("Boton").AddComponent<GUI_Button_simple>().indexToLoad = 3;
        // A click at 100,100 misses the button and loads nothing.
        Correr("wait 1\nclick 100 100\nwait 3");
        Assert.Null(GameObject.Find("Escena3"));
        Correr("click 640 360\nwait 3");
        Assert.NotNull(GameObject.Find("Escena3"));
        // The click at 640,360 loads scene 3, and the button's object is gone with the scene it
        // belonged to.
        Assert.Null(GameObject.Find("Boton"));
    }

    [Fact]
    public void A_touch_on_the_GUITexture_button_sends_down_hold_and_up_to_the_combo_system()
    {
        Nueva();
        var combo = Objeto("ComboSystem");
        combo.tag = "comboSystem";
        var receptor = combo.AddComponent<Receptor>();
        var go = Objeto("BotonA", 0.5f, 0.5f);
        GUITexture textura = go.AddComponent<GUITexture>();
        // The GUITexture sits at 0.5,0.5 with a 100x100 pixel inset centred on that point; a touch
        // at 100,100 falls outside it.
        textura.pixelInset = new Rect(-50, -50, 100, 100);
        var b = go.AddComponent<GUI_Button>();
        b.buttonName = "A";
        b.buttonUp = new Texture2D(4, 4);
        b.buttonDown = new Texture2D(4, 4);
        // The first touch, off the button, sends nothing. The second begins on the button and is
        // still held when the frame ends.
        Correr("wait 1\ntouch begin 0 100 100\nwait 1\ntouch end 0\nwait 1\ntouch begin 0 640 360\nwait 1");
        // While the touch is held the texture is the button's down image; after release it goes
        // back to the up image.
        Assert.Same(b.buttonDown, textura.texture);
        Correr("wait 1\ntouch end 0\nwait 1");
        Assert.Same(b.buttonUp, textura.texture);
        Assert.Equal(new[] { "down A", "hold A", "up A" }, receptor.recibidos);
        receptor.recibidos.Clear();
        // A touch that slides off the button before ending sends down and up, with no hold between
        // them.
        Correr("touch begin 0 640 360\nwait 1\ntouch move 0 100 100\nwait 1\ntouch end 0\nwait 1");
        Assert.Equal(new[] { "down A", "up A" }, receptor.recibidos);
    }

    [Fact]
    public void Collider_message_buttons_broadcast_their_message_and_value_when_clicked()
    {
        Nueva();
        // Collider buttons are clicked through the camera, so this plain MainCamera must exist
        // before the clicks; "click @Name" aims at the named box.
        Camara();
        var oyente = Objeto("Oyente");
        var receptor = Objeto("Receptor", padre: oyente).AddComponent<Receptor>();
        var entero = Caja("Entero", -3).AddComponent<Collider_BroadCastMessage>();
        (entero.messageListener, entero.messageToSend, entero.valueToSend) = (oyente, "Entero", 7);
        var logico = Caja("Logico", -1).AddComponent<Collider_BroadCastMessage_Bool>();
        (logico.messageListener, logico.messageToSend, logico.valueToSend) = (oyente, "Logico", true);
        var simple = Caja("Simple", 1).AddComponent<Collider_BroadCastMessage_Simple>();
        (simple.messageListener, simple.messageToSend) = (oyente, "Simple");
        var texto = Caja("Texto", 3).AddComponent<Collider_BroadCastMessage_String>();
        (texto.messageListener, texto.messageToSend, texto.valueToSend) = (oyente, "Texto", "hola");
        Correr("wait 1\nclick @Entero\nwait 2\nclick @Logico\nwait 2\nclick @Simple\nwait 2\nclick @Texto\nwait 2\nclick 5 5\nwait 2");
        Assert.Equal(new[] { "Entero 7", "Logico True", "Simple", "Texto hola" }, receptor.recibidos);
    }

    [Fact]
    public void A_hit_area_forwards_the_touches_it_receives_with_its_id()
    {
        Nueva();
        // The touch variant of the camera, with CameraTo3D, is set up so that touches on the Zona
        // collider reach the hit area.
        Camara(true);
        var oyente = Objeto("Oyente");
        var receptor = Objeto("Receptor", padre: oyente).AddComponent<Receptor>();
        var zona = Caja("Zona").AddComponent<HitDetection>();
        zona.Listener = oyente;
        zona.HitID = 3;
        // Touch 0 begins on Zona and ends; touch 1 at 5,5 misses. So exactly one down/up pair
        // arrives, and both carry HitID 3 rather than the touch's own id.
        Correr("wait 1\ntouch begin 0 @Zona\nwait 1\ntouch end 0\nwait 1\ntouch begin 1 5 5\nwait 1\ntouch end 1\nwait 1");
        Assert.Equal(new[] { "TouchedDown 3", "TouchedUp 3" }, receptor.recibidos);
    }
}
