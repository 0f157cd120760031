// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): DataGridCollectionView, a WPF
// ListCollectionView whose new items come from its CreatingNewItem handlers (or the source's
// IBindingList.AddNew) and are committed or cancelled through its handlers; it follows a source that
// tells its changes through IBindingList.ListChanged (a DataView).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public class DataGridItemEventArgs : EventArgs
    {
        internal DataGridItemEventArgs(DataGridCollectionViewBase collectionView, object item)
        {
            CollectionView = collectionView;
            Item = item;
        }

        public DataGridCollectionViewBase CollectionView { get; }
        public object Item { get; }
    }

    public class DataGridItemHandledEventArgs : DataGridItemEventArgs
    {
        internal DataGridItemHandledEventArgs(DataGridCollectionViewBase collectionView, object item)
            : base(collectionView, item)
        {
        }

        public bool Handled { get; set; }
    }

    public class DataGridCommittingNewItemEventArgs : DataGridItemHandledEventArgs
    {
        internal DataGridCommittingNewItemEventArgs(DataGridCollectionViewBase collectionView, object item)
            : base(collectionView, item)
        {
        }

        public int Index { get; set; }
        public int NewCount { get; set; }
    }

    public class DataGridCreatingNewItemEventArgs : EventArgs
    {
        public object NewItem { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Declares a field of the items; the grid makes a column for each one that has none.
    /// </summary>
    public class DataGridItemProperty
    {
        public DataGridItemProperty(string name, Type dataType)
        {
            Name = name;
        }

        internal string Name { get; }
    }

    public class DataGridGroupDescription : PropertyGroupDescription
    {
        public DataGridGroupDescription(string propertyName)
            : base(propertyName)
        {
        }
    }

    public class DataGridCollectionViewBase : ListCollectionView
    {
        private object m_NewItem;
        private Row m_NewItemRow;
        private bool m_ListChanged;

        internal DataGridCollectionViewBase(IList list)
            : base(list)
        {
            if (list is IBindingList bindingList)
                WeakEventManager<IBindingList, ListChangedEventArgs>.AddHandler(bindingList, "ListChanged", OnListChanged);
        }

        public event EventHandler<DataGridCreatingNewItemEventArgs> CreatingNewItem;
        public event EventHandler<DataGridCommittingNewItemEventArgs> CommittingNewItem;
        public event EventHandler<DataGridItemHandledEventArgs> CancelingNewItem;
        public event EventHandler<DataGridItemEventArgs> NewItemCommitted;

        public new bool IsAddingNew { get { return m_NewItem != null; } }

        public new void CommitNew()
        {
            object item = m_NewItem;
            if (item == null)
                return;
            m_NewItem = null;
            m_NewItemRow.Flush();
            var e = new DataGridCommittingNewItemEventArgs(this, item);
            CommittingNewItem?.Invoke(this, e);
            if (!e.Handled)
                (item as IEditableObject)?.EndEdit();
            if (!(SourceCollection is INotifyCollectionChanged))
                Refresh();
            NewItemCommitted?.Invoke(this, new DataGridItemEventArgs(this, item));
        }

        /// <summary>
        /// Starts a new item for the row that edits it; CommitNew writes the row's values to the
        /// item first.
        /// </summary>
        internal object AddNewItem(Row row)
        {
            m_NewItemRow = row;
            var e = new DataGridCreatingNewItemEventArgs();
            CreatingNewItem?.Invoke(this, e);
            // IsAddingNew from here on: the ItemAdded of the source's AddNew waits for the commit.
            m_NewItem = row;
            m_NewItem = e.Handled ? e.NewItem : (SourceCollection as IBindingList)?.AddNew();
            return m_NewItem;
        }

        internal void CancelNewItem()
        {
            object item = m_NewItem;
            if (item == null)
                return;
            m_NewItem = null;
            var e = new DataGridItemHandledEventArgs(this, item);
            CancelingNewItem?.Invoke(this, e);
            if (!e.Handled)
                (item as IEditableObject)?.CancelEdit();
        }

        /// <summary>
        /// Shows the source's rows anew when rows come, go or move, and not while an item is edited or
        /// added: a change then waits for the next one after the edit. A changed value reaches the
        /// cells through the item itself.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            m_ListChanged |= e.ListChangedType != ListChangedType.ItemChanged;
            if (m_ListChanged && !IsAddingNew && !IsEditingItem)
            {
                m_ListChanged = false;
                Refresh();
            }
        }
    }

    public class DataGridCollectionView : DataGridCollectionViewBase
    {
        /// <summary>
        /// A DataView source declares an item property for each column of its table.
        /// </summary>
        public DataGridCollectionView(IEnumerable source)
            : base(source as IList ?? source.Cast<object>().ToList())
        {
            if (source is DataView view)
                foreach (DataColumn column in view.Table.Columns)
                    ItemProperties.Add(new DataGridItemProperty(column.ColumnName, column.DataType));
        }

        public new Collection<DataGridItemProperty> ItemProperties { get; } = new Collection<DataGridItemProperty>();
    }
}
