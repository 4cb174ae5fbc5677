/*
 * Walks an episode-list page held in a WinForms HtmlDocument and collects, in page order, each
 * episode's link plus a season,episode key taken from the hover text over its thumbnail. Parse
 * fills two parallel arrays, so index i in both describes the same episode. FindEpisodeUrl looks a
 * key up in those arrays, so it needs a Parse call that returned true first; until then both
 * arrays are null.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor
{
    class IMDBEpisodeListParser : HTMLParser
    {
        /// <summary>
        /// Keys of the form "season,episode", aligned index by index with urls.
        /// </summary>
        private string[] episodes;
        private string[] urls;

        public IMDBEpisodeListParser(HtmlDocument doc) : base (doc) {  }
      
        public override bool Parse()
        {
            List<string> episodelist = new List<string>();
            List<string> urlist = new List<string>();

            // Parse the Web Page
            // Get the right element...
            HtmlElement content = html_doc.GetElementById("episodes_content");
            // Without the container element the page is not an episode list, so Parse fails and
            // keeps earlier results.
            if(content == null)
                return false;
            foreach(HtmlElement clear_div in content.Children)
            {
                // Get the thumb list
                if(clear_div.TagName.Equals("DIV") & clear_div.GetAttribute("classname") == "clear")
                {
                    
                    foreach(HtmlElement eplist_div in clear_div.Children)
                    {
                        // Get the list detail eplist
                        if(eplist_div.TagName.Equals("DIV") & eplist_div.GetAttribute("classname") == "list detail eplist")
                        {
                            foreach(HtmlElement item_div in eplist_div.Children)
                            {
                                if(item_div.TagName.Equals("DIV") & item_div.GetAttribute("classname").StartsWith("list_item"))
                                {
                                    foreach(HtmlElement image_div in item_div.Children)
                                    {
                                        if(image_div.TagName.Equals("DIV") & image_div.GetAttribute("classname") == "image")
                                        {
                                            foreach(HtmlElement link in image_div.Children)
                                            {
                                                if(link.TagName.Equals("A"))
                                                {
                                                    foreach(HtmlElement hover_div in link.Children)
                                                    {
                                                        if(hover_div.TagName.Equals("DIV") & hover_div.GetAttribute("classname").StartsWith("hover-over-image"))
                                                        {
                                                            urlist.Add(link.GetAttribute("href"));
                                                            // Removes every S, every Ep and all spaces from the
                                                            // hover text. For example "S1, Ep3" becomes "1,3",
                                                            // the same shape FindEpisodeUrl builds from its two
                                                            // arguments.
                                                            episodelist.Add(hover_div.InnerText.Replace("S", "").Replace("Ep", "").Replace(" ", ""));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            // Only the first matching eplist div is read; later ones in the same
                            // container are ignored.
                            break;
                        }
                    }
                    // Likewise only the first clear div is searched, even if it held no episodes.
                    break;
                }
            }
            
            // The arrays are replaced only on success, so a failed Parse keeps the previous
            // results.
            if(episodelist.Count > 0 & urlist.Count > 0)
            {
                urls = urlist.ToArray();
                episodes = episodelist.ToArray();
                return true;
            }

            return false;
        }

        public string[] GetEpisodeList()
        {
            return episodes;
        }

        public string[] GetEpisodeLinks()
        {
            return urls;
        }

        public string FindEpisodeUrl(string season, string episode)
        {
            // This is an exact string match, so "1,03" would not find a key stored as "1,3". A
            // miss returns an empty string, not null.
            int result = System.Array.IndexOf (episodes, season + "," + episode);
            if(result != -1)
                return urls[result];

            return "";
        }
    }
}
