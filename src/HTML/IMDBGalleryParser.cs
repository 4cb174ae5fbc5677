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
            if(html_doc.GetElementById("main") == null)
                return false;
            foreach(HtmlElement oHeading1 in html_doc.GetElementById("main").Children)
            {
                // Get the thumb list
                if(oHeading1.TagName.Equals("DIV") & oHeading1.GetAttribute("classname") == "thumb_list")
                {
                    foreach(HtmlElement oHeading2 in oHeading1.Children)
                    {
                        if(oHeading2.TagName.Equals("A"))
                        {
                            urlist.Add(oHeading2.GetAttribute("href"));
                            found = true;
                        }
                    }
                }
            }
            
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
