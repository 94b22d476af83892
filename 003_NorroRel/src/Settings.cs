/*
 * Keeps the program's display preferences in static fields: a few global options plus one set of
 * thirteen values for each of three feeds, suffixed 1 to 3. LoadFeedSettings pushes the stored
 * per-feed values into three ClientFeedManager objects and SaveFeedSettings pulls them back,
 * pairing feed1 with the suffix-1 fields and so on. Every field except the RemoteControl and
 * RemoteCode ones carries the FTPreference attribute with the "Display" category. Remote state
 * flows one way: it is saved from the managers but never loaded into them.
 */
using ValneTix.Common;

namespace NorroRel
{
  /// <summary>
  /// Provides quick access to the program settings and is used to read/write the
  /// program settings as a single entity.
  /// </summary>
  static class Settings
  {
    /// <summary>
    /// MenuOnScreen1 is a single global flag despite its suffix; it is not part of the feed 1
    /// block, and neither LoadFeedSettings nor SaveFeedSettings touches it.
    /// </summary>
    [FTPreference("Display")]
    public static bool MenuOnScreen1 = false;
    /// <summary>
    /// MaxLoop, ShowFooter, ShowClock and ShowLiveResultsURL are likewise global and are not copied
    /// by LoadFeedSettings or SaveFeedSettings.
    /// </summary>
    [FTPreference("Display")]
    public static int MaxLoop = 25;
    [FTPreference("Display")]
    public static bool ShowFooter = true;
    [FTPreference("Display")]
    public static bool ShowClock = true;
    [FTPreference("Display")]
    public static bool ShowLiveResultsURL = false;
    // Settings for Feed 1
    [FTPreference("Display")]
    private static float FontSize1 = 1.25F;
    /// <summary>
    /// The per-feed settings are private, so inside this class LoadFeedSettings is their only route
    /// to a feed manager and SaveFeedSettings is their only writer. The default FontSize of 1.25
    /// becomes "1.25em" on a rendered announcement's body.
    /// </summary>
    [FTPreference("Display")]
    private static int ScrollSpeed1 = 30;
    [FTPreference("Display")]
    private static int PixelJump1 = 1;
    [FTPreference("Display")]
    private static int PoolMultiplier1 = 20;
    [FTPreference("Display")]
    private static int MinPageSeconds1 = 4;
    /// <summary>
    /// Renderers use the manager's BackgroundClass as the page body's class, so this empty default
    /// leaves that class empty.
    /// </summary>
    [FTPreference("Display")]
    private static string BackgroundClass1 = "";
    [FTPreference("Display")]
    private static int PoolNum1 = 0;
    [FTPreference("Display")]
    private static int PartNum1 = 0;
    [FTPreference("Display")]
    private static int TeamMatchID1 = 0;
    [FTPreference("Display")]
    private static bool SwapTeamSides1 = false;
    /// <summary>
    /// RemoteControl1 and RemoteCode1 lack the FTPreference attribute. SaveFeedSettings fills them,
    /// but LoadFeedSettings does not read them.
    /// </summary>
    public static bool RemoteControl1 = false;
    public static string RemoteCode1 = "";
    /// <summary>
    /// Unlike the other feed fields, Language1 is public. It reaches renderers as the manager's
    /// Language, which is passed to the XSLT transform.
    /// </summary>
    [FTPreference("Display")]
    public static string Language1 = "en-US";
    // Settings for Feed 2
    [FTPreference("Display")]
    private static float FontSize2 = 1.25F;
    [FTPreference("Display")]
    private static int ScrollSpeed2 = 30;
    [FTPreference("Display")]
    private static int PixelJump2 = 1;
    [FTPreference("Display")]
    private static int PoolMultiplier2 = 20;
    [FTPreference("Display")]
    private static int MinPageSeconds2 = 4;
    [FTPreference("Display")]
    private static string BackgroundClass2 = "";
    [FTPreference("Display")]
    private static int PoolNum2 = 0;
    [FTPreference("Display")]
    private static int PartNum2 = 0;
    [FTPreference("Display")]
    private static int TeamMatchID2 = 0;
    [FTPreference("Display")]
    private static bool SwapTeamSides2 = false;
    /// <summary>
    /// As with feed 1, these are written by SaveFeedSettings and not restored by LoadFeedSettings.
    /// </summary>
    public static bool RemoteControl2 = false;
    public static string RemoteCode2 = "";
    [FTPreference("Display")]
    public static string Language2 = "en-US";
    // Settings for Feed 3
    [FTPreference("Display")]
    private static float FontSize3 = 1.25F;
    [FTPreference("Display")]
    private static int ScrollSpeed3 = 30;
    [FTPreference("Display")]
    private static int PixelJump3 = 1;
    [FTPreference("Display")]
    private static int PoolMultiplier3 = 20;
    [FTPreference("Display")]
    private static int MinPageSeconds3 = 4;
    [FTPreference("Display")]
    private static string BackgroundClass3 = "";
    [FTPreference("Display")]
    private static int PoolNum3 = 0;
    [FTPreference("Display")]
    private static int PartNum3 = 0;
    [FTPreference("Display")]
    private static int TeamMatchID3 = 0;
    [FTPreference("Display")]
    private static bool SwapTeamSides3 = false;
    /// <summary>
    /// As with feed 1, these are written by SaveFeedSettings and not restored by LoadFeedSettings.
    /// </summary>
    public static bool RemoteControl3 = false;
    public static string RemoteCode3 = "";
    [FTPreference("Display")]
    public static string Language3 = "en-US";

    /// <summary>
    /// Updates the feed manager values with the current settings
    /// </summary>
    /// <param name="feed1">The first feed manager</param>
    /// <param name="feed2">The second feed manager</param>
    /// <param name="feed3">The third feed manager</param>
    public static void LoadFeedSettings(ClientFeedManager feed1, ClientFeedManager feed2, ClientFeedManager feed3)
    {
      // Properties are copied one to one; only MinPageSeconds differs in name, mapping to
      // MinPageSecs.
      feed1.FontSize = FontSize1;
      feed1.ScrollSpeed = ScrollSpeed1;
      feed1.PixelJump = PixelJump1;
      feed1.PoolMultiplier = PoolMultiplier1;
      feed1.MinPageSecs = MinPageSeconds1;
      feed1.BackgroundClass = BackgroundClass1;
      feed1.PoolNum = PoolNum1;
      feed1.PartNum = PartNum1;
      feed1.TeamMatchID = TeamMatchID1;
      feed1.SwapTeamSides = SwapTeamSides1;
      // Remote control is switched off and its code cleared on every load, whatever RemoteControl1
      // and RemoteCode1 hold, so a manager never resumes remote mode from stored settings.
      feed1.RemoteControl = false;
      feed1.RemoteCode = "";
      feed1.Language = Language1;

      // Feed 2 and feed 3 repeat the same mapping with their own fields. A field added to one
      // block has to be added to all three blocks here and in SaveFeedSettings.
      feed2.FontSize = FontSize2;
      feed2.ScrollSpeed = ScrollSpeed2;
      feed2.PixelJump = PixelJump2;
      feed2.PoolMultiplier = PoolMultiplier2;
      feed2.MinPageSecs = MinPageSeconds2;
      feed2.BackgroundClass = BackgroundClass2;
      feed2.PoolNum = PoolNum2;
      feed2.PartNum = PartNum2;
      feed2.TeamMatchID = TeamMatchID2;
      feed2.SwapTeamSides = SwapTeamSides2;
      feed2.RemoteControl = false;
      feed2.RemoteCode = "";
      feed2.Language = Language2;

      feed3.FontSize = FontSize3;
      feed3.ScrollSpeed = ScrollSpeed3;
      feed3.PixelJump = PixelJump3;
      feed3.PoolMultiplier = PoolMultiplier3;
      feed3.MinPageSecs = MinPageSeconds3;
      feed3.BackgroundClass = BackgroundClass3;
      feed3.PoolNum = PoolNum3;
      feed3.PartNum = PartNum3;
      feed3.TeamMatchID = TeamMatchID3;
      feed3.SwapTeamSides = SwapTeamSides3;
      feed3.RemoteControl = false;
      feed3.RemoteCode = "";
      feed3.Language = Language3;
    }

    /// <summary>
    /// Store feed settings in RAM
    /// </summary>
    /// <param name="feed1">The first feed manager</param>
    /// <param name="feed2">The second feed manager</param>
    /// <param name="feed3">The third feed manager</param>
    public static void SaveFeedSettings(ClientFeedManager feed1, ClientFeedManager feed2, ClientFeedManager feed3)
    {
      // Each per-feed property set by LoadFeedSettings is copied back here without any checks, so
      // whatever value a manager holds is stored as it is.
      FontSize1 = feed1.FontSize;
      ScrollSpeed1 = feed1.ScrollSpeed;
      PixelJump1 = feed1.PixelJump;
      PoolMultiplier1 = feed1.PoolMultiplier;
      MinPageSeconds1 = feed1.MinPageSecs;
      BackgroundClass1 = feed1.BackgroundClass;
      PoolNum1 = feed1.PoolNum;
      PartNum1 = feed1.PartNum;
      TeamMatchID1 = feed1.TeamMatchID;
      SwapTeamSides1 = feed1.SwapTeamSides;
      // Unlike on load, remote state is kept here. For example, a manager with RemoteControl true
      // and code "AB12" sets RemoteControl1 true and RemoteCode1 "AB12", yet a later load still
      // gives the manager false and "".
      RemoteControl1 = feed1.RemoteControl;
      RemoteCode1 = feed1.RemoteCode;
      Language1 = feed1.Language;

      FontSize2 = feed2.FontSize;
      ScrollSpeed2 = feed2.ScrollSpeed;
      PixelJump2 = feed2.PixelJump;
      PoolMultiplier2 = feed2.PoolMultiplier;
      MinPageSeconds2 = feed2.MinPageSecs;
      BackgroundClass2 = feed2.BackgroundClass;
      PoolNum2 = feed2.PoolNum;
      PartNum2 = feed2.PartNum;
      TeamMatchID2 = feed2.TeamMatchID;
      SwapTeamSides2 = feed2.SwapTeamSides;
      // As in feed 1, remote state is stored here but ignored on load.
      RemoteControl2 = feed2.RemoteControl;
      RemoteCode2 = feed2.RemoteCode;
      Language2 = feed2.Language;

      FontSize3 = feed3.FontSize;
      ScrollSpeed3 = feed3.ScrollSpeed;
      PixelJump3 = feed3.PixelJump;
      PoolMultiplier3 = feed3.PoolMultiplier;
      MinPageSeconds3 = feed3.MinPageSecs;
      BackgroundClass3 = feed3.BackgroundClass;
      PoolNum3 = feed3.PoolNum;
      PartNum3 = feed3.PartNum;
      TeamMatchID3 = feed3.TeamMatchID;
      SwapTeamSides3 = feed3.SwapTeamSides;
      // As in feed 1, remote state is stored here but ignored on load.
      RemoteControl3 = feed3.RemoteControl;
      RemoteCode3 = feed3.RemoteCode;
      Language3 = feed3.Language;
    }
  }
}
