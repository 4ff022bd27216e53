/*
 * Checks that choices, coins, score and unlock lists written through SaveLoadData outlive a start
 * that holds nothing in memory, by reading them back from the three files in the test's own data
 * folder. Tests run one at a time because each one points the shared data path and the static
 * saved state at a new folder.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedDataTests
{
	[Fact]
	public void SavedChoicesLastInTheDataFolderAndAFreshFolderGivesTheDefaults()
	{
		string dir = World.FreshDataFolder();
		Assert.Equal(CarManager.CarType.Swift, SaveLoadData.GetCarType());
		Assert.Equal(CarManager.CarColors.Red, SaveLoadData.GetCarColor());
		Assert.Equal(GunManager.GunType.Pistol, SaveLoadData.GetGunType());
		Assert.Equal(0, SaveLoadData.GetCoins());

		SaveLoadData.SetCarDetails(CarManager.CarType.Honda, CarManager.CarColors.Blue);
		SaveLoadData.SetGun(GunManager.GunType.AK47);
		SaveLoadData.SetCoins(100);
		// The second call, with true, is expected to add to the saved coins, so 100 and then 50
		// read back as 150.
		SaveLoadData.SetCoins(50, true);
		SaveLoadData.SetScore(900);
		// A lower score is expected to leave the high score alone: 900 and then 300 read back as
		// 900.
		SaveLoadData.SetScore(300);
		SaveLoadData.SetCarsList(new List<int> { 1, 1, 0, 0, 0 });
		SaveLoadData.SetHondaColList(new List<int> { 1, 1, 0, 0, 0 });
		SaveLoadData.SetGunsList(new List<int> { 1, 0, 1, 0 });

		// The next start holds nothing in memory and reads the three files.
		World.Forget();
		foreach (string f in new[] { "savedGame.gd", "savedGun.gd", "savedData.gd" }) Assert.True(File.Exists(Path.Combine(dir, f)));
		Assert.Equal(CarManager.CarType.Honda, SaveLoadData.GetCarType());
		Assert.Equal(CarManager.CarColors.Blue, SaveLoadData.GetCarColor());
		Assert.Equal(GunManager.GunType.AK47, SaveLoadData.GetGunType());
		Assert.Equal(150, SaveLoadData.GetCoins());
		Assert.Equal(900, SaveLoadData.GetHighScore());
		Assert.Equal(new List<int> { 1, 1, 0, 0, 0 }, SaveLoadData.GetCarsList());
		Assert.Equal(new List<int> { 1, 1, 0, 0, 0 }, SaveLoadData.GetHondaColList());
		Assert.Equal(new List<int> { 1, 0, 1, 0 }, SaveLoadData.GetGunsList());
	}
}
