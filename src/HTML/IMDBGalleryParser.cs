/*
 * Collects the href of every link placed directly inside any thumb_list div under the page's main
 * element, in page order.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor
{
    class IMDBGalleryParser : HTMLParser
    {
        private string[] urls;

        public IMDBGalleryParser(HtmlDocument doc) : base (doc) {  }

        public override bool Parse()
        {
            List<string> urlist = new List<string>();
            bool found = false;

            // Parse the Web Page
            // Get the right element...
            HtmlElement main = html_doc.GetElementById("main");
            if(main == null)
                return false;
            foreach(HtmlElement thumb_list in main.Children)
            {
                // Get the thumb list
                if(thumb_list.TagName.Equals("DIV") & thumb_list.GetAttribute("classname") == "thumb_list")
                {
                    foreach(HtmlElement link in thumb_list.Children)
                    {
                        if(link.TagName.Equals("A"))
                        {
                            urlist.Add(link.GetAttribute("href"));
                            found = true;
                        }
                    }
                }
            }
            
            // With no links, urls keeps its previous value (null on a new instance). found is true
            // exactly when at least one link was added.
            if(urlist.Count > 0)
                urls = urlist.ToArray();

            return found;
        }

        public string[] GetPhotoList()
        {
            return urls;
        }
    }
}
