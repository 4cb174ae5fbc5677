/*
 * Collects, in page order, the href of each A element directly under the element with id
 * fotogallery; Parse reports whether there was any.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor
{
    class MyMoviesGalleryParser : HTMLParser
    {
        private string[] urls;

        public MyMoviesGalleryParser(HtmlDocument doc) : base (doc) {  }

        public override bool Parse()
        {
            List<string> urlist = new List<string>();

            HtmlElement gallery = html_doc.GetElementById("fotogallery");
            if (gallery == null)
                return false;

            // Each link opens a photo page
            foreach (HtmlElement a in gallery.Children)
            {
                if (a.TagName.Equals("A"))
                    urlist.Add(a.GetAttribute("href"));
            }

            // urls is set only when links were found, so GetPhotoList gives null until some Parse
            // has found one.
            if (urlist.Count > 0)
                urls = urlist.ToArray();

            return urlist.Count > 0;
        }

        public string[] GetPhotoList()
        {
            return urls;
        }
    }
}
