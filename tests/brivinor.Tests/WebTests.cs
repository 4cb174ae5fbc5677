/*
 * Checks the IMDb path of the main form through the local proxy server that the Ui class starts.
 * The tests cover search, whether Form Fill is enabled on each kind of page, filling the fields,
 * and the title options. They also cover big Folder.jpg and fan-art downloads, and parsers given a
 * page without their elements. MainOn picks IMDb as the source, lists a temp folder and selects
 * its first file. Search types, clicks and then waits, because every assertion after it reads the
 * browser's loaded document.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace brivinor.Tests
{
    public class WebTests
    {
        static Form1 MainOn(string folder)
        {
            Form1 form = Ui.StartMain();
            Ui.Check(form, "iMDBcomToolStripMenuItem", true);
            Ui.Call(form, "FillFileList", folder);
            Ui.Get<ListBox>(form, "lsb_files").SelectedIndex = 0;
            return form;
        }

        static void Search(Form1 form, string text)
        {
            Ui.Get<TextBox>(form, "tb_search").Text = text;
            // The click runs the handler directly, with a null sender and empty event arguments.
            Ui.Click(form, "Bt_searchClick");
            WaitForPage(form);
        }

        static void WaitForPage(Form1 form)
        {
            Ui.WaitForPage(Ui.Get<WebBrowser>(form, "browser"));
        }

        [Fact]
        public void SearchIMDBThenFormFillFillsTheFieldsFromTheTitlePage()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "The.Blue.House.avi");
            Form1 form = MainOn(folder);
            Search(form, "the blue house");
            WebBrowser browser = Ui.Get<WebBrowser>(form, "browser");
            // This search lands straight on the title page rather than a results list, so Form
            // Fill is already enabled.
            Assert.Equal("http://www.imdb.com/title/tt0100001/", browser.Url.AbsoluteUri);
            Assert.True(Ui.Get<Button>(form, "bt_fill").Enabled);

            Ui.Click(form, "Bt_fillClick");
            Assert.Equal("The Blue House", Ui.Get<TextBox>(form, "tb_title").Text);
            Assert.Equal("2004", Ui.Get<TextBox>(form, "tb_year").Text);
            Assert.Equal("Drama, Comedy", Ui.Get<TextBox>(form, "tb_genre").Text);
            Assert.Equal("Jean Dupont", Ui.Get<TextBox>(form, "tb_director").Text);
            Assert.Equal("Anne Roy, Paul Ney, Marie Clos", Ui.Get<TextBox>(form, "tb_cast").Text);
            Assert.StartsWith("A family moves into a blue house", Ui.Get<TextBox>(form, "tb_plot").Text);
            Assert.Equal(3, Ui.Get<ComboBox>(form, "cb_rating").SelectedIndex);
            // The label shows the displayed picture, 214 x 317, which is smaller than the big
            // image saved in the fan-art test.
            Assert.Equal("Size: 214 x 317", Ui.Get<Label>(form, "lb_image").Text);
            form.Close();
        }

        [Fact]
        public void EnterSearchesAndALinkOpenedFromTheResultsOrFromGoogleEnablesFormFillOnlyOnATitlePage()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "Night.Train.avi");
            Form1 form = MainOn(folder);
            WebBrowser browser = Ui.Get<WebBrowser>(form, "browser");
            Button fill = Ui.Get<Button>(form, "bt_fill");
            Ui.Get<TextBox>(form, "tb_search").Text = "Night Train";
            Ui.Key(form, "Tb_searchKeyPress", '\r');
            WaitForPage(form);
            // Enter in the search box builds the find URL with the text percent-encoded in q.
            Assert.Equal("http://www.imdb.com/find?s=tt&q=Night%20Train", browser.Url.AbsoluteUri);
            Assert.False(fill.Enabled);
            IMDBSearchParser results = new IMDBSearchParser(browser.Document);
            Assert.True(results.Parse());
            Assert.Equal(new[] { "Night Train (1998)", "Night Train (2012)" }, results.GetTitles());
            // The link whose text is Night Train opens tt0100002, the title whose year then fills
            // as 1998.
            Ui.OpenLink(browser, "Night Train");
            Assert.Equal("http://www.imdb.com/title/tt0100002/", browser.Url.AbsoluteUri);
            Assert.True(fill.Enabled);
            Ui.Click(form, "Bt_fillClick");
            Assert.Equal("1998", Ui.Get<TextBox>(form, "tb_year").Text);

            Ui.Click(form, "Bt_googleClick");
            WaitForPage(form);
            Assert.Equal("http://www.google.it/search?q=Night%20Train", browser.Url.AbsoluteUri);
            // A Google results page also disables Form Fill, and an IMDb title page opened from it
            // enables it again.
            Assert.False(fill.Enabled);
            Ui.OpenLink(browser, "Night Train (2012) - IMDb");
            Assert.Equal("http://www.imdb.com/title/tt0100003/", browser.Url.AbsoluteUri);
            Assert.True(fill.Enabled);

            Ui.Click(form, "Bt_backClick");
            WaitForPage(form);
            Assert.Equal("http://www.google.it/search?q=Night%20Train", browser.Url.AbsoluteUri);
            // Going back to the Google page disables Form Fill again, so the state follows the
            // page now shown, not the last one filled.
            Assert.False(fill.Enabled);
            form.Close();
        }

        [Fact]
        public void TitleOptionsPickTheOriginalTitleOrTheFilename()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "The.Blue.House.avi");
            Form1 form = MainOn(folder);
            Search(form, "The Blue House");
            Ui.Check(form, "titleOptionsToolStripMenuItem", true);
            // With both title options on, Form Fill writes the original title instead of the
            // English one.
            Ui.Check(form, "preferOriginalTitleToolStripMenuItem", true);
            Ui.Click(form, "Bt_fillClick");
            Assert.Equal("La maison bleue", Ui.Get<TextBox>(form, "tb_title").Text);

            // Use Filename overrides the original title: the title becomes the file name without
            // its extension, dots kept.
            Ui.Check(form, "useFilenameAsTitleToolStripMenuItem", true);
            Ui.Click(form, "Bt_fillClick");
            Assert.Equal("The.Blue.House", Ui.Get<TextBox>(form, "tb_title").Text);
            form.Close();
        }

        [Fact]
        public void SaveBigFolderJpgAndSaveFanArtDownloadTheBigImages()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "river.mkv");
            Files.Write(folder, "zz.wmv");
            Form1 form = MainOn(folder);
            Search(form, "The Silent River");
            Ui.Check(form, "enableFanArtDownloadToolStripMenuItem", true);
            Ui.Check(form, "saveFolderjpgToolStripMenuItem", true);
            Ui.Check(form, "saveBigFolderjpgToolStripMenuItem", true);
            Ui.Click(form, "Bt_fillClick");
            Ui.Click(form, "Bt_saveClick");
            using (var big = System.Drawing.Image.FromFile(Path.Combine(folder, "Folder.jpg")))
                Assert.Equal(new System.Drawing.Size(1000, 1480), big.Size);

            Assert.True(Ui.Get<Button>(form, "bt_fanart").Enabled);
            Ui.Click(form, "Bt_fanartClick");
            Assert.Equal(new[] { "river_fan-art_1.jpg", "river_fan-art_2.jpg" },
                         Directory.GetFiles(folder, "*fan-art*").Select(Path.GetFileName).OrderBy(n => n).ToArray());
            using (var still = System.Drawing.Image.FromFile(Path.Combine(folder, "river_fan-art_2.jpg")))
                Assert.Equal(new System.Drawing.Size(1280, 720), still.Size);

            // The next file, with a picture of its own and no page filled, gets no big image of the film before
            File.Delete(Path.Combine(folder, "Folder.jpg"));
            // zz.wmv is selected and titled by hand, with no page filled for it.
            Ui.Get<ListBox>(form, "lsb_files").SelectedIndex = 1;
            Ui.Get<TextBox>(form, "tb_title").Text = "Home";
            Form1.Img = Files.Jpeg(40, 60);
            Ui.Get<PictureBox>(form, "picture").Image = new System.Drawing.Bitmap(40, 60);
            Ui.Click(form, "Bt_saveClick");
            Assert.True(File.Exists(Path.Combine(folder, "zz.TAG")));
            // Its tag is saved, but with no film page filled for this file no Folder.jpg is
            // written, although the big Folder.jpg option is still on.
            Assert.False(File.Exists(Path.Combine(folder, "Folder.jpg")));
            form.Close();
        }

        [Fact]
        public void GalleryPosterAndEpisodeParsersFindNothingOnAPageWithoutTheirElements()
        {
            Form1 form = Ui.StartMain();
            WebBrowser browser = Ui.Get<WebBrowser>(form, "browser");
            // A mediaindex page for an id with no gallery, poster or episode elements.
            browser.Navigate("http://www.imdb.com/title/tt9999999/mediaindex");
            Ui.WaitForPage(browser);
            // Each parser's Parse returns false when its elements are absent, rather than
            // throwing.
            Assert.False(new IMDBGalleryParser(browser.Document).Parse());
            Assert.False(new IMDBEpisodeListParser(browser.Document).Parse());
            Assert.False(new MyMoviesMediaParser(browser.Document).Parse());
            form.Close();
        }
    }
}
