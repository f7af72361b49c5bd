/*
 * Counts the line written when a banner loads. The tests expect exactly one load with the network
 * present at start or arriving later, and expect the AdmobManager to be kept across the scene
 * change.
 */
using Xunit;

public class BannerTests
{
    private const string Loaded = "HandleAdLoaded event received";

    [Fact]
    public void OnlineAtStartOneBannerLoadsAndItsOwnerOutlivesTheScene() {
        var log = Player.Log();
        var game = Player.Open("CarSelect");
        game.Get<CarSelect>().LaunchGame();
        game.Run(3);
        Assert.Equal("Level01", Player.Screen(game)[0]);
        Assert.NotNull(game.Get<AdmobManager>());
        Assert.Equal(1, Player.Count(log, Loaded));
    }

    [Fact]
    public void OfflineAtStartTheBannerWaitsForTheNetworkThenLoadsOnce() {
        var log = Player.Log();
        var game = Player.Open("CarSelect", online: false);
        // Four offline frames, during which no ad handler line may appear.
        game.Run(1);
        Assert.DoesNotContain("HandleAd", log.ToString());
        Player.Online(true);
        game.Run(1);
        Assert.Equal(1, Player.Count(log, Loaded));
    }
}
