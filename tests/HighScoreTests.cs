/*
 * Drives the high-score board through the game-over path: a helper skips the intro, sets the
 * pilot's name and score, zeroes health and runs the engine briefly so the board is uploaded and
 * then downloaded. One test points the HTTP proxy at a local leaderboard server and checks the
 * rows and their blinking, the other keeps the base class's closed-port proxy and checks that
 * failures are only logged.
 */
using System.Net;
using System.Net.Http;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The shared high-score list, against the stand-in leaderboard server.</summary>
public class HighScoreTests : GameTest
{
    void GameOver(string pilot, int score)
    {
        // Zero health ends the game, and 0.1 seconds of engine time lets the upload and download
        // finish.
        Do("click skip");
        manager.playerName = pilot;
        manager.score = score;
        manager.health = 0;
        Run(0.1f);
    }

    /// <summary>
    /// Entries fill two texts each, name then score, so row 0 is "1. Han" and row 1 is "42".
    /// </summary>
    string Row(int i) => scene.highScore.highscoresList[i].text;

    [Fact]
    public void GameOverUploadsThePilotAndListsTheBoardWithThePilotsRowsBlinking()
    {
        using var server = new LeaderboardServer();
        // This replaces the closed port chosen in the base constructor, so requests reach this
        // server.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
        GameOver("Han", 42);
        Assert.Contains("Upload Successful", Log);
        Assert.Equal(("1. Han", "42", ""), (Row(0), Row(1), Row(2)));
        var blink = scene.highScore.highscoresList[1].GetComponent<Blink>();
        // Only the pilot's own rows blink, enlarged to 28 and red.
        Assert.True(blink.enabled && !scene.highScore.highscoresList[2].GetComponent<Blink>().enabled);
        Assert.Equal((28, Color.red), (blink.txt.fontSize, blink.txt.color));

        // The row later reads "Leia", without the '/' and '|', and ranks above the lower score.
        scene.highScore.AddScore("Le/ia|", 80);
        Run(0.1f);
        scene.highScore.DownloadHighscores();
        Run(0.1f);
        Assert.Equal(("1. Leia", "80", "2. Han", "42"), (Row(0), Row(1), Row(2), Row(3)));
    }

    [Fact]
    public void WithTheServiceDownTheErrorIsPrintedAndTheGameGoesOn()
    {
        GameOver("Han", 42);
        Assert.Contains("Error uploading: ", Log);
        Assert.Contains("Error Downloading: ", Log);
        Assert.Equal("", Row(0));
        Assert.Empty(Engine.Errors);
    }
}
