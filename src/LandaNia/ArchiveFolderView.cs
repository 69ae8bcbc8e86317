/*
 * Shows archive folders as root nodes of a tree, one node per path, each with the folder's shell
 * icon and display name. The private path list and Nodes are kept in the same order, so a node's
 * Index is also its path's index; AddFolder, RemoveFolder and ReorderFolder each change both
 * together. Folders are loaded from application settings at construction, added by dropping
 * directories, removed with Delete and written back by SaveArchiveFolders. The _allowNotify flag
 * gates the base select events, so loading and reordering raise no selection notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DormeLia.Utility;
using LandaNia.Operations;
using LandaNia.Controls;
using LandaNia.Properties;

namespace LandaNia
{
    public partial class ArchiveFolderView : TreeView
    {
        private List<string> _archiveFolders = new List<string>();
        private bool _allowNotify = true;
        /// <summary>
        /// Path of the selected folder, or null when nothing is selected; it is looked up by node
        /// index in the path list.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                string path = null;
                if (SelectedNode != null)
                {
                    if (SelectedNode.Index < _archiveFolders.Count)
                    {
                        path = _archiveFolders[SelectedNode.Index];
                    }
                }
                return path;
            }
        }

        public ArchiveFolderView():base()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.ImageList = new ImageList();
            this.ImageList.ImageSize = new Size(16, 16);
            this.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            // Loading with notifications off keeps AddFolder from selecting nodes and keeps the
            // select overrides from forwarding events; the first node is then selected directly.
            _allowNotify = false;
            if (Settings.Default.ArchiveFolders != null)
            {
                foreach (string path in Settings.Default.ArchiveFolders)
                {
                    AddFolder(path);
                }
                if(this.Nodes.Count > 0)
                {
                     this.SelectedNode = this.Nodes[0];
                }
            }
            _allowNotify = true;
        }

        /// <summary>
        /// Copies the paths into Settings.Default in their current order; it does not call Save on
        /// the settings.
        /// </summary>
        public void SaveArchiveFolders()
        {
            string[] items = _archiveFolders.ToArray();
            StringCollection archiveFolders = new StringCollection();
            archiveFolders.AddRange(items);
            Settings.Default.ArchiveFolders = archiveFolders;
        }

        /// <summary>
        /// Returns the name to show and sets icon. The name defaults to the last path segment, or
        /// the whole path when there is none: D:\Photos gives Photos, but D:\ gives D:\. An
        /// existing directory gets the shell's small icon and name, keeping the resource folder
        /// icon if the shell call throws; a missing one gets the question mark.
        /// </summary>
        private string getFolderIcon(string path, out Bitmap icon)
        {
            string displayName = Path.GetFileName(path);
            if (string.IsNullOrEmpty(displayName))
            {
                displayName = path;
            }
            if (Directory.Exists(path) == true)
            {
                icon = Properties.Resources.FolderIcon;

                try
                {
                    SHFILEINFO sfi = new SHFILEINFO();
                    uint fileAttributes = 0;
                    // SHGFI_ICON | SHGFI_DISPLAYNAME | SHGFI_SMALLICON
                    Win32.SHGetFileInfo(path,
                                        fileAttributes,
                                        ref sfi,
                                        (uint)Marshal.SizeOf(sfi),
                                        0x0301);
                    // 0x0301 asks for the icon, the display name and the small icon size. The icon
                    // handle returned in sfi.hIcon is destroyed once it is copied to the bitmap.
                    icon = Icon.FromHandle(sfi.hIcon).ToBitmap();
                    Win32.DestroyIcon(sfi.hIcon);
                    displayName = sfi.szDisplayName;
                }
                catch (System.Exception)
                {
                }
                
            }
            else
            {
                icon = Properties.Resources.QuestionMark;
            }

            return displayName;
        }

        /// <summary>
        /// Adds path once; an exact duplicate string is ignored. Each added folder appends a new
        /// image, so its image index is the last one. Returns the live path list, not a copy.
        /// </summary>
        public List<string> AddFolder( string path)
        {
            if (_archiveFolders.Contains(path) == false)
            {
                _archiveFolders.Add(path);

                Bitmap icon;
                string displayName = getFolderIcon(path, out icon);
                this.ImageList.Images.Add(icon);
                
                int imageIndex = this.ImageList.Images.Count-1;
                TreeNode node = this.Nodes.Add(path, displayName, imageIndex, imageIndex);
                // While notifications are on, a folder added to a view with no selection is
                // selected right away.
                if (this.SelectedNode == null)
                {
                    if (_allowNotify == true)
                    {
                        this.SelectedNode = node;
                    }
                }
                node.ToolTipText = path;
            }

            return _archiveFolders;
        }

        /// <summary>
        /// Removes the folder at index from both the list and the tree; a node must be selected,
        /// because its index is read first. The folder's image stays in the image list, so other
        /// nodes' image indexes remain valid.
        /// </summary>
        public List<string> RemoveFolder(int index)
        {
            int selectedIndex = this.SelectedNode.Index;

            _archiveFolders.RemoveAt(index);
            this.Nodes.RemoveAt(index);
            if (this.Nodes.Count > 0)
            {
                // If the removal left nothing selected, the same index is chosen again, or the
                // last node when that index is past the end: with three nodes and index 2 removed,
                // node 1 becomes selected.
                if (this.SelectedNode == null)
                {
                    if (selectedIndex < this.Nodes.Count)
                    {
                        this.SelectedNode = this.Nodes[selectedIndex];
                    }
                    else
                    {
                        this.SelectedNode = this.Nodes[this.Nodes.Count - 1];
                    }
                }
            }
            else
            {
                // With no folders left, listeners get an after-select event with no node, so they
                // can clear anything tied to the old selection.
                OnAfterSelect(new TreeViewEventArgs(null));
            }
            return _archiveFolders;
        }

        /// <summary>
        /// Moves the folder at atIndex to toIndex in both lists; toIndex counts after the removal,
        /// so moving 0 to 2 in A, B, C gives B, C, A. The moved node is selected with notifications
        /// off.
        /// </summary>
        public List<string> ReorderFolder(int atIndex, int toIndex)
        {
            _allowNotify = false;
            this.BeginUpdate();

            string path = _archiveFolders[atIndex];
            _archiveFolders.RemoveAt(atIndex);
            _archiveFolders.Insert(toIndex, path);

            TreeNode node = this.Nodes[atIndex];
            this.Nodes.Remove(node);
            this.Nodes.Insert(toIndex, node);
            this.SelectedNode = node;

            this.EndUpdate();
            _allowNotify = true;

            return _archiveFolders;
        }

        /// <summary>
        /// True when the drop carries file paths and at least one of them is a directory; plain
        /// files alone are rejected.
        /// </summary>
        private bool ValidateDropItem(DragEventArgs drgevent)
        {
            bool valid = false;

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] nodes = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                foreach (string nodePath in nodes)
                {
                    if (Directory.Exists(nodePath))
                    {
                        valid = true;
                        break;
                    }
                }
            }
            return valid;
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (ValidateDropItem(drgevent))
            {
                drgevent.Effect = DragDropEffects.All;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            string[] nodes = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
            for (int i = 0; i < nodes.Length; ++i)
            {
                if (Directory.Exists(nodes[i]))
                {
                    AddFolder(nodes[i]);
                }
            }
            base.OnDragDrop(drgevent);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyData == Keys.Delete)
            {
                if (this.SelectedNode != null)
                {
                    this.RemoveFolder(this.SelectedNode.Index);
                }
                e.Handled = true;
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (e.Node != null)
            {
                Bitmap icon;
                // Rebuilds the icon from the node's path before it is selected, so a folder that
                // has appeared or vanished since it was added shows the matching image; the
                // returned name is not used.
                getFolderIcon(e.Node.Name, out icon);
                this.ImageList.Images[e.Node.ImageIndex] = icon;
            }
            if (_allowNotify == true)
            {
                base.OnBeforeSelect(e);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (_allowNotify == true)
            {
                base.OnAfterSelect(e);
            }
        }
    }
}
