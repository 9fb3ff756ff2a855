// Stand-in for EasyTouch's on-screen joystick: the host sets JoystickAxis as the player's thumb.
// animalNum, the animal under control, is the game's own.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Vector2 speed;
	/// <summary>
	/// The stick's deflection, each axis within -1..1.
	/// </summary>
	public Vector2 JoystickAxis;
	public static int animalNum;
}
