using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor
{
    class IMDBEpisodeListParser : HTMLParser
    {
        private string[] episodes;
        private string[] urls;

        public IMDBEpisodeListParser(HtmlDocument doc) : base (doc) {  }
      
        public override bool Parse()
        {
            List<string> episodelist = new List<string>();
            List<string> urlist = new List<string>();

            // Parse the Web Page
            // Get the right element...
            if(html_doc.GetElementById("episodes_content") == null)
                return false;
            foreach(HtmlElement oHeading1 in html_doc.GetElementById("episodes_content").Children)
            {
                // Get the thumb list
                if(oHeading1.TagName.Equals("DIV") & oHeading1.GetAttribute("classname") == "clear")
                {
                    
                    foreach(HtmlElement oHeading2 in oHeading1.Children)
                    {
                        // Get the list detail eplist
                        if(oHeading2.TagName.Equals("DIV") & oHeading2.GetAttribute("classname") == "list detail eplist")
                        {
                            foreach(HtmlElement oHeading3 in oHeading2.Children)
                            {
                                if(oHeading3.TagName.Equals("DIV") & oHeading3.GetAttribute("classname").StartsWith("list_item"))
                                {
                                    foreach(HtmlElement oHeading4 in oHeading3.Children)
                                    {
                                        if(oHeading4.TagName.Equals("DIV") & oHeading4.GetAttribute("classname") == "image")
                                        {
                                            foreach(HtmlElement oHeading5 in oHeading4.Children)
                                            {
                                                if(oHeading5.TagName.Equals("A"))
                                                {
                                                    foreach(HtmlElement oHeading6 in oHeading5.Children)
                                                    {
                                                        if(oHeading6.TagName.Equals("DIV") & oHeading6.GetAttribute("classname").StartsWith("hover-over-image"))
                                                        {
                                                            urlist.Add(oHeading5.GetAttribute("href"));
                                                            episodelist.Add(oHeading6.InnerText.Replace("S", "").Replace("Ep", "").Replace(" ", ""));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            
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
            int result = System.Array.IndexOf (episodes, season + "," + episode);
            if(result != -1)
                return urls[result];

            return "";
        }
    }
}
