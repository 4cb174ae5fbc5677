// The pages of the site stand-in (see Server.cs), in the layout that BriviNor's parsers read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Sites
{
    /// <summary>
    /// Answers a request URL with an HTML page or a JPEG in the layout of IMDb, Google Italy and
    /// MYmovies.it, built from the title list given to the constructor. Answer routes on host and
    /// path. Any path ending in WIDTHxHEIGHT.jpg gives an image. Otherwise regex matches pick a
    /// search, title, gallery, episode or film page, and anything else gets a 404. Search feeds the
    /// IMDb find page, the Google results and the MYmovies search, and it skips episodes. An IMDb
    /// find with exactly one exact name match redirects to that title's page. Pages link to each
    /// other by URLs that Answer routes back, such as /media/rm ids made of the title id's digits
    /// plus 00 for the poster, or 01 and 02 for the two stills.
    /// </summary>
    public class Pages
    {
        const string Imdb = "http://www.imdb.com";
        const string Images = "http://ia.media-imdb.com/images/";
        const string MyMovies = "http://www.mymovies.it";
        readonly List<Title> titles;

        public Pages(List<Title> titles)
        {
            this.titles = titles;
        }

        // Case and punctuation ignored
        public static string Normalize(string text)
        {
            return Regex.Replace(Regex.Replace(text.ToLowerInvariant(), @"[^\p{L}\p{N}]+", " "), @"\s+", " ").Trim();
        }

        static string H(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        static string Query(Uri url, string name)
        {
            foreach (string pair in url.Query.TrimStart('?').Split('&'))
                if (pair.StartsWith(name + "="))
                    return Uri.UnescapeDataString(pair.Substring(name.Length + 1).Replace('+', ' '));
            return "";
        }

        // The titles whose name (or Italian name) is the query, or contains it, or whose words all stand in it
        IEnumerable<Title> Search(string query, bool italian, bool exact)
        {
            string q = Normalize(query);
            string[] words = q.Split(' ');
            foreach (Title t in titles.Where(t => t.Kind != "episode"))
            {
                foreach (string name in italian ? new[] { t.Italian, t.Name } : new[] { t.Name })
                {
                    string n = Normalize(name);
                    if (n == "" || q == "")
                        continue;
                    if (n == q || (!exact && (n.Contains(q) || n.Split(' ').All(w => words.Contains(w)))))
                    {
                        yield return t;
                        break;
                    }
                }
            }
        }

        public Response Answer(Uri url)
        {
            Match m;
            string path = url.AbsolutePath;
            Title title = null;
            // Every picture here is a plain gray JPEG of the size named in its path, unlike the
            // real sites, which serve actual photos.
            if ((m = Regex.Match(path, @"/(\d+)x(\d+)\.jpg$")).Success)
                return Jpeg(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
            if (url.Host == "www.imdb.com")
            {
                if (path == "/find")
                {
                    List<Title> exact = Search(Query(url, "q"), false, true).ToList();
                    if (exact.Count == 1)
                        return new Response { Status = "302 Found", Location = Imdb + "/title/" + exact[0].Id + "/" };
                    return Page("IMDb Search", FindPage(Search(Query(url, "q"), false, false).ToList()));
                }
                if ((m = Regex.Match(path, @"^/title/(tt\d+)/(mediaindex|episodes)?$")).Success && (title = titles.Find(t => t.Id == m.Groups[1].Value)) != null)
                {
                    if (m.Groups[2].Value == "mediaindex")
                        return Page(title.Name + " - Photo Gallery", Gallery(title));
                    if (m.Groups[2].Value == "episodes")
                        return Page(title.Name + " - Episodes", EpisodeList(title, Query(url, "season")));
                    return Page(title.Name, TitlePage(title));
                }
                if ((m = Regex.Match(path, @"^/media/rm(\d+)/(tt\d+)$")).Success && (title = titles.Find(t => t.Id == m.Groups[2].Value)) != null)
                {
                    string image = m.Groups[1].Value.EndsWith("00") ? "poster/1000x1480.jpg" : "still" + m.Groups[1].Value.Substring(m.Groups[1].Value.Length - 1) + "/1280x720.jpg";
                    return Page(title.Name, "<div id=\"main\"><img id=\"primary-img\" src=\"" + Images + title.Id + "/" + image + "\"></div>");
                }
            }
            if (url.Host == "www.google.it" && path == "/search")
            {
                StringBuilder b = new StringBuilder("<div id=\"search\"><ol>");
                foreach (Title t in Search(Query(url, "q"), false, false))
                    b.Append("<li class=\"g\"><h3 class=\"r\"><a href=\"" + Imdb + "/title/" + t.Id + "/\">" + H(t.Name) + " (" + t.Year + ") - IMDb</a></h3></li>");
                return Page("Google", b.Append("</ol></div>").ToString());
            }
            if (url.Host == "www.mymovies.it")
            {
                if (path == "/database/ricerca/avanzata/")
                {
                    StringBuilder b = new StringBuilder("<div id=\"risultati\">");
                    foreach (Title t in Search(Query(url, "titolo"), true, false).Where(t => t.Italian != ""))
                        b.Append("<div class=\"risultato\"><a href=\"" + t.MyMoviesUrl + "\">" + H(t.Italian) + " (" + t.Year + ")</a></div>");
                    return Page("MYmovies.it - Ricerca", b.Append("</div>").ToString());
                }
                if ((m = Regex.Match(path, @"^(/film/\d{4}/[^/]+/)(poster/|fotogallery/|fotogallery/(\d)/)?$")).Success && (title = titles.Find(t => t.Italian != "" && t.MyMoviesUrl == MyMovies + m.Groups[1].Value)) != null)
                {
                    string images = MyMovies + "/images/" + title.Id + "/";
                    if (m.Groups[2].Value == "poster/")
                        return Page(title.Italian, Poster(title, images + "poster/1000x1400.jpg"));
                    if (m.Groups[3].Value != "")
                        return Page(title.Italian, Poster(title, images + "foto" + m.Groups[3].Value + "/1280x720.jpg"));
                    if (m.Groups[2].Value == "fotogallery/")
                        return Page(title.Italian, "<div id=\"fotogallery\"><a href=\"" + title.MyMoviesUrl + "fotogallery/1/\">1</a><a href=\"" + title.MyMoviesUrl + "fotogallery/2/\">2</a></div>");
                    return Page(title.Italian, FilmPage(title, images));
                }
            }
            return new Response { Status = "404 Not Found", Body = Encoding.UTF8.GetBytes("<html><body>Not found</body></html>") };
        }

        static Response Page(string name, string body)
        {
            string html = "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + H(name) + "</title></head><body>\n" + body + "\n</body></html>";
            return new Response { Body = Encoding.UTF8.GetBytes(html) };
        }

        static Response Jpeg(int width, int height)
        {
            using (Bitmap bm = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bm))
                    g.Clear(Color.Gray);
                bm.Save(ms, ImageFormat.Jpeg);
                return new Response { ContentType = "image/jpeg", Body = ms.ToArray() };
            }
        }

        static string FindPage(List<Title> found)
        {
            if (found.Count == 0)
                return "<div id=\"main\"><h1>IMDb Search</h1><p><b>No Matches.</b></p></div>";
            StringBuilder b = new StringBuilder("<div id=\"main\"><h1>IMDb Search</h1><p><b>Popular Titles</b> (Displaying " + found.Count + " Results)<table>");
            int i = 1;
            foreach (Title t in found)
                b.Append("<tr><td>" + i++ + ".</td><td><img src=\"" + Images + t.Id + "/cover/23x32.jpg\"></td><td><a href=\"/title/" + t.Id + "/\">" + H(t.Name) + "</a> (" + t.Year + ")" + (t.Kind == "series" ? " (TV series)" : "") + "</td></tr>");
            return b.Append("</table></p></div>").ToString();
        }

        string TitlePage(Title t)
        {
            string kind = t.Kind == "series" ? " - TV Series (" + t.Year + "- )" : t.Kind == "episode" ? " - TV Episode" : "";
            StringBuilder b = new StringBuilder();
            b.Append("<div id=\"maindetails_center_top\"><div class=\"article title-overview\"><div id=\"title-overview-widget\">");
            b.Append("<div id=\"img_primary\"><a href=\"/media/rm" + t.Id.Substring(2) + "00/" + t.Id + "\"><img src=\"" + Images + t.Id + "/cover/214x317.jpg\"></a></div>");
            b.Append("<div id=\"overview-top\"><h1 class=\"header\">" + H(t.Name) + " <span class=\"nobr\">(" + t.Year + ")</span>");
            if (t.Original != "")
                b.Append(" <span class=\"title-extra\">" + H(t.Original) + " <i>(original title)</i></span>");
            b.Append("</h1><div class=\"infobar\"><img class=\"absmiddle\" title=\"" + t.Rating + "\" src=\"" + Images + "certificates/16x16.jpg\"> " + t.Runtime + " min - "
                     + string.Join(" | ", t.Genres.Select(g => "<a href=\"/genre/" + g + "\">" + g + "</a>")) + " - " + t.Year + kind + "</div>");
            // The user rating is fixed at 7.1/10 for every title, unlike IMDb, where it differs
            // from title to title.
            b.Append("<p>Users: 7.1/10</p><p>" + H(t.Plot) + "</p>");
            b.Append("<div class=\"txt-block\"><h4 class=\"inline\">Director:</h4> <a href=\"/name/nm1/\">" + H(t.Director) + "</a></div>");
            b.Append("<div class=\"txt-block\"><h4 class=\"inline\">Stars:</h4> " + H(string.Join(", ", t.Cast)) + "</div></div>");
            b.Append("<div class=\"mediastrip_container\"><div class=\"see-more\"><a href=\"/title/" + t.Id + "/mediaindex\">See all photos</a></div></div>");
            b.Append("</div></div></div>\n<div id=\"maindetails_center_bottom\">");
            if (t.Kind == "series")
            {
                b.Append("<div class=\"article\"><h2>Episodes</h2><div class=\"txt-block\"><h4>Seasons:</h4> <span class=\"see-more inline\">");
                foreach (int season in titles.Where(e => e.Series == t.Id).Select(e => e.Season).Distinct())
                    b.Append("<a href=\"/title/" + t.Id + "/episodes?season=" + season + "\">" + season + "</a> ");
                b.Append("<a href=\"/title/" + t.Id + "/episodes\">Full episode list</a></span></div></div>");
            }
            b.Append("<div class=\"article\"><h2>Cast</h2><table class=\"cast_list\">");
            // Each cast member is shown playing Self and links to /name/nm plus the row index,
            // unlike IMDb, which lists character names and each person's own id.
            for (int i = 0; i < t.Cast.Length; i++)
                b.Append("<tr class=\"" + (i % 2 == 0 ? "odd" : "even") + "\"><td class=\"primary_photo\"></td><td class=\"name\"><a href=\"/name/nm" + i + "/\">" + H(t.Cast[i]) + "</a> </td><td class=\"character\">Self</td></tr>");
            b.Append("</table></div>");
            b.Append("<div class=\"article\"><h2>Storyline</h2><p>" + H(t.Plot) + "</p><div class=\"see-more inline canwrap\"><h4 class=\"inline\">Genres:</h4> "
                     + string.Join(" | ", t.Genres.Select(g => "<a href=\"/genre/" + g + "\">" + g + "</a>")) + "</div></div>");
            // The release date is always 16 July of the title's year in the USA, whatever the
            // title.
            b.Append("<div class=\"article\"><h2>Details</h2><div class=\"txt-block\"><h4 class=\"inline\">Release Date:</h4> 16 July " + t.Year + " (USA)</div></div>");
            return b.Append("</div>").ToString();
        }

        static string Gallery(Title t)
        {
            StringBuilder b = new StringBuilder("<div id=\"main\"><h1>Photo Gallery</h1><div class=\"thumb_list\">");
            for (int i = 1; i <= 2; i++)
                b.Append("<a href=\"/media/rm" + t.Id.Substring(2) + "0" + i + "/" + t.Id + "\"><img src=\"" + Images + t.Id + "/thumb" + i + "/100x100.jpg\"></a>");
            return b.Append("</div></div>").ToString();
        }

        string EpisodeList(Title series, string season)
        {
            StringBuilder b = new StringBuilder("<div id=\"episodes_content\"><div class=\"clear\"><div class=\"list detail eplist\">");
            int i = 0;
            foreach (Title e in titles.Where(e => e.Series == series.Id && (season == "" || e.Season.ToString() == season)))
                b.Append("<div class=\"list_item " + (i++ % 2 == 0 ? "odd" : "even") + "\"><div class=\"image\"><a href=\"/title/" + e.Id + "/\" title=\"" + H(e.Name) + "\">"
                         + "<div class=\"hover-over-image zero-z-index\"><div>S" + e.Season + ", Ep" + e.Episode + "</div></div></a></div>"
                         + "<div class=\"info\"><strong><a href=\"/title/" + e.Id + "/\">" + H(e.Name) + "</a></strong></div></div>");
            return b.Append("</div></div></div>").ToString();
        }

        static string FilmPage(Title t, string images)
        {
            StringBuilder b = new StringBuilder("<div id=\"scheda\"><h1>" + H(t.Italian) + "</h1>");
            b.Append("<div class=\"titolo-originale\">" + H(t.Original != "" ? t.Original : t.Name) + "</div>");
            b.Append("<div class=\"anno\">" + t.Year + "</div>");
            b.Append("<div class=\"genere\">" + string.Join(", ", t.ItalianGenres.Select(g => "<a href=\"/film/genere/" + H(g.ToLowerInvariant()) + "/\">" + H(g) + "</a>")) + "</div>");
            b.Append("<div class=\"regia\"><a href=\"/biografia/\">" + H(t.Director) + "</a></div>");
            b.Append("<div class=\"cast\">" + string.Join(", ", t.Cast.Select(c => "<a href=\"/biografia/\">" + H(c) + "</a>")) + "</div>");
            b.Append("<p class=\"trama\">" + H(t.Plot) + "</p>");
            b.Append("<a id=\"locandina\" href=\"" + t.MyMoviesUrl + "poster/\"><img src=\"" + images + "cover/200x280.jpg\"></a>");
            b.Append("<a class=\"fotogallery\" href=\"" + t.MyMoviesUrl + "fotogallery/\">Foto</a>");
            return b.Append("</div>").ToString();
        }

        static string Poster(Title t, string image)
        {
            return "<div id=\"poster\"><img title=\"Locandina italiana " + H(t.Italian) + "\" src=\"" + image + "\"></div>";
        }
    }
}
