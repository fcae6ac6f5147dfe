// Stand-in for UnityEngine.KeyCode: the keys the game names, with Unity's numbers.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		BackQuote = 96,
		P = 112,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		UpArrow = 273,
		DownArrow = 274,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		RightControl = 305,
		LeftControl = 306,
	}
}
