/*
 * Central table of costs and rewards. It holds the car and color prices used by
 * PersistentPlayerData's buy methods and the cash each store pack grants. The lookup methods map
 * car indices 0–7 to names and prices in the same order as the player's unlock flags.
 */
using UnityEngine;

public class PersistentPricesData : MonoBehaviour {

	public const int COLOR_PRICE = 350;
	public const int RAM_PRICE = 0;
	public const int JEEP_PRICE = 500;
	public const int CHARGER_PRICE = 1500;
	public const int SUPRA_PRICE = 3000;
	public const int SKYLINE_PRICE = 6000;
	public const int NISSAN350Z_PRICE = 10000;
	public const int ZR1_PRICE = 20000;
	public const int TANK_PRICE = 50000;
	public const int FIRST_SHOP_ITEM_CASH = 2000;
	public const int SECOND_SHOP_ITEM_CASH = 20000;
	public const int THIRD_SHOP_ITEM_CASH = 50000;

	/// <summary>
	/// Indices outside 0–7 return a fixed fallback string.
	/// </summary>
	public static string GetCarNameByIndex(int index)
	{
		switch(index){
		case 0: return "Ram";
		case 1: return "Jeep";
		case 2: return "Charger";
		case 3: return "Supra";
		case 4: return "Skyline";
		case 5: return "Nissan350Z";
		case 6: return "ZR1";
		case 7: return "Tank";
		default: return "Fuck You";
		}
	}

	/// <summary>
	/// Indices outside 0–7 return 0, the same as the first car's price.
	/// </summary>
	public static int GetCarPriceByIndex(int index)
	{
		switch(index){
		case 0: return RAM_PRICE;
		case 1: return JEEP_PRICE;
		case 2: return CHARGER_PRICE;
		case 3: return SUPRA_PRICE;
		case 4: return SKYLINE_PRICE;
		case 5: return NISSAN350Z_PRICE;
		case 6: return ZR1_PRICE;
		case 7: return TANK_PRICE;
		default: return 0;
		}
	}
}
