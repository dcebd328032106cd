/*
 * Drives the splash scene frame by frame until the car selector loads, then checks what the start
 * leaves behind: the data files, the saved records, the car factories, the music and the loading
 * bar's growth.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : TestWorld
{
    [Fact]
    public void SplashScreenStartsTheGameAndLoadsCarSelector()
    {
        SplashScreen splash = CreateSplashScene();
        List<float> widths = new List<float>();
        // Samples the bar width on each frame while loading is under way, and gives up after 600
        // frames.
        Assert.True(EngineHost.RunUntil(() => {
            if (splash && splash.IsLoading) widths.Add(splash.LoadingProgressBarRect.sizeDelta.x);
            return Application.loadedLevelName == "CarSelectorScene";
        }, 600));

        foreach (string table in new[] { "Data2", "Data3", "Data6", "Data7", "Data8" })
            Assert.True(File.Exists(Path.Combine(DataPath, table)), table);
        Assert.Equal(10, GameGraph.Setting.KeyCount);
        Assert.NotEmpty(CarFactoryGraph.CarFactories);
        Assert.True(EnteranceMusicController.Instance.GetComponent<AudioSource>().isPlaying);
        // The bar follows the progress: a growing part of the 400-wide container.
        Assert.Contains(widths, w => w > 0 && w < 400);
        Assert.True(widths[widths.Count - 1] >= widths[0]);

        // One more frame lets the splash object be destroyed.
        EngineHost.RunFrame();
        Assert.False(splash);
    }
}
