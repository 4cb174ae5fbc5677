// The DOM of the stand-in engine (see WebBrowser.cs): HtmlAgilityPack nodes seen as Internet Explorer shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    class Node : INode
    {
        internal readonly HtmlNode node;
        internal readonly Document owner;

        internal Node(Document owner, HtmlNode node)
        {
            this.owner = owner ?? (Document)this;
            this.node = node;
        }

        /// <summary>
        /// A DOM's insertBefore, replaceChild, removeChild and appendChild change the tree and
        /// return a node; here the tree never changes and null comes back, and the event methods
        /// register nothing, so no handler is ever called.
        /// </summary>
        public INode InsertBefore(INode newChild, INode refChild) { return null; }
        public INode ReplaceChild(INode newChild, INode oldChild) { return null; }
        public INode RemoveChild(INode child) { return null; }
        public INode AppendChild(INode child) { return null; }
        public void FireEvent(string eventName) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }

        /// <summary>
        /// Attributes is null here, where a DOM node gives its attribute list.
        /// </summary>
        public IAttributeCollection Attributes { get { return null; } }
        public INodeList ChildNodes { get { return owner.Elements(node.ChildNodes); } }
        public INode FirstChild { get { return owner.Wrap(node.FirstChild); } }
        public INode LastChild { get { return owner.Wrap(node.LastChild); } }
        public string LocalName { get { return node.Name; } }
        public INode Next { get { return owner.Wrap(node.NextSibling); } }
        public IDocument Owner { get { return owner; } }
        public INode Parent { get { return owner.Wrap(node.ParentNode); } }
        public INode Previous { get { return owner.Wrap(node.PreviousSibling); } }
        public NodeType Type { get { return node.NodeType == HtmlNodeType.Document ? NodeType.Document : node.NodeType == HtmlNodeType.Text ? NodeType.Text : NodeType.Element; } }
        /// <summary>
        /// Setting Value is ignored; in a DOM it replaces a text node's text.
        /// </summary>
        public string Value { get { return node.NodeType == HtmlNodeType.Text ? Text(node.InnerText) : null; } set { } }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;

        // Entities decoded and white space collapsed, as innerText gives them
        internal static string Text(string html)
        {
            return Regex.Replace(HtmlEntity.DeEntitize(html ?? ""), @"\s+", " ").Trim();
        }
    }

    class Element : Node, IElement
    {
        internal Element(Document owner, HtmlNode node) : base(owner, node) { }

        public IElement AppendChild(IElement child) { return null; }
        public void Blur() { }
        public void Focus() { }
        public bool HasAttribute(string name) { return node.Attributes[Name(name)] != null; }

        public string GetAttribute(string name)
        {
            string value = node.GetAttributeValue(Name(name), null);
            if (value == null)
                return "";
            value = HtmlEntity.DeEntitize(value);
            if (name.Equals("href", StringComparison.OrdinalIgnoreCase) || name.Equals("src", StringComparison.OrdinalIgnoreCase))
                value = owner.Absolute(value);
            return value;
        }

        static string Name(string name)
        {
            return name.Equals("classname", StringComparison.OrdinalIgnoreCase) ? "class" : name.ToLowerInvariant();
        }

        public IElementCollection GetElementsByTagName(string id)
        {
            string name = id.ToLowerInvariant();
            return owner.Elements(node.Descendants(name == "p" ? Document.QuirksP : name));
        }
        public void ScrollIntoView(bool alignWithTop) { }
        public void SetAttribute(string name, string value) { node.SetAttributeValue(Name(name), value); }

        public IElementCollection All { get { return owner.Elements(node.Descendants()); } }
        public IElementCollection Children { get { return owner.Elements(node.ChildNodes); } }
        /// <summary>
        /// With nothing laid out, sizes, offsets and scroll extents read 0 and OffsetParent null,
        /// where a rendering engine reports real measures.
        /// </summary>
        public int ClientWidth { get { return 0; } }
        public int ClientHeight { get { return 0; } }
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        public int OffsetHeight { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public IElement OffsetParent { get { return null; } }
        /// <summary>
        /// Setting InnerText, InnerHTML, OuterText or OuterHTML is ignored, while a DOM replaces
        /// the content; OuterText reads the same as InnerText.
        /// </summary>
        public string InnerText { get { return Text(node.InnerText); } set { } }
        public string InnerHTML { get { return node.InnerHtml; } set { } }
        public string OuterText { get { return InnerText; } set { } }
        public string OuterHTML { get { return node.OuterHtml; } set { } }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public string TagName { get { return node.Name == Document.QuirksP ? "P" : node.Name.ToUpperInvariant(); } }
        public bool Disabled { get; set; }
        public Stream ContentStream { get { return null; } }
    }

    class Document : Element, IDocument
    {
        internal const string QuirksP = "quirks-p";
        readonly string url;
        readonly Dictionary<HtmlNode, Node> nodes = new Dictionary<HtmlNode, Node>();

        internal Document(string url, string html) : base(null, Parse(html))
        {
            this.url = url;
        }

        static HtmlNode Parse(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            // Internet Explorer (quirks mode) keeps a TABLE inside a P; HtmlAgilityPack would end the P,
            // so P is parsed under another name and shown as P again (see Element.TagName).
            doc.LoadHtml(Regex.Replace(html, @"<(/?)p(?=[\s>])", "<$1" + QuirksP, RegexOptions.IgnoreCase));
            // Internet Explorer puts a table's rows in a TBODY
            foreach (HtmlNode table in new List<HtmlNode>(doc.DocumentNode.Descendants("table")))
            {
                List<HtmlNode> rows = new List<HtmlNode>();
                foreach (HtmlNode child in table.ChildNodes)
                    if (child.Name == "tr")
                        rows.Add(child);
                if (rows.Count == 0)
                    continue;
                HtmlNode tbody = doc.CreateElement("tbody");
                table.InsertBefore(tbody, rows[0]);
                foreach (HtmlNode row in rows)
                {
                    table.RemoveChild(row);
                    tbody.AppendChild(row);
                }
            }
            return doc.DocumentNode;
        }

        internal string Absolute(string link)
        {
            Uri baseUri, result;
            if (Uri.TryCreate(url, UriKind.Absolute, out baseUri) && Uri.TryCreate(baseUri, link, out result))
                return result.ToString();
            return link;
        }

        internal INode Wrap(HtmlNode n)
        {
            if (n == null)
                return null;
            if (n == node)
                return this;
            Node wrapped;
            if (!nodes.TryGetValue(n, out wrapped))
            {
                wrapped = n.NodeType == HtmlNodeType.Element ? new Element(this, n) : new Node(this, n);
                nodes[n] = wrapped;
            }
            return wrapped;
        }

        internal ElementCollection Elements(IEnumerable<HtmlNode> list)
        {
            ElementCollection result = new ElementCollection();
            foreach (HtmlNode n in list)
                if (n.NodeType == HtmlNodeType.Element)
                    result.Add(Wrap(n));
            return result;
        }

        /// <summary>
        /// CreateAttribute and CreateElement give null, Write does nothing and InvokeScript runs
        /// nothing and gives an empty string, where a browser's document creates nodes, writes into
        /// the page and runs the script.
        /// </summary>
        public IAttribute CreateAttribute(string name) { return null; }
        public IElement CreateElement(string tagName) { return null; }

        public IElement GetElementById(string id)
        {
            return (IElement)Wrap(node.OwnerDocument.GetElementbyId(id));
        }

        public IElement GetElement(int x, int y) { return null; }
        public void Write(string text) { }
        public string InvokeScript(string script) { return ""; }

        public IElement Active { get { return null; } }
        public string ActiveLinkColor { get; set; }
        public IElementCollection Anchors { get { return GetElementsByTagName("a"); } }
        public IElementCollection Applets { get { return new ElementCollection(); } }
        public string Background { get; set; }
        public string BackColor { get; set; }
        public IElement Body { get { return (IElement)Wrap(node.SelectSingleNode("//body")); } }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public IElement DocumentElement { get { return (IElement)Wrap(node.SelectSingleNode("/html")); } }
        public IDocumentType DocType { get { return null; } }
        public string Domain { get { return new Uri(url).Host; } }
        public string ForeColor { get; set; }
        public IElementCollection Forms { get { return GetElementsByTagName("form"); } }
        public IElementCollection Images { get { return GetElementsByTagName("img"); } }
        public IDOMImplementation Implementation { get { return null; } }
        public string LinkColor { get; set; }
        public IElementCollection Links { get { return GetElementsByTagName("a"); } }
        public IStylesheetList Stylesheets { get { return null; } }
        public string Title { get { HtmlNode t = node.SelectSingleNode("//title"); return t == null ? "" : Text(t.InnerText); } set { } }
        public string Url { get { return url; } }
        public string VisitedLinkColor { get; set; }
        /// <summary>
        /// Window is null and LoadStopped is never raised.
        /// </summary>
        public IWindow Window { get { return null; } }
        public event EventHandler LoadStopped;
    }

    class ElementCollection : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index] { get { return (IElement)this[index]; } set { this[index] = value; } }
        INode INodeList.this[int index] { get { return (INode)this[index]; } set { this[index] = value; } }
    }
}
