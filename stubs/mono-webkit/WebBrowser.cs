// Stand-in for the browser engine that Mono's System.Windows.Forms.WebBrowser loads when
// MONO_BROWSER_ENGINE=webkit (Debian's Mono ships none). It renders nothing: it fetches pages with
// System.Net (so http_proxy applies and redirects are followed), parses them with HtmlAgilityPack
// and serves a DOM with the semantics of Internet Explorer that BriviNor's parsers were written for.
// In place of the page, the browser control shows the page's links as a list: double-click or Enter opens one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        Document document;
        readonly Navigation navigation;
        ListBox links;
        readonly List<string> hrefs = new List<string>();

        public WebBrowser()
        {
            navigation = new Navigation(this);
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            links = new ListBox();
            links.Dock = DockStyle.Fill;
            links.DoubleClick += delegate { OpenLink(); };
            links.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) OpenLink(); };
            Control.FromHandle(handle).Controls.Add(links);
            return true;
        }

        void OpenLink()
        {
            if (links.SelectedIndex >= 0)
                navigation.Go(hrefs[links.SelectedIndex]);
        }

        /// <summary>
        /// These calls do nothing here: focus, activation and size changes reach no rendered page.
        /// </summary>
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { Show("about:blank", Encoding.UTF8.GetString(data)); }
        public void Render(string html) { Show("about:blank", html); }
        public void Render(string html, string uri, string contentType) { Show(uri, html); }
        /// <summary>
        /// Scripts are never run, and Window below is always null.
        /// </summary>
        public void ExecuteScript(string script) { }

        public bool Initialized { get { return true; } }
        public IWindow Window { get { return null; } }
        public IDocument Document { get { return document; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return navigation; } }

        /// <summary>
        /// Of these events only LoadStarted, LoadCommited, ProgressChanged and LoadFinished are
        /// ever raised; keys, mouse, status, security, alerts, new windows and navigation requests
        /// are never reported, unlike in a browser engine.
        /// </summary>
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        // Fetches url and raises the events of a whole load; it always finishes, with an empty page when the fetch fails.
        internal void Open(string url)
        {
            if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(url, ""));
            string final = url;
            string html = "<html><body></body></html>";
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    final = response.ResponseUri.ToString();
                    html = reader.ReadToEnd();
                }
            }
            catch (System.Exception)
            {
            }
            Show(final, html);
        }

        void Show(string url, string html)
        {
            document = new Document(url, html);
            links.Items.Clear();
            hrefs.Clear();
            foreach (IElement a in document.GetElementsByTagName("a"))
            {
                if (a.HasAttribute("href"))
                {
                    hrefs.Add(a.GetAttribute("href"));
                    links.Items.Add(a.InnerText);
                }
            }
            if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(url));
            if (ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs(100, 100));
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(url));
        }
    }

    class Navigation : INavigation
    {
        readonly WebBrowser browser;
        readonly List<string> history = new List<string>();
        int current = -1;

        public Navigation(WebBrowser browser) { this.browser = browser; }

        public bool Back() { return Walk(-1); }
        public bool Forward() { return Walk(1); }
        /// <summary>
        /// Home navigates nowhere and Stop halts nothing, and the ReloadOption and LoadFlags
        /// arguments are ignored.
        /// </summary>
        public void Home() { }
        public void Reload() { if (current >= 0) browser.Open(history[current]); }
        public void Reload(ReloadOption option) { Reload(); }
        public void Stop() { }
        public void Go(int index) { Walk(index - current); }
        public void Go(int index, bool relative) { Walk(relative ? index : index - current); }
        public void Go(string url) { Go(url, LoadFlags.None); }

        public void Go(string url, LoadFlags flags)
        {
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(url);
            current = history.Count - 1;
            browser.Open(url);
        }

        bool Walk(int step)
        {
            int target = current + step;
            if (step == 0 || target < 0 || target >= history.Count)
                return false;
            current = target;
            browser.Open(history[current]);
            return true;
        }

        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < history.Count - 1; } }
        public int HistoryCount { get { return history.Count; } }
    }
}
