/*
 * Collects title texts and their link targets from a search result page held in a WinForms
 * HtmlDocument. Parse walks the children of the element with id main: in each P it reads the first
 * TABLE's first TBODY. From each row it takes the third cell and pairs that cell's text with the
 * href of its first A child, skipping cells that contain (VG) and cutting the text at the first
 * "aka ". GetTitles and GetLinks return arrays whose indexes match; both stay null until Parse
 * returns true.
 */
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
						// A bold heading other than Popular Titles or Titles (Exact Matches) ends
						// the scan of this paragraph, so only tables that follow those headings
						// are read.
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
