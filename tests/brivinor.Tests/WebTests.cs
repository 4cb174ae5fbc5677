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

        static void WaitForPage(Form1 form)
        {
            WebBrowser browser = Ui.Get<WebBrowser>(form, "browser");
            Ui.Wait(() => browser.ReadyState == WebBrowserReadyState.Complete && browser.Document != null);
        }

        [Fact]
        public void SearchIMDBThenFormFillFillsTheFieldsFromTheTitlePage()
        {
            string folder = Ui.TempFolder();
            Files.Write(folder, "The.Blue.House.avi");
            Form1 form = MainOn(folder);
            Ui.Get<TextBox>(form, "tb_search").Text = "the blue house";
            Ui.Click(form, "Bt_searchClick");
            WaitForPage(form);
            WebBrowser browser = Ui.Get<WebBrowser>(form, "browser");
            Assert.Equal("http://www.imdb.com/title/tt0100001/", browser.Url.ToString());
            Assert.True(Ui.Get<Button>(form, "bt_fill").Enabled);

            Ui.Click(form, "Bt_fillClick");
            Assert.Equal("The Blue House", Ui.Get<TextBox>(form, "tb_title").Text);
            Assert.Equal("2004", Ui.Get<TextBox>(form, "tb_year").Text);
            Assert.Equal("Drama, Comedy", Ui.Get<TextBox>(form, "tb_genre").Text);
            Assert.Equal("Jean Dupont", Ui.Get<TextBox>(form, "tb_director").Text);
            Assert.Equal("Anne Roy, Paul Ney, Marie Clos", Ui.Get<TextBox>(form, "tb_cast").Text);
            Assert.StartsWith("A family moves into a blue house", Ui.Get<TextBox>(form, "tb_plot").Text);
            Assert.Equal(3, Ui.Get<ComboBox>(form, "cb_rating").SelectedIndex);
            Assert.Equal("Size: 214 x 317", Ui.Get<Label>(form, "lb_image").Text);
            form.Close();
        }
    }
}
