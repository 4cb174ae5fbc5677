using System.Windows.Forms;

namespace brivinor
{
    abstract class HTMLParser
    {
        // Internal pointer to HTML Doc
        protected HtmlDocument html_doc;

        public HTMLParser() {}

        public HTMLParser(HtmlDocument doc)
        {
            html_doc = doc;
        }

        // Parse the HTML Document
        abstract public bool Parse();

        public void SetDocument(HtmlDocument doc)
        {
            html_doc = doc;
        }
    }
}
