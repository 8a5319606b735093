// The rules the game's own classes rest on: the player's money and purchases and the records.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the player's money, purchases and run records by starting the game through TestGame,
/// driving its screens with host commands and then reading PlayerMyself.GetMe(). Each test calls
/// TestGame.Start first, because a start clears the static player and tables and boots with a fresh
/// or given data folder. The reload test starts three times on purpose: it writes into one folder,
/// starts on a new folder to see a blank player, then reopens the first folder to see the saved
/// state again. Record checks go through Result, which shows the result window again for a chosen
/// distance.
/// </summary>
public class PlayerDataTests : GameTests
{
    /// <summary>
    /// Each row gives a starting balance and the clicks of one purchase path; the test passes only
    /// if SelectTips popup 1 appears and the balance is still exactly that starting amount.
    /// </summary>
    [Theory]
    [InlineData(499, "click Panel/MainController/Store", "click Panel/StoreController/UpdateContent/0/Buy")]
    [InlineData(1999, "click Panel/MainController/Char", "click Panel/CharController/EquipTab", "click Panel/CharController/EquipContent/GridEquip/3", "click Panel/CharController/EquipContent/Selection")]
    [InlineData(999, "click Panel/MainController/Store", "click Panel/StoreController/LotteryTab", "click Panel/StoreController/LotteryContent/Spin")]
    public void TooFewCoinsShowPopup1AndChargeNothing(int coins, params string[] commands)
    {
        TestGame.Start();
        PlayerMyself.GetMe().EarnMoney(coins);
        string screen = TestGame.Do(commands);
        Assert.Contains(TestGame.Popup("SelectTips", 1), screen);
        Assert.Equal(coins, PlayerMyself.GetMe().Money);
    }

    [Fact]
    public void PurchasesAndLevelsAreKeptAcrossAReload()
    {
        string folder = TestGame.NewDataFolder();
        TestGame.Start(folder);
        PlayerMyself.GetMe().EarnMoney(4000);
        TestGame.Do("click Panel/MainController/Store", "click Panel/StoreController/UpdateContent/0/Buy",
            "click Panel/StoreController/Return", "click Panel/MainController/Char",
            "click Panel/CharController/RoleContent/Cloth2", "click Panel/CharController/RoleContent/Selection");
        // 4000 earned and 500 left means the store item and the cloth cost 3500 between them.
        Assert.Equal(500, PlayerMyself.GetMe().Money);

        // With no folder, Start makes a new empty one, so zeros here show that the saved state
        // lives in the folder and not in memory.
        TestGame.Start();
        Assert.Equal(0, PlayerMyself.GetMe().Money);
        Assert.Equal(0, PlayerMyself.GetMe().NitrogenLevel);
        Assert.False(PlayerMyself.GetMe().IsClothOwner(1, 1));

        TestGame.Start(folder);
        Assert.Equal(500, PlayerMyself.GetMe().Money);
        Assert.Equal(1, PlayerMyself.GetMe().NitrogenLevel);
        Assert.True(PlayerMyself.GetMe().IsClothOwner(1, 1));
        Assert.Equal(1, PlayerMyself.GetMe().currentClothID);
    }

    /// <summary>Ends a run of that distance on the result window; gives the records after.</summary>
    static int[] Result(int distance)
    {
        MainLogic logic = GameObject.Find("MainLogic").GetComponent<MainLogic>();
        // The main window is opened and the old result window destroyed, so that OpenResultWindow
        // builds a new one after RunningDistance is set; each one-second run lets the opened
        // window do its work.
        logic.OpenMainWindow();
        Engine.Run(1f);
        logic.DestoryWindow(MainLogic.RESULT_CONTROLLER);
        PlayerCore.RunningDistance = distance;
        logic.OpenResultWindow();
        Engine.Run(1f);
        return PlayerMyself.GetMe().RecordArray;
    }

    [Fact]
    public void ARunsDistanceGoesIntoTheSixRecordsHighestFirst()
    {
        TestGame.Start();
        PlayerMyself.GetMe().RecordArray = new[] { 9, 7, 5, 3, 2, 1 };
        // 6 goes in after 7 and pushes the list down, so the lowest record, 1, drops off the end.
        Assert.Equal(new[] { 9, 7, 6, 5, 3, 2 }, Result(6));
        // 1 is below the lowest record, 2, so the six records stay the same.
        Assert.Equal(new[] { 9, 7, 6, 5, 3, 2 }, Result(1));
    }
}
