using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreManagerTests
{
    [Fact]
    public void CountsFramesSavesTheRecordAndStopsAfterGameOver()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.Delete(PlayerPrefs.path);
        ScoreManager manager = Build();
        Engine.Step(60);
        Assert.Equal("Score: 60", manager.scoreText.text);
        Assert.Equal("Record: 60", manager.recordText.text);

        manager = Build();
        Engine.Step(30);
        Assert.Equal("Score: 30", manager.scoreText.text);
        Assert.Equal("", manager.recordText.text);
        manager.GameOver();
        Engine.Step(60);
        Assert.Equal("Score: 30", manager.scoreText.text);
    }

    static ScoreManager Build()
    {
        Engine.Reset();
        ScoreManager manager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        manager.scoreText = new GameObject("Score").AddComponent<Text>();
        manager.recordText = new GameObject("Record").AddComponent<Text>();
        return manager;
    }
}
