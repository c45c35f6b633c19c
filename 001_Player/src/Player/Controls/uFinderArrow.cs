/*
 * Draws a navigation arrow onto an offscreen bitmap and shows that bitmap in a picture box that
 * fills the control. Callers set Bearing, Heading, DistanceInMeters, Hdop, units and the flags,
 * then call Draw. Draw clears the surface, optionally outlines it, lets CreateArrow choose between
 * a blank surface, a "Here" label or a rotated arrow polygon, and can add a distance label. The
 * offscreen bitmap is sized from Rect only in the constructors, so setting Rect later does not
 * resize it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Player.Controls
{
	public class uFinderArrow : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pbArrow;
		private System.Drawing.Pen pen;
		private System.Drawing.Brush brush;
		private System.Drawing.Font font;
		private System.Drawing.Brush yellowBrush;
		private System.Drawing.Font smallFont;

		private bool bDrawOutline;

		public bool DrawOutline
		{
			get
			{
				return this.bDrawOutline;
			}
			set
			{
				this.bDrawOutline = value;
			}
		}
		private double bearing = 0;

		public double Bearing
		{
			get
			{
				return this.bearing;
			}
			set
			{
				this.bearing = value;
			}
		}
		private double heading = 0;

		public double Heading
		{
			get
			{
				return this.heading;
			}
			set
			{
				this.heading = value;
			}
		}
		private double accuracyFt;

		public double AccuracyFt
		{
			get
			{
				return this.accuracyFt;
			}
			set
			{
				this.accuracyFt = value;
			}
		}
		private double hdop;

		public double Hdop
		{
			get
			{
				return this.hdop;
			}
			set
			{
				this.hdop = value;
			}
		}
		private double distanceInMeters;

		public double DistanceInMeters
		{
			get
			{
				return this.distanceInMeters;
			}
			set
			{
				this.distanceInMeters = value;
			}
		}
		private System.Drawing.Imaging.ImageAttributes m_attr;

		public System.Drawing.Imaging.ImageAttributes attr
		{
			get
			{
				return this.m_attr;
			}
			set
			{
				this.m_attr = value;
			}
		}
		private Bitmap m_bmp;
		public Bitmap bmp
		{
			get
			{
				return this.m_bmp;
			}
			set
			{
				// Each assignment replaces attr with new ImageAttributes. For a non-null bitmap,
				// the colour of its top-left pixel becomes the colour key, as both low and high
				// bound, so only that exact colour turns transparent.
				this.m_bmp = value;
				this.attr = new System.Drawing.Imaging.ImageAttributes();
				if (value != null)
					this.attr.SetColorKey(value.GetPixel(0,0), value.GetPixel(0,0));
			}
		}
		private System.Drawing.Rectangle m_rect;
		public System.Drawing.Rectangle Rect
		{
			get
			{
				return this.m_rect;
			}
			set
			{
				this.m_rect = value;
			}
		}

		public Bitmap ArrowBitmap
		{
			get
			{
				// After Draw this is bmpOff itself, so the returned bitmap changes with every
				// later draw.
				return (Bitmap)this.pbArrow.Image;
			}
		}

		private bool m_drawDist;

		public bool DrawDist
		{
			get
			{
				return this.m_drawDist;
			}
			set
			{
				this.m_drawDist = value;
			}
		}
		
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
		
		/// <summary>
		/// Every draw goes through gxOff into bmpOff, and the finished bitmap is then handed to
		/// pbArrow in one assignment.
		/// </summary>
		private System.Drawing.Graphics gxOff;
		private System.Drawing.Bitmap bmpOff;

		public uFinderArrow()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Rect takes the client rectangle as it stands right after InitializeComponent, and
			// the offscreen bitmap below is sized from it once.
			Rect = this.ClientRectangle;

			pen = new System.Drawing.Pen(System.Drawing.Color.Black);
			brush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
			yellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow);
			font = new Font(FontFamily.GenericSansSerif,18,FontStyle.Bold);
			smallFont = new System.Drawing.Font(FontFamily.GenericMonospace,6 ,FontStyle.Regular);

			this.bmpOff = new Bitmap(this.Rect.Width, this.Rect.Height);
			this.gxOff = Graphics.FromImage(bmpOff);
		}

		public uFinderArrow(Rectangle Rect)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Rect = Rect;

			pen = new System.Drawing.Pen(System.Drawing.Color.Black);
			brush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
			yellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow);
			font = new Font(FontFamily.GenericSansSerif,18,FontStyle.Bold);
			// Apart from using the given rectangle, this constructor differs from the default one
			// only in the small font used for the distance label.
			smallFont = new System.Drawing.Font("Tahoma" ,7 ,FontStyle.Regular);

			this.bmpOff = new Bitmap(this.Rect.Width, this.Rect.Height);
			this.gxOff = Graphics.FromImage(bmpOff);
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

		public void Draw()
		{
			// Clearing first stops the previous arrow and label from showing through the new
			// frame.
			this.gxOff.Clear(this.BackColor);

			if (this.bDrawOutline)
				this.gxOff.DrawRectangle(pen, new Rectangle(0,0,this.Rect.Width-1,this.Rect.Height-1));

			this.CreateArrow();
			if (this.DrawDist)
			{
				// A distance of exactly zero draws no label, and a negative distance still reaches
				// the formatter.
				if (distanceInMeters != 0)
				{
					// The factor converts metres to feet before formatting with the chosen units;
					// for example, 100 m is passed as 328.08399 ft.
					string distance = WigUtils.GetFormattedDistance(distanceInMeters * 3.2808399,this.units);
					this.gxOff.DrawString(distance,smallFont,new SolidBrush(System.Drawing.Color.Black),0,this.Rect.Height - 10);
				}
			}
			// Reassigning the image makes the picture box show the freshly drawn frame.
			this.pbArrow.Image = this.bmpOff;
		}

		private void CreateArrow()
		{
			// A bearing of -1 clears the surface through DrawBlankArrow, which also erases the
			// outline that Draw may already have drawn.
			if (bearing == -1)
			{
				DrawBlankArrow();
				return;
			}
			else if (distanceInMeters <= 0)
			{
				DrawHere();
				return;
			}

			// The arrow axis runs from a point a third across and 8 px above the bottom to the top
			// centre. For a 60x60 Rect: ptBot=(20,52), ptTop=(30,0), dx=10, dy=-52, len=52,
			// pointLen=15, basWidth=20, stemLen=4, bas2=10, stm2=2.
			Point ptBot = new Point(this.Rect.Width / 3,this.Rect.Height - 8);
			Point ptTop = new Point(this.Rect.Width / 2, 0);
			Point ptMid = new Point(this.Rect.Width / 2, this.Rect.Height / 2);

			int dx = (ptTop.X - ptBot.X);
			int dy = (ptTop.Y - ptBot.Y);
			int len = (int)Math.Sqrt(dx * dx + dy * dy);

			int pointLen = (int)(len * .30);
			int basWidth = (int)(len * .40);
			int teeWidth = 0;
			int stemLen = (int)(len * .09);

			// A minimum stemLen of 2 keeps stm2 at least 1, so the stem keeps some width.
			if (stemLen < 2)
				stemLen = 2;

			int pointBack = ( pointLen - teeWidth);
			int bas2 = basWidth/2;
			if (bas2 < 3)
				bas2 = 4;

			int stm2 = stemLen / 2;
			
			// Build polygon in 0 degree orientation
			System.Drawing.Point [] pnts = new Point[7];
			Point tpt = new Point();

			// base of tee
			tpt.X = ptTop.X -  pointBack  * dx / len;
			tpt.Y = ptTop.Y -  pointBack  * dy / len;
			// Points 0 and 6 flank the stem base, 1 and 5 the stem top, 2 and 4 the barb ends, and
			// 3 is the tip. Taken in index order, they trace the outline.
			pnts[0].X = ptBot.X -  stm2 * dy / len;
			pnts[0].Y = ptBot.Y -  stm2 * -dx / len;
			pnts[6].X = ptBot.X +  stm2 * dy / len;
			pnts[6].Y = ptBot.Y +  stm2 * -dx / len;

			// top of tee;
			pnts[1].X = tpt.X - stm2 * dy / len;
			pnts[1].Y = tpt.Y - stm2 * -dx / len;
			pnts[5].X = tpt.X + stm2 * dy / len;
			pnts[5].Y = tpt.Y + stm2 * -dx / len;

			// top of tee bar
			tpt.X = ptTop.X -  pointLen  * dx / len;
			tpt.Y = ptTop.Y -  pointLen  * dy / len;
			pnts[2].X = tpt.X - bas2 * dy / len;
			pnts[2].Y = tpt.Y - bas2 * -dx / len;
			pnts[4].X = tpt.X + bas2 * dy / len;
			pnts[4].Y = tpt.Y + bas2 * -dx / len;

			pnts[3].X = ptTop.X;
			pnts[3].Y = ptTop.Y;

			// C# % keeps the sign of the left operand, so deg lies in (-360,360), which the
			// rotation accepts. For example, bearing 90 and heading 30 give 60.
			double deg = (bearing - Heading ) % 360;

			RotatePoints(pnts,deg ,ptMid);

			// An Hdop above 3 fills the arrow yellow; any other value fills it red.
			if (this.hdop > 3)
				this.gxOff.FillPolygon(this.yellowBrush,pnts);
			else
				gxOff.FillPolygon(brush,pnts);
		}

		/// <summary>
		/// Centres "?" in Rect from its measured size and replaces the shared font field, using 18
		/// pt above a 20 px height and 7 pt otherwise.
		/// </summary>
		private void DrawQuestionMark(Graphics gxOff) 
		{
			SizeF sizeFTxt = gxOff.MeasureString("?",font);

			if (Rect.Height > 20)
				font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold); 
			else
				font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold); 

			gxOff.DrawString("?", font, this.brush,  Rect.Width/2 - sizeFTxt.Width/2, Rect.Height/2 - sizeFTxt.Height/2);
		}

		/// <summary>
		/// Writes "Here" in black at the left edge and replaces the shared font field with a 7 pt
		/// bold font.
		/// </summary>
		private void DrawHere() 
		{
			SizeF sizeFTxt = new SizeF();

			if (Rect.Height > 20)
			{
				font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold); 
				gxOff.MeasureString("Here",font);
			}
			else
			{
				font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold); 
				gxOff.MeasureString("Here",font);
			}

			gxOff.DrawString("Here",font,new SolidBrush(System.Drawing.Color.Black), 0, Rect.Height/2 - sizeFTxt.Height/2);
		}

		public void DrawBlankArrow()
		{
			gxOff.Clear(this.BackColor);
			this.pbArrow.Image = this.bmpOff;
		}

		/// <summary>
		/// Point is a struct, so each result is written back into the array element to rotate in
		/// place.
		/// </summary>
		private void RotatePoints(Point [] pnts, double deg, Point pOrigin)
		{
			for (int i = 0; i < pnts.Length ;++i)
			{
				int x = pnts[i].X;
				int y = pnts[i].Y;
				Point pt = RotatePoint(new Point (x,y), deg,pOrigin);
				pnts[i].X = pt.X;
				pnts[i].Y = pt.Y;
			}
		}

		/// <summary>
		/// Standard 2D rotation about pOrigin. Because screen y grows downward, a positive angle
		/// turns clockwise: (30,0) about (30,30) by 90 gives (60,30). The int casts truncate toward
		/// zero.
		/// </summary>
		private Point RotatePoint(Point pPoint, double deg, Point pOrigin) {

			Point p= new Point();

			// convert to radians
			double ang = ToRadians(deg);

			p.X = (int)(pOrigin.X + Math.Cos(ang) * (pPoint.X - pOrigin.X) 
				- Math.Sin(ang) * (pPoint.Y - pOrigin.Y));

			p.Y = (int)(pOrigin.Y + Math.Sin(ang) * (pPoint.X - pOrigin.X) 
				+ Math.Cos(ang) * (pPoint.Y - pOrigin.Y));

			return p;
		}

		private static double ToRadians(double degrees) {

			double radians = 0;

			radians = degrees * Math.PI/180;

			return radians;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pbArrow = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pbArrow
			// 
			this.pbArrow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbArrow.Location = new System.Drawing.Point(0, 0);
			this.pbArrow.Name = "pbArrow";
			this.pbArrow.Size = new System.Drawing.Size(150, 150);
			// 
			// uFinderArrow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pbArrow);
			this.Name = "uFinderArrow";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
