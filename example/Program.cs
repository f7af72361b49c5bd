// The start: one short session played as a player would, printing what the screen shows after each step.
using System;

public static class Program
{
    /// <summary>
    /// Main neither sets the network state nor clears PlayerPrefs, so the ad steps follow this
    /// machine's real network state.
    /// </summary>
    public static void Main() {
        var game = new Game("CarSelect");
        Show(game, "open car select");
        var carSelect = game.Get<CarSelect>();
        carSelect.ShowAd();
        Show(game, "watch a video");
        carSelect.SelectCar(0);
        carSelect.SelectMaterial(1);
        Show(game, "pick a sedan colour");
        carSelect.Unlock();
        Show(game, "buy it");
        carSelect.LaunchGame();
        // The fade takes 1 s and the level is built on the frame after the load, so 2 s is enough.
        game.Run(2);
        Show(game, "launch");
        game.Touch("PlayerCar", "Wall", "OnTriggerEnter");
        Show(game, "crash into the wall");
        game.Get<GameManager>().Continue();
        Show(game, "continue");
        game.Run(10);
        // The car first overlaps the front edge while inside the bay, then leaves the edge and is
        // reported inside once more.
        game.Touch("PlayerCar", "ParkingSpotFront", "OnTriggerStay");
        game.Touch("PlayerCar", "ParkingSpot", "OnTriggerStay");
        Show(game, "drive in over the front edge");
        game.Touch("PlayerCar", "ParkingSpotFront", "OnTriggerExit");
        game.Touch("PlayerCar", "ParkingSpot", "OnTriggerStay");
        Show(game, "park inside the edges");
        game.Get<GameManager>().LoadNextLevel();
        game.Run(2);
        Show(game, "next level");
    }

    /// <summary>
    /// Each step prints one line: the step's name, then the screen entries joined by " | ".
    /// </summary>
    private static void Show(Game game, string step) => Console.WriteLine($"> {step}: {game.Screen()}");
}
