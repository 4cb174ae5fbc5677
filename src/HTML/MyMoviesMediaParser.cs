/*
 * Finds the poster image on a movie page: the first IMG inside the element with id poster whose
 * title starts with a fixed prefix. Its src is kept for GetBigImage.
 */
using System.Windows.Forms;

namespace brivinor
{
    class MyMoviesMediaParser : HTMLParser
    {
        private string img_url;

        public MyMoviesMediaParser(HtmlDocument doc) : base (doc) { img_url = ""; }

        public override bool Parse()
        {
            bool found = false;

            // Parse the Web Page
            // Get the right element...
            string attribute;
            HtmlElement poster = html_doc.GetElementById("poster");
            if(poster == null)
                return false;
            foreach(HtmlElement el in poster.GetElementsByTagName("IMG"))
            {
                attribute = el.GetAttribute("title");
                // The title is lowercased before comparing, so the prefix match ignores case; the
                // trailing space is part of the prefix.
                if(attribute != "" && attribute != null && attribute.ToLower().StartsWith ("locandina italiana "))
                {
                    // Get the image URL
                    img_url = el.GetAttribute("src");
                    found = true;
                    break;
                }
            }

            return found;
        }

        public string GetBigImage()
        {
            return img_url;
        }
    }
}
