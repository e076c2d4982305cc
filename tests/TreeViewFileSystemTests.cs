using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ControlsEx.Tests
{
    public class TreeViewFileSystemTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "tree-" + Guid.NewGuid().ToString("N"));

        public TreeViewFileSystemTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "sub", "deeper"));
            File.WriteAllText(Path.Combine(root, "sub", "inner.txt"), "x");
            File.WriteAllText(Path.Combine(root, "sub", "deeper", "deep.txt"), "x");
            File.WriteAllText(Path.Combine(root, "top.txt"), "x");
        }

        public void Dispose() => Directory.Delete(root, true);

        static void Settle(TreeViewFileSystem tree)
        {
            var tasks = Ui.Field<List<Task>>(tree, "tasks");
            Assert.True(Ui.Pump(() => tasks.ToArray().All(t => t.IsCompleted)));
            Ui.Pump(() => false, 100);
        }

        static TreeNodeEx Child(TreeNode node, string text) => node.Nodes.Cast<TreeNode>().OfType<TreeNodeEx>().SingleOrDefault(n => n.Text == text);

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        [Fact]
        public void LoadListsTheWholeTreeAndLoadDynamicOneLevelAtATime()
        {
            var tree = new TreeViewFileSystem { RootDirectories = new[] { root } };
            using (Ui.Show(tree))
            {
                tree.Load();
                Settle(tree);
                var top = (TreeNodeEx)tree.Nodes[0];
                Assert.Equal(TreeNodeType.Partition, top.TreeNodeType);
                Assert.Equal(1, top.ImageIndex);
                var sub = Child(top, "sub");
                Assert.Equal(TreeNodeType.Directory, sub.TreeNodeType);
                Assert.Equal(2, sub.ImageIndex);
                Assert.Equal(TreeNodeType.File, Child(top, "top.txt").TreeNodeType);
                Assert.Equal(3, Child(top, "top.txt").ImageIndex);
                Assert.NotNull(Child(sub, "inner.txt"));
                Assert.NotNull(Child(Child(sub, "deeper"), "deep.txt"));
                Assert.False(tree.IsDynamic);

                tree.LoadDynamic();
                Settle(tree);
                top = (TreeNodeEx)tree.Nodes[0];
                sub = Child(top, "sub");
                Assert.NotNull(Child(top, "top.txt"));
                Assert.Null(Child(sub, "deeper"));

                sub.Expand();
                Settle(tree);
                Assert.Equal(TreeNodeType.Directory, Child(sub, "deeper").TreeNodeType);
                Assert.NotNull(Child(sub, "inner.txt"));
                Assert.DoesNotContain(sub.Nodes.Cast<TreeNode>(), n => n.Name == "_dummy_");
            }
        }

        [Fact]
        public void WithoutShowFilesNoFileIsListed()
        {
            var tree = new TreeViewFileSystem { RootDirectories = new[] { root }, ShowFiles = false };
            using (Ui.Show(tree))
            {
                tree.Load();
                Settle(tree);
                Assert.Equal(3, All(tree.Nodes).Count());
                Assert.DoesNotContain(All(tree.Nodes), n => ((TreeNodeEx)n).TreeNodeType == TreeNodeType.File);

                tree.LoadDynamic();
                Settle(tree);
                var sub = Child(tree.Nodes[0], "sub");
                sub.Expand();
                Settle(tree);
                Assert.NotNull(Child(sub, "deeper"));
                Assert.DoesNotContain(All(tree.Nodes).OfType<TreeNodeEx>(), n => n.TreeNodeType == TreeNodeType.File);
            }
        }

        [Fact]
        public void AFolderThatMayBeReadButNotWrittenCanBeExpanded()
        {
            // /proc/sys is mounted read-only, so not even root may write there.
            var tree = new TreeViewFileSystem { RootDirectories = new[] { "/proc/sys" }, ShowFiles = false };
            using (Ui.Show(tree))
            {
                tree.LoadDynamic();
                Settle(tree);
                var kernel = Child(tree.Nodes[0], "kernel");
                Assert.Equal(TreeNodeType.Directory, kernel.TreeNodeType);
                Assert.Contains(kernel.Nodes.Cast<TreeNode>(), n => n.Name == "_dummy_");
            }
        }

        [Fact]
        public void ANodeListsItsRightsAndProperties()
        {
            var tree = new TreeViewFileSystem { RootDirectories = new[] { root } };
            using (Ui.Show(tree))
            {
                tree.Load();
                Settle(tree);
                TreeNode node = Child(tree.Nodes[0], "sub");

                Assert.Contains("Path: " + Path.Combine(root, "sub"), node.ToString());
                Assert.Contains("TreeNodeType: Directory", node.ToString());
                Assert.Contains(((TreeNodeEx)node).ToObjectArray(), p => (string)p == "TreeNodeType: Directory");

                var permission = ((TreeNodeEx)node).Permissions().Single();
                Assert.Equal(Environment.UserName, permission.Identity);
                Assert.Equal(AccessControlType.Allow, permission.AccessControlType);
                Assert.Equal(FileSystemRights.Read | FileSystemRights.Write, permission.Rights & (FileSystemRights.Read | FileSystemRights.Write));
                Assert.NotEmpty(((TreeNodeEx)tree.Nodes[0]).Permissions());
                Assert.True(FileSystemPermission.Directory.HasPermission(root, FileSystemRights.AppendData));
            }
        }
    }
}
