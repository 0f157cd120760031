// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): columns, merged headers and detail
// configurations. A column sizes its cells (MinWidth, MaxWidth, Width, Visible) and knows the cells
// that are made for it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.DataGrid.ValidationRules;

namespace Xceed.Wpf.DataGrid
{
    public enum ColumnWidthUnitType
    {
        Pixel
    }

    public struct ColumnWidth
    {
        internal double Value;

        /// <summary>
        /// UnitType is always Pixel in this stub, so every width counts as pixels, unlike Xceed's
        /// ColumnWidth, which also has Star widths.
        /// </summary>
        public ColumnWidthUnitType UnitType { get { return ColumnWidthUnitType.Pixel; } }

        public static implicit operator ColumnWidth(double value) { return new ColumnWidth { Value = value }; }
    }

    public class ColumnBase : DependencyObject
    {
        internal readonly List<Cell> Cells = new List<Cell>();
        internal ColumnCollection Owner;
        private object m_Title;
        private bool m_Visible = true;
        private double m_MinWidth;
        private double m_MaxWidth = double.PositiveInfinity;
        private ColumnWidth m_Width;

        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public int Index { get { return Owner == null ? -1 : Owner.IndexOf(this); } }
        public DataGridControl DataGridControl { get { return Owner?.Grid; } }

        /// <summary>
        /// These are plain properties in this stub, unlike Xceed's dependency properties, so they
        /// take no binding or style; each setter pushes the new value into the column's cells.
        /// </summary>
        public object Title { get { return m_Title; } set { m_Title = value; Apply(); } }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; Apply(); } }
        public double MinWidth { get { return m_MinWidth; } set { m_MinWidth = value; Apply(); } }
        public double MaxWidth { get { return m_MaxWidth; } set { m_MaxWidth = value; Apply(); } }
        public ColumnWidth Width { get { return m_Width; } set { m_Width = value; Apply(); } }

        /// <summary>
        /// The widest content among the cells shown for this column (its header included), or -1
        /// when none is shown.
        /// </summary>
        public double GetFittedWidth()
        {
            double width = -1;
            foreach (Cell cell in Cells)
            {
                if (VisualTreeHelper.GetChildrenCount(cell) > 0 && VisualTreeHelper.GetChild(cell, 0) is UIElement content)
                {
                    content.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    width = Math.Max(width, content.DesiredSize.Width);
                }
            }
            return width;
        }

        private void Apply()
        {
            foreach (Cell cell in Cells)
                cell.ApplyColumn();
        }
    }

    public class Column : ColumnBase
    {
        public DataGridBindingInfo DisplayMemberBindingInfo { get; set; }
        public CellEditor CellEditor { get; set; }
        public DataTemplate CellContentTemplate { get; set; }
        public Collection<CellValidationRule> CellValidationRules { get; } = new Collection<CellValidationRule>();
    }

    public class MergedColumn : ColumnBase
    {
        public string ChildColumnNames { get; set; }
        public HorizontalAlignment CellHorizontalContentAlignment { get; set; }
    }

    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        internal DataGridControl Grid;

        internal ColumnCollection(DataGridControl grid)
        {
            Grid = grid;
        }

        protected override void InsertItem(int index, ColumnBase item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }
    }

    public class MergedColumnCollection : ObservableCollection<MergedColumn>
    {
    }

    public class MergedHeader
    {
        public MergedColumnCollection MergedColumns { get; } = new MergedColumnCollection();
    }

    public class MergedHeaderCollection : ObservableCollection<MergedHeader>
    {
    }

    public class DetailConfiguration
    {
        public string RelationName { get; set; }
        public bool AllowDetailToggle { get; set; } = true;
        public bool Visible { get; set; } = true;
        public ColumnCollection Columns { get; } = new ColumnCollection(null);
        public DetailConfigurationCollection DetailConfigurations { get; } = new DetailConfigurationCollection();
        public MergedHeaderCollection MergedHeaders { get; } = new MergedHeaderCollection();
    }

    public class DetailConfigurationCollection : Collection<DetailConfiguration>
    {
    }

    public class DataGridBindingInfo
    {
        public bool ReadOnly { get; set; }
        public PropertyPath Path { get; set; }
    }

    public class CellEditor
    {
        public DataTemplate EditTemplate { get; set; }
        public Collection<KeyActivationGesture> ActivationGestures { get; } = new Collection<KeyActivationGesture>();
    }

    public class KeyActivationGesture
    {
        public Key Key { get; set; }
    }

    /// <summary>
    /// Binds an editor in a CellEditor's EditTemplate to the value of the cell being edited.
    /// </summary>
    public class CellEditorBindingExtension : Binding
    {
        public CellEditorBindingExtension()
            : base("Content")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Cell), 1);
            Mode = BindingMode.TwoWay;
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }
    }
}
