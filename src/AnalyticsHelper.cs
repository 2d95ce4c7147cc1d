/*
 * Sends named custom events to Unity Analytics. Each static method builds an optional dictionary
 * of attributes and passes it, with a fixed event name, to Analytics.CustomEvent. Most events go
 * out on every call, but the milestone event records a PlayerPrefs flag so each milestone id is
 * reported only once while that flag is stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsHelper
{

    /// <summary>
    /// Puts all four sizes in one event: the first pair under originalWidth and originalHeight, the
    /// second pair under width and height.
    /// </summary>
    public static void ResolutionEvent(int systemW, int systemH, int renderW, int renderH )
    {
        var name = "fixResolution";

        var attributes = new Dictionary<string, object>();
        attributes.Add("originalWidth", systemW );
        attributes.Add("originalHeight", systemH);
        attributes.Add("width", renderW);
        attributes.Add("height", renderH);

        Analytics.CustomEvent(name, attributes);
    }

    public static void LevelLoadEvent( string levelName )
    {
        var name = "loadingLevel";
        var attributes = new Dictionary<string, object>();
        attributes.Add("levelName", levelName);
        Analytics.CustomEvent(name, attributes);
    }

    public static void PermissionContinueEvent()
    {
        var name = "continueWithPermission";
        // Events that carry no attributes pass null rather than an empty dictionary.
        Analytics.CustomEvent(name, null);
    }

    public static void PermissionQuitEvent()
    {
        var name = "quitWithoutPermission";
        Analytics.CustomEvent(name, null);
    }

    public static void DownloadDataEvent()
    {
        var name = "downloadingAdditionalData";
        Analytics.CustomEvent(name, null);
    }

    public static void LoadVideoEvent( string videoPath )
    {
        var name = "loadingVideo";

        var attributes = new Dictionary<string, object>();
        attributes.Add("videoPath", videoPath );

        Analytics.CustomEvent(name, attributes);
    }

    public static void MilestoneEvent( string milestoneId )
    {
        // The key marks a milestone as already sent, e.g. id "intro" is stored as milestone_intro;
        // once it exists, later calls with that id send nothing.
        var storageKey = "milestone_" + milestoneId;

        if (!PlayerPrefs.HasKey(storageKey))
        {
            var name = "milestone";
            var attributes = new Dictionary<string, object>();
            attributes.Add("id", milestoneId);

            Analytics.CustomEvent(name, attributes);

            PlayerPrefs.SetInt(storageKey, 1);
            // Saving immediately writes the flag to disk, so a crash before the next automatic
            // save does not lose it and resend the milestone.
            PlayerPrefs.Save();
        }


    }

    public static void QueryEvent(string searchString)
    {
        var name = "query";
        var attributes = new Dictionary<string, object>();
        attributes.Add("searchString", searchString );

        Analytics.CustomEvent(name, attributes);
    }

}
