/*
 * Extracts movie or series details from a loaded HtmlDocument by walking elements under fixed ids
 * and class names, filling inherited fields plus its own cover, link and error state. Parse calls
 * the section readers in a set order: ParseInfoBar must run before the is_series check that
 * decides whether ParseSeasonList runs. Most readers stop at the first matching element at each
 * level, so later duplicates are ignored. The cover is downloaded during parsing; a WebException
 * there is caught, its message is kept for ShowError, and parsing goes on. The getters return the
 * collected state, and anything not found keeps the defaults set below.
 */
using System.Net;
using System.IO;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace brivinor
{
    class IMDBParser : HTMLMovieParser
    {
        /// <summary>
        /// Cover image bytes; stays null unless DownloadCover gets a non-empty URL and completes
        /// without exception.
        /// </summary>
        private byte[] img = null;
        /// <summary>
        /// Set only by ParseInfoBar when the infobar text contains "TV Series"; Parse reads it to
        /// decide whether to look for season links.
        /// </summary>
        private bool is_series = false;
        /// <summary>
        /// Stays null unless ParseSeasonList collects at least one season link, so callers must
        /// handle null rather than an empty array.
        /// </summary>
        private string[] linktoepisodes = null;
        private string linktophotos = "";
        private string linktocover = "";
        /// <summary>
        /// Holds the message of the last WebException from DownloadCover; empty if none occurred.
        /// </summary>
        private string message = "";

        public IMDBParser()
        {
        }

        public IMDBParser(HtmlDocument doc): base(doc)
        {

        }

        public string ShowError()
        {
            return message;
        }

        /// <summary>
        /// The order matters: is_series is false until ParseInfoBar has run. The method returns
        /// true whenever it finishes, so a missing section or failed download does not show up in
        /// the result.
        /// </summary>
        public override bool Parse()
        {
            ParseTitle();
            ParseInfoBar();
            ParseForCover();
            ParsePlotDirector();
            ParseCast();
            ParseYear();
            if (is_series) ParseSeasonList();
            ParseGenre();
            ParseMedia();
            return true;
        }

        public byte[] GetCover()
        {
            return img;
        }

        public bool IsSeries()
        {
            return is_series;
        }

        public string[] GetLinkToEpisodeList()
        {
            return linktoepisodes;
        }

        public string GetLinkToGallery()
        {
            return linktophotos;
        }

        public string GetLinkToBigCover()
        {
            return linktocover;
        }

        /// <summary>
        /// Returns the InnerText of the first direct H2 child, or "" if there is none; the readers
        /// use it to recognise article sections by their heading, such as "Cast", "Storyline" or
        /// "Details".
        /// </summary>
        private string FindArticle(HtmlElement main_div)
        {
            string title = "";
            foreach (HtmlElement div in main_div.Children)
            {
                if (div.TagName == "H2")
                {
                    title = div.InnerText;
                    break;
                }
            }
            return title;
        }

        /// <summary>
        /// Follows article "Cast" &gt; table.cast_list &gt; first TBODY &gt; rows classed odd or
        /// even &gt; first TD classed name, and takes one trimmed name per row. For names ["A",
        /// "B"] the result is "A, B"; with no matches cast becomes "".
        /// </summary>
        private void ParseCast()
        {
            List<string> actor_list = new List<string>();

            foreach (HtmlElement main in html_doc.GetElementById("maindetails_center_bottom").Children)
            {
                // "classname" is the DOM property name for the class attribute that
                // HtmlElement.GetAttribute reads.
                if (main.TagName.Equals("DIV") && main.GetAttribute("classname")=="article" && FindArticle(main) == "Cast")
                {
                    foreach (HtmlElement table in main.Children)
                    {
                        // The single & evaluates both operands, unlike &&; here both sides are
                        // plain reads.
                        if (table.TagName.Equals("TABLE") & table.GetAttribute("classname") == "cast_list")
                        {
                            foreach (HtmlElement tbody in table.Children)
                            {
                                if (tbody.TagName.Equals("TBODY"))
                                {
                                    foreach (HtmlElement tr in tbody.Children)
                                    {
                                        if (tr.TagName.Equals("TR") & (tr.GetAttribute("classname") == "odd" | tr.GetAttribute("classname") == "even"))
                                        {
                                            foreach (HtmlElement td in tr.Children)
                                            {
                                                if (td.TagName.Equals("TD") & td.GetAttribute("classname") == "name")
                                                {
                                                    actor_list.Add(td.InnerText.TrimEnd());
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Only the first TBODY, table and Cast article are used; these
                                    // breaks end each level after it.
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            cast = string.Join(", ", actor_list.ToArray());
        }

        /// <summary>
        /// count1 numbers the P children, and the second P holds the plot; count2 numbers the
        /// txt-block DIVs, and the first holds the director. count counts the fields handled, and
        /// the loop stops once both are set.
        /// </summary>
        private void ParsePlotDirector()
        {
            int count1 = 1;
            int count2 = 1;
            int count = 0;
            foreach (HtmlElement HtE in html_doc.GetElementById("overview-top").Children)
            {
                if (HtE.TagName.Equals("P"))
                {
                    if (count1 == 2)
                    {
                        plot = HtE.InnerText;
                        if (plot != null)
                        {
                            // Trims the teaser link: "A man returns home... See full summary"
                            // becomes "A man returns home...".
                            int pos = plot.IndexOf("... See full summary");
                            if (pos != -1)
                            {
                                plot = plot.Remove(pos) + "...";
                            }
                        }
                        else
                        {
                            plot = "";
                        }
                        count++;
                    }
                    count1++;
                }
                if (HtE.TagName.Equals("DIV") & HtE.GetAttribute("classname") == "txt-block")
                {
                    if (count2 == 1)
                    {
                        // Only a block whose text starts with "Director" is used. "Director: X"
                        // gives "X" and "Directors: X, Y" gives "X, Y"; any other first block sets
                        // director to "".
                        if (HtE.InnerText.IndexOf("Director") == 0)
                            director = HtE.InnerText.Replace("Director: ", "").Replace("Directors: ", "");
                        else
                            director = "";
                        count++;
                    }
                    count2++;
                }

                if (count == 2) break;
            }
        }

        /// <summary>
        /// Unlike the other readers, this one tests only the heading of each child and does not
        /// break, so a later matching Genres block overwrites an earlier one.
        /// </summary>
        private void ParseGenre()
        {
            foreach (HtmlElement main in html_doc.GetElementById("maindetails_center_bottom").Children)
            {
                if (FindArticle(main) == "Storyline")
                {
                    foreach (HtmlElement HtE in main.Children)
                    {
                        if (HtE.TagName.Equals("DIV") & HtE.GetAttribute("classname") == "see-more inline canwrap" && HtE.InnerText.StartsWith("Genres:"))
                        {
                            // Takes the text after the first colon and turns the pipe separators
                            // into commas: "Genres: Drama | Thriller" becomes "Drama | Thriller"
                            // and then "Drama, Thriller".
                            string s = HtE.InnerText.Substring(HtE.InnerText.IndexOf(":") + 1).Trim();
                            genres = s.Replace(" |", ",").TrimStart();
                        }
                    }
                }
            }
        }

        private void ParseYear()
        {
            foreach (HtmlElement main in html_doc.GetElementById("maindetails_center_bottom").Children)
            {
                if (main.TagName.Equals("DIV") & main.GetAttribute("classname") == "article" && FindArticle(main) == "Details")
                {
                    foreach (HtmlElement HtE in main.Children)
                    {
                        if (HtE.TagName.Equals("DIV") & HtE.GetAttribute("classname") == "txt-block" && HtE.InnerText.StartsWith("Release Date:"))
                        {
                            // Relies on a "(" after the date. "Release Date: 15 March 2010 (USA)"
                            // becomes "15 March 2010"; splitting on spaces and taking the last
                            // token yields "2010".
                            string s = HtE.InnerText.Substring(HtE.InnerText.IndexOf(":") + 1).Trim();
                            s = s.Remove(s.IndexOf("(")).Trim();
                            string[] date = s.Split(' ');
                            year = date[date.Count() - 1];
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Every child of img_primary that contains an IMG starts a download, so the last such
        /// child's bytes remain in img. The href is recorded only when that child is an anchor.
        /// </summary>
        private void ParseForCover()
        {
            foreach (HtmlElement HtE in html_doc.GetElementById("img_primary").Children)
            {
                foreach (HtmlElement img in HtE.Children)
                {
                    if (img.TagName.Equals("IMG"))
                    {
                        DownloadCover(img.GetAttribute("src"));
                        if (HtE.TagName.Equals("A"))
                        {
                            linktocover = HtE.GetAttribute("href");
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for an empty URL or on a WebException, after storing its message; other
        /// exceptions propagate. The finally block disposes the client on every path.
        /// </summary>
        private bool DownloadCover(string img_url)
        {
            WebClient webClient = new WebClient();
            try
            {
                if (img_url != "")
                {
                    // Sends the current user's default credentials to the proxy so that a proxy
                    // requiring authentication can serve the request.
                    webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    MemoryStream imgS = new MemoryStream();
                    imgS = new MemoryStream(webClient.DownloadData(img_url));
                    // The buffer is sized to the downloaded length and filled from position zero,
                    // so img holds exactly the downloaded bytes.
                    img = new byte[imgS.Length];
                    imgS.Seek(0, SeekOrigin.Begin);
                    imgS.Read(img, 0, (int)imgS.Length);
                    imgS.Flush();
                    imgS.Close();
                    imgS.Dispose();
                    webClient.Dispose();
                }
                else // if img_url is empty, return
                {
                    return false;
                }
            }
            catch(WebException e)
            {
                message = e.Message;
                return false;
            }
            finally
            {
                webClient.Dispose();
            }

            return true;
       }

        /// <summary>
        /// Only the first infobar DIV is read, because each branch below ends the loop. Its rating
        /// is the title of an IMG classed absmiddle unless that title is "UNRATED"; if there are
        /// several, the last one wins.
        /// </summary>
        private void ParseInfoBar()
        {    
            foreach (HtmlElement main in html_doc.GetElementById("overview-top").Children)
            {
                if  (main.TagName.Equals("DIV") & main.GetAttribute("classname") == "infobar")
                {
                    foreach (HtmlElement span in main.Children)
                    {
                        if (span.TagName.Equals("IMG") & span.GetAttribute("classname") == "absmiddle" && span.GetAttribute("title") != "UNRATED")
                        {
                            rating = span.GetAttribute("title");
                        }
                    }
                    string[] parts = null;
                    if (main.InnerText != null)
                    {
                        if (main.InnerText.Contains("TV Series")) 
                            is_series = true;
                        // Splits the text on dash separators: "120 min - Drama - 2010" gives the
                        // parts "120 min ", " Drama " and " 2010", and the first part, trimmed,
                        // becomes length.
                        parts = main.InnerText.Replace(" - ", " _ ").Split('_');
                        if (parts.Length > 1)
                        {
                            length = parts[0].Trim();
                            break;
                        }
                        else
                        {
                            // With no separator, the text counts as a length only if it ends in
                            // "min" and the remainder parses as an integer. "95 min" leaves "95 ",
                            // which int.TryParse accepts because its default style allows
                            // surrounding whitespace.
                            if (parts[0].Trim().EndsWith("min"))
                            {
                                int minutes;
                                if (int.TryParse(parts[0].Trim().Replace("min", ""), out minutes))
                                {
                                    length = parts[0].Trim();
                                }                                
                            }
                            break;
                        }                        
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the first H1 classed header. original_title comes from its title-extra span with "
        /// (original title)" removed, and title is the H1 text before the first "(": "Heat (1995)"
        /// gives "Heat".
        /// </summary>
        private void ParseTitle()
        {
            foreach (HtmlElement HtE in html_doc.GetElementById("overview-top").Children)
            {
                if (HtE.TagName.Equals("H1") & HtE.GetAttribute("classname") == "header")
                {
                    foreach (HtmlElement HtE1 in HtE.Children)
                    {
                        if (HtE1.TagName.Equals("SPAN") && HtE1.GetAttribute("classname") == "title-extra")
                        {
                            original_title = HtE1.InnerText;
                            if (original_title != "")
                                original_title = original_title.Replace(" (original title)", "");
                        }
                    }
                    title = HtE.InnerText.Remove(HtE.InnerText.IndexOf("(")).TrimEnd();
                    break;                
                }
            }
        }

        /// <summary>
        /// Because each counter is checked at 1 and the loop breaks after it, only the first
        /// article DIV, its first txt-block and that block's first SPAN are scanned. Every anchor
        /// there except "Full episode list" adds its href as a season link.
        /// </summary>
        private void ParseSeasonList()
        {
            int count1 = 1;
            int count2 = 1;
            List<string> seas = new List<string>();
            bool ok = false;
            foreach (HtmlElement main in html_doc.GetElementById("maindetails_center_bottom").Children)
            {
                if (main.TagName.Equals("DIV") & main.GetAttribute("classname") == "article")
                {
                    if (count1 == 1)
                    {
                        foreach (HtmlElement HtE in main.Children)
                        {
                            if (HtE.TagName.Equals("DIV") & HtE.GetAttribute("classname") == "txt-block")
                            {
                                if (count2 == 1)
                                {
                                    foreach (HtmlElement span in HtE.Children)
                                    {
                                        if (span.TagName.Equals("SPAN"))
                                        {
                                            foreach (HtmlElement a in span.Children)
                                            {
                                                if (a.TagName.Equals("A") & a.InnerText != "Full episode list")
                                                {
                                                    ok = true;
                                                    seas.Add(a.GetAttribute("href"));
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                                count2++;
                            }   
                        }
                        break;
                    }
                    count1++;
                } 
            }
            // ok guards the assignment, so a page with no season links leaves linktoepisodes null
            // instead of setting an empty array.
            if(ok)    linktoepisodes = seas.ToArray();
        }

        /// <summary>
        /// Follows the DIV classed "article title-overview" &gt; any DIV &gt; mediastrip_container
        /// &gt; see-more to the first anchor whose href ends in "mediaindex". The ok flag passes
        /// the break up through every level, and if nothing matches, linktophotos stays "".
        /// </summary>
        private void ParseMedia()
        {
            bool ok = false;
            foreach (HtmlElement main in html_doc.GetElementById("maindetails_center_top").Children)
            {
                if (main.TagName.Equals("DIV") & main.GetAttribute("classname") == "article title-overview")
                {
                    foreach (HtmlElement div1 in main.Children)
                    {
                        if (div1.TagName.Equals("DIV"))
                        {
                            foreach (HtmlElement div2 in div1.Children)
                            {
                                if (div2.TagName.Equals("DIV") & div2.GetAttribute("classname") == "mediastrip_container")
                                {
                                    foreach (HtmlElement div3 in div2.Children)
                                    {
                                        if (div3.TagName.Equals("DIV") & div3.GetAttribute("classname") == "see-more")
                                        {
                                            foreach (HtmlElement a in div3.Children)
                                            {
                                                if (a.TagName.Equals("A") && a.GetAttribute("href").EndsWith("mediaindex"))
                                                {
                                                    linktophotos = a.GetAttribute("href");
                                                    ok = true;
                                                    break;
                                                }
                                            }
                                            if (ok) break;
                                        }
                                    }
                                    if (ok) break;
                                }
                            }
                        }
                        if (ok) break;
                    }
                    if (ok) break;
                }
            }
        }
    }
}
