using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the scripts in src/, sending them Unity's messages by
/// reflection and putting frames on the stand-in's screen.
/// </summary>
static class Program
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static void Main()
    {
        AnalyticsHelper.ResolutionEvent(1920, 1080, Screen.width, Screen.height);
        AnalyticsHelper.LevelLoadEvent("Gallery");
        AnalyticsHelper.PermissionContinueEvent();
        AnalyticsHelper.PermissionQuitEvent();
        AnalyticsHelper.DownloadDataEvent();
        AnalyticsHelper.LoadVideoEvent("videos/intro.mp4");
        AnalyticsHelper.QueryEvent("old film");
        AnalyticsHelper.MilestoneEvent("firstStart");

        var camera = new ExamineCamera();
        Send(camera, "Awake");
        camera.IsExamining = true;
        foreach (var color in new[] { Color.black, new Color(0.5f, 0.3f, 0.1f, 1) })
        {
            Show(color);
            Send(camera, "OnPostRender");
            Console.WriteLine("IsBlack " + camera.IsBlack);
        }

        var effect = new FilmEffect();
        Set(effect, "curShader", new Shader());
        effect.VignetteIntensity = 2;
        Send(effect, "Start");
        Send(effect, "Update");
        Send(effect, "OnRenderImage", Frame(), null);
        Console.WriteLine("_VignetteAmount " + Get<Material>(effect, "curMaterial").GetFloat("_VignetteAmount"));
        Send(effect, "OnDisable");
    }

    /// <summary>Sends one of Unity's messages; per-frame ones reach only an enabled script.</summary>
    internal static void Send(MonoBehaviour script, string message, params object[] args)
    {
        bool perFrame = message == "Update" || message == "OnPostRender" || message == "OnRenderImage";
        if (script.enabled || !perFrame)
        {
            script.GetType().GetMethod(message, Members)?.Invoke(script, args);
        }
    }

    internal static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, Members).SetValue(script, value);
    }

    internal static T Get<T>(object script, string field)
    {
        return (T)script.GetType().GetField(field, Members).GetValue(script);
    }

    /// <summary>Fills the screen with one colour.</summary>
    internal static void Show(Color color)
    {
        RenderTexture.active ??= new RenderTexture(Screen.width, Screen.height, 24);
        var frame = new Texture2D(Screen.width, Screen.height);
        frame.SetPixels(Enumerable.Repeat(color, Screen.width * Screen.height).ToArray());
        Graphics.Blit(frame, null);
    }

    /// <summary>A copy of the screen, as the camera hands a rendered frame to its image effects.</summary>
    internal static RenderTexture Frame()
    {
        var frame = new RenderTexture(Screen.width, Screen.height, 24);
        Graphics.Blit(RenderTexture.active, frame);
        return frame;
    }
}
