/*
 * Shows a dialog for picking raster, vector and model resources through one list control per type
 * (each on its own tab) and a scene rectangle selector drawn over the scene bitmap. The
 * constructor runs InitializeEnvironment to sort elements into local and remote-newer sets, then
 * builds the lists, refreshes the labels and finally applies InitializeGUI for the chosen
 * environment. Any size change in a list calls back into UpdateSizeLabels. That method recomputes
 * the totals, checks the quota and free disk space, and redraws the rectangles. A rectangle change
 * in the selector pushes new elements of interest into every list. The caller reads the getters
 * and the DialogResult, which is OK, Cancel or Abort.
 */
using System.Collections.Generic;
using ManagedUtils;
using ResourceManager;
using CLIWrappers;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using SceneRectSelector;

namespace ResourceSelector
{
  public partial class ResourceSelectorForm : Form
  {
    /// <summary>
    /// Source of every resource and element query made by this form.
    /// </summary>
    private ResourceManager.ResourceManager m_rm;
    /// <summary>
    /// Holds a list control for each entry in resourceTypes, including types that got no tab, so
    /// the getters and SelectRectangles can index any type.
    /// </summary>
    private Dictionary<ResourceType, ResourceListControl> m_list;
    private SceneRectSelector.SceneRectSelector m_rectSelector;
    /// <summary>
    /// Drives the branches in InitializeEnvironment, InitializeGUI, UpdateSizeLabels,
    /// NotifyResourceSelectionChange and buttonDeleteSession_Click.
    /// </summary>
    private ResourceSelectionEnvironment m_env;
    /// <summary>
    /// Filled only by InitializeEnvironment, and only in the Viewer, DownloadSessionViewer and
    /// Downloader environments; it stays empty otherwise.
    /// </summary>
    private IList<ResourceElement> m_localElements;
    /// <summary>
    /// Filled only in the Downloader environment, with elements whose local counterpart compares as
    /// older or newer.
    /// </summary>
    private IList<ResourceElement> m_remoteNewerElements;
    /// <summary>
    /// Fixes the iteration order for building tabs and for concatenating results in the getters.
    /// </summary>
    private ResourceType[] resourceTypes = new ResourceType[] { ResourceType.Raster, ResourceType.Vector , ResourceType.Model};
    /// <summary>
    /// Set only by SetUserDownloadQuota; UpdateSizeLabels compares DownloadSize against the
    /// available amount only while this is true.
    /// </summary>
    private bool m_userQuotaActive = false;
    private long m_userQuotaAvailable = 0;
    private bool m_hasResources = false;
    
    /// <summary>
    /// Throws FileNotFoundException before any control is created if the scene folder is missing.
    /// </summary>
    public ResourceSelectorForm(ResourceManager.ResourceManager rm, ResourceSelectionEnvironment env)
    {
      // fail if scene folder does not exists
      if (!Directory.Exists(SceneI.GetScenePath()))
        throw new FileNotFoundException("scene folder does not exists");
      // Must come before the text assignments below, because the controls are created here.
      InitializeComponent();
      this.Text = Messages.Messages.Instance.Get(805);
      buttonCancel.Text = Messages.Messages.Instance.Get(440);
      m_rm = rm;
      m_env = env;
      m_localElements = new List<ResourceElement>();
      m_remoteNewerElements = new List<ResourceElement>();

      // Runs before the list controls query resources, so any elem.Remove() calls made here happen
      // before the lists are populated; the two element lists must already exist.
      InitializeEnvironment();
      // Every list control gets this callback, so a change of selection in any tab re-runs the
      // size checks and the redraw.
      ResourceListControl.SizeChangeDelegate dataChanged = new ResourceListControl.SizeChangeDelegate(this.UpdateSizeLabels);
      m_list = new Dictionary<ResourceType, ResourceListControl>();
      // The selector calls NotifyRectChange whenever its rectangle changes.
      m_rectSelector = new SceneRectSelector.SceneRectSelector(new SceneRectSelector.SceneRectSelector.RectChangeDelegate(this.NotifyRectChange));
      panelRect.Controls.Add(m_rectSelector.Control);
      m_rectSelector.SetBitmapFromSceneFolder(SceneI.GetScenePath());
      // populate lists and add to tab control if needed
      foreach (ResourceType type in resourceTypes)
      {
        // A list control is created even for an empty type, so m_list always has all three keys.
        var resources = m_rm.QueryResources(type);
        m_list[type] = new ResourceListControl(resources, dataChanged, env);
        m_list[type].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        m_list[type].Dock = DockStyle.Fill;
        // Types with no resources get no tab, and vector resources get a tab only in Fragmenter;
        // m_hasResources stays false when nothing was added.
        if (resources.Count != 0)
        {
          // vector resources are only listed in Fragmenter
          if (m_env != ResourceSelectionEnvironment.Fragmenter
            && type == ResourceType.Vector)
            continue;
          // The tab caption must stay equal to GetResourceString(type), because
          // NotifyResourceSelectionChange finds the active type by comparing against this text.
          TabPage newPage = new TabPage(ResourceManager.ResourceManager.GetResourceString(type));
          newPage.Controls.Add(m_list[type]);
          tabControl.TabPages.Add(newPage);
          m_hasResources = true;
        }
      }

      // The first pass sets the labels and the OK button state before InitializeGUI hides or
      // relabels controls for the environment.
      UpdateSizeLabels();
      // adjust for environment
      InitializeGUI();

      this.StartPosition = FormStartPosition.CenterScreen;
    }

    /// <summary>
    /// True once at least one tab was added; a caller can skip showing the dialog when it is false.
    /// </summary>
    public bool HasResources
    {
      get { return m_hasResources; }
    }

    /// <summary>
    /// Concatenates the checked resources of all three lists in resourceTypes order, including
    /// lists that have no visible tab.
    /// </summary>
    public IList<Resource> GetSelectedResources()
    {
      List<Resource> selectedResources = new List<Resource>();
      foreach (ResourceType type in resourceTypes)
        selectedResources.AddRange(m_list[type].GetCheckedResources());
      return selectedResources;
    }

    public IList<ResourceElement> GetSelectedElements()
    {
      List<ResourceElement> selectedElements = new List<ResourceElement>();
      foreach (ResourceType type in resourceTypes)
        selectedElements.AddRange(m_list[type].GetSelectedElements());
      return selectedElements;
    }

    public IList<String> GetSelectedFiles()
    {
      List<String> selectedFiles = new List<String>();
      foreach (ResourceType type in resourceTypes)
        selectedFiles.AddRange(m_list[type].GetSelectedFiles());
      return selectedFiles;
    }

    /// <summary>
    /// Gathers the compressed-file UUIDs of the selected items in each list, using the same order
    /// as the other getters.
    /// </summary>
    public IList<Guid> GetSelectedCompressedFilesUUID()
    {
      List<Guid> selectedFiles = new List<Guid>();
      foreach (ResourceType type in resourceTypes)
        selectedFiles.AddRange(m_list[type].GetSelectedCompressedFilesUUID());
      return selectedFiles;
    }

    /// <summary>
    /// Recomputed on every read by summing each list's uncompressed selection size;
    /// UpdateSizeLabels reads it several times per call.
    /// </summary>
    public long DiskSize
    {
      get {
        long size = 0;
        foreach (ResourceType type in m_list.Keys)
        {
          size += m_list[type].GetSelectionSize();
        }
        return size;
      }
    }

    /// <summary>
    /// Like DiskSize, but sums the compressed sizes, which are what the quota check compares.
    /// </summary>
    public long DownloadSize
    {
      get
      {
        long size = 0;
        foreach (ResourceType type in m_list.Keys)
        {
          size += m_list[type].GetSelectionSizeCompressed();
        }
        return size;
      }
    }

    /// <summary>
    /// Counts only the raster list, so together with DownloadSizeModel it leaves out the vector
    /// share of DownloadSize.
    /// </summary>
    public long DownloadSizeRaster
    {
      get
      {
        long size = 0;
        foreach (ResourceType type in m_list.Keys)
        {
          if(type == ResourceType.Raster)
            size += m_list[type].GetSelectionSizeCompressed();
        }
        return size;
      }
    }

    public long DownloadSizeModel
    {
      get
      {
        long size = 0;
        foreach (ResourceType type in m_list.Keys)
        {
          if (type == ResourceType.Model)
            size += m_list[type].GetSelectionSizeCompressed();
        }
        return size;
      }
    }

    /// <summary>
    /// Turns the quota check on and shows the user name and available bytes; the limit takes effect
    /// at the next UpdateSizeLabels call, since this method does not call it.
    /// </summary>
    public void SetUserDownloadQuota(String username, String role, long available, long max)
    {
      m_userQuotaActive = true;
      m_userQuotaAvailable = available;
      labelQuota.Visible = true;
      labelQuota.Text = String.Format("{0} '{1}' {2} {3}",
        Messages.Messages.Instance.Get(808),
        username,
        Messages.Messages.Instance.Get(895),
        ResourceManager.ResourceManager.FormatByteSize(available)
        );
    }

    /// <summary>
    /// Passes the rectangle to the selector canvas.
    /// </summary>
    public void SelectRectangle(Rect rect)
    {
      m_rectSelector.Canvas.SelectRect(rect);
    }

    /// <summary>
    /// Elements hit by several rectangles are added only once; zero rectangles are skipped. Each
    /// type's list holds the elements of that type alone.
    /// </summary>
    public void SelectRectangles(List<Rect> rects)
    {
            IList<ResourceElement> elementsForRect;
      foreach (ResourceType type in resourceTypes)
      {
        List<ResourceElement> elements = new List<ResourceElement>();
        foreach (Rect rect in rects)
        {
          if (!rect.IsZero)
          {
            // Queries one rectangle and one type at a time; for example, if two rectangles both
            // hit element E, E is added on the first hit and skipped on the second by the Contains
            // check.
            elementsForRect = m_rm.QueryElements(rect, type);
            foreach (ResourceElement element in elementsForRect)
              if (!elements.Contains(element))
                elements.Add(element);
          }
        }
        // Replaces the elements of interest for this type; when every rectangle is zero, the list
        // becomes empty.
        m_list[type].ElementsOfInterest = elements;
      }
    }

    /// <summary>
    /// Rebuilds both size labels, decides whether OK is enabled, and then redraws the rectangles
    /// for the active tab.
    /// </summary>
    private void UpdateSizeLabels()
    {
      if (DiskSize != 0)
      {
        // Fragmenter uses a different message and a colon separator for the uncompressed total.
        if (m_env == ResourceSelectionEnvironment.Fragmenter)
          labelSize.Text = Messages.Messages.Instance.Get(850) + ": " + ResourceManager.ResourceManager.FormatByteSize(DiskSize);
        else
          labelSize.Text = Messages.Messages.Instance.Get(882) + " " + ResourceManager.ResourceManager.FormatByteSize(DiskSize);
      }
      else
      {
        labelSize.Text = "";
      }
      // resources
      if (DownloadSize != 0)
      {
        labelCompressedSize.Text = Messages.Messages.Instance.Get(883) + " " + ResourceManager.ResourceManager.FormatByteSize(DownloadSize);
        labelCompressedSize.Text += "\n(";
        // The raster and model parts are joined by a comma only when both are nonzero, e.g. 10 MB
        // raster and 5 MB model give "(10 MB …, 5 MB …)".
        if (DownloadSizeRaster != 0)
          labelCompressedSize.Text += ResourceManager.ResourceManager.FormatByteSize(DownloadSizeRaster) + " " + Messages.Messages.Instance.Get(96);
        if (DownloadSizeModel != 0)
        {
          if (DownloadSizeRaster != 0)
            labelCompressedSize.Text += ", ";
          labelCompressedSize.Text += ResourceManager.ResourceManager.FormatByteSize(DownloadSizeModel) + " " + Messages.Messages.Instance.Get(409);
        }
        labelCompressedSize.Text += ")";
      }
      else
      {
        labelCompressedSize.Text = "";
      }
      // disk space
      long availableBytes = 0;
      bool availableResolved = false;
      // For a UNC scene path the root starts with a double backslash, so free space is not queried
      // and the disk-space check below is skipped.
      string driveName = Path.GetPathRoot(SceneI.GetScenePath());
      if (!driveName.Contains(@"\\"))
      {
        availableBytes = SystemUtils.GetFreeSpaceOnDrive(driveName);
        availableResolved = true;
      }

      // The quota check takes priority: if the download exceeds the quota, only the quota message
      // is appended, even when disk space is also short. For example, with 100 MB available and a
      // 150 MB download, the label turns red and OK is disabled.
      if (m_userQuotaActive && DownloadSize > m_userQuotaAvailable)
      {
        labelCompressedSize.ForeColor = Color.Red;
        labelCompressedSize.Text += "\n(" + Messages.Messages.Instance.Get(910) + ")";
        buttonOk.Enabled = false;
      }
      else if (availableResolved && availableBytes < DiskSize)
      {
        labelCompressedSize.ForeColor = Color.Red;
        labelCompressedSize.Text += "\n(" + Messages.Messages.Instance.Get(909) + ")";
        buttonOk.Enabled = false;
      }
      else
      {
        // Restores the normal colour and re-enables OK once neither limit is exceeded.
        labelCompressedSize.ForeColor = Control.DefaultForeColor;
        buttonOk.Enabled = true;
      }

      // Redraws on every size change, so the rectangles track the checked resources.
      NotifyResourceSelectionChange();
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Applies the selector's current rectangle to every type's list, or clears the elements of
    /// interest when there is no rectangle.
    /// </summary>
    private void NotifyRectChange()
    {
      foreach (ResourceType type in resourceTypes)
      {
        if (m_rectSelector.Rect != null)
          m_list[type].ElementsOfInterest = m_rm.QueryElements(m_rectSelector.Rect, type);
        else
          m_list[type].ElementsOfInterest = new List<ResourceElement>();
      }
    }

    /// <summary>
    /// Clears the canvas and redraws only the type whose tab caption matches the selected tab.
    /// Drawing order sets the layering: local elements first, then (outside the viewer
    /// environments) selected elements, checked resources' elements, remote-newer elements, and
    /// finally red outlines and marks.
    /// </summary>
    private void NotifyResourceSelectionChange()
    {
      // if there are no tabs we dont need to update
      if (tabControl.TabPages.Count == 0)
        return;

      m_rectSelector.ClearRectangles();

      foreach (ResourceType type in resourceTypes)
      {
        if (ResourceManager.ResourceManager.GetResourceString(type) != tabControl.TabPages[tabControl.SelectedIndex].Text)
          continue;
        // visualize local resources in yellow-green
        IList<Resource> resources = m_list[type].GetCheckedResources();
        IList<ResourceElement> elements = m_list[type].GetSelectedElements();
        // yellow box with total number of elements
        int totalNumberOfElements = 0;
        // Counts and draws only the local elements whose parent resource is checked in this type's
        // list.
        foreach (ResourceElement elem in m_localElements)
        {
          // local elements yellow
          if (elem.ParentResource.Type == type && resources.Contains(elem.ParentResource))
          {
            totalNumberOfElements++;
            m_rectSelector.AddRectangle(elem.Rect, Color.Yellow, true, 200);
          }
        }
        // set text
        if (m_env == ResourceSelectionEnvironment.Downloader)
          textLabel.Text = Messages.Messages.Instance.Get(873) + ": " + totalNumberOfElements;
        // local elements
        foreach (ResourceElement elem in m_localElements)
        {
          // local elements green
          if (elem.ParentResource.Type == type && resources.Contains(elem.ParentResource))
          {
            m_rectSelector.AddRectangle(elem.Rect, Color.Green);
          }
        }
        // The two viewer environments show only the local elements.
        if (!(m_env == ResourceSelectionEnvironment.Viewer || m_env == ResourceSelectionEnvironment.DownloadSessionViewer))
        {
          // all available elements light blue
          foreach (ResourceElement elem in elements)
          {
            // only draw if the element is not new on the server
            if (!m_remoteNewerElements.Contains(elem))
              m_rectSelector.AddRectangle(elem.Rect, Color.LightBlue, true, 100);
          }
          // resource elements light blue
          foreach (Resource res in resources)
          {
            // Elements of other types are skipped, even though the resource list belongs to this
            // tab's control.
            if (res.Type == type)
              foreach (ResourceElement elem in res.Elements)
              {
                // only draw if the element is not new on the server
                if (!m_remoteNewerElements.Contains(elem))
                  m_rectSelector.AddRectangle(elem.Rect, Color.LightBlue);
              }
          }

          // remote newer elements yellow with green 
          foreach (ResourceElement elem in m_remoteNewerElements)
          {
            // remote elements green-yellow
            if (elem.ParentResource.Type == type && resources.Contains(elem.ParentResource))
            {
              // yellow fill for distinction with local resources
              m_rectSelector.AddRectangle(elem.Rect, Color.Yellow, true, 200);
              // green filling for beloning same resource
              m_rectSelector.AddRectangle(elem.Rect, Color.Green);
              // add text that is equal remote/locally
              m_rectSelector.AddMark(elem.Rect, Color.Green);
            }
          }
          // remote elements
          foreach (ResourceElement elem in elements)
          {
            // make available elements draw in red
            m_rectSelector.AddRectangle(elem.Rect, Color.Red);
            // mark selected elements that are newer on the server in red
            foreach (ResourceElement elemComp in m_remoteNewerElements)
            {
              // Marks a selected element in red when it also appears in the remote-newer set.
              if (elem == elemComp)
                m_rectSelector.AddMark(elem.Rect, Color.Red);
            }
          }
        }
      }
    }

    /// <summary>
    /// Wired to the Selected event, so switching tabs redraws the rectangles for the new type.
    /// </summary>
    private void tabControl_TabIndexChanged(object sender, TabControlEventArgs e)
    {
      NotifyResourceSelectionChange();
    }

    /// <summary>
    /// Adjusts visibility, captions and canvas behaviour for each environment; SetupBuilder keeps
    /// the designer defaults.
    /// </summary>
    private void InitializeGUI()
    {
      switch (m_env)
      {
        case ResourceSelectionEnvironment.Downloader:
          labelSize.Hide();
          textLabel.Show();
          break;
        case ResourceSelectionEnvironment.Fragmenter:
          m_rectSelector.Canvas.HideLocationControls();
          buttonDeleteSession.Visible = true;
          buttonDeleteSession.Text = Messages.Messages.Instance.Get(905);
          this.Text = Messages.Messages.Instance.Get(896);
          break;
        case ResourceSelectionEnvironment.SetupBuilder:
          // not used at the moment
          break;
        // Viewer is read-only: rectangle selection is off, everything is pre-selected, and only OK
        // remains.
        case ResourceSelectionEnvironment.Viewer:
          m_rectSelector.Canvas.HideEditingControls();
          m_rectSelector.Canvas.EnableRectSelection(false);
          m_rectSelector.Canvas.SelectAll();
          labelSize.Hide();
          labelCompressedSize.Hide();
          buttonCancel.Hide();
          textLabel.Show();
          textLabel.Text = Messages.Messages.Instance.Get(873);
          this.Text = Messages.Messages.Instance.Get(873);
          break;
        case ResourceSelectionEnvironment.DownloadSessionViewer:
          m_rectSelector.Canvas.HideEditingControls();
          m_rectSelector.Canvas.EnableRectSelection(false);
          m_rectSelector.Canvas.SelectAll();
          buttonDeleteSession.Visible = true;
          labelSize.Hide();
          labelCompressedSize.Hide();
          textLabel.Show();
          // With zero sessions, no count line is added; one session uses the singular messages,
          // and two or more use the plural ones.
          int numSessions = DownloadSession.LoadDownloadSession().Count;
          textLabel.Text = Messages.Messages.Instance.Get(892);
          if (numSessions == 1)
            textLabel.Text += "\n(" + numSessions + " " + Messages.Messages.Instance.Get(874) + " " + Messages.Messages.Instance.Get(876) + ")";
          else if (numSessions >= 2)
            textLabel.Text += "\n(" + numSessions + " " + Messages.Messages.Instance.Get(875) + " " + Messages.Messages.Instance.Get(877) + ")";
          buttonDeleteSession.Text = Messages.Messages.Instance.Get(893);
          this.Text = Messages.Messages.Instance.Get(881);
          break;
      }
    }

    /// <summary>
    /// Fills m_localElements and m_remoteNewerElements according to the environment; Fragmenter and
    /// SetupBuilder leave both empty.
    /// </summary>
    private void InitializeEnvironment()
    {
      CompareResult result = new CompareResult();
      switch (m_env)
      {
        // prepare localElements and remoteNewerElements
        case ResourceSelectionEnvironment.DownloadSessionViewer:
        case ResourceSelectionEnvironment.Viewer:
          foreach (ResourceElement elem in m_rm.QueryElements())
            m_localElements.Add(elem);
          break;
        case ResourceSelectionEnvironment.Downloader:
          // signal elements without uuid to be deleted
          foreach (ResourceElement elem in m_rm.QueryElements())
          {
            // Elements lacking a compressed UUID are removed before the comparison below.
            if (!elem.HasCompressedUUID)
              elem.Remove();
          }
          // Builds a second manager from the legacy import to serve as the local state for
          // comparison.
          ResourceManager.ResourceManager rmLocal = new ResourceManager.ResourceManager();
          rmLocal.LegacyImport();
          foreach (ResourceElement elem in m_rm.QueryElements())
          {
            bool addElement = false;
            // With no local match, an element still counts as local when every one of its files
            // exists at Path plus a backslash plus name; an element with no files passes this
            // test. Otherwise, it is skipped and ends up in neither list.
            ResourceElement elemLocal = rmLocal.SearchElement(elem, out result);
            if (elemLocal == null)
            {
              addElement = false;
              bool foundAllFiles = true;
              // if not found set found = true and set found = false in case a single files doesn't exist
              foreach (ResourceFile file in elem.Files)
              {
                if (!System.IO.File.Exists(file.Path + @"\" + file.name))
                {
                  foundAllFiles = false;
                  break;
                }
              }
              // file has been found on disk
              if (foundAllFiles)
              {
                addElement = true;
                 m_localElements.Add(elem);
                // remove it from selection list
                elem.Remove();
                continue;
              }
              // elemLocal is null and files can not be found so stop here
              if (!addElement)
                continue;
            }
            // A version difference in either direction puts the element in the remote-newer list;
            // only an equal comparison marks it as already local.
            if (elemLocal < elem)
            {
              m_remoteNewerElements.Add(elem);
            }
            else if (elemLocal > elem)
            {
              m_remoteNewerElements.Add(elem);
            }
            else
            {
              m_localElements.Add(elem);
              // remove it from selection list because it is already downloaded
              elem.Remove();
            }
          }
          break;
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Returns Abort so the caller can tell a session deletion apart from OK or Cancel. Fragmenter
    /// skips the Yes/No confirmation; other environments return early unless Yes is chosen.
    /// </summary>
    private void buttonDeleteSession_Click(object sender, EventArgs e)
    {
      if (m_env != ResourceSelectionEnvironment.Fragmenter)
        if (MessageBox.Show(Messages.Messages.Instance.Get(894), "", MessageBoxButtons.YesNo) != DialogResult.Yes)
          return;
      
      DialogResult = DialogResult.Abort;
      Close();
    }

    /// <summary>
    /// Chooses the element classification, the visible controls and the drawing rules used by this
    /// form.
    /// </summary>
    public enum ResourceSelectionEnvironment
    {
      Downloader,
      Fragmenter,
      SetupBuilder,
      Viewer,
      DownloadSessionViewer
    }
  }
}
