namespace NorroRel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using ValneTix.Api.v1;
    using ValneTix.Common;
    using log4net;
    using BeldaZo;
    using NorroRel.Rendering;
    using System.Web;

    /// <summary>
    /// Represents the client-side app "engine" that requests data from
    /// the server and displays it in the appropriate UI controls.
    /// </summary>
    internal class ClientFeedManager
    {
        #region class data

        /// <summary>
        /// The minimum ValneTix Server Web Services API version that's compatible with this version of the application
        /// </summary>
        static Version s_requiredApiVer = new Version(4, 7, 0);

        /// <summary>
        /// For logging
        /// </summary>
        static ILog s_log = LogManager.GetLogger( typeof(ClientFeedManager) );

        /// <summary>
        /// Predefined styles for error message
        /// </summary>
        static string kErrorStyles = "background: #EEEEEE; font-size: 1.0em; " +
                            "font-family: Arial, Helvetica, Verdana, sans-serif; margin: 0; padding: 12px;" +
                            " color: #696969;";

        /// <summary>
        /// Control for displaying the event header at top of the page
        /// </summary>
        private EventHeader m_headerCtl;
        /// <summary>
        /// Control for displaying the feed item (async)
        /// </summary>
        private WebBrowser m_browserCtl;
        /// <summary>
        /// Control for displaying the footer at the bottom of the page
        /// </summary>
        Footer m_footerCtl;

        /// <summary>
        /// Reference to the main app form
        /// </summary>
        private MainForm m_mainForm;
        
        /// <summary>
        /// The ID of the feed currently being displayed
        /// </summary>
        private long m_feedID;
        /// <summary>
        /// Queue of FindFeedItems not yet rendered or displayed
        /// </summary>
        private Queue<ItemInfo> m_itemQueue = new Queue<ItemInfo>();

        /// <summary>
        /// The control that provides the ability to scroll the web page
        /// controls inside the main form
        /// </summary>
        private Scroller m_scroller;

        /// <summary>
        /// True if we've rendered any FindFeedItem objects during the current
        /// feed item display session
        /// </summary>
        bool m_bAnyRendered;
        /// <summary>
        /// The FindFeedItem object currently being displayed
        /// </summary>
        ItemInfo m_curitem;
        /// <summary>
        /// The API version number reported by the server
        /// </summary>
        string m_apiVer;

        // Map of all renderers, built first time a ClientFeedManager instance is created
        static Dictionary<FeedItemType, IFeedItemRenderer> s_renderers;

        #endregion

        #region constructor

        public ClientFeedManager( EventHeader    header,
                                  WebBrowser     browser,
                                  Footer         footer,
                                  MainForm       mainForm )
        {
            // One-time preparation
            InitializeRenderers();

            // Provide our own defaults so that a legacy remote control that doesn't provide all settings will still work.
            FontSize = 1.25f;
            // These defaults apply until GetRemoteSettings overwrites them; TeamMatchID,
            // SwapTeamSides and Language keep their type defaults (0, false, null).
            ScrollSpeed = 30;
            PixelJump = 1;
            PoolMultiplier = 10;
            MinPageSecs = 6;
            PoolNum = 0;
            PartNum = 0;
            BackgroundClass = "";
            FeedState = "";

            m_headerCtl = header;
            m_browserCtl = browser;
            m_footerCtl = footer;
            m_mainForm = mainForm;

            m_scroller = new Scroller();
            m_scroller.OnScrollTick += new Scroller.ScrollTickFunc(OnScrollTick);
            m_scroller.OnScrollDone += new Scroller.ScrollDoneFunc(OnScrollDone);
        }

        /// <summary>
        /// Associates all possible feed item types with their corresponding item renderer
        /// objects.
        /// </summary>
        void InitializeRenderers()
        {
            // The renderer map is static and built only by the first instance; later instances
            // reuse the same renderer objects. Dictionary.Add throws if a type is listed twice.
            if( s_renderers == null )
            {
                s_renderers = new Dictionary<FeedItemType, IFeedItemRenderer>();

                s_renderers.Add( FeedItemType.CheckInList, new CheckInStatusRenderer() );
                s_renderers.Add( FeedItemType.EventFormat, new EventFormatRenderer() );
                s_renderers.Add( FeedItemType.NoShowList, new NoShowRenderer() );
                // NotReady and PoolSeeding each get their own RoundSeedingRenderer instance.
                s_renderers.Add( FeedItemType.InitialSeeding, new RoundSeedingRenderer() );
                s_renderers.Add( FeedItemType.CompPoolStripAssignments, new CompPoolStripAssignmentsRenderer() );
                s_renderers.Add( FeedItemType.PoolScores, new PoolScoresRenderer() );
                s_renderers.Add( FeedItemType.PoolSummary, new PoolSummaryRenderer() );
                s_renderers.Add( FeedItemType.RoundSeeding, new RoundSeedingRenderer() );
                s_renderers.Add( FeedItemType.CompDEStripAssignments, new CompElimStripAssignmentsRenderer() );
                s_renderers.Add( FeedItemType.DETableau, new ElimTableauRenderer() );
                s_renderers.Add( FeedItemType.ResultsSoFar, new ResultsSoFarRenderer() );
                s_renderers.Add( FeedItemType.FinalResults, new FinalResultsRenderer() );
                s_renderers.Add( FeedItemType.Announcement, new AnnouncementRenderer() );
                s_renderers.Add( FeedItemType.TeamMatch, new TeamMatchRenderer() );
                s_renderers.Add( FeedItemType.RefStripAssignments, new RefStripAssignmentsRenderer() );
                s_renderers.Add( FeedItemType.FencersByCountry, new FencersByCountryRenderer() );
                s_renderers.Add( FeedItemType.TemporaryPoolResults, new TemporaryPoolResultsRenderer() );
                s_renderers.Add( FeedItemType.CallRoomBouts, new CallRoomBoutsRenderer() );
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// If true, settings are obtained from a remote control on the server.
        /// This is figured out by this class based on the remote name and pwd provided by the user on the MainForm.
        /// </summary>
        public bool RemoteControl {  get;  set;  }

        /// <summary>
        /// Remote control code provided by the user
        /// </summary>
        public string RemoteCode {  get;  set;  }

        /// <summary>
        /// The font size to use
        /// </summary>
        public float FontSize {  get;  set;  }
        /// <summary>
        /// Pixels/second to scroll
        /// </summary>
        public int ScrollSpeed {  get;  set;  }
        /// <summary>
        /// The number of pixels to scroll at each scroll interval
        /// </summary>
        public int PixelJump {  get;  set;  }
        /// <summary>
        /// For (e.g.) pool scoring grids, during scrolling these grids will be scrolled at
        /// speed: ScrollSpeed*(PoolMultiplier/10)
        /// </summary>
        public int PoolMultiplier {  get;  set;  }
        /// <summary>
        /// Minimum seconds to devote to each web page during scrolling
        /// </summary>
        public int MinPageSecs {  get;  set;  }
        /// <summary>
        /// The ValneTix.Pool.ID attribute of the pool that the user wants to see. (in v2 webapi version)
        /// </summary>
        public int PoolNum {  get;  set;  }
        /// <summary>
        /// Zero if any internal tableau part should be shown. Otherwise, the PartNum (compTableauPartID) that the user wants to see. (in v2 webapi version)
        /// </summary>
        public int PartNum {  get;  set;  }
        /// <summary>
        /// Zero if any team match should be shown. Otherwise, the teamMatchID of the team match that the user wants to see.
        /// </summary>
        public int TeamMatchID {  get;  set;  }
        /// <summary>
        /// True if the "countries on top" approach should be used on the team match scoring
        /// frame, with countrues on bottom
        /// </summary>
        public bool SwapTeamSides {  get;  set;  }
        /// <summary>
        /// Class name of the CSS file that styles the background of the main areas of the Monitor screen
        /// </summary>
        public string BackgroundClass {  get;  set;  }
        /// <summary>
        /// Culture name for localization override
        /// </summary>
        public string Language {  get;  set;  }

        /// <summary>
        /// Lists all the currently available feed items, and the priority assigned to them
        /// currently based on event states.
        /// </summary>
        public string FeedState {  get;  private set;  }

        /// <summary>
        /// The ID for the Event Feed that the app is currently displaying
        /// </summary>
        public long FeedID { get { return m_feedID; } }

        /// <summary>
        /// True if a specific pool, team match, or tableau part number was specified,
        /// meaning that the app should not show all items that apply to the event, but
        /// instead should use special logic to show something extra like the pools, team
        /// match, or tableau part that matches the specified ID.
        /// </summary>
        public bool ShowSpecificItem
        {
            // Any positive ID counts as a specific selection; zero or negative means show
            // everything.
            get{   return (PoolNum > 0) || (PartNum > 0) || (TeamMatchID > 0);   }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Initiates display of the specified event feed
        /// </summary>
        /// <param name="feedID">Value from either the 'ID' column or the 'PublicID' column from the database</param>
        public void SetFeed( long feedID )
        {
            // A feed ID of zero means no feed; the display is cleared and scrolling is not
            // started.
            if( 0 == feedID )
            {
                ClearFeed();
                return;
            }

            // The queue is kept when the same feed is set again, so reselecting the current feed
            // continues from where it was.
            if( feedID != m_feedID )
            {
                // Items queued from a different feed must not be shown under the new one.
                m_itemQueue.Clear();
            }

            m_feedID = feedID;
            DisplayNextFeedItem(0);
        }

        /// <summary>
        /// Clears the display and stops scrolling
        /// </summary>
        private void ClearFeed()
        {
            m_headerCtl.SetTitle( null, false );
            m_browserCtl.DocumentText = "";
            if( m_footerCtl != null )
                m_footerCtl.SetUrl( "" );

            m_itemQueue.Clear();
            m_feedID = 0;
        }

        /// <summary>
        /// Start up remote control mode.  If not already in remote control mode, PollRemoteControl should be
        /// called normally until it returns > 0.
        /// </summary>
        public void StartRemoteControl()
        {
            DisplayNextFeedItem(0);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Scrolls one additional increment in the current feed item
        /// </summary>
        /// <returns>True if the control can still scroll, false if already to the bottom</returns>
        private bool OnScrollTick()
        {
            // There is no document yet (for example while it is still loading), so report that the
            // page cannot scroll.
            if( m_browserCtl == null || m_browserCtl.Document == null )
            {
                return false;
            }

            var innerdoc = m_browserCtl.Document;
            var body = innerdoc.Body;

            if( body == null )
                return false;

            int startTop = body.ScrollTop;
            int delta;

            // Pool scoring grids scroll at PixelJump*PoolMultiplier/10 using integer arithmetic.
            // Example: PixelJump 1 and PoolMultiplier 10 give 1 pixel per tick, but PoolMultiplier
            // 5 gives 0, and a zero step returns false at once, ending the page.
            if (m_curitem != null && m_curitem.Type == FeedItemType.PoolScores )
                delta = PixelJump * PoolMultiplier / 10;
            else
                delta = PixelJump;

            body.ScrollTop += delta;

            // If we're already at the bottom, we can skip ahead to the next item
            return body.ScrollTop > startTop ? true : false;
        }

        /// <summary>
        /// Show the next feed item
        /// </summary>
        private void OnScrollDone()
        {
            DisplayNextFeedItem(0);
        }

        /// <summary>
        /// Show the next feed item
        /// </summary>
        /// <param name="recurseLevel">Zero on first invocation, higher for recursive calls when no items are avaiable at a given event state.</param>
        private void DisplayNextFeedItem( int recurseLevel )
        {
            // If remote control enabled, poll multi control
            if (RemoteControl)
            {
                // Get the latest settings.
                GetRemoteSettings();
            }

            var sbHtml = "<html></html>";
            ItemInfo fi = null;

            // If no real items can be displayed, display some sort of message to the user
            var feed = ServiceClient.GetFeed(m_feedID);
            if( feed == null )
            {
                sbHtml = string.Format( "<html>\r\n" +
                            "<head></head>\r\n" +
                            "<body style=\"{0}\">\r\n" +
                            "    <h2>{1}</h2>\r\n" +
                            "</body>\r\n" +
                            "</html>",
                    kErrorStyles,
                    Properties.Resources.ClientFeedManager_Feed_not_available );
            }
            else
            {
                // If time remains in the curret display session, and there are still more
                // items to display in the queue, look at the top of the queue and render
                // anything that can be rendered, unless we've already found something to
                // render in the current session

                UpdateItemList(feed);

                if (m_itemQueue.Any())
                    fi = m_itemQueue.Dequeue();

                // The current item is set even when it is null, so after an empty queue the next
                // list rebuild starts from the first item.
                m_curitem = fi;

                // Settings.MaxLoop bounds the recursion: each item that renders to nothing
                // triggers another attempt, so without this limit a queue of unrenderable items
                // could recurse indefinitely.
                if ( fi != null && recurseLevel < Settings.MaxLoop )
                {
                    sbHtml = RenderCurrentItem( feed, fi );
                    if( string.IsNullOrEmpty( sbHtml ) )
                    {
                        // An empty render means this item has nothing to show right now; skip
                        // straight to the next one rather than displaying a blank page for
                        // MinPageSecs.
                        DisplayNextFeedItem( recurseLevel + 1 );
                        return;
                    }

                    m_bAnyRendered = true;
                }

                // m_bAnyRendered is reset by UpdateItemList on every call, so it is true here only
                // if this pass rendered something. When the queue is empty or MaxLoop was reached
                // without a render, the "no items" message is shown.
                if( !m_bAnyRendered )
                {
                    string szMessage = Properties.Resources.MainForm_No_items_available_in_this_feed;
                    if (ShowSpecificItem)
                    {
                        szMessage += "<br/><br/>";
                        szMessage += "(A specific pool, team match, or tableau part is set to be displayed.)";
                    }

                    sbHtml = string.Format("<html>\r\n" +
                                "<head></head>\r\n" +
                                "<body style=\"{0}\">\r\n" +
                                "    <h2>{1}</h2>\r\n" +
                                "</body>\r\n" +
                                "</html>",
                        kErrorStyles,
                        szMessage );
                }
            }

            // This check runs after the feed was rendered, so a connection failure or version
            // mismatch message replaces whatever page or feed message was built above.
            if (IsValidServerAPI() == false)
            {
                string szN;
                if (m_apiVer == "ERROR")
                {
                    szN = "Unable to connect to the ValneTix Server named \"" + ServiceClient.ServerName + "\".  Please verify the following:" +
                        "<br/><ul>" +
                        "<li>The server name is correct</li>" +
                        "<li>You can access http://" + ServiceClient.ServerName + "/ftweb using a web browser on this PC</li>" +
                        "<li>The current version of the ValneTix Web Services are installed on the server and are and online.</li>" +
                        "</ul>";
                }
                else
                {
                    szN = string.Format(NorroRel.Properties.Resources.ClientFeedManager_ApiVersionMismatch,
                        m_apiVer,
                        s_requiredApiVer);
                }
                sbHtml = string.Format("<html>\r\n" +
                    "<head></head>\r\n" +
                    "<body style=\"{0}\">\r\n" +
                    "    <h2>{1}</h2>\r\n" +
                    "</body>\r\n" +
                    "</html>",
                    kErrorStyles,
                    szN);
            }

            // Errors from setting DocumentText are logged and ignored so that the header, footer
            // and scroll timer below are still updated.
            try
            {
                m_browserCtl.DocumentText = sbHtml;
            }
            catch (Exception exc)
            {
                s_log.Error("Exception while setting browser document", exc);
                // Squelch exception from WebBrowser object
            }

            // Update stuff that also comes from the feed but stays on the screen during scrolling
            bool bEventPublishingOff = (ServiceClient.GetServerStatus() != "OK");

            Event ev = null;
            if (fi != null && fi.FeedEvent != null && fi.FeedEvent.EventID != 0)
                ev = ServiceClient.GetEvent(fi.FeedEvent.EventID);

            // SetTitle() must be called here so that the app's title and icon also change appropriately
            m_headerCtl.SetTitle(ev, bEventPublishingOff);
            if (m_footerCtl != null)
            {
                if (ev != null)
                    m_footerCtl.SetUrl(ev.LiveResultsURL);
                else
                    m_footerCtl.SetUrl("");
            }

            // If there's no CompetitionEvent, and the current item is the referee strip assignments, we'll use the
            // Tournament as a whole as the entity for the heading
            if (!bEventPublishingOff && ev == null && fi != null && fi.Type == FeedItemType.RefStripAssignments)
            {
                Tournament tourn = ServiceClient.GetTournament(feed.TournamentID);
                if (tourn != null)
                {
                    m_headerCtl.SetTitle(tourn);
                }
            }
            
            // MinPageSecs is converted to milliseconds. Example: 6 gives 6000 ms, used as both the
            // first and last arguments to Start.
            int iReset = MinPageSecs*1000;
            m_scroller.Start( iReset, ScrollSpeed, iReset );
        }

        /// <summary>
        /// Call the remote control web service to get the latest content settings that have
        /// been provided by the remote control operator.
        /// </summary>
        private void GetRemoteSettings()
        {
            MonitorConfig mc = ServiceClient.GetMonitorConfig(RemoteCode);
            if (mc != null)
            {
                // The feed ID is overwritten directly without clearing the queue, unlike SetFeed;
                // a feed ID of 0 from the remote control is not treated as clearing the display
                // here.
                m_feedID = mc.FeedID;
                FontSize = mc.FontSize;
                ScrollSpeed = mc.ScrollSpeed;
                PixelJump = mc.PixelJump;
                PoolMultiplier = mc.PoolMultiplier;
                MinPageSecs = mc.MinPageSecs;
                PoolNum = mc.PoolNum;
                PartNum = mc.PartNum;
                TeamMatchID = mc.TeamMatchID;
                SwapTeamSides = mc.SwapTeamSides;
                BackgroundClass = mc.BackgroundClass;
                Language = mc.Language;
                // These shared display settings are changed globally, and the main form is then
                // told to redraw its footer to match.
                Settings.ShowFooter = mc.ShowFooter;
                Settings.ShowLiveResultsURL = mc.ShowUrl;
                Settings.ShowClock = mc.ShowClock;

                m_mainForm.UpdateFooter();
            }
        }
        
        /// <summary>
        /// Update the mon list to match the current state of the event
        /// </summary>
        /// <param name="f"></param>
        private void UpdateItemList( Feed f )
        {
            m_bAnyRendered = false;

            // Determine which items are available now from the event state
            List<ItemInfo> listItems;
            // A specific team match overrides everything else, including the feed's ref and
            // call-room modes and its event states; FeedState is also not updated on this path.
            if (TeamMatchID > 0)
            {
                // Force a team match scoreboard to be displayed
                listItems = new List<ItemInfo>();
                listItems.Add(new ItemInfo(FeedItemType.TeamMatch, null, Priority.High));
            }
            else
            {
                // Else create a normal list of items
                listItems = BuildItemList(f);
            }

            // If nothing available, there's nothing to do in this scroll cycle
            if (listItems.Any() == false)
                return;

            // Get ready to replace the existing queue
            m_itemQueue.Clear();

            // Figure out where we are in the current queue so items will continue to be displayed
            // in the same order each time so the user can better anticipate what is coming next
            int startItem = 0;
            if (m_curitem != null)
            {
                // Announcement messages should be displayed from beginning every time
                if (m_curitem.Type == FeedItemType.Announcement)
                {
                    // If no announcement is in the new list, FindIndex returns -1 and the
                    // increment below makes it 0, so the cycle restarts at the first item.
                    startItem = listItems.FindIndex(i => i.Type == FeedItemType.Announcement);
                }
                else
                {
                    // Otherwise find the current item in the new list
                    startItem = listItems.FindIndex(i => i.FeedEvent != null && m_curitem.FeedEvent != null && i.FeedEvent.EventID == m_curitem.FeedEvent.EventID && i.Type == m_curitem.Type);
                }

                // Start with the item after the one that was current
                startItem++;

                // If we're at the end of the new item list, wrap around
                if (startItem >= listItems.Count)
                    startItem = 0;
            }

            // Enqueue any items that have not yet been displayed
            foreach (ItemInfo fi in listItems.Skip(startItem))
            {
                m_itemQueue.Enqueue(fi);
            }
        }

        /// <summary>
        /// Based on current event state, build an ordered list of items to be displayed (not necessarily
        /// all at the same time).
        /// </summary>
        /// <param name="f">The feed whose events are examined</param>
        private List<ItemInfo> BuildItemList(Feed f)
        {
            List<ItemInfo> items = new List<ItemInfo>();

            // Referee assignments and call room are exclusive modes checked before any event is
            // examined. Ref assignments win if both flags are set.
            if ((f.DisplayOptions & FeedDisplayOption.ShowRefereeStrips) != 0)
            {
                // Display refs only, no other events, and don't do any other activities
                items.Add(new ItemInfo(FeedItemType.RefStripAssignments, null, Priority.High));
                FeedState = "Items to be displayed:\nReferee strip assignments";
                return items;
            }

            if ((f.DisplayOptions & FeedDisplayOption.ShowCallRoom) != 0)
            {
                items.Add(new ItemInfo(FeedItemType.CallRoomBouts, null, Priority.High));
                FeedState = "Items to be displayed:\nCall Room";
                return items;
            }

            // Look at the whole feed, in case more than one event is included in the feed
            StringBuilder fsb = new StringBuilder();
            fsb.AppendLine("Events in the feed:");
            fsb.AppendLine();
            foreach (FeedEvent fev in f.Events)
            {
                AddEventItems(items, fev, f, fsb);
                fsb.AppendLine();
            }

            // If there's an unexpired announcement for this feed, always show it at top priority
            if ((string.IsNullOrEmpty(f.AnnouncementMessage) == false) && (DateTime.Now < f.AnnouncementOffTime))
            {
                items.Add(new ItemInfo(FeedItemType.Announcement, null, f.AnnouncementPriority));
                fsb.AppendFormat("Annoucement Message (priority {0})", f.AnnouncementPriority);
                fsb.AppendLine();
            }

            // Choose a set of items based on priority: only the items of the highest priority present are shown.
            //
            // Note: We know from the moment of adding that all items are already filtered so that no omitted
            // items are present in the list.
            List<ItemInfo> showOnly;
            // Only the highest priority tier present is shown. Example: one High announcement plus
            // five Medium event items means only the announcement is displayed until it expires.
            showOnly = items.Where(i => i.Priority == Priority.High).ToList();
            if (showOnly.Any() == false) showOnly = items.Where(i => i.Priority == Priority.Medium).ToList();
            if (showOnly.Any() == false) showOnly = items.Where(i => i.Priority == Priority.Low).ToList();

            // Create a feed status message
            fsb.AppendLine();
            fsb.AppendLine();
            fsb.AppendLine("Items to be displayed:");
            foreach (ItemInfo fi in showOnly)
            {
                if (fi.Type == FeedItemType.Announcement)
                    fsb.AppendFormat("    ");
                else
                    fsb.AppendFormat("    [{0}]: ", fi.FeedEvent.EventID);
                AppendItemType(fi.Type, fsb);
                fsb.AppendLine();
            }

            // Store our feed status message
            FeedState = fsb.ToString();

            // Return the list of items to be displayed
            return showOnly;
        }

        /// <summary>
        /// Appends a description of the item type to the feed status message.
        /// </summary>
        /// <param name="itype">The item type to describe</param>
        /// <param name="feedState">The string that's getting built</param>
        private void AppendItemType(FeedItemType itype, StringBuilder feedState)
        {
            switch (itype)
            {
                case FeedItemType.CheckInList: feedState.Append("Check-in list"); break;
                case FeedItemType.NoShowList: feedState.Append("Absent competitors list"); break;
                case FeedItemType.InitialSeeding: feedState.Append("Initial seeding"); break;
                case FeedItemType.RoundSeeding: feedState.Append("Round seeding"); break;
                case FeedItemType.PoolSummary: feedState.Append("Pool assignment summary"); break;
                case FeedItemType.CompPoolStripAssignments: feedState.Append("Competitor pool strip assignments"); break;
                case FeedItemType.PoolScores: feedState.Append("Pool scores"); break;
                case FeedItemType.RefStripAssignments: feedState.Append("Referee strip assignments"); break;
                case FeedItemType.DETableau: feedState.Append("DE tableau"); break;
                case FeedItemType.CompDEStripAssignments: feedState.Append("Competitor DE strip assignments"); break;
                case FeedItemType.EventFormat: feedState.Append("Event format"); break;
                case FeedItemType.ResultsSoFar: feedState.Append("Results so far"); break;
                case FeedItemType.FinalResults: feedState.Append("Final results"); break;
                case FeedItemType.Announcement: feedState.Append("Announcement"); break;
                case FeedItemType.TeamMatch: feedState.Append("Team match"); break;
                case FeedItemType.FencersByCountry: feedState.Append("Fencers by country"); break;
                case FeedItemType.TemporaryPoolResults: feedState.Append("Temporary pool results"); break;
                case FeedItemType.CallRoomBouts: feedState.Append("Call room bouts"); break;
            }
        }

        /// <summary>
        /// If the item type being considered is not flagged in the Feed.OmittedItems property, add it to the
        /// ItemInfo list.
        /// </summary>
        private void AddIfNotOmitted(FeedItemType itype, FeedItemType omittedItems, List<ItemInfo> items, FeedEvent fev, Priority pri, StringBuilder feedState)
        {
            feedState.Append("    ");
            AppendItemType(itype, feedState);
            // OmittedItems is a flag set of FeedItemType values, so each type must be a distinct
            // bit for this test to work. An omitted item is still listed in the status text.
            if ((omittedItems & itype) == 0)
            {
                feedState.AppendFormat(" (priority {0})", pri);
                items.Add(new ItemInfo(itype, fev, pri));
            }
            else
            {
                feedState.Append(" (Set to be omitted)");
            }
            feedState.AppendLine();
        }

        /// <summary>
        /// Add the items that can be rendered according to the current event state
        /// </summary>
        private void AddEventItems(List<ItemInfo> items, FeedEvent fev, Feed f, StringBuilder feedState)
        {
            feedState.AppendFormat("[{0}]: ", fev.EventID);

            // If no events are being fenced today, just show basic info
            var fevtToday = f.Events.All(e => e.State == EventState.NotFencedToday);
            if (fevtToday == true)
            {
                feedState.AppendLine("No events fenced today, showing basic info");
                AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                AddIfNotOmitted(FeedItemType.InitialSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                return;
            }

            switch (fev.State)
            {
                case EventState.NotFencedToday:
                    feedState.AppendLine("Not fenced today");
                    // nothing usefult to do
                    break;
                case EventState.RegistrationOpen:
                    feedState.AppendLine("Check-in open");
                    AddIfNotOmitted(FeedItemType.CheckInList, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.InitialSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    break;
                case EventState.RegistrationClosedNoneAbsent:
                    feedState.AppendLine("Check-in closed with no absent competitors");
                    AddIfNotOmitted(FeedItemType.InitialSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    break;
                case EventState.RegistrationClosed:
                    feedState.AppendLine("Check-in closed with absent competitors");
                    AddIfNotOmitted(FeedItemType.NoShowList, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.InitialSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    break;
                case EventState.SetupPools:
                    feedState.AppendLine("Setting-up pools");
                    AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    break;
                case EventState.PoolsNoScores:
                    feedState.AppendLine("Pools underway, no scores entered");
                    AddIfNotOmitted(FeedItemType.CompPoolStripAssignments, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if ((f.DisplayOptions & FeedDisplayOption.ShowPoolsWithoutScores) != 0)
                        AddIfNotOmitted(FeedItemType.PoolScores, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                        AddIfNotOmitted(FeedItemType.PoolSummary, f.OmittedItems, items, fev, Priority.Medium, feedState);

                    AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInPools) != 0)
                        AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    break;
                case EventState.PoolsWithScores:
                    feedState.AppendLine("Pools underway, some scores entered");
                    AddIfNotOmitted(FeedItemType.PoolScores, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.TemporaryPoolResults, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if ((f.DisplayOptions & FeedDisplayOption.ShowPoolsWithoutScores) == 0)
                        AddIfNotOmitted(FeedItemType.PoolSummary, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInPools) != 0)
                        AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    break;
                case EventState.EliminationHeld:
                    feedState.AppendLine("DE tableau posting delayed");
                    if (fev.LastRoundIsElim)
                        AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        AddIfNotOmitted(FeedItemType.PoolScores, f.OmittedItems, items, fev, Priority.Medium, feedState);
                        AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.EliminationNoStripsNoRSF:
                    feedState.AppendLine("DEs underway, no strips assigned, no results so far");
                    AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.RoundNum == 1)
                        AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.IsTeamEvent)
                        AddIfNotOmitted(FeedItemType.TeamMatch, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInDEs) != 0)
                            AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.EliminationNoStripsWithRSF:
                    feedState.AppendLine("DEs underway, no strips assigned, has results so far");
                    AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);

                    // If round seeding is set to be omitted, add ResultsSoFar to the list
                    if ((f.OmittedItems & FeedItemType.RoundSeeding) != 0)
                        AddIfNotOmitted(FeedItemType.ResultsSoFar, f.OmittedItems, items, fev, Priority.Medium, feedState);

                    if (fev.RoundNum == 1)
                        AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);

                    if (fev.IsTeamEvent)
                        AddIfNotOmitted(FeedItemType.TeamMatch, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInDEs) != 0)
                            AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.EliminationNoScoresNoRSF:
                    feedState.AppendLine("DEs underway, no scores entered, no results so far");
                    AddIfNotOmitted(FeedItemType.CompDEStripAssignments, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.RoundNum == 1)
                        AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.IsTeamEvent)
                        AddIfNotOmitted(FeedItemType.TeamMatch, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInDEs) != 0)
                            AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.EliminationNoScoresWithRSF:
                    feedState.AppendLine("DEs underway, no scores entered, has results so far");
                    AddIfNotOmitted(FeedItemType.CompDEStripAssignments, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.RoundSeeding, f.OmittedItems, items, fev, Priority.Medium, feedState);

                    // If round seeding is set to be omitted, add ResultsSoFar to the list
                    if ((f.OmittedItems & FeedItemType.RoundSeeding) != 0)
                        AddIfNotOmitted(FeedItemType.ResultsSoFar, f.OmittedItems, items, fev, Priority.Medium, feedState);

                    if (fev.RoundNum == 1)
                        AddIfNotOmitted(FeedItemType.EventFormat, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.IsTeamEvent)
                        AddIfNotOmitted(FeedItemType.TeamMatch, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInDEs) != 0)
                            AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.EliminationWithScoresNoRSF:
                    feedState.AppendLine("DEs underway, some scores entered, no results so far");
                    AddIfNotOmitted(FeedItemType.CompDEStripAssignments, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.IsTeamEvent)
                        AddIfNotOmitted(FeedItemType.TeamMatch, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInDEs) != 0)
                            AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.EliminationWithScoresWithRSF:
                    feedState.AppendLine("DEs underway, some scores entered, and results so far available");
                    AddIfNotOmitted(FeedItemType.CompDEStripAssignments, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.DETableau, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    AddIfNotOmitted(FeedItemType.ResultsSoFar, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    if (fev.IsTeamEvent)
                        AddIfNotOmitted(FeedItemType.TeamMatch, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    else
                    {
                        if ((f.DisplayOptions & FeedDisplayOption.ShowFencersByCountryInDEs) != 0)
                            AddIfNotOmitted(FeedItemType.FencersByCountry, f.OmittedItems, items, fev, Priority.Medium, feedState);
                    }
                    break;
                case EventState.Finished:
                    feedState.AppendLine("Finished");
                    // Final results are Medium for the first 30 minutes after the round starts,
                    // then drop to Low. Once that happens they show only when no other event in
                    // the feed has Medium items.
                    AddIfNotOmitted(FeedItemType.FinalResults, f.OmittedItems, items, fev, (fev.MinsSinceRoundStart < 30) ? Priority.Medium : Priority.Low, feedState);
                    break;
                // A Final event adds no items and no state text.
                case EventState.Unknown:
                    break;
            }
        }

        /// <summary>
        /// Get the specified item-to-be-displayed and render it into HTML
        /// </summary>
        private string RenderCurrentItem(Feed f, ItemInfo item)
        {
            IFeedItemRenderer r;

            if (s_renderers.ContainsKey(item.Type))
                r = s_renderers[item.Type];
            else
                return "";

            // The renderer receives the current browser size and this manager, so it can read
            // display settings such as FontSize and the selected pool, part or team match.
            return r.RenderHtml(f, item.FeedEvent, this, m_browserCtl.Bounds.Width, m_browserCtl.Bounds.Height);
        }

        /// <summary>
        /// Check whether API is valid
        /// Return false if not, true if yes
        /// </summary>
        private bool IsValidServerAPI()
        {
            // The version is fetched once and cached; it is refetched only while unknown or after
            // a failed connection ("ERROR"), so a reachable server is not queried again on every
            // page.
            if (string.IsNullOrEmpty(m_apiVer) || m_apiVer == "ERROR")
            {
                m_apiVer = ServiceClient.GetApiVersion();
            }
            if (m_apiVer == "ERROR")
            {
                return false;
            }
            // The server's API version must match exactly, not merely be at least this version; a
            // newer server fails this test too. An unparsable version string other than "ERROR"
            // throws here.
            if (new Version(m_apiVer) != s_requiredApiVer)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
