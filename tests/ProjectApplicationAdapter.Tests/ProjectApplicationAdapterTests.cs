/*
 * Checks that Node adds one child per new path component under a storage folder, that IsFolder
 * tells a directory from a file or missing path, and that a static adapter delegate runs whatever
 * action was assigned to it. Tests that touch disk work in their own temp directory.
 */
using System.IO;
using Xunit;

namespace ProjectApplicationClrInitializer.Tests
{
    public class ProjectApplicationAdapterTests
    {
        [Fact]
        public void AddPathAddsOneNodePerNewComponent()
        {
            string storage = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(storage + "\\a");
            Directory.CreateDirectory(storage + "\\a\\b");
            File.WriteAllText(storage + "\\a\\b\\f.txt", "");
            Node root = new Node();

            root.AddPath("a\\b\\f.txt", storage, "*.txt");
            // Node a already exists from the first call, so it keeps its "*.txt" filter; only the
            // new c.txt node gets "*.*", and c.txt is never created on disk.
            root.AddPath("a\\c.txt", storage, "*.*");

            Node a = Assert.Single(root._nodes).Value;
            Assert.Equal(2, a._nodes.Count);
            Node b = a._nodes["b"];
            Node f = b._nodes["f.txt"];
            Node c = a._nodes["c.txt"];
            Assert.Equal(new[] { "a", "a\\b", "a\\b\\f.txt", "a\\c.txt" }, new[] { a._path, b._path, f._path, c._path });
            Assert.Equal(new[] { "*.txt", "*.txt", "*.txt", "*.*" }, new[] { a._fileFilter, b._fileFilter, f._fileFilter, c._fileFilter });
            Assert.True(a._isFolder);
            Assert.True(b._isFolder);
            Assert.False(f._isFolder);
            Directory.Delete(storage, true);
        }

        [Fact]
        public void IsFolderTellsDirectoryFromFileAndMissingPath()
        {
            string storage = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(storage + "\\f.txt", "");
            Node node = new Node();

            Assert.True(node.IsFolder(storage));
            Assert.False(node.IsFolder(storage + "\\f.txt"));
            // A path that does not exist gives false rather than counting as a folder.
            Assert.False(node.IsFolder(storage + "\\missing"));
            Directory.Delete(storage, true);
        }

        [Fact]
        public void CallerReachesTheActionThatTheHostRegistered()
        {
            string received = null;
            // The field is static, so this assignment stays in place for later code in the same
            // process.
            ProjectApplicationAdapter.checkCtxtMenuInfo = info =>
            {
                received = info;
                return info == "device";
            };

            Assert.True(ProjectApplicationAdapter.checkCtxtMenuInfo("device"));
            Assert.Equal("device", received);
        }
    }
}
