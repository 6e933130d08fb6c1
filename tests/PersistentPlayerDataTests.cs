using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PersistentPlayerDataTests {

	[Fact]
	public void BuyCarPaysFromCashAndSavesTheCar () {
		Host.Restart ();
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("playerCash", 600);
		PersistentPlayerData data = new GameObject ("Services").AddComponent<PersistentPlayerData> ();

		Assert.True (data.buyCar (1));
		Assert.False (data.buyCar (2));
		Assert.Equal (100, data.GetPlayerCash);
		Assert.Equal (1, PlayerPrefs.GetInt ("isJeepOpened"));
	}
}
