/*
 * Runs the batch window against the IMDb pages and checks what each option writes into the .TAG
 * files. BatchOn turns on SearchIMDB and ticks the named boxes. Tag clicks Tag Files and fails the
 * test on any dialog unless a handler is given, and CachedUrl reads episode URLs straight from the
 * window's SQLite file. The tests cover a release name found as a title page, episodes found
 * through season lists and then a cache, the choice among popular titles, options that override
 * fetched values, and stopping a run.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace brivinor.Tests
{
    public class BatchWebTests
    {
        static FormBatch BatchOn(string folder, params string[] checks)
        {
            FormBatch batch = BatchTests.BatchOn(folder, new UserPreferences { SearchIMDB = true });
            foreach (string check in checks)
                Ui.Check(batch, check, true);
            return batch;
        }

        static void Tag(FormBatch batch, Action<Form> onDialog = null)
        {
            // WithDialogs passes each form opened during the click to the handler; by default any
            // dialog fails the test.
            Ui.WithDialogs(onDialog ?? (f => Assert.Fail("unexpected dialog " + f.Text)), () => Ui.Click(batch, "bt_tag_Click"));
        }

        static ID3Tag ReadTag(string folder, string name)
        {
            return BatchTests.ReadTag(Path.Combine(folder, name));
        }

        [Fact]
        public void AFilmsReleaseNameFoundAsATitlePageIsTaggedWithThePagesValues()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "The.Silent.River.2010.720p.BluRay.x264-GRP.mkv");
            Files.Write(folder, "Unknown.Thing.avi");
            // These boxes ask for the cover in the tag, a Folder.jpg and fan art files, all
            // checked below.
            FormBatch batch = BatchOn(folder, "ck_saveimage", "ck_savefolderjpg", "ck_fanart");
            // Browse Folders can't be clicked while the files are tagged, and can again after
            Button browse = Ui.Get<Button>(batch, "bt_browse2");
            bool browsable = false;
            // Tag returns only when the run ends, so the timer samples Enabled every 50 ms while
            // messages are pumped during the run. browsable stays false only if no tick saw the
            // button enabled.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate { browsable |= browse.Enabled; };
            timer.Start();
            Tag(batch);
            timer.Stop();
            Assert.False(browsable);
            Assert.True(browse.Enabled);
            Assert.Equal("OK", BatchTests.Status(batch, "The.Silent.River.2010.720p.BluRay.x264-GRP.mkv"));
            Assert.Equal("NO MATCH", BatchTests.Status(batch, "Unknown.Thing.avi"));
            // Both files count as processed, the unmatched one included: 2/2.
            Assert.Equal("Batch Tag - " + folder + " 2/2", batch.Text);
            Assert.Equal("Tag Files", Ui.Get<Button>(batch, "bt_tag").Text);

            ID3Tag tag = ReadTag(folder, "The.Silent.River.2010.720p.BluRay.x264-GRP.TAG");
            Assert.Equal("The Silent River", tag.GetTitle(0));
            Assert.Equal("2010", tag.GetYear(0));
            Assert.Equal("Drama, War", tag.GetGenres(0));
            Assert.Equal("Anna Berg", tag.GetDirector(0));
            Assert.Equal("Mark Oden, Clara Fenn", tag.GetCast(0));
            Assert.Equal("PG", tag.GetRating(0));
            using (var cover = System.Drawing.Image.FromStream(new MemoryStream(tag.GetPicture())))
                Assert.Equal(new System.Drawing.Size(214, 317), cover.Size);
            Assert.Equal(tag.GetPicture(), File.ReadAllBytes(Path.Combine(folder, "Folder.jpg")));
            // Two fan art files are expected, named after the video with a _fan-art_ suffix.
            Assert.Equal(2, Directory.GetFiles(folder, "The.Silent.River.2010.720p.BluRay.x264-GRP_fan-art_*.jpg").Length);
            // A file with no match gets no tag.
            Assert.False(File.Exists(Path.Combine(folder, "Unknown.Thing.TAG")));
            batch.Close();
        }

        static string CachedUrl(string db3file, string name, string episode)
        {
            using (DbConnection cnn = new SQLiteConnection("Data Source=" + db3file))
            {
                cnn.Open();
                DbCommand cmd = cnn.CreateCommand();
                cmd.CommandText = "SELECT url FROM shows WHERE name='" + name + "' AND season_episode='" + episode + "';";
                return (string)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void EpisodesAreFoundThroughTheSeasonListsCachedAndTakenFromTheCacheTheNextTime()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "Harbor.Lights.S01E02.HDTV.x264-LOL.avi");
            Files.Write(folder, "Harbor Lights 02x01.avi");
            Form1 main = Ui.StartMain();
            // Clearing the cache first makes this run fetch the season lists instead of reusing
            // rows; Answer replies OK to the confirmation.
            Ui.Answer(DialogResult.OK, () => Ui.Click(main, "ClearDBToolStripMenuItemClick"));
            FormBatch batch = BatchOn(folder, "ck_tvseries");
            Tag(batch);
            Assert.Equal("OK", BatchTests.Status(batch, "Harbor.Lights.S01E02.HDTV.x264-LOL.avi"));
            Assert.Equal("OK", BatchTests.Status(batch, "Harbor Lights 02x01.avi"));
            // Both name forms, S01E02 and 02x01, are read as season and episode and give each
            // episode's own title.
            Assert.Equal("Low Tide", ReadTag(folder, "Harbor.Lights.S01E02.HDTV.x264-LOL.TAG").GetTitle(0));
            Assert.Equal("Return", ReadTag(folder, "Harbor Lights 02x01.TAG").GetTitle(0));
            string db3file = Ui.Get<string>(batch, "db3file");
            // Episode 2,2 was never tagged, yet it is cached, because loading a season list stores
            // every episode it shows.
            Assert.Equal("http://www.imdb.com/title/tt0200022/", CachedUrl(db3file, "harbor.lights.", "2,2"));

            // The second run takes the episode's page from the cache: a changed URL there is followed.
            using (DbConnection cnn = new SQLiteConnection("Data Source=" + db3file))
            {
                cnn.Open();
                DbCommand cmd = cnn.CreateCommand();
                // Pointing 1,2 at another title page shows that the second run takes the URL from
                // the cache: the tag then gets that page's title, Fog.
                cmd.CommandText = "UPDATE shows SET url='http://www.imdb.com/title/tt0200013/' WHERE name='harbor.lights.' AND season_episode='1,2';";
                cmd.ExecuteNonQuery();
            }
            Tag(batch);
            Assert.Equal("Fog", ReadTag(folder, "Harbor.Lights.S01E02.HDTV.x264-LOL.TAG").GetTitle(0));

            Ui.Answer(DialogResult.OK, () => Ui.Click(main, "ClearDBToolStripMenuItemClick"));
            // After clearing, the row is gone.
            Assert.Null(CachedUrl(db3file, "harbor.lights.", "1,2"));

            // A cache without its table: the error ends the run, and the window is left as after a run.
            File.WriteAllBytes(db3file, new byte[0]);
            Assert.ThrowsAny<Exception>(() => Ui.Click(batch, "bt_tag_Click"));
            File.Delete(db3file);
            Assert.Equal("Tag Files", Ui.Get<Button>(batch, "bt_tag").Text);
            // Closing now raises no dialog, so the window no longer counts a run as going on.
            Assert.Empty(Ui.Answer(DialogResult.OK, batch.Close));
            main.Close();
        }

        [Fact]
        public void PopularTitlesTakeASingleTitleOrTheOnePickedInTheChoiceForm()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "Night Train.avi");
            Files.Write(folder, "silent.avi");
            // Night Train has two popular titles, so the choice form lists both with their years;
            // silent matches one title and takes it without asking.
            FormBatch batch = BatchOn(folder, "ck_popular", "ck_choices");
            string[] offered = null;
            Tag(batch, f =>
            {
                ListBox titles = Ui.Get<ListBox>(f, "lsb_titles");
                offered = titles.Items.Cast<string>().ToArray();
                // Index 1 picks the 2012 film, as the year in the tag confirms.
                titles.SelectedIndex = 1;
                Ui.Get<Button>(f, "bt_ok").PerformClick();
            });
            Assert.Equal(new[] { "Night Train (1998)", "Night Train (2012)" }, offered);
            Assert.Equal("OK-POPULAR", BatchTests.Status(batch, "Night Train.avi"));
            Assert.Equal("2012", ReadTag(folder, "Night Train.TAG").GetYear(0));
            Assert.Equal("OK-POPULAR", BatchTests.Status(batch, "silent.avi"));
            Assert.Equal("The Silent River", ReadTag(folder, "silent.TAG").GetTitle(0));

            // Cancelling the choice leaves Night Train unmatched.
            Tag(batch, f => f.DialogResult = DialogResult.Cancel);
            Assert.Equal("NO MATCH", BatchTests.Status(batch, "Night Train.avi"));

            // With ck_choices off no form may open, since Tag fails on any dialog, and a title
            // with two candidates again gets NO MATCH.
            Ui.Check(batch, "ck_choices", false);
            Tag(batch);
            Assert.Equal("NO MATCH", BatchTests.Status(batch, "Night Train.avi"));
            batch.Close();
        }

        [Fact]
        public void SaveOptionsOverrideTheImageTheGenreAndTheTitle()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "The.Blue.House.avi");
            FormBatch batch = BatchOn(folder, "ck_saveimage", "ck_ImageOverride", "ck_savegenre", "ck_titleoptions");
            // Img is static. With the override boxes ticked the tag takes these bytes as its
            // cover, the genre Drama and the title La maison bleue.
            FormBatch.Img = Files.Jpeg(12, 12);
            Tag(batch);
            ID3Tag tag = ReadTag(folder, "The.Blue.House.TAG");
            Assert.Equal(FormBatch.Img, tag.GetPicture());
            Assert.Equal("Drama", tag.GetGenres(0));
            Assert.Equal("La maison bleue", tag.GetTitle(0));

            Ui.Check(batch, "ck_ImageOverride", false);
            // The second run sets one genre for every file and takes the title from the file name
            // without its extension. With the override off, the cover is no longer Img.
            Ui.Check(batch, "radio_savegenretoall", true);
            Ui.Get<TextBox>(batch, "tb_genre").Text = "Family";
            Ui.Check(batch, "radio_usefilename", true);
            Tag(batch);
            tag = ReadTag(folder, "The.Blue.House.TAG");
            Assert.Equal("Family", tag.GetGenres(0));
            Assert.Equal("The.Blue.House", tag.GetTitle(0));
            Assert.NotEqual(Files.Jpeg(12, 12), tag.GetPicture());
            batch.Close();
        }

        [Fact]
        public void StopTaggingStopsTheRunAndClosingIsRefusedWhileItRuns()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "a Night Train.avi");
            Files.Write(folder, "b The Blue House.avi");
            // The choice form comes up for the first file; the second is expected to stay
            // untouched, with an empty status.
            FormBatch batch = BatchOn(folder, "ck_popular", "ck_choices");
            string during = null;
            var texts = new System.Collections.Generic.List<string>();
            Tag(batch, f =>
            {
                if (f is ChoiceForm)
                {
                    // While the run goes on, the tag button reads Stop Tagging.
                    during = Ui.Get<Button>(batch, "bt_tag").Text;
                    // Once the dialog is gone and the run goes on: close the window, then Stop Tagging.
                    Timer user = new Timer { Interval = 1 };
                    user.Tick += delegate
                    {
                        user.Stop();
                        // Closing is refused during the run: a message box opens, handled below,
                        // and the window stays visible. The click that follows stops the run.
                        batch.Close();
                        Ui.Click(batch, "bt_tag_Click");
                    };
                    user.Start();
                    f.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // msgbox_text is read from the message dialog so its wording can be checked.
                    texts.Add(Ui.Get<string>(f, "msgbox_text"));
                    f.DialogResult = DialogResult.OK;
                }
            });
            Assert.Equal("Stop Tagging", during);
            Assert.Equal(new[] { "Stop tagging process before closing window" }, texts.ToArray());
            Assert.True(batch.Visible);
            Assert.Equal("NO MATCH", BatchTests.Status(batch, "a Night Train.avi"));
            // An empty status shows the second file was never tried.
            Assert.Equal("", BatchTests.Status(batch, "b The Blue House.avi"));
            Assert.Equal("Tag Files", Ui.Get<Button>(batch, "bt_tag").Text);
            batch.Close();
            Assert.False(batch.Visible);
        }
    }
}
