/*
 * Reads a search result page: under the element with id risultati, each DIV of class risultato
 * gives one title and its link, taken from its first A child whose href matches the regular
 * expression EvaConst.MYMOVIESFILM_URL2. Titles and links are added together, so the same index
 * pairs them, as ChoiceForm expects of its two arrays.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor
{
    class MyMoviesSearchParser : HTMLParser
    {
        private string[] titles;
        private string[] urls;

        public MyMoviesSearchParser(HtmlDocument doc) : base (doc) {  }

        public override bool Parse()
        {
            List<string> list = new List<string>();
            List<string> urllist = new List<string>();

            HtmlElement results = html_doc.GetElementById("risultati");
            if (results == null)
                return false;

            // Each result holds the link to the film page
            foreach (HtmlElement div in results.Children)
            {
                if (div.TagName.Equals("DIV") && div.GetAttribute("classname") == "risultato")
                {
                    foreach (HtmlElement a in div.Children)
                    {
                        // The break keeps one entry per result even when several of its links
                        // match.
                        if (a.TagName.Equals("A") && System.Text.RegularExpressions.Regex.Match(a.GetAttribute("href"), EvaConst.MYMOVIESFILM_URL2).Success)
                        {
                            list.Add(a.InnerText);
                            urllist.Add(a.GetAttribute("href"));
                            break;
                        }
                    }
                }
            }

            // With no match both arrays stay as they were, null before any successful Parse.
            if (list.Count > 0)
            {
                titles = list.ToArray();
                urls = urllist.ToArray();
                return true;
            }
            return false;
        }

        public string[] GetTitles()
        {
            return titles;
        }

        public string[] GetLinks()
        {
            return urls;
        }
    }
}
