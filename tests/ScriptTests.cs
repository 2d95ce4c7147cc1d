using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One class, since the engine's statics are shared: xunit runs its tests one at a time.
/// </summary>
public class ScriptTests
{
    /// <summary>
    /// Points the console at a fresh writer for the action and returns everything printed, so
    /// expected strings end in "\n" for each WriteLine.
    /// </summary>
    static string Printed(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    /// <summary>Hands the effect a red frame over a black screen and checks that red reaches it.</summary>
    static void AssertFrameReachesTheScreen(FilmEffect effect)
    {
        var red = new Color(1, 0, 0, 1);
        Program.Show(red);
        var frame = Program.Frame();
        // Blackening the screen after copying it means a red pixel read afterwards can only have
        // come from the frame the effect was handed.
        Program.Show(Color.black);
        Program.Send(effect, "OnRenderImage", frame, null);
        var texture = new Texture2D(1, 1);
        // Reads the screen's first pixel, the one at 0, 0, into a 1 by 1 texture.
        texture.ReadPixels(new Rect(0, 0, 1, 1), 0, 0);
        Assert.Equal(red, texture.GetPixels()[0]);
    }

    [Fact]
    public void EventsPrintTheirNameAndAttributes()
    {
        Assert.Equal("fixResolution originalWidth=1920 originalHeight=1080 width=640 height=480\n",
            Printed(() => AnalyticsHelper.ResolutionEvent(1920, 1080, 640, 480)));
        Assert.Equal("downloadingAdditionalData\n", Printed(AnalyticsHelper.DownloadDataEvent));
    }

    [Fact]
    public void MilestoneIsSentOncePerId()
    {
        // Fresh ids keep keys that earlier runs saved in PlayerPrefs.txt from suppressing the
        // first event.
        string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();
        var printed = Printed(() =>
        {
            AnalyticsHelper.MilestoneEvent(first);
            AnalyticsHelper.MilestoneEvent(first);
            AnalyticsHelper.MilestoneEvent(second);
        });
        Assert.Equal("milestone id=" + first + "\nmilestone id=" + second + "\n", printed);
        // The sent id is kept as key milestone_<id> with value 1 in the working folder's file.
        Assert.Contains("milestone_" + first + "=1", File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void ExamineCameraTellsABlackFrameAndKeepsItWhileNotExamining()
    {
        var camera = new ExamineCamera();
        Program.Send(camera, "Awake");
        camera.IsExamining = true;
        Program.Show(Color.black);
        Program.Send(camera, "OnPostRender");
        Assert.True(camera.IsBlack);
        // Even a blue of 0.01 makes the frame count as not black.
        Program.Show(new Color(0, 0, 0.01f, 1));
        Program.Send(camera, "OnPostRender");
        Assert.False(camera.IsBlack);

        // While not examining, OnPostRender leaves IsBlack as it was, so the earlier false
        // survives a black frame.
        camera.IsExamining = false;
        Program.Show(Color.black);
        Program.Send(camera, "OnPostRender");
        Assert.False(camera.IsBlack);
    }

    [Fact]
    public void FilmEffectClampsTheVignetteAndBlitsThroughItsMaterial()
    {
        var effect = new FilmEffect();
        Program.Set(effect, "curShader", new Shader());
        Program.Set(effect, "dirtTexture", new Texture2D(1, 1));
        effect.VignetteIntensity = 2;
        Program.Send(effect, "Start");
        Program.Send(effect, "Update");
        AssertFrameReachesTheScreen(effect);

        var material = Program.Get<Material>(effect, "curMaterial");
        Assert.True(effect.enabled);
        // An intensity of 2 is expected to reach the material as 1.5 after Update.
        Assert.Equal(1.5f, material.GetFloat("_VignetteAmount"));
        Assert.Equal(0.3f, material.GetFloat("_DirtAmount"));
        Assert.Equal(0, material.GetFloat("_ScanlinesAmount"));
    }

    [Fact]
    public void FilmEffectWithoutAShaderCopiesTheFrameAndStartTurnsItOff()
    {
        var effect = new FilmEffect();
        AssertFrameReachesTheScreen(effect);

        Program.Send(effect, "Start");
        Assert.False(effect.enabled);
    }
}
