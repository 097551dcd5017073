// Plain stand-in for the grid of Telerik's UI library (Telerik.Web.UI), which no registry here
// serves. It binds a list to an HTML table one page at a time, raising ItemDataBound for each row
// and for the pager, and NeedDataSource whenever it must bind by itself; page links and the page
// size box post back to it. Client-side settings are plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum GridChildLoadMode { ServerOnDemand }

    public class GridNeedDataSourceEventArgs : EventArgs
    {
    }

    /// <summary>
    /// These arguments carry nothing, unlike Telerik's, which give the new page size. A handler
    /// here must read MasterTableView.PageSize, which is already set when the event is raised.
    /// </summary>
    public class GridPageSizeChangedEventArgs : EventArgs
    {
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
    }

    /// <summary>
    /// A column; UniqueName names its cell in each row.
    /// </summary>
    public abstract class GridColumn
    {
        private readonly TableItemStyle _ItemStyle = new TableItemStyle();
        private string _UniqueName;

        protected GridColumn()
        {
            Visible = true;
        }

        public virtual string UniqueName
        {
            get { return _UniqueName; }
            set { _UniqueName = value; }
        }

        public string HeaderText { get; set; }

        public bool Visible { get; set; }

        public bool Resizable { get; set; }

        public TableItemStyle ItemStyle
        {
            get { return _ItemStyle; }
        }

        /// <summary>
        /// Fills the row's cell for this column from the row's data item.
        /// </summary>
        public abstract void InitializeCell(TableCell cell, object dataItem);

        protected static object Eval(object dataItem, string dataField)
        {
            return string.IsNullOrEmpty(dataField) ? null : DataBinder.Eval(dataItem, dataField);
        }
    }

    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }

        public string DataFormatString { get; set; }

        public override string UniqueName
        {
            get { return base.UniqueName ?? DataField; }
            set { base.UniqueName = value; }
        }

        public override void InitializeCell(TableCell cell, object dataItem)
        {
            object value = Eval(dataItem, DataField);
            if (value != null)
            {
                cell.Text = string.IsNullOrEmpty(DataFormatString)
                    ? Convert.ToString(value, CultureInfo.CurrentCulture)
                    : string.Format(CultureInfo.CurrentCulture, DataFormatString, value);
            }
        }
    }

    public class GridDateTimeColumn : GridBoundColumn
    {
    }

    public class GridCheckBoxColumn : GridBoundColumn
    {
        public override void InitializeCell(TableCell cell, object dataItem)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Enabled = false;
            checkBox.Checked = Convert.ToBoolean(Eval(dataItem, DataField), CultureInfo.InvariantCulture);
            cell.Controls.Add(checkBox);
        }
    }

    public class GridImageColumn : GridColumn
    {
        /// <summary>
        /// The cell gets an empty Image whatever the data item holds, unlike Telerik's image
        /// column, which takes the image address from data fields.
        /// </summary>
        public override void InitializeCell(TableCell cell, object dataItem)
        {
            cell.Controls.Add(new Image());
        }
    }

    public class GridTemplateColumn : GridColumn
    {
        public ITemplate ItemTemplate { get; set; }

        public override void InitializeCell(TableCell cell, object dataItem)
        {
            if (ItemTemplate != null)
            {
                ItemTemplate.InstantiateIn(cell);
            }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
    }

    /// <summary>
    /// The grid's table: its columns and page size.
    /// </summary>
    public class GridTableView
    {
        private readonly GridColumnCollection _Columns = new GridColumnCollection();
        private readonly RadGrid _Owner;

        internal GridTableView(RadGrid owner)
        {
            _Owner = owner;
        }

        public GridColumnCollection Columns
        {
            get { return _Columns; }
        }

        public int PageSize
        {
            get { return (int?)_Owner.State["PageSize"] ?? 10; }
            set { _Owner.State["PageSize"] = value; }
        }

        public string ClientID
        {
            get { return _Owner.ClientID + "_ctl00"; }
        }

        public bool EnableColumnsViewState { get; set; }

        public GridChildLoadMode HierarchyLoadMode { get; set; }
    }

    /// <summary>
    /// A row of the grid; it is the naming container of the controls in its cells.
    /// </summary>
    public abstract class GridItem : Control, INamingContainer
    {
        protected GridItem(GridTableView ownerTableView)
        {
            OwnerTableView = ownerTableView;
            EnableViewState = false;
        }

        public GridTableView OwnerTableView { get; private set; }
    }

    public class GridDataItem : GridItem
    {
        private readonly Dictionary<string, TableCell> _Cells = new Dictionary<string, TableCell>();

        public GridDataItem(GridTableView ownerTableView, object dataItem)
            : base(ownerTableView)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; private set; }

        public TableCell this[string columnUniqueName]
        {
            get { return _Cells[columnUniqueName]; }
        }

        internal void AddCell(string columnUniqueName, TableCell cell)
        {
            _Cells[columnUniqueName] = cell;
            Controls.Add(cell);
        }
    }

    public class GridPagerItem : GridItem
    {
        public GridPagerItem(GridTableView ownerTableView)
            : base(ownerTableView)
        {
        }
    }

    public class GridDataItemCollection : Collection<GridDataItem>
    {
    }

    public class GridPagerStyle
    {
        public bool AlwaysVisible { get; set; }
    }

    public class GridResizing
    {
        public bool ClipCellContentOnResize { get; set; }

        public bool AllowColumnResize { get; set; }

        public bool AllowRowResize { get; set; }

        public bool EnableRealTimeResize { get; set; }
    }

    public class GridSelecting
    {
        public bool AllowCellSelect { get; set; }

        public bool AllowColumnSelect { get; set; }

        public bool AllowRowSelect { get; set; }
    }

    public class GridScrolling
    {
        public bool AllowScroll { get; set; }

        public bool UseStaticHeaders { get; set; }
    }

    public class GridClientSettings
    {
        private readonly GridResizing _Resizing = new GridResizing();
        private readonly GridSelecting _Selecting = new GridSelecting();
        private readonly GridScrolling _Scrolling = new GridScrolling();

        public bool AllowColumnsReorder { get; set; }

        public GridResizing Resizing
        {
            get { return _Resizing; }
        }

        public GridSelecting Selecting
        {
            get { return _Selecting; }
        }

        public GridScrolling Scrolling
        {
            get { return _Scrolling; }
        }
    }

    /// <summary>
    /// A data grid rendered as an HTML table, one page at a time.
    /// </summary>
    public class RadGrid : WebControl, INamingContainer, IPostBackEventHandler
    {
        private readonly GridTableView _MasterTableView;
        private readonly GridDataItemCollection _Items = new GridDataItemCollection();
        private readonly GridPagerStyle _PagerStyle = new GridPagerStyle();
        private readonly GridClientSettings _ClientSettings = new GridClientSettings();
        private GridPagerItem _PagerItem;
        private int _RowCount;
        private bool _Bound;

        public RadGrid()
            : base(HtmlTextWriterTag.Div)
        {
            _MasterTableView = new GridTableView(this);
        }

        public event EventHandler<GridNeedDataSourceEventArgs> NeedDataSource;

        public event EventHandler<GridItemEventArgs> ItemDataBound;

        public event EventHandler<GridPageSizeChangedEventArgs> PageSizeChanged;

        internal StateBag State
        {
            get { return ViewState; }
        }

        public GridTableView MasterTableView
        {
            get { return _MasterTableView; }
        }

        public GridColumnCollection Columns
        {
            get { return _MasterTableView.Columns; }
        }

        public GridDataItemCollection Items
        {
            get { return _Items; }
        }

        public object DataSource { get; set; }

        public int CurrentPageIndex
        {
            get { return (int?)ViewState["CurrentPageIndex"] ?? 0; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public bool AllowPaging { get; set; }

        /// <summary>
        /// AutoGenerateColumns, AllowSorting and GroupingEnabled are only stored. This stub never
        /// makes columns from the data, never sorts and never groups, unlike Telerik's grid, which
        /// does each of these when it is turned on.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }

        public bool AllowSorting { get; set; }

        public bool GroupingEnabled { get; set; }

        public GridPagerStyle PagerStyle
        {
            get { return _PagerStyle; }
        }

        public GridClientSettings ClientSettings
        {
            get { return _ClientSettings; }
        }

        /// <summary>
        /// Binds again: from DataSource when it is set, otherwise from what NeedDataSource gives.
        /// </summary>
        public void Rebind()
        {
            if (DataSource == null && NeedDataSource != null)
            {
                NeedDataSource(this, new GridNeedDataSourceEventArgs());
            }
            BindRows();
        }

        /// <summary>
        /// On a first request this stub never binds by itself, unlike Telerik's grid, which raises
        /// NeedDataSource on its first load; here only Rebind binds it. On a postback it binds
        /// again instead of rebuilding its rows from view state, because its items keep no view
        /// state.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A redirected response shows no grid. On Mono, Response.Redirect does not always end
            // the page, so the binding (and the page's NeedDataSource handler) must not run then.
            if (Page.IsPostBack && !_Bound && !Page.Response.IsRequestBeingRedirected)
            {
                Rebind();
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] command = (eventArgument ?? string.Empty).Split('$');
            int value;
            if (command.Length != 2 || !int.TryParse(command[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < 0)
            {
                return;
            }
            if (command[0] == "Page")
            {
                CurrentPageIndex = value;
            }
            else if (command[0] == "PageSize" && value > 0)
            {
                MasterTableView.PageSize = value;
                if (PageSizeChanged != null)
                {
                    PageSizeChanged(this, new GridPageSizeChangedEventArgs());
                }
            }
            DataSource = null;
            Rebind();
        }

        private int PageCount
        {
            get { return AllowPaging ? Math.Max(1, (_RowCount + MasterTableView.PageSize - 1) / MasterTableView.PageSize) : 1; }
        }

        private void BindRows()
        {
            _Bound = true;
            Controls.Clear();
            Items.Clear();

            List<object> rows = new List<object>();
            IEnumerable source = DataSource as IEnumerable;
            if (source != null)
            {
                foreach (object row in source)
                {
                    rows.Add(row);
                }
            }
            _RowCount = rows.Count;
            int pageSize = AllowPaging ? MasterTableView.PageSize : Math.Max(1, rows.Count);
            CurrentPageIndex = Math.Min(Math.Max(0, CurrentPageIndex), PageCount - 1);

            for (int i = CurrentPageIndex * pageSize; i < rows.Count && i < (CurrentPageIndex + 1) * pageSize; i++)
            {
                GridDataItem item = new GridDataItem(MasterTableView, rows[i]);
                foreach (GridColumn column in Columns)
                {
                    TableCell cell = new TableCell();
                    cell.ApplyStyle(column.ItemStyle);
                    cell.Visible = column.Visible;
                    column.InitializeCell(cell, rows[i]);
                    item.AddCell(column.UniqueName, cell);
                }
                Controls.Add(item);
                Items.Add(item);
                item.DataBind();
                OnItemDataBound(item);
            }

            if (AllowPaging)
            {
                _PagerItem = new GridPagerItem(MasterTableView);
                RadComboBox pageSizeComboBox = new RadComboBox();
                pageSizeComboBox.ID = "PageSizeComboBox";
                // The box offers only the current page size, unlike Telerik's pager, which lists
                // several sizes to choose from.
                pageSizeComboBox.Items.Add(new RadComboBoxItem(MasterTableView.PageSize.ToString(CultureInfo.InvariantCulture)));
                _PagerItem.Controls.Add(pageSizeComboBox);
                Controls.Add(_PagerItem);
                OnItemDataBound(_PagerItem);
            }
        }

        private void OnItemDataBound(GridItem item)
        {
            if (ItemDataBound != null)
            {
                ItemDataBound(this, new GridItemEventArgs(item));
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (_PagerItem != null)
            {
                RadComboBox pageSizeComboBox = (RadComboBox)_PagerItem.FindControl("PageSizeComboBox");
                pageSizeComboBox.Attributes["onchange"] =
                    Page.ClientScript.GetPostBackEventReference(this, "PageSize$").Replace("PageSize$'", "PageSize$' + this.value");
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, MasterTableView.ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rgMasterTable");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Thead);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (GridColumn column in Columns)
            {
                if (column.Visible)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.Write(column.HeaderText);
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Tbody);
            foreach (GridDataItem item in Items)
            {
                // Every row gets the class rgRow, unlike Telerik's grid, which gives alternate
                // rows the class rgAltRow.
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rgRow");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                item.RenderControl(writer);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            writer.RenderEndTag();

            if (_PagerItem != null && (PageCount > 1 || PagerStyle.AlwaysVisible))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rgPager");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                for (int page = 0; page < PageCount; page++)
                {
                    if (page == CurrentPageIndex)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "rgCurrentPage");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    }
                    else
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Href,
                            Page.ClientScript.GetPostBackClientHyperlink(this, "Page$" + page.ToString(CultureInfo.InvariantCulture)));
                        writer.RenderBeginTag(HtmlTextWriterTag.A);
                    }
                    writer.Write((page + 1).ToString(CultureInfo.InvariantCulture));
                    writer.RenderEndTag();
                    writer.Write(" ");
                }
                writer.Write(" Page size: ");
                _PagerItem.RenderControl(writer);
                writer.RenderEndTag();
            }
        }
    }
}
