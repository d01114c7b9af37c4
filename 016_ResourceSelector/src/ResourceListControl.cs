/*
 * Lists the given resources in a ListView with check boxes, one row per resource, with the
 * Resource kept in the row's Tag. Every getter recomputes the selection from scratch on each call:
 * the checked rows' resources are filtered through SelectedElements against the current elements
 * of interest, and nothing is cached. Checking a row or setting ElementsOfInterest refreshes every
 * row's count and size through UpdateItems, and then calls the delegate, so the owner can re-read
 * sizes at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ResourceManager;

namespace ResourceSelector
{
  /// <summary>
  /// The resources of one type as a list of check boxes, with their elements and sizes. The
  /// selection is the elements of the checked resources that are also elements of interest (those
  /// in the area picked on the scene); the delegate is called whenever it changes.
  /// </summary>
  public class ResourceListControl : UserControl
  {
    public delegate void SizeChangeDelegate();

    private ListView m_listView;
    private IList<Resource> m_resources;
    private SizeChangeDelegate m_sizeChanged;
    /// <summary>
    /// Starts empty, so the UpdateItems call in the constructor shows 0 of N elements and a zero
    /// size on every row.
    /// </summary>
    private IList<ResourceElement> m_elementsOfInterest = new List<ResourceElement>();

    public ResourceListControl(IList<Resource> resources, SizeChangeDelegate sizeChanged, ResourceSelectorForm.ResourceSelectionEnvironment env)
    {
      m_resources = resources;
      m_sizeChanged = sizeChanged;
      m_listView = new ListView();
      m_listView.Dock = DockStyle.Fill;
      m_listView.View = View.Details;
      m_listView.CheckBoxes = true;
      m_listView.FullRowSelect = true;
      // The header takes its text from the first resource's type, and an empty list gets an empty
      // header.
      m_listView.Columns.Add(resources.Count == 0 ? "" : ResourceManager.ResourceManager.GetResourceString(resources[0].Type), 120);
      m_listView.Columns.Add("", 40);
      m_listView.Columns.Add(Messages.Messages.Instance.Get(850), 70);
      foreach (Resource resource in resources)
      {
        ListViewItem item = new ListViewItem(resource.UserDescription);
        item.SubItems.Add("");
        item.SubItems.Add("");
        item.Tag = resource;
        m_listView.Items.Add(item);
      }
      UpdateItems();
      // The handler is attached only after the rows exist and have been filled, so building the
      // control never calls the delegate.
      m_listView.ItemChecked += delegate { UpdateItems(); m_sizeChanged(); };
      Controls.Add(m_listView);
    }

    /// <summary>
    /// Setting it changes the selection, so the delegate is called.
    /// </summary>
    public IList<ResourceElement> ElementsOfInterest
    {
      set
      {
        // The list is kept by reference, not copied, so later changes to it show up only at the
        // next refresh.
        m_elementsOfInterest = value;
        UpdateItems();
        m_sizeChanged();
      }
    }

    public IList<Resource> GetCheckedResources()
    {
      List<Resource> list = new List<Resource>();
      foreach (ListViewItem item in m_listView.Items)
        if (item.Checked)
          list.Add((Resource)item.Tag);
      return list;
    }

    public IList<ResourceElement> GetSelectedElements()
    {
      List<ResourceElement> list = new List<ResourceElement>();
      // An element that belongs to two checked resources is added once for each, so it is listed
      // and sized twice.
      foreach (Resource resource in GetCheckedResources())
        list.AddRange(SelectedElements(resource));
      return list;
    }

    public IList<string> GetSelectedFiles()
    {
      List<string> list = new List<string>();
      foreach (ResourceElement element in GetSelectedElements())
        foreach (ResourceFile file in element.Files)
          list.Add(file.FullRelativeName);
      return list;
    }

    /// <summary>
    /// Elements without a compressed UUID are skipped, so this list can be shorter than
    /// GetSelectedElements.
    /// </summary>
    public IList<Guid> GetSelectedCompressedFilesUUID()
    {
      List<Guid> list = new List<Guid>();
      foreach (ResourceElement element in GetSelectedElements())
        if (element.HasCompressedUUID)
          list.Add(element.CompressedUUID);
      return list;
    }

    public long GetSelectionSize()
    {
      long size = 0;
      foreach (ResourceElement element in GetSelectedElements())
        size += element.Size;
      return size;
    }

    public long GetSelectionSizeCompressed()
    {
      long size = 0;
      foreach (ResourceElement element in GetSelectedElements())
        if (element.HasCompressedUUID)
          size += element.CompressedSize;
      return size;
    }

    private IList<ResourceElement> SelectedElements(Resource resource)
    {
      List<ResourceElement> list = new List<ResourceElement>();
      foreach (ResourceElement element in resource.Elements)
        if (m_elementsOfInterest.Contains(element))
          list.Add(element);
      return list;
    }

    /// <summary>
    /// Each row shows how many of its elements are in the area, of how many, and their size.
    /// </summary>
    private void UpdateItems()
    {
      foreach (ListViewItem item in m_listView.Items)
      {
        Resource resource = (Resource)item.Tag;
        long size = 0;
        IList<ResourceElement> selected = SelectedElements(resource);
        foreach (ResourceElement element in selected)
          size += element.Size;
        // The row counts elements of interest whether or not the row is checked. For example, 3
        // such elements out of 10 show "3/10".
        item.SubItems[1].Text = selected.Count + "/" + resource.Elements.Count;
        item.SubItems[2].Text = ResourceManager.ResourceManager.FormatByteSize(size);
      }
    }
  }
}
