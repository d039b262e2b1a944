/*
 * Drives a title menu from pad one. Start leaves the splash for a player-count choice of two,
 * three or four. The D-pad cycles that choice and moves the Pentagram marker to the matching
 * pentapos entry, and Start then loads the Main scene. B goes back, or quits from the splash.
 * Every action is edge-triggered against the previous frame's buttons, so a held button acts once.
 */
using UnityEngine;
using XInputDotNetPure;

public class MenuControl : MonoBehaviour {

	enum States{
		Splash , Player2 , Player3 , Player4
	}

	public UnityEngine.UI.Image start;
	public Transform Pentagram;
	public Transform[]  pentapos;
	private States stateMachine;

	/// <summary>
	/// This is the previous frame's pad state; comparing Released here with Pressed now catches
	/// only the frame a press begins.
	/// </summary>
	GamePadButtons lastButtons = GamePad.GetState (PlayerIndex.One).Buttons;
	GamePadDPad lastDPad = GamePad.GetState (PlayerIndex.One).DPad;
	
	// Update is called once per frame
	void Update () {
		switch (stateMachine)
		{
		case States.Splash:
			start.enabled = true;
			if (lastButtons.B == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
					Application.Quit ();
			
			// Start here only changes state, and the Player2 Start check waits for the next frame,
			// when lastButtons.Start already reads Pressed, so one press cannot also load the
			// level.
			if (lastButtons.Start == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
					stateMachine = States.Player2;
			
			
			break;
		case States.Player2: 
			start.enabled = false;
			Pentagram.position = pentapos [0].position;
			if (lastButtons.B == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
					stateMachine = States.Splash;
			
			// Down goes 2 to 3 to 4 and back to 2, and Up runs the other way.
			if (lastDPad.Down == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed)
					stateMachine = States.Player3;
			
			if (lastDPad.Up == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed)
					stateMachine = States.Player4;
			
			if (lastButtons.Start == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
					LoadLevel();

			break;
		case States.Player3:
			start.enabled = false;
			Pentagram.position = pentapos [1].position;
			if (lastButtons.B == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
					stateMachine = States.Splash;
			
			if (lastDPad.Down == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed)
					stateMachine = States.Player4;
			
			if (lastDPad.Up == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed)
					stateMachine = States.Player2;
			
			if (lastButtons.Start == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
					LoadLevel();

			break;
		case States.Player4:
			start.enabled = false;
			Pentagram.position = pentapos [2].position;
			if (lastButtons.B == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
					stateMachine = States.Splash;
			
			if (lastDPad.Down == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed)
					stateMachine = States.Player2;
			
			if (lastDPad.Up == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed)
					stateMachine = States.Player3;
			
			if (lastButtons.Start == ButtonState.Released) 
				if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
					LoadLevel();
			
			break;
		default:
			break;
		}
		// This is recorded after the switch, so the next frame compares against this frame's
		// state.
		lastDPad = GamePad.GetState (PlayerIndex.One).DPad;
		lastButtons = GamePad.GetState (PlayerIndex.One).Buttons;
	}

	void LoadLevel()
	{
		// The scene must be in the build for loading by name to work.
		Application.LoadLevel ("Main");
	}
}
