/*
 * Exercises the tag side of the main form and ID3Tag itself. It saves the fields and picture to a
 * .TAG file beside the video and reads them back when the file is selected again, and saves with
 * Enter but without the picture. It also round-trips a tag at byte level with foreign frames ahead
 * of the tag's own, and checks the file list's filters and Load NFO with its thumb or TBN picture.
 * MainOn starts the form with default settings and lists a temp folder; Select and Text are the
 * shortcuts the tests use to pick a file by its shown name and to read a box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace brivinor.Tests
{
    public class TagTests
    {
        /// <summary>
        /// Default settings are applied by StartMain, so each test starts from the same options
        /// before turning on the ones it needs.
        /// </summary>
        static Form1 MainOn(string folder)
        {
            Form1 form = Ui.StartMain();
            Ui.Call(form, "FillFileList", folder);
            return form;
        }

        static void Select(Form1 form, string alias)
        {
            ListBox list = Ui.Get<ListBox>(form, "lsb_files");
            // Clearing first makes the next assignment a change even when the same file is already
            // selected, which the reselection after Clear relies on.
            list.SelectedIndex = -1;
            // FindIndex gives -1 when no item shows alias, so a missing file leaves nothing
            // selected instead of throwing.
            list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == alias);
        }

        static string Text(Form1 form, string box)
        {
            return Ui.Get<TextBox>(form, box).Text;
        }

        [Fact]
        public void SavedTagComesBackWhenTheFileIsSelectedAgain()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "Blue House.avi");
            Files.Write(folder, "Blue House.TAG", "not a tag");
            Form1 form = MainOn(folder);
            // A tag that can't be read is shown as an error, and the file is left free to be saved over
            Assert.Single(Ui.Answer(DialogResult.OK, () => Select(form, "Blue House.avi")));
            // Selecting the file fills the search box with its name without the extension.
            Assert.Equal("Blue House", Ui.Get<TextBox>(form, "tb_search").Text);
            Ui.Get<TextBox>(form, "tb_title").Text = "The Blue House";
            Ui.Get<TextBox>(form, "tb_plot").Text = "A family moves in.";
            Ui.Get<TextBox>(form, "tb_year").Text = "2004";
            Ui.Get<TextBox>(form, "tb_genre").Text = "Drama, Comedy";
            Ui.Get<TextBox>(form, "tb_cast").Text = "Anne Roy, Paul Ney";
            Ui.Get<TextBox>(form, "tb_director").Text = "Jean Dupont";
            Ui.Get<ComboBox>(form, "cb_rating").SelectedIndex = 3;
            // Mono's X11 clipboard carries no bitmaps: the picture is set as Paste Image sets it.
            byte[] img = Files.Jpeg(40, 60);
            // Form1.Img holds the picture's bytes and the picture box holds what is shown; both
            // are set, since the save and the later comparisons use the bytes.
            Form1.Img = img;
            Ui.Get<PictureBox>(form, "picture").Image = new System.Drawing.Bitmap(new MemoryStream(img));
            Ui.Check(form, "saveImageMenuOptions", true);
            Ui.Check(form, "saveFolderjpgToolStripMenuItem", true);
            Assert.True(Ui.Get<Button>(form, "bt_save").Enabled);
            // No message box may appear while saving.
            Assert.Empty(Ui.Answer(DialogResult.OK, () => Ui.Click(form, "Bt_saveClick")));
            // Folder.jpg must hold exactly the bytes set above, byte for byte, not a re-encoded
            // image.
            Assert.Equal(img, File.ReadAllBytes(Path.Combine(folder, "Folder.jpg")));

            // Clearing empties the fields and the picture, so the values checked next can only
            // come from the saved tag.
            Ui.Click(form, "Bt_clearClick");
            Assert.Equal("", Text(form, "tb_title"));
            Assert.Null(Ui.Get<PictureBox>(form, "picture").Image);

            Select(form, "Blue House.avi");
            Assert.Equal("The Blue House", Text(form, "tb_title"));
            Assert.Equal("A family moves in.", Text(form, "tb_plot"));
            Assert.Equal("2004", Text(form, "tb_year"));
            Assert.Equal("Drama, Comedy", Text(form, "tb_genre"));
            Assert.Equal("Anne Roy, Paul Ney", Text(form, "tb_cast"));
            Assert.Equal("Jean Dupont", Text(form, "tb_director"));
            Assert.Equal(3, Ui.Get<ComboBox>(form, "cb_rating").SelectedIndex);
            // The picture comes back from the tag as the same bytes that were saved.
            Assert.Equal(img, Form1.Img);
            Assert.NotNull(Ui.Get<PictureBox>(form, "picture").Image);

            // Clear Image drops the bytes as well as the size label, not just the shown image.
            Ui.Click(form, "ClearImageToolStripMenuItemClick");
            Assert.Null(Form1.Img);
            Assert.Equal("", Ui.Get<Label>(form, "lb_image").Text);
            form.Close();
        }

        [Fact]
        public void EnterInTheTitleSavesWithoutThePictureWhenSaveImageIsOff()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "clip.mkv");
            Form1 form = MainOn(folder);
            Ui.Check(form, "saveImageMenuOptions", false);
            Select(form, "clip.mkv");
            // A non-ASCII title checks that the text survives being written and read back.
            Ui.Get<TextBox>(form, "tb_title").Text = "Città";
            Form1.Img = Files.Jpeg(10, 10);
            // A picture is shown and its bytes are set, yet with Save Image off the tag must carry
            // none.
            Ui.Get<PictureBox>(form, "picture").Image = new System.Drawing.Bitmap(10, 10);
            Ui.Key(form, "Tb_titleKeyPress", '\r');

            // The tag is read with the value 0 for both the constructor and ReadTag, the same as
            // the encoding argument used elsewhere.
            ID3Tag tag = new ID3Tag(0);
            using (FileStream fs = File.OpenRead(Path.Combine(folder, "clip.TAG")))
                tag.ReadTag(fs, 0);
            Assert.Equal("Città", tag.GetTitle(0));
            Assert.Equal("", tag.GetPlot(0));
            // With no rating chosen, the rating read back is the bare WM/ParentalRating text.
            Assert.Equal("WM/ParentalRating", tag.GetRating(0));
            Assert.Null(tag.GetPicture());
            form.Close();
        }

        [Fact]
        public void TagRoundTripsInBothEncodingsAndSkipsFramesOfOtherIds()
        {
            // The whole write-and-read cycle runs once per string encoding, each read with the
            // encoding it was written in.
            foreach (int encoding in new[] { EvaConst.UTF8_STRING, EvaConst.ANSI_STRING })
            {
                ID3Tag tag = new ID3Tag(encoding);
                tag.SetTitle("Il fiume", encoding);
                tag.SetDirector("Anna Berg", encoding);
                tag.SetRating("WM/ParentalRating\0R", encoding);
                tag.SetPicture(new byte[] { 1, 2, 3 });
                byte[] dump = tag.Dump();
                // The dump's first six bytes, and the six bytes starting ten from its end, are
                // fixed; the second set repeats the first with its first three bytes reversed.
                Assert.Equal(new byte[] { 0x49, 0x44, 0x33, 4, 0, 0x10 }, dump.Take(6).ToArray());
                Assert.Equal(new byte[] { 0x33, 0x44, 0x49, 4, 0, 0x10 }, dump.Skip(dump.Length - 10).Take(6).ToArray());

                // A frame of another id, placed before the others, is skipped by its size.
                byte[] other = { 0x54, 0x58, 0x58, 0x58, 0, 0, 0, 3, 0, 0, 0, 0x41, 0x42 };
                // A PRIV frame of another program (its owner, then a GUID's bytes) is read without failing; the tag's own comes after it.
                byte[] priv = new byte[] { 0x50, 0x52, 0x49, 0x56, 0, 0, 0, 39, 0, 0 }.Concat(System.Text.Encoding.ASCII.GetBytes("WM/MediaClassPrimaryID\0"))
                              .Concat(new Guid("db9830bd-3ab3-4fab-8a37-1a995f7ff74b").ToByteArray()).ToArray();
                // The dump's first and last ten bytes are dropped, so only its frames follow the
                // two foreign frames.
                byte[] frames = other.Concat(priv).Concat(dump.Skip(10).Take(dump.Length - 20)).ToArray();
                byte[] file = new ID3.ID3Header().Dump();
                // The frames' total length is written into the four header bytes starting at
                // offset 6 of a fresh header.
                Array.Copy(SafeSync.Synchsafe(frames.Length), 0, file, 6, 4);
                string path = Path.Combine(Ui.TempFolder(), "x.TAG");
                File.WriteAllBytes(path, file.Concat(frames).ToArray());

                ID3Tag read = new ID3Tag(encoding);
                using (FileStream fs = File.OpenRead(path))
                    read.ReadTag(fs, encoding);
                Assert.Equal("Il fiume", read.GetTitle(encoding));
                Assert.Equal("Anna Berg", read.GetDirector(encoding));
                // A field never set reads back as an empty string, not null.
                Assert.Equal("", read.GetYear(encoding));
                // The rating was set as WM/ParentalRating, a NUL and R; only the part after the
                // NUL comes back.
                Assert.Equal("R", read.GetRating(encoding));
                Assert.Equal(new byte[] { 1, 2, 3 }, read.GetPicture());
            }
        }

        [Fact]
        public void BrowseListsVideosAndRipsAndHonoursExcludeTaggedAndSubfolders()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "a.avi");
            Files.Write(folder, "b.mkv");
            Files.Write(folder, "b.TAG");
            Files.Write(folder, "notes.txt");
            Files.Write(folder, Path.Combine("sub", "c.mp4"));
            Files.Write(folder, Path.Combine("Blue Movie", "VIDEO_TS", "VIDEO_TS.IFO"));
            Form1 form = MainOn(folder);
            ListBox list = Ui.Get<ListBox>(form, "lsb_files");
            Func<string> items = () => string.Join("|", list.Items.Cast<object>().Select(i => i.ToString()).OrderBy(s => s));
            // Only video files of the folder itself are listed: the .txt, the .TAG and everything
            // in subfolders are left out.
            Assert.Equal("a.avi|b.mkv", items());

            Ui.Check(form, "excludeTaggedFileMenuOptions", true);
            // b.mkv disappears because b.TAG exists beside it.
            Assert.Equal("a.avi", items());
            Ui.Check(form, "subfoldersToolStripMenuItem", true);
            // With subfolders on, c.mp4 from sub is listed by its file name and the VIDEO_TS rip
            // by its folder name, Blue Movie, while b.mkv stays excluded.
            Assert.Equal("a.avi|Blue Movie|c.mp4", items());

            // A folder gone since (a drive taken out) lists nothing and leaves Browse Folders and the options enabled
            Directory.Delete(folder, true);
            // Changing the option lists the folder again, which no longer exists.
            Ui.Check(form, "subfoldersToolStripMenuItem", false);
            Assert.Equal("", items());
            Assert.True(Ui.Get<Button>(form, "bt_browse").Enabled);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "subfoldersToolStripMenuItem").Enabled);
            form.Close();
        }

        [Fact]
        public void LoadNFOFillsTheFieldsWithTheTBNOrTheThumbAndShowsABrokenNFOsError()
        {
            string folder = Ui.TempFolder();
            byte[] thumb = Files.Jpeg(30, 20);
            // The TBN is 800 x 600, so it goes over the 500 px limit checked below; the thumb, at
            // 30 x 20, does not.
            byte[] tbn = Files.Jpeg(800, 600, true);
            File.WriteAllBytes(Path.Combine(folder, "cover.jpg"), thumb);
            Files.Write(folder, "one.avi");
            // The NFO names cover.jpg by its full path as the thumb.
            Files.Write(folder, "one.NFO", Files.Nfo("The Blue House", Path.Combine(folder, "cover.jpg")));
            File.WriteAllBytes(Path.Combine(folder, "one.TBN"), tbn);
            Files.Write(folder, "two.avi");
            // This NFO is cut off mid-element, so it is not valid XML.
            Files.Write(folder, "two.NFO", "<movie><title>Broken");
            Files.Write(folder, "three.avi");
            Form1 form = MainOn(folder);

            Select(form, "one.avi");
            // Load NFO is off by default, so the button stays disabled even though one.NFO exists.
            Assert.False(Ui.Get<Button>(form, "bt_nfo").Enabled);
            Ui.Check(form, "loadNFOFileToolStripMenuItem", true);
            Select(form, "three.avi");
            // three.avi has no NFO, so the button stays disabled with the option on.
            Assert.False(Ui.Get<Button>(form, "bt_nfo").Enabled);
            Select(form, "one.avi");
            Assert.True(Ui.Get<Button>(form, "bt_nfo").Enabled);

            Ui.Click(form, "Bt_nfoClick");
            Assert.Equal("The Blue House", Text(form, "tb_title"));
            Assert.Equal("2004", Text(form, "tb_year"));
            Assert.Equal("Drama, Comedy", Text(form, "tb_genre"));
            Assert.Equal("Anne Roy, Paul Ney", Text(form, "tb_cast"));
            Assert.Equal("Jean Dupont", Text(form, "tb_director"));
            Assert.Equal(3, Ui.Get<ComboBox>(form, "cb_rating").SelectedIndex);
            // Without the TBN option, the picture is the thumb's bytes unchanged.
            Assert.Equal(thumb, Form1.Img);

            Ui.Check(form, "loadTBNImageToolStripMenuItem", true);
            Ui.Click(form, "Bt_nfoClick");
            // A picture over 500 px is resized to 500 px at most
            Assert.Equal("Size: 500 x 375", Ui.Get<Label>(form, "lb_image").Text);
            // and kept as the JPEG alone, which ends with its end marker
            Assert.Equal(0xD9, Form1.Img[Form1.Img.Length - 1]);

            Select(form, "two.avi");
            // The broken NFO gives one message box with non-empty text, and the title is left
            // empty.
            var texts = Ui.Answer(DialogResult.OK, () => Ui.Click(form, "Bt_nfoClick"));
            Assert.Single(texts);
            Assert.NotEqual("", texts[0]);
            Assert.Equal("", Text(form, "tb_title"));
            form.Close();
        }
    }
}
