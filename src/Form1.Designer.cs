namespace brivinor
{
	partial class Form1
	{
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.WebBrowser browser;
		private System.Windows.Forms.Button bt_search;
		private System.Windows.Forms.TextBox tb_search;
		private System.Windows.Forms.Button bt_fill;
		private System.Windows.Forms.ListBox lsb_files;
		private System.Windows.Forms.TextBox tb_cast;
		private System.Windows.Forms.TextBox tb_title;
		private System.Windows.Forms.Label lb_genre;
		private System.Windows.Forms.TextBox tb_genre;
		private System.Windows.Forms.Label lb_director;
		private System.Windows.Forms.TextBox tb_director;
		private System.Windows.Forms.Label lb_cast;
		private System.Windows.Forms.Label lb_title;
		private System.Windows.Forms.Label lb_year;
		private System.Windows.Forms.TextBox tb_year;
		private System.Windows.Forms.ComboBox cb_rating;
		private System.Windows.Forms.Label lb_rating;
		private System.Windows.Forms.Label lb_plot;
		private System.Windows.Forms.TextBox tb_plot;
		private System.Windows.Forms.Label lb_picture;
		private System.Windows.Forms.PictureBox picture;
		private System.Windows.Forms.Button bt_browse;
		private System.Windows.Forms.Button bt_clear;
		private System.Windows.Forms.Button bt_save;
		private System.Windows.Forms.ToolStripProgressBar ProgressBar;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ContextMenuStrip picMenu;
		private System.Windows.Forms.ToolStripMenuItem pasteImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearImageToolStripMenuItem;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem MenuFile;
		private System.Windows.Forms.ToolStripMenuItem quitMenuFile;
		private System.Windows.Forms.ToolStripMenuItem MenuOptions;
		private System.Windows.Forms.ToolStripMenuItem excludeTaggedFileMenuOptions;
		private System.Windows.Forms.Button bt_back;
		private System.Windows.Forms.ToolStripMenuItem batchTaggingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearDBToolStripMenuItem;
		private System.Windows.Forms.Label lb_image;
		private System.Windows.Forms.Button bt_google;
		private System.Windows.Forms.ToolStripMenuItem subfoldersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Button bt_nfo;
		private System.Windows.Forms.ToolStripMenuItem loadNFOFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadTBNImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem imageOptionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveFolderjpgToolStripMenuItem;
		private System.Windows.Forms.Button bt_fanart;
		private System.Windows.Forms.ToolStripMenuItem enableFanArtDownloadToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveBigFolderjpgToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem taggingOptionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem titleOptionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem preferOriginalTitleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem useFilenameAsTitleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveImageMenuOptions;
		private System.Windows.Forms.ToolStripMenuItem searchProvidersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem iMDBcomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem myMoviesitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem encodingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem UTF8MenuItem;
		private System.Windows.Forms.ToolStripMenuItem ANSIMenuItem;
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.ProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.bt_save = new System.Windows.Forms.Button();
			this.bt_clear = new System.Windows.Forms.Button();
			this.bt_browse = new System.Windows.Forms.Button();
			this.lb_picture = new System.Windows.Forms.Label();
			this.picture = new System.Windows.Forms.PictureBox();
			this.picMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pasteImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lb_plot = new System.Windows.Forms.Label();
			this.tb_plot = new System.Windows.Forms.TextBox();
			this.lb_rating = new System.Windows.Forms.Label();
			this.cb_rating = new System.Windows.Forms.ComboBox();
			this.lb_year = new System.Windows.Forms.Label();
			this.tb_year = new System.Windows.Forms.TextBox();
			this.lb_genre = new System.Windows.Forms.Label();
			this.tb_genre = new System.Windows.Forms.TextBox();
			this.lb_director = new System.Windows.Forms.Label();
			this.tb_director = new System.Windows.Forms.TextBox();
			this.lb_cast = new System.Windows.Forms.Label();
			this.lb_title = new System.Windows.Forms.Label();
			this.tb_cast = new System.Windows.Forms.TextBox();
			this.tb_title = new System.Windows.Forms.TextBox();
			this.lsb_files = new System.Windows.Forms.ListBox();
			this.bt_fill = new System.Windows.Forms.Button();
			this.browser = new System.Windows.Forms.WebBrowser();
			this.bt_search = new System.Windows.Forms.Button();
			this.tb_search = new System.Windows.Forms.TextBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.bt_fanart = new System.Windows.Forms.Button();
			this.bt_nfo = new System.Windows.Forms.Button();
			this.lb_image = new System.Windows.Forms.Label();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.bt_google = new System.Windows.Forms.Button();
			this.bt_back = new System.Windows.Forms.Button();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.batchTaggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.quitMenuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.excludeTaggedFileMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.subfoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imageOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFolderjpgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveBigFolderjpgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.enableFanArtDownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadNFOFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadTBNImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.taggingOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.titleOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.preferOriginalTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.useFilenameAsTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveImageMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.encodingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.UTF8MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ANSIMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.searchProvidersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.iMDBcomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myMoviesitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			this.picMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.ProgressBar,
									this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 562);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(931, 22);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// ProgressBar
			// 
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(100, 16);
			this.ProgressBar.Visible = false;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(39, 17);
			this.toolStripStatusLabel1.Text = "Ready";
			// 
			// bt_save
			// 
			this.bt_save.Enabled = false;
			this.bt_save.Location = new System.Drawing.Point(374, 473);
			this.bt_save.Name = "bt_save";
			this.bt_save.Size = new System.Drawing.Size(75, 23);
			this.bt_save.TabIndex = 9;
			this.bt_save.Text = "Save Tags";
			this.bt_save.UseVisualStyleBackColor = true;
			this.bt_save.Click += new System.EventHandler(this.Bt_saveClick);
			// 
			// bt_clear
			// 
			this.bt_clear.Location = new System.Drawing.Point(15, 473);
			this.bt_clear.Name = "bt_clear";
			this.bt_clear.Size = new System.Drawing.Size(75, 23);
			this.bt_clear.TabIndex = 10;
			this.bt_clear.Text = "Clear Tags";
			this.bt_clear.UseVisualStyleBackColor = true;
			this.bt_clear.Click += new System.EventHandler(this.Bt_clearClick);
			// 
			// bt_browse
			// 
			this.bt_browse.Location = new System.Drawing.Point(358, 123);
			this.bt_browse.Name = "bt_browse";
			this.bt_browse.Size = new System.Drawing.Size(91, 23);
			this.bt_browse.TabIndex = 0;
			this.bt_browse.Text = "Browse Folders";
			this.bt_browse.UseVisualStyleBackColor = true;
			this.bt_browse.Click += new System.EventHandler(this.bt_browseClick);
			// 
			// lb_picture
			// 
			this.lb_picture.AutoSize = true;
			this.lb_picture.Location = new System.Drawing.Point(12, 141);
			this.lb_picture.Name = "lb_picture";
			this.lb_picture.Size = new System.Drawing.Size(40, 13);
			this.lb_picture.TabIndex = 16;
			this.lb_picture.Text = "Picture";
			// 
			// picture
			// 
			this.picture.BackColor = System.Drawing.Color.Black;
			this.picture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picture.ContextMenuStrip = this.picMenu;
			this.picture.Location = new System.Drawing.Point(13, 160);
			this.picture.Name = "picture";
			this.picture.Size = new System.Drawing.Size(117, 134);
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picture.TabIndex = 15;
			this.picture.TabStop = false;
			this.picture.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.PictureLoadCompleted);
			// 
			// picMenu
			// 
			this.picMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.pasteImageToolStripMenuItem,
									this.clearImageToolStripMenuItem});
			this.picMenu.Name = "picMenu";
			this.picMenu.Size = new System.Drawing.Size(139, 48);
			// 
			// pasteImageToolStripMenuItem
			// 
			this.pasteImageToolStripMenuItem.Name = "pasteImageToolStripMenuItem";
			this.pasteImageToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
			this.pasteImageToolStripMenuItem.Text = "Paste Image";
			this.pasteImageToolStripMenuItem.Click += new System.EventHandler(this.PasteImageToolStripMenuItemClick);
			// 
			// clearImageToolStripMenuItem
			// 
			this.clearImageToolStripMenuItem.Name = "clearImageToolStripMenuItem";
			this.clearImageToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
			this.clearImageToolStripMenuItem.Text = "Clear Image";
			this.clearImageToolStripMenuItem.Click += new System.EventHandler(this.ClearImageToolStripMenuItemClick);
			// 
			// lb_plot
			// 
			this.lb_plot.AutoSize = true;
			this.lb_plot.Location = new System.Drawing.Point(12, 348);
			this.lb_plot.Name = "lb_plot";
			this.lb_plot.Size = new System.Drawing.Size(25, 13);
			this.lb_plot.TabIndex = 14;
			this.lb_plot.Text = "Plot";
			// 
			// tb_plot
			// 
			this.tb_plot.Location = new System.Drawing.Point(12, 364);
			this.tb_plot.Multiline = true;
			this.tb_plot.Name = "tb_plot";
			this.tb_plot.Size = new System.Drawing.Size(437, 103);
			this.tb_plot.TabIndex = 8;
			this.tb_plot.TextChanged += new System.EventHandler(this.Tb_plotTextChanged);
			// 
			// lb_rating
			// 
			this.lb_rating.AutoSize = true;
			this.lb_rating.Location = new System.Drawing.Point(331, 292);
			this.lb_rating.Name = "lb_rating";
			this.lb_rating.Size = new System.Drawing.Size(38, 13);
			this.lb_rating.TabIndex = 12;
			this.lb_rating.Text = "Rating";
			// 
			// cb_rating
			// 
			this.cb_rating.FormattingEnabled = true;
			this.cb_rating.Items.AddRange(new object[] {
									"",
									"G",
									"PG",
									"PG-13",
									"R",
									"NC-17",
									"NR"});
			this.cb_rating.Location = new System.Drawing.Point(375, 288);
			this.cb_rating.Name = "cb_rating";
			this.cb_rating.Size = new System.Drawing.Size(74, 21);
			this.cb_rating.TabIndex = 7;
			this.cb_rating.SelectedIndexChanged += new System.EventHandler(this.Cb_ratingSelectedIndexChanged);
			// 
			// lb_year
			// 
			this.lb_year.AutoSize = true;
			this.lb_year.Location = new System.Drawing.Point(187, 292);
			this.lb_year.Name = "lb_year";
			this.lb_year.Size = new System.Drawing.Size(29, 13);
			this.lb_year.TabIndex = 10;
			this.lb_year.Text = "Year";
			// 
			// tb_year
			// 
			this.tb_year.Location = new System.Drawing.Point(222, 289);
			this.tb_year.MaxLength = 4;
			this.tb_year.Name = "tb_year";
			this.tb_year.Size = new System.Drawing.Size(69, 20);
			this.tb_year.TabIndex = 6;
			this.tb_year.TextChanged += new System.EventHandler(this.Tb_yearTextChanged);
			this.tb_year.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_yearKeyPress);
			// 
			// lb_genre
			// 
			this.lb_genre.AutoSize = true;
			this.lb_genre.Location = new System.Drawing.Point(180, 266);
			this.lb_genre.Name = "lb_genre";
			this.lb_genre.Size = new System.Drawing.Size(36, 13);
			this.lb_genre.TabIndex = 8;
			this.lb_genre.Text = "Genre";
			// 
			// tb_genre
			// 
			this.tb_genre.Location = new System.Drawing.Point(222, 263);
			this.tb_genre.Name = "tb_genre";
			this.tb_genre.Size = new System.Drawing.Size(227, 20);
			this.tb_genre.TabIndex = 5;
			this.tb_genre.TextChanged += new System.EventHandler(this.Tb_genreTextChanged);
			this.tb_genre.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_genreKeyPress);
			// 
			// lb_director
			// 
			this.lb_director.AutoSize = true;
			this.lb_director.Location = new System.Drawing.Point(172, 240);
			this.lb_director.Name = "lb_director";
			this.lb_director.Size = new System.Drawing.Size(44, 13);
			this.lb_director.TabIndex = 6;
			this.lb_director.Text = "Director";
			// 
			// tb_director
			// 
			this.tb_director.Location = new System.Drawing.Point(222, 237);
			this.tb_director.Name = "tb_director";
			this.tb_director.Size = new System.Drawing.Size(227, 20);
			this.tb_director.TabIndex = 4;
			this.tb_director.TextChanged += new System.EventHandler(this.Tb_directorTextChanged);
			this.tb_director.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_directorKeyPress);
			// 
			// lb_cast
			// 
			this.lb_cast.AutoSize = true;
			this.lb_cast.Location = new System.Drawing.Point(188, 201);
			this.lb_cast.Name = "lb_cast";
			this.lb_cast.Size = new System.Drawing.Size(28, 13);
			this.lb_cast.TabIndex = 4;
			this.lb_cast.Text = "Cast";
			// 
			// lb_title
			// 
			this.lb_title.AutoSize = true;
			this.lb_title.Location = new System.Drawing.Point(189, 163);
			this.lb_title.Name = "lb_title";
			this.lb_title.Size = new System.Drawing.Size(27, 13);
			this.lb_title.TabIndex = 3;
			this.lb_title.Text = "Title";
			// 
			// tb_cast
			// 
			this.tb_cast.Location = new System.Drawing.Point(222, 186);
			this.tb_cast.Multiline = true;
			this.tb_cast.Name = "tb_cast";
			this.tb_cast.Size = new System.Drawing.Size(227, 45);
			this.tb_cast.TabIndex = 3;
			this.tb_cast.TextChanged += new System.EventHandler(this.Tb_castTextChanged);
			// 
			// tb_title
			// 
			this.tb_title.Location = new System.Drawing.Point(222, 160);
			this.tb_title.Name = "tb_title";
			this.tb_title.Size = new System.Drawing.Size(227, 20);
			this.tb_title.TabIndex = 2;
			this.tb_title.TextChanged += new System.EventHandler(this.Tb_titleTextChanged);
			this.tb_title.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_titleKeyPress);
			// 
			// lsb_files
			// 
			this.lsb_files.FormattingEnabled = true;
			this.lsb_files.Location = new System.Drawing.Point(12, 9);
			this.lsb_files.Name = "lsb_files";
			this.lsb_files.Size = new System.Drawing.Size(437, 108);
			this.lsb_files.Sorted = true;
			this.lsb_files.TabIndex = 1;
			this.lsb_files.SelectedIndexChanged += new System.EventHandler(this.Lsb_filesSelectedIndexChanged);
			// 
			// bt_fill
			// 
			this.bt_fill.Enabled = false;
			this.bt_fill.Location = new System.Drawing.Point(375, 34);
			this.bt_fill.Name = "bt_fill";
			this.bt_fill.Size = new System.Drawing.Size(75, 23);
			this.bt_fill.TabIndex = 5;
			this.bt_fill.Text = "Form Fill";
			this.bt_fill.UseVisualStyleBackColor = true;
			this.bt_fill.Click += new System.EventHandler(this.Bt_fillClick);
			// 
			// browser
			// 
			this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browser.Location = new System.Drawing.Point(0, 0);
			this.browser.MinimumSize = new System.Drawing.Size(20, 20);
			this.browser.Name = "browser";
			this.browser.Size = new System.Drawing.Size(466, 462);
			this.browser.TabIndex = 6;
			this.browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.BrowserDocumentCompleted);
			this.browser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.BrowserNavigated);
			this.browser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.BrowserNavigating);
			// 
			// bt_search
			// 
			this.bt_search.Location = new System.Drawing.Point(6, 34);
			this.bt_search.Name = "bt_search";
			this.bt_search.Size = new System.Drawing.Size(107, 23);
			this.bt_search.TabIndex = 2;
			this.bt_search.Text = "Search IMDB";
			this.bt_search.UseVisualStyleBackColor = true;
			this.bt_search.Click += new System.EventHandler(this.Bt_searchClick);
			// 
			// tb_search
			// 
			this.tb_search.Location = new System.Drawing.Point(6, 8);
			this.tb_search.Name = "tb_search";
			this.tb_search.Size = new System.Drawing.Size(444, 20);
			this.tb_search.TabIndex = 1;
			this.tb_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_searchKeyPress);
			// 
			// splitContainer1
			// 
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 24);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.bt_fanart);
			this.splitContainer1.Panel1.Controls.Add(this.bt_nfo);
			this.splitContainer1.Panel1.Controls.Add(this.lb_image);
			this.splitContainer1.Panel1.Controls.Add(this.bt_clear);
			this.splitContainer1.Panel1.Controls.Add(this.bt_save);
			this.splitContainer1.Panel1.Controls.Add(this.lb_picture);
			this.splitContainer1.Panel1.Controls.Add(this.lsb_files);
			this.splitContainer1.Panel1.Controls.Add(this.picture);
			this.splitContainer1.Panel1.Controls.Add(this.bt_browse);
			this.splitContainer1.Panel1.Controls.Add(this.lb_plot);
			this.splitContainer1.Panel1.Controls.Add(this.tb_title);
			this.splitContainer1.Panel1.Controls.Add(this.lb_title);
			this.splitContainer1.Panel1.Controls.Add(this.lb_cast);
			this.splitContainer1.Panel1.Controls.Add(this.lb_director);
			this.splitContainer1.Panel1.Controls.Add(this.lb_genre);
			this.splitContainer1.Panel1.Controls.Add(this.lb_year);
			this.splitContainer1.Panel1.Controls.Add(this.lb_rating);
			this.splitContainer1.Panel1.Controls.Add(this.tb_year);
			this.splitContainer1.Panel1.Controls.Add(this.tb_cast);
			this.splitContainer1.Panel1.Controls.Add(this.tb_director);
			this.splitContainer1.Panel1.Controls.Add(this.tb_plot);
			this.splitContainer1.Panel1.Controls.Add(this.tb_genre);
			this.splitContainer1.Panel1.Controls.Add(this.cb_rating);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(931, 538);
			this.splitContainer1.SplitterDistance = 459;
			this.splitContainer1.TabIndex = 3;
			// 
			// bt_fanart
			// 
			this.bt_fanart.Enabled = false;
			this.bt_fanart.Location = new System.Drawing.Point(207, 473);
			this.bt_fanart.Name = "bt_fanart";
			this.bt_fanart.Size = new System.Drawing.Size(80, 23);
			this.bt_fanart.TabIndex = 19;
			this.bt_fanart.Text = "Save Fan Art";
			this.bt_fanart.UseVisualStyleBackColor = true;
			this.bt_fanart.Click += new System.EventHandler(this.Bt_fanartClick);
			// 
			// bt_nfo
			// 
			this.bt_nfo.Enabled = false;
			this.bt_nfo.Location = new System.Drawing.Point(293, 473);
			this.bt_nfo.Name = "bt_nfo";
			this.bt_nfo.Size = new System.Drawing.Size(75, 23);
			this.bt_nfo.TabIndex = 18;
			this.bt_nfo.Text = "Load NFO";
			this.bt_nfo.UseVisualStyleBackColor = true;
			this.bt_nfo.Click += new System.EventHandler(this.Bt_nfoClick);
			// 
			// lb_image
			// 
			this.lb_image.AutoSize = true;
			this.lb_image.Location = new System.Drawing.Point(15, 301);
			this.lb_image.Name = "lb_image";
			this.lb_image.Size = new System.Drawing.Size(0, 13);
			this.lb_image.TabIndex = 17;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.bt_google);
			this.splitContainer2.Panel1.Controls.Add(this.bt_back);
			this.splitContainer2.Panel1.Controls.Add(this.tb_search);
			this.splitContainer2.Panel1.Controls.Add(this.bt_search);
			this.splitContainer2.Panel1.Controls.Add(this.bt_fill);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.browser);
			this.splitContainer2.Size = new System.Drawing.Size(466, 536);
			this.splitContainer2.SplitterDistance = 70;
			this.splitContainer2.TabIndex = 5;
			// 
			// bt_google
			// 
			this.bt_google.Location = new System.Drawing.Point(119, 34);
			this.bt_google.Name = "bt_google";
			this.bt_google.Size = new System.Drawing.Size(75, 23);
			this.bt_google.TabIndex = 3;
			this.bt_google.Text = "Google it!";
			this.bt_google.UseVisualStyleBackColor = true;
			this.bt_google.Click += new System.EventHandler(this.Bt_googleClick);
			// 
			// bt_back
			// 
			this.bt_back.Location = new System.Drawing.Point(294, 34);
			this.bt_back.Name = "bt_back";
			this.bt_back.Size = new System.Drawing.Size(75, 23);
			this.bt_back.TabIndex = 4;
			this.bt_back.Text = "Back";
			this.bt_back.UseVisualStyleBackColor = true;
			this.bt_back.Click += new System.EventHandler(this.Bt_backClick);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.MenuFile,
									this.MenuOptions,
									this.toolsToolStripMenuItem,
									this.toolStripMenuItem1});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(931, 24);
			this.menuStrip1.TabIndex = 5;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// MenuFile
			// 
			this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.batchTaggingToolStripMenuItem,
									this.quitMenuFile});
			this.MenuFile.Name = "MenuFile";
			this.MenuFile.Size = new System.Drawing.Size(37, 20);
			this.MenuFile.Text = "File";
			// 
			// batchTaggingToolStripMenuItem
			// 
			this.batchTaggingToolStripMenuItem.Name = "batchTaggingToolStripMenuItem";
			this.batchTaggingToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.batchTaggingToolStripMenuItem.Text = "Batch Tagging";
			this.batchTaggingToolStripMenuItem.Click += new System.EventHandler(this.batchTagging);
			// 
			// quitMenuFile
			// 
			this.quitMenuFile.Name = "quitMenuFile";
			this.quitMenuFile.Size = new System.Drawing.Size(151, 22);
			this.quitMenuFile.Text = "Quit";
			this.quitMenuFile.Click += new System.EventHandler(this.QuitMenuFileClick);
			// 
			// MenuOptions
			// 
			this.MenuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.excludeTaggedFileMenuOptions,
									this.subfoldersToolStripMenuItem,
									this.imageOptionsToolStripMenuItem,
									this.loadNFOFileToolStripMenuItem,
									this.taggingOptionsToolStripMenuItem,
									this.searchProvidersToolStripMenuItem});
			this.MenuOptions.Name = "MenuOptions";
			this.MenuOptions.Size = new System.Drawing.Size(61, 20);
			this.MenuOptions.Text = "Options";
			// 
			// excludeTaggedFileMenuOptions
			// 
			this.excludeTaggedFileMenuOptions.CheckOnClick = true;
			this.excludeTaggedFileMenuOptions.Name = "excludeTaggedFileMenuOptions";
			this.excludeTaggedFileMenuOptions.Size = new System.Drawing.Size(183, 22);
			this.excludeTaggedFileMenuOptions.Text = "Exclude Tagged File";
			this.excludeTaggedFileMenuOptions.CheckStateChanged += new System.EventHandler(this.ExcludeTaggedFileMenuOptionsCheckStateChanged);
			// 
			// subfoldersToolStripMenuItem
			// 
			this.subfoldersToolStripMenuItem.CheckOnClick = true;
			this.subfoldersToolStripMenuItem.Name = "subfoldersToolStripMenuItem";
			this.subfoldersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.subfoldersToolStripMenuItem.Text = "Search in SubFolders";
			this.subfoldersToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.SubfoldersToolStripMenuItemCheckStateChanged);
			// 
			// imageOptionsToolStripMenuItem
			// 
			this.imageOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.saveFolderjpgToolStripMenuItem,
									this.enableFanArtDownloadToolStripMenuItem});
			this.imageOptionsToolStripMenuItem.Name = "imageOptionsToolStripMenuItem";
			this.imageOptionsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.imageOptionsToolStripMenuItem.Text = "Image Options";
			// 
			// saveFolderjpgToolStripMenuItem
			// 
			this.saveFolderjpgToolStripMenuItem.CheckOnClick = true;
			this.saveFolderjpgToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.saveBigFolderjpgToolStripMenuItem});
			this.saveFolderjpgToolStripMenuItem.Name = "saveFolderjpgToolStripMenuItem";
			this.saveFolderjpgToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.saveFolderjpgToolStripMenuItem.Text = "Save Folder.jpg";
			this.saveFolderjpgToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.SaveFolderjpgToolStripMenuItemCheckStateChanged);
			// 
			// saveBigFolderjpgToolStripMenuItem
			// 
			this.saveBigFolderjpgToolStripMenuItem.CheckOnClick = true;
			this.saveBigFolderjpgToolStripMenuItem.Enabled = false;
			this.saveBigFolderjpgToolStripMenuItem.Name = "saveBigFolderjpgToolStripMenuItem";
			this.saveBigFolderjpgToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.saveBigFolderjpgToolStripMenuItem.Text = "Save Big Folder.jpg";
			this.saveBigFolderjpgToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.SaveBigFolderjpgToolStripMenuItemCheckStateChanged);
			// 
			// enableFanArtDownloadToolStripMenuItem
			// 
			this.enableFanArtDownloadToolStripMenuItem.CheckOnClick = true;
			this.enableFanArtDownloadToolStripMenuItem.Name = "enableFanArtDownloadToolStripMenuItem";
			this.enableFanArtDownloadToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.enableFanArtDownloadToolStripMenuItem.Text = "Enable Fan-Art Download";
			this.enableFanArtDownloadToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.EnableFanArtDownloadToolStripMenuItemCheckStateChanged);
			// 
			// loadNFOFileToolStripMenuItem
			// 
			this.loadNFOFileToolStripMenuItem.CheckOnClick = true;
			this.loadNFOFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.loadTBNImageToolStripMenuItem});
			this.loadNFOFileToolStripMenuItem.Name = "loadNFOFileToolStripMenuItem";
			this.loadNFOFileToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.loadNFOFileToolStripMenuItem.Text = "Use .NFO files";
			this.loadNFOFileToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.LoadNFOFileToolStripMenuItemCheckStateChanged);
			// 
			// loadTBNImageToolStripMenuItem
			// 
			this.loadTBNImageToolStripMenuItem.CheckOnClick = true;
			this.loadTBNImageToolStripMenuItem.Enabled = false;
			this.loadTBNImageToolStripMenuItem.Name = "loadTBNImageToolStripMenuItem";
			this.loadTBNImageToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.loadTBNImageToolStripMenuItem.Text = "Load TBN Image";
			this.loadTBNImageToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.LoadTBNImageToolStripMenuItemCheckStateChanged);
			// 
			// taggingOptionsToolStripMenuItem
			// 
			this.taggingOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.titleOptionsToolStripMenuItem,
									this.saveImageMenuOptions,
									this.encodingToolStripMenuItem});
			this.taggingOptionsToolStripMenuItem.Name = "taggingOptionsToolStripMenuItem";
			this.taggingOptionsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.taggingOptionsToolStripMenuItem.Text = "Tagging Options";
			// 
			// titleOptionsToolStripMenuItem
			// 
			this.titleOptionsToolStripMenuItem.CheckOnClick = true;
			this.titleOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.preferOriginalTitleToolStripMenuItem,
									this.useFilenameAsTitleToolStripMenuItem});
			this.titleOptionsToolStripMenuItem.Name = "titleOptionsToolStripMenuItem";
			this.titleOptionsToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.titleOptionsToolStripMenuItem.Text = "Title Options";
			this.titleOptionsToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.TitleOptionsToolStripMenuItemCheckStateChanged);
			// 
			// preferOriginalTitleToolStripMenuItem
			// 
			this.preferOriginalTitleToolStripMenuItem.CheckOnClick = true;
			this.preferOriginalTitleToolStripMenuItem.Enabled = false;
			this.preferOriginalTitleToolStripMenuItem.Name = "preferOriginalTitleToolStripMenuItem";
			this.preferOriginalTitleToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.preferOriginalTitleToolStripMenuItem.Text = "Prefer Original Title";
			this.preferOriginalTitleToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.PreferOriginalTitleToolStripMenuItemCheckStateChanged);
			// 
			// useFilenameAsTitleToolStripMenuItem
			// 
			this.useFilenameAsTitleToolStripMenuItem.CheckOnClick = true;
			this.useFilenameAsTitleToolStripMenuItem.Enabled = false;
			this.useFilenameAsTitleToolStripMenuItem.Name = "useFilenameAsTitleToolStripMenuItem";
			this.useFilenameAsTitleToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.useFilenameAsTitleToolStripMenuItem.Text = "Use Filename as Title";
			this.useFilenameAsTitleToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.UseFilenameAsTitleToolStripMenuItemCheckStateChanged);
			// 
			// saveImageMenuOptions
			// 
			this.saveImageMenuOptions.CheckOnClick = true;
			this.saveImageMenuOptions.Name = "saveImageMenuOptions";
			this.saveImageMenuOptions.Size = new System.Drawing.Size(173, 22);
			this.saveImageMenuOptions.Text = "Save Image in TAG";
			// 
			// encodingToolStripMenuItem
			// 
			this.encodingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.UTF8MenuItem,
									this.ANSIMenuItem});
			this.encodingToolStripMenuItem.Name = "encodingToolStripMenuItem";
			this.encodingToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.encodingToolStripMenuItem.Text = "Text Encoding";
			// 
			// UTF8MenuItem
			// 
			this.UTF8MenuItem.Checked = true;
			this.UTF8MenuItem.CheckOnClick = true;
			this.UTF8MenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.UTF8MenuItem.Name = "UTF8MenuItem";
			this.UTF8MenuItem.Size = new System.Drawing.Size(101, 22);
			this.UTF8MenuItem.Text = "UTF8";
			this.UTF8MenuItem.CheckStateChanged += new System.EventHandler(this.UTF8MenuItemCheckStateChanged);
			// 
			// ANSIMenuItem
			// 
			this.ANSIMenuItem.CheckOnClick = true;
			this.ANSIMenuItem.Name = "ANSIMenuItem";
			this.ANSIMenuItem.Size = new System.Drawing.Size(101, 22);
			this.ANSIMenuItem.Text = "ANSI";
			this.ANSIMenuItem.CheckStateChanged += new System.EventHandler(this.ANSIMenuItemCheckStateChanged);
			// 
			// searchProvidersToolStripMenuItem
			// 
			this.searchProvidersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.iMDBcomToolStripMenuItem,
									this.myMoviesitToolStripMenuItem});
			this.searchProvidersToolStripMenuItem.Name = "searchProvidersToolStripMenuItem";
			this.searchProvidersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.searchProvidersToolStripMenuItem.Text = "Search Providers";
			// 
			// iMDBcomToolStripMenuItem
			// 
			this.iMDBcomToolStripMenuItem.Checked = true;
			this.iMDBcomToolStripMenuItem.CheckOnClick = true;
			this.iMDBcomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.iMDBcomToolStripMenuItem.Name = "iMDBcomToolStripMenuItem";
			this.iMDBcomToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.iMDBcomToolStripMenuItem.Text = "IMDB.com";
			this.iMDBcomToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.iMDBcomToolStripMenuItemCheckStateChanged);
			// 
			// myMoviesitToolStripMenuItem
			// 
			this.myMoviesitToolStripMenuItem.CheckOnClick = true;
			this.myMoviesitToolStripMenuItem.Name = "myMoviesitToolStripMenuItem";
			this.myMoviesitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.myMoviesitToolStripMenuItem.Text = "MyMovies.it";
			this.myMoviesitToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.MyMoviesitToolStripMenuItemCheckStateChanged);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.clearDBToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			// 
			// clearDBToolStripMenuItem
			// 
			this.clearDBToolStripMenuItem.Name = "clearDBToolStripMenuItem";
			this.clearDBToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.clearDBToolStripMenuItem.Text = "Clear DB";
			this.clearDBToolStripMenuItem.Click += new System.EventHandler(this.ClearDBToolStripMenuItemClick);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.aboutToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
			this.toolStripMenuItem1.Text = "?";
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(931, 584);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "BriviNor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1FormClosing);
			this.Load += new System.EventHandler(this.Form1Load);
			this.SizeChanged += new System.EventHandler(this.Form1SizeChanged);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.picMenu.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel1.PerformLayout();
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
