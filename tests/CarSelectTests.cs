/*
 * Drives the car-select screen as a fresh player with 5 coins and checks the screen entries
 * against prices, ownership, coins from videos and the scene loaded after a fade. Every test
 * starts from cleared PlayerPrefs, and the ones that build a second Game without clearing them
 * check what was saved.
 */
using UnityEngine;
using Xunit;

public class CarSelectTests
{
    [Fact]
    public void OpensWithTheSavedCarInItsColourTheCoinsAndGetCoinsOnlyWhileAVideoIsReady() {
        var game = Player.Open("CarSelect");
        Assert.Contains("Gem: 5", Player.Screen(game));
        Assert.Contains("GetCoins: on", Player.Screen(game));
        Player.BuyRedTaxi(game.Get<CarSelect>());
        game.Get<CarSelect>().LaunchGame();
        game.Run(2);
        Player.Online(false);
        // No DeleteAll here, so the purchase and the coins persist. Being offline now turns
        // GetCoins off.
        game = new Game("CarSelect");
        Assert.Contains("car: taxi red", Player.Screen(game));
        Assert.Contains("Gem: 0", Player.Screen(game));
        Assert.Contains("GetCoins: off", Player.Screen(game));
    }

    [Fact]
    public void ALockedCarShowsItsPriceAndAnOwnedOneOpensItsColours() {
        var game = Player.Open("CarSelect");
        var carSelect = game.Get<CarSelect>();
        carSelect.SelectCar(2);
        // The police car is locked at 50 coins, so Start is off and the price shows on Unlock. The
        // entries follow the builder's order.
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "Unlock: 50 COIN", "car: police white", "Start: off", "Gem: 5",
            "Cars" }, Player.Screen(game));
        carSelect.SelectCar(1);
        Assert.Contains("Unlock: 25 COIN", Player.Screen(game));
        carSelect.SelectCar(0);
        // An owned car hides the price and opens its own colour panel in place of Cars.
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "car: sedan white", "Start: on", "Gem: 5", "SedanColours" },
            Player.Screen(game));
    }

    [Fact]
    public void ALockedColourShowsItsPriceAndColourZeroIsOwned() {
        var game = Player.Open("CarSelect");
        var carSelect = game.Get<CarSelect>();
        carSelect.SelectCar(0);
        carSelect.SelectMaterial(2);
        // Colour 2 of the sedan costs 5 coins.
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "Unlock: 5 COIN", "car: sedan blue", "Start: off", "Gem: 5",
            "SedanColours" }, Player.Screen(game));
        carSelect.SelectMaterial(0);
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "car: sedan white", "Start: on", "Gem: 5", "Cars" },
            Player.Screen(game));
    }

    [Fact]
    public void UnlockChargesWhatWasLastPricedAndNothingWithTooFewCoins() {
        var game = Player.Open("CarSelect");
        var carSelect = game.Get<CarSelect>();
        Player.BuySedanRed(carSelect);
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "car: sedan red", "Start: on", "Gem: 0", "Cars" },
            Player.Screen(game));
        carSelect.SelectCar(1);
        // With 0 coins the taxi's price of 25 stays, and nothing is charged.
        carSelect.Unlock();
        Assert.Contains("Gem: 0", Player.Screen(game));
        Assert.Contains("Unlock: 25 COIN", Player.Screen(game));
        // 35 videos give 35 coins. After the taxi's 25, that leaves 10.
        for (int i = 0; i < 35; i++) {
            carSelect.ShowAd();
        }
        carSelect.Unlock();
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "car: taxi white", "Start: on", "Gem: 10", "TaxiColours" },
            Player.Screen(game));
        carSelect.SelectMaterial(1);
        Assert.Contains("Unlock: 10 COIN", Player.Screen(game));
        // Colour 1 of the taxi costs 10, bringing the coins from 10 to 0.
        carSelect.Unlock();
        carSelect.SelectMaterial(1);
        Assert.Equal(new[] { "CarSelect", "GetCoins: on", "car: taxi red", "Start: on", "Gem: 0", "Cars" },
            Player.Screen(game));
    }

    [Fact]
    public void AFinishedVideoAddsACoinAndShowsTheButtonAgain() {
        var game = Player.Open("CarSelect");
        game.Get<CarSelect>().ShowAd();
        Assert.Contains("Gem: 6", Player.Screen(game));
        Assert.Contains("GetCoins: on", Player.Screen(game));
        // With no video ready the button stays.
        Player.Online(false);
        game.Get<CarSelect>().ShowAd();
        Assert.Contains("Gem: 6", Player.Screen(game));
        Assert.Contains("GetCoins: on", Player.Screen(game));
    }

    [Fact]
    public void LaunchGamePlaysTheEngineAndLoadsTheSelectedLevelOnceTheFadeHasRun() {
        var game = Player.Open("CarSelect");
        game.Get<CarSelect>().LaunchGame();
        Assert.True(game.Find("EngineSound").GetComponent<AudioSource>().isPlaying);
        // EngineSound plays at once, but Level01 loads only after the one-second fade.
        Player.Fades(game, "Level01");
        // The saved selectedLevel decides which level LaunchGame loads.
        PlayerPrefs.SetString("selectedLevel", "Level02");
        game = new Game("CarSelect");
        game.Get<CarSelect>().LaunchGame();
        Player.Fades(game, "Level02");
    }

    [Fact]
    public void MenuLoadsLevelSelectOnceTheFadeHasRun() {
        var game = Player.Open("CarSelect");
        game.Get<CarSelect>().Menu();
        Player.Fades(game, "LevelSelect");
    }

    [Fact]
    public void ChoosingACarAgainStartsItInColourZero() {
        var game = Player.Open("CarSelect");
        var carSelect = game.Get<CarSelect>();
        Player.BuySedanRed(carSelect);
        // Choosing the owned sedan again resets it to colour 0, and the level shows it white.
        carSelect.SelectCar(0);
        carSelect.LaunchGame();
        game.Run(2);
        Assert.Contains("car: sedan white", Player.Screen(game));
    }
}
