// 004.6: attachments. An owner's AttachmentList is stored in the attachments database (AttDatabase) under the owner's ID;
// a loaded attachment reads its data when first asked. Images get a thumbnail; other files get the Windows shell's file
// icon, which off Windows is the stand-in's blank icon.
using System.Drawing;
using System.Drawing.Imaging;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_6Tests : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("job004_6_").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    string Png(string name, int width, int height)
    {
        var file = Path.Combine(dir, name + ".png");
        using var bmp = new Bitmap(width, height);
        using (var g = Graphics.FromImage(bmp))
            g.FillRectangle(Brushes.SteelBlue, 0, 0, width / 2, height);
        bmp.Save(file, ImageFormat.Png);
        return file;
    }

    // A picture and a text file are added to an owner's list with thumbnails (the picture's longer side 100), saved, loaded
    // back with the same bytes, and removed again.
    [Fact]
    public void Job004_6()
    {
        var owner = Random.Shared.Next(1_000_000_000, int.MaxValue);
        var file = Png("logo", 400, 200);
        var text = Path.Combine(dir, "notes.txt");
        File.WriteAllText(text, "004.6");
        try
        {
            var list = AttachmentList.New();
            list.ID = owner;
            var att = list.NewAttachment();
            att.LoadFromFile(file);
            Assert.Equal(("logo", ".png", true), (att.Name, att.FileExtension, att.IsImage));
            using (var thumb = Image.FromStream(new MemoryStream(att.ThumbData)))
                Assert.Equal(new Size(100, 50), thumb.Size);
            var notes = list.NewAttachment();
            notes.LoadFromFile(text);
            Assert.False(notes.IsImage);
            Assert.NotEmpty(notes.ThumbData);
            list.Save();
            Assert.True(att.ID > 0);

            var loaded = AttachmentList.Load(owner);
            Assert.Equal(2, loaded.Count);
            Assert.Equal(File.ReadAllBytes(text), loaded.Get("notes").Data);
            var stored = loaded.Get("logo");
            Assert.Equal(att.ID, stored.ID);
            Assert.Equal(File.ReadAllBytes(file), stored.Data);
            var copy = Path.Combine(dir, "copy.png");
            stored.SaveToFile(copy);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(copy));

            while (loaded.Count > 0)
                loaded.RemoveAt(0);
            loaded.Save();
            Assert.Empty(AttachmentList.Load(owner));
        }
        finally
        {
            AttachmentList.Delete(owner);
        }
    }

    // An image over the size limit is stored again as JPEG.
    [Fact]
    public void Job004_6_Limit()
    {
        var att = Attachment.Load(Png("big", 300, 300), 100);
        Assert.Equal(".jpg", att.FileExtension);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, att.Data.Take(2));
    }

    // SetImage keeps an image under a parameter name (list -1), where GetImage finds it.
    [Fact]
    public void Job004_6_Named()
    {
        var name = "Job004_6_" + Guid.NewGuid().ToString("N");
        try
        {
            Attachment.SetImage(name, Png("logo", 40, 20), Size.Empty);
            using var image = Attachment.GetImage(name);
            Assert.Equal(new Size(40, 20), image.Size);
        }
        finally
        {
            var list = AttachmentList.Load(-1);
            list.Remove(list.Get(name));
            list.Save();
        }
    }
}
