/*
 * Lists the titles in a fixed dialog; OK, Enter or a double-click sets url to the entry of links
 * at the selected title's index and ends the dialog with OK, while Cancel leaves url empty.
 */
using System;
using System.Windows.Forms;

namespace brivinor
{
	public class ChoiceForm : Form
	{
		private System.Windows.Forms.ListBox lsb_titles;
		private System.Windows.Forms.Button bt_ok;
		private System.Windows.Forms.Button bt_cancel;
		private string[] links;
		public string url; // Link of the title picked by the user

		void InitializeComponent()
		{
			this.lsb_titles = new System.Windows.Forms.ListBox();
			this.bt_ok = new System.Windows.Forms.Button();
			this.bt_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lsb_titles
			// 
			this.lsb_titles.FormattingEnabled = true;
			this.lsb_titles.Location = new System.Drawing.Point(12, 12);
			this.lsb_titles.Name = "lsb_titles";
			this.lsb_titles.Size = new System.Drawing.Size(360, 199);
			this.lsb_titles.TabIndex = 0;
			this.lsb_titles.DoubleClick += new System.EventHandler(this.bt_ok_Click);
			// 
			// bt_ok
			// 
			this.bt_ok.Location = new System.Drawing.Point(216, 222);
			this.bt_ok.Name = "bt_ok";
			this.bt_ok.Size = new System.Drawing.Size(75, 23);
			this.bt_ok.TabIndex = 1;
			this.bt_ok.Text = "OK";
			this.bt_ok.UseVisualStyleBackColor = true;
			this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
			// 
			// bt_cancel
			// 
			this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_cancel.Location = new System.Drawing.Point(297, 222);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(75, 23);
			this.bt_cancel.TabIndex = 2;
			this.bt_cancel.Text = "Cancel";
			this.bt_cancel.UseVisualStyleBackColor = true;
			// 
			// ChoiceForm
			// 
			this.AcceptButton = this.bt_ok;
			this.CancelButton = this.bt_cancel;
			this.ClientSize = new System.Drawing.Size(384, 257);
			this.Controls.Add(this.lsb_titles);
			this.Controls.Add(this.bt_ok);
			this.Controls.Add(this.bt_cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChoiceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose Title";
			this.ResumeLayout(false);
		}

		public ChoiceForm(string[] titles, string[] links)
		{
			InitializeComponent();
			this.links = links;
			this.url = "";
			lsb_titles.Items.AddRange(titles);
			if (titles.Length > 0)
				lsb_titles.SelectedIndex = 0;
		}

		void bt_ok_Click(object sender, EventArgs e)
		{
			if (lsb_titles.SelectedIndex != -1)
			{
				url = links[lsb_titles.SelectedIndex];
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
