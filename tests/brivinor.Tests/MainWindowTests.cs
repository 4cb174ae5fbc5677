/*
 * Checks the main window: options set from its menus are saved on closing and restored at the next
 * start, About shows the version, Batch Tagging opens the batch window, and Clear DB empties the
 * shows table only after the user confirms. Forms are driven through the Ui helpers, which look
 * members up by name and answer dialogs.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace brivinor.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void OptionsAreSavedOnClosingAndComeBackAtTheNextStart()
        {
            Form1 form = Ui.StartMain();
            Assert.Equal("BriviNor", form.Text);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "saveImageMenuOptions").Checked);
            Ui.Check(form, "saveImageMenuOptions", false);
            Ui.Check(form, "titleOptionsToolStripMenuItem", true);
            Ui.Check(form, "useFilenameAsTitleToolStripMenuItem", true);
            Ui.Check(form, "ANSIMenuItem", true);
            // Choosing ANSI sets string_encoding to 1, and the same value must come back after the
            // restart.
            Assert.Equal(1, Ui.Get<int>(form, "string_encoding"));
            Ui.Check(form, "myMoviesitToolStripMenuItem", true);
            Ui.Check(form, "loadNFOFileToolStripMenuItem", true);
            Ui.Check(form, "saveFolderjpgToolStripMenuItem", true);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "saveBigFolderjpgToolStripMenuItem").Enabled);
            form.Close();

            Ui.DefaultSettings();
            // Settings are reloaded from storage, so the second window sees only what closing
            // saved.
            Properties.Settings.Default.Reload();
            form = Ui.StartMain(false);
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "saveImageMenuOptions").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "titleOptionsToolStripMenuItem").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "useFilenameAsTitleToolStripMenuItem").Checked);
            // Items left unticked before closing must come back unchecked.
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "preferOriginalTitleToolStripMenuItem").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "ANSIMenuItem").Checked);
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "UTF8MenuItem").Checked);
            Assert.Equal(1, Ui.Get<int>(form, "string_encoding"));
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "myMoviesitToolStripMenuItem").Checked);
            // With myMovies chosen, the search button's caption names that site.
            Assert.Equal("Search myMovies", Ui.Get<Button>(form, "bt_search").Text);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "loadNFOFileToolStripMenuItem").Checked);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "saveFolderjpgToolStripMenuItem").Checked);
            form.Close();
        }

        [Fact]
        public void AboutShowsTheProductVersion()
        {
            Form1 form = Ui.StartMain();
            var texts = Ui.Answer(DialogResult.OK, () => Ui.Click(form, "AboutToolStripMenuItemClick"));
            // Answer returns the texts of the dialogs it answered.
            Assert.Equal(new[] { "Version 1.0.0" }, texts.ToArray());
            form.Close();
        }

        [Fact]
        public void BatchTaggingOpensTheBatchWindowWithItsIcon()
        {
            Form1 form = Ui.StartMain();
            Form batch = null;
            // The handler receives the form the click opens and closes it so the click can return.
            Ui.WithDialogs(f => { batch = f; f.Close(); }, () => Ui.Click(form, "batchTagging"));
            Assert.IsType<FormBatch>(batch);
            Assert.StartsWith("Batch Tag", batch.Text);
            Assert.NotNull(batch.Icon);
            form.Close();
        }

        static long CountShows(string db3file)
        {
            using (DbConnection cnn = new SQLiteConnection("Data Source=" + db3file))
            {
                cnn.Open();
                DbCommand cmd = cnn.CreateCommand();
                cmd.CommandText = "SELECT COUNT(*) FROM shows;";
                // SQLite gives COUNT(*) as a 64-bit integer, hence the cast to long.
                return (long)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void ClearDBEmptiesTheEpisodeCacheAfterConfirmation()
        {
            FormBatch batch = new FormBatch(new UserPreferences(), 0);
            // FormBatch_Load is called without showing the window; it sets db3file, whose path is
            // checked next.
            Ui.Call(batch, "FormBatch_Load", null, EventArgs.Empty);
            string db3file = Ui.Get<string>(batch, "db3file");
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "brivinor", "brivinor.db3"), db3file);
            using (DbConnection cnn = new SQLiteConnection("Data Source=" + db3file))
            {
                cnn.Open();
                DbCommand cmd = cnn.CreateCommand();
                // One row is inserted so there is something to clear.
                cmd.CommandText = "INSERT INTO shows(name, season_episode, url) VALUES('show', '1,2', 'http://www.imdb.com/title/tt1/');";
                cmd.ExecuteNonQuery();
            }
            Form1 form = Ui.StartMain();

            // Cancel leaves the rows in place.
            Ui.Answer(DialogResult.Cancel, () => Ui.Click(form, "ClearDBToolStripMenuItemClick"));
            Assert.NotEqual(0, CountShows(db3file));

            var texts = Ui.Answer(DialogResult.OK, () => Ui.Click(form, "ClearDBToolStripMenuItemClick"));
            // OK brings the question, then a notice, and leaves the table empty.
            Assert.Equal(new[] { "Do you really want to clear the database contents?", "DataBase Cleared" }, texts.ToArray());
            Assert.Equal(0, CountShows(db3file));
            form.Close();
        }
    }
}
