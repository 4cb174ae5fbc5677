/*
 * Drives the batch tagging window through its controls and private members, using the Ui helpers,
 * on files made in a temporary folder. BatchOn shows a FormBatch for a folder, Status reads one
 * file's Status column and ReadTag loads a .TAG file written beside a video. The first test
 * follows the file list and the title's counter as the overwrite and subfolder boxes change. The
 * second imports NFO files, using their TBN images as covers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace brivinor.Tests
{
    public class BatchTests
    {
        public static FormBatch BatchOn(string folder, UserPreferences prefs = null)
        {
            FormBatch batch = new FormBatch(prefs ?? new UserPreferences(), 0);
            batch.Show();
            // Processes the messages queued by Show before the folder is set.
            Application.DoEvents();
            // selectedpath is static, so it holds for every FormBatch until changed;
            // ReloadFileList is called to apply it.
            FormBatch.selectedpath = folder;
            Ui.Call(batch, "ReloadFileList");
            return batch;
        }

        public static string Status(FormBatch batch, string alias)
        {
            foreach (ListViewItem item in Ui.Get<ListView>(batch, "lsv_batchlist").Items)
                if (item.Text == alias)
                    return item.SubItems[1].Text;
            return null;
        }

        internal static ID3Tag ReadTag(string path)
        {
            ID3Tag tag = new ID3Tag(0);
            using (FileStream fs = File.OpenRead(path))
                tag.ReadTag(fs, 0);
            return tag;
        }

        [Fact]
        public void BrowseListsTheFilesWithAStatusColumnAndTheCounterInTheTitle()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "a.avi");
            Files.Write(folder, "b.mkv");
            Files.Write(folder, "b.TAG");
            Files.Write(folder, Path.Combine("sub", "c.mp4"));
            FormBatch batch = BatchOn(folder);
            ListView list = Ui.Get<ListView>(batch, "lsv_batchlist");
            Assert.Equal("Status", list.Columns[1].Text);
            Assert.Equal("Batch Tag - " + folder + " 0/2", batch.Text);

            Ui.Check(batch, "ck_overwrite", false);
            // b.mkv already has b.TAG beside it, so without overwrite only a.avi is left: 0/1.
            // With subfolders on, sub/c.mp4 joins it, giving 0/2.
            Assert.Equal("Batch Tag - " + folder + " 0/1", batch.Text);
            Ui.Check(batch, "ck_subfolders", true);
            Assert.Equal("Batch Tag - " + folder + " 0/2", batch.Text);
            Assert.Equal("", Status(batch, "c.mp4"));

            // With the folder gone, reloading leaves an empty list and the browse controls still
            // enabled.
            Directory.Delete(folder, true);
            Ui.Check(batch, "ck_subfolders", false);
            Assert.Empty(list.Items);
            Assert.True(Ui.Get<Button>(batch, "bt_browse2").Enabled);
            Assert.True(Ui.Get<CheckBox>(batch, "ck_subfolders").Enabled);
            batch.Close();
        }

        [Fact]
        public void ImportNFOWritesEachTagWithTheTBNAsCoverOrMarksAnError()
        {
            string folder = Ui.TempFolder();
            byte[] tbn = Files.Jpeg(20, 30);
            Files.Write(folder, "one.avi");
            // Two separate genre elements and NC-17 check that genres are joined with a comma and
            // that the rating is taken as written.
            Files.Write(folder, "one.NFO", Files.Nfo("The Blue House").Replace("<genre>Drama / Comedy</genre>", "<genre>Drama</genre><genre>Comedy</genre>").Replace("PG-13", "NC-17"));
            File.WriteAllBytes(Path.Combine(folder, "one.TBN"), tbn);
            Files.Write(folder, "two.avi");
            Files.Write(folder, "two.NFO", "<movie><title>Broken");
            // A tag that can't be written: a folder stands at its path
            Files.Write(folder, "three.avi");
            Files.Write(folder, "three.NFO", Files.Nfo("Night Train"));
            Directory.CreateDirectory(Path.Combine(folder, "three.TAG"));
            FormBatch batch = BatchOn(folder, new UserPreferences { SaveImageinTAG = true });
            Ui.Check(batch, "radioImport", true);
            Ui.Check(batch, "ck_useTBN", true);
            Ui.Click(batch, "bt_tag_Click");

            // two.NFO is cut-off XML and three.TAG cannot be written, so both end as ERROR, yet
            // all three count: 3/3.
            Assert.Equal("IMPORTED", Status(batch, "one.avi"));
            Assert.Equal("ERROR", Status(batch, "two.avi"));
            Assert.Equal("ERROR", Status(batch, "three.avi"));
            Assert.Equal("Batch Tag - " + folder + " 3/3", batch.Text);
            // A failed import leaves no tag behind.
            Assert.False(File.Exists(Path.Combine(folder, "two.TAG")));
            ID3Tag tag = ReadTag(Path.Combine(folder, "one.TAG"));
            Assert.Equal("The Blue House", tag.GetTitle(0));
            Assert.Equal("Drama, Comedy", tag.GetGenres(0));
            Assert.Equal("NC-17", tag.GetRating(0));
            Assert.Equal(tbn, tag.GetPicture());
            batch.Close();
        }
    }
}
