/*
 * Plays Level01 through trigger contacts and frames, and checks what stops or completes a run. The
 * wall freezes the car and shows GameOverUI until Continue. Parking completes only when no edge
 * overlaps, and completing saves the level reached.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TheLevelShowsTheLaunchedCarInItsColour() {
        var game = Player.Open("CarSelect");
        Player.BuyRedTaxi(game.Get<CarSelect>());
        game.Get<CarSelect>().LaunchGame();
        game.Run(2);
        Assert.Contains("car: taxi red", Player.Screen(game));
    }

    [Fact]
    public void TheWallEndsTheRunAndContinueResumesItWhileTheBayDoesNot() {
        // Opening the level directly with cleared prefs shows the default white sedan.
        var game = Player.Open("Level01");
        foreach (var bay in new[] { "ParkingSpot", "ParkingSpotBack", "ParkingSpotFront", "ParkingSpotLeft", "ParkingSpotRight" }) {
            // Entering the bay or any edge shows no UI and does not freeze the car.
            game.Touch("PlayerCar", bay, "OnTriggerEnter");
        }
        Assert.Equal(new[] { "Level01", "car: sedan white", "Timer: " }, Player.Screen(game));
        game.Touch("PlayerCar", "Wall", "OnTriggerEnter");
        Assert.Equal(new[] { "Level01", "car: sedan white (frozen)", "GameOverUI", "Timer: " }, Player.Screen(game));
        game.Get<GameManager>().Continue();
        Assert.Equal(new[] { "Level01", "car: sedan white", "Timer: " }, Player.Screen(game));
    }

    [Fact]
    public void ParkingCompletesOnceWhenNoEdgeOverlaps() {
        var log = Player.Log();
        var game = Player.Open("Level01");
        // Four frames, so the timer reads 00:01. No frames run inside the loops below.
        game.Run(1);
        // Each edge keeps its own overlap: one leaving doesn't clear another still overlapping.
        var edges = new[] { "ParkingSpotBack", "ParkingSpotFront", "ParkingSpotLeft", "ParkingSpotRight" };
        foreach (var leaving in edges) {
            // Twelve ordered pairs of edges. In each, one edge still overlaps when the bay's stay
            // arrives, so nothing may complete.
            foreach (var staying in edges.Where(edge => edge != leaving)) {
                game.Touch("PlayerCar", leaving, "OnTriggerStay");
                game.Touch("PlayerCar", staying, "OnTriggerStay");
                game.Touch("PlayerCar", leaving, "OnTriggerExit");
                game.Touch("PlayerCar", "ParkingSpot", "OnTriggerStay");
                game.Touch("PlayerCar", staying, "OnTriggerExit");
            }
        }
        Assert.Equal(new[] { "Level01", "car: sedan white", "Timer: 00:01" }, Player.Screen(game));
        game.Touch("PlayerCar", "ParkingSpot", "OnTriggerStay");
        // Two stays with no edge overlapping should complete only once. The five frames afterwards
        // leave the timer at 00:01.
        game.Touch("PlayerCar", "ParkingSpot", "OnTriggerStay");
        game.Run(5);
        Assert.Equal(new[] { "Level01", "car: sedan white (frozen)", "LevelComplatedUI", "Timer: 00:01" },
            Player.Screen(game));
        // 2 is the levelToUnlock that Game wires for Level01.
        Assert.Equal(2, PlayerPrefs.GetInt("levelReached"));
        Assert.False(game.Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.True(game.Find("WinSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Player.Count(log, "LEVEL COMPLATED"));
        // Replaying an earlier level keeps a later level already reached.
        PlayerPrefs.SetInt("levelReached", 3);
        game.Get<GameManager>().LevelComplated();
        Assert.Equal(3, PlayerPrefs.GetInt("levelReached"));
    }

    [Fact]
    public void TheTimerShowsMinutesAndSeconds() {
        var game = Player.Open("Level01");
        // 300 frames of 0.25 s make 75 s, shown as 01:15.
        game.Run(75);
        Assert.Contains("Timer: 01:15", Player.Screen(game));
    }

    [Fact]
    public void LoadNextLevelLoadsTheLevelsNextOnceTheFadeHasRun() {
        var game = Player.Open("Level01");
        game.Get<GameManager>().LoadNextLevel();
        // GameManager was wired with "Level02" as its next level.
        Player.Fades(game, "Level02");
    }
}
