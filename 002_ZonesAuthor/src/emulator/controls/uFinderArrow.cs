/*
 * A Windows Forms user control that draws a direction arrow into an offscreen bitmap and shows it
 * through a docked PictureBox. Callers set Bearing, Heading, Hdop and DistanceInMeters, then call
 * Draw, which clears the bitmap, optionally outlines it, and lets CreateArrow pick what to render.
 * A bearing of -1 leaves the bitmap blank, a distance of zero or less writes "Here", and otherwise
 * a seven-point arrow is built pointing up, rotated by bearing minus heading around the centre,
 * and filled yellow or red depending on Hdop. Changing BackColor redraws.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZonesAuthor.emulator.controls
{
	public class uFinderArrow : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pbArrow;
		private Pen pen;
		private Brush brush;
		private Font font;
		private bool bDrawOutline = false;
		private Brush yellowBrush;
		/// <summary>
		/// The value -1 is a sentinel that CreateArrow treats as "no bearing" and renders as a
		/// blank control.
		/// </summary>
		private double bearing = 0;
		private double heading = 0;
		private double accuracyFt = 0;
		/// <summary>
		/// Values above 3 switch the arrow fill from red to yellow.
		/// </summary>
		private double hdop = 0;
		/// <summary>
		/// Zero or negative replaces the arrow with the word "Here".
		/// </summary>
		private double distanceInMeters = 0;
		private System.Drawing.Imaging.ImageAttributes m_attr;
		private System.Drawing.Bitmap m_bmp;
		/// <summary>
		/// Geometry source for all drawing; the offscreen bitmap itself is sized from pbArrow, not
		/// from this rectangle.
		/// </summary>
		private System.Drawing.Rectangle m_rect;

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
			this.pbArrow = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbArrow)).BeginInit();
			this.SuspendLayout();
			// 
			// pbArrow
			// 
			this.pbArrow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbArrow.Location = new System.Drawing.Point(0, 0);
			this.pbArrow.Name = "pbArrow";
			this.pbArrow.Size = new System.Drawing.Size(150, 150);
			this.pbArrow.TabIndex = 0;
			this.pbArrow.TabStop = false;
			// 
			// uFinderArrow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pbArrow);
			this.Name = "uFinderArrow";
			this.BackColorChanged += new System.EventHandler(this.uFinderArrow_BackColorChanged);
			((System.ComponentModel.ISupportInitialize)(this.pbArrow)).EndInit();
			this.ResumeLayout(false);

		}

		public bool DrawOutline{
			get{return bDrawOutline;}set{bDrawOutline = value;}
		}

		public double Bearing
		{
			get{return bearing;}set{bearing = value;}
		}

		public double Heading
		{
			get{return heading;}set{heading = value;}
		}

		public double AccuracyFt {
			get{return accuracyFt;}set{accuracyFt = value;}
		}

		public double Hdop{
			get{return hdop;}set{hdop = value;}
		}

		public double DistanceInMeters {
			get{return distanceInMeters;}set{distanceInMeters=value;}
		}

		public System.Drawing.Imaging.ImageAttributes attr
		{
			get {return m_attr;}
			set{ m_attr = value;}
		}

		public System.Drawing.Bitmap bmp
		{
			get {return m_bmp;}
			set
			{
				// attr is always replaced, so a null bitmap leaves an ImageAttributes with no
				// colour key.
				m_bmp = value;
				attr = new System.Drawing.Imaging.ImageAttributes();
				if (value != null)
				{
					// Using the top-left pixel as both low and high key makes exactly that colour
					// transparent when the bitmap is drawn with attr.
					attr.SetColorKey(value.GetPixel(0, 0), value.GetPixel(0, 0));
				}
			}
		}

		public System.Drawing.Rectangle Rect
		{get{return m_rect;}set{m_rect = value;}}

		#endregion

		public uFinderArrow()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Rect = this.ClientRectangle;
			pen = new Pen(Color.Black);
			brush = new SolidBrush(Color.Red);
			yellowBrush = new SolidBrush(Color.Yellow);
			font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold);
			// pbArrow already has its designer size here, 150 by 150 unless docking has resized
			// it, and that fixes the bitmap size for the control's lifetime.
			bmpOff = new Bitmap(pbArrow.Width,pbArrow.Height);
			gxOff = Graphics.FromImage(bmpOff);		
		}
		public uFinderArrow(System.Drawing.Rectangle Rect)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Only the drawing geometry comes from the argument; the bitmap is still sized from
			// pbArrow below.
			this.Rect = Rect;
			pen = new Pen(Color.Black);
			brush = new SolidBrush(Color.Red);
			yellowBrush = new SolidBrush(Color.Yellow);
			font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold);
			bmpOff = new Bitmap(pbArrow.Width,pbArrow.Height);
			gxOff = Graphics.FromImage(bmpOff);		
		}

		private Graphics gxOff;
		private Bitmap bmpOff;

		public void Draw() 
		{            
			// Clearing first matters because the arrow is filled over whatever the previous frame
			// left.
			gxOff.Clear(this.BackColor);

			if (bDrawOutline) 
			{
				// Width and height are reduced by one because a one-pixel pen covers both end
				// coordinates, so the full size would put the right and bottom edges outside the
				// bitmap.
				gxOff.DrawRectangle(pen, new Rectangle(0,0,Rect.Width-1, Rect.Height-1));  
			}

			CreateArrow();

			// Draw our offscreen bitmap onto the display.
			pbArrow.Image = bmpOff;

		}

		private void CreateArrow()
		{
			if (bearing == -1) {
				DrawBlankArrow();
				return;
			}
			if (distanceInMeters <= 0) {
				DrawHere();
				return;
			}

			// This method determine the bearings to draw the arrow as well 
			// as the quaility of the arrow.
			// the endpoint of the arrow is the top middle. 
			Point A = new Point(Rect.Width / 2, Rect.Height - 2);
			// The arrow is built pointing straight up from A near the bottom to tip B at the top;
			// rotation later turns it to the real direction.
			Point B = new Point(Rect.Width / 2, 0);
			Point ctr = new Point(Rect.Width / 2, Rect.Height / 2);

			int iVectorX = B.X - A.X;
			int iVectorY = B.Y - A.Y;

			// For a 150 by 150 Rect the vector is (0, -148), so this magnitude is 148, giving a
			// head length of 44, half head width 29 and half shaft width 6.
			int iFwdMag = (int)Math.Sqrt(iVectorX * iVectorX + iVectorY * iVectorY);
			int iArrowHeadInset = (int)(iFwdMag * 0.3);
			int iArrowHeadInsetWidth = (int)(iFwdMag * 0.4);
			int iArrowTailInset = 0;
			int iArrowWidth = (int)(iFwdMag * 0.09);
			if (iArrowWidth < 2) iArrowWidth = 2;

			int iArrowHeadLength = iArrowHeadInset - iArrowTailInset;
			int iHalfArrowHeadWidth = iArrowHeadInsetWidth / 2;
			// Half head widths below 3 are raised to 4, so tiny controls still show a visible
			// head.
			if (iHalfArrowHeadWidth < 3) iHalfArrowHeadWidth = 4;
			int iHalfArrowWidth = iArrowWidth / 2;

			Point[] myPnt = new Point[7];

			Point ptNew = new Point();

			// Steps back from the tip along the vector by the head length; with the 150 example
			// this gives (75, 44), where shaft meets head.
			ptNew.X = B.X - iArrowHeadLength * iVectorX / iFwdMag;
			ptNew.Y = B.Y - iArrowHeadLength * iVectorY / iFwdMag;

			// Subtracting iVectorY and negating iVectorX offsets sideways along the perpendicular;
			// in the example points 0 and 6 land at (81, 148) and (69, 148).
			myPnt[0].X = A.X - iHalfArrowWidth * iVectorY / iFwdMag;
			myPnt[0].Y = A.Y - iHalfArrowWidth * -iVectorX / iFwdMag;

			myPnt[6].X = A.X + iHalfArrowWidth * iVectorY / iFwdMag;
			myPnt[6].Y = A.Y + iHalfArrowWidth * -iVectorX / iFwdMag;

			myPnt[1].X = ptNew.X - iHalfArrowWidth * iVectorY / iFwdMag;
			myPnt[1].Y = ptNew.Y - iHalfArrowWidth * -iVectorX / iFwdMag;

			myPnt[5].X = ptNew.X + iHalfArrowWidth * iVectorY / iFwdMag;
			myPnt[5].Y = ptNew.Y + iHalfArrowWidth * -iVectorX / iFwdMag;

			// With iArrowTailInset at 0 this recomputes the same point as above, so the head base
			// sits where the shaft ends.
			ptNew.X = B.X - iArrowHeadInset * iVectorX / iFwdMag;
			ptNew.Y = B.Y - iArrowHeadInset * iVectorY / iFwdMag;

			myPnt[2].X = ptNew.X - iHalfArrowHeadWidth * iVectorY / iFwdMag;
			myPnt[2].Y = ptNew.Y - iHalfArrowHeadWidth * -iVectorX / iFwdMag;

			myPnt[4].X = ptNew.X + iHalfArrowHeadWidth * iVectorY / iFwdMag;
			myPnt[4].Y = ptNew.Y + iHalfArrowHeadWidth * -iVectorX / iFwdMag;

			myPnt[3].X = B.X;
			myPnt[3].Y = B.Y;

			// C# remainder keeps the sign, so bearing 10 and heading 350 give -340, which rotates
			// the same as 20.
			double rotateDeg = (bearing - Heading) % 360; // calc actual arrow degrees
			RotatePoints(myPnt, rotateDeg, ctr);

			// Hdop above 3 marks a less precise fix and is drawn in yellow instead of red.
			if (Hdop > 3)
			{// use yellow color for arrow
				gxOff.FillPolygon(yellowBrush, myPnt);
			}
			else
			{// use red color for arrow
				gxOff.FillPolygon(brush, myPnt);
			}
				
		    
		}

		private void DrawQuestionMark(Graphics gxOff)
		{
			SizeF sizeF = gxOff.MeasureString("?", font);
			if (Rect.Height > 20)
			{
				font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold);
			}
			else
			{
				font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
			}
			
			gxOff.DrawString("?", font, brush, Rect.Width / 2 - sizeF.Width / 2, Rect.Height / 2 - sizeF.Height / 2);

		}

		private void DrawHere()
		{
			SizeF sizeF = new SizeF();

			if (Rect.Height > 20)
			{
				font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
				sizeF = gxOff.MeasureString("Here", font);
			}
			else
			{
				font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
				sizeF = gxOff.MeasureString("Here", font);
			}

			// The text is left-aligned at x = 0 and centred vertically using the measured height.
			gxOff.DrawString("Here", font, new SolidBrush(Color.Black), 0, Rect.Height / 2 - sizeF.Height / 2);
		}

		public void DrawBlankArrow()
		{ 
			gxOff.Clear(this.BackColor);
	
			// Draw our offscreen bitmap onto the display.
			pbArrow.Image = bmpOff;
		}
		
		private void RotatePoints(Point[] pnts, double deg, Point pOrigin)
		{
			for (int i = 0; i < pnts.Length; i++)
			{
				int pX = pnts[i].X;
				int pY = pnts[i].Y;
				Point pnt = RotatePoint(new Point(pX, pY), deg, pOrigin);
				pnts[i].X = pnt.X;
				pnts[i].Y = pnt.Y;
			}
		}
		private Point RotatePoint(Point pPoint, double deg, Point pOrigin)
		{
			Point temp = new Point();
			double rad = ToRadians(deg);
			// Standard rotation about pOrigin; since screen y grows downward a positive angle
			// turns clockwise, e.g. the tip (75, 0) rotated 90 degrees about (75, 75) lands at
			// (150, 75). Casting to int truncates toward zero.
			temp.X = (int)(pOrigin.X + (Math.Cos(rad)) * (pPoint.X - pOrigin.X) - (Math.Sin(rad)) * (pPoint.Y - pOrigin.Y));
			temp.Y = (int)(pOrigin.Y + (Math.Sin(rad)) * (pPoint.X - pOrigin.X) + (Math.Cos(rad)) * (pPoint.Y - pOrigin.Y));
			return temp;
		}

		private static double ToRadians(double degrees)
		{
			double temp = 0;
			temp = (degrees * (Math.PI)) / 180;
			return temp;
		}

		private void uFinderArrow_BackColorChanged(object sender, EventArgs e)
		{
			// Redrawing here keeps the cleared background in step with the new colour.
			Draw();
		}
	}
}
