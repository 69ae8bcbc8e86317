/*
 * Runs the main window, which lists the video clips in a source set in its upper pane and the
 * clips in user-chosen archive folders in its lower pane. A source set is four folder paths, one
 * per clip position A to D. They come either from removable drives that hold the clip media folder
 * or from the four path buttons in manual mode, and the set is looked up in _sourceVolumes under
 * _currentSourceKey. Refreshing rebuilds that map and the source drop-down, then reapplies the
 * current selection. That selection fills the path buttons, whose change handler calls
 * updateSourceView. Both panes search on BackgroundWorker instances and turn the completed results
 * into ImageList thumbnails and ListView items. Preview and export pass one shared argument string
 * to external programs named in the settings, and closing is retried on a timer until searches and
 * archive copying are done, after which the window layout is saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using LandaNia.ImageItem;
using LandaNia.Controls;
using LandaNia.Operations;
using DormeLia.Utility;


namespace LandaNia
{
	/// <summary>
	/// メインフォーム
	/// </summary>
	public class FormMain : Form
	{
		/// <summary>
		/// Dictionary key of the permanent manual entry in _sourceVolumes; it equals the Name and
		/// Tag the designer gives _ui_manualSource, so the drop-down lookup by name and the Tag
		/// read back on click both resolve to this entry.
		/// </summary>
		const string _manualSourceKey = "_ui_manualSource";

		/// <summary>
		/// SHGetFileInfoでアイコンを取得するフラグ
		/// </summary>
		const uint SHGFI_ICON = 0x100;

		#region デザイナ生成コントロール
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip _ui_mainMenu;
		private System.Windows.Forms.SplitContainer _ui_horizontalSpilitter;
		private System.Windows.Forms.SplitContainer _ui_verticalSplitter;
		private System.Windows.Forms.ToolStrip _ui_toolBar;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripDropDownButton _ui_sourceSelect;
		private System.Windows.Forms.ToolStripMenuItem _ui_manualSource;
		/// <summary>
		/// Thumbnails for the source pane; cleared and refilled on every source search, so an
		/// item's ImageIndex is only valid until the next refresh.
		/// </summary>
		private System.Windows.Forms.ImageList _sourceImageList;
		private System.Windows.Forms.ImageList _archiveImageList;
		private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem SelectAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ToolToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem OptionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;
		private System.Windows.Forms.FolderBrowserDialog _ui_folderBrowserDialog;
		private System.Windows.Forms.ImageList _volumeImageList;
		private System.Windows.Forms.ContextMenuStrip _ui_folderContextMenu;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuShowInExplorer;
		private System.Windows.Forms.ContextMenuStrip _ui_sourceContextMenu;
		private System.Windows.Forms.ContextMenuStrip _ui_archiveContextMenu;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuAddFolder;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuRemoveFolder;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuSouceExport;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuArchiveExport;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuArchiveShowInExplorer;
		private ImageBrowserView _ui_archiveView;
		/// <summary>
		/// The four path buttons carry Tag "0" to "3", which is both their slot in a string[4]
		/// source entry and, via the letters A to D, the position letter expected in the clip
		/// folder names.
		/// </summary>
		private LandaNia.Controls.PathControl _ui_clipAButton;
		private LandaNia.Controls.PathControl _ui_clipBButton;
		private LandaNia.Controls.PathControl _ui_clipCButton;
		private LandaNia.Controls.PathControl _ui_clipDButton;
		private ImageBrowserView _ui_sourceView;
		private System.Windows.Forms.ToolStripButton _ui_sourceRefresh;
		private ArchiveFolderView _ui_archiveFolderView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private LandaNia.Controls.UnfocasubleButton _ui_downButton;
		private LandaNia.Controls.UnfocasubleButton _ui_upButton;
		private LandaNia.Controls.UnfocasubleButton _ui_minusButton;
		private LandaNia.Controls.UnfocasubleButton _ui_plusButton;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private LandaNia.Controls.ProgressIndicator _ui_sourceViewProgress;
		private LandaNia.Controls.ProgressIndicator _ui_archiveViewProgress;
		private System.Windows.Forms.ToolStripMenuItem PreviewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ExportToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuSoucePreview;
		private System.Windows.Forms.ToolStripMenuItem _ui_menuArchivePreview;
		#endregion

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the component container is disposed here; controls added to Controls are
			// released by base.Dispose.
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Besides layout, this wiring makes several items share one handler: the File refresh item
		/// and the toolbar refresh button both run _ui_sourceRefresh_Click, the File menu and both
		/// context menus route preview and export through menuPreview_Click and menuExport_Click,
		/// and all four path buttons report to _ui_FolderPathChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this._ui_mainMenu = new System.Windows.Forms.MenuStrip();
			this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ui_horizontalSpilitter = new System.Windows.Forms.SplitContainer();
			this._ui_sourceContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ui_menuSoucePreview = new System.Windows.Forms.ToolStripMenuItem();
			this._ui_menuSouceExport = new System.Windows.Forms.ToolStripMenuItem();
			this._sourceImageList = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._ui_toolBar = new System.Windows.Forms.ToolStrip();
			this._ui_sourceRefresh = new System.Windows.Forms.ToolStripButton();
			this._ui_sourceSelect = new System.Windows.Forms.ToolStripDropDownButton();
			this._ui_manualSource = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this._ui_verticalSplitter = new System.Windows.Forms.SplitContainer();
			this._ui_folderContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ui_menuAddFolder = new System.Windows.Forms.ToolStripMenuItem();
			this._ui_menuRemoveFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._ui_menuShowInExplorer = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this._ui_archiveContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ui_menuArchivePreview = new System.Windows.Forms.ToolStripMenuItem();
			this._ui_menuArchiveExport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._ui_menuArchiveShowInExplorer = new System.Windows.Forms.ToolStripMenuItem();
			this._archiveImageList = new System.Windows.Forms.ImageList(this.components);
			this._ui_folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this._volumeImageList = new System.Windows.Forms.ImageList(this.components);
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._ui_sourceViewProgress = new LandaNia.Controls.ProgressIndicator();
			this._ui_sourceView = new ImageBrowserView();
			this._ui_clipAButton = new LandaNia.Controls.PathControl();
			this._ui_clipBButton = new LandaNia.Controls.PathControl();
			this._ui_clipCButton = new LandaNia.Controls.PathControl();
			this._ui_clipDButton = new LandaNia.Controls.PathControl();
			this._ui_archiveFolderView = new ArchiveFolderView();
			this._ui_plusButton = new LandaNia.Controls.UnfocasubleButton();
			this._ui_minusButton = new LandaNia.Controls.UnfocasubleButton();
			this._ui_upButton = new LandaNia.Controls.UnfocasubleButton();
			this._ui_downButton = new LandaNia.Controls.UnfocasubleButton();
			this._ui_archiveViewProgress = new LandaNia.Controls.ProgressIndicator();
			this._ui_archiveView = new ImageBrowserView();
			this._ui_mainMenu.SuspendLayout();
			this._ui_horizontalSpilitter.Panel1.SuspendLayout();
			this._ui_horizontalSpilitter.Panel2.SuspendLayout();
			this._ui_horizontalSpilitter.SuspendLayout();
			this._ui_sourceContextMenu.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this._ui_toolBar.SuspendLayout();
			this._ui_verticalSplitter.Panel1.SuspendLayout();
			this._ui_verticalSplitter.Panel2.SuspendLayout();
			this._ui_verticalSplitter.SuspendLayout();
			this._ui_folderContextMenu.SuspendLayout();
			this._ui_archiveContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ui_mainMenu
			// 
			resources.ApplyResources(this._ui_mainMenu, "_ui_mainMenu");
			this._ui_mainMenu.GripMargin = new System.Windows.Forms.Padding(2);
			this._ui_mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.FileToolStripMenuItem,
				this.EditToolStripMenuItem,
				this.ToolToolStripMenuItem,
				this.HelpToolStripMenuItem});
			this._ui_mainMenu.Name = "_ui_mainMenu";
			this._ui_mainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// FileToolStripMenuItem
			// 
			resources.ApplyResources(this.FileToolStripMenuItem, "FileToolStripMenuItem");
			this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.RefreshToolStripMenuItem,
				this.toolStripSeparator3,
				this.PreviewToolStripMenuItem,
				this.ExportToolStripMenuItem,
				this.toolStripSeparator5,
				this.ExitToolStripMenuItem});
			this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
			this.FileToolStripMenuItem.DropDownClosed += new System.EventHandler(this.FileToolStripMenuItem_DropDownClosed);
			this.FileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.FileToolStripMenuItem_DropDownOpening);
			// 
			// RefreshToolStripMenuItem
			// 
			resources.ApplyResources(this.RefreshToolStripMenuItem, "RefreshToolStripMenuItem");
			this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
			this.RefreshToolStripMenuItem.Click += new System.EventHandler(this._ui_sourceRefresh_Click);
			// 
			// toolStripSeparator3
			// 
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// PreviewToolStripMenuItem
			// 
			resources.ApplyResources(this.PreviewToolStripMenuItem, "PreviewToolStripMenuItem");
			this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
			this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.menuPreview_Click);
			// 
			// ExportToolStripMenuItem
			// 
			resources.ApplyResources(this.ExportToolStripMenuItem, "ExportToolStripMenuItem");
			this.ExportToolStripMenuItem.Name = "ExportToolStripMenuItem";
			this.ExportToolStripMenuItem.Click += new System.EventHandler(this.menuExport_Click);
			// 
			// toolStripSeparator5
			// 
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// ExitToolStripMenuItem
			// 
			resources.ApplyResources(this.ExitToolStripMenuItem, "ExitToolStripMenuItem");
			this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
			this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
			// 
			// EditToolStripMenuItem
			// 
			resources.ApplyResources(this.EditToolStripMenuItem, "EditToolStripMenuItem");
			this.EditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.CopyToolStripMenuItem,
				this.PasteToolStripMenuItem,
				this.toolStripSeparator4,
				this.SelectAllToolStripMenuItem});
			this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
			this.EditToolStripMenuItem.DropDownClosed += new System.EventHandler(this.EditToolStripMenuItem_DropDownClosed);
			this.EditToolStripMenuItem.DropDownOpening += new System.EventHandler(this.EditToolStripMenuItem_DropDownOpening);
			// 
			// CopyToolStripMenuItem
			// 
			resources.ApplyResources(this.CopyToolStripMenuItem, "CopyToolStripMenuItem");
			this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
			this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
			// 
			// PasteToolStripMenuItem
			// 
			resources.ApplyResources(this.PasteToolStripMenuItem, "PasteToolStripMenuItem");
			this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
			this.PasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// SelectAllToolStripMenuItem
			// 
			resources.ApplyResources(this.SelectAllToolStripMenuItem, "SelectAllToolStripMenuItem");
			this.SelectAllToolStripMenuItem.Name = "SelectAllToolStripMenuItem";
			this.SelectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItem_Click);
			// 
			// ToolToolStripMenuItem
			// 
			resources.ApplyResources(this.ToolToolStripMenuItem, "ToolToolStripMenuItem");
			this.ToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.OptionToolStripMenuItem});
			this.ToolToolStripMenuItem.Name = "ToolToolStripMenuItem";
			// 
			// OptionToolStripMenuItem
			// 
			resources.ApplyResources(this.OptionToolStripMenuItem, "OptionToolStripMenuItem");
			this.OptionToolStripMenuItem.Name = "OptionToolStripMenuItem";
			this.OptionToolStripMenuItem.Click += new System.EventHandler(this.OptionToolStripMenuItem_Click);
			// 
			// HelpToolStripMenuItem
			// 
			resources.ApplyResources(this.HelpToolStripMenuItem, "HelpToolStripMenuItem");
			this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AboutToolStripMenuItem});
			this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
			// 
			// AboutToolStripMenuItem
			// 
			resources.ApplyResources(this.AboutToolStripMenuItem, "AboutToolStripMenuItem");
			this.AboutToolStripMenuItem.Image = global::LandaNia.Properties.Resources.AppIcon16;
			this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
			this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
			// 
			// _ui_horizontalSpilitter
			// 
			resources.ApplyResources(this._ui_horizontalSpilitter, "_ui_horizontalSpilitter");
			this._ui_horizontalSpilitter.Name = "_ui_horizontalSpilitter";
			// 
			// _ui_horizontalSpilitter.Panel1
			// 
			resources.ApplyResources(this._ui_horizontalSpilitter.Panel1, "_ui_horizontalSpilitter.Panel1");
			this._ui_horizontalSpilitter.Panel1.Controls.Add(this._ui_sourceViewProgress);
			this._ui_horizontalSpilitter.Panel1.Controls.Add(this._ui_sourceView);
			this._ui_horizontalSpilitter.Panel1.Controls.Add(this.tableLayoutPanel1);
			this._ui_horizontalSpilitter.Panel1.Controls.Add(this._ui_toolBar);
			// 
			// _ui_horizontalSpilitter.Panel2
			// 
			resources.ApplyResources(this._ui_horizontalSpilitter.Panel2, "_ui_horizontalSpilitter.Panel2");
			this._ui_horizontalSpilitter.Panel2.Controls.Add(this._ui_verticalSplitter);
			// 
			// _ui_sourceContextMenu
			// 
			resources.ApplyResources(this._ui_sourceContextMenu, "_ui_sourceContextMenu");
			this._ui_sourceContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._ui_menuSoucePreview,
				this._ui_menuSouceExport});
			this._ui_sourceContextMenu.Name = "_ui_sourceContextMenu";
			this._ui_sourceContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ui_sourceContextMenu_Opening);
			// 
			// _ui_menuSoucePreview
			// 
			resources.ApplyResources(this._ui_menuSoucePreview, "_ui_menuSoucePreview");
			this._ui_menuSoucePreview.Name = "_ui_menuSoucePreview";
			this._ui_menuSoucePreview.Click += new System.EventHandler(this.menuPreview_Click);
			// 
			// _ui_menuSouceExport
			// 
			resources.ApplyResources(this._ui_menuSouceExport, "_ui_menuSouceExport");
			this._ui_menuSouceExport.Name = "_ui_menuSouceExport";
			this._ui_menuSouceExport.Click += new System.EventHandler(this.menuExport_Click);
			// 
			// _sourceImageList
			// 
			this._sourceImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this._sourceImageList, "_sourceImageList");
			this._sourceImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.Controls.Add(this._ui_clipAButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._ui_clipBButton, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._ui_clipCButton, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this._ui_clipDButton, 3, 0);
			this.tableLayoutPanel1.ForeColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// _ui_toolBar
			// 
			resources.ApplyResources(this._ui_toolBar, "_ui_toolBar");
			this._ui_toolBar.BackColor = System.Drawing.Color.Transparent;
			this._ui_toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ui_toolBar.ImageScalingSize = new System.Drawing.Size(35, 35);
			this._ui_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._ui_sourceRefresh,
				this._ui_sourceSelect,
				this.toolStripSeparator6});
			this._ui_toolBar.Name = "_ui_toolBar";
			this._ui_toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// _ui_sourceRefresh
			// 
			resources.ApplyResources(this._ui_sourceRefresh, "_ui_sourceRefresh");
			this._ui_sourceRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ui_sourceRefresh.Image = global::LandaNia.Properties.Resources.refresh;
			this._ui_sourceRefresh.Name = "_ui_sourceRefresh";
			this._ui_sourceRefresh.Click += new System.EventHandler(this._ui_sourceRefresh_Click);
			// 
			// _ui_sourceSelect
			// 
			resources.ApplyResources(this._ui_sourceSelect, "_ui_sourceSelect");
			this._ui_sourceSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._ui_manualSource});
			this._ui_sourceSelect.Image = global::LandaNia.Properties.Resources.videofolder;
			this._ui_sourceSelect.Name = "_ui_sourceSelect";
			this._ui_sourceSelect.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._ui_sourceSelect_DropDownItemClicked);
			// 
			// _ui_manualSource
			// 
			resources.ApplyResources(this._ui_manualSource, "_ui_manualSource");
			this._ui_manualSource.Image = global::LandaNia.Properties.Resources.videofolder;
			this._ui_manualSource.Name = "_ui_manualSource";
			this._ui_manualSource.Tag = "_ui_manualSource";
			// 
			// toolStripSeparator6
			// 
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// _ui_verticalSplitter
			// 
			resources.ApplyResources(this._ui_verticalSplitter, "_ui_verticalSplitter");
			this._ui_verticalSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this._ui_verticalSplitter.Name = "_ui_verticalSplitter";
			// 
			// _ui_verticalSplitter.Panel1
			// 
			resources.ApplyResources(this._ui_verticalSplitter.Panel1, "_ui_verticalSplitter.Panel1");
			this._ui_verticalSplitter.Panel1.Controls.Add(this._ui_archiveFolderView);
			this._ui_verticalSplitter.Panel1.Controls.Add(this._ui_plusButton);
			this._ui_verticalSplitter.Panel1.Controls.Add(this._ui_minusButton);
			this._ui_verticalSplitter.Panel1.Controls.Add(this._ui_upButton);
			this._ui_verticalSplitter.Panel1.Controls.Add(this._ui_downButton);
			this._ui_verticalSplitter.Panel1.Controls.Add(this.toolStrip1);
			// 
			// _ui_verticalSplitter.Panel2
			// 
			resources.ApplyResources(this._ui_verticalSplitter.Panel2, "_ui_verticalSplitter.Panel2");
			this._ui_verticalSplitter.Panel2.Controls.Add(this._ui_archiveViewProgress);
			this._ui_verticalSplitter.Panel2.Controls.Add(this._ui_archiveView);
			// 
			// _ui_folderContextMenu
			// 
			resources.ApplyResources(this._ui_folderContextMenu, "_ui_folderContextMenu");
			this._ui_folderContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._ui_menuAddFolder,
				this._ui_menuRemoveFolder,
				this.toolStripSeparator1,
				this._ui_menuShowInExplorer});
			this._ui_folderContextMenu.Name = "_ui_folderContextMenu";
			this._ui_folderContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ui_folderContextMenu_Opening);
			// 
			// _ui_menuAddFolder
			// 
			resources.ApplyResources(this._ui_menuAddFolder, "_ui_menuAddFolder");
			this._ui_menuAddFolder.Name = "_ui_menuAddFolder";
			this._ui_menuAddFolder.Click += new System.EventHandler(this._ui_menuAddFolder_Click);
			// 
			// _ui_menuRemoveFolder
			// 
			resources.ApplyResources(this._ui_menuRemoveFolder, "_ui_menuRemoveFolder");
			this._ui_menuRemoveFolder.Name = "_ui_menuRemoveFolder";
			this._ui_menuRemoveFolder.Click += new System.EventHandler(this._ui_menuRemoveFolder_Click);
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// _ui_menuShowInExplorer
			// 
			resources.ApplyResources(this._ui_menuShowInExplorer, "_ui_menuShowInExplorer");
			this._ui_menuShowInExplorer.Name = "_ui_menuShowInExplorer";
			this._ui_menuShowInExplorer.Click += new System.EventHandler(this._ui_menuShowInExplorer_Click);
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// _ui_archiveContextMenu
			// 
			resources.ApplyResources(this._ui_archiveContextMenu, "_ui_archiveContextMenu");
			this._ui_archiveContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._ui_menuArchivePreview,
				this._ui_menuArchiveExport,
				this.toolStripSeparator2,
				this._ui_menuArchiveShowInExplorer});
			this._ui_archiveContextMenu.Name = "_ui_archiveContextMenu";
			this._ui_archiveContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ui_archiveContextMenu_Opening);
			// 
			// _ui_menuArchivePreview
			// 
			resources.ApplyResources(this._ui_menuArchivePreview, "_ui_menuArchivePreview");
			this._ui_menuArchivePreview.Name = "_ui_menuArchivePreview";
			this._ui_menuArchivePreview.Click += new System.EventHandler(this.menuPreview_Click);
			// 
			// _ui_menuArchiveExport
			// 
			resources.ApplyResources(this._ui_menuArchiveExport, "_ui_menuArchiveExport");
			this._ui_menuArchiveExport.Name = "_ui_menuArchiveExport";
			this._ui_menuArchiveExport.Click += new System.EventHandler(this.menuExport_Click);
			// 
			// toolStripSeparator2
			// 
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// _ui_menuArchiveShowInExplorer
			// 
			resources.ApplyResources(this._ui_menuArchiveShowInExplorer, "_ui_menuArchiveShowInExplorer");
			this._ui_menuArchiveShowInExplorer.Name = "_ui_menuArchiveShowInExplorer";
			this._ui_menuArchiveShowInExplorer.Click += new System.EventHandler(this._ui_menuArchiveShowInExplorer_Click);
			// 
			// _archiveImageList
			// 
			this._archiveImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this._archiveImageList, "_archiveImageList");
			this._archiveImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _ui_folderBrowserDialog
			// 
			resources.ApplyResources(this._ui_folderBrowserDialog, "_ui_folderBrowserDialog");
			// 
			// _volumeImageList
			// 
			this._volumeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this._volumeImageList, "_volumeImageList");
			this._volumeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// _ui_sourceViewProgress
			// 
			resources.ApplyResources(this._ui_sourceViewProgress, "_ui_sourceViewProgress");
			this._ui_sourceViewProgress.AnimationSpeed = 95;
			this._ui_sourceViewProgress.BackColor = System.Drawing.SystemColors.Window;
			this._ui_sourceViewProgress.CircleColor = System.Drawing.Color.Blue;
			this._ui_sourceViewProgress.Name = "_ui_sourceViewProgress";
			this._ui_sourceViewProgress.NumberOfCircles = 24;
			this._ui_sourceViewProgress.NumberOfVisibleCircles = 20;
			this._ui_sourceViewProgress.Percentage = 0F;
			this._ui_sourceViewProgress.TabStop = false;
			// 
			// _ui_sourceView
			// 
			resources.ApplyResources(this._ui_sourceView, "_ui_sourceView");
			this._ui_sourceView.AllowDragItem = true;
			this._ui_sourceView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._ui_sourceView.ContextMenuStrip = this._ui_sourceContextMenu;
			this._ui_sourceView.HideSelection = false;
			this._ui_sourceView.LargeImageList = this._sourceImageList;
			this._ui_sourceView.Name = "_ui_sourceView";
			this._ui_sourceView.OwnerDraw = true;
			this._ui_sourceView.ShowItemToolTips = true;
			this._ui_sourceView.UseCompatibleStateImageBehavior = false;
			this._ui_sourceView.DoubleClick += new System.EventHandler(this.imageBrowserView_DoubleClick);
			// 
			// _ui_clipAButton
			// 
			resources.ApplyResources(this._ui_clipAButton, "_ui_clipAButton");
			this._ui_clipAButton.AllowDrop = true;
			this._ui_clipAButton.AutoEllipsis = true;
			this._ui_clipAButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_clipAButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_clipAButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_clipAButton.FolderPath = null;
			this._ui_clipAButton.FolderPathNoEvent = null;
			this._ui_clipAButton.FolderSelectionDescription = null;
			this._ui_clipAButton.ForeColor = System.Drawing.Color.Black;
			this._ui_clipAButton.Name = "_ui_clipAButton";
			this._ui_clipAButton.NullText = "Clip A";
			this._ui_clipAButton.Tag = "0";
			this._ui_clipAButton.UseVisualStyleBackColor = true;
			this._ui_clipAButton.FolderPathChanged += new LandaNia.Controls.PathControl.FolderPathChangedEventHandler(this._ui_FolderPathChanged);
			// 
			// _ui_clipBButton
			// 
			resources.ApplyResources(this._ui_clipBButton, "_ui_clipBButton");
			this._ui_clipBButton.AllowDrop = true;
			this._ui_clipBButton.AutoEllipsis = true;
			this._ui_clipBButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_clipBButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_clipBButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_clipBButton.FolderPath = null;
			this._ui_clipBButton.FolderPathNoEvent = null;
			this._ui_clipBButton.FolderSelectionDescription = null;
			this._ui_clipBButton.ForeColor = System.Drawing.Color.Black;
			this._ui_clipBButton.Name = "_ui_clipBButton";
			this._ui_clipBButton.NullText = "Clip B";
			this._ui_clipBButton.Tag = "1";
			this._ui_clipBButton.UseVisualStyleBackColor = true;
			this._ui_clipBButton.FolderPathChanged += new LandaNia.Controls.PathControl.FolderPathChangedEventHandler(this._ui_FolderPathChanged);
			// 
			// _ui_clipCButton
			// 
			resources.ApplyResources(this._ui_clipCButton, "_ui_clipCButton");
			this._ui_clipCButton.AllowDrop = true;
			this._ui_clipCButton.AutoEllipsis = true;
			this._ui_clipCButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_clipCButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_clipCButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_clipCButton.FolderPath = null;
			this._ui_clipCButton.FolderPathNoEvent = null;
			this._ui_clipCButton.FolderSelectionDescription = null;
			this._ui_clipCButton.ForeColor = System.Drawing.Color.Black;
			this._ui_clipCButton.Name = "_ui_clipCButton";
			this._ui_clipCButton.NullText = "Clip C";
			this._ui_clipCButton.Tag = "2";
			this._ui_clipCButton.UseVisualStyleBackColor = true;
			this._ui_clipCButton.FolderPathChanged += new LandaNia.Controls.PathControl.FolderPathChangedEventHandler(this._ui_FolderPathChanged);
			// 
			// _ui_clipDButton
			// 
			resources.ApplyResources(this._ui_clipDButton, "_ui_clipDButton");
			this._ui_clipDButton.AllowDrop = true;
			this._ui_clipDButton.AutoEllipsis = true;
			this._ui_clipDButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_clipDButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_clipDButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_clipDButton.FolderPath = null;
			this._ui_clipDButton.FolderPathNoEvent = null;
			this._ui_clipDButton.FolderSelectionDescription = null;
			this._ui_clipDButton.ForeColor = System.Drawing.Color.Black;
			this._ui_clipDButton.Name = "_ui_clipDButton";
			this._ui_clipDButton.NullText = "Clip D";
			this._ui_clipDButton.Tag = "3";
			this._ui_clipDButton.UseVisualStyleBackColor = false;
			this._ui_clipDButton.FolderPathChanged += new LandaNia.Controls.PathControl.FolderPathChangedEventHandler(this._ui_FolderPathChanged);
			// 
			// _ui_archiveFolderView
			// 
			resources.ApplyResources(this._ui_archiveFolderView, "_ui_archiveFolderView");
			this._ui_archiveFolderView.AllowDrop = true;
			this._ui_archiveFolderView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._ui_archiveFolderView.ContextMenuStrip = this._ui_folderContextMenu;
			this._ui_archiveFolderView.FullRowSelect = true;
			this._ui_archiveFolderView.HideSelection = false;
			this._ui_archiveFolderView.Name = "_ui_archiveFolderView";
			this._ui_archiveFolderView.ShowLines = false;
			this._ui_archiveFolderView.ShowNodeToolTips = true;
			this._ui_archiveFolderView.ShowPlusMinus = false;
			this._ui_archiveFolderView.ShowRootLines = false;
			this._ui_archiveFolderView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._ui_archiveFolderView_AfterSelect);
			// 
			// _ui_plusButton
			// 
			resources.ApplyResources(this._ui_plusButton, "_ui_plusButton");
			this._ui_plusButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_plusButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_plusButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_plusButton.Image = global::LandaNia.Properties.Resources.plus;
			this._ui_plusButton.Name = "_ui_plusButton";
			this._ui_plusButton.UseVisualStyleBackColor = true;
			this._ui_plusButton.Click += new System.EventHandler(this._ui_plusButton_Click);
			// 
			// _ui_minusButton
			// 
			resources.ApplyResources(this._ui_minusButton, "_ui_minusButton");
			this._ui_minusButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_minusButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_minusButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_minusButton.Image = global::LandaNia.Properties.Resources.minus;
			this._ui_minusButton.Name = "_ui_minusButton";
			this._ui_minusButton.UseVisualStyleBackColor = true;
			this._ui_minusButton.Click += new System.EventHandler(this._ui_minusButton_Click);
			// 
			// _ui_upButton
			// 
			resources.ApplyResources(this._ui_upButton, "_ui_upButton");
			this._ui_upButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_upButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_upButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_upButton.Image = global::LandaNia.Properties.Resources.up;
			this._ui_upButton.Name = "_ui_upButton";
			this._ui_upButton.UseVisualStyleBackColor = true;
			this._ui_upButton.Click += new System.EventHandler(this._ui_upButton_Click);
			// 
			// _ui_downButton
			// 
			resources.ApplyResources(this._ui_downButton, "_ui_downButton");
			this._ui_downButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._ui_downButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
			this._ui_downButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
			this._ui_downButton.Image = global::LandaNia.Properties.Resources.down;
			this._ui_downButton.Name = "_ui_downButton";
			this._ui_downButton.UseVisualStyleBackColor = true;
			this._ui_downButton.Click += new System.EventHandler(this._ui_downButton_Click);
			// 
			// _ui_archiveViewProgress
			// 
			resources.ApplyResources(this._ui_archiveViewProgress, "_ui_archiveViewProgress");
			this._ui_archiveViewProgress.AnimationSpeed = 95;
			this._ui_archiveViewProgress.BackColor = System.Drawing.SystemColors.Window;
			this._ui_archiveViewProgress.CircleColor = System.Drawing.Color.Blue;
			this._ui_archiveViewProgress.Name = "_ui_archiveViewProgress";
			this._ui_archiveViewProgress.NumberOfCircles = 24;
			this._ui_archiveViewProgress.NumberOfVisibleCircles = 20;
			this._ui_archiveViewProgress.Percentage = 0F;
			this._ui_archiveViewProgress.TabStop = false;
			// 
			// _ui_archiveView
			// 
			resources.ApplyResources(this._ui_archiveView, "_ui_archiveView");
			this._ui_archiveView.AllowDrop = true;
			this._ui_archiveView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._ui_archiveView.ContextMenuStrip = this._ui_archiveContextMenu;
			this._ui_archiveView.HideSelection = false;
			this._ui_archiveView.LargeImageList = this._archiveImageList;
			this._ui_archiveView.Name = "_ui_archiveView";
			this._ui_archiveView.ShowGroups = false;
			this._ui_archiveView.ShowItemToolTips = true;
			this._ui_archiveView.TileSize = new System.Drawing.Size(160, 96);
			this._ui_archiveView.UseCompatibleStateImageBehavior = false;
			this._ui_archiveView.DragDrop += new System.Windows.Forms.DragEventHandler(this._ui_archiveView_DragDrop);
			this._ui_archiveView.DoubleClick += new System.EventHandler(this.imageBrowserView_DoubleClick);
			// 
			// FormMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ui_horizontalSpilitter);
			this.Controls.Add(this._ui_mainMenu);
			this.Name = "FormMain";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.FormMain_Shown);
			this._ui_mainMenu.ResumeLayout(false);
			this._ui_mainMenu.PerformLayout();
			this._ui_horizontalSpilitter.Panel1.ResumeLayout(false);
			this._ui_horizontalSpilitter.Panel2.ResumeLayout(false);
			this._ui_horizontalSpilitter.ResumeLayout(false);
			this._ui_sourceContextMenu.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this._ui_toolBar.ResumeLayout(false);
			this._ui_toolBar.PerformLayout();
			this._ui_verticalSplitter.Panel1.ResumeLayout(false);
			this._ui_verticalSplitter.Panel2.ResumeLayout(false);
			this._ui_verticalSplitter.ResumeLayout(false);
			this._ui_folderContextMenu.ResumeLayout(false);
			this._ui_archiveContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		/// <summary>
		/// Drives the deferred close: FormMain_FormClosing starts it whenever it has to cancel a
		/// close, and each tick tries Close again.
		/// </summary>
		private Timer _closingTimer = new Timer();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormMain()
		{
			//アップグレードをチェック
			if ( !Properties.Settings.Default.IsUpgraded )
			{
				// Settings.Upgrade copies values saved by a previous application version; the
				// IsUpgraded flag, stored as false by default, keeps this from running again on
				// later starts.
				Properties.Settings.Default.Upgrade();
				Properties.Settings.Default.IsUpgraded = true;
				Properties.Settings.Default.Save();
			}

			// Controls must exist before the splitter limits below can be set on them.
			InitializeComponent();

			// Minimum pane sizes in pixels: 160 for both halves of the horizontal split, and 160
			// for the folder tree against 450 for the archive list.
			_ui_horizontalSpilitter.Panel1MinSize = 160;
			_ui_horizontalSpilitter.Panel2MinSize = 160;

			_ui_verticalSplitter.Panel1MinSize = 160;
			_ui_verticalSplitter.Panel2MinSize = 450;

			//ソース画面の手動設定（最後に選択した内容で上書き）
			_sourceVolumes = new Dictionary<string, string[]>();
			// The manual entry starts with four empty slots; isSetComplete treats any null slot as
			// unfinished, so no source search runs until all four buttons are filled.
			_sourceVolumes.Add( _manualSourceKey, new string[] { null, null, null, null } );
			_currentSourceKey = _manualSourceKey;
		}

		/// <summary>
		/// Reports whether the OS is 64-bit from environment variables rather than from the process
		/// bitness, so a 32-bit process on a 64-bit OS still answers true.
		/// </summary>
		private bool IS64BitOS()
		{
			//参考：http://msdn.microsoft.com/library/cc147859.aspx
			//環境変数 "PROCESSOR_ARCHITECTURE" の値が "x86"の場合、32ビット版OS。
			//64ビットOSの上で動いている32ビット版のプロセスの場合は、 64ビットOS。
			//その場合は、環境変数 "PROCESSOR_ARCHITEW6432" を参照するとよい。
			string architecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
			// A value other than x86, for example AMD64, means a 64-bit OS; a missing or x86 value
			// needs the second check.
			if ( architecture == null || architecture == "x86" )
			{
				//64ビットOSの上で32ビット版のプロセスが動いている状態かどうか
				string value = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
				// PROCESSOR_ARCHITEW6432 is only set for a 32-bit process on a 64-bit OS, so its
				// absence, or x86, means a genuinely 32-bit system.
				if ( value == null || value == "x86" )
				{
					return false;	//32ビットOS
				}
				else
				{
					return true;	//64ビットOS
				}
			}
			else
			{
				return true;	//64ビットOS
			}
		}

		/// <summary>
		/// Restores the saved window geometry and fills in default paths for the two external
		/// programs when the settings hold none.
		/// </summary>
		void FormMain_Load(object sender, EventArgs e)
		{
			//初回起動でない場合、前回終了時のウインドウサイズ情報を復元
			if ( !Properties.Settings.Default.IsFirstBoot )
			{
				// IsFirstBoot is only set to false by a completed close, so on the very first
				// start the designer geometry is kept.
				this.Location = Properties.Settings.Default.FormMainLocation;
				this.ClientSize = Properties.Settings.Default.FormMainClientSize;
				_ui_horizontalSpilitter.SplitterDistance =
					Properties.Settings.Default.HorizontalSplitterDistance;
				_ui_verticalSplitter.SplitterDistance =
					Properties.Settings.Default.VerticalSplitterDistance;
			}

			// On a 64-bit OS the 32-bit Program Files folder is used, on a 32-bit OS the normal
			// one; the external programs are expected under a fixed subfolder of it.
			string baseDirectory = string.Empty;
			if ( IS64BitOS() )
			{
				//64bit OS
				baseDirectory = Environment.GetEnvironmentVariable( "ProgramFiles(x86)" );
			}
			else
			{
				//32bit OS
				baseDirectory = Environment.GetEnvironmentVariable( "ProgramFiles" );
			}
			baseDirectory = Path.Combine( baseDirectory, @"Canopus\AVCHD converter" );

			// Defaults are written only for empty settings, so a path chosen in the options dialog
			// is never overwritten here.
			if ( string.IsNullOrEmpty( Properties.Settings.Default.PlaybackApp ) )
			{
				//外部プレビュアー
				Properties.Settings.Default.PlaybackApp =
					Path.Combine(baseDirectory, "AvcHDPrvW.exe");
			}

			// OS major version 6 or higher selects the first program name, anything lower the
			// second.
			if ( string.IsNullOrEmpty( Properties.Settings.Default.TranscodeApp ) )
			{
				//外部トランスコードアプリ
				if ( System.Environment.OSVersion.Version.Major >= 6 )
				{
					//Vista upper
					Properties.Settings.Default.TranscodeApp =
						Path.Combine(baseDirectory, "AvcHD2HQV.exe");
				}
				else
				{
					//XP
					Properties.Settings.Default.TranscodeApp =
						Path.Combine(baseDirectory, "AvcHD2HQW.exe");
				}
			}
		}

		/// <summary>
		///開始
		/// Showしてから行う処理を定義
		/// </summary>
		void FormMain_Shown(object sender, EventArgs e)
		{
			//クローズ用のタイマーを設定
			_closingTimer.Interval = 100;
			// The tick handler is attached here rather than in the constructor, so the deferred
			// close only works once the form has been shown.
			_closingTimer.Tick += new EventHandler(closedTimer_Tick);

			//起動時にドライブ列挙
			_ui_sourceRefresh_Click( this, new EventArgs() );

			//{ビデオ}フォルダのアイコンを手動設定ボタンに設定
			try
			{
				Bitmap manualSourceImage;

				//{ビデオ}のパス取得
				string videosPath = string.Empty;
				// Buffer that SHGetSpecialFolderPath fills with the folder path.
				StringBuilder pbuf = new StringBuilder( 262 );
				// If the special folder lookup fails, videosPath stays empty and the icon call
				// works on the empty path.
				if ( ShellApi.SHGetSpecialFolderPath(IntPtr.Zero, pbuf, ShellApi.CSIDL.CSIDL_MYVIDEO, false) )
				{
					videosPath = pbuf.ToString();
				}

				//{ビデオ}のアイコン取得
				SHFILEINFO sfi = new SHFILEINFO();
				// Asks the shell for the icon handle of the videos folder; any failure in this
				// block, including converting the handle, is swallowed and the designer images
				// stay on the buttons.
				Win32.SHGetFileInfo(
					videosPath,
					0,
					ref sfi,
					(uint)Marshal.SizeOf(sfi),
					SHGFI_ICON);

				//Bitmap変換
				manualSourceImage = Icon.FromHandle( sfi.hIcon ).ToBitmap();

				//手動設定ボタンに設定
				_ui_manualSource.Image = manualSourceImage;
				// Both the manual menu item and the drop-down button get the icon, since the
				// drop-down button mirrors whichever item is selected.
				_ui_sourceSelect.Image = manualSourceImage;
			}
			catch( Exception )
			{}
		}

		/// <summary>
		/// Fires 100 ms after a cancelled close and retries it.
		/// </summary>
		private void closedTimer_Tick(object sender, EventArgs e)
		{
			// Stopped before Close so that, if FormMain_FormClosing cancels again, its Start
			// restarts the wait instead of leaving a running timer.
			_closingTimer.Stop();

			//閉じる
			this.Close();
		}

		/// <summary>
		/// 終了前処理
		/// 設定を保存
		/// </summary>
		void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			//ウインドウを非表示にする
			this.Visible = false;

			//以下はCloseに対するキャンセル処理
			if ( _clipSearcher != null && _clipSearcher.IsBusy )
			{
				// CancelAsync is requested only once per worker; later retries just wait for
				// IsBusy to turn false.
				if ( !_clipSearcher.CancellationPending )
				{
					//非同期検索中ならキャンセルを発動し
					_clipSearcher.CancelAsync();
				}
				//実際の終了処理は一定時間後に実施
				e.Cancel = true;
			}

			// Same handling for the archive search worker; both checks run, so either busy worker
			// alone postpones the close.
			if ( _archiveClipSearcher != null && _archiveClipSearcher.IsBusy )
			{
				if ( !_archiveClipSearcher.CancellationPending )
				{
					//アーカイブビューに対しても同様
					_archiveClipSearcher.CancelAsync();
				}
				//実際の終了処理は一定時間後に実施
				e.Cancel = true;
			}

			//アーカイブビュー側がコピー処理中なら閉じない
			if ( Application.OpenForms[ typeof( FormClipArchive ).Name ] != null )
			{
				// The open archive copy form is asked to close, and the main window waits for it
				// on the next timer tick.
				Application.OpenForms[ typeof( FormClipArchive ).Name ].Close();
				//実際の終了処理は一定時間後に実施
				e.Cancel = true;
			}

			//呼び出し側がキャンセル指定している場合は，設定を保存しない
			if ( e.Cancel )
			{
				//閉じる動作は，Cancelをキャンセルしない限り有効なので
				//一定時間後にウインドウを閉じる
				_closingTimer.Start();

				// Settings are saved only on the pass where nothing is busy, so a retried close
				// saves exactly once.
				return;
			}

			//二回目以降の起動であることを保存
			Properties.Settings.Default.IsFirstBoot = false;

			//ウインドウサイズを保存
			Properties.Settings.Default.FormMainLocation = this.Location;
			// These values are read back by FormMain_Load on the next start once IsFirstBoot is
			// false.
			Properties.Settings.Default.FormMainClientSize = this.ClientSize;
			Properties.Settings.Default.HorizontalSplitterDistance = _ui_horizontalSpilitter.SplitterDistance;
			Properties.Settings.Default.VerticalSplitterDistance = _ui_verticalSplitter.SplitterDistance;

			//アーカイブフォルダの一覧を保存
			_ui_archiveFolderView.SaveArchiveFolders();

			//以降がC#の設定ファイルに記載された情報を保存
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// 手動設定用のフォルダダイアログにてフォルダを選択した場合、
		/// フォルダの階層をチェックし、ディレクトリ選択を許可するかのイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		void _ui_FolderPathChanged(object sender)
		{
			//フォルダが選択された状態
			PathControl targetClipButton = (PathControl)sender;

			//手動設定の場合は階層の誤設定が入ってくる場合があるため
			//ディレクトリ選択後は
			//Clip/Media内から02A_NNNNを探し，そのドライブ情報を保存する
			if ( _currentSourceKey == _manualSourceKey )
			{
				// A null path means the button's selection was cleared; the else branch only
				// rebuilds the view from the stored slots.
				if ( targetClipButton.FolderPath != null )
				{
					// The chosen folder is accepted only if its clip media subfolder holds a
					// directory whose third character is this button's letter; for example, button
					// C (Tag "2") accepts a folder containing "02C_0001".
					string mediaDirectory = Path.Combine(targetClipButton.FolderPath, Properties.Resources.String_ClipMediaPath);
					string[] clipSerials = new string[] { "A", "B", "C", "D" };
					bool isRootPath = false;
					if ( Directory.Exists(mediaDirectory) )
					{
						string[] mediaClips = Directory.GetDirectories(mediaDirectory);
						foreach ( string clip in mediaClips )
						{
							string subDirectoryName = Path.GetFileName(clip);
							// Regex.IsMatch finds the pattern anywhere in the name, and the third
							// character of the name is then compared with the button letter.
							if (Regex.IsMatch(subDirectoryName,
								"[0-9]{2}[ABCD][_][0-9]{4}") &&
								(subDirectoryName.Substring(2, 1) == clipSerials[int.Parse((string)targetClipButton.Tag)]))
							{
								isRootPath = true;
								break;
							}
						}
					}

					// The manual entry's array is changed in place, so the dictionary sees the new
					// slot without being reassigned.
					string[] clipDirectories = _sourceVolumes[ _manualSourceKey ];
					if ( isRootPath )
					{
						//{Clip/Media/02A_NNNN}が見つかっている
						//＝Clip/Media配下のフォルダを選択した

						//ボタンの位置に格納する
						clipDirectories[ int.Parse( (string)targetClipButton.Tag ) ] =
							targetClipButton.FolderPath;
						//Clipビューを更新
						updateSourceView();
					}
					else
					{
						//Clip/Media配下のフォルダを選択しなかったので
						//前回選択値で戻す
						string oldFullPath =
							clipDirectories[ int.Parse( (string)targetClipButton.Tag ) ];
						// With no earlier value the button keeps the rejected path; with one,
						// FolderPathNoEvent puts it back without raising FolderPathChanged and
						// re-entering this handler.
						if ( oldFullPath != null )
						{
							targetClipButton.FolderPathNoEvent = oldFullPath;
						}
						
						//警告を表示
						MessageBox.Show(
							Properties.Resources.String_Error_VolumeSelect,
							Application.ProductName,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
				}
				else
				{
					//フォルダ選択取り消し
					updateSourceView();
				}
			}
			else
			{
				//手動設定以外の場合はドライブ一覧を表示してるだけなので
				//フォルダ選択の取り消しだけを意味する
				updateSourceView();
			}
		}

		/// <summary>
		/// リストが設定完了の状態かどうかを判定する
		/// </summary>
		/// <param name="medias">チェックするリスト</param>
		/// <returns>設定完了ならTrue</returns>
		private bool isSetComplete(string[] medias)
		{
			// Returns false as soon as any slot is null; an empty array returns true.
			bool ret = true;
			foreach ( string media in medias )
			{
				//未設定のものがあれば未完了
				if ( media == null )
				{
					ret = false;
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Only the worker held here may update the source view; a replaced worker's completion is
		/// ignored by _clipSearcher_RunWorkerCompleted.
		/// </summary>
		private BackgroundWorker _clipSearcher;
		private BackgroundWorker _archiveClipSearcher;
		/// <summary>
		/// Key to string[4] of folder paths by position A to D; drive keys come from clip folder
		/// names, and the manual key is always present and survives every refresh.
		/// </summary>
		private Dictionary<string, string[]> _sourceVolumes;
		/// <summary>
		/// Selects the entry that updateSourceView searches and decides whether the path buttons
		/// are editable.
		/// </summary>
		private string _currentSourceKey;

		/// <summary>
		/// ソースのClip一覧表示を更新する
		/// </summary>
		private void updateSourceView()
		{
			//実行中ならキャンセルする
			if ( _clipSearcher != null && _clipSearcher.IsBusy )
			{
				// The old worker is cancelled and a new one is started. The old worker's
				// completion is no longer the current searcher and is dropped, so stale results
				// never reach the cleared view and the progress of the new search goes on.
				_clipSearcher.CancelAsync();
			}

			//表示をクリア
			_ui_sourceView.BeginUpdate();
			// The list and its image list are cleared together so that no item is left pointing at
			// a removed thumbnail index.
			_ui_sourceView.Clear();
			_sourceImageList.Images.Clear();
			_ui_sourceView.EndUpdate();

			//選択中のソースを取得
			string[] sourceList = _sourceVolumes[ _currentSourceKey ];

			//チェック
			if ( isSetComplete(sourceList) )
			{
				//進捗表示開始
				_ui_sourceViewProgress.Visible = true;
				_ui_sourceViewProgress.Start();

				//非同期にて検索を開始する
				_clipSearcher = new BackgroundWorker();
				_clipSearcher.WorkerSupportsCancellation = true;
				ClipSearchOperation searchOperation = new ClipSearchOperation();
				_clipSearcher.DoWork += new DoWorkEventHandler( searchOperation.DoWork );

				_clipSearcher.RunWorkerCompleted +=
					new RunWorkerCompletedEventHandler( _clipSearcher_RunWorkerCompleted );
				// The four-path array is passed as the worker argument; the manual array is shared
				// with the dictionary, so a later slot change also reaches it.
				_clipSearcher.RunWorkerAsync( sourceList );
			}
		}

		/// <summary>
		/// 非同期検索が完了した際の、結果を処理する
		/// </summary>
		private void _clipSearcher_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			//キャンセルされた古い検索の完了は捨てる
			if ( sender != _clipSearcher )
			{
				// A cancelled search's completion arrives after its replacement has started and
				// must not stop the new progress indicator or touch the view.
				return;
			}

			//進捗表示終了
			_ui_sourceViewProgress.Visible = false;
			_ui_sourceViewProgress.Stop();

			//正常に完了していたら表示を更新
			//＝キャンセルされた場合は捨てる
			if ( !e.Cancelled )
			{
				// e.Result is read only when not cancelled, because BackgroundWorker throws on
				// reading Result after cancellation.
				List<ImageItem.ImageItem> viewItems = (List<ImageItem.ImageItem>)e.Result;

				_ui_sourceView.BeginUpdate();
				foreach ( ImageItem.ImageItem item in viewItems )
				{
					// The new image's index is Count - 1 right after Add; with two thumbnails
					// already present it becomes 2, and items without a thumbnail keep their
					// default index.
					if ( item.ThumbnailImage != null )
					{
						//ImageListにアイコン追加
						_sourceImageList.Images.Add( item.ThumbnailImage );
						//アイテムに、アイコンのIndexを設定
						item.ImageIndex = _sourceImageList.Images.Count - 1;
					}

					//リストビューアイテムを追加
					_ui_sourceView.Items.Add( item );
				}
				_ui_sourceView.EndUpdate();
				_ui_sourceView.Invalidate();
			}
		}

		/// <summary>
		/// アーカイブのClip一覧表示を更新する
		/// </summary>
		private void updateArchiveView()
		{
			//実行中ならキャンセルする
			if ( _archiveClipSearcher != null
				&& _archiveClipSearcher.IsBusy )
			{
				// The archive view is cleared and refilled even while the old search is still
				// stopping.
				_archiveClipSearcher.CancelAsync();
			}

			//表示をクリア
			_ui_archiveView.BeginUpdate();
			_ui_archiveView.Clear();
			_archiveImageList.Images.Clear();
			_ui_archiveView.EndUpdate();

			//選択中のアーカイブが無かったら何もしない
			if ( _ui_archiveFolderView.SelectedFolder == null )
			{
				return;
			}

			//アーカイブが存在しなかったら何もしない
			if ( !Directory.Exists( _ui_archiveFolderView.SelectedFolder ) )
			{
				return;
			}

			//進捗表示開始
			_ui_archiveViewProgress.Visible = true;
			_ui_archiveViewProgress.Start();

			//非同期にて検索を開始する
			_archiveClipSearcher = new BackgroundWorker();
			_archiveClipSearcher.WorkerSupportsCancellation = true;
			ArchiveClipSearchOperation searchOperation = new ArchiveClipSearchOperation();
			_archiveClipSearcher.DoWork += new DoWorkEventHandler( searchOperation.DoWork );

			_archiveClipSearcher.RunWorkerCompleted +=
				new RunWorkerCompletedEventHandler( _archiveClipSearcher_RunWorkerCompleted );
			// The selected folder path is the worker argument.
			_archiveClipSearcher.RunWorkerAsync( _ui_archiveFolderView.SelectedFolder );
		}

		/// <summary>
		/// 非同期検索が完了した際の、結果を処理する
		/// </summary>
		private void _archiveClipSearcher_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			//進捗表示終了
			_ui_archiveViewProgress.Visible = false;
			// Unlike the source side, there is no sender check here, so any completion hides the
			// progress indicator.
			_ui_archiveViewProgress.Stop();

			//正常に完了していたら表示を更新
			//＝キャンセルされた場合は捨てる
			if ( !e.Cancelled )
			{
				List<ImageItem.ImageItem> viewItems = (List<ImageItem.ImageItem>)e.Result;

				_ui_archiveView.BeginUpdate();
				foreach(ImageItem.ImageItem item in viewItems)
				{
					if ( item.ThumbnailImage != null )
					{
						//ImageListにアイコン追加
						_archiveImageList.Images.Add( item.ThumbnailImage );
						//アイテムに、アイコンのIndexを設定
						item.ImageIndex = _archiveImageList.Images.Count - 1;
					}
						
					//リストビューアイテムを追加
					_ui_archiveView.Items.Add( item );
				}
				_ui_archiveView.EndUpdate();
				_ui_archiveView.Invalidate();
			}
		}

		#region リストビューコントロール
		/// <summary>
		/// Tree選択時のイベントハンドラ
		/// </summary>
		private void _ui_archiveFolderView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			//アーカイブビューの更新
			updateArchiveView();
		}

		#endregion

		#region ソースメニュー処理
		/// <summary>
		/// 現在のドライブ状態を取得する
		/// </summary>
		/// <param name="sourceVolumes">取得したフォルダ名称 key=連番</param>
		private void refreshClipVolumes(ref Dictionary<string, string[]> sourceVolumes)
		{
			//旧情報削除
			string[] keys = new string[ sourceVolumes.Keys.Count ];
			// Keys are copied first because removing from a Dictionary while enumerating its Keys
			// throws.
			sourceVolumes.Keys.CopyTo( keys, 0 );
			foreach ( string key in keys )
			{
				//手動設定以外を削除
				if ( !key.Equals( _manualSourceKey ) )
				{
					sourceVolumes.Remove( key );
				}
			}
			//Clip/Mediaを持つドライブ抽出
			foreach ( DriveInfo info in DriveInfo.GetDrives() )
			{
				// Only removable drives that report IsReady are searched, so an empty card reader
				// slot is skipped.
				if ( info.DriveType == DriveType.Removable && info.IsReady )
				{
					string clipDirectory = Path.Combine(
						info.RootDirectory.FullName,
						Properties.Resources.String_ClipMediaPath );

					if ( Directory.Exists( clipDirectory ) )
					{
						//Clip/Media配下の全ディレクトリから
						//{連番}{ABCD}_{シリアル}の名称を正規表現で検索
						string[] directories = Directory.GetDirectories(
							clipDirectory, "*", SearchOption.AllDirectories );
						// Every directory below the clip media folder is tested, not only its
						// direct children.
						foreach ( string directory in directories )
						{
							string directoryName = Path.GetFileName( directory );
							// For a name like "02C_0001", removing the third character gives the
							// key "02_0001" shared by all four positions, and 'C' - 'A' = 2 picks
							// the slot; each slot stores the drive root, not the clip folder.
							if ( Regex.IsMatch( directoryName, "[0-9]{2}[ABCD][_][0-9]{4}" ) )
							{
								//シリアル取得
								string shortClipName = directoryName.Remove( 2, 1 );

								//新規だったらstring[4]生成
								if ( !sourceVolumes.ContainsKey( shortClipName ) )
								{
									// A new key starts with four null slots, so a key found for
									// only some letters stays incomplete and is never searched.
									sourceVolumes.Add( shortClipName, new string[ 4 ] );
								}

								//ABCD位置に応じて、フォルダパス格納
								//A=0,B=1,C=2,D=3
								int position = directoryName[ 2 ] - 'A';
								// If two drives hold the same letter for one key, the drive
								// enumerated last wins.
								sourceVolumes[ shortClipName ][ position ] =
									info.RootDirectory.FullName;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ドライブ（Source）の再取得を行う
		/// </summary>
		private void _ui_sourceRefresh_Click(object sender, EventArgs e)
		{
			//再取得・再描画
			refreshClipVolumes( ref _sourceVolumes );

			//既存のドライブ構成をクリア
			for ( int i = _ui_sourceSelect.DropDownItems.Count, j = 1; j < i; j++ )
			{
				//手動設定以外のアイテムを削除
				_ui_sourceSelect.DropDownItems.RemoveAt( 1 );
			}

			// The manual entry is always present, so Count > 1 means at least one drive entry was
			// found.
			if ( _sourceVolumes.Count > 1 )
			{
				//最後に手動設定した値があるため、２個以上ならドライブ列挙する
				_ui_sourceSelect.DropDownItems.Add( new ToolStripSeparator() );

				//MenuItem追加
				foreach ( string key in _sourceVolumes.Keys )
				{
					if ( key == _manualSourceKey )
					{
						//手動設定はスキップ
						continue;
					}
					// Fallback image, replaced by the resource image and then by the drive icon if
					// the shell call and conversion succeed.
					Bitmap sourceImage = new Bitmap( 32, 32 );
					try
					{
						sourceImage = Properties.Resources.media;

						//ドライブのアイコン取得
						SHFILEINFO sfi = new SHFILEINFO();
						// Slot 0 holds a drive root when position A was found; any slot of one
						// entry points at a drive root.
						string drivePath = _sourceVolumes[ key ][ 0 ];	//どこか1つ格納してあるフォルダを選択

						Win32.SHGetFileInfo(
							drivePath,
							0,
							ref sfi,
							(uint)Marshal.SizeOf( sfi ),
							SHGFI_ICON );

						//Bitmap変換
						sourceImage = Icon.FromHandle( sfi.hIcon ).ToBitmap();
						// Icon.FromHandle does not take ownership, so the shell handle is released
						// here after ToBitmap made a copy.
						Win32.DestroyIcon( sfi.hIcon );
					}
					catch { }

					// The item's Name is the key, which lets DropDownItems[_currentSourceKey] find
					// it after the next refresh.
					ToolStripMenuItem sourceMenuItem = new ToolStripMenuItem( key, sourceImage, null, key );
					sourceMenuItem.Tag = key;	//カレントドライブを特定するために内部的に使う
					string[] paths = _sourceVolumes[ key ];
					//改行区切りでDir表示
					StringBuilder infoBuilder = new StringBuilder();
					// Tooltip shows the four slot paths on separate lines, in A to D order; a null
					// slot gives an empty line.
					infoBuilder.AppendLine( paths[ 0 ] );
					infoBuilder.AppendLine( paths[ 1 ] );
					infoBuilder.AppendLine( paths[ 2 ] );
					infoBuilder.AppendLine( paths[ 3 ] );

					sourceMenuItem.ToolTipText = infoBuilder.ToString();

					_ui_sourceSelect.DropDownItems.Add( sourceMenuItem );
				}

			}
			else
			{
				//何も無かったら区切り線を削除
				_ui_sourceSelect.DropDownItems.Remove( new ToolStripSeparator() );
			}

			//最後に手動設定された項目を再選択しておく
			ToolStripItem selectedClick;
			//最後に触ってなかった場合は先頭を
			if ( this._sourceVolumes.ContainsKey( _currentSourceKey ) )
			{
				// Looks up the item whose Name equals the key; the manual item is named the same
				// as _manualSourceKey.
				selectedClick = _ui_sourceSelect.DropDownItems[ _currentSourceKey ];
			}
			else
			{
				//リストの一番目を触ったことにする
				selectedClick = _ui_sourceSelect.DropDownItems[ 0 ];
			}

			// The handler is called directly so the reselected entry refills the path buttons and
			// the source view exactly as a user click would.
			this._ui_sourceSelect_DropDownItemClicked( this,
				new ToolStripItemClickedEventArgs( selectedClick ) );
		}

		/// <summary>
		/// Source選択時のイベントハンドラ
		/// </summary>
		private void _ui_sourceSelect_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			//Separator以外の場合は、メニュー選択とみなす
			if( e.ClickedItem.GetType() != typeof(ToolStripSeparator) )
			{
				//ドロップダウンに選択されたドライブパスを設定する
				_ui_sourceSelect.Text = e.ClickedItem.Text;
				// The drop-down button copies text, image and tooltip from the chosen item, so it
				// always shows the active source.
				_ui_sourceSelect.Image = e.ClickedItem.Image;
				_ui_sourceSelect.ToolTipText = e.ClickedItem.ToolTipText;

				_currentSourceKey = (string)e.ClickedItem.Tag;
				string[] clipDirectories = _sourceVolumes[ _currentSourceKey ];

				// Only manual mode lets the user pick folders; drive entries are fixed by
				// refreshClipVolumes.
				if ( _currentSourceKey == _manualSourceKey )
				{
					//手動選択はボタンを押せるようにする
					_ui_clipAButton.Enabled = true;
					_ui_clipBButton.Enabled = true;
					_ui_clipCButton.Enabled = true;
					_ui_clipDButton.Enabled = true;
				}
				else
				{
					//手動選択以外はボタンを押せないようにして、ステータス表示をする
					_ui_clipAButton.Enabled = false;
					_ui_clipBButton.Enabled = false;
					_ui_clipCButton.Enabled = false;
					_ui_clipDButton.Enabled = false;
				}

				//上位に返す用の情報を更新
				//ビューへの更新処理は，UIのFolderPathへの設定で実施される
				_ui_clipAButton.FolderPathNoEvent = clipDirectories[ 0 ];
				// The first three slots are set without events and the fourth with FolderPath, so
				// the view refresh goes through _ui_FolderPathChanged once, after all four buttons
				// hold the new paths.
				_ui_clipBButton.FolderPathNoEvent = clipDirectories[ 1 ];
				_ui_clipCButton.FolderPathNoEvent = clipDirectories[ 2 ];
				_ui_clipDButton.FolderPath = clipDirectories[ 3 ];
			}
		}

		#endregion

		#region アーカイブ関連処理
		/// <summary>
		/// アーカイブへ、Sourceからドラッグして持ってくる場合の処理
		/// </summary>
		private void _ui_archiveView_DragDrop(object sender, DragEventArgs e)
		{
			// Both drop handlers and paste require an existing selected archive folder as the copy
			// target.
			if ( _ui_archiveFolderView.SelectedFolder == null )
			//選択中のアーカイブが無かったら何もしない
			{
				return;
			}

			//アーカイブが存在しなかったら何もしない
			if ( !Directory.Exists( _ui_archiveFolderView.SelectedFolder ) )
			{
				return;
			}

			//ソースビューからドラッグしたデータの場合
			if ( e.Data.GetDataPresent( ImageBrowserView.DALVITRO4KImageItem ) )
			{
				//データ取得
				List<ImageItem.ImageItem> copyDataList =
					(List<ImageItem.ImageItem>)e.Data.GetData( ImageBrowserView.DALVITRO4KImageItem );

				// The dragged ImageItem list goes straight to the modal copy form, which reports
				// failures, copied count and its dialog result.
				FormClipArchive formClipArchive = new FormClipArchive(
					_ui_archiveFolderView.SelectedFolder, copyDataList );
				DialogResult result = formClipArchive.ShowDialog();

				// Abort means some items failed; their file paths, one per line, are shown and the
				// view is refreshed to show what did get copied.
				if ( result == DialogResult.Abort )
				{
					//何か処理に失敗していた場合は，
					//FormErrorMessageにて、エラー内容を表示する
					StringBuilder LogBuilder = new StringBuilder();
					foreach( ImageItem.ImageItem item in formClipArchive.ErrorItems )
					{
						foreach ( string url in item.FileURLs )
						{
							LogBuilder.AppendLine( url );
						}
					}

					FormErrorMessage errorForm = new FormErrorMessage(
						Properties.Resources.String_Error_Copy, LogBuilder.ToString() );
					errorForm.ShowDialog();

					//リフレッシュ
					updateArchiveView();
				}
				else if ( formClipArchive.CopiedFileCount == 0 )
				{
					//コピーファイルがゼロの場合
					if ( result != DialogResult.Cancel )
					{
						MessageBox.Show(
							Properties.Resources.String_Error_AlreadyCopy,
							Application.ProductName,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information );
					}
				}
				else
				{
					//成功した場合、ファイル一覧をリフレッシュする
					updateArchiveView();
				}
			}
		}

		#endregion

		#region リストビュー操作
		/// <summary>
		/// Opens the selected archive folder in the shell; a missing or vanished folder does
		/// nothing, and launch errors are swallowed.
		/// </summary>
		private void _ui_menuShowInExplorer_Click(object sender, EventArgs e)
		{
			if ( _ui_archiveFolderView.SelectedFolder == null )
			{
				//フォルダが選択されていなかったら何もしない
				return;
			}

			//対象フォルダが存在しなかったら何もしない
			if ( !Directory.Exists( _ui_archiveFolderView.SelectedFolder ) )
			{
				return;
			}

			//チェックが通ったらフォルダを開く
			try
			{
				Process.Start( _ui_archiveFolderView.SelectedFolder );
			}
			catch ( Exception )
			{}
		}

		private void _ui_menuAddFolder_Click(object sender, EventArgs e)
		{
			// A fresh dialog is used each time instead of the designer's _ui_folderBrowserDialog.
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			if ( dialog.ShowDialog() == DialogResult.OK )
			{
				//アーカイブを追加
				_ui_archiveFolderView.AddFolder( dialog.SelectedPath );
			}
		}

		/// <summary>
		/// Removes by the tree node's index, relying on SelectedNode being set whenever
		/// SelectedFolder is.
		/// </summary>
		private void _ui_menuRemoveFolder_Click(object sender, EventArgs e)
		{
			//現在選択しているフォルダを削除し、画面更新
			if ( _ui_archiveFolderView.SelectedFolder == null )
			//選択中のアーカイブが無かったら何もしない
			{
				return;
			}

			//選択ノードを削除
			_ui_archiveFolderView.RemoveFolder(
				_ui_archiveFolderView.SelectedNode.Index );
		}

		#endregion

		private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormAboutBox aboutBox = new FormAboutBox();
			aboutBox.ShowDialog();
		}

		/// <summary>
		/// 全てのアイテムを選択する
		/// </summary>
		private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only the focused list is affected, so the command does nothing while focus is
			// elsewhere.
			ListView targetList = null;
			if ( _ui_sourceView.Focused )
			{
				targetList = _ui_sourceView;
			}
			else if ( _ui_archiveView.Focused )
			{
				targetList = _ui_archiveView;
			}

			if ( targetList != null && targetList.Items != null )
			{
				//リスト内の全てのアイテムを選択する
				foreach ( ListViewItem item in targetList.Items )
				{
					item.Selected = true;
				}
			}
		}

		/// <summary>
		/// Opens the folder that contains the first file of the first selected item.
		/// </summary>
		private void _ui_menuArchiveShowInExplorer_Click(object sender, EventArgs e)
		{
			//選択されていない場合は何もしない
			if ( _ui_archiveView.SelectedIndices.Count <= 0 )
			{
				return;
			}
			// With several items selected only the first one is used.
			int archiveItemIndex = _ui_archiveView.SelectedIndices[ 0 ];
			//アイテム列挙
			ImageItem.ImageItem item = (ImageItem.ImageItem)
				_ui_archiveView.Items[ archiveItemIndex ];

			//アイテムの１階層上のpathを指定
			string targetPath = Path.GetDirectoryName( item.FileURLs[ 0 ] );
			if ( !Directory.Exists( targetPath ) )
			{
				return;
			}

			//チェックが通ったらフォルダを開く
			try
			{
				Process.Start( targetPath );
			}
			catch ( Exception )
			{}
		}

		/// <summary>
		/// Enables removal and Explorer opening only while a folder is selected.
		/// </summary>
		private void _ui_folderContextMenu_Opening(object sender, CancelEventArgs e)
		{
			//メニュー表示前に状態チェック
			if ( _ui_archiveFolderView.SelectedFolder != null )
			{
				//削除は選択されていたら許可
				_ui_menuRemoveFolder.Enabled = true;
				//エクスプローラ表示も許可
				_ui_menuShowInExplorer.Enabled = true;
			}
			else
			{
				_ui_menuRemoveFolder.Enabled = false;	//削除は許可しない	
				_ui_menuShowInExplorer.Enabled = false;	//エクスプローラ表示は許可しない	
			}
		}

		private void _ui_archiveContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// Preview needs exactly one item and export at least one; the list launchers enforce
			// the same counts.
			if ( _ui_archiveView.SelectedIndices.Count == 1 )
			{
				//プレビューボタンを活性化
				_ui_menuArchivePreview.Enabled = true;
			}
			else
			{
				_ui_menuArchivePreview.Enabled = false;
			}

			if ( _ui_archiveView.SelectedIndices.Count > 0 )
			{
				//エクスポートボタンを活性化
				_ui_menuArchiveExport.Enabled = true;
			}
			else
			{
				_ui_menuArchiveExport.Enabled = false;
			}

			if ( _ui_archiveView.SelectedIndices.Count == 1 )
			{
				//エクスプローラボタンを活性化
				_ui_menuArchiveShowInExplorer.Enabled = true;
			}
			else
			{
				_ui_menuArchiveShowInExplorer.Enabled = false;
			}
		}

		/// <summary>
		/// Same rules as the archive menu, without the Explorer entry.
		/// </summary>
		private void _ui_sourceContextMenu_Opening(object sender, CancelEventArgs e)
		{
			if ( _ui_sourceView.SelectedIndices.Count == 1 )
			{
				//プレビューボタンを活性化
				_ui_menuSoucePreview.Enabled = true;
			}
			else
			{
				_ui_menuSoucePreview.Enabled = false;
			}

			if ( _ui_sourceView.SelectedIndices.Count > 0 )
			{
				//エクスポートボタンを活性化
				_ui_menuSouceExport.Enabled = true;
			}
			else
			{
				_ui_menuSouceExport.Enabled = false;
			}
		}
		private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//終了ボタン
			this.Close();
		}

		/// <summary>
		/// The current paths seed the dialog; they are replaced and saved only on OK, so Cancel
		/// keeps both.
		/// </summary>
		private void OptionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//オプション設定を表示
			FormOption option = new FormOption(
				Properties.Settings.Default.PlaybackApp,
				Properties.Settings.Default.TranscodeApp);

			//OKが選択されていたら置き換える
			if ( option.ShowDialog() == DialogResult.OK )
			{
				Properties.Settings.Default.PlaybackApp =
					option.PlaybackAppPath;
				Properties.Settings.Default.TranscodeApp =
					option.TranscodeAppPath;
				//設定を保存
				Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// クリップ名のクリップ位置を置き換える
		/// </summary>
		/// <param name="orgString">元のクリップ名</param>
		/// <param name="position">置き換えるクリップ位置の文字</param>
		/// <returns>拡張子なしのファイル名</returns>
		private string renameWithClipPosition( string orgString, char position )
		{
			// Replaces the third character, the clip position letter; for "02A_0001" and 'Q' it
			// returns "02Q_0001". The name needs at least three characters.
			char[] workClipName = orgString.ToCharArray();
			//決め打ち
			//3文字目=クリップ位置
			workClipName[ 2 ] = position;
			return new string( workClipName );
		}

		//アプリケーションに渡す引数を生成する
		//プレビューと書き出しで一緒に使えたので共通化
		private string createPreviewOrExportProcessArguments( ImageBrowserView imageBrowserView )
		{
			// Builds one argument string for all selected items; preview and export only differ in
			// the program launched.
			List<ImageItem.ImageItem> imageItems;
			List<string> processArguments;
			imageBrowserView.GetSelectedItems( out imageItems, out processArguments );

			string mp4Name = string.Empty;
			string ext = ".MP4";

			// "-V " starts the string and each clip or linked chain adds its own "-J " block.
			StringBuilder argBuilder = new StringBuilder( "-V " );
			for ( int i = 0; i < imageItems.Count; i++ )
			{
				ImageItem.ImageItem imageItem = imageItems[ i ];
				// A clip with no following linked item gives one block: four quoted source files A
				// to D and an output name, for example "02Q_0001.MP4".
				if ( imageItem.NextImageItem == null )
				{
					//単独のクリップ
					string newFileName = renameWithClipPosition( imageItem.Text, 'Q' );
					mp4Name = newFileName + ext;
					argBuilder.Append( "-J " );
					//入力ソース１－４
					//出力ファイル
					argBuilder.Append( string.Format( "\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" ",
						imageItem.FileURLs[ 0 ],
						imageItem.FileURLs[ 1 ],
						imageItem.FileURLs[ 2 ],
						imageItem.FileURLs[ 3 ],
						mp4Name ) );
				}
				else
				{
					//連結されたクリップは、トラックごとに素材を列挙する
					StringBuilder listA = new StringBuilder();
					StringBuilder listB = new StringBuilder();
					StringBuilder listC = new StringBuilder();
					StringBuilder listD = new StringBuilder();

					StringBuilder outNameA = new StringBuilder( renameWithClipPosition( imageItem.Text, 'A' ) );
					StringBuilder outNameB = new StringBuilder( renameWithClipPosition( imageItem.Text, 'B' ) );
					StringBuilder outNameC = new StringBuilder( renameWithClipPosition( imageItem.Text, 'C' ) );
					StringBuilder outNameD = new StringBuilder( renameWithClipPosition( imageItem.Text, 'D' ) );

					// Linked items must sit next to each other in imageItems in chain order, since
					// the loop advances i and reads the next entry until an item has no
					// NextImageItem.
					int itemCount = 1;
					do
					{
						imageItem = imageItems[ i ];
						if ( itemCount != 1 )
						{
							//2個目以降はクリップ名の5文字目以降を出力名に連結
							string clipName = imageItem.Text.Substring( 4 );
							// For a chain "02A_0001" then "02A_0002", Substring(4) gives "0002",
							// so the A output name becomes "02A_0001+0002".
							outNameA.Append( "+" + clipName );
							outNameB.Append( "+" + clipName );
							outNameC.Append( "+" + clipName );
							outNameD.Append( "+" + clipName );
						}

						listA.Append( string.Format( "\"{0}\" ", imageItem.FileURLs[ 0 ] ) );
						listB.Append( string.Format( "\"{0}\" ", imageItem.FileURLs[ 1 ] ) );
						listC.Append( string.Format( "\"{0}\" ", imageItem.FileURLs[ 2 ] ) );
						listD.Append( string.Format( "\"{0}\" ", imageItem.FileURLs[ 3 ] ) );

						//次アイテム
						i++;
						itemCount++;
					}
					while ( imageItem.NextImageItem != null );

					//iを戻す
					i--;
					//素材数（ループを抜けた時点で1つ多い）
					itemCount--;
					// After the loop i has passed the chain's last item and itemCount is one too
					// high; the decrements above make the for loop's own i++ land on the item
					// after the chain, and -Z carries the real count, 2 in the example.
					argBuilder.Append( "-J " );
					//結合対象の素材数＋各素材＋出力名
					argBuilder.Append( string.Format( "-Z{0} {1} {2} ", itemCount, listA, outNameA.ToString() + ext ) );
					argBuilder.Append( string.Format( "-Z{0} {1} {2} ", itemCount, listB, outNameB.ToString() + ext ) );
					argBuilder.Append( string.Format( "-Z{0} {1} {2} ", itemCount, listC, outNameC.ToString() + ext ) );
					argBuilder.Append( string.Format( "-Z{0} {1} {2} ", itemCount, listD, outNameD.ToString() + ext ) );
					//Aトラックの出力名をQに置き換えたものを最後に付ける
					mp4Name = renameWithClipPosition( outNameA.ToString(), 'Q' ) + ext;
					// The combined name has its third letter replaced with Q, so the example chain
					// ends with "02Q_0001+0002.MP4".
					argBuilder.Append( mp4Name + " " );
				}
			}
			return argBuilder.ToString();
		}


		/// <summary>
		/// クリップの再生処理
		/// ダブルクリック、右クリックメニューと共有化
		/// </summary>
		private void imageBrowserView_DoubleClick(object sender, EventArgs e)
		{
			// Shared by double-click and the preview menus; sender must be an ImageBrowserView.
			ImageBrowserView imageBrowserView = (ImageBrowserView)sender;
			if ( imageBrowserView.SelectedIndices.Count != 1 )
			{
				//2個以上選んだ場合は再生しない
				return;
			}

			if ( string.IsNullOrEmpty( Properties.Settings.Default.PlaybackApp ) )
			{
				//再生アプリが設定されていない場合は何もしない
				return;
			}

			//起動中の再生アプリを閉じる
			Process[] playbackAPPs = Process.GetProcessesByName(
				Path.GetFileNameWithoutExtension(Properties.Settings.Default.PlaybackApp));
			// Every running process named like the configured player is asked to close its main
			// window before a new one starts.
			foreach ( Process exe in playbackAPPs )
			{
				exe.CloseMainWindow();
			}

			//再生アプリを起動
			try
			{
				// A missing file is thrown as an exception so the same error message covers it and
				// any launch failure.
				if ( !File.Exists( Properties.Settings.Default.PlaybackApp ) )
				{
					throw new FileNotFoundException();
				}

				string processArguments =
					createPreviewOrExportProcessArguments( imageBrowserView );

				//起動するものは１種類だけ
				Process.Start( Properties.Settings.Default.PlaybackApp,
					processArguments );
			}
			catch ( Exception )
			{
				MessageBox.Show(
					Properties.Resources.String_Error_MissingPreviewApp,
					Application.ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// クリップの再生処理（右クリックメニュー用）
		/// </summary>
		private void menuPreview_Click(object sender, EventArgs e)
		{
			// The target list is the focused one; with neither focused, nothing happens.
			ListView targetList = null;
			if ( _ui_sourceView.Focused )
			{
				targetList = _ui_sourceView;
			}
			else if ( _ui_archiveView.Focused )
			{
				targetList = _ui_archiveView;
			}

			//プレビューを開始
			if ( targetList != null )
			{
				this.imageBrowserView_DoubleClick( targetList, e );
			}
		}

		/// <summary>
		/// クリップのトランスコード処理（右クリックメニュー用）
		/// </summary>
		private void menuExport_Click(object sender, EventArgs e)
		{
			//無編集でファイルを書き出す
			ListView targetList = null;
			if ( _ui_sourceView.Focused )
			{
				targetList = _ui_sourceView;
			}
			else if ( _ui_archiveView.Focused )
			{
				targetList = _ui_archiveView;
			}

			//書き出し対象が無い場合は何もしない
			if ( targetList == null )
			{
				return;
			}
			// Export needs at least one selected item; unlike preview, it takes any number of
			// items.
			if ( targetList.SelectedIndices.Count <= 0 )
			{
				return;
			}

			//書き出しアプリが設定されていない場合は何もしない
			if ( string.IsNullOrEmpty( Properties.Settings.Default.TranscodeApp ) )
			{
				return;
			}

			//書き出しアプリを起動
			try
			{
				if ( !File.Exists( Properties.Settings.Default.TranscodeApp ) )
				{
					throw new FileNotFoundException();
				}

				//プレビューと書き出しは共通化
				string processArguments =
					createPreviewOrExportProcessArguments( (ImageBrowserView)targetList );

				//起動するものは１種類だけ
				Process.Start( Properties.Settings.Default.TranscodeApp,
					processArguments );
			}
			catch ( Exception )
			{
				MessageBox.Show(
					Properties.Resources.String_Error_MissingTrasncodeApp,
					Application.ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Copies only from the focused source list with a selection.
		/// </summary>
		private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//ソースビュー側がフォーカスをもって選択状態にあれば，コピー実行
			if ( !_ui_sourceView.Focused
				|| _ui_sourceView.SelectedIndices.Count <= 0 )
			{
				return;
			}

			List<ImageItem.ImageItem> imageItems;
			List<string> processArguments;
			_ui_sourceView.GetSelectedItems( out imageItems, out processArguments );

			//Dataにコピー
			DataObject clipMediaDirectoryObject = new DataObject();

			// The file drop list lets other programs paste the paths; the custom format carries
			// the same path list for pasting into the archive.
			StringCollection dataList = new StringCollection();
			dataList.AddRange( processArguments.ToArray() );
			//互換性のためにファイルアドレスを設定
			clipMediaDirectoryObject.SetFileDropList( dataList );

			//アーカイブへの貼り付け用に格納
			clipMediaDirectoryObject.SetData( ImageBrowserView.DALVITRO4KImageItem,
					processArguments );

			//クリップボードに設定
			Clipboard.SetDataObject( clipMediaDirectoryObject );
		}

		/// <summary>
		/// Paste needs the archive list focused, a selected folder and the custom clipboard format;
		/// the stored path list is handed to the copy form.
		/// </summary>
		private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//アーカイブビューがフォーカスを持っている場合のみ、貼り付け実行
			if ( !_ui_archiveView.Focused
				|| _ui_archiveFolderView.SelectedFolder == null )
			{
				return;
			}

			//クリップボードにデータがあったら貼付けを実施
			if ( Clipboard.ContainsData( ImageBrowserView.DALVITRO4KImageItem ) )
			{
				//データ取得
				DataObject pasteClipData = (DataObject)Clipboard.GetDataObject();
				//ファイル名羅列を取得
				List<string> clipBoardData =
					(List<string>)pasteClipData.GetData( ImageBrowserView.DALVITRO4KImageItem );

				//コピーの実施
				FormClipArchive archiveForm = new FormClipArchive( 
					_ui_archiveFolderView.SelectedFolder, clipBoardData );
				// The archive view is refreshed after every paste, whatever the result.
				archiveForm.ShowDialog();

				if ( archiveForm.DialogResult == DialogResult.Abort )
				{
					//何か処理に失敗していた場合は，
					//FormErrorMessageにて、エラー内容を表示する
					StringBuilder LogBuilder = new StringBuilder();
					foreach ( ImageItem.ImageItem item in archiveForm.ErrorItems )
					{
						foreach ( string url in item.FileURLs )
						{
							LogBuilder.AppendLine( url );
						}
					}

					FormErrorMessage errorForm = new FormErrorMessage(
						Properties.Resources.String_Error_Copy, LogBuilder.ToString() );
					errorForm.ShowDialog();
				}

				//変更を反映
				updateArchiveView();
			}
		}

		/// <summary>
		/// Preview is enabled for exactly one selected item in the focused list, export for one or
		/// more.
		/// </summary>
		private void FileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			//Preview
			bool enabled = false;
			//選択されていれば
			if ( _ui_sourceView.Focused )
			{
				//選択された場合のみ有効化
				if ( _ui_sourceView.SelectedIndices.Count == 1 )
				{
					enabled = true;
				}
			}
			else if ( _ui_archiveView.Focused )
			{
				//選択された場合のみ有効化
				if ( _ui_archiveView.SelectedIndices.Count == 1 )
				{
					enabled = true;
				}
			}
			PreviewToolStripMenuItem.Enabled = enabled;

			//Export
			enabled = false;
			//選択されていれば
			if ( _ui_sourceView.Focused )
			{
				//選択された場合のみ有効化
				if ( _ui_sourceView.SelectedIndices.Count > 0 )
				{
					enabled = true;
				}
			}
			else if ( _ui_archiveView.Focused )
			{
				//選択された場合のみ有効化
				if ( _ui_archiveView.SelectedIndices.Count > 0 )
				{
					enabled = true;
				}
			}
			ExportToolStripMenuItem.Enabled = enabled;
		}
		/// <summary>
		/// Re-enables every menu item once the drop-down closes, so the state set on opening lasts
		/// only while it is shown; each Click handler repeats its own focus and selection checks.
		/// </summary>
		private void FileToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
		{
			//全部有効化する
			if ( FileToolStripMenuItem.HasDropDownItems )
			{
				foreach ( ToolStripItem eachItem in FileToolStripMenuItem.DropDownItems )
				{
					if ( eachItem.GetType() == typeof( ToolStripMenuItem ) )
					{
						eachItem.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Copy needs a selection in the focused source list, paste needs the focused archive list,
		/// a selected folder and the custom clipboard format, and select-all needs items in the
		/// focused list.
		/// </summary>
		private void EditToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			//Copyが有効化
			bool enabled = false;
			//選択されていれば
			if ( _ui_sourceView.Focused )
			{
				//選択された場合のみ有効化
				if ( _ui_sourceView.SelectedIndices.Count > 0 )
				{
					enabled = true;
				}
			}
			CopyToolStripMenuItem.Enabled = enabled;

			//Pasteが有効化
			enabled = false;
			//選択されていれば
			if ( _ui_archiveView.Focused
				&& !string.IsNullOrEmpty( _ui_archiveFolderView.SelectedFolder )
				&& Clipboard.ContainsData( ImageBrowserView.DALVITRO4KImageItem ) )
			{
				//選択された場合のみ有効化
				enabled = true;
			}
			PasteToolStripMenuItem.Enabled = enabled;

			//SelectAllが有効化
			enabled = false;
			if ( _ui_sourceView.Focused )
			{
				if ( _ui_sourceView.Items != null && _ui_sourceView.Items.Count > 0 )
				{
					//Itemが存在する場合のみ有効化
					enabled = true;
				}
			}
			else if ( _ui_archiveView.Focused
				&& !string.IsNullOrEmpty( _ui_archiveFolderView.SelectedFolder )
				&& _ui_archiveView.Items != null && _ui_archiveView.Items.Count > 0 )
			{
				//Itemが存在する場合のみ有効化
				enabled = true;
			}
			SelectAllToolStripMenuItem.Enabled = enabled;
		}
		
		/// <summary>
		/// Same re-enabling as the File menu.
		/// </summary>
		private void EditToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
		{
			//全部有効化する
			if ( EditToolStripMenuItem.HasDropDownItems )
			{
				foreach ( ToolStripItem eachItem in EditToolStripMenuItem.DropDownItems )
				{
					if ( eachItem.GetType() == typeof( ToolStripMenuItem ) )
					{
						eachItem.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// The plus and minus buttons reuse the context-menu handlers, so they share their checks.
		/// </summary>
		private void _ui_plusButton_Click(object sender, EventArgs e)
		{
			//クリック時は、ツリービューにフォルダを追加する処理を呼び出す
			_ui_menuAddFolder_Click( sender, e );
		}

		private void _ui_minusButton_Click(object sender, EventArgs e)
		{
			//クリック時は、ツリービューからフォルダを削除する処理を呼び出す
			_ui_menuRemoveFolder_Click( sender, e );
		}

		/// <summary>
		/// Moves the selected folder one place up; the first node (index 0) cannot move.
		/// </summary>
		private void _ui_upButton_Click(object sender, EventArgs e)
		{
			if ( string.IsNullOrEmpty( _ui_archiveFolderView.SelectedFolder ) )
			{
				//選択値が無い場合は何もしない
				return;
			}

			if ( _ui_archiveFolderView.SelectedNode.Index == 0 )
			{
				//管理タブで一番上部を選択している場合は、
				//メニュー項目を実行しない
				return;
			}

			// For the node at index 3 this calls ReorderFolder(3, 2).
			int selectedItemPosition = _ui_archiveFolderView.SelectedNode.Index;
			//選択したフォルダを上に移動する
			_ui_archiveFolderView.ReorderFolder(
				selectedItemPosition, selectedItemPosition - 1 );
		}

		private void _ui_downButton_Click(object sender, EventArgs e)
		{
			if ( string.IsNullOrEmpty( _ui_archiveFolderView.SelectedFolder ) )
			{
				//選択値が無い場合は何もしない
				return;
			}
			// The last node, at index Nodes.Count - 1, cannot move down.
			if ( _ui_archiveFolderView.SelectedNode.Index
				== _ui_archiveFolderView.Nodes.Count - 1 )
			{
				//管理タブで一番下部を選択している場合は、
				//メニュー項目を実行しない
				return;
			}

			int selectedItemPosition = _ui_archiveFolderView.SelectedNode.Index;
			//選択したフォルダを下に移動する
			_ui_archiveFolderView.ReorderFolder(
				selectedItemPosition, selectedItemPosition + 1 );
		}
	}
}
