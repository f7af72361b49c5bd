using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// PlayerPrefs, Time, the active scene and the ad state are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new player at a scene of the game, and what the player sees and does there.
static class Player
{
    public static Game Open(string scene, bool online = true) {
        PlayerPrefs.DeleteAll();
        Online(online);
        return new Game(scene);
    }

    public static void Online(bool online) {
        Application.internetReachability = online
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public static string[] Screen(Game game) => game.Screen().Split(" | ");

    public static StringWriter Log() {
        var log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    public static int Count(StringWriter log, string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);

    // The fader takes a second: the scene stays until the fade has run, then the next one loads.
    public static void Fades(Game game, string scene) {
        string before = SceneManager.GetActiveScene().name;
        game.Run(0.75f);
        Assert.Equal(before, SceneManager.GetActiveScene().name);
        game.Run(0.5f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    // Sedan colour 1 for the 5 coins of a new player.
    public static void BuySedanRed(CarSelect carSelect) {
        carSelect.SelectCar(0);
        carSelect.SelectMaterial(1);
        carSelect.Unlock();
    }

    // The taxi for 25 coins and its colour 1 for 10, after 30 watched videos.
    public static void BuyRedTaxi(CarSelect carSelect) {
        for (int i = 0; i < 30; i++) {
            carSelect.ShowAd();
        }
        carSelect.SelectCar(1);
        carSelect.Unlock();
        carSelect.SelectMaterial(1);
        carSelect.Unlock();
    }
}
