using UnityEngine;
using XInputDotNetPure;

namespace UnityStandardAssets._2D
{
	/// <summary>
	/// Moves its player from the pad of the player's index: the left stick sets the horizontal
	/// velocity, A jumps on the frame it goes down while grounded, and X is the action button.
	/// </summary>
	[RequireComponent(typeof(Player), typeof(Rigidbody2D))]
	public class Platformer2DUserControl : MonoBehaviour
	{
		[SerializeField]
		private float speed = 5f;

		[SerializeField]
		private float jumpSpeed = 10f;

		private Player player;
		private Rigidbody2D body;

		// Grounded means a collision was reported since the last physics step.
		private bool grounded;
		private bool touching;

		private ButtonState lastA;

		/// <summary>
		/// X is held (InteractiveButton fires while it is).
		/// </summary>
		public bool IsActionButtonDown
		{
			get { return GamePad.GetState(player.Index).Buttons.X == ButtonState.Pressed; }
		}

		void Start()
		{
			player = GetComponent<Player>();
			body = GetComponent<Rigidbody2D>();
		}

		void FixedUpdate()
		{
			grounded = touching;
			touching = false;
		}

		void Update()
		{
			GamePadState state = GamePad.GetState(player.Index);
			body.velocity = new Vector2(state.ThumbSticks.Left.X * speed, body.velocity.y);
			if (grounded && lastA == ButtonState.Released && state.Buttons.A == ButtonState.Pressed)
				Jump();
			lastA = state.Buttons.A;
		}

		/// <summary>
		/// Sets the vertical velocity to the jump speed; a trampoline calls it for a falling player.
		/// </summary>
		public void Jump()
		{
			body.velocity = new Vector2(body.velocity.x, jumpSpeed);
		}

		void OnCollisionStay2D(Collision2D coll)
		{
			touching = true;
		}
	}
}
