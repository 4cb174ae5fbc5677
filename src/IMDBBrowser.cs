/*
 * Drives a WinForms WebBrowser to IMDb pages and reports whether it ended on a film page. Browse
 * first requests the address with a WebRequest to learn where redirects lead. It then navigates
 * the control to that final URL and pumps messages until the page has loaded. A search term is
 * escaped and appended to the search address, while a link is used as given. GetEpisodeList loads
 * a season page through Browse, parses the control's document and stores each episode link in the
 * shows table.
 */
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
				// ResponseUri is the address after any redirects, so a search that leads straight
				// to one title yields that title's URL for the prefix check below.
				address = response.ResponseUri;
                string url = address.ToString();
				response.Close();
                this.browser.Navigate(url);
                // DoEvents lets the control process its messages on this thread; without it
                // ReadyState would never reach Complete and the loop would not end.
                while (this.browser.ReadyState != WebBrowserReadyState.Complete)
                {
                    Application.DoEvents();
                }
                // True only when the final address starts with the film-page prefix; a results
                // list or any other page gives false.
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

        /// <summary>
        /// Replaces the stored target, so later calls to the parameterless Browse repeat this
        /// request.
        /// </summary>
        public bool Browse(string link, bool is_movie)
        {
            this.title = link;
            this.search_movie = is_movie;
            return this.Browse();
        }

        public IMDBEpisodeListParser GetEpisodeList(System.Data.Common.DbConnection cnn, String tv_show, String page_url)
        {
            // This only loads the page into the control; the parser below reads whatever document
            // the control then holds.
            this.Browse(page_url, false);

            IMDBEpisodeListParser page = new IMDBEpisodeListParser(this.browser.Document);

            if (page.Parse()) {
                string[] ep_list = page.GetEpisodeList();
                string[] ep_links = page.GetEpisodeLinks();
                
                // Episodes and links are paired by index. Each pair becomes one row, with nulls
                // stored as empty strings, and a failed insert is passed over so the loop goes on.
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

            // null means the page gave no episodes, so callers must check the result before use.
            return null;
        }
    }
}
