// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): DataGridContext, the items of a grid or
// of one detail of an item, with the items whose details are expanded.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public class DataGridContext
    {
        internal DataGridControl Grid;
        private readonly DataGridControl m_Root;
        private readonly DetailConfiguration m_Conf;
        private readonly CollectionView m_Items;
        private readonly HashSet<object> m_Expanded = new HashSet<object>();
        private readonly Dictionary<Tuple<object, DetailConfiguration>, DataGridContext> m_Children = new Dictionary<Tuple<object, DetailConfiguration>, DataGridContext>();

        internal DataGridContext(DataGridControl root, DetailConfiguration conf, CollectionView items)
        {
            m_Root = root;
            m_Conf = conf;
            m_Items = items;
        }

        public CollectionView Items { get { return m_Items ?? m_Root.Items; } }
        public object CurrentItem { get { return Grid?.CurrentItem; } }
        public DetailConfigurationCollection DetailConfigurations { get { return m_Conf?.DetailConfigurations ?? m_Root.DetailConfigurations; } }
        public bool AllowDetailToggle { get { return m_Conf?.AllowDetailToggle ?? m_Root.AllowDetailToggle; } }
        public bool HasDetails { get { return DetailConfigurations.Count > 0; } }

        public void EndEdit()
        {
            m_Root.EditRow?.EndEdit();
        }

        public void CancelEdit()
        {
            m_Root.EditRow?.CancelEdit();
        }

        public bool AreDetailsExpanded(object item)
        {
            return m_Expanded.Contains(item);
        }

        public void ExpandDetails(object item)
        {
            if (m_Expanded.Add(item))
                (Grid?.GetRow(item) as DataRow)?.UpdateDetails();
        }

        /// <summary>
        /// The context of a DataRowView's child rows along the configuration's relation; null for
        /// any other item.
        /// </summary>
        public DataGridContext GetChildContext(object item, DetailConfiguration conf)
        {
            var row = item as DataRowView;
            if (row == null)
                return null;
            var key = Tuple.Create(item, conf);
            DataGridContext child;
            if (!m_Children.TryGetValue(key, out child))
            {
                DataView view = row.CreateChildView(conf.RelationName);
                AddDetailConfigurations(conf.DetailConfigurations, view.Table);
                m_Children[key] = child = new DataGridContext(m_Root, conf, new DataGridCollectionView(view));
            }
            return child;
        }

        internal void ToggleDetails(object item)
        {
            if (!m_Expanded.Remove(item))
                m_Expanded.Add(item);
            (Grid?.GetRow(item) as DataRow)?.UpdateDetails();
        }

        /// <summary>
        /// A configuration for each child relation of the table that has none, with a column for each
        /// column of the relation's child table; the detail grids show these columns.
        /// </summary>
        internal static void AddDetailConfigurations(DetailConfigurationCollection confs, DataTable table)
        {
            foreach (DataRelation relation in table.ChildRelations)
                if (!confs.Any(c => c.RelationName == relation.RelationName))
                {
                    var conf = new DetailConfiguration { RelationName = relation.RelationName };
                    foreach (DataColumn column in relation.ChildTable.Columns)
                        conf.Columns.Add(new Column { FieldName = column.ColumnName, Title = column.ColumnName });
                    confs.Add(conf);
                }
        }
    }
}
