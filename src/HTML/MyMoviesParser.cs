/*
 * Fills a film's fields from the direct children of the element with id scheda: an H1 gives the
 * title, the class of each other child picks the field it fills, and the A with id locandina gives
 * the big cover's link and, through its IMG, the downloaded cover bytes. Parse returns true when
 * the title ended up non-empty.
 */
using System.Net;
using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor
{
    class MyMoviesParser : HTMLMovieParser
    {
        private byte[] img = null;
        private string linktophotos = "";
        private string linktocover = "";

        /// <summary>
        /// cast starts empty so that a page with no cast list still gives a string.
        /// </summary>
        public MyMoviesParser(HtmlDocument doc) : base (doc) { cast = ""; }

        public override bool Parse()
        {
            HtmlElement scheda = html_doc.GetElementById("scheda");
            if (scheda == null)
                return false;

            foreach (HtmlElement HtE in scheda.Children)
            {
                // The class attribute is asked for as classname, the name the browser's DOM gives
                // it.
                string classname = HtE.GetAttribute("classname");
                if (HtE.TagName.Equals("H1"))
                    title = HtE.InnerText.Trim();
                else if (classname == "titolo-originale")
                    original_title = HtE.InnerText.Trim();
                else if (classname == "anno")
                    year = HtE.InnerText.Trim();
                else if (classname == "regia")
                    director = HtE.InnerText.Trim();
                else if (classname == "trama")
                    plot = HtE.InnerText.Trim();
                else if (classname == "genere" || classname == "cast")
                {
                    // Genre and cast values are the texts of the A children; genres first go
                    // through Utils.DecodeGenre and empty results are dropped, so links whose
                    // values come out as "Drama", "" and "Comedy" yield "Drama, Comedy".
                    List<string> list = new List<string>();
                    foreach (HtmlElement a in HtE.Children)
                    {
                        if (!a.TagName.Equals("A"))
                            continue;
                        string value = a.InnerText.Trim();
                        if (classname == "genere")
                            value = Utils.DecodeGenre(value, EvaConst.PARSE_MYMOVIES);
                        if (value != "")
                            list.Add(value);
                    }
                    if (classname == "genere")
                        genres = string.Join(", ", list.ToArray());
                    else
                        cast = string.Join(", ", list.ToArray());
                }
                else if (HtE.TagName.Equals("A") && HtE.GetAttribute("id") == "locandina")
                {
                    linktocover = HtE.GetAttribute("href");
                    // Each IMG child is downloaded in turn, so with several the last download
                    // decides img.
                    foreach (HtmlElement cover in HtE.Children)
                    {
                        if (cover.TagName.Equals("IMG"))
                            DownloadCover(cover.GetAttribute("src"));
                    }
                }
                else if (HtE.TagName.Equals("A") && classname == "fotogallery")
                    linktophotos = HtE.GetAttribute("href");
            }

            return title != "";
        }

        private void DownloadCover(string img_url)
        {
            WebClient webClient = new WebClient();
            // A WebException leaves img null instead of ending Parse, and an empty src makes no
            // request and keeps img as it was.
            try
            {
                if (img_url != "")
                    img = webClient.DownloadData(img_url);
            }
            catch (WebException)
            {
                img = null;
            }
            webClient.Dispose();
        }

        public byte[] GetCover()
        {
            return img;
        }

        public string GetLinkToGallery()
        {
            return linktophotos;
        }

        public string GetLinkToBigCover()
        {
            return linktocover;
        }
    }
}
