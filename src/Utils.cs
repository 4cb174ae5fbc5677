/*
 * Holds byte-level helpers for writing tag data, plus small UI and registry utilities and the
 * shared constants. ID3Footer assembles a fixed ten-byte block from EvaConst lengths, with its
 * size field converted by SafeSync. EncodedString calls Utils.EncodeText, whose branch is chosen
 * by EvaConst.UTF8_STRING or ANSI_STRING. Parsed genre and rating strings pass through Utils,
 * keyed by the EvaConst.PARSE_* value of the parser that produced them. A rating is first
 * normalized with DecodeRating(string, int), then turned into a number with DecodeRating(string).
 */
namespace brivinor {

    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Builds a ten-byte footer whose only variable part is the four-byte size field.
    /// </summary>
    class ID3Footer
    {
        private byte[] HeaderID;
        private byte[] Version;
        private Byte Flags;
        private byte[] Size;

        public ID3Footer() 
        {
            // The identifier, version and flag bytes are the same for every instance; only Size
            // changes after construction, and it starts as four zero bytes.
            HeaderID = new byte[] { 0x33, 0x44, 0x49 };
            // C# requires an array with an explicit length to have exactly that many initializers,
            // so changing FOOTER_VERSION_LEN without editing this list stops the build.
            Version = new byte[EvaConst.FOOTER_VERSION_LEN] { 0x04, 0x00 };
            Flags = 0x10;
            Size = new byte[EvaConst.FOOTER_SIZE_LEN];
        }

        public void SetLength(int length)
        {
            // Copies only the first FOOTER_SIZE_LEN (4) bytes of what SafeSync.Synchsafe returns,
            // so Size keeps its length whatever the converter yields.
            Array.Copy(SafeSync.Synchsafe(length), Size, EvaConst.FOOTER_SIZE_LEN);
        }

        public int GetLength()
        {
            // Converts the stored four bytes back through SafeSync, so a footer that never had
            // SetLength called reads back from four zero bytes.
            return SafeSync.UnSynchsafe(Size);
        }

        public byte[] Dump()
        {
            // Layout is ID at 0–2, version at 3–4, flags at 5 and size at 6–9, which fills exactly
            // 3+2+1+4 = 10 bytes. The offsets are written as literals, so they must be changed by
            // hand if any length constant changes.
            byte[] frame = new byte[EvaConst.ID3_FOOTER_LEN];
            Array.Copy(HeaderID, 0, frame, 0, EvaConst.FOOTER_ID_LEN);
            Array.Copy(Version, 0, frame, 3, EvaConst.FOOTER_VERSION_LEN);
            frame[5] = Flags;
            Array.Copy(Size, 0, frame, 6, EvaConst.FOOTER_SIZE_LEN);
            return frame;
        }
    }

    /// <summary>
    /// Immutable record of a file's alias, path and name; the constructor takes them in that order,
    /// not in field order.
    /// </summary>
    class EditedFile {
        string filename;
        string filealias;
        string filepath;

        public EditedFile(String alias, String path, String name) {
            this.filename = name;
            this.filepath = path;
            this.filealias = alias ;
        }

        /// <summary>
        /// Returning the alias means any control or string formatting that shows the object by
        /// ToString shows the alias, not the file name or path.
        /// </summary>
        public override string ToString() {
            return filealias;
        }

        public String name{
            get{ return filename;}
        }
        public String path{
            get{ return filepath;}
        }
        public String alias{
            get{ return filealias;}
        }
    }
}
namespace brivinor {

    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Holds encoded text with one zero byte placed before it; no byte is added after the text.
    /// </summary>
    class EncodedString
    {
        private byte[] TerminatedString;

        public EncodedString(string str, int encoding)
        {
            byte[] tmpstr = Utils.EncodeText(str, encoding);

            // Example: "ab" in UTF-8 gives two bytes, so the array is three long: {0x00, 0x61,
            // 0x62}, and GetLength returns 3.
            TerminatedString = new byte[tmpstr.Length+1];
            TerminatedString[0] = 0x00;
            Array.Copy(tmpstr, 0, TerminatedString, 1, tmpstr.Length);
        }

        public int GetLength()
        {
            return TerminatedString.Length;
        }

        /// <summary>
        /// Returns the internal array itself, not a copy, so a caller that writes into it changes
        /// this object.
        /// </summary>
        public byte[] GetBytes()
        {
            return TerminatedString;
        }
    }
}
namespace brivinor {

    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Diagnostics;
    using Microsoft.Win32;

    class Utils
    {
        /// <summary>
        /// Chooses the encoder by the EvaConst encoding code; any value other than UTF8_STRING or
        /// ANSI_STRING falls back to UTF-8, so an unknown code never throws here.
        /// </summary>
        public static byte[] EncodeText(string str, int encoding)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] tmpstr;

            switch (encoding)
            {
                case EvaConst.UTF8_STRING:
                    tmpstr = utf8.GetBytes(str);
                    break;

                case EvaConst.ANSI_STRING:
                    // Encoding.Default depends on the machine, so the same string can give
                    // different bytes on different systems.
                    tmpstr = Encoding.Default.GetBytes(str);
                    break;

                default:
                    tmpstr = utf8.GetBytes(str);
                    break;
            };

            return tmpstr;
        }

        /// <summary>
        /// Decoding counterpart of the overload above, with the same code-to-encoding choice and
        /// the same UTF-8 fallback. The empty initial value is overwritten in every branch.
        /// </summary>
        public static string EncodeText(byte[] str, int encoding)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            string tmpstr = "";

            switch (encoding)
            {
                case EvaConst.UTF8_STRING:
                    tmpstr = utf8.GetString(str);
                    break;

                case EvaConst.ANSI_STRING:
                    tmpstr = Encoding.Default.GetString(str);
                    break;

                default:
                    tmpstr = utf8.GetString(str);
                    break;
            };

            return tmpstr;
        }

        /// <summary>
        /// Only PARSE_MYMOVIES results are translated; for IMDB, NFO or any other parser value the
        /// genre is returned unchanged.
        /// </summary>
        public static string DecodeGenre(string genre, int parser_used)
        {

            switch (parser_used)
            {
                case EvaConst.PARSE_IMDB:
                    break;

                case EvaConst.PARSE_NFO:
                    break;

                case EvaConst.PARSE_MYMOVIES:
                    // Matching is done on the lowercased text, so "Commedia Nera" becomes
                    // "commedia nera" and maps to "Comedy". For this parser, genre must not be
                    // null, because ToLower would throw.
                    switch (genre.ToLower())
                    {
                        case "animazione":
                            genre = "Animation";
                            break;

                        case "avventura":
                            genre = "Adventure";
                            break;

                        case "azione":
                            genre = "Action";
                            break;

                        case "biografico":
                            genre = "Biography";
                            break;

                        case "comico":
                            genre = "Comedy";
                            break;

                        case "commedia":
                            genre = "Comedy";
                            break;

                        case "commedia a episodi":
                            genre = "Comedy";
                            break;

                        // This label maps to "Drama", unlike the other "commedia" variants, which
                        // all map to "Comedy".
                        case "commedia drammatica":
                            genre = "Drama";
                            break;

                        case "commedia musicale":
                            genre = "Comedy";
                            break;

                        case "commedia nera":
                            genre = "Comedy";
                            break;

                        case "commedia rosa":
                            genre = "Comedy";
                            break;

                        case "commedia sentimentale":
                            genre = "Comedy";
                            break;

                        case "documentario":
                            genre = "Documentary";
                            break;

                        case "documentario musicale":
                            genre = "Documentary";
                            break;

                        case "drammatico":
                            genre = "Drama";
                            break;

                        case "fantascienza":
                            genre = "Sci-Fi";
                            break;

                        case "fantastico":
                            genre = "Fantasy";
                            break;

                        case "giallo":
                            genre = "Mystery";
                            break;

                        case "guerra":
                            genre = "War";
                            break;

                        case "horror":
                            genre = "Horror";
                            break;

                        case "musical":
                            genre = "Musical";
                            break;

                        case "musicale":
                            genre = "Musical";
                            break;

                        case "poliziesco":
                            genre = "crime";
                            break;

                        case "sentimentale":
                            genre = "Romance";
                            break;
                        case "storico":
                            genre = "History";
                            break;
                        case "thriller":
                            genre = "Thriller";
                            break;
                        case "western":
                            genre = "Western";
                            break;
                        // Any unlisted MyMovies genre becomes an empty string, not the original
                        // text.
                        default:
                           genre = "";
                           break;
                    }
                    break;
            };
            return genre;
        }

        /// <summary>
        /// Normalizes a rating code according to its source parser. Matching is case-sensitive, and
        /// for any parser other than IMDB or NFO the rating is returned as given.
        /// </summary>
        public static string DecodeRating(string rating, int parser_used)
        {

            switch (parser_used)
            {
                case EvaConst.PARSE_IMDB:
                    // IMDB codes use underscores, so "PG_13" becomes "PG-13". A hyphenated "PG-13"
                    // is not listed here and falls to the default.
                    switch (rating)
                    {
                        case "G":
                        case "PG":
                        case "R":
                        case "NR":
                            break;
                        case "TV_PG":
                            rating = "PG";
                            break;
                        case "PG_13":
                            rating = "PG-13";
                            break;
                        case "NC_17":
                            rating = "NC-17";
                            break;
                        default:
                            // Unrecognized codes are replaced by this fixed string, which
                            // DecodeRating(string) later maps to 0.
                            rating = "WM/ParentalRating";
                            break;
                    };
                    break;

                case EvaConst.PARSE_NFO:
                    // NFO codes already use hyphens, so only "TV-PG" is rewritten; "PG_13" here
                    // falls to the default.
                    switch (rating)
                    {
                        case "G":
                        case "PG":
                        case "PG-13":
                        case "R":
                        case "NC-17":
                        case "NR":
                            break;
                        case "TV-PG":
                            rating = "PG";
                            break;
                        default:
                            rating = "WM/ParentalRating";
                            break;
                    };
                    break;
            };

            return rating;
        }

        /// <summary>
        /// Maps a rating to 1–6 and accepts both the hyphen and underscore spellings. For example,
        /// "NC_17" and "NC-17" both give 5.
        /// </summary>
        public static int DecodeRating(string rating)
        {
            int ratingNum = 0;
            switch (rating)
            {
                case "G":
                    ratingNum = 1;
                    break;
                case "PG":
                    ratingNum = 2;
                    break;
                case "PG-13":
                    ratingNum = 3;
                    break;
                case "PG_13":
                    ratingNum = 3;
                    break;
                case "R":
                    ratingNum = 4;
                    break;
                case "NC-17":
                    ratingNum = 5;
                    break;
                case "NC_17":
                    ratingNum = 5;
                    break;
                case "NR":
                    ratingNum = 6;
                    break;
                // Anything else, including "TV-PG", the "WM/ParentalRating" placeholder and null,
                // gives 0; a null string matches no case label, so it throws nothing.
                default:
                    ratingNum = 0;
                    break;
            }
            return ratingNum;
        }

        /// <summary>
        /// Reads and writes the "Disable Script Debugger" value under the current user's Internet
        /// Explorer Main key. The getter is true only when that value is the string "yes".
        /// </summary>
        public static bool JITDebuggerActive
        {
            get
            {
                // OpenSubKey returns null when the key does not exist, so the next line assumes
                // the key is present.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Main"))
                {
                    // A value stored as a non-string type gives null through "as", which makes the
                    // getter return false.
                    string setting = key.GetValue("Disable Script Debugger") as string;
                    return string.Equals(setting, "yes", StringComparison.OrdinalIgnoreCase);
                }
            }

            set
            {
                // true writes "yes" and false writes "no", so a round trip through the getter
                // returns the same boolean.
                string setting = value ? "yes" : "no";
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main", true))
                {
                    // Only update the setting if it needs to be changed, to avoid 
                    // unnecessarily dirtying filesystem caches
                    string existingValue = key.GetValue("Disable Script Debugger") as string;
                    if (!string.Equals(existingValue, setting, StringComparison.OrdinalIgnoreCase))
                    {
                        key.SetValue("Disable Script Debugger", setting);
                    }
                }
            }
        }

        /// <summary>
        /// Swallows every failure, so callers get no signal when the link could not be opened.
        /// </summary>
        public static void OpenLink(string url) 
        {
            //Apro il link nel browser
            try
            {
                Process.Start(url);
            }
             catch (Exception e) 
            {
                // Compares the full type name, so only an exception whose exact runtime type is
                // Win32Exception triggers the retry; other exceptions are dropped silently.
                if(e.GetType().ToString()=="System.ComponentModel.Win32Exception"){
                    try
                    {
                        // Passes the URL as the argument to IExplore.exe instead of relying on the
                        // shell's handler for it.
                        ProcessStartInfo Info = new ProcessStartInfo("IExplore.exe", url);
                        Process.Start(Info);
                        Info = null;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

    }
}
namespace brivinor {
	/// <summary>
	/// Shared constants: file patterns, tag block sizes, search addresses, storage names, and the
	/// parser and encoding codes used by Utils.
	/// </summary>
	public static class EvaConst
    {
		/// <summary>
		/// Wildcard patterns with a leading "*." and are case as written; the list order carries no
		/// meaning.
		/// </summary>
		public static string[] VIDEO_FILES = new string[] {
			"*.avi",
			"*.divx",
			"*.iso",
            "*.m2ts",
			"*.mkv",
			"*.mpg",
			"*.mpeg",
			"*.mp4",
			"*.m4v",
            "*.ts",
			"*.wmv"
		};
		/// <summary>
		/// Listed in the same order as RIP_FOLDERS, so "VIDEO_TS.IFO" pairs with "VIDEO_TS" and
		/// "index.bdmv" pairs with "BDMV".
		/// </summary>
		public static string[] RIP_FILES = new string[] {
			"VIDEO_TS.IFO",
			"index.bdmv"
		};
        public static string[] RIP_FOLDERS = new string[]{
			"VIDEO_TS",
			"BDMV"
		};
        public const string TAG_EXTENSION = ".TAG";
        public const string NFO_EXTENSION = ".NFO";
        public const string TBN_EXTENSION = ".TBN";
        public const int IMG_SIZE = 500;
		
		public const int TAG_HEADER_LENGTH = 10;
		public const int TAG_TYPE_LENGTH = 4;
		public const int TAG_SIZE = 4;
		
		/// <summary>
		/// The part lengths add up to the total: 3+2+1+4 = 10, and FRAME_HEADER_LENGTH likewise
		/// equals 4+4+2.
		/// </summary>
		public const int ID3_HEADER_LEN = 10;
		public const int HEADER_ID_LEN = 3;
		public const int HEADER_VERSION_LEN = 2;
		public const int HEADER_FLAGS_LEN = 1;
		public const int HEADER_SIZE_LEN = 4;
		
		public const int FRAME_HEADER_LENGTH = 10;
		public const int FRAME_ID_LEN = 4;
		public const int FRAME_SIZE_LEN = 4;
		public const int FRAME_FLAGS_LEN = 2;

		public const int MIME_TYPE_LEN=11;
		public const int FRAME_DATA_HEADER_LEN=14;
		
		/// <summary>
		/// ID3Footer.Dump sizes its output from this value and places the parts at fixed offsets
		/// that sum to it.
		/// </summary>
		public const int ID3_FOOTER_LEN = 10;
		public const int FOOTER_ID_LEN = 3;
		public const int FOOTER_VERSION_LEN = 2;
		public const int FOOTER_FLAGS_LEN = 1;
		public const int FOOTER_SIZE_LEN = 4;

        /// <summary>
        /// Search constants end in an open query parameter, so the search text is appended
        /// directly; the *FILM_URL constants end in a path prefix that takes an id.
        /// </summary>
        public const string IMDB_URL = "http://www.imdb.com/find?s=tt&q=";
        public const string IMDBFILM_URL = "http://www.imdb.com/title/tt";
        public const string TMDB_URL = "http://www.themoviedb.org/search?search=";
        public const string TMDBFILM_URL = "http://www.themoviedb.org/movie/";
        public const string MYMOVIES_URL = "http://www.mymovies.it/database/ricerca/avanzata/?titolo_orig=&regista=&attore=&id_genere=-1&nazione=&clausola1=-1&anno_prod=&clausola2=-1&stelle=-1&id_manif=-1&anno_manif=&disponib=-1&ordinamento=1&submit=Inizia+ricerca+%BB&titolo=";
        public const string MYMOVIESFILM_URL = "http://www.mymovies.it/dizionario/recensione.asp?id=";
        /// <summary>
        /// A regular-expression pattern with escaped dots and a four-digit group, meant for
        /// matching text, not for opening.
        /// </summary>
        public const string MYMOVIESFILM_URL2 = @"http://www\.mymovies\.it/film/[0-9]{4}/.*/";
        
        public const string GOOGLE_SEARCH_URL = "http://www.google.it/search?q=";

		public const string TAG_FILES = "*.TAG";

        /// <summary>
        /// Both begin with a backslash, so they join onto a directory path by plain concatenation
        /// without adding another separator.
        /// </summary>
        public const string DB_FOLDER = @"\evatag";
        public const string DB_FILE = @"\evatag.db3";

        /// <summary>
        /// Values for the parser_used argument of DecodeGenre and DecodeRating, so they must stay
        /// distinct; duplicate case labels would not compile.
        /// </summary>
        public const int PARSE_IMDB = 0;
        public const int PARSE_NFO = 1;
        public const int PARSE_MYMOVIES = 2;

        /// <summary>
        /// Encoding codes read by both EncodeText overloads and by EncodedString.
        /// </summary>
        public const int UTF8_STRING = 0;
        public const int ANSI_STRING = 1;
	}
}
