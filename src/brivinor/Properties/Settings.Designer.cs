#pragma warning disable 1591

namespace brivinor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool saveimage {
            get {
                return ((bool)(this["saveimage"]));
            }
            set {
                this["saveimage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool excludetagged {
            get {
                return ((bool)(this["excludetagged"]));
            }
            set {
                this["excludetagged"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool usesubfolders {
            get {
                return ((bool)(this["usesubfolders"]));
            }
            set {
                this["usesubfolders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool usenfofiles {
            get {
                return ((bool)(this["usenfofiles"]));
            }
            set {
                this["usenfofiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool savefolderjpg {
            get {
                return ((bool)(this["savefolderjpg"]));
            }
            set {
                this["savefolderjpg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool downloadfanart {
            get {
                return ((bool)(this["downloadfanart"]));
            }
            set {
                this["downloadfanart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool savebigfolderjpg {
            get {
                return ((bool)(this["savebigfolderjpg"]));
            }
            set {
                this["savebigfolderjpg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool usefilenameastitle {
            get {
                return ((bool)(this["usefilenameastitle"]));
            }
            set {
                this["usefilenameastitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool preferoriginaltitle {
            get {
                return ((bool)(this["preferoriginaltitle"]));
            }
            set {
                this["preferoriginaltitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool titleoptions {
            get {
                return ((bool)(this["titleoptions"]));
            }
            set {
                this["titleoptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool searchIMDB {
            get {
                return ((bool)(this["searchIMDB"]));
            }
            set {
                this["searchIMDB"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool searchMyMovies {
            get {
                return ((bool)(this["searchMyMovies"]));
            }
            set {
                this["searchMyMovies"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool encodingUTF8 {
            get {
                return ((bool)(this["encodingUTF8"]));
            }
            set {
                this["encodingUTF8"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool encodingANSI {
            get {
                return ((bool)(this["encodingANSI"]));
            }
            set {
                this["encodingANSI"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool loadTBN {
            get {
                return ((bool)(this["loadTBN"]));
            }
            set {
                this["loadTBN"] = value;
            }
        }
    }
}
namespace brivinor {

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    
	class IMDBSearchParser: HTMLParser {
        private string[] titles;
        private string[] urls;
		
		public IMDBSearchParser(System.Windows.Forms.HtmlDocument doc) : base(doc) {
		}
				
		public override bool Parse() {
			List<string> list = new List<string>();
			List<string> urllist = new List<string>();
			
			HtmlElement main = html_doc.GetElementById("main");
			
			foreach(System.Windows.Forms.HtmlElement plst in main.Children){
				if(plst.TagName.Equals("P")) {
					foreach(System.Windows.Forms.HtmlElement child in plst.Children) {
						if(child.TagName.Equals("B") && !child.InnerText.Contains("Popular Titles") && !child.InnerText.Contains("Titles (Exact Matches)")) break; 
						if(child.TagName.Equals("TABLE")) {
							foreach(System.Windows.Forms.HtmlElement tbody in child.Children) {
								if(tbody.TagName.Equals("TBODY")){
									foreach(System.Windows.Forms.HtmlElement tr in tbody.Children) {
										if(tr.TagName.Equals("TR")){
											int i=1;
											foreach(System.Windows.Forms.HtmlElement td in tr.Children) {
												if(i==3) {
													foreach(System.Windows.Forms.HtmlElement a in td.Children) {
														if(a.TagName.Equals("A") && !td.InnerText.Contains("(VG)")) {
															if(td.InnerText.IndexOf("aka ")!=-1) {
																list.Add(td.InnerText.Remove(td.InnerText.IndexOf("aka ")));
															} else {
																list.Add(td.InnerText);
															}
															urllist.Add(a.GetAttribute("href"));
															break;
														}
													}
													break;
												}
												i++;
											}
										}
									}
									break;
								}
							}
							break;
						}
					}
				}
			}
			
			if(list.Count>0&urllist.Count>0) {
                titles = list.ToArray();
                urls = urllist.ToArray();
                return true;
            }
            return false;
		}

        public string[] GetTitles()
        {
            return titles;
        }

        public string[] GetLinks()
        {
            return urls;
        }
		
	}

	
}
namespace brivinor {

    using System;
    using System.Collections.Generic;
    using System.Text;

    class ID3Footer
    {
        private byte[] HeaderID;
        private byte[] Version;
        private Byte Flags;
        private byte[] Size;

        public ID3Footer() 
        {
            HeaderID = new byte[] { 0x33, 0x44, 0x49 };
            Version = new byte[2] { 0x04, 0x00 };
            Flags = 0x10;
            Size = new byte[4];
        }

        public void SetLength(int length)
        {
            Array.Copy(SafeSync.Synchsafe(length), Size, 4);
        }

        public int GetLength()
        {
            return SafeSync.UnSynchsafe(Size);
        }

        public byte[] Dump()
        {
            byte[] frame = new byte[10];
            Array.Copy(HeaderID, 0, frame, 0, 3);
            Array.Copy(Version, 0, frame, 3, 2);
            frame[5] = Flags;
            Array.Copy(Size, 0, frame, 6, 4);
            return frame;
        }
    }

    class EditedFile {
        string filename;
        string filealias;
        string filepath;

        public EditedFile(String alias, String path, String name) {
            this.filename = name;
            this.filepath = path;
            this.filealias = alias ;
        }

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

    class EncodedString
    {
        private byte[] TerminatedString;

        public EncodedString(string str, int encoding)
        {
            byte[] tmpstr = Utils.EncodeText(str, encoding);

            TerminatedString = new byte[tmpstr.Length+1];
            TerminatedString[0] = 0x00;
            Array.Copy(tmpstr, 0, TerminatedString, 1, tmpstr.Length);
        }

        public int GetLength()
        {
            return TerminatedString.Length;
        }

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
        public static byte[] EncodeText(string str, int encoding)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] tmpstr;

            switch (encoding)
            {
                case 0x00:
                    tmpstr = utf8.GetBytes(str);
                    break;

                case 0x01:
                    tmpstr = Encoding.Default.GetBytes(str);
                    break;

                default:
                    tmpstr = utf8.GetBytes(str);
                    break;
            };

            return tmpstr;
        }

        public static string EncodeText(byte[] str, int encoding)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            string tmpstr = "";

            switch (encoding)
            {
                case 0x00:
                    tmpstr = utf8.GetString(str);
                    break;

                case 0x01:
                    tmpstr = Encoding.Default.GetString(str);
                    break;

                default:
                    tmpstr = utf8.GetString(str);
                    break;
            };

            return tmpstr;
        }

        public static string DecodeGenre(string genre, int parser_used)
        {

            switch (parser_used)
            {
                case EvaConst.PARSE_IMDB:
                    break;

                case EvaConst.PARSE_NFO:
                    break;

                case EvaConst.PARSE_MYMOVIES:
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
                        default:
                           genre = "";
                           break;
                    }
                    break;
            };
            return genre;
        }

        public static string DecodeRating(string rating, int parser_used)
        {

            switch (parser_used)
            {
                case EvaConst.PARSE_IMDB:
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
                            rating = "WM/ParentalRating";
                            break;
                    };
                    break;

                case EvaConst.PARSE_NFO:
                    switch (rating)
                    {
                        case "G":
                        case "PG":
                        case "PG-13":
                        case "R":
                        case "PG-17":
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
                default:
                    ratingNum = 0;
                    break;
            }
            return ratingNum;
        }

        public static bool JITDebuggerActive
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Main"))
                {
                    string setting = key.GetValue("Disable Script Debugger") as string;
                    return string.Equals(setting, "yes", StringComparison.OrdinalIgnoreCase);
                }
            }

            set
            {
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

        public static void OpenLink(string url) 
        {
            //Apro il link nel browser
            try
            {
                Process.Start(url);
            }
             catch (Exception e) 
            {
                if(e.GetType().ToString()!="System.ComponentModel.Win32Exception"){
                    string tmp_url = url;
                    try
                    {
                        ProcessStartInfo Info = new ProcessStartInfo("IExplore.exe", tmp_url);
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
	public static class EvaConst
    {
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
		
		public const int ID3_FOOTER_LEN = 10;
		public const int FOOTER_ID_LEN = 3;
		public const int FOOTER_VERSION_LEN = 2;
		public const int FOOTER_FLAGS_LEN = 1;
		public const int FOOTER_SIZE_LEN = 4;

        public const string IMDB_URL = "http://www.imdb.com/find?s=tt&q=";
        public const string IMDBFILM_URL = "http://www.imdb.com/title/tt";
        public const string TMDB_URL = "http://www.themoviedb.org/search?search=";
        public const string TMDBFILM_URL = "http://www.themoviedb.org/movie/";
        public const string MYMOVIES_URL = "http://www.mymovies.it/database/ricerca/avanzata/?titolo_orig=&regista=&attore=&id_genere=-1&nazione=&clausola1=-1&anno_prod=&clausola2=-1&stelle=-1&id_manif=-1&anno_manif=&disponib=-1&ordinamento=1&submit=Inizia+ricerca+%BB&titolo=";
        public const string MYMOVIESFILM_URL = "http://www.mymovies.it/dizionario/recensione.asp?id=";
        public const string MYMOVIESFILM_URL2 = @"http://www\.mymovies\.it/film/[0-9]{4}/.*/";
        
        public const string GOOGLE_SEARCH_URL = "http://www.google.it/search?q=";

		public const string TAG_FILES = "*.TAG";

        public const string DB_FOLDER = @"\evatag";
        public const string DB_FILE = @"\evatag.db3";

        public const int PARSE_IMDB = 0;
        public const int PARSE_NFO = 1;
        public const int PARSE_MYMOVIES = 2;

        public const int UTF8_STRING = 0;
        public const int ANSI_STRING = 1;
	}
}
namespace brivinor {

    using System;
    using System.Linq;
    using System.Windows.Forms;

    class IMDBBrowser
    {
        string title;
        bool search_movie;
        WebBrowser browser; 
        
        public IMDBBrowser(System.Windows.Forms.WebBrowser browserobj) {
            this.browser = browserobj;
            this.title = "";
            this.search_movie = false;
        }

        public IMDBBrowser(System.Windows.Forms.WebBrowser browserobj, string link, bool is_movie)
        {
            this.browser = browserobj;
            this.title = link;
            this.search_movie = is_movie;
        }

		public bool Browse()
        {
            System.Threading.Thread.Sleep(100);
            Uri address;
            if (search_movie) address = new Uri(EvaConst.IMDB_URL + Uri.EscapeDataString(title));
            else address = new Uri(title);
            System.Net.WebRequest request = System.Net.WebRequest.Create(address);
			request.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            
			try
			{
				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
				address = response.ResponseUri;
                string url = address.ToString();
				response.Close();
                this.browser.Navigate(url);
                while (this.browser.ReadyState != WebBrowserReadyState.Complete)
                {
                    Application.DoEvents();
                }
                if(url.StartsWith(EvaConst.IMDBFILM_URL)){
                    return true;
                }
            }
			catch (System.Net.WebException e)
			{
				//Nell'eventualità di una ricerca non andata a buon fine mostro il messaggio di errore
				System.Windows.Forms.MessageBox.Show(e.Status.ToString());
				return false;
			}
			return false;
        }

        public bool Browse(string link, bool is_movie)
        {
            this.title = link;
            this.search_movie = is_movie;
            return this.Browse();
        }

        public IMDBEpisodeListParser GetEpisodeList(System.Data.Common.DbConnection cnn, String tv_show, String page_url)
        {
            this.Browse(page_url, false);

            IMDBEpisodeListParser page = new IMDBEpisodeListParser(this.browser.Document);

            if (page.Parse()) {
                string[] ep_list = page.GetEpisodeList();
                string[] ep_links = page.GetEpisodeLinks();
                
                for (int j = 0; j < ep_list.Count(); j++) {
                    System.Data.Common.DbCommand command = cnn.CreateCommand();
                    string episode = ep_list[j];
                    string url = ep_links[j];
                    try
                    {
                        command.CommandText = "INSERT INTO shows(name, season_episode, url) VALUES(@name, @season_episode, @url);";
                        System.Data.Common.DbParameter nameParam = command.CreateParameter();
                        nameParam.ParameterName = "@name";
                        nameParam.Value = tv_show ?? "";
                        command.Parameters.Add(nameParam);
                        System.Data.Common.DbParameter episodeParam = command.CreateParameter();
                        episodeParam.ParameterName = "@season_episode";
                        episodeParam.Value = episode ?? "";
                        command.Parameters.Add(episodeParam);
                        System.Data.Common.DbParameter urlParam = command.CreateParameter();
                        urlParam.ParameterName = "@url";
                        urlParam.Value = url ?? "";
                        command.Parameters.Add(urlParam);
                        command.ExecuteNonQuery();
                        command.Dispose();
                    }
                    catch (Exception){}
                }
                return page;
            }

            return null;
        }
    }
}
