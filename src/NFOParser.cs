/*
 * Reads an XML NFO file describing a movie or a TV episode and extracts its metadata plus an
 * optional cover image as raw bytes. The constructor or SetNfoFile loads the file into xml_doc.
 * Parse then runs ParseInfo to fill the text fields, and afterwards looks for a cover: first in a
 * TBN file next to the NFO when asked, otherwise through the thumb elements. Load and cover
 * failures record the exception text in message, which ShowError returns, and report false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Net;

namespace brivinor
{
    class NFOParser
    {
        /// <summary>
        /// Fields keep their values across parses, so a tag missing from a later file leaves the
        /// earlier value in place.
        /// </summary>
        string title, year, original_title, rating, genres, length;
        /// <summary>
        /// Cover bytes, null until LoadCover or DownloadCover succeeds.
        /// </summary>
        byte[] img;
        string plot, director, cast;
        string message;
        /// <summary>
        /// Kept so Parse can build the TBN path beside the NFO.
        /// </summary>
        string file_name;
        XmlDocument xml_doc;

        public NFOParser()
        {
            title = "";
            year = "";
            original_title = "";
            rating = "NR";
            genres = "";
            length = "";
            plot = "";
            director = "";

            img = null;
            // Internal pointer to parsed NFO
            xml_doc = null;
            // Initialize usefor exception messages
            message = "";
        }

        /// <summary>
        /// Uses the same defaults as the parameterless constructor, then loads the file. The result
        /// of SetNfoFile is dropped, so callers learn of a load failure from Parse's return or
        /// ShowError.
        /// </summary>
        public NFOParser(string filename)
        {
            title = "";
            year = "";
            original_title = "";
            rating = "NR";
            genres = "";
            length = "";
            plot = "";
            director = "";

            img = null;
            // Internal pointer to parsed NFO
            xml_doc = null;
            // Initialize usefor exception messages
            message = "";

            SetNfoFile(filename);
        }

        // Return the Exception Message in case of failures
        public string ShowError()
        {
            return message;
        }

        public bool SetNfoFile(string filename)
        {
            file_name = filename;
            try
            {
                // The true argument lets StreamReader detect the encoding from a byte order mark.
                using (StreamReader reader = new StreamReader(filename, true))
                {
                    try
                    {
                        xml_doc = new XmlDocument();
                        // A null resolver stops XmlDocument from fetching external DTDs or
                        // entities while loading.
                        xml_doc.XmlResolver = null;
                        xml_doc.Load(reader);
                    }
                    catch (Exception e)
                    {
                        // If error occured during Load, something is wrong
                        message = e.Message;
                        // A failed Load clears xml_doc so ParseInfo refuses to run on a half-built
                        // document. A failure to open the file lands in the outer catch and leaves
                        // any earlier xml_doc in place.
                        xml_doc = null;
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false only when ParseInfo fails; without a cover it still returns true. For
        /// C:\films\a.nfo the TBN tried is C:\films\a.TBN.
        /// </summary>
        public bool Parse(bool useTBN)
        {
            // Parse the XML file
            if(!ParseInfo())
                return false;
            
            // If we have to use the TBN image in the same folder
            if(useTBN)
            {
                // Compose the TBN file name
                string tbn_file = Path.GetDirectoryName(this.file_name) + "\\" + Path.GetFileNameWithoutExtension(this.file_name) + ".TBN";
                // Check for file
                if (LoadCover(tbn_file))
                    return true;
            }

            // Using thumbnails
            ParseForCover();
            // Also reached when the TBN file failed to load, so the thumb elements act as the
            // fallback.
            return true;
        }

        /// <summary>
        /// Needs a loaded xml_doc and at least one movie or episodedetails element anywhere in it;
        /// otherwise returns false and changes no field.
        /// </summary>
        bool ParseInfo()
        {
            bool movie = false, tvshow = false;
            List<string> castlist = new List<string> ();
            List<string> genrelist = new List<string> ();

            // Check for parsed xml
            if(xml_doc == null)
                return false;

            // Check if file is a TVSHOW or a MOVIE
            XmlNodeList nodes = xml_doc.GetElementsByTagName("movie");
            if(nodes.Count > 0)
                movie = true;
            
            nodes = xml_doc.GetElementsByTagName("episodedetails");
            if(nodes.Count > 0)
                tvshow = true;

            if(movie || tvshow)
            {
                // Parse title
                foreach (XmlElement element in xml_doc.GetElementsByTagName("title"))
                {
                    // GetElementsByTagName searches the whole document, so the first title in
                    // document order wins, even one nested below another element.
                    title = element.InnerText.Trim();
                    break;
                }
                // Parse original title
                foreach (XmlElement element in xml_doc.GetElementsByTagName("originaltitle"))
                {
                    original_title = element.InnerText.Trim();
                    break;
                }
                // Parse year
                foreach (XmlElement element in xml_doc.GetElementsByTagName("year"))
                {
                    year = element.InnerText.Trim();
                    break;
                }
                // Parse plot
                foreach (XmlElement element in xml_doc.GetElementsByTagName("plot"))
                {
                    plot = element.InnerText.Trim();
                    break;
                }

                // Parse genres
                foreach (XmlElement element in xml_doc.GetElementsByTagName("genre"))
                {
                    bool moreinnernodes = false;
                    // A genre with name children adds each name; a genre without them adds its own
                    // text.
                    foreach (XmlNode node in element.GetElementsByTagName("name"))
                    {
                        genrelist.Add(node.InnerText.Trim());
                        moreinnernodes = true;
                    }

                    if(!moreinnernodes)
                        genrelist.Add(element.InnerText.Trim());
                }

                // Parse length
                foreach (XmlElement element in xml_doc.GetElementsByTagName("runtime"))
                {
                    length = element.InnerText.Trim();
                    break;
                }

                // Parse rating
                foreach (XmlElement element in xml_doc.GetElementsByTagName("mpaa"))
                {
                    // Strips the "Rated " prefix, so "Rated PG-13" becomes "PG-13".
                    rating = element.InnerText.Trim().Replace ("Rated ", "");
                    break;
                }

                // Parse director
                foreach (XmlElement element in xml_doc.GetElementsByTagName("director"))
                {
                    bool moreinnernodes = false;
                    // Only the first director element is read; if it has several name children,
                    // the last one assigned wins.
                    foreach (XmlNode node in element.GetElementsByTagName("name"))
                    {
                        director = node.InnerText.Trim();
                        moreinnernodes = true;
                    }

                    if(!moreinnernodes)
                        director = element.InnerText.Trim();

                    break;
                }

                // Parse actors
                foreach (XmlElement element in xml_doc.GetElementsByTagName("actor"))
                {
                    // Actors count only through name children; an actor element without one adds
                    // nothing to cast.
                    foreach (XmlNode node in element.GetElementsByTagName("name"))
                    {
                        castlist.Add(node.InnerText.Trim());
                    }
                }

                // Joins with ", " and then turns " /" into a comma, so genres "Action / Drama" and
                // "Comedy" give "Action, Drama, Comedy".
                genres = String.Join(", ", genrelist.ToArray()).Replace(" /", ",");
                cast = String.Join(", ", castlist.ToArray());

                genrelist = null;
                castlist = null;
            }
            else
            {
                nodes = null;
                genrelist = null;
                castlist = null;
                return false;
            }

            return true;
        }

        // Try to download the image in the thumb/poster tags
        void ParseForCover()
        {
            // Only thumb elements whose parent is named movie (compared ignoring case) are tried,
            // so an episode file gets a cover only from its TBN.
            foreach (XmlNode node in xml_doc.GetElementsByTagName("thumb"))
            {
                // Check if thumb is a child of movie
                if (node.ParentNode.Name.Equals("movie", StringComparison.OrdinalIgnoreCase))
                {
                    // Get URL or File name
                    string img_path = node.InnerText.Trim();
                    // Absolute http or https values are downloaded; anything else is treated as a
                    // local file path.
                    if (img_path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || img_path.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        // URL
                        if(!DownloadCover(img_path))
                            continue;
                    }
                    else
                    {
                        // File
                        if(!LoadCover(img_path))
                            continue;
                    }
                    // Stops at the first thumb that loads; each failure moves on to the next one
                    // and overwrites message.
                    break;
                    
                }
            }
        }

        /// <summary>
        /// Reads the whole file into img. Any exception, including a missing file, is stored in
        /// message and gives false.
        /// </summary>
        bool LoadCover(string filename)
        {
            try
            {
                FileStream fs=new FileStream(filename, FileMode.Open, FileAccess.Read);
                img = new byte[fs.Length];
                fs.Read(img, 0, Convert.ToInt32(fs.Length));
                fs.Close();
                fs=null;
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }
      
            return true;
        }
        
        /// <summary>
        /// Returns false for an empty URL. Only WebException is caught and turned into message;
        /// other exceptions reach the caller. The finally block disposes the client on every path.
        /// </summary>
        bool DownloadCover(string img_url)
        {
            WebClient webClient = new WebClient();
            try
            {
                if(img_url != "")
                {
                    // Load up the system proxy credentials from IE
                    webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                           
                    // Make our Stream object
                    MemoryStream memory = new MemoryStream();
        
                    // Get the image stream
                    memory = new MemoryStream(webClient.DownloadData(img_url));
                    // Copies the downloaded bytes into a new img array of exactly the stream's
                    // length.
                    img =  new byte[memory.Length];
                    memory.Seek(0, SeekOrigin.Begin);
                    memory.Read(img, 0, Convert.ToInt32(memory.Length));
                    memory.Flush();
                    memory.Close();
                    memory.Dispose();
                    webClient.Dispose();
                }
                else
                    return false;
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

        /// <summary>
        /// Null until a cover has loaded; after a failed search it still holds any cover from an
        /// earlier parse.
        /// </summary>
        public byte[] GetCover()
        {
            return img;
        }
    }
}
