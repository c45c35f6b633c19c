using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor.emulator.controls {

	/// <summary>
	/// Description of FinderArrow.
	/// </summary>
	internal class FinderArrow : ScreenObject {
		#region private attributes

		// Variables for drawing the arrow
		private Pen  pen;
		private Brush brush;
		private Font font;
		private Brush yellowBrush;
		private bool bDrawOutline;
		
		private double bearing;
		private double heading;
		private double accuracyFt;
		private double hdop;

		#endregion
		
		#region public properties

		public bool DrawOutline {
			get { return bDrawOutline; }
			set { bDrawOutline = value; }
		}

		public double Bearing {
			get { return bearing; }
			set { bearing = value; }
		}

		public double Heading {
			get { return heading; }
			set { heading = value; }
		}

		public double AccuracyFt {
			get { return accuracyFt; }
			set { accuracyFt = value; }
		}

		public double Hdop {
			get { return hdop; }
			set { hdop = value; }
		}
		#endregion

		#region constructor/destructor

		public FinderArrow(Rectangle Rect)
			: base(Rect) {
			this.pen = new Pen(System.Drawing.Color.Black);
			this.brush = new SolidBrush(Color.Red);
			this.yellowBrush = new SolidBrush(Color.Yellow);
			this.font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold);
		}
		/// <summary>
		/// The finalizer frees only the GDI objects this class created. The rectangle is a value
		/// type and holds nothing to free.
		/// </summary>
		~FinderArrow() {
			// don't dispose of Rect, just the drawing items
			pen.Dispose();
			brush.Dispose();
			yellowBrush.Dispose();
			font.Dispose();
		}

		#endregion

		#region public methods

		/// <summary>
		/// Main drawing method
		/// </summary>
		/// <param name="gxOff">System.Drawing.Graphics used for drawing</param>
		public override void Draw(Graphics gxOff) {
			gxOff.Clear(Color.White);
			if (this.bDrawOutline) {
				gxOff.DrawRectangle(this.pen,
				                    new Rectangle(0, 0, Rect.Width - 1, Rect.Height - 1));
			}
			CreateArrow(gxOff);
		}

		#endregion

		#region private methods

		/// <summary>
		/// This method draws all seven points of the directional arrow
		/// </summary>
		/// <param name="gxOff">GDI Graphics object used to draw with</param>
		private  void CreateArrow(Graphics gxOff) {
			// A bearing of -1 means there is no target, so only blank text is drawn and no arrow.
			if(bearing == -1) {
				DrawBlankArrow(gxOff);
				return;
			}

			Point ptStart;
			Point ptEnd;
			Point ptCircle;

			ptStart = new Point(Rect.Width / 2, Rect.Height - 2);
			ptEnd = new Point(Rect.Width / 2, 0);
			ptCircle = new Point(Rect.Width / 2, Rect.Height / 2);
			
			int nDx = ptEnd.X - ptStart.X;
			int nDy = ptEnd.Y - ptStart.Y;
			// The arrow runs straight up the control, so this is Height - 2. With Height 100 the
			// length is 98.
			int nTotalLen = (int)Math.Sqrt(nDx * nDx + nDy * nDy);

			// the arrow will be composed of two squares (rectangles, sq. corners) and
			// a triangle
			// two rectangles will be "s1" by "s2" in size - and the line drawing code will
			// be referring to the top left and bottom right corners

			int nTriLen  = (int)(nTotalLen * 0.30);
			int nSq1Len  = (int)(nTotalLen * 0.40);
			int nXMargin = 0;
			int nSq2Len  = (int)(nTotalLen * 0.09);

			// These floors keep small controls from collapsing the arrow to zero width. When s2
			// would drop below 3 it is set to 4.
			if(nSq2Len < 2) nSq2Len = 2;

			int s1 = nTriLen - nXMargin;
			int s2 = nSq1Len/2;
			if (s2 < 3) s2 = 4;
			int s3 = nSq2Len/2;

			Point[] p2 = new Point[7];
			Point pt   = new Point();
			// base of triangle
			pt.X = ptEnd.X - s1 * nDx / nTotalLen;
			pt.Y = ptEnd.Y - s1 * nDy / nTotalLen;
			// top of second square
			p2[0].X = ptStart.X - s3 * nDy / nTotalLen;
			p2[0].Y = ptStart.Y - s3 * -nDx / nTotalLen;
			// bottom of second square
			p2[6].X = ptStart.X + s3 * nDy / nTotalLen;
			p2[6].Y = ptStart.Y + s3 * -nDx / nTotalLen;

			p2[1].X = pt.X - s3 * nDy / nTotalLen;
			p2[1].Y = pt.Y - s3 * -nDx / nTotalLen;

			p2[5].X = pt.X + s3 * nDy / nTotalLen;
			p2[5].Y = pt.Y + s3 * -nDx / nTotalLen;

			pt.X = ptEnd.X - nSq1Len * nDx / nTotalLen;
			pt.Y = ptEnd.Y - nSq1Len * nDy / nTotalLen;

			//middle of triangle, first square
			p2[2].X = pt.X - s2 * nDy / nTotalLen;
			p2[2].Y = pt.Y - s2 * -nDx / nTotalLen;

			//middle of triangle, second square
			p2[4].X = pt.X + s2 * nDy / nTotalLen;
			p2[4].Y = pt.Y + s2 * -nDx / nTotalLen;

			//tip of triangle
			p2[3].X = ptEnd.X;
			p2[3].Y = ptEnd.Y;

			// The arrow is rotated by bearing minus heading, so it points relative to the way the
			// player faces. The result of % keeps the sign of the left operand, so it can be
			// negative.
			double dRot = (bearing - Heading) % 360;
			
			// Rotation happens about the centre of the control, after all seven points are built
			// pointing up.
			RotatePoints(p2, dRot, ptCircle);
      
			// An HDOP above 3 is treated as a poor fix, and the arrow is filled yellow instead of
			// red.
			if(Hdop > 3)
				gxOff.FillPolygon(yellowBrush, p2);
			else
				gxOff.FillPolygon(brush, p2);
		}

		private void DrawQuestionMark(Graphics gxOff) {
			SizeF szRect = gxOff.MeasureString("?", font);
			// The text is measured with the current font before the font is swapped, so the
			// centring uses the previous font's size.
			if (Rect.Height > 20 )
				this.font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold);
			else
				this.font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
			gxOff.DrawString("?", font, brush,
			                 Rect.Width/2-szRect.Width/2, Rect.Height/2-szRect.Height/2);
		}

		private void DrawBlankArrow(Graphics gxOff) {
			SizeF szRect = gxOff.MeasureString(" ", font);
			if (Rect.Height > 20 )
				this.font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold);
			else
				this.font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
			// A single space is drawn, so the area shows only the white background cleared in
			// Draw.
			gxOff.DrawString(" ", font, brush,
			                 Rect.Width/2-szRect.Width/2, Rect.Height/2-szRect.Height/2);

		}

		/// <summary>
		/// Takes all points and for each one, calls RotatePoint()
		/// </summary>
		/// <param name="pnts">Array of points to rotate</param>
		/// <param name="deg">Rotation in degrees</param>
		/// <param name="pOrigin">Point to rotate around</param>
		private void RotatePoints(Point[] pnts, double deg, Point pOrigin) {
			for (int i=0; i < pnts.Length; i++) {
				int nX = pnts[i].X;
				int nY = pnts[i].Y;
				Point pOut = RotatePoint(new Point(nX, nY), deg, pOrigin);
				pnts[i].X = pOut.X;
				pnts[i].Y = pOut.Y;
			}
		}
		
		/// <summary>
		/// Rotates a given point around a given origin a given number of degrees
		/// </summary>
		/// <param name="pPoint">Point to rotate</param>
		/// <param name="deg">Degrees to rotate by</param>
		/// <param name="pOrigin">Point to rotate around</param>
		/// <returns>The new point</returns>
		private Point RotatePoint(Point pPoint, double deg, Point pOrigin) {

			Point pNext;
			pNext = new Point();
			double dRadians = ToRadians(deg);

			// This is the standard 2D rotation. Because screen Y points down, a positive angle
			// turns the point clockwise on screen. The result is truncated to integer pixels.
			pNext.X = (int)(pOrigin.X
			                + Math.Cos(dRadians) * (pPoint.X - pOrigin.X)
			                - Math.Sin(dRadians) * (pPoint.Y - pOrigin.Y));

			pNext.Y = (int)(pOrigin.Y
			                + Math.Sin(dRadians) * (pPoint.X - pOrigin.X)
			                + Math.Cos(dRadians) * (pPoint.Y - pOrigin.Y));

			return pNext;
		}

		/// <summary>
		/// Conversion method to go from deg to rad
		/// </summary>
		/// <param name="degrees">Angle, measured in degrees</param>
		/// <returns>Angle, measured in radians</returns>
		private static double ToRadians(double degrees) {
			double radians = 0;
			radians = degrees * Math.PI / 180;
            	return radians;
		}

		#endregion
	}
}
