// Stand-in for XInputDotNetPure (XInput gamepads): no gamepad is connected here, so every state
// reads as disconnected and vibration does nothing.
namespace XInputDotNetPure
{
	public enum PlayerIndex
	{
		One = 0,
		Two = 1,
		Three = 2,
		Four = 3
	}

	public struct GamePadState
	{
		public bool IsConnected => false;
	}

	public static class GamePad
	{
		public static GamePadState GetState(PlayerIndex playerIndex)
		{
			return new GamePadState();
		}

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
		}
	}
}
