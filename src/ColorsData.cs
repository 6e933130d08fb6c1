/*
 * Maps color indexes 0 to 8 to fixed RGBA colors and display names, used by garage paint buttons,
 * purchases and analytics. Both lookups share one index order, so an index names the color it
 * returns.
 */
using UnityEngine;

public class ColorsData : MonoBehaviour {

	/// <summary>
	/// Channels written as n/255f turn 0–255 components into Unity's 0–1 range; for example,
	/// 243/255f is about 0.953.
	/// </summary>
	static Color WHITE_COLOR = new Color(1,1,1,1);
	static Color BLACK_COLOR = new Color(0,0,0,1);
	static Color PINK_COLOR = new Color(1,0,243/255f,1);
	static Color BLUE_COLOR = new Color(0,192/255f,1,1);
	static Color GREEN_COLOR = new Color(7/255f,210/255f,0,1);
	static Color RED_COLOR = new Color(200/255f,0,0,1);
	static Color DARK_BLUE_COLOR = new Color(14/255f,0,122/255f,1);
	static Color YELLOW_COLOR = new Color(241/255f,1,0,1);
	static Color ORANGE_COLOR = new Color(1,153/255f,0/255f,1);

	public static Color GetColorByIndex (int index) {
		switch (index) {
		case (0):
			return WHITE_COLOR;
		case (1):
			return BLACK_COLOR;
		case (2):
			return PINK_COLOR;
		case (3):
			return BLUE_COLOR;
		case (4):
			return GREEN_COLOR;
		case (5):
			return RED_COLOR;
		case (6):
			return DARK_BLUE_COLOR;
		case (7):
			return YELLOW_COLOR;
		case (8):
			return ORANGE_COLOR;
		// Any index outside 0 to 8 falls back to white, the same as index 0.
		default:
			return WHITE_COLOR;
		}
	}

	public static string GetColorNameByIndex (int index) {
		switch (index) {
		case (0):
			return "White";
		case (1):
			return "Black";
		case (2):
			return "Pink";
		case (3):
			return "Blue";
		case (4):
			return "Green";
		case (5):
			return "Red";
		case (6):
			return "DarkBlue";
		case (7):
			return "Yellow";
		case (8):
			return "Orange";
		default:
			return "Fuck You";
		}
	}

}
