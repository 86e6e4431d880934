/*
 * Merges button and stick input from Unity's Input Manager, on-screen touch controls and an AI
 * source into one button and axis state, and reports changes to components on this object and its
 * children through BroadcastMessage. Each button has a slot in the parallel arrays boton and
 * botonEstado, indexed by its position in botonesArr. SetButtonDown, SetButton and SetButtonUp
 * move a slot through Down, Hold, Up and Off, and accept a call only if recibeInputsHumanos or
 * recibeInputsIA allows its source. Update polls Input and runs a four-step fuzzy classification
 * of the stick into nine directions. LateUpdate then sends the deferred press, combination,
 * direction-change and double-tap messages, and when modoDeJuego is 3, human presses, releases and
 * touch positions are also sent to other peers by networkView RPC.
 */
using UnityEngine;

/// <summary>
/// Usar SetButtonDown
/// Para recibir dichos eventos:
/// void OnButton(string button)
/// void OnButtonDown(string button)
/// void OnButtonUp(string button)
/// </summary>
public class ComboSystem : MonoBehaviour {
	
	/// <summary>
	/// Start appends this to every axis and button name, so with "2" the names become "Horizontal2"
	/// and "X2", and callers of SetButton* or GetButton* must pass the suffixed name.
	/// </summary>
	public string sufijo				= string.Empty;
	public string axisHorizontal 		= "Horizontal";
	public string axisVertical 			= "Vertical";
	/// <summary>
	/// A name's index here is its slot in boton and botonEstado, and also the order in which names
	/// are joined for OnCombinedButtonsDown.
	/// </summary>
	public string[] botonesArr			= new string[] {"X", "Y", "B", "A", "LB", "RB", "SELECT", "START"};
	public bool IA;
	public bool recibeInputsHumanos;
	public bool recibeInputsIA;

	/// <summary>
	/// A slot goes Down on press, Hold while held, Up on release and Off on a later frame.
	/// </summary>
	enum ButtonState
	{
		Off   = 0,
		Down  = 1,
		Hold  = 2,
		Up    = 3
	  }
	/// <summary>
	/// These underlying values are not the numbers sent to listeners; DirectionToInt maps them to a
	/// clockwise 0 to 8 numbering.
	/// </summary>
	enum JoystickDirection
	{
		Idle    = 0,
		Up		= 1,
		Right	= 3,
	    Down    = 5,
		Left    = 7,
		UpRight = 2,
	    UpLeft  = 4,
	    DownRight = 6,
		DownLeft  = 8
	  }

	public int comboLenght = 10;
	public float joystickIdleTolerance = 0.1f;
	public float joystickDirectionTolerance = 0.55f;
	/// <summary>
	/// Seconds, compared against a sum of Time.time differences in LateUpdate.
	/// </summary>
	public float joystickDoubleTapTolerance = 0.5f;	
	/// <summary>
	/// LateUpdate reads history indexes 0, 1 and 2, so this must be at least 3.
	/// </summary>
	public int joystickDirectionHistory_Lenght = 3;
	
	/// <summary>
	/// Linear search of the suffixed names; a name that matches nothing returns 0 and so acts on
	/// the first button's slot.
	/// </summary>
	public int obtenOffset(string Button)
	{
		for(int i=0; i<botonesArr.Length; i++)
		{
			if(Button == botonesArr[i])
			{
				return i;
			}
		}
		return 0;
	}
	
	void ResetBotonEstado()
	{
		for(int i=0; i<botonEstado.Length; i++)
		{
			botonEstado[i] = ButtonState.Off;
		}
	}
	
	/// <summary>
	/// Time.time of the last direction change, used to measure how long each direction lasted.
	/// </summary>
	private float lastDirectionChange;
	
	private JoystickDirection joystickDirection;
	private JoystickDirection joystickLastDirection;
	/// <summary>
	/// Newest entry at index 0; each duration is stored beside the direction that ended it.
	/// </summary>
	private JoystickDirection[] joysticDirectionHistory;
	private float[] joystickDirectionHistory_Duration;
	private bool joystickDirectionChanged;
	public float joystickDirectionIntensity;
	
	/// <summary>
	/// Set true by SetButtonDown and false by SetButtonUp; SetButton does not touch it.
	/// </summary>
	bool[] boton;
	ButtonState[] botonEstado;
	
	/// <summary>
	/// Set by SetButtonDown and SetButtonUp during a frame and cleared in LateUpdate, so they
	/// describe only the current frame.
	/// </summary>
	private bool buttonDownEvent;
	private bool buttonEvent;
	private bool buttonUpEvent;
	
	int combinedButtonsCount;
	string combinedButtons = string.Empty;
	string lastButton = string.Empty;
	
	Vector2 touchInput;
	Vector2 iaInput;
	
	public int modoDeJuego;
	
	// Use this for initialization
	void Start () {
		// Sized once here, so changing joystickDirectionHistory_Lenght after Start has no effect
		// on the arrays.
		joysticDirectionHistory = new JoystickDirection[joystickDirectionHistory_Lenght];
		joystickDirectionHistory_Duration = new float[joystickDirectionHistory_Lenght];
		
		joystickDirection = joystickLastDirection = JoystickDirection.Idle;
		for(int i=0; i<joystickDirectionHistory_Lenght; i++)
		{
			joysticDirectionHistory[i] = JoystickDirection.Idle;
		}
		
		// Applied once, so the suffix must be set before Start runs.
		axisHorizontal = axisHorizontal + sufijo;
		axisVertical = axisVertical + sufijo;
		
		for(int i=0; i<botonesArr.Length; i++)
		{
			botonesArr[i] = botonesArr[i] + sufijo;
		}
		
		BroadcastMessage("pedirInputs", SendMessageOptions.DontRequireReceiver);
		
		boton = new bool[botonesArr.Length];
		botonEstado = new ButtonState[botonesArr.Length];
		
		ResetBotonEstado();
	}
	
	// Update is called once per frame
	void Update () {

		if (recibeInputsHumanos || recibeInputsIA)
		{
			// Up becomes Off on the next frame: LateUpdate clears buttonUpEvent at the end of every
			// frame, so it is only set here when a release came earlier in this same frame.
			if (!buttonUpEvent)
			{
				for(int i=0; i<botonEstado.Length; i++)
				{
					if(botonEstado[i] == ButtonState.Up && !boton[i])
					{
						botonEstado[i] = ButtonState.Off;
					}
				}
			}
		}
				
		buttonEvent = false;

		// The Input values are fed in as human input, so they count only when recibeInputsHumanos
		// is true.
		for(int i=0; i<botonesArr.Length; i++)
		{		
			if (recibeInputsHumanos || recibeInputsIA)
			{
				if(Input.GetButtonDown(botonesArr[i]))
				{
					SetButtonDown(botonesArr[i], true);
				}			
				if(Input.GetButton(botonesArr[i]))
				{
					SetButton(botonesArr[i], true);
				}		
				if(Input.GetButtonUp(botonesArr[i]))
				{
					SetButtonUp(botonesArr[i], true);
				}
			}
		}
		
		if (recibeInputsHumanos || recibeInputsIA)
		{
			if (buttonUpEvent)
			{
				for(int i=0; i<botonEstado.Length; i++)
				{
					// When a release came this frame, other buttons still pressed since an earlier
					// Down are moved to Hold, because SetButton ignores every call while a release
					// is pending.
					if(botonEstado[i] == ButtonState.Down && boton[i])
					{
						botonEstado[i] = ButtonState.Hold;	
					}
				}
			}
		}
		
		// Runs every frame, so joystickDirection always reflects the current stick position before
		// LateUpdate compares it.
		LogicaDifusa_CalcularDireccionJoystick();
	}
		
	private void LateUpdate()
	{
	    if (recibeInputsHumanos || recibeInputsIA)
		{
			// Presses are reported here, after all of this frame's SetButtonDown calls, so several
			// buttons pressed in the same frame arrive as one combination.
			if (buttonDownEvent)
			{
				buttonDownEvent = false;
				combinedButtons = string.Empty;
				combinedButtonsCount = 0;
				
				// Only slots still pressed and in Down count, so a button released in the same
				// frame is left out.
				for(int i=0; i<boton.Length; i++)
				{
					if (boton[i] && botonEstado[i] == ButtonState.Down)
					{
						combinedButtons += botonesArr[i];
						combinedButtonsCount++;
					}
				}
				
				// With X and A pressed together and no suffix, listeners get
				// OnCombinedButtonsDown("XA") in botonesArr order; a single press sends
				// OnButtonDown with the last name given to SetButtonDown.
				if (combinedButtonsCount > 1)
				{
					BroadcastMessage ("OnCombinedButtonsDown", combinedButtons, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					BroadcastMessage ("OnButtonDown", lastButton, SendMessageOptions.DontRequireReceiver);
				}		
			}
		}
		if (buttonUpEvent)
		{
			buttonUpEvent = false;
		}
				
		if (joystickLastDirection != joystickDirection)
		{
			// This is how long the previous direction lasted, and it is pushed into history beside
			// the new direction.
			float changeDuration = Time.time - lastDirectionChange;
			lastDirectionChange = Time.time;
			BroadcastMessage ("OnDirectionChanged", DirectionToInt(joystickDirection), SendMessageOptions.DontRequireReceiver);
			joystickLastDirection = joystickDirection;
			
			PushDirection(joystickDirection, changeDuration);
			
			// Fires for direction, Idle, same direction with the two stored durations summing
			// below the tolerance: Right at 1.0 s, Idle at 1.2 s and Right at 1.4 s give 0.2 + 0.2
			// = 0.4, under the default 0.5.
			if(joysticDirectionHistory[0] == joysticDirectionHistory[2] && joysticDirectionHistory[1] == JoystickDirection.Idle && GetJoystickDirectionChangeSpeed(2) < joystickDoubleTapTolerance)
			{
				BroadcastMessage ("OnDirectionDoubleTap", DirectionToInt(joystickDirection), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Shifts every entry one place toward the end and writes the new pair at index 0; the oldest
	/// pair falls off.
	/// </summary>
	void PushDirection(JoystickDirection nuevaDireccion, float duracion)
	{
		JoystickDirection tmpDireccion = nuevaDireccion;
		float tmpDuration = duracion;    
		
		for(int i=0; i<joystickDirectionHistory_Lenght; i++)
		{
			JoystickDirection tmpDir = joysticDirectionHistory[i];
			float tmpDu = joystickDirectionHistory_Duration[i];
			
			joysticDirectionHistory[i] = tmpDireccion;
			joystickDirectionHistory_Duration[i] = tmpDuration;
			
			tmpDireccion = tmpDir;
			tmpDuration = tmpDu;
		}
	}
	
	public float GetJoystickDirectionChangeSpeed()
	{
		float tmpResult = 0;
		for(int i=0; i<joystickDirectionHistory_Lenght; i++)
		{
			tmpResult += joystickDirectionHistory_Duration[i];
		}
		return tmpResult;
	}
	/// <summary>
	/// Sums the durations of the newest entries, capped at the history length; a count of 0 or less
	/// returns 0.
	/// </summary>
	public float GetJoystickDirectionChangeSpeed(int ultimosMovimientos) //1,2,3
	{
		float tmpResult = 0;
		
		if(ultimosMovimientos > joystickDirectionHistory_Lenght)
		{
			ultimosMovimientos = joystickDirectionHistory_Lenght;
		}
		
		for(int i=0; i<ultimosMovimientos; i++)
		{
			tmpResult += joystickDirectionHistory_Duration[i];
		}
		return tmpResult;
	}
	
	public void SetButtonDown_IA(string Button)
	{
		SetButtonDown (Button, false);
	}
	
	public void SetButtonDown_Humano(string Button)
	{
		SetButtonDown (Button, true);
		
		if(modoDeJuego == 3){
		// Sent only in mode 3; the receiving peer runs SetButtonDown directly.
		networkView.RPC("NewSetButtonDown_Humano", RPCMode.Others, Button);
		}
	}
	
	/// <summary>
	/// The humano flag selects which receive switch applies; a refused call changes nothing and
	/// sets no flag.
	/// </summary>
	public void SetButtonDown(string Button, bool humano)
	{
		bool recibido = false;
		if(humano && recibeInputsHumanos)
		{
			recibido = true;
		}	
		if(!humano && recibeInputsIA)
		{
			recibido = true;
		}
		
		if(recibido)
		{
			int offset = obtenOffset(Button);			
			lastButton = Button;
			boton[offset] = true;
			// Down is seen by GetButtonDown until Update or SetButton changes it, and the message
			// itself waits for LateUpdate.
			botonEstado[offset] = ButtonState.Down;
			buttonDownEvent = true;
		}
	}
	
	public void SetButton_IA(string Button)
	{
		SetButton (Button, false);
	}
	
	public void SetButton_Humano(string Button)
	{
		SetButton (Button, true);
	}
	
	public void SetButton(string Button, bool humano)
	{
		bool recibido = false;
		if(humano && recibeInputsHumanos)
		{
			recibido = true;
		}	
		if(!humano && recibeInputsIA)
		{
			recibido = true;
		}
		
		if(recibido)
		{		
		int offset = obtenOffset(Button);		
		// While a press or release is pending this frame the held state is not applied, which
		// keeps Down and Up visible to GetButtonDown and GetButtonUp for the frame.
		if (!buttonDownEvent && !buttonUpEvent)
		{
			botonEstado[offset] = ButtonState.Hold;
			BroadcastMessage("OnButton", Button, SendMessageOptions.DontRequireReceiver);
			buttonEvent = true;
		}
		}
	}
		
	
	public void SetButtonUp_IA(string Button)
	{
		SetButtonUp (Button, false);
	}
	
	public void SetButtonUp_Humano(string Button)
	{
		SetButtonUp (Button, true);
		
		if(modoDeJuego == 3){
		networkView.RPC("NewSetButtonUp_Humano", RPCMode.Others, Button);
		}
	}
	
	public void SetButtonUp(string Button, bool humano)
	{
		bool recibido = false;
		if(humano && recibeInputsHumanos)
		{
			recibido = true;
		}	
		if(!humano && recibeInputsIA)
		{
			recibido = true;
		}
		
		if(recibido)
		{		
		int offset = obtenOffset(Button);
		// Unlike presses, releases are broadcast at once rather than in LateUpdate.
		BroadcastMessage("OnButtonUp", Button, SendMessageOptions.DontRequireReceiver);
		boton[offset] = false;
		botonEstado[offset] = ButtonState.Up;
		buttonUpEvent = true;
		}
	}
	
	public float GetAxisVertical()
	{
		float Result = 0;
		float OtherAxisResult = 0;
		
		Result = GetAxisNotNormalized(axisVertical);
		OtherAxisResult = GetAxisNotNormalized(axisHorizontal);
		
		return Result;
	}
	
	public float GetAxisHorizontal()
	{
		float Result = 0;
		float OtherAxisResult = 0;
		
		Result = GetAxisNotNormalized(axisHorizontal);
		OtherAxisResult = GetAxisNotNormalized(axisVertical);
		
		return Result;
	}
	
	public float GetAxis(string axisName)
	{
		string tmpOtherAxis = string.Empty;
		float Result = 0;
		float OtherAxisResult = 0;
		if (axisName == axisHorizontal)
		{
			tmpOtherAxis = axisVertical;
		}
		if (axisName == axisVertical)
		{
			tmpOtherAxis = axisHorizontal;
		}
		
		Result = GetAxisNotNormalized(axisName);
		OtherAxisResult = GetAxisNotNormalized(tmpOtherAxis);
		
		return Result;
	}
	
	/// <summary>
	/// Adds the Input Manager axis, the touch vector and the AI vector, each only when its source
	/// is enabled; the sum is not clamped.
	/// </summary>
	public float GetAxisNotNormalized(string axisName)
	{
		float HumanoTouch = 0;
		float IATouch = 0;
		
		float HumanoKeyboard = 0;
		
		if (axisName == axisHorizontal)
		{
			if (recibeInputsHumanos)
			{
				HumanoTouch = touchInput.x;
			}
			if (recibeInputsIA)
			{
				IATouch = iaInput.x;
			}
		}
		
		if (axisName == axisVertical)
		{
			if (recibeInputsHumanos)
			{
				HumanoTouch = touchInput.y;
			}
			if (recibeInputsIA)
			{
				IATouch = iaInput.y;
			}
		}
		
		if (recibeInputsHumanos)
		{
			HumanoKeyboard = Input.GetAxis(axisName);
		}

		// With the keyboard at 1 and touch at 0.8 the result is 1.8, which the fuzzy step later
		// clamps through InverseLerp.
		return HumanoKeyboard + HumanoTouch + IATouch;
	}
	
	public float GetAxisRaw(string axisName)
	{
		float Result = 0;
		string tmpOtherAxis = string.Empty;
		float OtherAxisResult;
		if (axisName == axisHorizontal)
		{
			tmpOtherAxis = axisVertical;
		}
		if (axisName == axisVertical)
		{
			tmpOtherAxis = axisHorizontal;
		}
		
		Result = GetAxisRawNotNormalized(axisName);
		OtherAxisResult = GetAxisRawNotNormalized(tmpOtherAxis);
		
		return Result;
	}
	
	public float GetAxisRawNotNormalized(string axisName)
	{

		float HumanoTouch = 0;
		float IATouch = 0;
		float HumanoKeyboard = 0;
		
		if (axisName == axisHorizontal)
		{
			if (recibeInputsHumanos)
			{
				HumanoTouch = touchInput.x;
			}
			if (recibeInputsIA)
			{
				IATouch = iaInput.x;
			}
		}
		
		if (axisName == axisVertical)
		{
			if (recibeInputsHumanos)
			{
				HumanoTouch = touchInput.y;
			}
			if (recibeInputsIA)
			{
				IATouch = iaInput.y;
			}
		}
		
		if (recibeInputsHumanos)
		{
			// CeilToInt rounds upward, so -1, 0 and 1 stay as they are, 0.3 becomes 1 and -0.5
			// becomes 0.
			HumanoKeyboard = Mathf.CeilToInt(Input.GetAxisRaw(axisName));
		}

		return HumanoKeyboard + HumanoTouch + IATouch;
	}
	
	void LogicaDifusa_CalcularDireccionJoystick()
	{
		LogicaDifusa_JoyStick_01_Datos();
		LogicaDifusa_JoyStick_02_Fuzzificar();
		LogicaDifusa_JoyStick_03_ReglasDifusas();
		LogicaDifusa_JoyStick_04_Defuzzificar();
	}
	
	/// <summary>
	/// Numbers the directions clockwise from Up, so DownRight is 4 here though its enum value is 6;
	/// this is the number sent in OnDirectionChanged and OnDirectionDoubleTap and returned by
	/// GetJoystickDirection.
	/// </summary>
	int DirectionToInt(JoystickDirection p_direction)
	{
		int result = 0;
		
		switch(p_direction)
		{
		case JoystickDirection.Idle: result = 0; break;
		case JoystickDirection.Up: result = 1; break;
		case JoystickDirection.UpRight: result = 2; break;
		case JoystickDirection.Right: result = 3; break;
		case JoystickDirection.DownRight: result = 4; break;
		case JoystickDirection.Down: result = 5; break;
		case JoystickDirection.DownLeft: result = 6; break;
		case JoystickDirection.Left: result = 7; break;
		case JoystickDirection.UpLeft: result = 8; break;	
		}
		return result;
	}
	
	//Normalizado
	float joy_Dir_Up;
	float joy_Dir_Right;
	float joy_Dir_Down;
	float joy_Dir_Left;
	float joy_Dir_UpRight;
	float joy_Dir_UpLeft;
	float joy_Dir_DownRight;
	float joy_Dir_DownLeft;
	float joy_Dir_Idle;
	
	float joy_DifX_MuyNegativo;
	float joy_DifX_Negativo;		
	float joy_DifX_PocoNegativo;		
	float joy_DifX_Centro;				
	float joy_DifX_PocoPositivo;			
	float joy_DifX_Positivo;				
	float joy_DifX_MuyPositivo;				

	float joy_DifY_MuyNegativo;
	float joy_DifY_Negativo;		
	float joy_DifY_PocoNegativo;		
	float joy_DifY_Centro;				
	float joy_DifY_PocoPositivo;			
	float joy_DifY_Positivo;				
	float joy_DifY_MuyPositivo;	
	
	float tmp_Original_Axis_Horizontal;
	float tmp_Original_Axis_Vertical;
	
	float joy_axis_Horizontal;
	float joy_axis_Vertical;
	
	/// <summary>
	/// Keeps the raw summed axes for the Idle fallback and maps them to 0..1, where -1 becomes 0, 0
	/// becomes 0.5 and 1 and above become 1.
	/// </summary>
	void LogicaDifusa_JoyStick_01_Datos()
	{
		tmp_Original_Axis_Horizontal = GetAxis(axisHorizontal);		
		tmp_Original_Axis_Vertical = GetAxis(axisVertical);
		
		joy_axis_Horizontal = Mathf.InverseLerp (-1, 1 , tmp_Original_Axis_Horizontal);	
		joy_axis_Vertical = Mathf.InverseLerp (-1, 1 , tmp_Original_Axis_Vertical);	
	}
	
	/// <summary>
	/// Every breakpoint is on the 0..1 scale where 0.5 is a centred stick.
	/// </summary>
	void LogicaDifusa_JoyStick_02_Fuzzificar()
	{
		// x                       c > b > a
		joy_DifX_MuyNegativo = LogicaDifusa.FuncionGradoInversa(joy_axis_Horizontal, 0f, .25f);	
		joy_DifX_Negativo    = LogicaDifusa.FuncionTriangulo(joy_axis_Horizontal, 0.05f, .25f, .5f);		
		joy_DifX_Centro= 	LogicaDifusa.FuncionTrapezoide(joy_axis_Horizontal, 0.25f, 0.45f, 0.55f,0.75f);				
		
		joy_DifX_Positivo = LogicaDifusa.FuncionTriangulo(joy_axis_Horizontal, 0.5f, .75f, .95f);				
		joy_DifX_MuyPositivo = LogicaDifusa.FuncionGrado(joy_axis_Horizontal, 0.75f, 1f);				

		// y                       c > b > a
		joy_DifY_MuyNegativo = LogicaDifusa.FuncionGradoInversa(joy_axis_Vertical, 0f, .25f);	
		joy_DifY_Negativo    = LogicaDifusa.FuncionTriangulo(joy_axis_Vertical, 0.05f, .25f, .5f);		
		joy_DifY_Centro= 	LogicaDifusa.FuncionTrapezoide(joy_axis_Vertical, 0.25f, 0.45f, 0.55f,0.75f);				
		
		joy_DifY_Positivo = LogicaDifusa.FuncionTriangulo(joy_axis_Vertical, 0.5f, .75f, .95f);				
		joy_DifY_MuyPositivo = LogicaDifusa.FuncionGrado(joy_axis_Vertical, 0.75f, 1f);	
	}
	
	/// <summary>
	/// Idle needs both axes centred; each straight direction needs one axis at its far end with the
	/// other centred and not leaning either way; each diagonal combines the far end of one axis
	/// with the side band of the other, both ways round.
	/// </summary>
	void LogicaDifusa_JoyStick_03_ReglasDifusas()
	{
		joy_Dir_Idle = LogicaDifusa.OperadorAND(joy_DifX_Centro, joy_DifY_Centro);
		joy_Dir_Left = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifX_MuyNegativo, joy_DifY_Centro), 
			LogicaDifusa.OperadorAND
				(
				LogicaDifusa.OperadorNOT(LogicaDifusa.OperadorOR(joy_DifY_Positivo, joy_DifY_Negativo)),
				LogicaDifusa.OperadorNOT(joy_DifX_MuyPositivo)
				)
			);
		
		joy_Dir_Right = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifX_MuyPositivo, joy_DifY_Centro), 
			LogicaDifusa.OperadorAND
				(
				LogicaDifusa.OperadorNOT(LogicaDifusa.OperadorOR(joy_DifY_Positivo, joy_DifY_Negativo)),
				LogicaDifusa.OperadorNOT(joy_DifX_MuyNegativo)
				)
			);
	
		joy_Dir_Down = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifY_MuyNegativo, joy_DifX_Centro), 
			LogicaDifusa.OperadorAND
				(
				LogicaDifusa.OperadorNOT(LogicaDifusa.OperadorOR(joy_DifX_Positivo, joy_DifX_Negativo)),
				LogicaDifusa.OperadorNOT(joy_DifY_MuyPositivo)
				)
			);
		
		joy_Dir_Up = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifY_MuyPositivo, joy_DifX_Centro), 
			LogicaDifusa.OperadorAND
				(
				LogicaDifusa.OperadorNOT(LogicaDifusa.OperadorOR(joy_DifX_Negativo, joy_DifX_Positivo)),
				LogicaDifusa.OperadorNOT(joy_DifY_MuyNegativo)
				)
			);	


		joy_Dir_DownLeft = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifX_MuyNegativo, joy_DifY_Negativo), 
			LogicaDifusa.OperadorAND(joy_DifY_MuyNegativo, joy_DifX_Negativo)
			);
		
		joy_Dir_UpLeft = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifX_MuyNegativo, joy_DifY_Positivo), 
			LogicaDifusa.OperadorAND(joy_DifY_MuyPositivo, joy_DifX_Negativo)
			);	
		
		joy_Dir_DownRight = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifX_MuyPositivo, joy_DifY_Negativo), 
			LogicaDifusa.OperadorAND(joy_DifY_MuyNegativo, joy_DifX_Positivo)
			);
		
		joy_Dir_UpRight = LogicaDifusa.OperadorAND
			( 
			LogicaDifusa.OperadorAND(joy_DifX_MuyPositivo, joy_DifY_Positivo), 
			LogicaDifusa.OperadorAND(joy_DifY_MuyPositivo, joy_DifX_Positivo)
			);
	}

	void LogicaDifusa_JoyStick_04_Defuzzificar()
	{
		// The two arrays must stay in the same order, since index i of one scores index i of the
		// other.
		float[] resultados = new float []{joy_Dir_Idle, joy_Dir_Up, joy_Dir_UpRight, joy_Dir_Right, joy_Dir_DownRight, joy_Dir_Down, joy_Dir_DownLeft, joy_Dir_Left, joy_Dir_UpLeft};
		JoystickDirection[] direcciones = new JoystickDirection[]{JoystickDirection.Idle, JoystickDirection.Up, JoystickDirection.UpRight, JoystickDirection.Right, JoystickDirection.DownRight, JoystickDirection.Down, JoystickDirection.DownLeft, JoystickDirection.Left, JoystickDirection.UpLeft};
		
		joystickDirectionIntensity = 0;	    
	    // Only a strictly greater score replaces the current pick, so ties go to the earlier
	    // entry, and when every score is 0, joystickDirection keeps its value from the previous
	    // frame.
	    for(int i = 0; i < resultados.Length; i++)
	    {
			if (resultados[i] > joystickDirectionIntensity)
			{
			  joystickDirectionIntensity = resultados[i];
			  joystickDirection = direcciones[i];
			}
	    }
									
		// If the rules picked Idle but either raw axis lies beyond plus or minus
		// joystickIdleTolerance, a straight direction is chosen from the larger raw axis instead.
		if(joystickDirection == JoystickDirection.Idle)
		{
			bool usarDifusa = true;
			if(tmp_Original_Axis_Horizontal > joystickIdleTolerance)
			{
				usarDifusa = false;
			}
			if(tmp_Original_Axis_Horizontal < joystickIdleTolerance*-1)
			{
				usarDifusa = false;
			}
			if(tmp_Original_Axis_Vertical > joystickIdleTolerance)
			{
				usarDifusa = false;
			}
			if(tmp_Original_Axis_Vertical < joystickIdleTolerance*-1)
			{
				usarDifusa = false;
			}
			
			if(!usarDifusa)
			{
				float maxValue = 0;
				JoystickDirection tmpJoystickDirection = JoystickDirection.Idle;
				
				// Horizontal is checked first and vertical replaces it only when strictly larger,
				// so h = 0.3 and v = -0.3 give Right, while v = -0.4 gives Down.
				if(tmp_Original_Axis_Horizontal > 0)
				{
					if(tmp_Original_Axis_Horizontal > maxValue)
					{
						tmpJoystickDirection = JoystickDirection.Right;
						maxValue = tmp_Original_Axis_Horizontal;
					}
				}
				else
				{
					if(Mathf.Abs(tmp_Original_Axis_Horizontal) > maxValue)
					{
						tmpJoystickDirection = JoystickDirection.Left;
						maxValue = Mathf.Abs(tmp_Original_Axis_Horizontal);
					}
				}
				
				if(tmp_Original_Axis_Vertical > 0)
				{
					if(tmp_Original_Axis_Vertical > maxValue)
					{
						tmpJoystickDirection = JoystickDirection.Up;
						maxValue = tmp_Original_Axis_Vertical;
					}
				}
				else
				{
					if(Mathf.Abs(tmp_Original_Axis_Vertical) > maxValue)
					{
						tmpJoystickDirection = JoystickDirection.Down;
						maxValue = Mathf.Abs(tmp_Original_Axis_Vertical);
					}
				}
				
				joystickDirection = tmpJoystickDirection;
			}
			
		}
	}
				
	/// <summary>
	/// Whether or not button is pressed, similar to Input.GetButton
	/// </summary>
	/// <param name="buttonName">Name of the button, like A or Start</param>
	public bool GetButton(string buttonName)
	{
		bool retorno = false;
	    // A name not found returns false, unlike obtenOffset, which falls back to slot 0.
	    for(int i=0; i<botonesArr.Length; i++)
	    {
			if(buttonName == botonesArr[i])
			{
				retorno = (	botonEstado[i] == ButtonState.Hold );
				break;
			}
	    }
		return retorno;
	}
	
	/// <summary>
	/// Whether or not button was pressed, similar to Input.GetButtonDown
	/// </summary>
	/// <param name="buttonName">Name of the button, like A or Start</param>
	public bool GetButtonDown(string buttonName)
	{
		bool retorno = false;
	    for(int i=0; i<botonesArr.Length; i++)
	    {
			if(buttonName == botonesArr[i])
			{
				// Down lasts only until Update moves the slot to Hold or SetButton sets it, so
				// polling must happen in the same frame.
				retorno = (	botonEstado[i] == ButtonState.Down );
				break;
			}
	    }
		return retorno;
	}
	
	/// <summary>
	/// Whether or not button was released, similar to Input.GetButtonUp
	/// </summary>
	/// <param name="buttonName">Name of the button, like A or Start</param>
	public bool GetButtonUp(string buttonName)
	{
		bool retorno = false;
	    for(int i=0; i<botonesArr.Length; i++)
	    {
			if(buttonName == botonesArr[i])
			{
				// Up is reported until the next Update with no release pending turns it to Off.
				retorno = (	botonEstado[i] == ButtonState.Up );
				break;
			}
	    }
		return retorno;
	}
	
	public void PositionXY_Touch(Vector2 posicion)
	{
		touchInput = posicion;
		
		// A Vector3 with z = 0 is sent because NewPositionXY_Touch takes a Vector3; the receiver
		// drops z.
		if(modoDeJuego == 3)
		{
			Vector3 enviar = new Vector3(posicion.x, posicion.y, 0);
			 networkView.RPC("NewPositionXY_Touch", RPCMode.Others, enviar);
		}
		
	}
	
	public void PositionXY_IA(Vector2 posicion)
	{
		// AI positions stay local and are not sent by RPC.
		iaInput = posicion;
	}
	
	[RPC]
	void NewPositionXY_Touch(Vector3 enviar)
	{
			// Replaces the local touch vector with the remote one, so in mode 3 the last writer
			// wins.
			touchInput = new Vector2(enviar.x,enviar.y);
	}
	
	[RPC]
	void NewSetButtonDown_Humano(string Button)
	{
			// Calls SetButtonDown rather than SetButtonDown_Humano, so a received press is not
			// sent on again.
			SetButtonDown (Button, true);
			Debug.Log(Button);
	}
	
	[RPC]
	void NewSetButtonUp_Humano(string Button)
	{
			// Like the press handler, this does not send the release back out.
			SetButtonUp (Button, true);
	}
	
	public int GetJoystickDirection()
	{
		// Same clockwise numbering as the direction messages, with 0 for Idle.
		return DirectionToInt(joystickDirection);
	}
}
