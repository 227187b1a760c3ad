// 001.5: online help tree. HelpFactory builds the tree of help pages (HelpNode), uploads it as help.json to the drive
// (VirtualDrive over the Dropbox folder) and downloads it again with the pages relinked to their parents.
using Solvorio.AccessControl;
using Xunit;

namespace Solvorio.Tests.P001
{
    [Collection("Program")]
    public class Job001_5Tests
    {
        [Fact]
        public void Job001_5()
        {
            Environment.SetEnvironmentVariable("DROPBOX_ROOT", Directory.CreateTempSubdirectory("j5drive").FullName);
            var help = HelpFactory.Instance();
            help.TreeList.Clear();
            var root = help.AddNewNode(null, false);
            root.Name = "Book";
            var page = help.AddNewNode(root, true);
            (page.Name, page.Content) = ("Journal", "How to write a journal");
            // A leaf holds no pages: the new one goes under the leaf's parent.
            var next = help.AddNewNode(page, true);
            next.Name = "Close";
            Assert.Same(root, next.Parent);
            help.Upload();

            var before = help.TreeList;
            help.Download();
            // The download sets the list first, then relinks its pages to their parents.
            Assert.True(SpinWait.SpinUntil(() => help.TreeList != before && help.TreeList.All(n => n.Parent == null || help.TreeList.Contains(n.Parent)), 5000));
            var journal = help.TreeList.Single(n => n.Name == "Journal");
            Assert.Equal("How to write a journal", journal.Content);
            Assert.Same(help.TreeList.Single(n => n.Name == "Book"), journal.Parent);
            Assert.Equal(root.ID, journal.ParentID);

            // The node that moves into the removed one's place comes back, none at the list's ends.
            var book = help.TreeList.Single(n => n.Name == "Book");
            Assert.Same(book, help.RemoveNode(help.TreeList.Single(n => n.Name == "Close")));
            Assert.Null(help.RemoveNode(journal));
            Assert.Equal(new[] { book }, help.TreeList);
        }
    }
}
