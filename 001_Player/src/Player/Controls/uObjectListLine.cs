/*
 * Renders one row of a list: an icon, a name, a description cut to 20 characters and, for located
 * items, a direction bitmap with distance text. The row is drawn onto an offscreen bitmap shown in
 * a picture box that fills the control. Each Draw overload clears the bitmap, paints the item,
 * assigns the image and stores the item in Tag. The layout rectangles and StringFormat are set
 * only in the Resize handler. Clicks and mouse-ups on the picture box are raised again as the
 * control's own events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Player.Controls
{
	public class uObjectListLine : System.Windows.Forms.UserControl
	{
		#region private memebers
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pbContent;

		private Graphics gxOff;
		private Bitmap bmpOff;
		private Rectangle bmpRect;
		private Rectangle nameRect;
		private Rectangle descRect;
		private RectangleF distDirRect;
		private RectangleF distTextRect;
		private StringFormat sf;
		private Brush txtBrush = null;
		private Font txtFont = null;
		/// <summary>
		/// One shared ImageAttributes object; its colour key is overwritten before each keyed icon
		/// draw.
		/// </summary>
		private System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();
		#endregion

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// Exactly Color.White selects the white direction-bitmap background, and any other
				// colour selects blue.
				base.BackColor = value;
				if (base.BackColor == Color.White)
					bgColor = WigUtils.DirBitmapBackground.emBgWhite;
				else
					bgColor = WigUtils.DirBitmapBackground.emBgBlue;
			}
		}
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		private double m_heading;
		public double Heading
		{
			get
			{
				return m_heading;
			}
			set
			{
				m_heading = value;
			}
		}
		private WigUtils.DirBitmapBackground bgColor;

		private WigUtils.emUnits m_units;
		public WigUtils.emUnits units
		{
			get
			{
				return this.m_units;
			}
			set
			{
				this.m_units = value;
			}
		}

		public uObjectListLine()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Sized from the picture box at construction; the Resize handler replaces this bitmap.
			this.bmpOff = new Bitmap(this.pbContent.Width,this.pbContent.Height);
			this.gxOff = Graphics.FromImage(this.bmpOff);

			// used for drawing image
			imageAttr.SetColorKey(this.BackColor, this.BackColor);

			// The brush captures ForeColor once, so later ForeColor changes do not recolour the
			// text.
			txtBrush = new SolidBrush(this.ForeColor);
			txtFont = new Font("Tahoma" ,7 ,FontStyle.Regular);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void Draw(WigUtils.YouSeeItem ysi)
		{
			this.DrawEmpty();
			this.DrawImage(ysi.iconObjIdx ,ysi.type);
			// The name and description use the control's Font, while the distance line uses
			// txtFont.
			this.gxOff.DrawString(ysi.name,this.Font,txtBrush, nameRect);
			this.gxOff.DrawString(GetDesc(ysi.desc),this.Font, txtBrush,descRect);

			if (ysi.distmeters > 0)
			{
				// The direction bitmap is drawn only for a positive distance, with the item's
				// bearing taken relative to Heading.
				Bitmap bmp = WigUtils.GetDirBitmap(ysi.bearingdegrees , this.Heading ,WigUtils.DirBitmapSize.emSize16,this.bgColor);
				gxOff.DrawImage(bmp , (int)this.distDirRect.X , (int)this.distDirRect.Y);
			}

			// A distance of zero or less shows "Here". Otherwise, metres are converted to feet
			// (100 m gives 328.08399) and formatted, then a space and the bearing name are
			// appended.
			string dist = (ysi.distmeters <= 0 ? "Here" : WigUtils.GetFormattedDistance(ysi.distmeters *  3.2808399,this.units) + ' ' + WigUtils.GetFormattedBearingName(ysi.bearingdegrees));
			// With centre alignment and a point origin, the text is centred on distTextRect.X
			// rather than across the rectangle.
			gxOff.DrawString(dist,txtFont,txtBrush,this.distTextRect.X,this.distTextRect.Y,sf);
			pbContent.Image = this.bmpOff;
			// Tag keeps the drawn item so that click handlers can tell which object the row shows.
			this.Tag = ysi;
		}

		public void Draw(WigUtils.ZInventoryItem inv)
		{
			this.DrawEmpty();
			this.DrawImage(inv.iconIdx  ,"zitem");
			this.gxOff.DrawString(inv.name,this.Font,txtBrush, nameRect);
			this.gxOff.DrawString(GetDesc(inv.desc),this.Font, txtBrush,descRect);

			pbContent.Image = this.bmpOff;
			this.Tag = inv;
		}

		public void Draw(WigUtils.ZTask task)
		{
			this.DrawEmpty();
			// The task overload ignores the index and type and picks the complete or incomplete
			// task icon.
			this.DrawImage(task.iconIdx ,"ztask" , task);
			this.gxOff.DrawString(task.name,this.Font,txtBrush, nameRect);
			this.gxOff.DrawString(GetDesc(task.desc),this.Font, txtBrush,descRect);
			pbContent.Image = this.bmpOff;
			this.Tag = task;
		}

		public void DrawEmpty()
		{
			gxOff.Clear(BackColor);
			pbContent.Image = this.bmpOff;
		}

		private void DrawImage(short p , string type)
		{
			bool bOk = true;
			// When GetMedia returns null, a stock icon chosen by the lower-cased type is drawn
			// scaled into bmpRect, with its top-left pixel colour keyed out. A media bitmap is
			// instead drawn unscaled, cropped to bmpRect's size, with no colour key.
			Bitmap bmp = WigUtils.GetMedia(p);
			if (bmp == null)
			{
				switch(type.ToLower())
				{
					case "zitem":
						bmp = WigUtils.bmpItemIcon;
						break;
					case "zcharacter":
						bmp = WigUtils.bmpCharacterIcon;
						break;
					case "ztask":
						bmp = WigUtils.bmpTaskIcon;
						break;
					case "zone":
						bmp = WigUtils.bmpZoneIcon;
						break;
					default:
						break;
				}

			}
			else
				bOk = false;
			if (bOk)
			{
				imageAttr.SetColorKey(bmp.GetPixel(0,0), bmp.GetPixel(0,0));
				gxOff.DrawImage(bmp, this.bmpRect , 0,0,bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttr);
			}
			else
				gxOff.DrawImage(bmp, this.bmpRect.X, this.bmpRect.Y, new Rectangle(0,0,this.bmpRect.Width, this.bmpRect.Height), GraphicsUnit.Pixel);
		}

		private void DrawImage(short p , string type , WigUtils.ZTask task)
		{
			Bitmap bmp = WigUtils.bmpTaskIncompleteIcon;

			if (task.iscomplete) 
				bmp = WigUtils.bmpTaskCompleteIcon;

			imageAttr.SetColorKey(bmp.GetPixel(0,0), bmp.GetPixel(0,0));
			gxOff.DrawImage(bmp, this.bmpRect , 0,0,bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttr);
		}

		private void uObjectListLine_Resize(object sender, System.EventArgs e)
		{
			this.bmpOff = new Bitmap(this.pbContent.Width,this.pbContent.Height);
			this.gxOff = Graphics.FromImage(this.bmpOff);

			// since we do this often,  do it once, save it.
			bmpRect = new Rectangle(4,8,32,32);
			nameRect = new Rectangle(38,2,155,20);
			descRect = new Rectangle(38,23,195,16);
			// distDirRect starts 6 px past the name column (x 199). Its width uses this.Right, the
			// control's right edge in parent coordinates; for example, a control at Left 0 and 240
			// px wide gives a width of 41.
			distDirRect = new RectangleF(nameRect.Right + 6 , 4 , (float)(this.Right - (nameRect.Right + 6)) , 40);
			SizeF sizeName = gxOff.MeasureString("W",new Font("Tahoma" ,7 ,FontStyle.Regular));
			// The height of "W" in Tahoma 7 serves as the line height. With a height of 12, the
			// text top lands at 40-12-2=26, and the rectangle is two lines tall.
			distTextRect = new Rectangle((int)this.distDirRect.Left + 12,(int)(this.distDirRect.Height - sizeName.Height - 2),(int)this.distDirRect.Width - 8, (int)sizeName.Height*2);
			sf = new StringFormat();
			sf.Alignment = StringAlignment.Center; 
			// NoClip lets the centred distance text spill past its rectangle instead of being cut.
			sf.FormatFlags = StringFormatFlags.NoClip;
		}
		private static string GetDesc(string s)
		{
			string desc = WigUtils.GMLDecode(s);
			// Descriptions longer than 20 characters keep their first 20 plus "..."; for example,
			// 25 characters become 23.
			if (desc.Length > 20)
				return desc.Substring(0,20) + "...";
			return desc;
		}

		private void pbContent_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The picture box covers the whole control, so its events are raised again here to
			// reach handlers attached to the row itself.
			this.OnMouseUp(e);
		}

		private void pbContent_Click(object sender, System.EventArgs e)
		{
			this.OnClick(e);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pbContent = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pbContent
			// 
			this.pbContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbContent.Location = new System.Drawing.Point(0, 0);
			this.pbContent.Name = "pbContent";
			this.pbContent.Size = new System.Drawing.Size(200, 64);
			this.pbContent.Click += new System.EventHandler(this.pbContent_Click);
			this.pbContent.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbContent_MouseUp);
			// 
			// uObjectListLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pbContent);
			this.Name = "uObjectListLine";
			this.Size = new System.Drawing.Size(200, 64);
			this.Resize += new System.EventHandler(this.uObjectListLine_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
