/*
 * Drives the main form and the batch form with MyMovies as the source. The first test searches
 * with the Enter key, parses the results page, opens the film page, fills the fields with Form
 * Fill and saves a big Folder.jpg and fan art. The second tags in batch with the popular title,
 * with and without the title-choice dialog, and the third checks how Italian genre names are
 * translated. Options are checked before the folder is listed and a file is selected, so the later
 * search and save run with them on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace brivinor.Tests
{
    public class MyMoviesTests
    {
        [Fact]
        public void SearchMyMoviesThenFormFillFromTheFilmPageWithBigFolderJpgAndFanArt()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "blue.avi");
            Form1 form = Ui.StartMain();
            Ui.Check(form, "myMoviesitToolStripMenuItem", true);
            Ui.Check(form, "enableFanArtDownloadToolStripMenuItem", true);
            Ui.Check(form, "saveFolderjpgToolStripMenuItem", true);
            Ui.Check(form, "saveBigFolderjpgToolStripMenuItem", true);
            // FillFileList is called directly with the temp folder, and the first (only) file is
            // then selected so that Save and fan art have a target named after blue.avi.
            Ui.Call(form, "FillFileList", folder);
            Ui.Get<ListBox>(form, "lsb_files").SelectedIndex = 0;
            WebBrowser browser = Ui.Get<WebBrowser>(form, "browser");
            Button fill = Ui.Get<Button>(form, "bt_fill");

            Ui.Get<TextBox>(form, "tb_search").Text = "casa blu";
            Ui.Key(form, "Tb_searchKeyPress", '\r');
            Ui.WaitForPage(browser);
            Assert.StartsWith("http://www.mymovies.it/database/ricerca/avanzata/", browser.Url.AbsoluteUri);
            // The space in the search text reaches the URL as %20, as the last query parameter.
            Assert.EndsWith("&titolo=casa%20blu", browser.Url.AbsoluteUri);
            // Form Fill stays disabled on a results page and is enabled only once the film page is
            // open, as the assertion after the link shows.
            Assert.False(fill.Enabled);

            MyMoviesSearchParser results = new MyMoviesSearchParser(browser.Document);
            Assert.True(results.Parse());
            Assert.Equal(new[] { "La casa blu (2004)" }, results.GetTitles());
            Ui.OpenLink(browser, "La casa blu (2004)");
            Assert.Equal("http://www.mymovies.it/film/2004/la-casa-blu/", browser.Url.AbsoluteUri);
            Assert.True(fill.Enabled);

            Ui.Click(form, "Bt_fillClick");
            Assert.Equal("La casa blu", Ui.Get<TextBox>(form, "tb_title").Text);
            Assert.Equal("Drama, Comedy", Ui.Get<TextBox>(form, "tb_genre").Text);
            Assert.Equal("2004", Ui.Get<TextBox>(form, "tb_year").Text);
            Assert.Equal("Jean Dupont", Ui.Get<TextBox>(form, "tb_director").Text);
            Assert.Equal("Anne Roy, Paul Ney, Marie Clos", Ui.Get<TextBox>(form, "tb_cast").Text);
            Assert.StartsWith("A family moves into", Ui.Get<TextBox>(form, "tb_plot").Text);
            // The label shows the displayed picture's size, 200 x 280, while the Folder.jpg saved
            // with the big option is 1000 x 1400, the same 5:7 shape at five times the size.
            Assert.Equal("Size: 200 x 280", Ui.Get<Label>(form, "lb_image").Text);

            Ui.Click(form, "Bt_saveClick");
            using (var big = System.Drawing.Image.FromFile(Path.Combine(folder, "Folder.jpg")))
                Assert.Equal(new System.Drawing.Size(1000, 1400), big.Size);
            Assert.True(Ui.Get<Button>(form, "bt_fanart").Enabled);
            Ui.Click(form, "Bt_fanartClick");
            // Fan-art files take the video's name without extension plus _fan-art_ and a number;
            // sorting makes the comparison independent of directory order.
            Assert.Equal(new[] { "blue_fan-art_1.jpg", "blue_fan-art_2.jpg" },
                         Directory.GetFiles(folder, "*fan-art*").Select(Path.GetFileName).OrderBy(n => n).ToArray());
            form.Close();
        }

        [Fact]
        public void BatchTagsThePopularTitleOfTheResultsPageWithGenresInEnglish()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "The.Silent.River.avi");
            Files.Write(folder, "Night.Train.avi");
            // SaveImageinTAG is on, so the picture is expected inside the tag read back below.
            FormBatch batch = BatchTests.BatchOn(folder, new UserPreferences { SearchMyMovies = true, SaveImageinTAG = true });
            Ui.Check(batch, "ck_popular", true);
            Ui.Check(batch, "ck_choices", true);
            // Each modal dialog that opens during tagging is answered with its first title and OK;
            // the dialog here is the one ck_choices turns on.
            Ui.WithDialogs(f =>
            {
                Ui.Get<ListBox>(f, "lsb_titles").SelectedIndex = 0;
                Ui.Get<Button>(f, "bt_ok").PerformClick();
            }, () => Ui.Click(batch, "bt_tag_Click"));
            Assert.Equal("OK-POPULAR", BatchTests.Status(batch, "The.Silent.River.avi"));
            Assert.Equal("OK-POPULAR", BatchTests.Status(batch, "Night.Train.avi"));
            ID3Tag tag = BatchTests.ReadTag(Path.Combine(folder, "The.Silent.River.TAG"));
            Assert.Equal("Il fiume silenzioso", tag.GetTitle(0));
            Assert.Equal("Drama, War", tag.GetGenres(0));
            Assert.Equal("Mark Oden, Clara Fenn", tag.GetCast(0));
            Assert.NotNull(tag.GetPicture());
            // Only the year of Night.Train's tag is checked, 1998.
            Assert.Equal("1998", BatchTests.ReadTag(Path.Combine(folder, "Night.Train.TAG")).GetYear(0));

            Ui.Check(batch, "ck_choices", false);
            // With ck_choices off no dialog may open; Night.Train is then expected to end as NO
            // MATCH while The Silent River keeps OK-POPULAR.
            Ui.WithDialogs(f => Assert.Fail("no dialog without Ask for Title Choices"), () => Ui.Click(batch, "bt_tag_Click"));
            Assert.Equal("OK-POPULAR", BatchTests.Status(batch, "The.Silent.River.avi"));
            Assert.Equal("NO MATCH", BatchTests.Status(batch, "Night.Train.avi"));
            batch.Close();
        }

        [Fact]
        public void ItalianGenresAreTranslatedAndUnknownOnesDropped()
        {
            // A capitalized and a lowercase Italian name both translate, so case doesn't prevent a
            // match.
            Assert.Equal("Mystery", Utils.DecodeGenre("Giallo", EvaConst.PARSE_MYMOVIES));
            Assert.Equal("Sci-Fi", Utils.DecodeGenre("fantascienza", EvaConst.PARSE_MYMOVIES));
            // An Italian name with no English entry becomes an empty string rather than passing
            // through.
            Assert.Equal("", Utils.DecodeGenre("Noir", EvaConst.PARSE_MYMOVIES));
            // With the IMDb source the same name is returned unchanged.
            Assert.Equal("Giallo", Utils.DecodeGenre("Giallo", EvaConst.PARSE_IMDB));
        }
    }
}
