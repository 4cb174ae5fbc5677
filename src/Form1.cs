/*
 * Tags movie files through a WinForms editor. The user picks a folder and a background FileLister
 * fills the file list; choosing a file loads its .TAG file, and the user fills the fields from an
 * IMDB or MyMovies page shown in the embedded browser, or from an .NFO file. Save writes an ID3Tag
 * dump next to the file and can also write Folder.jpg or download fan art. Menu check-state
 * handlers copy each option into the shared UserPreferences object as it changes, and LoadSettings
 * and SaveSettings move those preferences to and from storage.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Data.SQLite;

namespace brivinor
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Layout captured after InitializeComponent; Form1SizeChanged moves the search box, Back
		/// and Form Fill buttons by the width change from these values.
		/// </summary>
		private int form_width;
		private int tbsearch_width;
		private int btback_xpos;
		private int btfill_xpos;
		/// <summary>
		/// Path of the .NFO file for the selected movie, set by MangeNFOButton and read by
		/// Bt_nfoClick; empty when .NFO use is off.
		/// </summary>
		private string nfo_filename;
		/// <summary>
		/// Static, so the last chosen folder outlives this form; ReloadFileList and the batch
		/// form's starting folder both read it.
		/// </summary>
		public static string selectedpath;
		/// <summary>
		/// Cover bytes saved into the tag and Folder.jpg. The fill, paste, NFO and OpenTag paths
		/// each replace it, and ClearTags and Clear Image set it to null.
		/// </summary>
		public static byte[] Img;
		/// <summary>
		/// Link to the provider's photo gallery taken from the last parsed page; empty disables the
		/// fan-art button.
		/// </summary>
		private string fanart_gallery;
		/// <summary>
		/// Link to the page holding the large cover, used only when Save Big Folder.jpg is on.
		/// </summary>
		private string bigImg;
		/// <summary>
		/// Either EvaConst.UTF8_STRING or EvaConst.ANSI_STRING; passed to every tag read and write.
		/// </summary>
		private int string_encoding;
		/// <summary>
		/// Set only while FillFileList waits for a search, so the browser status line and form
		/// closing can tell whether one is running.
		/// </summary>
		private Thread workerThread;
		private UserPreferences Preferences;
		
		public Form1()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Must run after InitializeComponent so the recorded sizes are the designer's.
			form_width=this.Width;
			tbsearch_width=tb_search.Width;
			btback_xpos=bt_back.Left;
			btfill_xpos=bt_fill.Left;
			nfo_filename="";
			fanart_gallery="";
			bigImg="";
			Preferences=new UserPreferences();
			string_encoding=EvaConst.UTF8_STRING;
			// Mono's ToolStripMenuItem skips CheckOnClick when the item has drop-down items: these toggle on their Click
			if(Type.GetType("Mono.Runtime")!=null) {
				foreach(ToolStripMenuItem item in new ToolStripMenuItem[] {loadNFOFileToolStripMenuItem,saveFolderjpgToolStripMenuItem,titleOptionsToolStripMenuItem}) {
					item.Click+=new EventHandler(MenuItemWithDropDownClick);
				}
			}
		}
		
		/// <summary>
		/// Flipping Checked raises CheckStateChanged, so the option handlers below still run under
		/// Mono.
		/// </summary>
		void MenuItemWithDropDownClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item=(ToolStripMenuItem)sender;
			item.Checked=!item.Checked;
		}
		
		void SearchIMDB()
		{
			if(tb_search.Text==""){
				return;
			}
			// The query is escaped with EscapeDataString, so spaces and symbols in a file name
			// reach the site intact; an empty box never navigates.
			Uri uri=new Uri("http://www.imdb.com/find?s=tt&q="+Uri.EscapeDataString(tb_search.Text));
			browser.Navigate(uri);
		}
		
		void SearchMyMovies() {
			
			if(tb_search.Text==""){
				return;
			}
			Uri uri=new Uri("http://www.mymovies.it/database/ricerca/avanzata/?titolo_orig=&regista=&attore=&id_genere=-1&nazione=&clausola1=-1&anno_prod=&clausola2=-1&stelle=-1&id_manif=-1&anno_manif=&disponib=-1&ordinamento=1&submit=Inizia+ricerca+%BB&titolo="+Uri.EscapeDataString(tb_search.Text));
			browser.Navigate(uri);
		}
		
		void SearchGoogle()
		{
			if(tb_search.Text==""){
				return;
			}
			Uri uri=new Uri("http://www.google.it/search?q="+Uri.EscapeDataString(tb_search.Text));
			browser.Navigate(uri);
		}
		/// <summary>
		/// The two provider items are kept mutually exclusive by their handlers; if both are
		/// unchecked, no search runs.
		/// </summary>
		void Bt_searchClick(object sender, EventArgs e)
		{
			if (iMDBcomToolStripMenuItem.Checked) {
				SearchIMDB();
			} else if(myMoviesitToolStripMenuItem.Checked) {
				SearchMyMovies();
			}
		}
		/// <summary>
		/// Ends the progress cycle begun in BrowserNavigating and enables Form Fill only on a page
		/// the checked provider's parser can read.
		/// </summary>
		void BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Navigating adds 10, Navigated 80 and this 10, so the bar reaches 100, its default
			// maximum, on a finished page.
			ProgressBar.Step=10;
			ProgressBar.PerformStep();
			ProgressBar.Visible=false;
			if (workerThread!=null && workerThread.IsAlive) {
			    toolStripStatusLabel1.Text="Searching Files";
			} else {
				toolStripStatusLabel1.Text="Ready";
			}
			
			
			// Query and fragment are dropped before matching, so only the path decides.
			string url=browser.Url.GetLeftPart(UriPartial.Path).ToString();
			if(iMDBcomToolStripMenuItem.Checked){
				// An IMDB title page is one whose path starts with /title/tt and ends in a slash.
				if(url.StartsWith("http://www.imdb.com/title/tt") && url.EndsWith("/")){
					if(bt_fill.Enabled==false){
						bt_fill.Enabled=true;
					}
				} else {
					if(bt_fill.Enabled==true){
						bt_fill.Enabled=false;
					}
				}
			
			} else if(myMoviesitToolStripMenuItem.Checked) {
				// MyMovies counts as a detail page either by the review id path or by a /film/
				// path with a four-digit year segment.
				if(url.StartsWith("http://www.mymovies.it/dizionario/recensione.asp?id=")
				   || System.Text.RegularExpressions.Regex.Match(url,@"http://www\.mymovies\.it/film/[0-9]{4}/.*/").Success){
					if(bt_fill.Enabled==false){
						bt_fill.Enabled=true;
					}
				} else {
					if(bt_fill.Enabled==true){
						bt_fill.Enabled=false;
					}
				}
			
			}
			
		}
		/// <summary>
		/// Fills the fields from the page in the browser with the checked provider's parser, then
		/// refreshes the fan-art and save buttons.
		/// </summary>
		void Bt_fillClick(object sender, EventArgs e)
		{
			
			// ManageFillButton toggles, so the button is off while parsing and the second call at
			// the end turns it back on.
			ManageFillButton();
			if(iMDBcomToolStripMenuItem.Checked) {
				IMDBParser iparser=new IMDBParser(browser.Document);
				iparser.Parse();
				tb_cast.Text=iparser.GetCast();
				tb_plot.Text=iparser.GetPlot();
				tb_director.Text=iparser.GetDirector();
				// Title precedence: the file name if that option is on and a file is selected,
				// otherwise a non-empty original title if preferred, otherwise the page title.
				if(titleOptionsToolStripMenuItem.Checked && useFilenameAsTitleToolStripMenuItem.Checked && lsb_files.SelectedIndex!=-1) {
					EditedFile ef=(EditedFile)lsb_files.SelectedItem;
					tb_title.Text=Path.GetFileNameWithoutExtension(ef.name);
				} else if (titleOptionsToolStripMenuItem.Checked && preferOriginalTitleToolStripMenuItem.Checked && iparser.GetOriginalTitle()!="") {
					tb_title.Text=iparser.GetOriginalTitle();	
				} else {
					tb_title.Text=iparser.GetTitle();
				}
			  
				tb_year.Text=iparser.GetYear();
				tb_genre.Text=iparser.GetGenres();
				// Utils.DecodeRating gives the combo index for the parsed rating text.
				cb_rating.SelectedIndex=Utils.DecodeRating(iparser.GetRating());
				// ResizeImg below may replace Img with the shrunk JPEG, so the tag gets the
				// displayed size.
				Img=iparser.GetCover();
				if(Img!=null) {
					MemoryStream ms=new MemoryStream(Img);
					picture.Image=ResizeImg(Image.FromStream(ms));
					lb_image.Text="Size: "+picture.Image.Width+" x "+picture.Image.Height;
					ms.Close();
					ms.Dispose();
				}
				// Links are kept only when found, so an earlier link survives a page that lacks
				// one until ClearTags runs.
				if(iparser.GetLinkToGallery()!="") {
					fanart_gallery=iparser.GetLinkToGallery();
				}
				if(iparser.GetLinkToBigCover()!="") {
					bigImg=iparser.GetLinkToBigCover();
				}
				ManageFanArtButton();
				
			}
			// The MyMovies path ignores the title options and leaves the rating unchanged.
			if(myMoviesitToolStripMenuItem.Checked) {
				MyMoviesParser mmparser=new MyMoviesParser(browser.Document);
				if(mmparser.Parse()){
					tb_title.Text = mmparser.GetTitle();
					tb_genre.Text = mmparser.GetGenres();
					tb_year.Text = mmparser.GetYear();
					tb_cast.Text = mmparser.GetCast();
					tb_director.Text = mmparser.GetDirector();
					tb_plot.Text = mmparser.GetPlot();
					
					Img=mmparser.GetCover();
					if(Img!=null) {
						MemoryStream ms=new MemoryStream(Img);
						picture.Image=ResizeImg(Image.FromStream(ms));
						lb_image.Text="Size: "+picture.Image.Width+" x "+picture.Image.Height;
						ms.Close();
						ms.Dispose();
					}
					if(mmparser.GetLinkToGallery()!="") {
						fanart_gallery=mmparser.GetLinkToGallery();
					}
					if(mmparser.GetLinkToBigCover()!="") {
						bigImg=mmparser.GetLinkToBigCover();
					}
					ManageFanArtButton();
				}
				
			}
			ManageFillButton();
			ManageSaveButton();			
		}
		
		/// <summary>
		/// Resets and shows the progress bar for the new page and disables Form Fill until
		/// DocumentCompleted re-checks the URL.
		/// </summary>
		void BrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			
			if(bt_fill.Enabled==true){
				bt_fill.Enabled=false;
			}
			ProgressBar.Visible=true;
			ProgressBar.Value=0; //reset
			ProgressBar.Minimum=0;
			ProgressBar.Step=10;
			ProgressBar.PerformStep();
			toolStripStatusLabel1.Text="";
		}
		
		/// <summary>
		/// Lists the folder's files and returns the lister's count, or -1 for a null folder. Folder
		/// options and Browse are locked while it runs.
		/// </summary>
		int FillFileList(string foldername)
		{
			if (foldername==null) {
				return -1;
			}
			
			AllowReload(false);
			toolStripStatusLabel1.Text="Searching Files";
			selectedpath=foldername;
			ClearTags();
			lsb_files.Items.Clear();
			FileLister flist=new FileLister(foldername,subfoldersToolStripMenuItem.Checked,excludeTaggedFileMenuOptions.Checked);
			// The search runs on its own thread while this loop keeps the UI responsive: every 500
			// ms it toggles the trailing dots and pumps messages with DoEvents.
			workerThread=new Thread(flist.Search);
			workerThread.Start();
			int i=1;
			while(workerThread.IsAlive) {
				Thread.Sleep(500) ;
				if (i%2==0) {
                    toolStripStatusLabel1.Text="Searching Files...";
				} else {
                    toolStripStatusLabel1.Text="Searching Files";
				}
				Application.DoEvents();
				i++;
			}			
			// Cleared so later checks of workerThread see no search running.
			workerThread=null;
			int itemscounter=flist.foundfiles;
			// A count of -1 leaves the list empty and unlocks the controls.
			if (itemscounter==-1) {
				toolStripStatusLabel1.Text="Ready";	
				foldername=null;
				AllowReload(true);
				return itemscounter;
			}
			// BeginUpdate and EndUpdate repaint the sorted list once instead of per item.
			lsb_files.BeginUpdate();
			foreach(EditedFile fi in flist.FileList) {
				lsb_files.Items.Add(fi);
			}
			lsb_files.EndUpdate();
			flist=null;
			
			AllowReload(true);
			toolStripStatusLabel1.Text="Ready";
			return itemscounter;
		}
		
		/// <summary>
		/// The dialog opens at the last folder; the title bar shows the folder only when at least
		/// one file was found.
		/// </summary>
		void bt_browseClick(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fbd=new FolderBrowserDialog();
			fbd.ShowNewFolderButton=false;
			if (selectedpath!=null && selectedpath.Length>0) {
				fbd.SelectedPath=selectedpath;
			}
			fbd.Description="Select Folder";
			if(fbd.ShowDialog()==DialogResult.OK) {
				int itemscounter=FillFileList(fbd.SelectedPath);
				if(itemscounter>0){
					this.Text="BriviNor - "+selectedpath;
				}
			}
		}
		
		/// <summary>
		/// Loads the selected file's .TAG and checks for its .NFO, both named from the file's path
		/// and base name.
		/// </summary>
		void Lsb_filesSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lsb_files.SelectedIndex!=-1) {
				EditedFile f=(EditedFile) lsb_files.SelectedItem;
				// The path without extension; OpenTag appends .TAG and MangeNFOButton appends
				// .NFO.
				string fullpath=f.path+"\\"+Path.GetFileNameWithoutExtension(f.name);
				ClearTags();
				OpenTag(fullpath,string_encoding);
				MangeNFOButton(fullpath);
				bt_fanart.Enabled=false;
				// Set after ClearTags, which empties the search box, so the alias without
				// extension becomes the next query.
				tb_search.Text=Path.GetFileNameWithoutExtension(f.alias).Trim();
			}
		}
		void Bt_clearClick(object sender, EventArgs e)
		{
			ClearTags();
		}
		
		/// <summary>
		/// Writes Folder.jpg in the movie's folder when that option is on and a cover exists.
		/// </summary>
		void SaveFolderImage(EditedFile f)
		{
			if(saveFolderjpgToolStripMenuItem.Checked && Img!=null) {
				string fullpath=f.path+"\\Folder.jpg";
				// With the big option on, the large image is downloaded; when no big-cover link
				// was parsed, nothing is written here.
				if(saveBigFolderjpgToolStripMenuItem.Checked){
				
					if(bigImg!="") {
						WebBrowser downbrowser=new WebBrowser();
						downbrowser.ScriptErrorsSuppressed=true;
		
						try {
							downbrowser.Navigate(bigImg);
							// Waits for the hidden browser by pumping messages until the page is
							// complete; errors from download or parsing are ignored.
							while(downbrowser.ReadyState!=WebBrowserReadyState.Complete) {
								Application.DoEvents();
							}
							if(iMDBcomToolStripMenuItem.Checked){
								SaveBigIMDBImage(downbrowser.Document,fullpath);
							}
							if(myMoviesitToolStripMenuItem.Checked) {
								SaveBigMyMoviesImage(downbrowser.Document,fullpath);
							}
						}catch(Exception){
						}
						downbrowser.Dispose();
						return;
					}
				} else {
					// Small case: writes the cover bytes held in Img as they are.
					try {
						FileStream fs=new FileStream(fullpath,FileMode.Create);
						BinaryWriter wr=new BinaryWriter(fs);
						wr.Write(Img);
						wr.Close();
						wr.Dispose();
						wr=null;
						fs.Close();
						fs.Dispose();
						fs=null;
					}
					catch(Exception he) {
						MessageBox.Show(he.Message,"Error Writing TAG File!");
					}
				}
			}
		}
		
		/// <summary>
		/// Writes the form fields as an ID3Tag to the file's base name plus .TAG, then Folder.jpg,
		/// with the editing controls locked meanwhile.
		/// </summary>
		void SaveTags(int encoding)
		{
			// The two ManageFillButton calls toggle Form Fill off during the save and back at the
			// end.
			bt_save.Enabled=false;
			bt_clear.Enabled=false;
			AllowChanges(false);
			ManageFillButton();
			ID3Tag tag=new ID3Tag(encoding);
			// Same test as ManageSaveButton; since ClearTags selects rating index 0, this holds
			// whenever any rating entry is selected.
			if(tb_cast.Text.Trim()!="" | tb_director.Text.Trim()!="" | tb_genre.Text.Trim()!="" | tb_title.Text.Trim()!="" | tb_year.Text.Trim()!="" | tb_plot.Text.Trim()!="" | cb_rating.SelectedIndex!=-1 | picture.Image!=null) {
				EditedFile f=(EditedFile) lsb_files.SelectedItem;
				string fullpath=f.path+"\\"+Path.GetFileNameWithoutExtension(f.name)+".TAG";

				// The picture goes into the tag only with Save Image in TAG on.
				if(picture.Image!=null & saveImageMenuOptions.Checked) {
					tag.SetPicture(Img);
				}
				if(tb_title.Text.Trim()!="") {
					tag.SetTitle(tb_title.Text.Trim(),encoding);
				}
				if(tb_plot.Text.Trim()!="") {
					tag.SetPlot(tb_plot.Text.Trim(),encoding);
				}
				if(tb_year.Text.Trim()!="") {
					tag.SetYear(tb_year.Text.Trim(),encoding);
				}
				if(tb_genre.Text.Trim()!="") {
					tag.SetGenres(tb_genre.Text.Trim(),encoding);
				}
				if(tb_cast.Text.Trim()!="") {
					tag.SetCast(tb_cast.Text.Trim(),encoding);
				}
				if(tb_director.Text.Trim()!="") {
					tag.SetDirector(tb_director.Text.Trim(),encoding);
				}
				// No rating or the blank first entry stores the field name as its own value;
				// otherwise the stored value is the name, a NUL, and the rating text.
				if(cb_rating.SelectedIndex==-1 | cb_rating.SelectedIndex==0) {
					string rat="WM/ParentalRating"+'\0'+"WM/ParentalRating";
					tag.SetRating(rat,encoding);
				} else {
					string rat="WM/ParentalRating"+'\0'+cb_rating.SelectedItem.ToString();
					tag.SetRating(rat,encoding);
				}
				DateTime dt = DateTime.Now;
				// The date, the literal T:, then hour, minute, second and UTC offset hours, each
				// followed by a colon.
				tag.SetModificationDate(dt.ToString("yyyy-MM-dd'T:'HH':'mm':'ss':'z':'"),encoding);
				
				
				try {
					using(FileStream fs=new FileStream(fullpath,FileMode.Create)) {
						BinaryWriter wr=new BinaryWriter(fs);
						wr.Write(tag.Dump());
						wr.Close();
					}
				}
				catch(Exception he) {
					MessageBox.Show(he.Message,"Error Writing TAG File!");
				}
				
				// Runs even if the tag write failed, since the exception is only shown.
				SaveFolderImage(f);
			} 
			bt_save.Enabled=true;
			bt_clear.Enabled=true;
			AllowChanges(true);
			ManageFillButton();
		}
		void Bt_saveClick(object sender, EventArgs e)
		{
			if (lsb_files.SelectedIndex!=-1) {
				SaveTags(string_encoding);
			} 	
		}

		
		/// <summary>
		/// Toggles instead of setting, so calls must come in pairs to restore the button.
		/// </summary>
		void ManageFillButton()
		{
			if(bt_fill.Enabled==true){
				bt_fill.Enabled=false;
			} else {
				bt_fill.Enabled=true;
			}
		}
		
		/// <summary>
		/// Fan art needs a selected file, the download option and a gallery link from the last
		/// parse.
		/// </summary>
		void ManageFanArtButton()
		{
			bool enable=false;
			if (lsb_files.SelectedIndex!=-1 && enableFanArtDownloadToolStripMenuItem.Checked && fanart_gallery!="") {
				enable=true;
			}
			bt_fanart.Enabled=enable;
		}
		/// <summary>
		/// Save is enabled only with a selected file and at least one non-blank field, rating or
		/// picture; each field-change handler below calls this.
		/// </summary>
		void ManageSaveButton()
		{
			if(lsb_files.SelectedIndex!=-1 ){
				if(tb_cast.Text.Trim()!="" | tb_director.Text.Trim()!="" | tb_genre.Text.Trim()!="" | tb_title.Text.Trim()!="" | tb_year.Text.Trim()!="" | tb_plot.Text.Trim()!="" | cb_rating.SelectedIndex!=-1 | picture.Image!=null) {
					if(bt_save.Enabled==false) {
						bt_save.Enabled=true;
					}
				} else if (bt_save.Enabled==true){
					bt_save.Enabled=false;
				}
			} else if (bt_save.Enabled==true) {
				bt_save.Enabled=false;
			}
		}
		
		void Tb_titleTextChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void Tb_castTextChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void Tb_directorTextChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void Tb_genreTextChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void Tb_yearTextChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void Tb_plotTextChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void Cb_ratingSelectedIndexChanged(object sender, EventArgs e)
		{
			ManageSaveButton();
		}
		void PictureLoadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			ManageSaveButton();
		}
		
		/// <summary>
		/// Adds the middle 80 of the 100 progress steps once the page has arrived.
		/// </summary>
		void BrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			ProgressBar.Step=80;
			ProgressBar.PerformStep();
		}
		
		/// <summary>
		/// Also drops the cover and both links, so fan art and big-cover saves cannot reuse a
		/// previous movie's data.
		/// </summary>
		public void ClearTags()
		{
			tb_cast.Text="";
			tb_director.Text="";
			tb_genre.Text="";
			tb_plot.Text="";
			tb_title.Text="";
			tb_year.Text="";
			// Index 0 is the blank rating entry.
			cb_rating.SelectedIndex=0;
			picture.Image=null;
			Img=null;
			tb_search.Text="";
			lb_image.Text="";
			bigImg="";
			fanart_gallery="";
		}
		
		public void AllowChanges(bool val)
		{
			tb_cast.Enabled=val;
			tb_director.Enabled=val;
			tb_genre.Enabled=val;
			tb_plot.Enabled=val;
			tb_title.Enabled=val;
			tb_year.Enabled=val;
			cb_rating.Enabled=val;
		}
		
		public void AllowReload(bool val)
		{
			excludeTaggedFileMenuOptions.Enabled=val;
			subfoldersToolStripMenuItem.Enabled=val;
			bt_browse.Enabled=val;
		}
		
		/// <summary>
		/// Enables Load NFO only when the option is on and the file's .NFO exists; the path is kept
		/// for Bt_nfoClick.
		/// </summary>
		public void MangeNFOButton(string filename)
		{
			if(loadNFOFileToolStripMenuItem.Checked) {
				nfo_filename=filename+".NFO";
				if(File.Exists(nfo_filename)) {
					bt_nfo.Enabled=true;
				} else {
					bt_nfo.Enabled=false;
				}
			} else {
				nfo_filename="";
				if(bt_nfo.Enabled==true){
					bt_nfo.Enabled=false;
				}
			}
		}
		
		/// <summary>
		/// Fills the fields from an existing .TAG; a read error is shown and the fields are
		/// cleared. A missing file leaves them as they are.
		/// </summary>
		public void OpenTag(string filename,int encoding)
		{
			filename+=".TAG";
			if(File.Exists(filename)){
				try {
					using(FileStream fs=new FileStream(filename,FileMode.Open,FileAccess.Read)) {
						ID3Tag tag=new ID3Tag(encoding);
						tag.ReadTag(fs,encoding);
						tb_title.Text=tag.GetTitle(encoding);
						tb_plot.Text=tag.GetPlot(encoding);
						tb_year.Text=tag.GetYear(encoding);
						tb_genre.Text=tag.GetGenres(encoding);
						tb_cast.Text=tag.GetCast(encoding);
						tb_director.Text=tag.GetDirector(encoding);
						cb_rating.SelectedIndex=Utils.DecodeRating(tag.GetRating(encoding));
						Img=tag.GetPicture();
						if(Img!=null) {
							MemoryStream ms=new MemoryStream(Img);
							// Copying into a new Bitmap detaches the image from the stream, which
							// is closed right after; Image.FromStream needs its stream kept open.
							picture.Image=new Bitmap(Image.FromStream(ms));
							lb_image.Text="Size: "+picture.Image.Width+" x "+picture.Image.Height;
							ms.Close();
							ms.Dispose();
						}
					    fs.Close();
					}
				}
				catch(Exception e) {
					MessageBox.Show(e.Message,"Error Opening TAG File");
					ClearTags();
				}
			}
		}
		
		/// <summary>
		/// Shows a clipboard bitmap and re-encodes it as JPEG bytes into Img, so tag and Folder.jpg
		/// store JPEG.
		/// </summary>
		void PasteImageToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap)){
				Object obj=Clipboard.GetDataObject().GetData(DataFormats.Bitmap);
			
				if(obj!=null){
					picture.Image=(Image) obj; 
					MemoryStream stream=new MemoryStream();
					
					picture.Image.Save(stream,System.Drawing.Imaging.ImageFormat.Jpeg);
					stream.Flush();
					stream.Seek(0,SeekOrigin.Begin);
					
					Img=new byte[stream.Length];
					stream.Read(Img,0,(int) (stream.Length));
					stream.Flush();
					stream.Close();
					stream.Dispose();
					lb_image.Text="Size: "+picture.Image.Width+" x "+picture.Image.Height;
				}
			}
		}
		void ClearImageToolStripMenuItemClick(object sender, EventArgs e)
		{
			Img=null;
			picture.Image=null;
			lb_image.Text="";
		}

		void QuitMenuFileClick(object sender, EventArgs e)
		{
			Application.Exit();
		}

		void Tb_searchKeyPress(object sender, KeyPressEventArgs e)
		{
            if (e.KeyChar=='\r') {
				if (iMDBcomToolStripMenuItem.Checked) {
					SearchIMDB();
				} else if(myMoviesitToolStripMenuItem.Checked) {
			        SearchMyMovies();
				}
			}
		}
		void Tb_titleKeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r' & lsb_files.SelectedIndex!=-1) {
				SaveTags(string_encoding);
			}
		}

		void Tb_directorKeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r' & lsb_files.SelectedIndex!=-1) {
				SaveTags(string_encoding);
			}
		}

		void Tb_genreKeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r' & lsb_files.SelectedIndex!=-1) {
				SaveTags(string_encoding);
			}
		}

		void Tb_yearKeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r' & lsb_files.SelectedIndex!=-1) {
				SaveTags(string_encoding);
			}
		}

		void Bt_backClick(object sender, EventArgs e)
		{
			browser.GoBack();
		}
		
		/// <summary>
		/// The batch form shares the same Preferences object and gets the current encoding.
		/// </summary>
		void batchTagging(object sender, EventArgs e)
		{
			FormBatch batchForm = new FormBatch(Preferences,string_encoding);
			//Inherit the editor folder
			if (FormBatch.selectedpath==null || FormBatch.selectedpath.Length==0) {
				// Only when the batch form has no folder yet, so its own choice is kept across
				// openings.
				FormBatch.selectedpath=selectedpath;
			}
			batchForm.ShowDialog();
			batchForm=null;
		}

		/// <summary>
		/// Deletes every row of the shows table in brivinor.db3 under the user's application-data
		/// folder; nothing happens if the file is absent.
		/// </summary>
		void ClearDBToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(MessageBox.Show("Do you really want to clear the database contents?","Clear DB",MessageBoxButtons.OKCancel)==DialogResult.OK){
				string dataFolder=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),"brivinor");
				string databaseFile=Path.Combine(dataFolder,"brivinor.db3");
				if(File.Exists(databaseFile)) {
					try {
						using(DbConnection connection=new SQLiteConnection("Data Source="+databaseFile)) {
							connection.Open();
							using(DbCommand cmd=connection.CreateCommand()) {
								cmd.CommandText="DELETE FROM shows;";
								cmd.ExecuteNonQuery();
								// VACUUM rebuilds the file so the freed space is returned to disk.
								cmd.CommandText="VACUUM;";
								cmd.ExecuteNonQuery();
								cmd.Dispose();
							}
							connection.Close();
						}
						MessageBox.Show("DataBase Cleared");
				    } catch (Exception ex) {
                        MessageBox.Show(ex.Message,"Error!");
                    }
				}
			}
		}

		/// <summary>
		/// Saves preferences, sets back the debugger flag that Form1Load cleared, and stops a file
		/// search still running.
		/// </summary>
		void Form1FormClosing(object sender, FormClosingEventArgs e)
		{
			SaveSettings();
			if (!Utils.JITDebuggerActive) {
				Utils.JITDebuggerActive=true;
			} 
			if (workerThread!=null && workerThread.IsAlive) {
				workerThread.Abort();
				workerThread=null;
			}
		}
		
		/// <summary>
		/// Clears Utils.JITDebuggerActive while the form is open; Form1FormClosing sets it again.
		/// </summary>
		void Form1Load(object sender, EventArgs e)
		{
			if (Utils.JITDebuggerActive) {
				Utils.JITDebuggerActive=false;
			} 
			LoadSettings();
		}
		
		/// <summary>
		/// Only SaveImageinTAG is copied here; the other options were written to Preferences by
		/// their check-state handlers as they changed.
		/// </summary>
		void SaveSettings()
		{
			//*********saving settings***********
			Preferences.SaveImageinTAG=saveImageMenuOptions.Checked;
			Preferences.Save();
		}
		
		/// <summary>
		/// Setting Checked raises the same handlers a click would, so they also enable sub-items
		/// and keep exclusive pairs consistent.
		/// </summary>
		void LoadSettings()
		{
			//*********loading settings***********
			Preferences.Load();
			// Save Image in TAG has no handler, so it is set only here.
			saveImageMenuOptions.Checked=Preferences.SaveImageinTAG;
			ANSIMenuItem.Checked=Preferences.ANSITag;
			UTF8MenuItem.Checked=Preferences.UTF8Tag;
			// The encoding comes from ANSITag directly, so it is defined even if both encoding
			// items end up unchecked.
			if (Preferences.ANSITag) {
				string_encoding=EvaConst.ANSI_STRING;
			} else {
				string_encoding=EvaConst.UTF8_STRING;
			}
			// Parents are set before children: checking a parent enables its sub-items and may
			// uncheck them, so the children's saved states are applied last.
			titleOptionsToolStripMenuItem.Checked=Preferences.TitleOptions;
			preferOriginalTitleToolStripMenuItem.Checked=Preferences.UseOriginalTitle;
			useFilenameAsTitleToolStripMenuItem.Checked=Preferences.UseFilenameAsTitle;
			excludeTaggedFileMenuOptions.Checked=Preferences.ExcludeTaggedFiles;
			subfoldersToolStripMenuItem.Checked=Preferences.SearchSubfolders;
			loadNFOFileToolStripMenuItem.Checked=Preferences.UseNFOfiles;
			loadTBNImageToolStripMenuItem.Checked=Preferences.LoadTBN;
			saveFolderjpgToolStripMenuItem.Checked=Preferences.SaveFolderJPG;
			saveBigFolderjpgToolStripMenuItem.Checked=Preferences.SaveBigFolderJPG;
			enableFanArtDownloadToolStripMenuItem.Checked=Preferences.DownloadFanArt;
			iMDBcomToolStripMenuItem.Checked=Preferences.SearchIMDB;
			myMoviesitToolStripMenuItem.Checked=Preferences.SearchMyMovies;

		}

		void Bt_googleClick(object sender, EventArgs e)
		{
			SearchGoogle();
		}

		void AboutToolStripMenuItemClick(object sender, EventArgs e)
		{
			MessageBox.Show("Version "+FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion,"About BriviNor");
		}
		/// <summary>
		/// Changing where or which files are listed reloads the current folder at once.
		/// </summary>
		void SubfoldersToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(subfoldersToolStripMenuItem.Checked) {
				Preferences.SearchSubfolders=true;
			} else {
				Preferences.SearchSubfolders=false;
			}
			ReloadFileList();
		}
		
		void ExcludeTaggedFileMenuOptionsCheckStateChanged(object sender, EventArgs e)
		{
			if(excludeTaggedFileMenuOptions.Checked) {
				Preferences.ExcludeTaggedFiles=true;
			} else {
				Preferences.ExcludeTaggedFiles=false;
			}
			ReloadFileList();
		}
		/// <summary>
		/// Does nothing until a folder has been chosen; the count is not used.
		/// </summary>
		void ReloadFileList()
		{
			//reload last list
			if (selectedpath!=null) {
				int itemscounter=FillFileList(selectedpath);
			}
		}
		/// <summary>
		/// Keeps the form at least 830 wide and shifts the right-side controls by the width change;
		/// at 1031 against a recorded 931, the search box grows by 100 and both buttons move 100
		/// right.
		/// </summary>
		void Form1SizeChanged(object sender, EventArgs e)
		{
			if (form_width==0) return; // Mono raises SizeChanged inside InitializeComponent, before the layout is recorded
			int ww=this.Width;
			if (ww<830) {
				this.Width=830;
				ww=830;
			}
			int diff=ww-form_width;
			tb_search.Width=tbsearch_width+diff;
			bt_back.Left=btback_xpos+diff;
			bt_fill.Left=btfill_xpos+diff;
		}

		/// <summary>
		/// Fills the fields from the .NFO located by MangeNFOButton, with the .TBN image when that
		/// option is on; a failed parse shows the parser's error.
		/// </summary>
		void Bt_nfoClick(object sender, EventArgs e)
		{
			NFOParser nfp=new NFOParser(nfo_filename);
			if(nfp.Parse(loadTBNImageToolStripMenuItem.Checked)) {
				tb_cast.Text=nfp.GetCast();
				tb_plot.Text=nfp.GetPlot();
				tb_director.Text=nfp.GetDirector();
				tb_title.Text=nfp.GetTitle();
				tb_year.Text=nfp.GetYear();
				tb_genre.Text=nfp.GetGenres();
				cb_rating.SelectedIndex=Utils.DecodeRating(nfp.GetRating());
				Img=nfp.GetCover();
				if(Img!=null) {
					MemoryStream ms=new MemoryStream(Img);
					picture.Image=ResizeImg(Image.FromStream(ms));
					lb_image.Text="Size: "+picture.Image.Width+" x "+picture.Image.Height;	
					ms.Close();
					ms.Dispose();
					ms=null;
				}
				ManageSaveButton();
			} else {
				MessageBox.Show(nfp.ShowError(),"Error Loading NFO File");
			}
			nfp=null;
		}

		/// <summary>
		/// Shrinks images larger than EvaConst.IMG_SIZE on either side, keeping the aspect ratio,
		/// and stores the resized JPEG in Img.
		/// </summary>
		Image ResizeImg(Image image)
		{
			int ww=image.Width;
			int wh=image.Height;
			// For a 600 x 900 image the height is larger, so it becomes IMG_SIZE and the width
			// becomes 600*IMG_SIZE/900, two thirds of it.
			if(ww>EvaConst.IMG_SIZE || wh>EvaConst.IMG_SIZE) {
				int newh;
				int neww;
				if(wh>ww) {
					newh=EvaConst.IMG_SIZE;
					neww=(int) (ww*(EvaConst.IMG_SIZE/(float)wh));
				} else {
					neww=EvaConst.IMG_SIZE;
					newh=(int) (wh*(EvaConst.IMG_SIZE/(float)ww));
				}
				Bitmap bm=new Bitmap(neww,newh);
				Graphics gr=Graphics.FromImage(bm);
				gr.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gr.DrawImage(image,0,0,neww,newh);
				gr.Dispose();
				MemoryStream ms=new MemoryStream();
				bm.Save(ms,System.Drawing.Imaging.ImageFormat.Jpeg);
				// Replaces the cover bytes with the shrunk JPEG so the tag stores what is shown.
				Img=ms.ToArray();
				ms.Dispose();
				return bm;
			}
			// Images within the limit are copied and Img keeps the original bytes.
			return new Bitmap(image);
		}
		
		/// <summary>
		/// Downloads the large image that the media parser finds on the loaded page to fullpath;
		/// download errors are ignored.
		/// </summary>
		void SaveBigMyMoviesImage(HtmlDocument doc,string fullpath)
		{
			WebClient client=new WebClient();
			MyMoviesMediaParser psp=new MyMoviesMediaParser(doc);
			if(psp.Parse()) {
				try {
					client.DownloadFile(psp.GetBigImage(),fullpath);
				}
				catch(Exception){
				}
			}
			psp=null;
			client.Dispose();
			return;
		}
		
		
		void SaveBigIMDBImage(HtmlDocument doc,string fullpath)
		{
			WebClient client=new WebClient();
			IMDBMediaParser psp=new IMDBMediaParser(doc);
			if(psp.Parse()) {
				try {
					
					client.DownloadFile(psp.GetBigImage(),fullpath);
				}
				catch(Exception){
				}
			}
			psp=null;
			client.Dispose();
			return;
		}
		
		/// <summary>
		/// Saves one fan-art image as base name _fan-art_ counter plus the image URL's extension,
		/// using the media parser of the checked provider; returns whether a file was written.
		/// </summary>
		bool SaveBigIMDBImage(HtmlDocument doc,EditedFile f,int counter)
		{
			bool saved=false;
			WebClient client=new WebClient();
			
			if(iMDBcomToolStripMenuItem.Checked){
				IMDBMediaParser psp=new IMDBMediaParser(doc);
				try {
					if(psp.Parse()) {
						client.DownloadFile(psp.GetBigImage(),f.path+"\\"+Path.GetFileNameWithoutExtension(f.name)+"_fan-art_"+counter.ToString()+Path.GetExtension(psp.GetBigImage()));
						saved=true;
					}
				}
				catch(Exception){
				}
				psp=null;
			}
			
			if(myMoviesitToolStripMenuItem.Checked){
				MyMoviesMediaParser psp=new MyMoviesMediaParser(doc);
				try {
					if(psp.Parse()) {
						client.DownloadFile(psp.GetBigImage(),f.path+"\\"+Path.GetFileNameWithoutExtension(f.name)+"_fan-art_"+counter.ToString()+Path.GetExtension(psp.GetBigImage()));
						saved=true;
					}
				}
				catch(Exception){
				}
				psp=null;
			}
			
			client.Dispose();
			return saved;
		}

		/// <summary>
		/// Opens the gallery in a hidden browser, then loads each photo page in turn and saves its
		/// large image; each wait pumps messages until the page is complete.
		/// </summary>
		void Bt_fanartClick(object sender, EventArgs e)
		{
			string url="";
			EditedFile f=(EditedFile)lsb_files.SelectedItem;
			WebBrowser downbrowser=new WebBrowser();
			downbrowser.ScriptErrorsSuppressed=true;
			// IMDB galleries are narrowed to still frames by query.
			if(iMDBcomToolStripMenuItem.Checked){
				url=fanart_gallery+"?refine=still_frame";
			}
			if(myMoviesitToolStripMenuItem.Checked) {
				url=fanart_gallery;
			}
			try {
				downbrowser.Navigate(url);
				toolStripStatusLabel1.Text="Looking for Fan Art";
				while(downbrowser.ReadyState!=WebBrowserReadyState.Complete) {
					Application.DoEvents();
				}
				toolStripStatusLabel1.Text="Ready";
				if(iMDBcomToolStripMenuItem.Checked){
					IMDBGalleryParser ipsp=new IMDBGalleryParser(downbrowser.Document);
					if(ipsp.Parse()) {
						toolStripStatusLabel1.Text="Downloading Fan Art";
						// The counter advances only after a successful save, so numbering stays
						// gapless: 1, 2, 3 even if a photo page fails.
						int counter=1;
						foreach(string img_url in ipsp.GetPhotoList()) {
							downbrowser.Navigate(img_url);
							while(downbrowser.ReadyState!=WebBrowserReadyState.Complete) {
								Application.DoEvents();
							}
							if(SaveBigIMDBImage(downbrowser.Document,f,counter)) {
								counter++;
							}
						}
						toolStripStatusLabel1.Text="Ready";
					}
					ipsp=null;
				}
			
				if(myMoviesitToolStripMenuItem.Checked){
					MyMoviesGalleryParser mspsp=new MyMoviesGalleryParser(downbrowser.Document);
					if(mspsp.Parse()) {
						toolStripStatusLabel1.Text="Downloading Fan Art";
						int counter=1;
						foreach(string img_url in mspsp.GetPhotoList()) {
							downbrowser.Navigate(img_url);
							while(downbrowser.ReadyState!=WebBrowserReadyState.Complete) {
								Application.DoEvents();
							}
							// This overload picks its parser from the checked provider, so it also
							// handles MyMovies photo pages.
							if(SaveBigIMDBImage(downbrowser.Document,f,counter)) {
								counter++;
							}
						}
						toolStripStatusLabel1.Text="Ready";
					}
					mspsp =null;
				}
			}
			catch(Exception ht) {
				MessageBox.Show(ht.Message);
			}
			downbrowser.Dispose();
			f=null;
		}
		
		/// <summary>
		/// Big Folder.jpg depends on Folder.jpg: turning the parent on enables it unchecked,
		/// turning it off clears and disables it.
		/// </summary>
		void SaveFolderjpgToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(saveFolderjpgToolStripMenuItem.Checked) {
				Preferences.SaveFolderJPG=true;
				saveBigFolderjpgToolStripMenuItem.Enabled=true;
				saveBigFolderjpgToolStripMenuItem.Checked=false;
			} else {
				Preferences.SaveFolderJPG=false;
				Preferences.SaveBigFolderJPG=false;
				saveBigFolderjpgToolStripMenuItem.Checked=false;
				saveBigFolderjpgToolStripMenuItem.Enabled=false;
			}
		}
		
		void SaveBigFolderjpgToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(saveBigFolderjpgToolStripMenuItem.Checked) {
				Preferences.SaveBigFolderJPG=true;
			} else {
				Preferences.SaveBigFolderJPG=false;
			}
		}
		
		void UseFilenameAsTitleToolStripMenuItemClick(object sender, EventArgs e)
		{
		}
		
		void PreferOriginalTitleToolStripMenuItemClick(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Turning title options off clears both sub-preferences and disables their items, so
		/// Bt_fillClick falls back to the page title.
		/// </summary>
		void TitleOptionsToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(titleOptionsToolStripMenuItem.Checked){
				Preferences.TitleOptions=true;
				useFilenameAsTitleToolStripMenuItem.Enabled=true;
				preferOriginalTitleToolStripMenuItem.Enabled=true;
			} else {
				Preferences.TitleOptions=false;
				Preferences.UseOriginalTitle=false;
				Preferences.UseFilenameAsTitle=false;
				useFilenameAsTitleToolStripMenuItem.Enabled=false;
				preferOriginalTitleToolStripMenuItem.Enabled=false;
			}
		}
		
		/// <summary>
		/// Checking one provider unchecks the other and relabels the search button; unchecking
		/// alone changes nothing.
		/// </summary>
		void iMDBcomToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(iMDBcomToolStripMenuItem.Checked){
				Preferences.SearchMyMovies=false;
				Preferences.SearchIMDB=true;
				myMoviesitToolStripMenuItem.Checked=false;
				bt_search.Text="Search IMDB";
			}
		}
		
		void MyMoviesitToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(myMoviesitToolStripMenuItem.Checked){
				Preferences.SearchMyMovies=true;
				Preferences.SearchIMDB=false;
				iMDBcomToolStripMenuItem.Checked=false;
				bt_search.Text="Search myMovies";
			}
		}
		
		/// <summary>
		/// .TBN loading is a sub-option of .NFO use: enabled unchecked when .NFO is on, cleared and
		/// disabled when off.
		/// </summary>
		void LoadNFOFileToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(loadNFOFileToolStripMenuItem.Checked){
				Preferences.UseNFOfiles=true;
				loadTBNImageToolStripMenuItem.Checked=false;
				loadTBNImageToolStripMenuItem.Enabled=true;
			} else {
				Preferences.UseNFOfiles=false;
				Preferences.LoadTBN=false;
				loadTBNImageToolStripMenuItem.Checked=false;
				loadTBNImageToolStripMenuItem.Enabled=false;
			}
		}
		
		void LoadTBNImageToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(loadTBNImageToolStripMenuItem.Checked){
				Preferences.LoadTBN=true;
			} else {
				Preferences.LoadTBN=false;
			}
		}

		/// <summary>
		/// Checking one encoding unchecks the other and switches string_encoding for later tag
		/// reads and writes.
		/// </summary>
		void UTF8MenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(UTF8MenuItem.Checked){
				Preferences.UTF8Tag=true;
				Preferences.ANSITag=false;
				string_encoding=EvaConst.UTF8_STRING;
				ANSIMenuItem.Checked=false;
			} 
		}

		void ANSIMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(ANSIMenuItem.Checked){
				Preferences.UTF8Tag=false;
				Preferences.ANSITag=true;
				string_encoding=EvaConst.ANSI_STRING;
				UTF8MenuItem.Checked=false;
			} 
		}
		
		void PreferOriginalTitleToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(preferOriginalTitleToolStripMenuItem.Checked){
				Preferences.UseOriginalTitle=true;
				Preferences.UseFilenameAsTitle=false;
				useFilenameAsTitleToolStripMenuItem.Checked=false;
			}
		}

		void UseFilenameAsTitleToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(useFilenameAsTitleToolStripMenuItem.Checked){
				Preferences.UseOriginalTitle=false;
				Preferences.UseFilenameAsTitle=true;
				preferOriginalTitleToolStripMenuItem.Checked=false;
			}
		}
		
		void EnableFanArtDownloadToolStripMenuItemCheckStateChanged(object sender, EventArgs e)
		{
			if(enableFanArtDownloadToolStripMenuItem.Checked){
				Preferences.DownloadFanArt=true;
			} else {
				Preferences.DownloadFanArt=false;
			}
		}
	}
}
