using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Pairs two players on the LAN: the host opens a one-slot server and broadcasts its IP over UDP,
/// the client listens for that IP and then connects to it.
/// </summary>
public class ConnectController : MonoBehaviour
{
	/** REFERENCIA AL CONTROLADOR PRINCIPAL **/
	public GameObject mainAppController;
	/** REFERENCIAS A MENUS DE CONEXIONES **/
	public GameObject menuConectividadEspañol; //menu principal de conectividad en español
	public GameObject menuConectividadIngles; //menu principal de conectividad en ingles
	public GameObject conectar; //botón de conectar español
	public GameObject connect; //botón de conectar ingles
	public GameObject esperando; //botón de esperando español
	public GameObject wait; //botón de esperando ingles

	public GameObject instruccionesIngles;
	public GameObject instruccionesEspañol;

	public GameObject menuConexionEspañol;
	public GameObject menuConexionIngles;

	private string IPServer;
	/// <summary>
	/// Every menu choice below branches on this: 1 picks the Spanish objects, any other value the
	/// English ones.
	/// </summary>
	private int idiomaSeleccionado; //0 : ingles --- 1: español
	public string gameName = "Fx3";

	/// <summary>
	/// Limited broadcast address, so the host's announcement reaches every machine on the local
	/// subnet without knowing the client's address.
	/// </summary>
	public string connectToIP = "255.255.255.255";
	/// <summary>
	/// Game connections and UDP discovery use separate ports; both sides must agree on both
	/// numbers.
	/// </summary>
	private int connectPort = 35001;
	private int udpPort = 35002;

	private bool esCliente = false;
	HostData hostData;

	UdpClient client;
	IPEndPoint remoteEndPoint;

	// Use this for initialization
	void Start()
	{
		mainAppController = GameObject.FindGameObjectWithTag ("AppController"); //dependencia
		if(!mainAppController){
			Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
		}
		else{
			idiomaSeleccionado = mainAppController.GetComponent<MainApp>().getIdioma();
		}
		activar_menus ();

		// Built here, so conectarServidor and Update can only send after Start has run.
		remoteEndPoint = new IPEndPoint(IPAddress.Parse(connectToIP), udpPort);
	}

	// Update is called once per frame
	void Update()
	{
		if(esCliente)
		{
			if(IPServer == null)
			{
				IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
				// Receive is only called once a datagram is waiting, so the game keeps running on
				// this screen until a host broadcasts.
				if(client.Available > 0){
					byte[] data = client.Receive(ref sender);

					// The payload is taken as the host's IP text; the first datagram received
					// decides which server the client joins, and the listener is closed.
					IPServer = Encoding.UTF8.GetString(data);
					client.Close();
				}
			}
			else
			{
				// Runs on the frame after the IP arrives; clearing the flag stops further receives
				// and shows the connect button once.
				esCliente = false;
				if(idiomaSeleccionado==1){
					conectar.SetActive (true);
				}
				else{
					connect.SetActive(true);
				}
			}
		}

		// While hosting, the IP is rebroadcast every frame so a client that starts listening later
		// still finds it.
		if(Network.isServer){
			byte[] data = Encoding.UTF8.GetBytes(Network.player.ipAddress);
			client.Send(data, data.Length, remoteEndPoint);
		}
	}

	public void conectarServidor()
	{
		mainAppController.GetComponent<MainApp>().SetIndiceEscenario(1);

		if(client != null){
			client.Close();
		}
		client = new UdpClient();
		// One connection slot: only a single opponent can join.
		Network.InitializeServer(1, connectPort);

		byte[] data = Encoding.UTF8.GetBytes(Network.player.ipAddress);
		client.Send(data, data.Length, remoteEndPoint);
		
		desactivar_menus(); //Activa pantalla de esperando
		if(idiomaSeleccionado==1){
			esperando.SetActive (true);
		}
		else{
			wait.SetActive (true);
		}
	}

	public void seleccionHost()
	{
		// Binds the discovery port, so only one listener per machine can run at a time.
		client = new UdpClient(udpPort);
		mainAppController.GetComponent<MainApp>().SerCliente();
		esCliente = true;
		desactivar_menus(); //Activa pantalla de conectar
	}

	void OnDestroy()
	{
		if(client != null){
			client.Close();
		}
	}

	public void conectarCliente()
	{
		Network.Connect(IPServer, connectPort);
	}

	private void desactivar_menus(){
		if(idiomaSeleccionado==1){
			menuConectividadEspañol.SetActive (false);
		}
		else{
			menuConectividadIngles.SetActive (false);
		}
	}

	public void activar_seleccion(){
		if(idiomaSeleccionado==1){
			instruccionesEspañol.SetActive(false);
			menuConexionEspañol.SetActive(true);
		}
		else{
			instruccionesIngles.SetActive(false);
			menuConexionIngles.SetActive(true);
		}
	}

	public void activar_menus(){
		if(idiomaSeleccionado==1){
			menuConectividadEspañol.SetActive (true);
		}
		else{
			menuConectividadIngles.SetActive (true);
		}
	}
}
