/*
 * Shows the file system under RootDirectories as a tree, in a mode chosen by the last load call,
 * which also sets the shared _isdynamic flag. Load reads whole trees at once: IterateDirectory
 * adds each subfolder and starts a task that recurses into it, so deeper levels keep arriving
 * after Load returns. LoadDynamic reads one level through LoadCurrentDirectory and marks non-empty
 * folders with a placeholder child. OnAfterExpand later replaces a folder's children with a fresh
 * listing. Adds made while InvokeRequired reports true are marshalled with Invoke, so the tree
 * changes on the UI thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Forms {
    public class TreeViewFileSystem : TreeView {

        /// <summary>
        /// Gathers the background tasks started for subfolders; worker tasks add to it as well, so
        /// each add locks it.
        /// </summary>
        List<Task> tasks = new List<Task>();

        [Description("Bestimmt den Einstiegspunkt im Dateisystem")]
        [DefaultValue("C:\\")]
        public string[] RootDirectories {
            get {
                return _rootdirectories;
            }
            set {
                // Paths that do not exist are dropped, so an array with no existing folder leaves
                // no roots and a load shows an empty tree.
                _rootdirectories = value.Where(directory => Directory.Exists(directory)).ToArray();
            }
        }
        [Description("Bestimmt, ob Dateien in Ordnern ebenfalls aufgelistet werden")]
        [DefaultValue(true)]
        public bool ShowFiles {
            get {
                return _showfiles;
            }
            set {
                _showfiles = value;
            }
        }
        /// <summary>
        /// True until Load runs, and afterwards reports which load method ran last; OnAfterExpand
        /// only reloads folders while it is true.
        /// </summary>
        public bool IsDynamic {
            get {
                return _isdynamic;
            }
        }

        System.Windows.Forms.ImageList imagelist = new ImageList();
        private string[] _rootdirectories = new string[] { @"C:\" };

        private bool _showfiles = true;
        private bool _isdynamic = true;

        public TreeViewFileSystem() {
            Nodes.Clear();
            // The order must match TreeNodeType, because TreeNodeEx uses the enum's integer as
            // image index: Unknown 0, Partition 1, Directory 2, File 3.
            imagelist.Images.AddRange(new Image[] {
                Properties.Resources.delete,    // 0: Unknown
                Properties.Resources.drive,     // 1: Partition
                Properties.Resources.folder,    // 2: Directory
                Properties.Resources.page_white // 3: File
            });
            ImageList = imagelist;
        }
        public void Load() {
            _isdynamic = false;
            Nodes.Clear();
            _rootdirectories.ToList().ForEach(directory => {
                var rootnodeinfo = new DirectoryInfo(directory);
                // Drive roots already end in a backslash; other roots get one, so C:\Data is
                // stored as C:\Data\.
                string path = rootnodeinfo.FullName.Last() != '\\' ? rootnodeinfo.FullName + '\\' : rootnodeinfo.FullName;
                // Every root node is typed Partition, whether it is a drive or a plain folder.
                var childnodeex = new TreeNodeEx(rootnodeinfo.Name, path, TreeNodeType.Partition);
                // Returns once the first level is added, while tasks fill the deeper levels.
                IterateDirectory(rootnodeinfo, childnodeex);
                if (_showfiles) IterateFiles(rootnodeinfo, childnodeex);
                Nodes.Add(childnodeex);
            });
        }
        public void LoadDynamic() {
            _isdynamic = true;
            Nodes.Clear();
            _rootdirectories.ToList().ForEach(directory => {
                var rootnodeinfo = new DirectoryInfo(directory);
                string path = rootnodeinfo.FullName.Last() != '\\' ? rootnodeinfo.FullName + '\\' : rootnodeinfo.FullName;
                var childnodeex = new TreeNodeEx(rootnodeinfo.Name, path, TreeNodeType.Partition);
                // Root folders are listed right away; deeper levels wait for their node to be
                // expanded.
                LoadCurrentDirectory(rootnodeinfo, childnodeex);
                if (_showfiles) IterateFiles(rootnodeinfo, childnodeex);
                Nodes.Add(childnodeex);
            });
        }
        /// <summary>
        /// Adds one level of subfolders under node, plus their files when ShowFiles is set, without
        /// reading further down.
        /// </summary>
        void LoadCurrentDirectory(DirectoryInfo dirinfo, TreeNode node) {
            // Folders whose full path has 248 characters or more are skipped.
            foreach (var directory in dirinfo.GetDirectories().Where(dir => dir.FullName.Length < 248)) {
                // Folders that may not be listed get the Unknown icon, and no check for
                // children is run on them.
                bool permissions = FileSystemPermission.Directory.HasPermission(directory.FullName, FileSystemRights.ListDirectory);
                var childnodeex = new TreeNodeEx(directory.Name, directory.FullName, permissions ? TreeNodeType.Directory : TreeNodeType.Unknown);
                // The task checks whether the folder holds any subfolder or file and, if so, adds
                // a child with key "_dummy_" and empty text, so the node shows an expand button
                // before its content is read.
                lock (tasks) tasks.Add(Task.Run(() => {
                    if(permissions) {
                        if (InvokeRequired) {
                            Invoke(new MethodInvoker(() => {
                                try {
                                    if (directory.GetDirectories().Length > 0 || directory.GetFiles().Length > 0) childnodeex.Nodes.Add("_dummy_", "");
                                } catch (Exception e) {
                                    // An error while checking, such as denied access, is written
                                    // to the console and leaves the node without an expand button.
                                    Console.WriteLine(e.ToString());
                                }
                            }));
                        } else {
                            // Taken when no marshalling is needed, which includes a control whose
                            // handle has not been created yet.
                            if (directory.GetDirectories().Length > 0 || directory.GetFiles().Length > 0) childnodeex.Nodes.Add("_dummy_", "");
                        }
                    }
                }));
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(() => {
                        node.Nodes.Add(childnodeex);
                        if (_showfiles) {
                            IterateFiles(directory, childnodeex);
                        }
                    }));                    
                } else {
                    node.Nodes.Add(childnodeex);
                    if (_showfiles) IterateFiles(directory, childnodeex);
                }
                
            }
        }
        /// <summary>
        /// Recursion runs through tasks: each listable subfolder gets a task that calls this method
        /// on it and lists its files, while Unknown folders stay empty. GetDirectories is not
        /// guarded here, so a failure ends the enclosing task or, for a root, reaches the caller of
        /// Load.
        /// </summary>
        void IterateDirectory(DirectoryInfo dirinfo, TreeNode node) {
            foreach (var directory in dirinfo.GetDirectories().Where(dir => dir.FullName.Length < 248)) {
                bool permissions = FileSystemPermission.Directory.HasPermission(directory.FullName, FileSystemRights.ListDirectory);
                var childnodeex = new TreeNodeEx(directory.Name, directory.FullName, permissions ? TreeNodeType.Directory : TreeNodeType.Unknown);
                // The tasks themselves add to the list, so it is locked.
                lock (tasks) tasks.Add(Task.Run(() => {
                    if(permissions) {
                        IterateDirectory(directory, childnodeex);
                        if (_showfiles) IterateFiles(directory, childnodeex);
                    }
                }));
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(() => {
                        node.Nodes.Add(childnodeex);
                    }));
                } else {
                    node.Nodes.Add(childnodeex);
                }
            }
        }
        /// <summary>
        /// Adds one File node per file in the folder, each through its own Invoke when one is
        /// needed. Any error is swallowed, keeping the files added before it.
        /// </summary>
        void IterateFiles(DirectoryInfo dirinfo, TreeNode node) {
            try {
                dirinfo.GetFiles().ToList().ForEach(file => {
                    var childnodeex = new TreeNodeEx(file.Name, file.FullName, TreeNodeType.File);
                    if (InvokeRequired) {
                        Invoke(new MethodInvoker(() => {
                            node.Nodes.Add(childnodeex);
                        }));
                    } else {
                        node.Nodes.Add(childnodeex);
                    }

                });
            } catch (Exception) { }

        }
        protected override void OnAfterExpand(TreeViewEventArgs e) {
            // Root nodes are skipped because LoadDynamic already listed their folders.
            if (_isdynamic && e.Node.Parent != null) {
                e.Node.Nodes.Clear();
                e.Node.Nodes.RemoveByKey("_dummy_");
                System.Threading.Thread.Sleep(10);
                // Every node this class gives children is a TreeNodeEx, and its Path names the
                // folder to reread. Each expansion reads the folder again, so collapsing and
                // expanding shows its current content.
                var dirnode = new DirectoryInfo((e.Node as TreeNodeEx).Path);
                LoadCurrentDirectory(dirnode, e.Node);
                if (_showfiles) IterateFiles(dirnode, e.Node);
            }            
            base.OnAfterExpand(e);
        }
        protected override void OnAfterSelect(TreeViewEventArgs e) {
            base.OnAfterSelect(e);
            // Keeps a selected node on its type icon rather than switching to another image.
            e.Node.SelectedImageIndex = e.Node.ImageIndex;
        }

        IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
