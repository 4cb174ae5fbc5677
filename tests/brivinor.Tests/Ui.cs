using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace brivinor.Tests
{
    // Drives the program's forms as the program joins them: their own handlers and controls, by name.
    static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Ui()
        {
            // Windows always has this key; Mono's registry does not (Utils.JITDebuggerActive opens it).
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main").Close();
            // As ./run.sh does: the engine stand-in for WebBrowser, and the sites stand-in as the HTTP proxy.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            // Binding port 0 lets the system pick an unused port; the listener is stopped so
            // Sites.Server can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            new Sites.Server(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "titles.tsv")).Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            FieldInfo f = t.GetField(name, All);
            // A Type reads a static field, with null as the instance.
            return (T)f.GetValue(o is Type ? null : o);
        }

        /// <summary>
        /// Matches by name and argument count only, so the first method found with that count is
        /// invoked; non-public and static methods count too.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            foreach (MethodInfo m in o.GetType().GetMethods(All))
                if (m.Name == name && m.GetParameters().Length == args.Length)
                    return m.Invoke(o, args);
            throw new MissingMethodException(name);
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        // A menu item is clicked as the user clicks it; a check box is set.
        public static void Check(object form, string item, bool value)
        {
            object c = form.GetType().GetField(item, All).GetValue(form);
            ToolStripMenuItem menu = c as ToolStripMenuItem;
            if (menu != null)
            {
                // A click is made only when the state differs, as each click is expected to flip
                // it.
                if (menu.Checked != value)
                    menu.PerformClick();
                return;
            }
            PropertyInfo p = c.GetType().GetProperty("Checked");
            p.SetValue(c, value);
        }

        public static void Key(object form, string handler, char key)
        {
            Call(form, handler, null, new KeyPressEventArgs(key));
        }

        // Every option at its default, as on a first start
        public static void DefaultSettings()
        {
            // Every setting is taken as a bool; a default that is not "True" or "False" makes
            // bool.Parse throw.
            foreach (System.Configuration.SettingsProperty p in Properties.Settings.Default.Properties)
                Properties.Settings.Default[p.Name] = bool.Parse((string)p.DefaultValue);
        }

        public static Form1 StartMain(bool defaults = true)
        {
            if (defaults)
                DefaultSettings();
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        // Runs act; every modal form that opens meanwhile is handed to onForm.
        public static void WithDialogs(Action<Form> onForm, Action act)
        {
            // The timer fires every 50 ms while a dialog stays open; seen hands each form to
            // onForm only once.
            HashSet<Form> seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, also inside the message loop of a
            // modal ShowDialog, so dialogs opened by act are reached while act is still blocked in
            // them.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // The list is copied first because onForm may close a form and change
                // Application.OpenForms while it is walked.
                foreach (Form f in new List<Form>(GetOpenForms()))
                {
                    if (f.Modal && f.Visible && !seen.Contains(f))
                    {
                        seen.Add(f);
                        onForm(f);
                    }
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        // Answers every message box with result; returns their texts.
        public static List<string> Answer(DialogResult result, Action act)
        {
            List<string> texts = new List<string>();
            WithDialogs(f =>
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", All);
                texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                // Setting DialogResult on a modal form closes it.
                f.DialogResult = result;
            }, act);
            return texts;
        }

        public static string TempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "brivinor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void WaitForPage(WebBrowser browser)
        {
            Wait(() => browser.ReadyState == WebBrowserReadyState.Complete && browser.Document != null);
        }

        // Opens a link of the page as the user does: a double-click on its line in the browser's list of links
        public static void OpenLink(WebBrowser browser, string text)
        {
            ListBox links = (ListBox)browser.Controls[0];
            links.SelectedIndex = links.Items.IndexOf(text);
            Call(links, "OnDoubleClick", EventArgs.Empty);
            WaitForPage(browser);
        }

        public static void Wait(Func<bool> done)
        {
            // After 30 seconds it returns without failing; the caller's assertions then report the
            // timeout.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
                Application.DoEvents();
        }
    }
}
