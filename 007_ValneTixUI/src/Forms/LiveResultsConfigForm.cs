/*
 * Dialog that edits how tournament results are published live, either to a hosted service or as
 * HTML sent over FTP or to a file share. The constructor pulls current values from the
 * LiveResultManager instance, its static settings, the per-tournament LiveResultsSettings flags
 * and the static FTP and file-share settings, then fills the controls. The check boxes drive the
 * enabled state of panels and the red or green tab icons through two shared handlers. On OK the
 * form validates (only when publishing is on), writes every value back, rebuilds the transport
 * list, saves through the presenter and sets force-publish flags by comparing the new state with
 * what was enabled when the dialog opened. The presenter calls back into SetTournamentUrl,
 * possibly from another thread, when it fetches the hosted URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.LiveResults;
using ValneTix.Presenters;
using ValneTix.UI.LiveResults;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
  /// <summary>
  /// View half of a presenter pair: the presenter owns the tournament, its events and the
  /// LiveResultManager, and this form reads and writes them through m_pres.
  /// </summary>
  internal class LiveResultsConfigForm : FTForm, ILiveResultsConfigView, ILocalizable
  {
    /// <summary>
    /// Created first in the constructor so the rest of the constructor body can read Tournament,
    /// Events and HasDivisions from it.
    /// </summary>
    private LiveResultsConfigPresenter m_pres;
    /// <summary>
    /// True when publishing was enabled and at least one FTP or file-share transport was configured
    /// when the dialog opened; butOk_Click uses it to detect newly started HTML publishing.
    /// </summary>
    private bool m_bHtmlWasEnabled;
    /// <summary>
    /// True when publishing was enabled with the hosted service in use when the dialog opened; the
    /// hosted counterpart of m_bHtmlWasEnabled.
    /// </summary>
    private bool m_bHLRWasEnabled;
    /// <summary>
    /// Limits the unpublish warning to once per dialog, even when Select None unchecks many
    /// published events.
    /// </summary>
    private bool m_bShowedUnpubWarning;

    #region Constructors

    public LiveResultsConfigForm(LiveResultManager lrm)
    {
      m_pres = new LiveResultsConfigPresenter(lrm, this);
      SetPresenter(m_pres);
      InitializeComponent();
      FontFixer.FixFonts(this);

      // Setting Checked raises CheckedChanged only when the value changes, so the lines below
      // apply the same UI state explicitly for the case where it stays unchecked and no event
      // fires.
      chkEnablePub.Checked = lrm.Enabled;
      panelEvents.Enabled = chkEnablePub.Checked;
      panelPubTime.Enabled = chkEnablePub.Checked;
      panelEnable.BackColor = chkEnablePub.Checked ? Color.LightGreen : Color.LightCoral;
      tabControl.Enabled = chkEnablePub.Checked;
      butForcePublish.Enabled = chkEnablePub.Checked;
      // NumericUpDown throws if Value is outside its Minimum and Maximum (1 to 120 here), so the
      // stored minutes must be in that range.
      udPublishMins.Value = LiveResultManager.LiveResultsUpdateMinutes;

      // Events are listed by date and time; butOk_Click maps check states back by position in this
      // list, so item order must match Items order.
      foreach (FencingEvent evnt in m_pres.Events.OrderBy(e => e.DateAndTime).ToList())
      {
        lbEvents.Items.Add(evnt, evnt.PublishOnLiveResults);
      }

      // Options are stored as int setting constants and shown as text by lbOptions_Format; because
      // ShowDivisions is added only when the tournament has divisions, positions differ between
      // tournaments and OK reads each item's own value.
      lbOptions.Items.Add(LiveResultsSettings.ShowClubs, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowClubs));

      if (m_pres.HasDivisions)
      {
        lbOptions.Items.Add(LiveResultsSettings.ShowDivisions, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowDivisions));
      }

      lbOptions.Items.Add(LiveResultsSettings.ShowCountries, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowCountries));
      lbOptions.Items.Add(LiveResultsSettings.ShowStrips, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowStrips));
      lbOptions.Items.Add(LiveResultsSettings.ShowTimes, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowTimes));
      lbOptions.Items.Add(LiveResultsSettings.ShowTempPoolResults, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowTempPoolResults)); // Show pool rounds
      lbOptions.Items.Add(LiveResultsSettings.ShowMemberNums, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowMemberNums));
      lbOptions.Items.Add(LiveResultsSettings.ShowBarcodes, LiveResultsSettings.IsSet(m_pres.Tournament, LiveResultsSettings.ShowBarcodes));

      chkIncludeIndex.Checked = LiveResultManager.IncludeIndex;
      chkIncludeNav.Checked = LiveResultManager.IncludeNav;
      txtLogoPath.Text = LiveResultManager.LogoFile;
      txtToken.Text = LiveResultManager.FTLiveToken;
      txtAltUrl.Text = LiveResultManager.AltUrl;
      chkUseHosted.Checked = LiveResultManager.UseFTLive;
      // Hosted publishing counts as previously on only if both the manager was enabled and the
      // hosted service was selected.
      m_bHLRWasEnabled = lrm.Enabled && LiveResultManager.UseFTLive;
      // Checking the transport boxes here raises TransportCheckedChanged; the FTP password only
      // comes from the live transport instance, not from the static FTP settings.
      foreach(ILiveResultTransport trans in lrm.Transports)
      {
        if (trans is FtpTransport)
        {
          chkUseFtp.Checked = true;
          txtFtpPassword.Text = ((FtpTransport)trans).Password;
          // Or-assignment so either transport type alone marks HTML publishing as previously
          // enabled.
          m_bHtmlWasEnabled |= lrm.Enabled;
        }
        if (trans is FileShareTransport)
        {
          chkUseFileShare.Checked = true;
          m_bHtmlWasEnabled |= lrm.Enabled;
        }
      }
      // Called directly so panels and tab icons are synced even when no transport box changed and
      // therefore no CheckedChanged event fired.
      TransportCheckedChanged(null, null);
      // FTP and file-share fields are filled from static settings whether or not those transports
      // are currently in use.
      txtFtpPort.Text = FtpTransport.Port.ToString();
      txtFtpHostName.Text = FtpTransport.HostName;
      txtFtpUsername.Text = FtpTransport.Username;
      txtFtpPath.Text = FtpTransport.RemotePath;
      chkActiveFtp.Checked = FtpTransport.ActiveFtp;
      chkRememberPass.Checked = FtpTransport.RememberPassword;
      txtFileSharePath.Text = FileShareTransport.OutputPath;

      // If no hosted URL is stored yet, a placeholder is shown and the presenter is asked to fetch
      // one; the answer arrives later through SetTournamentUrl.
      if (chkUseHosted.Checked)
      {
        if (string.IsNullOrEmpty(m_pres.Tournament.FTLiveURL))
        {
          txtLiveUrl.Text = Strings.LiveResultsConfigForm_Currently_unavailable;
          m_pres.GetTournamentUrl(HostedLiveResultsDataSerializer.FTLiveURL);
        }
        else
        {
          txtLiveUrl.Text = m_pres.Tournament.FTLiveURL;
        }
      }

      // The team results button appears only if at least one event has the ABC team type.
      butTeamResults.Visible = m_pres.Events.Any(e => e.TeamType == TeamType.ABC);

      lblAltUrl.Text = "";
      txtAltUrl.Text = "";

      // Hide stuff not in use (for now)
      if (!UIPreferences.ShowHtmlLiveResultsTab && !chkUseFileShare.Checked && !chkUseFtp.Checked)
      {
        lblAltUrl.Visible = false;
        txtAltUrl.Visible = false;
        txtAltUrl.Text = "";
        // The removed tab page object still exists, so the handlers that set its ImageIndex keep
        // working.
        tabControl.TabPages.Remove(tabPageClassic);
        panelHostedOptions.Top = chkUseHosted.Top;
        // Forcing hosted on raises TransportCheckedChanged, which enables panelHostedOptions;
        // hiding the box keeps the user from turning it off.
        chkUseHosted.Checked = true;
        chkUseHosted.Visible = false;
      }
    }

    #endregion Constructors

    #region ILiveResultsView Members

    /// <summary>
    /// Presenter callback with the hosted tournament URL; a null or empty URL leaves the current
    /// text, such as the placeholder, unchanged.
    /// </summary>
    public void SetTournamentUrl(string liveUrl)
    {
      // Calls that arrive before the form is shown or after it starts closing are dropped.
      if (IsDisposed || Disposing || !Visible)
        return;

      if (!string.IsNullOrEmpty(liveUrl))
      {
        if (InvokeRequired || txtLiveUrl.InvokeRequired)
        {
          // Invoke blocks the calling thread until the UI thread has set the text.
          Invoke(new Action(() => { txtLiveUrl.Text = liveUrl; }));
        }
        else
        {
          txtLiveUrl.Text = liveUrl;
        }
      }
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Both the red label and the warning picture are wired to this handler.
    /// </summary>
    private void lblImportant_Click(object sender, EventArgs e)
    {
      UIUtil.ShowWarning(Strings.LiveResultsConfigForm_HTMLToBeRemoved);
    }

    private void chkEnablePub_CheckedChanged(object sender, EventArgs e)
    {
      panelEvents.Enabled = chkEnablePub.Checked;
      panelPubTime.Enabled = chkEnablePub.Checked;
      panelEnable.BackColor = chkEnablePub.Checked ? Color.LightGreen : Color.LightCoral;
      tabControl.Enabled = chkEnablePub.Checked;
      butForcePublish.Enabled = chkEnablePub.Checked;
      // Tab icon index 1 is the green dot and 0 the red one; for example publishing on with FTP
      // checked gives the classic tab index 1.
      tabPageClassic.ImageIndex = chkEnablePub.Checked && (chkUseFtp.Checked || chkUseFileShare.Checked) ? 1 : 0;
      tabPageFTLive.ImageIndex = chkEnablePub.Checked && chkUseHosted.Checked ? 1 : 0;
    }

    /// <summary>
    /// ItemCheck fires before the change is applied, so CurrentValue is the old state and NewValue
    /// the new one; a LastPublish other than DateTimeUtil.MinDate marks an event already published.
    /// </summary>
    private void lbEvents_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // If this is unchecking an event that has been published, issue a warning
      FencingEvent evnt = lbEvents.Items[e.Index] as FencingEvent;
      if (evnt != null && !m_bShowedUnpubWarning && evnt.LastPublish != DateTimeUtil.MinDate && e.CurrentValue == CheckState.Checked && e.NewValue == CheckState.Unchecked)
      {
        UIUtil.ShowWarning(Strings.LiveResultsConfigForm_UnpublishWarning);
        m_bShowedUnpubWarning = true;
      }
    }

    /// <summary>
    /// Each SetItemCheckState raises ItemCheck, so the handler above runs for every item.
    /// </summary>
    private void butSelectAll_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < lbEvents.Items.Count; i++)
      {
        lbEvents.SetItemCheckState(i, CheckState.Checked);
      }
    }

    /// <summary>
    /// Unchecking through here also runs lbEvents_ItemCheck, so the unpublish warning can appear
    /// once.
    /// </summary>
    private void butSelectNone_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < lbEvents.Items.Count; i++)
      {
        lbEvents.SetItemCheckState(i, CheckState.Unchecked);
      }
    }

    /// <summary>
    /// Shared by the three transport check boxes and by the constructor with null arguments; it
    /// ignores sender and recomputes everything from the current check states.
    /// </summary>
    private void TransportCheckedChanged(object sender, EventArgs e)
    {
      panelHostedOptions.Enabled = chkUseHosted.Checked;
      panelFtpOptions.Enabled = chkUseFtp.Checked;
      panelFileShareOptions.Enabled = chkUseFileShare.Checked;
      tabPageClassic.ImageIndex = chkEnablePub.Checked && (chkUseFtp.Checked || chkUseFileShare.Checked) ? 1 : 0;
      tabPageFTLive.ImageIndex = chkEnablePub.Checked && chkUseHosted.Checked ? 1 : 0;

      // Depends only on the transport boxes, so after this handler runs the force button no longer
      // reflects chkEnablePub until chkEnablePub_CheckedChanged runs again.
      butForcePublish.Enabled = panelHostedOptions.Enabled || panelFtpOptions.Enabled || panelFileShareOptions.Enabled;
      // Index, navigation and logo options apply only to the HTML transports.
      gbHtmlOptions.Enabled = chkUseFtp.Checked || chkUseFileShare.Checked;
    }

    /// <summary>
    /// Opens the access key page with the client license ID as a query value; any exception from
    /// Process.Start is turned into an error message.
    /// </summary>
    private void butGetAccessKey_Click(object sender, EventArgs e)
    {
      try
      {
        System.Diagnostics.Process.Start("https://www.results-live.example/access/key?id=" + ClientLicenseManager.Instance.ID);
      }
      catch
      {
        UIUtil.ShowError(Strings.MainWindow_UnableToAccessWebsite, @"Website");
      }
    }

    private void butLiveStrips_Click(object sender, EventArgs e)
    {
      using (LiveStreamStripsForm dlg = new LiveStreamStripsForm(m_pres.Tournament))
      {
        dlg.ShowDialog(this);
      }
    }

    /// <summary>
    /// Shows events by their built name; items that are not FencingEvent objects keep the default
    /// text.
    /// </summary>
    private void lbEvents_Format(object sender, ListControlConvertEventArgs e)
    {
      FencingEvent evnt = e.ListItem as FencingEvent;
      if (evnt != null)
      {
        e.Value = EventNameBuilder.Build(evnt);
      }
    }

    /// <summary>
    /// Converts the item into a string for display
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lbOptions_Format(object sender, ListControlConvertEventArgs e)
    {
      // Items are boxed ints, so the unboxing cast requires exact int values; a value not listed
      // here keeps its default text.
      switch ((int)e.ListItem)
      {
        case LiveResultsSettings.ShowClubs:
          e.Value = Strings.General_Clubs;
          break;
        case LiveResultsSettings.ShowDivisions:
          e.Value = Strings.LiveResultsConfigForm_Divisions;
          break;
        case LiveResultsSettings.ShowCountries:
          e.Value = Strings.LiveResultsConfigForm_Countries;
          break;
        case LiveResultsSettings.ShowStrips:
          e.Value = Strings.LiveResultsConfigForm_Strip_numbers;
          break;
        case LiveResultsSettings.ShowTimes:
          e.Value = Strings.LiveResultsConfigForm_Pool_and_bout_times;
          break;
        case LiveResultsSettings.ShowTempPoolResults:
          e.Value = Strings.LiveResultsConfigForm_Temporary_pool_results;
          break;
        case LiveResultsSettings.ShowMemberNums:
          e.Value = Strings.LiveResultsConfigForm_Member_numbers;
          break;
        case LiveResultsSettings.ShowBarcodes:
          e.Value = Strings.LiveResultsConfigForm_Check_in_Barcodes;
          break;
      }
    }

    /// <summary>
    /// Starts the folder picker at the typed path; cancelling leaves the text as it was.
    /// </summary>
    private void butBrowse_Click(object sender, EventArgs e)
    {
      folderBrowserDialog.SelectedPath = txtFileSharePath.Text.Trim();
      if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
      {
        txtFileSharePath.Text = folderBrowserDialog.SelectedPath;
      }
    }

    private void butBrowseLogo_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        txtLogoPath.Text = openFileDialog.FileName;
      }
    }

    private void butTeamResults_Click(object sender, EventArgs e)
    {
      using (ABCResultsSetForm dlg = new ABCResultsSetForm(m_pres.Tournament))
      {
        dlg.ShowDialog();
      }
    }

    /// <summary>
    /// The force-publish dialog gets only the checked events and which transport families are
    /// checked now, even if they have not been saved with OK.
    /// </summary>
    private void butForcePublish_Click(object sender, EventArgs e)
    {
      List<FencingEvent> list = new List<FencingEvent>();
      foreach (FencingEvent evnt in lbEvents.CheckedItems)
      {
        list.Add(evnt);
      }
      using (ForcePublishForm dlg = new ForcePublishForm(m_pres, list, chkUseFtp.Checked || chkUseFileShare.Checked, chkUseHosted.Checked))
      {
        dlg.ShowDialog();
      }
    }

    /// <summary>
    /// Order matters: validate, copy events and settings, rebuild transports, save, then set force
    /// flags and the timer; any early return leaves the dialog open with nothing changed.
    /// </summary>
    private void butOk_Click(object sender, System.EventArgs e)
    {
      // Validation runs only when publishing is enabled, so disabling publishing lets incomplete
      // settings be saved.
      if (chkEnablePub.Checked && !ValidateSettings())
        return;
      
      // Move stuff over to the Presenter
      int i = 0;
      // i tracks the position of each item so GetItemChecked reads the matching check state.
      foreach (var x in lbEvents.Items)
      {
        ((FencingEvent)x).PublishOnLiveResults = lbEvents.GetItemChecked(i);
        ++i;
      }
      // Called after every event's PublishOnLiveResults flag has been set from the list.
      m_pres.Tournament.UpdatePublishedEvents();
      m_pres.LiveResultManager.Enabled = chkEnablePub.Checked;
      LiveResultManager.IncludeIndex = chkIncludeIndex.Checked;
      LiveResultManager.IncludeNav = chkIncludeNav.Checked;
      LiveResultManager.LogoFile = txtLogoPath.Text.Trim();
      // The access key is stored upper-cased and trimmed, for example " ab12cd " becomes "AB12CD".
      LiveResultManager.FTLiveToken = txtToken.Text.ToUpper().Trim();
      LiveResultManager.AltUrl = txtAltUrl.Text.Trim();
      LiveResultManager.UseFTLive = chkUseHosted.Checked;
      LiveResultManager.UseFtp = chkUseFtp.Checked;
      LiveResultManager.UseFileSystem = chkUseFileShare.Checked;
      i = 0;
      // The int loop variable unboxes each option value; its check state turns that single setting
      // on or off.
      foreach (int x in lbOptions.Items)
      {
        LiveResultsSettings.ChangeSingleSetting(m_pres.Tournament, x, lbOptions.GetItemChecked(i));
        ++i;
      }

      // If we don't have divisions, don't show divisions
      if (!m_pres.HasDivisions)
        LiveResultsSettings.ChangeSingleSetting(m_pres.Tournament, LiveResultsSettings.ShowDivisions, false);

      // Don't show check-in barcodes without the server
      if (!AppInitializer.UseServer)
        LiveResultsSettings.ChangeSingleSetting(m_pres.Tournament, LiveResultsSettings.ShowBarcodes, false);

      // Build transports
      var transports = new List<ILiveResultTransport>();
      if(chkUseFtp.Checked)
      {
        // With publishing enabled ValidateSettings has already rejected a bad or zero port, so the
        // fallback only applies when publishing is off.
        uint port;
        // An entry that does not parse keeps the stored port.
        if (!uint.TryParse(txtFtpPort.Text.Trim(), out port))
          port = FtpTransport.Port;
        FtpTransport.HostName = txtFtpHostName.Text.Trim();
        FtpTransport.Port = port;
        FtpTransport.Username = txtFtpUsername.Text.Trim();
        FtpTransport.RemotePath = txtFtpPath.Text.Trim();
        FtpTransport.ActiveFtp = chkActiveFtp.Checked;
        FtpTransport.RememberPassword = chkRememberPass.Checked;
        string password = txtFtpPassword.Text.Trim();
        // The password is stored only when Remember is checked, but the transport built below
        // always gets the typed password for this session.
        if (chkRememberPass.Checked)
        {
          FtpTransport.SetPassword(password);
        }
        else
        {
          FtpTransport.SetPassword("");
        }
        transports.Add(new FtpTransport { Password = password });
      }
      if(chkUseFileShare.Checked)
      {
        FileShareTransport.OutputPath = txtFileSharePath.Text.Trim();
        transports.Add(new FileShareTransport());
        LiveResultManager.UseFileSystem = true;
      }
      // The list is replaced as a whole, so an unchecked transport is dropped.
      m_pres.LiveResultManager.Transports = transports;

      // The force flags and update minutes below are set on the manager after this save.
      m_pres.SaveChanges();

      // Do we need to force publish?
      bool uploadingHTMLNow = m_pres.LiveResultManager.Enabled && (chkUseFtp.Checked || chkUseFileShare.Checked);
      // Example: publishing was off when opened and is now on with FTP checked, so newHTMLUpload
      // is true and the next publish is forced; if it was already on with FTP, only the
      // presenter's ForcePublishHtml can force it.
      bool newHTMLUpload = (!m_bHtmlWasEnabled) && uploadingHTMLNow;
      bool uploadingHLRNow = m_pres.LiveResultManager.Enabled && chkUseHosted.Checked;
      bool newHLRUpload = (!m_bHLRWasEnabled) && uploadingHLRNow;
      m_pres.LiveResultManager.ForceNextPublishHtml = newHTMLUpload || m_pres.ForcePublishHtml;
      m_pres.LiveResultManager.ForceNextPublishHLR = newHLRUpload || m_pres.ForcePublishHLRTournament;

      // Hidden stuff: move timer setting.
      LiveResultManager.LiveResultsUpdateMinutes = (int)udPublishMins.Value;

      // Setting DialogResult closes the modal dialog with OK.
      DialogResult = DialogResult.OK;
    }

    #endregion Event Handlers

    #region Private Methods

    /// <summary>
    /// Validates the settings for a completeness
    /// </summary>
    /// <returns>True if ok to proceed, false otherwise</returns>
    private bool ValidateSettings()
    {
      // Have any events been selected?
      if (lbEvents.CheckedItems.Count == 0 && !UIUtil.ShowYesNoPrompt(Strings.LiveResultsConfigForm_NoEvents, Strings.LiveResultsConfigForm_LiveResults, true))
        return false;

      // Must publish to one service or the other
      if (!chkUseFileShare.Checked && !chkUseFtp.Checked && !chkUseHosted.Checked)
      {
        UIUtil.ShowWarning(Strings.LiveResultsConfigForm_SelectMethod);
        return false;
      }

      // If they want to use the hosted service, they must have a token
      if (chkUseHosted.Checked && string.IsNullOrWhiteSpace(txtToken.Text))
      {
        UIUtil.ShowWarning(Strings.LiveResultsConfigForm_NoAccessKey);
        return false;
      }

      // Check for default token
      if (chkUseHosted.Checked && txtToken.Text.Trim().ToUpper() == "XXXXXXXX")
      {
        UIUtil.ShowWarning(Strings.LiveResultsConfigForm_InvalidAccessKey);
        return false;
      }

      // If they want to use the hosted service, they must have tournament city and country set
      if (chkUseHosted.Checked)
      {
        // Loops until city, country and, for USA, state are all present, or the user cancels;
        // values from the location form are written to the tournament before the next check, so an
        // incomplete entry prompts again.
        bool ok = false;
        do
        {
          bool hasCity = !string.IsNullOrWhiteSpace(m_pres.Tournament.City);
          bool hasCountry = m_pres.Tournament.Country != null;
          // Example: country USA with a blank state fails the check, while another country with a
          // blank state passes.
          bool usState = hasCountry && m_pres.Tournament.Country.Abbreviation == "USA";
          bool hasState = !string.IsNullOrWhiteSpace(m_pres.Tournament.State);
          if (!hasCity || !hasCountry || (usState && !hasState))
          {
            UIUtil.ShowWarning(Strings.LiveResultsConfigForm_You_must_provide_complete_location_information_for_your_tournament_when_using_ValneTix_Live_);
            using (TournamentLocationForm dlg = new TournamentLocationForm(m_pres.Tournament, m_pres.OnGetCountries()))
            {
              if (dlg.ShowDialog(this) == DialogResult.Cancel)
              {
                return false;
              }
              m_pres.Tournament.City = dlg.City;
              m_pres.Tournament.State = dlg.State;
              m_pres.Tournament.Country = dlg.Country;
            }
          }
          else
          {
            ok = true;
          }
        } while (!ok);
      }

      // If they want to use their own URL, it must be https
      if (chkUseHosted.Checked && !string.IsNullOrWhiteSpace(txtAltUrl.Text) && !txtAltUrl.Text.Trim().ToLower().StartsWith("https://", StringComparison.Ordinal))
      {
        // Blank is allowed; otherwise the lower-cased text must begin with the https scheme, so
        // mixed-case input is accepted.
        UIUtil.ShowWarning(Strings.LiveResultsConfigForm_NotHttps);
        return false;
      }

      // If they want to use FTP then the port and host name must be valid
      if (chkUseFtp.Checked)
      {
        uint port;
        // uint parsing rejects negative and non-numeric input, and zero is rejected explicitly.
        if (!uint.TryParse(txtFtpPort.Text.Trim(), out port) || port == 0)
        {
          UIUtil.ShowWarning(Strings.LiveResultsConfigForm_InvalidPort);
          return false;
        }
        if (string.IsNullOrWhiteSpace(txtFtpHostName.Text))
        {
          UIUtil.ShowWarning(Strings.LiveResultsConfigForm_NoHostName);
          return false;
        }
      }

      // If they want file share then the path must be valid
      if (chkUseFileShare.Checked)
      {
        // The folder must exist when OK is pressed; a blank path fails this check.
        if (!Directory.Exists(txtFileSharePath.Text.Trim()))
        {
          UIUtil.ShowWarning(Strings.LiveResultsConfigForm_InvalidPath);
          return false;
        }
      }
      return true;
    }

    #endregion Private Methods

    #region Dispose handling

    /// <summary>
    /// Disposes the components container, which owns the image list and tool tip, before the base
    /// form cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose handling

    #region Component Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Button butCancel;
    private System.Windows.Forms.CheckBox chkEnablePub;
    private System.Windows.Forms.Label label2;
    /// <summary>
    /// Holds FencingEvent objects whose check state mirrors PublishOnLiveResults.
    /// </summary>
    private ValneTix.UI.Controls.CheckedListBoxWithMenu lbEvents;
    private System.Windows.Forms.CheckBox chkUseFileShare;
    private System.Windows.Forms.CheckBox chkUseFtp;
    private System.Windows.Forms.Button butBrowse;
    private System.Windows.Forms.TextBox txtFileSharePath;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private System.Windows.Forms.TextBox txtFtpUsername;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox txtFtpPath;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox txtFtpPassword;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Panel panelFtpOptions;
    private System.Windows.Forms.Panel panelFileShareOptions;
    private System.Windows.Forms.Panel panelEvents;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.TextBox txtFtpPort;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.TextBox txtFtpHostName;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    /// <summary>
    /// Limited to 1 through 120 minutes with a default of 5 by InitializeComponent.
    /// </summary>
    private System.Windows.Forms.NumericUpDown udPublishMins;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.CheckBox chkIncludeIndex;
    private System.Windows.Forms.CheckBox chkActiveFtp;
    private System.Windows.Forms.CheckBox chkIncludeNav;
    private System.Windows.Forms.CheckBox chkRememberPass;
    private System.Windows.Forms.Button butSelectNone;
    private System.Windows.Forms.Button butSelectAll;
    private System.Windows.Forms.Button butBrowseLogo;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox txtLogoPath;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
    private System.Windows.Forms.Panel panelHostedOptions;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.TextBox txtToken;
    private System.Windows.Forms.CheckBox chkUseHosted;
    /// <summary>
    /// Holds boxed int setting constants rather than strings.
    /// </summary>
    private ValneTix.UI.Controls.CheckedListBoxWithMenu lbOptions;
    private System.Windows.Forms.TextBox txtLiveUrl;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPageFTLive;
    private System.Windows.Forms.TabPage tabPageClassic;
    private System.Windows.Forms.GroupBox gbHtmlOptions;
    private System.Windows.Forms.Button butGetAccessKey;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Panel panelEnable;
    private System.Windows.Forms.Panel panelPubTime;
    private System.Windows.Forms.Button butForcePublish;
    /// <summary>
    /// Index 0 is the red dot and 1 the green dot; the tab ImageIndex values set in the handlers
    /// rely on this order.
    /// </summary>
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.TextBox txtAltUrl;
    private System.Windows.Forms.Label lblAltUrl;
    private System.Windows.Forms.PictureBox bmpWarn;
    private System.Windows.Forms.Label lblImportant;
    private System.Windows.Forms.Button butLiveStrips;
    private System.Windows.Forms.Button butTeamResults;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveResultsConfigForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.chkEnablePub = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbEvents = new ValneTix.UI.Controls.CheckedListBoxWithMenu();
            this.panelFileShareOptions = new System.Windows.Forms.Panel();
            this.butBrowse = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFileSharePath = new System.Windows.Forms.TextBox();
            this.panelFtpOptions = new System.Windows.Forms.Panel();
            this.chkRememberPass = new System.Windows.Forms.CheckBox();
            this.chkActiveFtp = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtFtpPort = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtFtpHostName = new System.Windows.Forms.TextBox();
            this.txtFtpPath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFtpUsername = new System.Windows.Forms.TextBox();
            this.txtFtpPassword = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.chkUseFileShare = new System.Windows.Forms.CheckBox();
            this.chkUseFtp = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.panelEvents = new System.Windows.Forms.Panel();
            this.lbOptions = new ValneTix.UI.Controls.CheckedListBoxWithMenu();
            this.butSelectNone = new System.Windows.Forms.Button();
            this.butSelectAll = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.chkIncludeIndex = new System.Windows.Forms.CheckBox();
            this.panelHostedOptions = new System.Windows.Forms.Panel();
            this.txtAltUrl = new System.Windows.Forms.TextBox();
            this.lblAltUrl = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.butGetAccessKey = new System.Windows.Forms.Button();
            this.txtLiveUrl = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.butLiveStrips = new System.Windows.Forms.Button();
            this.chkUseHosted = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.udPublishMins = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.chkIncludeNav = new System.Windows.Forms.CheckBox();
            this.butBrowseLogo = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.txtLogoPath = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageFTLive = new System.Windows.Forms.TabPage();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPageClassic = new System.Windows.Forms.TabPage();
            this.bmpWarn = new System.Windows.Forms.PictureBox();
            this.lblImportant = new System.Windows.Forms.Label();
            this.panelPubTime = new System.Windows.Forms.Panel();
            this.gbHtmlOptions = new System.Windows.Forms.GroupBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelEnable = new System.Windows.Forms.Panel();
            this.butForcePublish = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butTeamResults = new System.Windows.Forms.Button();
            this.panelFileShareOptions.SuspendLayout();
            this.panelFtpOptions.SuspendLayout();
            this.panelEvents.SuspendLayout();
            this.panelHostedOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPublishMins)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageFTLive.SuspendLayout();
            this.tabPageClassic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmpWarn)).BeginInit();
            this.panelPubTime.SuspendLayout();
            this.gbHtmlOptions.SuspendLayout();
            this.panelEnable.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.toolTip1.SetToolTip(this.butOk, resources.GetString("butOk.ToolTip"));
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.toolTip1.SetToolTip(this.butCancel, resources.GetString("butCancel.ToolTip"));
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // chkEnablePub
            // 
            resources.ApplyResources(this.chkEnablePub, "chkEnablePub");
            this.chkEnablePub.Name = "chkEnablePub";
            this.toolTip1.SetToolTip(this.chkEnablePub, resources.GetString("chkEnablePub.ToolTip"));
            this.chkEnablePub.UseVisualStyleBackColor = true;
            this.chkEnablePub.CheckedChanged += new System.EventHandler(this.chkEnablePub_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // lbEvents
            // 
            resources.ApplyResources(this.lbEvents, "lbEvents");
            this.lbEvents.CheckOnClick = true;
            this.lbEvents.FormattingEnabled = true;
            this.lbEvents.Name = "lbEvents";
            this.toolTip1.SetToolTip(this.lbEvents, resources.GetString("lbEvents.ToolTip"));
            this.lbEvents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbEvents_ItemCheck);
            this.lbEvents.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbEvents_Format);
            // 
            // panelFileShareOptions
            // 
            resources.ApplyResources(this.panelFileShareOptions, "panelFileShareOptions");
            this.panelFileShareOptions.Controls.Add(this.butBrowse);
            this.panelFileShareOptions.Controls.Add(this.label4);
            this.panelFileShareOptions.Controls.Add(this.txtFileSharePath);
            this.panelFileShareOptions.Name = "panelFileShareOptions";
            this.toolTip1.SetToolTip(this.panelFileShareOptions, resources.GetString("panelFileShareOptions.ToolTip"));
            // 
            // butBrowse
            // 
            resources.ApplyResources(this.butBrowse, "butBrowse");
            this.butBrowse.Name = "butBrowse";
            this.toolTip1.SetToolTip(this.butBrowse, resources.GetString("butBrowse.ToolTip"));
            this.butBrowse.UseVisualStyleBackColor = true;
            this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // txtFileSharePath
            // 
            resources.ApplyResources(this.txtFileSharePath, "txtFileSharePath");
            this.txtFileSharePath.Name = "txtFileSharePath";
            this.toolTip1.SetToolTip(this.txtFileSharePath, resources.GetString("txtFileSharePath.ToolTip"));
            // 
            // panelFtpOptions
            // 
            resources.ApplyResources(this.panelFtpOptions, "panelFtpOptions");
            this.panelFtpOptions.Controls.Add(this.chkRememberPass);
            this.panelFtpOptions.Controls.Add(this.chkActiveFtp);
            this.panelFtpOptions.Controls.Add(this.label10);
            this.panelFtpOptions.Controls.Add(this.txtFtpPort);
            this.panelFtpOptions.Controls.Add(this.label9);
            this.panelFtpOptions.Controls.Add(this.txtFtpHostName);
            this.panelFtpOptions.Controls.Add(this.txtFtpPath);
            this.panelFtpOptions.Controls.Add(this.label7);
            this.panelFtpOptions.Controls.Add(this.txtFtpUsername);
            this.panelFtpOptions.Controls.Add(this.txtFtpPassword);
            this.panelFtpOptions.Controls.Add(this.label6);
            this.panelFtpOptions.Controls.Add(this.label5);
            this.panelFtpOptions.Name = "panelFtpOptions";
            this.toolTip1.SetToolTip(this.panelFtpOptions, resources.GetString("panelFtpOptions.ToolTip"));
            // 
            // chkRememberPass
            // 
            resources.ApplyResources(this.chkRememberPass, "chkRememberPass");
            this.chkRememberPass.Name = "chkRememberPass";
            this.toolTip1.SetToolTip(this.chkRememberPass, resources.GetString("chkRememberPass.ToolTip"));
            this.chkRememberPass.UseVisualStyleBackColor = true;
            // 
            // chkActiveFtp
            // 
            resources.ApplyResources(this.chkActiveFtp, "chkActiveFtp");
            this.chkActiveFtp.Name = "chkActiveFtp";
            this.toolTip1.SetToolTip(this.chkActiveFtp, resources.GetString("chkActiveFtp.ToolTip"));
            this.chkActiveFtp.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.toolTip1.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // txtFtpPort
            // 
            resources.ApplyResources(this.txtFtpPort, "txtFtpPort");
            this.txtFtpPort.Name = "txtFtpPort";
            this.toolTip1.SetToolTip(this.txtFtpPort, resources.GetString("txtFtpPort.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.toolTip1.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // txtFtpHostName
            // 
            resources.ApplyResources(this.txtFtpHostName, "txtFtpHostName");
            this.txtFtpHostName.Name = "txtFtpHostName";
            this.toolTip1.SetToolTip(this.txtFtpHostName, resources.GetString("txtFtpHostName.ToolTip"));
            // 
            // txtFtpPath
            // 
            resources.ApplyResources(this.txtFtpPath, "txtFtpPath");
            this.txtFtpPath.Name = "txtFtpPath";
            this.toolTip1.SetToolTip(this.txtFtpPath, resources.GetString("txtFtpPath.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // txtFtpUsername
            // 
            resources.ApplyResources(this.txtFtpUsername, "txtFtpUsername");
            this.txtFtpUsername.Name = "txtFtpUsername";
            this.toolTip1.SetToolTip(this.txtFtpUsername, resources.GetString("txtFtpUsername.ToolTip"));
            // 
            // txtFtpPassword
            // 
            resources.ApplyResources(this.txtFtpPassword, "txtFtpPassword");
            this.txtFtpPassword.Name = "txtFtpPassword";
            this.toolTip1.SetToolTip(this.txtFtpPassword, resources.GetString("txtFtpPassword.ToolTip"));
            this.txtFtpPassword.UseSystemPasswordChar = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // chkUseFileShare
            // 
            resources.ApplyResources(this.chkUseFileShare, "chkUseFileShare");
            this.chkUseFileShare.Name = "chkUseFileShare";
            this.toolTip1.SetToolTip(this.chkUseFileShare, resources.GetString("chkUseFileShare.ToolTip"));
            this.chkUseFileShare.UseVisualStyleBackColor = true;
            this.chkUseFileShare.CheckedChanged += new System.EventHandler(this.TransportCheckedChanged);
            // 
            // chkUseFtp
            // 
            resources.ApplyResources(this.chkUseFtp, "chkUseFtp");
            this.chkUseFtp.Name = "chkUseFtp";
            this.toolTip1.SetToolTip(this.chkUseFtp, resources.GetString("chkUseFtp.ToolTip"));
            this.chkUseFtp.UseVisualStyleBackColor = true;
            this.chkUseFtp.CheckedChanged += new System.EventHandler(this.TransportCheckedChanged);
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            // 
            // panelEvents
            // 
            resources.ApplyResources(this.panelEvents, "panelEvents");
            this.panelEvents.Controls.Add(this.lbOptions);
            this.panelEvents.Controls.Add(this.butSelectNone);
            this.panelEvents.Controls.Add(this.butSelectAll);
            this.panelEvents.Controls.Add(this.label11);
            this.panelEvents.Controls.Add(this.lbEvents);
            this.panelEvents.Controls.Add(this.label2);
            this.panelEvents.Name = "panelEvents";
            this.toolTip1.SetToolTip(this.panelEvents, resources.GetString("panelEvents.ToolTip"));
            // 
            // lbOptions
            // 
            resources.ApplyResources(this.lbOptions, "lbOptions");
            this.lbOptions.CheckOnClick = true;
            this.lbOptions.FormattingEnabled = true;
            this.lbOptions.Name = "lbOptions";
            this.toolTip1.SetToolTip(this.lbOptions, resources.GetString("lbOptions.ToolTip"));
            this.lbOptions.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbOptions_Format);
            // 
            // butSelectNone
            // 
            resources.ApplyResources(this.butSelectNone, "butSelectNone");
            this.butSelectNone.Name = "butSelectNone";
            this.toolTip1.SetToolTip(this.butSelectNone, resources.GetString("butSelectNone.ToolTip"));
            this.butSelectNone.UseVisualStyleBackColor = true;
            this.butSelectNone.Click += new System.EventHandler(this.butSelectNone_Click);
            // 
            // butSelectAll
            // 
            resources.ApplyResources(this.butSelectAll, "butSelectAll");
            this.butSelectAll.Name = "butSelectAll";
            this.toolTip1.SetToolTip(this.butSelectAll, resources.GetString("butSelectAll.ToolTip"));
            this.butSelectAll.UseVisualStyleBackColor = true;
            this.butSelectAll.Click += new System.EventHandler(this.butSelectAll_Click);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.toolTip1.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // chkIncludeIndex
            // 
            resources.ApplyResources(this.chkIncludeIndex, "chkIncludeIndex");
            this.chkIncludeIndex.Name = "chkIncludeIndex";
            this.toolTip1.SetToolTip(this.chkIncludeIndex, resources.GetString("chkIncludeIndex.ToolTip"));
            this.chkIncludeIndex.UseVisualStyleBackColor = true;
            // 
            // panelHostedOptions
            // 
            resources.ApplyResources(this.panelHostedOptions, "panelHostedOptions");
            this.panelHostedOptions.Controls.Add(this.txtAltUrl);
            this.panelHostedOptions.Controls.Add(this.lblAltUrl);
            this.panelHostedOptions.Controls.Add(this.txtToken);
            this.panelHostedOptions.Controls.Add(this.butGetAccessKey);
            this.panelHostedOptions.Controls.Add(this.txtLiveUrl);
            this.panelHostedOptions.Controls.Add(this.label3);
            this.panelHostedOptions.Controls.Add(this.label15);
            this.panelHostedOptions.Name = "panelHostedOptions";
            this.toolTip1.SetToolTip(this.panelHostedOptions, resources.GetString("panelHostedOptions.ToolTip"));
            // 
            // txtAltUrl
            // 
            resources.ApplyResources(this.txtAltUrl, "txtAltUrl");
            this.txtAltUrl.Name = "txtAltUrl";
            this.toolTip1.SetToolTip(this.txtAltUrl, resources.GetString("txtAltUrl.ToolTip"));
            // 
            // lblAltUrl
            // 
            resources.ApplyResources(this.lblAltUrl, "lblAltUrl");
            this.lblAltUrl.Name = "lblAltUrl";
            this.toolTip1.SetToolTip(this.lblAltUrl, resources.GetString("lblAltUrl.ToolTip"));
            // 
            // txtToken
            // 
            resources.ApplyResources(this.txtToken, "txtToken");
            this.txtToken.Name = "txtToken";
            this.toolTip1.SetToolTip(this.txtToken, resources.GetString("txtToken.ToolTip"));
            // 
            // butGetAccessKey
            // 
            resources.ApplyResources(this.butGetAccessKey, "butGetAccessKey");
            this.butGetAccessKey.Name = "butGetAccessKey";
            this.toolTip1.SetToolTip(this.butGetAccessKey, resources.GetString("butGetAccessKey.ToolTip"));
            this.butGetAccessKey.UseVisualStyleBackColor = true;
            this.butGetAccessKey.Click += new System.EventHandler(this.butGetAccessKey_Click);
            // 
            // txtLiveUrl
            // 
            resources.ApplyResources(this.txtLiveUrl, "txtLiveUrl");
            this.txtLiveUrl.Name = "txtLiveUrl";
            this.txtLiveUrl.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtLiveUrl, resources.GetString("txtLiveUrl.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            this.toolTip1.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // butLiveStrips
            // 
            resources.ApplyResources(this.butLiveStrips, "butLiveStrips");
            this.butLiveStrips.Name = "butLiveStrips";
            this.toolTip1.SetToolTip(this.butLiveStrips, resources.GetString("butLiveStrips.ToolTip"));
            this.butLiveStrips.UseVisualStyleBackColor = true;
            this.butLiveStrips.Click += new System.EventHandler(this.butLiveStrips_Click);
            // 
            // chkUseHosted
            // 
            resources.ApplyResources(this.chkUseHosted, "chkUseHosted");
            this.chkUseHosted.Name = "chkUseHosted";
            this.toolTip1.SetToolTip(this.chkUseHosted, resources.GetString("chkUseHosted.ToolTip"));
            this.chkUseHosted.UseVisualStyleBackColor = true;
            this.chkUseHosted.CheckedChanged += new System.EventHandler(this.TransportCheckedChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.toolTip1.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // udPublishMins
            // 
            resources.ApplyResources(this.udPublishMins, "udPublishMins");
            this.udPublishMins.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.udPublishMins.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udPublishMins.Name = "udPublishMins";
            this.toolTip1.SetToolTip(this.udPublishMins, resources.GetString("udPublishMins.ToolTip"));
            this.udPublishMins.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            this.toolTip1.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // chkIncludeNav
            // 
            resources.ApplyResources(this.chkIncludeNav, "chkIncludeNav");
            this.chkIncludeNav.Name = "chkIncludeNav";
            this.toolTip1.SetToolTip(this.chkIncludeNav, resources.GetString("chkIncludeNav.ToolTip"));
            this.chkIncludeNav.UseVisualStyleBackColor = true;
            // 
            // butBrowseLogo
            // 
            resources.ApplyResources(this.butBrowseLogo, "butBrowseLogo");
            this.butBrowseLogo.Name = "butBrowseLogo";
            this.toolTip1.SetToolTip(this.butBrowseLogo, resources.GetString("butBrowseLogo.ToolTip"));
            this.butBrowseLogo.UseVisualStyleBackColor = true;
            this.butBrowseLogo.Click += new System.EventHandler(this.butBrowseLogo_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.toolTip1.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // txtLogoPath
            // 
            resources.ApplyResources(this.txtLogoPath, "txtLogoPath");
            this.txtLogoPath.Name = "txtLogoPath";
            this.toolTip1.SetToolTip(this.txtLogoPath, resources.GetString("txtLogoPath.ToolTip"));
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.RestoreDirectory = true;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageFTLive);
            this.tabControl.Controls.Add(this.tabPageClassic);
            this.tabControl.ImageList = this.imageList;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabControl, resources.GetString("tabControl.ToolTip"));
            // 
            // tabPageFTLive
            // 
            resources.ApplyResources(this.tabPageFTLive, "tabPageFTLive");
            this.tabPageFTLive.Controls.Add(this.label18);
            this.tabPageFTLive.Controls.Add(this.panelHostedOptions);
            this.tabPageFTLive.Controls.Add(this.chkUseHosted);
            this.tabPageFTLive.Name = "tabPageFTLive";
            this.toolTip1.SetToolTip(this.tabPageFTLive, resources.GetString("tabPageFTLive.ToolTip"));
            this.tabPageFTLive.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.label18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label18.Name = "label18";
            this.toolTip1.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // tabPageClassic
            // 
            resources.ApplyResources(this.tabPageClassic, "tabPageClassic");
            this.tabPageClassic.Controls.Add(this.bmpWarn);
            this.tabPageClassic.Controls.Add(this.lblImportant);
            this.tabPageClassic.Controls.Add(this.panelPubTime);
            this.tabPageClassic.Controls.Add(this.gbHtmlOptions);
            this.tabPageClassic.Controls.Add(this.panelFileShareOptions);
            this.tabPageClassic.Controls.Add(this.chkUseFtp);
            this.tabPageClassic.Controls.Add(this.panelFtpOptions);
            this.tabPageClassic.Controls.Add(this.chkUseFileShare);
            this.tabPageClassic.Name = "tabPageClassic";
            this.toolTip1.SetToolTip(this.tabPageClassic, resources.GetString("tabPageClassic.ToolTip"));
            this.tabPageClassic.UseVisualStyleBackColor = true;
            // 
            // bmpWarn
            // 
            resources.ApplyResources(this.bmpWarn, "bmpWarn");
            this.bmpWarn.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.bmpWarn.Name = "bmpWarn";
            this.bmpWarn.TabStop = false;
            this.toolTip1.SetToolTip(this.bmpWarn, resources.GetString("bmpWarn.ToolTip"));
            this.bmpWarn.Click += new System.EventHandler(this.lblImportant_Click);
            // 
            // lblImportant
            // 
            resources.ApplyResources(this.lblImportant, "lblImportant");
            this.lblImportant.ForeColor = System.Drawing.Color.Red;
            this.lblImportant.Name = "lblImportant";
            this.toolTip1.SetToolTip(this.lblImportant, resources.GetString("lblImportant.ToolTip"));
            this.lblImportant.Click += new System.EventHandler(this.lblImportant_Click);
            // 
            // panelPubTime
            // 
            resources.ApplyResources(this.panelPubTime, "panelPubTime");
            this.panelPubTime.BackColor = System.Drawing.Color.LemonChiffon;
            this.panelPubTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPubTime.Controls.Add(this.udPublishMins);
            this.panelPubTime.Controls.Add(this.label12);
            this.panelPubTime.Controls.Add(this.label13);
            this.panelPubTime.Name = "panelPubTime";
            this.toolTip1.SetToolTip(this.panelPubTime, resources.GetString("panelPubTime.ToolTip"));
            // 
            // gbHtmlOptions
            // 
            resources.ApplyResources(this.gbHtmlOptions, "gbHtmlOptions");
            this.gbHtmlOptions.Controls.Add(this.chkIncludeNav);
            this.gbHtmlOptions.Controls.Add(this.chkIncludeIndex);
            this.gbHtmlOptions.Controls.Add(this.butBrowseLogo);
            this.gbHtmlOptions.Controls.Add(this.txtLogoPath);
            this.gbHtmlOptions.Controls.Add(this.label8);
            this.gbHtmlOptions.Name = "gbHtmlOptions";
            this.gbHtmlOptions.TabStop = false;
            this.toolTip1.SetToolTip(this.gbHtmlOptions, resources.GetString("gbHtmlOptions.ToolTip"));
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "redDot.png");
            this.imageList.Images.SetKeyName(1, "greenDot.png");
            // 
            // panelEnable
            // 
            resources.ApplyResources(this.panelEnable, "panelEnable");
            this.panelEnable.BackColor = System.Drawing.Color.LightCoral;
            this.panelEnable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEnable.Controls.Add(this.chkEnablePub);
            this.panelEnable.Name = "panelEnable";
            this.toolTip1.SetToolTip(this.panelEnable, resources.GetString("panelEnable.ToolTip"));
            // 
            // butForcePublish
            // 
            resources.ApplyResources(this.butForcePublish, "butForcePublish");
            this.butForcePublish.Name = "butForcePublish";
            this.toolTip1.SetToolTip(this.butForcePublish, resources.GetString("butForcePublish.ToolTip"));
            this.butForcePublish.UseVisualStyleBackColor = true;
            this.butForcePublish.Click += new System.EventHandler(this.butForcePublish_Click);
            // 
            // butTeamResults
            // 
            resources.ApplyResources(this.butTeamResults, "butTeamResults");
            this.butTeamResults.Name = "butTeamResults";
            this.toolTip1.SetToolTip(this.butTeamResults, resources.GetString("butTeamResults.ToolTip"));
            this.butTeamResults.UseVisualStyleBackColor = true;
            this.butTeamResults.Click += new System.EventHandler(this.butTeamResults_Click);
            // 
            // LiveResultsConfigForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butTeamResults);
            this.Controls.Add(this.butLiveStrips);
            this.Controls.Add(this.butForcePublish);
            this.Controls.Add(this.panelEnable);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelEvents);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LiveResultsConfigForm";
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.panelFileShareOptions.ResumeLayout(false);
            this.panelFileShareOptions.PerformLayout();
            this.panelFtpOptions.ResumeLayout(false);
            this.panelFtpOptions.PerformLayout();
            this.panelEvents.ResumeLayout(false);
            this.panelEvents.PerformLayout();
            this.panelHostedOptions.ResumeLayout(false);
            this.panelHostedOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPublishMins)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageFTLive.ResumeLayout(false);
            this.tabPageFTLive.PerformLayout();
            this.tabPageClassic.ResumeLayout(false);
            this.tabPageClassic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmpWarn)).EndInit();
            this.panelPubTime.ResumeLayout(false);
            this.panelPubTime.PerformLayout();
            this.gbHtmlOptions.ResumeLayout(false);
            this.gbHtmlOptions.PerformLayout();
            this.panelEnable.ResumeLayout(false);
            this.panelEnable.PerformLayout();
            this.ResumeLayout(false);

    }
    #endregion Component Designer generated code

  }
}
