/*
 * Lets a user choose an image file and previews it with its pixel size in a scrolling panel. A
 * path can come from the file dialog, from typing in the text box, or from the FileName property,
 * and all of these go through the FileName setter. Setting CBitmap shows a given bitmap directly,
 * and once one is set, later file names are no longer loaded. Extension picks which filter entry
 * the dialog opens with. The dialog's starting folder is the "Image Folder" entry of the "General"
 * values read from ZIReg when the control is built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZonesAuthor.usercontrols
{
	/// <summary>
	/// Image Select
	/// </summary>
	public class ZImageSelect : System.Windows.Forms.UserControl
	{
		string ImagesFolder = "";
		private Bitmap m_bitmap;
		private string m_filename;
		private string extension;
		private string m_filefilter = "Image files (*.jpg,*.jpeg,*.bmp,*.gif,*.png)|*.jpg;*.jpeg;*.bmp;*.gif;*.png";
		private System.Windows.Forms.PictureBox picFile;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.Button btnFile;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblObjectSize;
		private System.Windows.Forms.Panel pnlImage;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// File Filter
		/// </summary>
		public string fileFilter
		{
			set
			{
				m_filefilter = value;
			}
		}
		/// <summary>
		/// Filter entries are counted from 1, so the default 1 selects the first entry.
		/// </summary>
		int fIndex = 1;
		/// <summary>
		/// Bitmap
		/// </summary>
		public Bitmap CBitmap
		{
			set 
			{
				try
				{
					m_bitmap = value;
					LoadImage();
				}
				catch
				{}
			}
		}
		/// <summary>
		/// Filename
		/// </summary>
		public string FileName
		{
			get
			{
				return m_filename;
			}
			set
			{	
				m_filename = value;
				txtFileName.Text = value;
				if ((value == null) || (value == ""))
					return;
				// A bitmap given through CBitmap takes precedence, so the file is loaded only
				// while no bitmap is set.
				if (m_bitmap == null)
					LoadImage();
			}
		}
		public string Extension
		{
			get
			{
				return extension;
			}
			set
			{
				// Dots are stripped, so ".jpg" becomes "jpg" and sets fIndex to 3. A null or
				// unlisted extension, including a differently cased one, leaves fIndex unchanged.
				if ( value != null)
					extension = value.Replace(".", "");
				else
					extension = value;
				switch(extension)
				{
					case "bmp":
						fIndex = 1;
						break;
					case "jpg":
						fIndex = 3;
						break;
					case "png":
						fIndex = 4;
						break;
					case "gif":
						fIndex = 2;
						break;
				}
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public ZImageSelect()
		{
			InitializeComponent();
			RegValue[] values = ZIReg.GetRegValues("General");
			foreach (RegValue reg in values )
			{
				if(reg.name == "Image Folder")
				{ 
					ImagesFolder = reg.data;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.picFile = new System.Windows.Forms.PictureBox();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.btnFile = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.lblObjectSize = new System.Windows.Forms.Label();
			this.pnlImage = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.picFile)).BeginInit();
			this.pnlImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// picFile
			// 
			this.picFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picFile.Location = new System.Drawing.Point(5, 6);
			this.picFile.Name = "picFile";
			this.picFile.Size = new System.Drawing.Size(234, 151);
			this.picFile.TabIndex = 39;
			this.picFile.TabStop = false;
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(64, 40);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(360, 20);
			this.txtFileName.TabIndex = 38;
			this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
			// 
			// btnFile
			// 
			this.btnFile.Location = new System.Drawing.Point(16, 40);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new System.Drawing.Size(40, 23);
			this.btnFile.TabIndex = 37;
			this.btnFile.Text = "File...";
			this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 8);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 16);
			this.label9.TabIndex = 36;
			this.label9.Text = "File Name:";
			// 
			// lblObjectSize
			// 
			this.lblObjectSize.Location = new System.Drawing.Point(264, 199);
			this.lblObjectSize.Name = "lblObjectSize";
			this.lblObjectSize.Size = new System.Drawing.Size(160, 16);
			this.lblObjectSize.TabIndex = 42;
			// 
			// pnlImage
			// 
			this.pnlImage.AutoScroll = true;
			this.pnlImage.Controls.Add(this.picFile);
			this.pnlImage.Location = new System.Drawing.Point(11, 69);
			this.pnlImage.Name = "pnlImage";
			this.pnlImage.Size = new System.Drawing.Size(242, 160);
			this.pnlImage.TabIndex = 43;
			// 
			// ZImageSelect
			// 
			this.Controls.Add(this.pnlImage);
			this.Controls.Add(this.lblObjectSize);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.btnFile);
			this.Controls.Add(this.label9);
			this.Name = "ZImageSelect";
			this.Size = new System.Drawing.Size(432, 232);
			((System.ComponentModel.ISupportInitialize)(this.picFile)).EndInit();
			this.pnlImage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Browse for File
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFile_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDlg = new OpenFileDialog();
			fileDlg.InitialDirectory = ImagesFolder;
			fileDlg.Filter = m_filefilter;
			fileDlg.FilterIndex = fIndex;
			fileDlg.RestoreDirectory = true;

			if( fileDlg.ShowDialog() == DialogResult.OK )
			{
				FileName = fileDlg.FileName;
			}	
		}

		/// <summary>
		/// Load Image
		/// </summary>
		private void LoadImage()
		{
			try
			{
				if (m_bitmap != null)
				{
					picFile.Image = m_bitmap;
				}
				else
				{
					// A bare name such as "pic.png" has an empty directory part, so it is resolved
					// against the folder of the cartridge file. The stored name changes, but the
					// text box keeps the short form.
					if (System.IO.Path.GetDirectoryName(m_filename) == "")
					{ 
						string filepath = System.IO.Path.GetDirectoryName(CartridgeData.Instance.Cartridge.FileName);
						m_filename = System.IO.Path.Combine(filepath, m_filename);
					}
					using (System.IO.FileStream stm = new System.IO.FileStream(m_filename, System.IO.FileMode.Open, System.IO.FileAccess.Read) )
					{
						Image img = Image.FromStream(stm);
						// The image is copied into a new Bitmap because an image made by
						// Image.FromStream needs its stream to stay open.
						picFile.Image = new Bitmap(img);
						stm.Close();
						img.Dispose();
						stm.Dispose();
					}
					// Sizing the picture box to the image lets the panel's AutoScroll show
					// scrollbars for large images.
					picFile.Width = picFile.Image.Width;
					picFile.Height = picFile.Image.Height;
				}
				lblObjectSize.Text = "Object Size: " + picFile.Image.Width.ToString() + " x " + picFile.Image.Height.ToString();
			}
			catch
			{
				// Any failure, such as a missing or unreadable file, clears the preview and the
				// size label.
				picFile.Image = null;
				lblObjectSize.Text = "";
			}
		}

		private void txtFileName_TextChanged(object sender, System.EventArgs e)
		{
			// Each edit tries a new load. Writing the same text back in FileName does not raise
			// TextChanged again, so this does not loop.
			FileName = txtFileName.Text;
		}
	}
}
