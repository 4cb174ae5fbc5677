/*
 * Provides a batch tagging window. The user picks a folder, and a FileLister run on a worker
 * thread fills a list view with media files. The Tag button then walks that list and writes one
 * .TAG file per entry. Each entry is tagged either from a sibling .NFO file or from internet
 * searches driven through the hidden browser2 control, with an optional title choice dialog,
 * Folder.jpg and fan-art downloads. The SaveTag overloads combine parser results with the save
 * options into an ID3Tag, and a SQLite database under the application data folder supplies cached
 * TV episode URLs. Tagging runs on the UI thread, kept responsive by Application.DoEvents, and the
 * processing and halt_tagging flags coordinate start, stop and closing.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;

namespace brivinor
{
	/// <summary>
	/// Batch tagging form; it is built from the user's preferences and a string encoding passed to
	/// its constructor.
	/// </summary>
	public class FormBatch : Form
	{
        /// <summary>
        /// Last folder the user chose. Being static, it outlives this form instance, seeds the
        /// folder dialog's starting path and is the folder ReloadFileList rescans.
        /// </summary>
        public static String selectedpath;
        /// <summary>
        /// Flipped by ck_savegenre_CheckedChanged on every change rather than read from Checked, so
        /// it must start false to match the unchecked box.
        /// </summary>
        private bool override_genre; // If enabled, we will write a custom genre to all files
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button bt_browse2;
        private System.Windows.Forms.Button bt_tag;
        private System.Windows.Forms.ListView lsv_batchlist;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Holds the thread running FileLister.Search only while FillFileList waits on it; it is
        /// reset to null afterwards.
        /// </summary>
        private System.Threading.Thread workerThread;
        /// <summary>
        /// Hidden WebBrowser shared by IMDBBrowser, MyMoviesBrowser and DownloadFanArt. Every
        /// parser reads its Document, so each parse must come right after the navigation whose page
        /// it expects.
        /// </summary>
        private System.Windows.Forms.WebBrowser browser2;
        private System.Windows.Forms.CheckBox ck_overwrite;
        private System.Windows.Forms.CheckBox ck_popular;  // This variable controls if the user wants to use the popular title on Imdb or not
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar ProgressBar2;
        private System.Windows.Forms.CheckBox ck_tvseries;
        private System.Windows.Forms.CheckBox ck_choices;   // Allow the user to select the correct title when there are conflicts
        private System.Windows.Forms.CheckBox ck_saveimage;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.CheckBox ck_subfolders;
        private System.Windows.Forms.GroupBox saveBox;
        private System.Windows.Forms.GroupBox searchBox;
        private System.Windows.Forms.GroupBox batchBox;
        private System.Windows.Forms.RadioButton radioImport;
        private System.Windows.Forms.RadioButton radioSearch;
        private System.Windows.Forms.GroupBox groupBrowse;
        private System.Windows.Forms.GroupBox groupNFO;
        private System.Windows.Forms.CheckBox ck_useTBN;
        private System.Windows.Forms.GroupBox ImageGroupBox;
        private System.Windows.Forms.CheckBox ck_fanart;
        private System.Windows.Forms.CheckBox ck_savefolderjpg;
        private System.Windows.Forms.GroupBox gb_Title;
        private System.Windows.Forms.RadioButton radio_originaltitle;
        private System.Windows.Forms.RadioButton radio_usefilename;
        private System.Windows.Forms.CheckBox ck_titleoptions;
        private System.Windows.Forms.GroupBox gb_Genre;
        private System.Windows.Forms.RadioButton radio_savegenre;
        private System.Windows.Forms.CheckBox ck_savegenre;
        private System.Windows.Forms.RadioButton radio_savegenretoall;
        private System.Windows.Forms.TextBox tb_genre;
        private System.Windows.Forms.CheckBox ck_ImageOverride;
        private System.Windows.Forms.PictureBox picture2;
        private System.Windows.Forms.ContextMenuStrip pic2Menu;
        private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
		/// <summary>
		/// Path to the SQLite file, set in FormBatch_Load; bt_tag_Click opens one connection to it
		/// for the whole run.
		/// </summary>
		private string db3file;
        /// <summary>
        /// Checked only at the top of each list entry, so a stop request takes effect after the
        /// file in progress finishes.
        /// </summary>
        private bool halt_tagging; // this variable controls the process of tagging the files. When true, it will stop (mainly when stop button is clicked)
        /// <summary>
        /// True for the duration of bt_tag_Click's loop; while set, the Tag button acts as Stop and
        /// FormClosing refuses to close.
        /// </summary>
        private bool processing; // This variable controls if the tagging is being executed.
        /// <summary>
        /// Flipped on every ck_popular change instead of reading Checked, so it starts false to
        /// match the designer's unchecked box.
        /// </summary>
        private bool popular;   // Control if the Popular checkbox is checked, and if it's then we disable the choice checkbox
        /// <summary>
        /// JPEG bytes of the image pasted into picture2. It is static, so it is shared by every
        /// FormBatch instance; the IMDb and MyMovies SaveTag overloads use it when Ovveride Image
        /// is checked.
        /// </summary>
        public static byte[] Img; // Stores image in memory

        // Variables to store the state of the GUI Options while we tag the files
        private bool enabled_searchsub;
        /// <summary>
        /// This field and the enabled_ fields after it are the Enabled snapshot that disableOptions
        /// takes and enableOptions restores, apart from enabled_imdb and enabled_mymovies.
        /// </summary>
        private bool enabled_includetagged;
        private bool enabled_netsearch;
        private bool enabled_importnfo;
        private bool enabled_populartitles;
        private bool enabled_askchoices;
        private bool enabled_searchtv;
        private bool enabled_usetbn;
        private bool enabled_saveimage;
        private bool enabled_savefolderjpg;
        private bool enabled_fanart;
        private bool enabled_originaltitle;
        private bool enabled_titleoptions;
        private bool enabled_usefilename;
        /// <summary>
        /// enabled_imdb and enabled_mymovies come from preferences in the constructor and choose
        /// which search sources bt_tag_Click runs for each file.
        /// </summary>
        private bool enabled_imdb;
        private bool enabled_mymovies;
        private bool enabled_ck_savegenre;
        private bool enabled_radio_savegenre;
        private bool enabled_radio_savegenretoall;
        private bool enabled_tb_genre;
        private bool enabled_ck_ImageOverride;
        private bool enabled_picture2;
        /// <summary>
        /// Handed to the ID3Tag constructor and to every setter in the SaveTag overloads.
        /// </summary>
        private int string_encoding;  // UTF8 or ANSI
		
		/// <summary>
		/// Disposes the designer container, which owns pic2Menu, before the base form releases its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the designer layout. bt_tag starts disabled until a folder yields files,
		/// ck_choices starts disabled until Use Popular Titles is ticked, and radioSearch is the
		/// default batch mode. browser2 is invisible with script errors suppressed, and its
		/// navigation events drive ProgressBar2.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBatch));
			this.bt_browse2 = new System.Windows.Forms.Button();
			this.bt_tag = new System.Windows.Forms.Button();
			this.lsv_batchlist = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.browser2 = new System.Windows.Forms.WebBrowser();
			this.ck_overwrite = new System.Windows.Forms.CheckBox();
			this.ck_popular = new System.Windows.Forms.CheckBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.ProgressBar2 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.ck_tvseries = new System.Windows.Forms.CheckBox();
			this.ck_choices = new System.Windows.Forms.CheckBox();
			this.ck_saveimage = new System.Windows.Forms.CheckBox();
			this.ck_subfolders = new System.Windows.Forms.CheckBox();
			this.saveBox = new System.Windows.Forms.GroupBox();
			this.picture2 = new System.Windows.Forms.PictureBox();
			this.pic2Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ck_ImageOverride = new System.Windows.Forms.CheckBox();
			this.gb_Genre = new System.Windows.Forms.GroupBox();
			this.tb_genre = new System.Windows.Forms.TextBox();
			this.radio_savegenretoall = new System.Windows.Forms.RadioButton();
			this.radio_savegenre = new System.Windows.Forms.RadioButton();
			this.ck_savegenre = new System.Windows.Forms.CheckBox();
			this.gb_Title = new System.Windows.Forms.GroupBox();
			this.radio_originaltitle = new System.Windows.Forms.RadioButton();
			this.radio_usefilename = new System.Windows.Forms.RadioButton();
			this.ck_titleoptions = new System.Windows.Forms.CheckBox();
			this.searchBox = new System.Windows.Forms.GroupBox();
			this.batchBox = new System.Windows.Forms.GroupBox();
			this.radioImport = new System.Windows.Forms.RadioButton();
			this.radioSearch = new System.Windows.Forms.RadioButton();
			this.groupBrowse = new System.Windows.Forms.GroupBox();
			this.groupNFO = new System.Windows.Forms.GroupBox();
			this.ck_useTBN = new System.Windows.Forms.CheckBox();
			this.ImageGroupBox = new System.Windows.Forms.GroupBox();
			this.ck_fanart = new System.Windows.Forms.CheckBox();
			this.ck_savefolderjpg = new System.Windows.Forms.CheckBox();
			this.statusStrip1.SuspendLayout();
			this.saveBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture2)).BeginInit();
			this.pic2Menu.SuspendLayout();
			this.gb_Genre.SuspendLayout();
			this.gb_Title.SuspendLayout();
			this.searchBox.SuspendLayout();
			this.batchBox.SuspendLayout();
			this.groupBrowse.SuspendLayout();
			this.groupNFO.SuspendLayout();
			this.ImageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// bt_browse2
			// 
			this.bt_browse2.Location = new System.Drawing.Point(12, 23);
			this.bt_browse2.Name = "bt_browse2";
			this.bt_browse2.Size = new System.Drawing.Size(90, 23);
			this.bt_browse2.TabIndex = 1;
			this.bt_browse2.Text = "Browse Folders";
			this.bt_browse2.UseVisualStyleBackColor = true;
			this.bt_browse2.Click += new System.EventHandler(this.bt_browse2_Click);
			// 
			// bt_tag
			// 
			this.bt_tag.Enabled = false;
			this.bt_tag.Location = new System.Drawing.Point(616, 407);
			this.bt_tag.Name = "bt_tag";
			this.bt_tag.Size = new System.Drawing.Size(84, 23);
			this.bt_tag.TabIndex = 10;
			this.bt_tag.Text = "Tag Files";
			this.bt_tag.UseVisualStyleBackColor = true;
			this.bt_tag.Click += new System.EventHandler(this.bt_tag_Click);
			// 
			// lsv_batchlist
			// 
			this.lsv_batchlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.columnHeader2});
			this.lsv_batchlist.FullRowSelect = true;
			this.lsv_batchlist.GridLines = true;
			this.lsv_batchlist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsv_batchlist.Location = new System.Drawing.Point(12, 57);
			this.lsv_batchlist.Name = "lsv_batchlist";
			this.lsv_batchlist.Size = new System.Drawing.Size(436, 374);
			this.lsv_batchlist.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lsv_batchlist.TabIndex = 11;
			this.lsv_batchlist.UseCompatibleStateImageBehavior = false;
			this.lsv_batchlist.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Filename";
			this.columnHeader1.Width = 330;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Status";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader2.Width = 100;
			// 
			// browser2
			// 
			this.browser2.Location = new System.Drawing.Point(641, 372);
			this.browser2.MinimumSize = new System.Drawing.Size(20, 20);
			this.browser2.Name = "browser2";
			this.browser2.ScriptErrorsSuppressed = true;
			this.browser2.Size = new System.Drawing.Size(57, 29);
			this.browser2.TabIndex = 12;
			this.browser2.Visible = false;
			this.browser2.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.browser2_DocumentCompleted);
			this.browser2.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.browser2_Navigated);
			this.browser2.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.browser2_Navigating);
			// 
			// ck_overwrite
			// 
			this.ck_overwrite.AutoSize = true;
			this.ck_overwrite.Location = new System.Drawing.Point(136, 15);
			this.ck_overwrite.Name = "ck_overwrite";
			this.ck_overwrite.Size = new System.Drawing.Size(125, 17);
			this.ck_overwrite.TabIndex = 2;
			this.ck_overwrite.Text = "Include Tagged Files";
			this.ck_overwrite.UseVisualStyleBackColor = true;
			this.ck_overwrite.CheckedChanged += new System.EventHandler(this.ck_overwrite_CheckedChanged);
			// 
			// ck_popular
			// 
			this.ck_popular.AutoSize = true;
			this.ck_popular.Location = new System.Drawing.Point(6, 19);
			this.ck_popular.Name = "ck_popular";
			this.ck_popular.Size = new System.Drawing.Size(112, 17);
			this.ck_popular.TabIndex = 8;
			this.ck_popular.Text = "Use Popular Titles";
			this.ck_popular.UseVisualStyleBackColor = true;
			this.ck_popular.CheckedChanged += new System.EventHandler(this.ck_popular_CheckedChanged);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.ProgressBar2,
									this.toolStripStatusLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 434);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(754, 22);
			this.statusStrip1.TabIndex = 7;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// ProgressBar2
			// 
			this.ProgressBar2.Name = "ProgressBar2";
			this.ProgressBar2.Size = new System.Drawing.Size(100, 16);
			this.ProgressBar2.Visible = false;
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
			this.toolStripStatusLabel.Text = "Ready";
			// 
			// ck_tvseries
			// 
			this.ck_tvseries.AutoSize = true;
			this.ck_tvseries.Location = new System.Drawing.Point(6, 79);
			this.ck_tvseries.Name = "ck_tvseries";
			this.ck_tvseries.Size = new System.Drawing.Size(109, 17);
			this.ck_tvseries.TabIndex = 7;
			this.ck_tvseries.Text = "Search TV Series";
			this.ck_tvseries.UseVisualStyleBackColor = true;
			// 
			// ck_choices
			// 
			this.ck_choices.AutoSize = true;
			this.ck_choices.Enabled = false;
			this.ck_choices.Location = new System.Drawing.Point(6, 42);
			this.ck_choices.Name = "ck_choices";
			this.ck_choices.Size = new System.Drawing.Size(123, 17);
			this.ck_choices.TabIndex = 9;
			this.ck_choices.Text = "Ask for Title Choices";
			this.ck_choices.UseVisualStyleBackColor = true;
			// 
			// ck_saveimage
			// 
			this.ck_saveimage.AutoSize = true;
			this.ck_saveimage.Location = new System.Drawing.Point(6, 19);
			this.ck_saveimage.Name = "ck_saveimage";
			this.ck_saveimage.Size = new System.Drawing.Size(83, 17);
			this.ck_saveimage.TabIndex = 4;
			this.ck_saveimage.Text = "Save Image";
			this.ck_saveimage.UseVisualStyleBackColor = true;
			this.ck_saveimage.CheckedChanged += new System.EventHandler(this.ck_saveimage_CheckedChanged);
			// 
			// ck_subfolders
			// 
			this.ck_subfolders.AutoSize = true;
			this.ck_subfolders.Location = new System.Drawing.Point(6, 15);
			this.ck_subfolders.Name = "ck_subfolders";
			this.ck_subfolders.Size = new System.Drawing.Size(124, 17);
			this.ck_subfolders.TabIndex = 3;
			this.ck_subfolders.Text = "Search in Subfolders";
			this.ck_subfolders.UseVisualStyleBackColor = true;
			this.ck_subfolders.CheckedChanged += new System.EventHandler(this.ck_subfolders_CheckedChanged);
			// 
			// saveBox
			// 
			this.saveBox.Controls.Add(this.picture2);
			this.saveBox.Controls.Add(this.ck_ImageOverride);
			this.saveBox.Controls.Add(this.gb_Genre);
			this.saveBox.Controls.Add(this.gb_Title);
			this.saveBox.Controls.Add(this.ck_saveimage);
			this.saveBox.Location = new System.Drawing.Point(454, 165);
			this.saveBox.Name = "saveBox";
			this.saveBox.Size = new System.Drawing.Size(282, 194);
			this.saveBox.TabIndex = 13;
			this.saveBox.TabStop = false;
			this.saveBox.Text = "TAG Save Options";
			// 
			// picture2
			// 
			this.picture2.BackColor = System.Drawing.Color.Black;
			this.picture2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picture2.ContextMenuStrip = this.pic2Menu;
			this.picture2.Enabled = false;
			this.picture2.Location = new System.Drawing.Point(6, 61);
			this.picture2.Name = "picture2";
			this.picture2.Size = new System.Drawing.Size(102, 118);
			this.picture2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picture2.TabIndex = 12;
			this.picture2.TabStop = false;
			// 
			// pic2Menu
			// 
			this.pic2Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.pasteMenuItem,
									this.clearMenuItem});
			this.pic2Menu.Name = "pic2Menu";
			this.pic2Menu.Size = new System.Drawing.Size(153, 70);
			// 
			// pasteMenuItem
			// 
			this.pasteMenuItem.Name = "pasteMenuItem";
			this.pasteMenuItem.Size = new System.Drawing.Size(152, 22);
			this.pasteMenuItem.Text = "Paste Image";
			this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
			// 
			// clearMenuItem
			// 
			this.clearMenuItem.Name = "clearMenuItem";
			this.clearMenuItem.Size = new System.Drawing.Size(152, 22);
			this.clearMenuItem.Text = "Clear Image";
			this.clearMenuItem.Click += new System.EventHandler(this.clearMenuItem_Click);
			// 
			// ck_ImageOverride
			// 
			this.ck_ImageOverride.AutoSize = true;
			this.ck_ImageOverride.Enabled = false;
			this.ck_ImageOverride.Location = new System.Drawing.Point(6, 38);
			this.ck_ImageOverride.Name = "ck_ImageOverride";
			this.ck_ImageOverride.Size = new System.Drawing.Size(101, 17);
			this.ck_ImageOverride.TabIndex = 11;
			this.ck_ImageOverride.Text = "Ovveride Image";
			this.ck_ImageOverride.UseVisualStyleBackColor = true;
			this.ck_ImageOverride.CheckedChanged += new System.EventHandler(this.ck_ImageOverride_CheckedChanged);
			// 
			// gb_Genre
			// 
			this.gb_Genre.Controls.Add(this.tb_genre);
			this.gb_Genre.Controls.Add(this.radio_savegenretoall);
			this.gb_Genre.Controls.Add(this.radio_savegenre);
			this.gb_Genre.Controls.Add(this.ck_savegenre);
			this.gb_Genre.Location = new System.Drawing.Point(142, -1);
			this.gb_Genre.Name = "gb_Genre";
			this.gb_Genre.Size = new System.Drawing.Size(141, 111);
			this.gb_Genre.TabIndex = 10;
			this.gb_Genre.TabStop = false;
			// 
			// tb_genre
			// 
			this.tb_genre.Enabled = false;
			this.tb_genre.Location = new System.Drawing.Point(6, 86);
			this.tb_genre.Name = "tb_genre";
			this.tb_genre.Size = new System.Drawing.Size(128, 20);
			this.tb_genre.TabIndex = 9;
			// 
			// radio_savegenretoall
			// 
			this.radio_savegenretoall.AutoSize = true;
			this.radio_savegenretoall.Enabled = false;
			this.radio_savegenretoall.Location = new System.Drawing.Point(7, 62);
			this.radio_savegenretoall.Name = "radio_savegenretoall";
			this.radio_savegenretoall.Size = new System.Drawing.Size(132, 17);
			this.radio_savegenretoall.TabIndex = 8;
			this.radio_savegenretoall.TabStop = true;
			this.radio_savegenretoall.Text = "Save Genre to All Files";
			this.radio_savegenretoall.UseVisualStyleBackColor = true;
			this.radio_savegenretoall.CheckedChanged += new System.EventHandler(this.radio_savegenretoall_CheckedChanged);
			// 
			// radio_savegenre
			// 
			this.radio_savegenre.AutoSize = true;
			this.radio_savegenre.Enabled = false;
			this.radio_savegenre.Location = new System.Drawing.Point(6, 39);
			this.radio_savegenre.Name = "radio_savegenre";
			this.radio_savegenre.Size = new System.Drawing.Size(128, 17);
			this.radio_savegenre.TabIndex = 7;
			this.radio_savegenre.TabStop = true;
			this.radio_savegenre.Text = "Save First Genre Only";
			this.radio_savegenre.UseVisualStyleBackColor = true;
			this.radio_savegenre.CheckedChanged += new System.EventHandler(this.radio_savegenre_CheckedChanged);
			// 
			// ck_savegenre
			// 
			this.ck_savegenre.AutoSize = true;
			this.ck_savegenre.Location = new System.Drawing.Point(6, 15);
			this.ck_savegenre.Name = "ck_savegenre";
			this.ck_savegenre.Size = new System.Drawing.Size(98, 17);
			this.ck_savegenre.TabIndex = 6;
			this.ck_savegenre.Text = "Genre Override";
			this.ck_savegenre.UseVisualStyleBackColor = true;
			this.ck_savegenre.CheckedChanged += new System.EventHandler(this.ck_savegenre_CheckedChanged);
			// 
			// gb_Title
			// 
			this.gb_Title.Controls.Add(this.radio_originaltitle);
			this.gb_Title.Controls.Add(this.radio_usefilename);
			this.gb_Title.Controls.Add(this.ck_titleoptions);
			this.gb_Title.Location = new System.Drawing.Point(142, 102);
			this.gb_Title.Name = "gb_Title";
			this.gb_Title.Size = new System.Drawing.Size(141, 92);
			this.gb_Title.TabIndex = 9;
			this.gb_Title.TabStop = false;
			// 
			// radio_originaltitle
			// 
			this.radio_originaltitle.AutoSize = true;
			this.radio_originaltitle.Enabled = false;
			this.radio_originaltitle.Location = new System.Drawing.Point(7, 52);
			this.radio_originaltitle.Name = "radio_originaltitle";
			this.radio_originaltitle.Size = new System.Drawing.Size(114, 17);
			this.radio_originaltitle.TabIndex = 11;
			this.radio_originaltitle.TabStop = true;
			this.radio_originaltitle.Text = "Prefer Original Title";
			this.radio_originaltitle.UseVisualStyleBackColor = true;
			// 
			// radio_usefilename
			// 
			this.radio_usefilename.AutoSize = true;
			this.radio_usefilename.Enabled = false;
			this.radio_usefilename.Location = new System.Drawing.Point(6, 29);
			this.radio_usefilename.Name = "radio_usefilename";
			this.radio_usefilename.Size = new System.Drawing.Size(126, 17);
			this.radio_usefilename.TabIndex = 10;
			this.radio_usefilename.TabStop = true;
			this.radio_usefilename.Text = "Use Filename as Title";
			this.radio_usefilename.UseVisualStyleBackColor = true;
			// 
			// ck_titleoptions
			// 
			this.ck_titleoptions.AutoSize = true;
			this.ck_titleoptions.Location = new System.Drawing.Point(6, 12);
			this.ck_titleoptions.Name = "ck_titleoptions";
			this.ck_titleoptions.Size = new System.Drawing.Size(85, 17);
			this.ck_titleoptions.TabIndex = 9;
			this.ck_titleoptions.Text = "Title Options";
			this.ck_titleoptions.UseVisualStyleBackColor = true;
			this.ck_titleoptions.CheckedChanged += new System.EventHandler(this.ck_titleoptions_CheckedChanged);
			// 
			// searchBox
			// 
			this.searchBox.Controls.Add(this.ck_popular);
			this.searchBox.Controls.Add(this.ck_choices);
			this.searchBox.Controls.Add(this.ck_tvseries);
			this.searchBox.Location = new System.Drawing.Point(455, 57);
			this.searchBox.Name = "searchBox";
			this.searchBox.Size = new System.Drawing.Size(142, 102);
			this.searchBox.TabIndex = 14;
			this.searchBox.TabStop = false;
			this.searchBox.Text = "Internet Search Options";
			// 
			// batchBox
			// 
			this.batchBox.Controls.Add(this.radioImport);
			this.batchBox.Controls.Add(this.radioSearch);
			this.batchBox.Location = new System.Drawing.Point(454, 12);
			this.batchBox.Name = "batchBox";
			this.batchBox.Size = new System.Drawing.Size(288, 39);
			this.batchBox.TabIndex = 15;
			this.batchBox.TabStop = false;
			this.batchBox.Text = "Batch Job";
			// 
			// radioImport
			// 
			this.radioImport.AutoSize = true;
			this.radioImport.Location = new System.Drawing.Point(203, 14);
			this.radioImport.Name = "radioImport";
			this.radioImport.Size = new System.Drawing.Size(79, 17);
			this.radioImport.TabIndex = 1;
			this.radioImport.Text = "Import NFO";
			this.radioImport.UseVisualStyleBackColor = true;
			this.radioImport.CheckedChanged += new System.EventHandler(this.radioImport_CheckedChanged);
			// 
			// radioSearch
			// 
			this.radioSearch.AutoSize = true;
			this.radioSearch.Checked = true;
			this.radioSearch.Location = new System.Drawing.Point(6, 14);
			this.radioSearch.Name = "radioSearch";
			this.radioSearch.Size = new System.Drawing.Size(98, 17);
			this.radioSearch.TabIndex = 0;
			this.radioSearch.TabStop = true;
			this.radioSearch.Text = "Internet Search";
			this.radioSearch.UseVisualStyleBackColor = true;
			// 
			// groupBrowse
			// 
			this.groupBrowse.Controls.Add(this.ck_subfolders);
			this.groupBrowse.Controls.Add(this.ck_overwrite);
			this.groupBrowse.Location = new System.Drawing.Point(108, 12);
			this.groupBrowse.Name = "groupBrowse";
			this.groupBrowse.Size = new System.Drawing.Size(269, 39);
			this.groupBrowse.TabIndex = 16;
			this.groupBrowse.TabStop = false;
			this.groupBrowse.Text = "Browse Options";
			// 
			// groupNFO
			// 
			this.groupNFO.Controls.Add(this.ck_useTBN);
			this.groupNFO.Location = new System.Drawing.Point(603, 57);
			this.groupNFO.Name = "groupNFO";
			this.groupNFO.Size = new System.Drawing.Size(141, 102);
			this.groupNFO.TabIndex = 17;
			this.groupNFO.TabStop = false;
			this.groupNFO.Text = "NFO Import Options";
			// 
			// ck_useTBN
			// 
			this.ck_useTBN.AutoSize = true;
			this.ck_useTBN.Location = new System.Drawing.Point(7, 20);
			this.ck_useTBN.Name = "ck_useTBN";
			this.ck_useTBN.Size = new System.Drawing.Size(115, 17);
			this.ck_useTBN.TabIndex = 0;
			this.ck_useTBN.Text = "Use TBN as Cover";
			this.ck_useTBN.UseVisualStyleBackColor = true;
			// 
			// ImageGroupBox
			// 
			this.ImageGroupBox.Controls.Add(this.ck_fanart);
			this.ImageGroupBox.Controls.Add(this.ck_savefolderjpg);
			this.ImageGroupBox.Location = new System.Drawing.Point(453, 365);
			this.ImageGroupBox.Name = "ImageGroupBox";
			this.ImageGroupBox.Size = new System.Drawing.Size(142, 66);
			this.ImageGroupBox.TabIndex = 18;
			this.ImageGroupBox.TabStop = false;
			this.ImageGroupBox.Text = "Image Options";
			// 
			// ck_fanart
			// 
			this.ck_fanart.AutoSize = true;
			this.ck_fanart.Location = new System.Drawing.Point(8, 42);
			this.ck_fanart.Name = "ck_fanart";
			this.ck_fanart.Size = new System.Drawing.Size(111, 17);
			this.ck_fanart.TabIndex = 1;
			this.ck_fanart.Text = "Download Fan-Art";
			this.ck_fanart.UseVisualStyleBackColor = true;
			// 
			// ck_savefolderjpg
			// 
			this.ck_savefolderjpg.AutoSize = true;
			this.ck_savefolderjpg.Location = new System.Drawing.Point(8, 20);
			this.ck_savefolderjpg.Name = "ck_savefolderjpg";
			this.ck_savefolderjpg.Size = new System.Drawing.Size(100, 17);
			this.ck_savefolderjpg.TabIndex = 0;
			this.ck_savefolderjpg.Text = "Save Folder.jpg";
			this.ck_savefolderjpg.UseVisualStyleBackColor = true;
			// 
			// FormBatch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(754, 456);
			this.Controls.Add(this.ImageGroupBox);
			this.Controls.Add(this.groupNFO);
			this.Controls.Add(this.groupBrowse);
			this.Controls.Add(this.batchBox);
			this.Controls.Add(this.searchBox);
			this.Controls.Add(this.saveBox);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.browser2);
			this.Controls.Add(this.lsv_batchlist);
			this.Controls.Add(this.bt_tag);
			this.Controls.Add(this.bt_browse2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormBatch";
			this.Text = "Batch Tag";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBatch_FormClosing);
			this.Load += new System.EventHandler(this.FormBatch_Load);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.saveBox.ResumeLayout(false);
			this.saveBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture2)).EndInit();
			this.pic2Menu.ResumeLayout(false);
			this.gb_Genre.ResumeLayout(false);
			this.gb_Genre.PerformLayout();
			this.gb_Title.ResumeLayout(false);
			this.gb_Title.PerformLayout();
			this.searchBox.ResumeLayout(false);
			this.searchBox.PerformLayout();
			this.batchBox.ResumeLayout(false);
			this.batchBox.PerformLayout();
			this.groupBrowse.ResumeLayout(false);
			this.groupBrowse.PerformLayout();
			this.groupNFO.ResumeLayout(false);
			this.groupNFO.PerformLayout();
			this.ImageGroupBox.ResumeLayout(false);
			this.ImageGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        /*
		 * Constructor
		 */
		public FormBatch(UserPreferences Preferences, int encoding)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
            // The toggle handlers flip these flags rather than read control state, so they must
            // start false to match the designer's unchecked boxes.
            override_genre = false;
            popular = false;
            halt_tagging = false;
            processing  = false;

            // InitializeComponent has already wired CheckedChanged, so a change here also runs
            // ck_saveimage_CheckedChanged; the explicit Enabled lines below repeat what that
            // handler would set.
            ck_saveimage.Checked = Preferences.SaveImageinTAG;
            if (Preferences.SaveImageinTAG)
            {
                ck_ImageOverride.Enabled = true;
            }
            else
            {
                ck_ImageOverride.Enabled = false;
                // picture2 stays disabled in both branches here; only ticking Ovveride Image
                // enables it.
                picture2.Enabled = false;
            }

            // The preference is inverted: ExcludeTaggedFiles true leaves Include Tagged Files
            // unchecked. A change here or on ck_subfolders runs ReloadFileList, which rescans at
            // once if the static selectedpath already holds a folder.
            ck_overwrite.Checked = !Preferences.ExcludeTaggedFiles;
            ck_subfolders.Checked = Preferences.SearchSubfolders;
            ck_useTBN.Checked = Preferences.LoadTBN;
            ck_useTBN.Enabled = false;          // This option is disabled by default, because we're using NetSearch as default
            ck_savefolderjpg.Checked = Preferences.SaveFolderJPG;
            ck_fanart.Checked = Preferences.DownloadFanArt;
            enabled_imdb = Preferences.SearchIMDB;
            enabled_mymovies = Preferences.SearchMyMovies;
            // With TitleOptions off, the title controls keep their designer state: the box is
            // unchecked and both radios are disabled.
            if (Preferences.TitleOptions)
            {
                if (Preferences.UseOriginalTitle || Preferences.UseFilenameAsTitle)
                {
                    // Checking this box runs ck_titleoptions_CheckedChanged, which selects Prefer
                    // Original Title; the next lines then overwrite both radios from the
                    // preferences. Both radios share gb_Title, so when both preferences are true,
                    // the later assignment wins and Use Filename as Title ends up selected.
                    ck_titleoptions.Checked = true;
                    radio_originaltitle.Enabled = true;
                    radio_usefilename.Enabled = true;
                    radio_originaltitle.Checked = Preferences.UseOriginalTitle;
                    radio_usefilename.Checked = Preferences.UseFilenameAsTitle;
                }
                else
                {
                    // Reached when TitleOptions is on but neither title preference is set, so the
                    // options are shown as off.
                    ck_titleoptions.Checked = false;
                    radio_originaltitle.Enabled = false;
                    radio_usefilename.Enabled = false;
                    radio_originaltitle.Checked = false;
                    radio_usefilename.Checked = false;
                }
            }


            string_encoding = encoding;
		}
		
        /*
         * This procedure clears the main list, then search for the directory and its
         * subdirectories for media files to add them to the list.
         * Need: path of the folder to search for files to be tagged.
         * Returns: number of files found, -1 when error or -2 when empty list.
         */
        private int FillFileList (string foldername)
        {
            // A null folder returns -1 before anything is touched, so the list and status label
            // keep their current contents.
            if (foldername == null) return -1;

            // Disables the browse button and the two checkboxes that call ReloadFileList, so
            // DoEvents below cannot start a second scan while one is running.
            AllowReload(false);
            toolStripStatusLabel.Text = "Searching Files";
            selectedpath = foldername;
            lsv_batchlist.Items.Clear();

            // The third argument excludes already tagged files when Include Tagged Files is
            // unchecked.
            FileLister lister = new FileLister(foldername, ck_subfolders.Checked, !ck_overwrite.Checked);

            // The search runs on a worker thread while this UI thread polls every 100 ms and pumps
            // messages. FillFileList therefore returns only after the search ends, but the window
            // keeps repainting.
            workerThread = new Thread( lister.Search );
            workerThread.Start();

            while( workerThread.IsAlive )
            {
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }
            workerThread = null;

            // foundfiles is -1 on failure; the list stays empty and -1 goes back to the caller,
            // which disables tagging for any result of zero or less.
            int res = lister.foundfiles;
            if ( res == -1)
            {
                toolStripStatusLabel.Text = "Ready";
                foldername = null;
                AllowReload(true);
                return res;
            }

            // Show results of search in main list:
            lsv_batchlist.BeginUpdate();
            // Each row shows the file alias with an empty status cell, and Tag keeps the
            // EditedFile that bt_tag_Click casts back to get name and path.
            foreach (EditedFile file in lister.FileList)
            {
                string[] data = new string[]{ file.alias, "" };
                ListViewItem pitem = new ListViewItem( data );
                pitem.Tag = file;
                lsv_batchlist.Items.Add( pitem );
                pitem = null;
            }
            lsv_batchlist.EndUpdate();
            lister = null;
            AllowReload(true);
            toolStripStatusLabel.Text = "Ready";

            return res;
        }

        /*
		 * User wants to browse folders
		 */
		void bt_browse2_Click(object sender, EventArgs e)
		{
            int res = 0;

			FolderBrowserDialog folderBrowserDlg = new FolderBrowserDialog();
            folderBrowserDlg.ShowNewFolderButton = false;
            // Reopens the dialog at the last chosen folder when there is one.
            if ( selectedpath != null && selectedpath.Length > 0 )
                folderBrowserDlg.SelectedPath = selectedpath;
            folderBrowserDlg.Description = "Select Folder";
            // Cancelling the dialog leaves the list, title and Tag button as they were.
            if ( folderBrowserDlg.ShowDialog() == DialogResult.OK )
			{
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                res = FillFileList(folderBrowserDlg.SelectedPath);
                // The title shows the folder and a progress fraction, for example "Batch Tag -
                // C:\Movies 0/12" when 12 files are found; bt_tag_Click advances the numerator.
                if ( res > 0 )
                {
                    bt_tag.Enabled = true;
                    this.Text = "Batch Tag - " + selectedpath + " 0/" + res;
                }
                else
                    bt_tag.Enabled = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

        /// <summary>
        /// Builds an ID3Tag from a parsed NFO file and the current save options, then writes it to
        /// fullpath, replacing any existing file. Returns false only when opening or writing the
        /// file throws.
        /// </summary>
        private bool SaveTag(NFOParser parser, int encoding, string fullpath)
        {

            // This local shadows the static Img, so NFO imports never use the pasted override
            // image, only the NFO's own cover.
            byte[] Img;
            bool done =  true;

            ID3Tag tag = new ID3Tag(encoding);
            tag.SetYear( parser.GetYear(), encoding);
            // fullpath is the .TAG path, so the title becomes the media file's base name; for
            // example "C:\Movies\Alien.TAG" gives "Alien".
            if (ck_titleoptions.Checked && radio_usefilename.Checked)
            {
                tag.SetTitle(Path.GetFileNameWithoutExtension(fullpath), encoding);
            }
            else
            {
                // Original title is used only when that radio is chosen and the parser returned a
                // non-empty value; otherwise the parsed title is used.
                if (ck_titleoptions.Checked && radio_originaltitle.Checked && (parser.GetOriginalTitle() != ""))
                    tag.SetTitle(parser.GetOriginalTitle(), encoding);
                else
                    tag.SetTitle(parser.GetTitle(), encoding);
            }

            tag.SetPlot( parser.GetPlot(), encoding);
            string genre = "";
            // A custom genre is applied only when Save Genre to All Files is chosen and the text
            // box is non-empty. An empty box falls back to the parsed genres, kept in full because
            // Save First Genre Only is then unchecked.
            if (radio_savegenretoall.Checked && tb_genre.Text != "")
                genre = tb_genre.Text;
            else
            {
                genre = parser.GetGenres();
                if(radio_savegenre.Checked && genre != null)
                {
                    // Keeps the text before the first comma; for example "Drama, Thriller" becomes
                    // "Drama", and a single genre without a comma is kept whole.
                    int pos = genre.IndexOf(',');
                    if(pos != -1)
                    {
                        genre = genre.Substring(0, pos);
                    }
                }
            }
            tag.SetGenres(genre, encoding);
            tag.SetDirector(parser.GetDirector(), encoding);
            tag.SetCast( parser.GetCast(), encoding);

            // The cover is embedded only when Save Image is checked and the NFO supplied one.
            Img = parser.GetCover();
            if(Img != null & ck_saveimage.Checked)
                tag.SetPicture(Img);

            // The rating is decoded with the NFO rule set and stored as the name
            // "WM/ParentalRating", a NUL character, then the value.
            string ParentalRating = Utils.DecodeRating(parser.GetRating(), EvaConst.PARSE_NFO);
            tag.SetRating("WM/ParentalRating" + '\0' + ParentalRating, encoding);    // byte[] that contains values in byte format
            DateTime d = DateTime.Now;
            // Quoted parts of the format are literal: the date, then "T:", then hour, minute and
            // second separated by colons, then the UTC offset in hours, then a trailing colon.
            tag.SetModificationDate(d.ToString("yyyy-MM-dd'T:'HH':'mm':'ss':'z':'"), encoding);
            try
            {
                // FileMode.Create truncates an existing tag file, so a failure partway can leave a
                // partial or empty file behind.
                using (FileStream stream = new FileStream(fullpath, FileMode.Create))
                {
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(tag.Dump());
                    writer.Close();
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch ( Exception dummy )
            {
                // Any exception becomes a false return, which the callers report as "ERROR" in the
                // list's status column.
                done = false;
            }

            return done;
        }

        /// <summary>
        /// Same steps as the NFO overload, with four differences. The filename title comes from the
        /// originaltitle argument, plot is set only when present, the ratings use the IMDB rule
        /// set, and a pasted override image takes priority over the downloaded cover.
        /// </summary>
        private bool SaveTag(MyMoviesParser parser, int encoding, string fullpath, string originaltitle)
        {
            byte[] cover;
            bool done = true;

            ID3Tag tag = new ID3Tag(encoding);
            tag.SetYear(parser.GetYear(), encoding);
            if (ck_titleoptions.Checked && radio_usefilename.Checked)
            {
                // originaltitle is the alias base name chosen by tag_file_MyMovies, not derived
                // from the tag path.
                tag.SetTitle(originaltitle, encoding);
            }
            else
            {
                if (ck_titleoptions.Checked && radio_originaltitle.Checked && (parser.GetOriginalTitle() != ""))
                    tag.SetTitle(parser.GetOriginalTitle(), encoding);
                else
                    tag.SetTitle(parser.GetTitle(), encoding);
            }

            // A null plot leaves the tag's plot unset.
            if (parser.GetPlot() != null)
                tag.SetPlot(parser.GetPlot(), encoding);
            string genre = "";
            if (radio_savegenretoall.Checked && tb_genre.Text != "")
                genre = tb_genre.Text;
            else
            {
                genre = parser.GetGenres();
                if (radio_savegenre.Checked && genre != null)
                {
                    int pos = genre.IndexOf(',');
                    if (pos != -1)
                    {
                        genre = genre.Substring(0, pos);
                    }
                }
            }
            tag.SetGenres(genre, encoding);
            tag.SetDirector(parser.GetDirector(), encoding);
            tag.SetCast(parser.GetCast(), encoding);

            cover = parser.GetCover();
            // The override applies only when its box is ticked and an image was pasted; otherwise
            // the page cover is used if Save Image is checked.
            if (ck_ImageOverride.Checked & Img != null)
            {
                tag.SetPicture(Img);
            }
            else if (cover != null & ck_saveimage.Checked)
            {
                tag.SetPicture(cover);
            }

            // The MyMovies data goes through the same PARSE_IMDB rating decoding as the IMDb
            // overload.
            string ParentalRating = Utils.DecodeRating(parser.GetRating(), EvaConst.PARSE_IMDB);
            tag.SetRating("WM/ParentalRating" + '\0' + ParentalRating, encoding);    // byte[] that contains values in byte format
            DateTime d = DateTime.Now;
            tag.SetModificationDate(d.ToString("yyyy-MM-dd'T:'HH':'mm':'ss':'z':'"), encoding);
            try
            {
                using (FileStream stream = new FileStream(fullpath, FileMode.Create))
                {
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(tag.Dump());
                    writer.Close();
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch (Exception dummy)
            {
                done = false;
            }

            return done;
        }

        /// <summary>
        /// Identical to the MyMovies overload except that plot is always set, even when the parser
        /// returns nothing for it.
        /// </summary>
        private bool SaveTag(IMDBParser parser, int encoding, string fullpath, string originaltitle)
        {
            byte[] cover;
            bool done = true;

            ID3Tag tag = new ID3Tag(encoding);
            tag.SetYear(parser.GetYear(), encoding);
            if (ck_titleoptions.Checked && radio_usefilename.Checked)
            {
                // originaltitle is the alias base name from tag_file_IMDB, so Use Filename as
                // Title keeps the name the user sees in the list.
                tag.SetTitle(originaltitle, encoding);
            }
            else
            {
                if (ck_titleoptions.Checked && radio_originaltitle.Checked && (parser.GetOriginalTitle() != ""))
                    tag.SetTitle(parser.GetOriginalTitle(), encoding);
                else
                    tag.SetTitle(parser.GetTitle(), encoding);
            }

            tag.SetPlot(parser.GetPlot(), encoding);
            string genre = "";
            if (radio_savegenretoall.Checked && tb_genre.Text != "")
                genre = tb_genre.Text;
            else
            {
                genre = parser.GetGenres();
                if (radio_savegenre.Checked && genre != null)
                {
                    int pos = genre.IndexOf(',');
                    if (pos != -1)
                    {
                        genre = genre.Substring(0, pos);
                    }
                }
            }
            tag.SetGenres(genre, encoding);
            tag.SetDirector(parser.GetDirector(), encoding);
            tag.SetCast(parser.GetCast(), encoding);

            cover = parser.GetCover();
            // A pasted image wins over the IMDb cover whenever Ovveride Image is ticked.
            if (ck_ImageOverride.Checked & Img != null)
            {
                tag.SetPicture(Img);
            }
            else if (cover != null & ck_saveimage.Checked)
            {
                tag.SetPicture(cover);
            }

            string ParentalRating = Utils.DecodeRating(parser.GetRating(), EvaConst.PARSE_IMDB);
            tag.SetRating("WM/ParentalRating" + '\0' + ParentalRating, encoding);    // byte[] that contains values in byte format
            DateTime d = DateTime.Now;
            tag.SetModificationDate(d.ToString("yyyy-MM-dd'T:'HH':'mm':'ss':'z':'"), encoding);
            try
            {
                using (FileStream stream = new FileStream(fullpath, FileMode.Create))
                {
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(tag.Dump());
                    writer.Close();
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch (Exception dummy)
            {
                done = false;
            }

            return done;
        }

        /*
         * This procedure charges the Tagger object with a NFO file
         * Need: filename = path of the NFO file
         *             filepath = path of the folder to save the tag and images
         *             
         * Returns: OK, NO INFO, ERROR
         */
        private string nfo_import(string filename, int string_encoding, string filepath)
        {
            // This initial value is always replaced, so the method returns only "IMPORTED" or
            // "ERROR".
            string message = "NO INFO";
            // The NFO and TAG paths share the media file's base name in its folder; for example
            // "Alien.avi" in "C:\Movies" gives "C:\Movies\Alien.NFO" and "C:\Movies\Alien.TAG".
            string finfo = filepath + '\\' + Path.GetFileNameWithoutExtension(filename) + ".NFO";
            string ftag = filepath + '\\' + Path.GetFileNameWithoutExtension(filename) + ".TAG";

            NFOParser nfoparser = new NFOParser(finfo);
            // Use TBN as Cover is passed to the parser; a failed parse and a failed write both
            // report "ERROR".
            if(nfoparser.Parse(ck_useTBN.Checked))
            {
                message = "IMPORTED";
                // write the tag to a file
                if (!SaveTag(nfoparser, string_encoding, ftag))
                    message = "ERROR";
            }
            else
                message = "ERROR";

            // The returned text goes straight into the list's Status column.
            return message;
        }

        /// <summary>
        /// Writes the cover bytes as Folder.jpg in savepath, replacing any existing file; a null
        /// image writes nothing.
        /// </summary>
        private void SaveFolderImage(string savepath, byte[] Img)
        {
            if (Img != null)
            {
                string fullpath = savepath + "\\Folder.jpg";
                try
                {
                    FileStream stream = new FileStream(fullpath, FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(Img);
                    writer.Close();
                    writer.Dispose();
                    writer = null;
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                }
                catch (Exception ex)
                {
                    // Write errors are dropped silently, so the tag result shown for the file is
                    // unaffected.
                    return;
                }
            }

        }

        /// <summary>
        /// Downloads every still frame from the title's IMDb gallery into fullpath, named after the
        /// media file. Any failure is swallowed, so the caller sees no error.
        /// </summary>
        private void DownloadFanArt(IMDBParser parser, string fullpath, string filename)
        {
            WebClient client = new WebClient();
            try
            {
                // The query string narrows the gallery to still frames before IMDBGalleryParser
                // reads the page.
                browser2.Navigate(parser.GetLinkToGallery() + "?refine=still_frame");

                // Spins, pumping messages, until browser2 reports Complete; the parser that
                // follows reads browser2.Document, so it must not run before the page loads.
                while (browser2.ReadyState != WebBrowserReadyState.Complete)
                    System.Windows.Forms.Application.DoEvents();

                IMDBGalleryParser Fanparser = new IMDBGalleryParser(browser2.Document);
                if (Fanparser.Parse())
                {
                    // The counter advances only after a successful download, so numbering has no
                    // gaps; for example "Alien.avi" yields "Alien_fan-art_1.jpg",
                    // "Alien_fan-art_2.jpg", and so on, with each extension taken from the image
                    // URL.
                    int count = 1;
                    foreach (string l in Fanparser.GetPhotoList())
                    {
                        try
                        {
                            browser2.Navigate(l);
                            while (browser2.ReadyState != WebBrowserReadyState.Complete)
                                System.Windows.Forms.Application.DoEvents();
                            IMDBMediaParser photoparser = new IMDBMediaParser(browser2.Document);
                            if (photoparser.Parse())
                            {

                                try
                                {
                                    // Each photo page is loaded and parsed for its large image
                                    // URL, which WebClient then saves directly.
                                    client.DownloadFile(photoparser.GetBigImage(), fullpath + "\\" + Path.GetFileNameWithoutExtension(filename) + "_fan-art_"
                                                        + count.ToString() + Path.GetExtension(photoparser.GetBigImage()));
                                    count++;
                                }
                                catch (Exception ex)
                                {
                                }

                            }
                            photoparser = null;

                        }
                        catch (Exception ex)
                        {
                        }

                    }               // End foreach PhotoList
                }
                Fanparser = null;
            }
            catch (Exception ex)
            {
            }
            // Reached even after errors, because every catch above swallows its exception.
            client.Dispose();

        }



        /// <summary>
        /// Tags one file from MyMovies and returns its status text. It returns "OK-POPULAR" after a
        /// saved tag and "ERROR" when the tag write fails. It returns "NO MATCH" when popular
        /// titles are off, no single or chosen link exists, or the title page cannot be opened or
        /// parsed.
        /// </summary>
        private string tag_file_MyMovies(string filealias, string filename, string filepath, DbConnection cnn, MyMoviesBrowser mymovies_browser)
        {
            bool found_episode_data = false;
            string message = "NO MATCH";
            // The alias base name both feeds the search and serves as the title when Use Filename
            // as Title is chosen.
            string originaltitle = Path.GetFileNameWithoutExtension(filealias);

            // The tag is saved next to the media file with the same base name and a .TAG
            // extension.
            string ftag = filepath + '\\' + Path.GetFileNameWithoutExtension(filename) + ".TAG";

            // search MyMovies and load the data to the html element

            string cleanname = TitleString.Cleanup(originaltitle);
            // With TV search on, a recognised episode pattern replaces cleanname with the show
            // name part returned in results[2].
            if (ck_tvseries.Checked)
            {
                string[] results = TitleString.IdentifyShowEpisode(cleanname);
                if (results != null)
                {
                    found_episode_data = true;
                    string episode = results[0];
                    string season = results[1];
                    cleanname = results[2];
                }
            }

            // Both branches run the same popular-title search for cleanname; the search result
            // page is left in browser2 for the parser below.
            if (found_episode_data)
            {
                mymovies_browser.Browse(cleanname, true); // Search for popular titles

            }
            else
            {
                mymovies_browser.Browse(cleanname, true); // Search for popular Movie titles
            }

            // Now we need to parse the results, check if there is a movie listed
            if (ck_popular.Checked)       // Only use popular titles if this option is checked
            {
                string movielink = "";
                // Works only while ck_popular is checked; otherwise nothing is parsed and the file
                // stays "NO MATCH".
                MyMoviesSearchParser mymovies_searchparser = new MyMoviesSearchParser(browser2.Document);
                if (mymovies_searchparser.Parse())
                {
                    string[] links = mymovies_searchparser.GetLinks();
                    // A single result is taken automatically. With several results, the user is
                    // asked only when Ask for Title Choices is ticked; otherwise movielink stays
                    // empty and the file is skipped.
                    if (links.Count() == 1)
                    {
                        movielink = links[0];
                    }
                    else if (ck_choices.Checked)
                    {
                        // Launch user interface to choose from available titles in links
                        ChoiceForm choiceform = new ChoiceForm(mymovies_searchparser.GetTitles(), mymovies_searchparser.GetLinks());
                        // Cancelling the dialog leaves movielink empty, so the file ends as "NO
                        // MATCH".
                        if (choiceform.ShowDialog() == DialogResult.OK)
                        {
                            movielink = choiceform.url;
                        }
                        choiceform.Dispose();
                    }


                    // Open URL
                    if (movielink != "") 
                    {
                        // Loads the chosen title page into browser2 so MyMoviesParser can read it.
                        if (mymovies_browser.Browse(movielink, false))
                        {
                            // Parse page and save data
                            // MyMovies html-parsing object instance
                            MyMoviesParser mymovies_parser = new MyMoviesParser(browser2.Document);
                            // A failed parse keeps "NO MATCH", so no tag file is written.
                            if (mymovies_parser.Parse())
                                message = "OK-POPULAR";

                            // Folder.jpg is written only after the tag is saved, and is skipped
                            // when the write fails.
                            if (message != "NO MATCH")
                            {
                                // Save file
                                if (SaveTag(mymovies_parser, string_encoding, ftag, originaltitle))
                                {
                                    // Save Folder.jpg
                                    if (ck_savefolderjpg.Checked)
                                        SaveFolderImage(Path.GetDirectoryName(ftag), mymovies_parser.GetCover());
                                }
                                else
                                    message = "ERROR";
                            }
                        }
                    }
                }
            }


            return message;
        }



        /// <summary>
        /// Tags one file from IMDb and returns "OK", "OK-POPULAR", "NO MATCH" or "ERROR". It opens
        /// a title directly when possible, falls back to the search result list when popular titles
        /// are on, and follows episode lists to find a specific episode.
        /// </summary>
        private string tag_file_IMDB(string filealias, string filename, string filepath, DbConnection cnn, IMDBBrowser imdb_browser)
        {
            bool found_episode_data = false;
            string season = "";
            string episode = "";
            string message = "NO MATCH";
            string ttlink;
            bool succesfull_open;

            // file to save tag

            string originaltitle = Path.GetFileNameWithoutExtension(filealias);

            string ftag = filepath + '\\' + Path.GetFileNameWithoutExtension(filename) + ".TAG";

            // search IMDb and load the data to the html element

            string cleanname = TitleString.Cleanup(originaltitle);
            // season and episode stay empty strings unless TV search is on and IdentifyShowEpisode
            // recognises the name.
            if(ck_tvseries.Checked)
            {
                string[] results = TitleString.IdentifyShowEpisode(cleanname);
                if (results != null)
                {
                    found_episode_data = true;
                    // results holds season, episode, then the show name with the episode part
                    // removed.
                    season = results[0];
                    episode = results[1];
                    cleanname = results[2];
                }
            }

            if (found_episode_data)
            {
                // A cached episode URL for the show, season and episode pair is tried first; an
                // empty result falls back to a popular-title search on the show name.
                ttlink = GetEpisodeUrlFromDB(cnn, cleanname, season, episode);

                if (ttlink != "")
                    succesfull_open = imdb_browser.Browse(ttlink, false);
                else
                    succesfull_open = imdb_browser.Browse(cleanname, true);
                
            }
            else
            {
                succesfull_open = imdb_browser.Browse(cleanname, true);       // Search for popular titles
            }

            // A successful open leaves a title page in browser2. A failed one is treated below as
            // a search result list, used only when popular titles are on.
            if (succesfull_open)
            {
                IMDBParser imdbparser = new IMDBParser(browser2.Document);
                imdbparser.Parse();

                // A series page lists episode pages. Each page whose list yields a URL for the
                // season and episode re-navigates and re-parses, so the last matching page decides
                // the data saved. If none match, the message stays "NO MATCH" and nothing is
                // written.
                if (imdbparser.GetLinkToEpisodeList() != null)
                {
                    foreach (string linktopage in imdbparser.GetLinkToEpisodeList())
                    {
                        // cnn lets GetEpisodeList read from or fill the shows cache.
                        IMDBEpisodeListParser episodeparser = imdb_browser.GetEpisodeList(cnn, cleanname, linktopage);  // Method will automatically identify whether or not to download or load episode data from db

                        if(episodeparser != null)
                        {
                            ttlink = episodeparser.FindEpisodeUrl(season, episode);
                            if (ttlink != "")
                            {
                                succesfull_open = imdb_browser.Browse(ttlink, false);
                                imdbparser = new IMDBParser(browser2.Document);
                                imdbparser.Parse();
                                message = "OK";
                            }

                        }
                    }
                }
                else
                {
                    // A page without an episode list is saved as it stands.
                    message = "OK";
                }

                
                if (message == "OK-POPULAR" || message == "OK")
                {
                    // Save file

                    if (SaveTag(imdbparser, string_encoding, ftag, originaltitle ))
                    {
                        // Save Folder.jpg
                        if (ck_savefolderjpg.Checked)
                            SaveFolderImage(Path.GetDirectoryName(ftag), imdbparser.GetCover());

                        if (ck_fanart.Checked)
                            DownloadFanArt(imdbparser, filepath, filename);
                    }
                    else
                        message = "ERROR";

                }

            }
            else if (ck_popular.Checked)        // if the search returns a multiple search page
            {
                string movielink = "";
                // Reached when the direct open failed and Use Popular Titles is checked; browser2
                // still holds the page from that attempt.
                IMDBSearchParser imdbsearchparser = new IMDBSearchParser(browser2.Document);
                if (imdbsearchparser.Parse())
                {
                    string[] links = imdbsearchparser.GetLinks();
                    // One link is used directly. Several need Ask for Title Choices, otherwise
                    // movielink stays empty and the file stays "NO MATCH".
                    if (links.Count() == 1)
                    {
                        movielink = links[0];
                    }
                    else if (ck_choices.Checked)
                    {
                        // Launch user interface to choose from available titles in links
                        ChoiceForm choiceform = new ChoiceForm(imdbsearchparser.GetTitles(), imdbsearchparser.GetLinks());
                        if (choiceform.ShowDialog() == DialogResult.OK)
                        {
                            movielink = choiceform.url;
                        }
                        choiceform.Dispose();
                    }


                    // Open URL
                    if (movielink != "")
                    {
                        if (imdb_browser.Browse(movielink, false))
                        {
                            // Parse page and save data
                            // IMDB html-parsing object instance
                            IMDBParser imdbparser = new IMDBParser(browser2.Document);
                            imdbparser.Parse();

                            // Same episode resolution as the direct path, but success is reported
                            // as "OK-POPULAR" to show the title came from the search list.
                            if (imdbparser.GetLinkToEpisodeList() != null)
                            {
                                foreach (string linktopage in imdbparser.GetLinkToEpisodeList())
                                {
                                    IMDBEpisodeListParser episodeparser = imdb_browser.GetEpisodeList(cnn, cleanname, linktopage);  // Method will automatically identify whether or not to download or load episode data from db

                                    if (episodeparser != null)
                                    {
                                        ttlink = episodeparser.FindEpisodeUrl(season, episode);
                                        if (ttlink != "")
                                        {
                                            succesfull_open = imdb_browser.Browse(ttlink, false);
                                            imdbparser = new IMDBParser(browser2.Document);
                                            imdbparser.Parse();
                                            message = "OK-POPULAR";
                                        }

                                    }
                                }
                            }
                            else
                            {
                                message = "OK-POPULAR";
                            }

                            // Folder.jpg and fan-art are fetched only after the tag file is
                            // written.
                            if (message != "NO MATCH")
                            {
                                // Save file
                                if (SaveTag(imdbparser, string_encoding, ftag, originaltitle))
                                {
                                    // Save Folder.jpg
                                    if (ck_savefolderjpg.Checked)
                                        SaveFolderImage(Path.GetDirectoryName(ftag), imdbparser.GetCover());

                                    if (ck_fanart.Checked)
                                        DownloadFanArt(imdbparser, filepath, filename);
                                }
                                else
                                    message = "ERROR";
                            }
                        }
                    }
                }
            }



            return message;
        }

		/*
		 * Tag the files of the specified folder
		 */
		void bt_tag_Click(object sender, EventArgs e)
		{

            // IMDB browser object
            IMDBBrowser imdb_browser = new IMDBBrowser(browser2);

            // MyMovies browser object
            MyMoviesBrowser mymovies_browser = new MyMoviesBrowser(browser2);

            // The same button starts and stops tagging. While a run is active, a click only sets
            // halt_tagging, and the running loop notices it at its next entry.
            if ( processing )
            {
                halt_tagging = true ;
                toolStripStatusLabel.Text = "Stopping";
                return;
            }

            toolStripStatusLabel.Text = "Working";
            // Saves every option's Enabled state and disables them, so settings read by SaveTag
            // and the tag_file methods cannot change mid-run.
            disableOptions();

            // bt_tag is enabled only after a scan finds files, so the list has at least one row
            // when the status cells are checked below.
            int count = lsv_batchlist.Items.Count;
            processing = true;
            bt_tag.Text = "Stop Tagging";

            int i, counter;
            string message;

            // Remove messages if there is anything in the search column
            if ( lsv_batchlist.Items[0].SubItems[1].Text != "")
            {
                // Status cells from an earlier run are cleared and the title counter reset to 0.
                for (i = 0; i < count; i++)
                    lsv_batchlist.Items[i].SubItems[1].Text = "";
                this.Text = "Batch Tag - " + selectedpath  + " 0/" + count;
            }

            counter = 0;
            // One SQLite connection serves the whole run for episode lookups, and the finally
            // block closes it.
            DbConnection cnn = new SQLiteConnection("Data Source=" + db3file);
            cnn.Open();
            try
            {
                foreach (ListViewItem item in lsv_batchlist.Items)
                {
                    // Stopping leaves the remaining rows without status and keeps the tags already
                    // written.
                    if (halt_tagging == true)
                        break;

                    // initialize message = string shown in second column of lsv_batchlist
                    message = "";

                    EditedFile newfile = (EditedFile)item.Tag;

                    if (radioSearch.Checked)        // Internet search
                    {
                        // When both sources are enabled, both run, and the MyMovies result
                        // replaces the IMDb status shown for the row.
                        if(enabled_imdb)
                            message = tag_file_IMDB(newfile.alias, newfile.name, newfile.path, cnn, imdb_browser);

                        if (enabled_mymovies)
                            message = tag_file_MyMovies(newfile.alias, newfile.name, newfile.path, cnn, mymovies_browser);

                        // Waits half a second after every internet lookup, whatever its result.
                        System.Threading.Thread.Sleep(500);   // avoid flooding the remote server
                    }
                    else // when using local NFO
                    {
                        // NFO mode reads the sibling .NFO file instead of using the network.
                        message = nfo_import(newfile.name, string_encoding, newfile.path);
                    }

                    // counter follows the foreach order over the same collection, so it indexes
                    // the row being processed.
                    lsv_batchlist.Items[counter].SubItems[1].Text = message;
                    counter++;

                    this.Text = "Batch Tag - " + selectedpath + " " + counter + "/" + count;
                    newfile = null;
                    // Pumping messages here lets the Stop click and repaints get through between
                    // files.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            finally
            {
                // Runs on normal end, stop, or an exception, so the form always returns to its
                // idle state with options restored.
                cnn.Close();
                processing = false;
                halt_tagging = false;
                enableOptions();
                bt_tag.Text = "Tag Files";
                toolStripStatusLabel.Text = "Ready";
            }
        }

        /// <summary>
        /// Looks up a cached episode URL in the shows table; returns an empty string when no row
        /// matches.
        /// </summary>
        private string GetEpisodeUrlFromDB(DbConnection cnn, string tv_show, string season, string episode)
        {
            string episode_url = "";

            DbCommand cmd = cnn.CreateCommand();

            // Now retrieve from database the episode link, if any
            string episode_identifier = season + "," + episode;

            // The key joins season and episode with a comma, for example season "2" and episode
            // "5" give "2,5"; a null show name is matched as an empty string.
            cmd.CommandText = "SELECT url FROM shows WHERE name=@name AND season_episode=@season_episode;";
            DbParameter name_param = cmd.CreateParameter();
            name_param.ParameterName = "@name";
            name_param.Value = tv_show ?? "";
            cmd.Parameters.Add(name_param);
            DbParameter episode_param = cmd.CreateParameter();
            episode_param.ParameterName = "@season_episode";
            episode_param.Value = episode_identifier;
            cmd.Parameters.Add(episode_param);
            DbDataReader read = cmd.ExecuteReader();

            // If several rows match, the last one read wins.
            while (read.Read())
            {
                episode_url = (string)read[0];
            }
            if (read != null) read.Close();
            cmd.Dispose();

            return episode_url;
        }

        // Browser navigating functions ==> progress bar

        private void browser2_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Each navigation restarts the bar at 0. Navigated adds 80 and DocumentCompleted adds
            // 10, so a page goes 10, 90, 100 against the default maximum of 100.
            ProgressBar2.Visible = true;
            ProgressBar2.Value = 0;
            ProgressBar2.Minimum = 0;
            ProgressBar2.Step = 10;
            ProgressBar2.PerformStep();
        }

        private void browser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ProgressBar2.Step = 10;
            ProgressBar2.PerformStep();
            // The bar is hidden once the document has loaded, until the next navigation shows it
            // again.
            ProgressBar2.Visible = false;
        }

        private void browser2_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            ProgressBar2.Step = 80;
            ProgressBar2.PerformStep();
        }

        void FormBatch_Load(object sender, System.EventArgs e)
        {
			try
			{
                // The database lives in a brivinor folder under the user's roaming application
                // data, created on first use.
                string myProfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "brivinor");
                if (!Directory.Exists(myProfile)) Directory.CreateDirectory(myProfile);
                db3file = Path.Combine(myProfile, "brivinor.db3");

				// The shows table is created only together with a new file; an existing file is
				// used as is.
				if(!File.Exists(db3file))
				{
					SQLiteConnection.CreateFile(db3file);
					
					using( DbConnection cnn = new SQLiteConnection("Data Source=" + db3file))
	                {
	                	cnn.Open();
						
		                using(DbCommand cmd = cnn.CreateCommand())
		                {
		                    // The name and season_episode columns are the keys that
		                    // GetEpisodeUrlFromDB queries; url holds the episode page address.
		                    cmd.CommandText = "CREATE TABLE shows(id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, season_episode TEXT, url TEXT);";
		                    cmd.ExecuteNonQuery();				
		                }
		                
		                cnn.Close();	
	                }
				}			
			}
			catch(Exception ex)
			{
				// Errors are shown but not rethrown, so the form still opens; db3file may still be
				// null if the failure came before it was set.
				MessageBox.Show(ex.Message, "Error!");
			}
        }

        /*
         * This procedure manages the Popular Titles checkbox: either is checked or unchecked
         * Used boolean variable popular to infer if the user checked or unchecked the checkbox
         * Checking the checkbox, enables the choices to the user.
         */
        void ck_popular_CheckedChanged(object sender, EventArgs e)
        {
            // Relies on each event being a flip of the box. Unchecking also clears and disables
            // Ask for Title Choices, so no dialog appears without popular titles.
            if (popular == false)
            {
                popular = true;
                ck_choices.Enabled = true;
            }
            else
            {
                popular = false;
                ck_choices.Checked = false;
                ck_choices.Enabled = false;
            }
        }

        void FormBatch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the tagging loop is running; the user must press Stop
            // first.
            if (processing)
            {
                MessageBox.Show("Stop tagging process before closing window");
                e.Cancel = true;
            }
        }

        void ck_overwrite_CheckedChanged(object sender, EventArgs e)
        {
            ReloadFileList();
        }

        void ck_subfolders_CheckedChanged(object sender, EventArgs e)
        {
            ReloadFileList();
        }

        /*
         * This routine is called by the ck_overwrite_CheckedChanged and
         * ck_subfolders_CheckedChanged routines.
         * It massages the data to call FillFileList() and check the return value,
         * then update the GUI elements accordingly.
         */
        private void ReloadFileList()
        {            
            // Does nothing until a folder has been chosen. A result of zero or less, including the
            // -1 error, shows "0/0" and disables tagging.
            if ( selectedpath != null )
            {
                int res = FillFileList( selectedpath );
                if ( res > 0 )
                {
                    this.Text = "Batch Tag - " + selectedpath + " 0/" + res ;
                    bt_tag.Enabled = true;
                }
                else
                {
                    this.Text = "Batch Tag - " + selectedpath + " 0/0" ;
                    bt_tag.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enables or disables the three controls that can start a rescan.
        /// </summary>
        void AllowReload(bool val)
        {
            ck_overwrite.Enabled = val;
            ck_subfolders.Enabled = val;
            bt_browse2.Enabled = val;
        }
        /// <summary>
        /// Fires on both check and uncheck, because choosing Internet Search unchecks Import NFO in
        /// the same group box.
        /// </summary>
        void radioImport_CheckedChanged(object sender, EventArgs e)
        {
            if (radioImport.Checked)
            {
                ck_useTBN.Enabled = true;
                ck_popular.Enabled = false;
                ck_choices.Enabled = false;
                ck_tvseries.Enabled = false;
                // NFO import cannot download art, so these boxes are cleared as well as disabled.
                ck_fanart.Checked = false;
                ck_fanart.Enabled = false;
                ck_savefolderjpg.Checked = false;
                ck_savefolderjpg.Enabled = false;
            }
            else
            {
                ck_useTBN.Enabled = false;
                ck_popular.Enabled = true;
                // Ask for Title Choices comes back only when popular titles are ticked, matching
                // ck_popular_CheckedChanged.
                if (ck_popular.Checked) ck_choices.Enabled = true;
                ck_tvseries.Enabled = true;
                ck_fanart.Enabled = true;
                ck_savefolderjpg.Enabled = true;
            }
        }

        /// <summary>
        /// Takes the snapshot restored by enableOptions; calling it twice without a restore in
        /// between would record the disabled states.
        /// </summary>
        private void disableOptions()
        {
            enabled_searchsub = ck_subfolders.Enabled;
            enabled_includetagged = ck_overwrite.Enabled;
            enabled_netsearch = radioSearch.Enabled;
            enabled_importnfo = radioImport.Enabled;
            enabled_populartitles = ck_popular.Enabled;
            enabled_askchoices = ck_choices.Enabled;
            enabled_searchtv = ck_tvseries.Enabled;
            enabled_usetbn = ck_useTBN.Enabled;
            enabled_saveimage = ck_saveimage.Enabled;
            enabled_titleoptions = ck_titleoptions.Enabled;
            enabled_usefilename = radio_usefilename.Enabled;
            enabled_originaltitle = radio_originaltitle.Enabled;
            enabled_fanart = ck_fanart.Enabled;
            enabled_savefolderjpg = ck_savefolderjpg.Enabled;
            enabled_ck_savegenre = ck_savegenre.Enabled;
            enabled_radio_savegenre = radio_savegenre.Enabled;
            enabled_radio_savegenretoall = radio_savegenretoall.Enabled;
            enabled_tb_genre = tb_genre.Enabled;
            enabled_ck_ImageOverride = ck_ImageOverride.Enabled;
            enabled_picture2 = picture2.Enabled;

            ck_subfolders.Enabled = false;
            ck_overwrite.Enabled = false;
            radioSearch.Enabled = false;
            radioImport.Enabled = false;
            ck_popular.Enabled = false;
            ck_choices.Enabled = false;
            ck_tvseries.Enabled = false;
            ck_useTBN.Enabled = false;
            ck_saveimage.Enabled = false;
            ck_savegenre.Enabled = false;
            ck_titleoptions.Enabled = false;
            radio_usefilename.Enabled = false;
            radio_originaltitle.Enabled = false;
            ck_fanart.Enabled = false;
            ck_savefolderjpg.Enabled = false;
            ck_savegenre.Enabled = false;
            radio_savegenre.Enabled = false;
            radio_savegenretoall.Enabled = false;
            tb_genre.Enabled = false;
            ck_ImageOverride.Enabled = false;
            picture2.Enabled = false;
            // The browse button is disabled but not snapshotted; enableOptions re-enables it
            // unconditionally.
            bt_browse2.Enabled = false;

        }

        /// <summary>
        /// Restores the snapshot from disableOptions, so controls disabled before the run stay
        /// disabled.
        /// </summary>
        private void enableOptions()
        {
            ck_subfolders.Enabled = enabled_searchsub;
            ck_overwrite.Enabled = enabled_includetagged;
            radioSearch.Enabled = enabled_netsearch;
            radioImport.Enabled = enabled_importnfo;
            ck_popular.Enabled = enabled_populartitles;
            ck_choices.Enabled = enabled_askchoices;
            ck_tvseries.Enabled = enabled_searchtv;
            ck_useTBN.Enabled = enabled_usetbn;
            ck_saveimage.Enabled = enabled_saveimage;
            ck_titleoptions.Enabled = enabled_titleoptions;
            radio_usefilename.Enabled = enabled_usefilename;
            radio_originaltitle.Enabled = enabled_originaltitle;
            ck_fanart.Enabled = enabled_fanart;
            ck_savefolderjpg.Enabled = enabled_savefolderjpg;
            ck_savegenre.Enabled = enabled_ck_savegenre;
            radio_savegenre.Enabled = enabled_radio_savegenre;
            radio_savegenretoall.Enabled = enabled_radio_savegenretoall;
            tb_genre.Enabled = enabled_tb_genre;
            ck_ImageOverride.Enabled = enabled_ck_ImageOverride;
            picture2.Enabled = enabled_picture2;
            bt_browse2.Enabled = true;
        }

        void ck_titleoptions_CheckedChanged(object sender, EventArgs e)
        {
            if (ck_titleoptions.Checked)
            {
                radio_originaltitle.Enabled = true;
                // Turning the options on selects Prefer Original Title by default.
                radio_originaltitle.Checked = true;
                radio_usefilename.Enabled = true;
            }
            else
            {
                radio_originaltitle.Enabled = false;
                radio_usefilename.Enabled = false;
                radio_originaltitle.Checked = false;
                radio_usefilename.Checked = false;
            }
        }

        /// <summary>
        /// Driven by override_genre, not by Checked. Enabling clears the custom text and selects
        /// Save First Genre Only, and disabling clears both radios so SaveTag keeps the full parsed
        /// genre list.
        /// </summary>
        void ck_savegenre_CheckedChanged(object sender, EventArgs e)
        {
            if (override_genre == false)
            {
                override_genre = true;
                radio_savegenre.Enabled = true;
                radio_savegenretoall.Enabled = true;
                tb_genre.Text = "";
                tb_genre.Enabled = true;
                radio_savegenre.Checked = true;
            }
            else
            {
                override_genre = false;
                radio_savegenre.Checked = false;
                radio_savegenretoall.Checked = false;
                radio_savegenre.Enabled = false;
                radio_savegenretoall.Enabled = false;
                tb_genre.Text = "";
                tb_genre.Enabled = false;

            }


        }

        /// <summary>
        /// Nothing to do here; SaveTag reads this radio's state directly.
        /// </summary>
        void radio_savegenretoall_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Nothing to do here; SaveTag reads this radio's state directly.
        /// </summary>
        void radio_savegenre_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unchecking discards the pasted image as well as the preview, so a later re-check starts
        /// with no override image.
        /// </summary>
        void ck_ImageOverride_CheckedChanged(object sender, EventArgs e)
        {
            if (ck_ImageOverride.Checked)
            {
                picture2.Enabled = true;
            }
            else
            {
                picture2.Enabled = false;
                Img = null;
                picture2.Image = null;
            }
        }

        /// <summary>
        /// Unchecking Save Image also unchecks Ovveride Image, whose handler then clears the static
        /// Img.
        /// </summary>
        void ck_saveimage_CheckedChanged(object sender, EventArgs e)
        {
            if (ck_saveimage.Checked)
            {
                ck_ImageOverride.Enabled = true;
            }
            else
            {
                ck_ImageOverride.Checked = false;
                ck_ImageOverride.Enabled = false;
            }
        }
        /// <summary>
        /// Does nothing unless the clipboard holds a bitmap.
        /// </summary>
        void pasteMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap))
            {
                Object obj = Clipboard.GetDataObject().GetData(DataFormats.Bitmap);
                if (obj != null)
                {
                    picture2.Image = (System.Drawing.Image)obj;
                    MemoryStream stream = new MemoryStream();
                    // The bitmap is re-encoded as JPEG in memory, so Img always holds JPEG bytes
                    // whatever format was pasted.
                    picture2.Image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    stream.Flush();
                    // Rewinds to the start so the whole encoded image is copied into Img.
                    stream.Seek(0, SeekOrigin.Begin);
                    Img = new byte[stream.Length];
                    stream.Read(Img, 0, (int)stream.Length);
                    stream.Flush();
                    stream.Close();
                    stream.Dispose();
                }

            }
        }
        /// <summary>
        /// Removes both the preview and the stored bytes; the override checkbox stays as it is.
        /// </summary>
        void clearMenuItem_Click(object sender, EventArgs e)
        {
            Img = null;
            picture2.Image = null;
        }
    }
}
