using System;
using System.Net;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace brivinor
{
    class MyMoviesBrowser
    {
        private string title;
        private bool search_movie;
        private WebBrowser browser;

        public MyMoviesBrowser(WebBrowser browserobj)
        {
            browser = browserobj;
            title = "";
            search_movie = false;
        }

        public MyMoviesBrowser(WebBrowser browserobj, string link, bool is_movie)
        {
            browser = browserobj;
            title = link;
            search_movie = is_movie;
        }

        public bool Browse()
        {
            System.Threading.Thread.Sleep(100);
            // Create the right URI
            Uri url;
            if(search_movie)
                url = new Uri (@"http://www.mymovies.it/database/ricerca/avanzata/?titolo_orig=&regista=&attore=&id_genere=-1&nazione=&clausola1=-1&anno_prod=&clausola2=-1&stelle=-1&id_manif=-1&anno_manif=&disponib=-1&ordinamento=1&submit=Inizia+ricerca+%BB&titolo=" + Uri.EscapeDataString(title));
            else
                url = new Uri(title);

            // create a request
            WebRequest request = WebRequest.Create(url);

            // Load up the system proxy credentials from IE
            request.Proxy.Credentials = CredentialCache.DefaultCredentials;
            
            // Ensure exceptions are always caught to prevent application crash
            try
            {
                // Get a response (works out which proxy and authentication to use if appropriate)
                HttpWebResponse responseweb = (HttpWebResponse)request.GetResponse();
                string new_uri = responseweb.ResponseUri.ToString();
                responseweb.Close();

                // Browse to result
                browser.Navigate(new_uri);

                // Sleep the thread while waiting for WebBrowser control to finish loading the page
                while(browser.ReadyState != WebBrowserReadyState.Complete)
                {
                    Application.DoEvents();
                }

                // Check if relevant information returned
                if(new_uri.StartsWith(@"http://www.mymovies.it/dizionario/recensione.asp?id=") || Regex.Match(new_uri, @"http://www\.mymovies\.it/film/[0-9]{4}/.*/").Success)
                    return true;
            }
            catch(WebException e)
            {
                MessageBox.Show(e.Status.ToString());
                return false;
            }

            return false;
        }

        public bool Browse(string link, bool is_movie) 
        {
            title = link;
            search_movie = is_movie;
            return Browse ();
        }
    }
}
