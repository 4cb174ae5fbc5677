/*
 * Holds the movie fields that a concrete HTML parser fills in its Parse override, and exposes them
 * through plain getters. Both constructors set every field to an empty string except the rating,
 * so callers get defined values even when Parse finds nothing.
 */
using System.Windows.Forms;

namespace brivinor
{
    abstract class HTMLMovieParser : HTMLParser
    {
        /// <summary>
        /// These are protected so subclasses write them directly during Parse; each getter below
        /// returns the current value unchanged.
        /// </summary>
        protected string title, year, original_title, rating, genres, length;
        protected string plot, director, cast;

        public HTMLMovieParser()
        {
            title = "";
            year = "";
            original_title = "";
            // Rating defaults to "NR" rather than empty, the same default NFOParser uses.
            rating = "NR";
            genres = "";
            length = "";
            plot = "";
            director = "";
            cast = "";
        }

        public HTMLMovieParser(HtmlDocument doc) : base (doc)
        {
            title = "";
            year = "";
            original_title = "";
            rating = "NR";
            genres = "";
            length = "";
            plot = "";
            director = "";
            cast = "";
        }

        public string GetTitle()
        {
            return title;
        }

        public string GetYear()
        {
            return year;
        }

        public string GetOriginalTitle()
        {
            return original_title;
        }

        public string GetRating()
        {
            return rating;
        }

        public string GetGenres()
        {
            return genres;
        }

        public string GetLength()
        {
            return length;
        }

        public string GetPlot()
        {
            return plot;
        }

        public string GetDirector()
        {
            return director;
        }

        public string GetCast()
        {
            return cast;
        }
    }
}
