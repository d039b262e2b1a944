// Stand-in for the XInputDotNetPure gamepad library: four pads whose state the host sets.
// A pad never set is disconnected with every button released.
namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }

    public enum ButtonState { Released, Pressed }

    public struct GamePadButtons
    {
        public ButtonState A, B, X, Y, Start;
    }

    public struct GamePadDPad
    {
        public ButtonState Up, Down;
    }

    public struct GamePadThumbSticks
    {
        public struct Stick
        {
            public float X;
        }

        public Stick Left;
    }

    public struct GamePadState
    {
        public bool IsConnected;
        public GamePadButtons Buttons;
        public GamePadDPad DPad;
        public GamePadThumbSticks ThumbSticks;
    }

    public static class GamePad
    {
        static readonly GamePadState[] states = new GamePadState[4];

        public static GamePadState GetState(PlayerIndex index)
        {
            return states[(int)index];
        }

        /// <summary>For the host: the state the pad reports from now on.</summary>
        public static void SetState(PlayerIndex index, GamePadState state)
        {
            states[(int)index] = state;
        }
    }
}
