/*
 * Defines a tree node that carries a file system path and a TreeNodeType, whose integer serves as
 * both image indices. Permissions passes the path to FileSystemPermission: as a directory for
 * Directory nodes, and as a file for every other type, partitions included. ToString turns all
 * public properties into "Name: value" lines.
 */
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Security;

namespace System.Windows.Forms {
    /// <summary>
    /// The order fixes the integers 0 to 3 that nodes use as image indices.
    /// </summary>
    public enum TreeNodeType { Unknown, Partition, Directory, File }

    [Description("Erweitert ein TreeNode-Control um bestimmte nützliche Eigenschaften")]
    public class TreeNodeEx : TreeNode {
        [Description("Zeigt den Pfad zum aktuellen Knoten an")]
        public string Path { get; }
        [Description("Definiert den Knoten-Typen. Handelt es sich um einen Ordner, eine Datei oder einen unbekannten Knoten")]
        [DefaultValue(typeof(TreeNodeType), "Unknown")]
        public TreeNodeType TreeNodeType { get; } = TreeNodeType.Unknown;
        /// <summary>
        /// Stores path exactly as given, so a caller that appends a trailing backslash gets it
        /// kept.
        /// </summary>
        public TreeNodeEx(string text, string path, TreeNodeType treenodetype) : base(text) {
            this.Path = path;
            this.TreeNodeType = treenodetype;
            int type = (int)this.TreeNodeType;
            SelectedImageIndex = type;
            ImageIndex = type;
        }
        /// <summary>
        /// Path comes from FullName, so no trailing backslash is added.
        /// </summary>
        public TreeNodeEx(DirectoryInfo directoryinfo, TreeNodeType treenodetype) : base(directoryinfo.Name) {
            this.Text = directoryinfo.Name;
            this.Path = directoryinfo.FullName;
            this.TreeNodeType = treenodetype;
            int type = (int)this.TreeNodeType;
            SelectedImageIndex = type;
            ImageIndex = type;
        }
        public TreeNodeEx(FileInfo fileinfo, TreeNodeType treenodetype) : base(fileinfo.Name) {
            this.Text = fileinfo.Name;
            this.Path = fileinfo.FullName;
            this.TreeNodeType = treenodetype;
            int type = (int)this.TreeNodeType;
            SelectedImageIndex = type;
            ImageIndex = type;
        }
        public IEnumerable<FileSystemPermission.Permission> Permissions() {
            return TreeNodeType == TreeNodeType.Directory ? FileSystemPermission.GetDirectorySecurity(Path) : FileSystemPermission.GetFileSecurity(Path);
        }
        /// <summary>
        /// Lists every public property, inherited TreeNode ones included, by reflection; a null
        /// value yields only the name, for example "Tag: ".
        /// </summary>
        public IEnumerable<object> ToObjectArray() {
            return this.GetType().GetProperties().Select(p => p.Name + ": " + Describe(p.GetValue(this)));
        }
        /// <summary>
        /// A related node (Parent, FirstNode, ...) gives its text and the tree its name, as their
        /// own listings lead back to this node.
        /// </summary>
        static string Describe(object value) => value is TreeNode node ? node.Text : value is TreeView tree ? tree.Name : value?.ToString();
        /// <summary>
        /// Overrides TreeNode.ToString, so a node reached as a TreeNode lists its properties too.
        /// </summary>
        public override string ToString() {
            // Joins the property lines with newlines, one property per line.
            return String.Join("\n", ToObjectArray());
        }
    }
}
