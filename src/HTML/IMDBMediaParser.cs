/*
 * Finds the element with id primary-img in the page and keeps its src; Parse returns whether a
 * non-empty one was found, and GetBigImage gives it, or an empty string otherwise.
 */
using System.Windows.Forms;

namespace brivinor
{
    class IMDBMediaParser : HTMLParser
    {
        private string img_url;

        public IMDBMediaParser(HtmlDocument doc) : base (doc) { img_url = ""; }

        public override bool Parse()
        {
            // The big image of the media page
            HtmlElement img = html_doc.GetElementById("primary-img");
            if(img != null && img.GetAttribute("src") != "")
            {
                img_url = img.GetAttribute("src");
                return true;
            }

            return false;
        }

        public string GetBigImage()
        {
            return img_url;
        }
    }
}
