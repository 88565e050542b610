using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using System.Linq.Expressions;

namespace QuabeLor.Forms.Data
{
  /// <summary>
  /// Represents a generic bindable and sortable collection of objects supporting the BindingList
  /// interface.  Can be bound to a grid control.
  /// </summary>
  /// <typeparam name="T">Type parameter</typeparam>
  [Serializable]
  public class SortableBindingList<T> : BindingList<T>
  {
    PropertyDescriptor _lastProperty = null;
    bool _sortRefresh = false;
    List<T> items=new List<T>();

    /// <summary>
    /// Original, sorted list of items
    /// This list is used to reset the original view
    /// </summary>
    List<T> originalList = new List<T>();

    IList<T> actualList = null;
    SortableBindingList<T> actualSortableBindingList;

    /// <summary>
    /// Type of the member variables
    /// Used later to create dynamic compare expression
    /// </summary>
    Type actualItemType;

    static object findObject;
    static string findProperty;

    /// <summary>
    /// Initializes a new instance of SortableBindingList(Of T).
    /// </summary>
    public SortableBindingList(IList<T> list)
        : base(list)
    {
      InitOriginalList(list);
      actualList = list;
      actualSortableBindingList = this;

      items = this.Items as List<T>;
      // The item type comes from the first item only, so it stays null when the list starts empty.
      if (items.Count > 0)
      {
        actualItemType = items[0].GetType();
      }
    }

    /// <summary>
    /// Each list keeps its own originalList: the items it was created with.
    /// </summary>
    private void InitOriginalList(IList<T> list)
    {
      if(originalList==null || originalList.Count==0 || (list.Count > 0 && !list[0].GetType().Equals(originalList[0].GetType())))
      {
        originalList = new List<T>();
        for (int i = 0; i < list.Count; i++)
          originalList.Add(list[i]);
      }
    }

    /// <summary>
    /// Gets whether or not the list supports sorting.
    /// </summary>
    protected override bool SupportsSortingCore
    {
      get { return true; }
    }

    /// <summary>
    /// Reset current view to original view
    /// </summary>
    internal void Reset()
    {
      int count = actualList.Count;
      //Clear the existing actual list
      //But don't just call Clear, we need to call RemoveItem on each item so that
      //proper events are triggered
      //If not, grid updates and links aren't removed
      for (int i = 0; i < count; i++)
      {
        RemoveAt(0);
      }

      //Now add items back from original List
      for (int i = 0; i < originalList.Count; i++)
        Add(originalList[i]);
      actualSortableBindingList = new SortableBindingList<T>(originalList);
    }

    /// <summary>
    /// Sort current view by the input property
    /// </summary>
    public void Sort(PropertyDescriptor property, ListSortDirection direction)
    {
      ApplySortCore(property, direction);
    }

    public void Sort(string PropName, ListSortDirection direction)
    {
      PropertyDescriptorCollection propCol = TypeDescriptor.GetProperties(typeof(T));
      // The lookup is case-sensitive, and an unknown name returns without sorting.
      PropertyDescriptor prop = propCol.Find(PropName, false);
      
      if (prop == null)
        return;

      ApplySortCore(prop, direction);
    }

    public void Sort()
    {
      if (_lastProperty == null)
        return;

      _sortRefresh = true;
      ApplySortCore(_lastProperty, ds);
      _sortRefresh = false;
    }

    ListSortDirection ds;
    DynamicComparer<T> dc;

    /// <summary>
    /// Sort the items by the input property and direction.
    /// </summary>
    protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
    {
      items = this.Items as List<T>;
      String ASCFIX = "ASC";

      if (items != null)
      {
        ds = direction;
        _lastProperty = property;

        if (ds == ListSortDirection.Ascending)
          ASCFIX = "ASC";
        else
          ASCFIX = "DESC";


        //
        // SortableBindingList ignora nomes de coluna invalidos
        //
        if (property.PropertyType.IsValueType || property.PropertyType == typeof(String))
        {
          // Only value-type and string properties are sorted. Any other property type leaves the
          // order unchanged, but the list is still marked as sorted. The comparer receives a text
          // such as "Name DESC".
          dc = new DynamicComparer<T>(String.Format("{0} {1}", property.Name, ASCFIX), actualItemType);
          // The inner list is sorted directly, so one Reset tells bound grids the new order.
          items.Sort(dc);
          OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        _isSorted = true;
      }
      else
      {
        _isSorted = false;
      }
    }

    bool _isSorted;

    /// <summary>
    /// Gets a value indicating whether or not the list is sorted.
    /// </summary>
    protected override bool IsSortedCore
    {
      get { return _isSorted; }
    }

    /// <summary>
    /// Remove any current sorting.
    /// </summary>
    protected override void RemoveSortCore()
    {
      _isSorted = false;
    }

    public void Save(string filename)
    {
      System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<T>));
      using (System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
      {
        // FileMode.Create overwrites any existing file.
        serializer.Serialize(stream, (List<T>)this.Items);
      }
    }

    public void Load(string filename)
    {
      // The list is cleared first, so a missing file leaves it empty.
      this.ClearItems();
      if (System.IO.File.Exists(filename))
      {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<T>));
        System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
        // Documents with a DTD are rejected, and no external resources are resolved while reading.
        settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        using (System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Open))
        using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, settings))
        {
          ((List<T>)this.Items).AddRange((List<T>)serializer.Deserialize(reader));
        }
      }
      // AddRange on the inner list raises no events, so one Reset notifies bound grids after
      // loading.
      OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
    }
  }
}
