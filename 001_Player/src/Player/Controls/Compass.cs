/*
 * Draws a compass gauge into a Graphics surface supplied by the caller, usually an off-screen
 * buffer, inside a fixed rectangle. Callers set Heading, and optionally bTo with ToBearing, then
 * call Draw to paint a full frame. Draw fills the background and calls DrawCompass for the dial
 * and tick marks, then DrawArrow or a centre dot, then DrawCompassDirections for the labels.
 * Heading turns the ticks and labels, and the arrow angle is worked out from Heading and
 * ToBearing. In ArrowOnly mode Draw paints only a direction bitmap from WigUtils.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Player.Controls
{
	internal class Compass
	{
		#region Private Data
		private SolidBrush brush;
		private SolidBrush dataBrush;
		private Font font;
		private Pen pen;
		private Pen tick;
		private Brush blackbrush;
		private Pen bluePen;
		private Brush blueBrush;
		/// <summary>
		/// The position, description and distance fields are only stored and returned through their
		/// properties; no drawing code in this class reads them.
		/// </summary>
		private double m_lat;
		private double m_lon;
		private double m_to;
		private double m_dist;
		private string m_desc;
		private int m_heading;
		private double m_toBearing;
		private double m_toDistance;
		/// <summary>
		/// When true, the arrow angle also subtracts m_toBearing, so the arrow turns relative to
		/// the heading. When false, only Heading is used.
		/// </summary>
		public bool bTo;
		/// <summary>
		/// Circle the dial is drawn in. The constructor sets it one pixel inside rectCompass, and
		/// every angle calculation takes its centre and radii from it.
		/// </summary>
		private Rectangle m_dial;
		private Rectangle parentRect;
		private bool showOutline;
		private bool drawTicks;
		private bool showArrow;
		private bool arrowOnly;
		private Rectangle rectCompass;
		/// <summary>
		/// Surface that all drawing goes to. It is supplied by the caller and stays in use for the
		/// life of this object.
		/// </summary>
		private Graphics gxOff;
		private WigUtils.emUnits m_units;
		#endregion

		#region Properties
		public double Lat
		{
			get { return m_lat; }
			set { m_lat = value; }
		}

		public double Lon
		{
			get { return m_lon; }
			set { m_lon = value; }
		}

		public double To
		{
			get { return m_to; }
			set { m_to = value; }
		}

		public double Dist
		{
			get { return m_dist;}
			set { m_dist = value;}
		}

		public string Desc
		{
			get { return m_desc; }
			set { m_desc = value; }
		}

		public int Heading
		{
			get { return m_heading;}
			set { m_heading = value;}
		}

		public double ToBearing
		{
			get { return m_toBearing; }
			set { m_toBearing = value; }
		}

		public double ToDistance
		{
			get { return m_toDistance; }
			set { m_toDistance = value; }
		}

		private string ToDistanceFormatted
		{
			get 
			{
				// Formats m_toDistance in the unit currently held by the units property.
				return WigUtils.GetFormattedDistance(m_toDistance, units);
			}
		}

		public Rectangle Dial
		{
			get { return m_dial; }
			set { m_dial = value; }
		}

		public Rectangle ParentRect
		{
			get { return parentRect; }
			set { parentRect = value; }
		}

		public bool ShowOutline
		{
			get { return showOutline; }
			set { showOutline = value; }
		}

		public bool bDrawTicks
		{
			get { return drawTicks; }
			set { drawTicks = value; }
		}

		public bool ShowArrow
		{
			get { return showArrow; }
			set { showArrow = value; }
		}

		public bool ArrowOnly
		{
			get { return arrowOnly; }
			set { arrowOnly = value; }
		}

		private Point DialCenter
		{
			get 
			{
				int x, y;
				x = Dial.X + Dial.Width / 2;
				y = Dial.Y + Dial.Height / 2;
				return new Point(x, y);
			}
		}

		public WigUtils.emUnits units
		{
			get { return m_units; }
			set { m_units = value; }
		}

		#endregion

		// constructor
		public Compass(Rectangle rect, Graphics gxOff)
		{
			rectCompass = rect;
			this.gxOff = gxOff;
			// The dial starts one pixel in on the left and top so that its ellipse stays inside
			// the outline that DrawBlank and Draw paint on rectCompass.
			Dial = new Rectangle(rect.X + 1, rect.Y + 1, rectCompass.Width - 1, rectCompass.Height - 1);
			Lat = 0.0;
			Lon = 0.0;
			Dist = 0.0;
			bTo = false;
			brush = new SolidBrush(Color.White);
			dataBrush = new SolidBrush(Color.Black);
			
			font =new Font("Tahoma",7,FontStyle.Regular);
			pen = new Pen(Color.Black);
			bluePen = new Pen(Color.Blue);
			blueBrush = new SolidBrush(Color.Blue);
			tick = new Pen(Color.Black);
			blackbrush = new SolidBrush(Color.Black);
			
			showOutline = true;
			drawTicks = true;
			showArrow = true;
		}

		#region Public Methods
		public void DrawBlank()
		{
			// Paints only the white background and the optional outline, with no dial, arrow or
			// labels.
			gxOff.FillRectangle(brush, rectCompass );
			if (showOutline)
				gxOff.DrawRectangle(pen, new Rectangle( rectCompass.X, rectCompass.Y, 
					rectCompass.Width, rectCompass.Height ) ); 		
		}

		public void Draw()
		{
			if (ArrowOnly)
			{
				Bitmap bmp;
				ImageAttributes attrs;

				// The bitmap's background is white, and the colour key below makes white
				// transparent, so only the arrow shape covers the surface. The image is copied
				// without scaling, four pixels in from the corner.
				bmp = WigUtils.GetDirBitmap(0.0, Heading, WigUtils.DirBitmapSize.emSize32, WigUtils.DirBitmapBackground.emBgWhite);
				attrs = new ImageAttributes( );
				attrs.SetColorKey(Color.White, Color.White);
				gxOff.DrawImage(bmp, new Rectangle(rectCompass.X + 4, rectCompass.Y + 4, rectCompass.Width, rectCompass.Height),
					0 ,0, rectCompass.Width, rectCompass.Height, GraphicsUnit.Pixel, attrs);

				
				return;
			}
			gxOff.FillRectangle(brush, rectCompass );
			if (showOutline)
				gxOff.DrawRectangle(pen, new Rectangle( rectCompass.X, rectCompass.Y, 
															  rectCompass.Width, rectCompass.Height ) ); 
			 
			// The order matters, because each step paints over the previous one: background first,
			// then the dial and ticks, then the arrow, and the labels last so they stay readable.
			DrawCompass();

			// Draw an arrow pointed in the direction of the desination
			if (showArrow)
				DrawArrow();
			else
				gxOff.FillEllipse(blueBrush, new Rectangle(Dial.X + (Dial.Width / 2) - 2, Dial.Y + (Dial.Height / 2) - 2, 4,4));
			// Draw the compass direction indicators
			DrawCompassDirections();
			
			// Draw pointer
			gxOff.DrawLine(bluePen, Dial.X + (Dial.Width / 2), 2, Dial.X + (Dial.Width / 2), 7);

		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Draws the dial ellipse with the tick pen, then the tick marks only when drawTicks is
		/// set.
		/// </summary>
		private void DrawCompass()
		{
			/*
			 * Method to draw the compass dial
			 */
			gxOff.DrawEllipse(tick, Dial );
			// Draw the tick marks
			if (drawTicks)		
				DrawTickMarks();	
		}

		/// <summary>
		/// Draws a filled red triangle head with a line running through the centre to the opposite
		/// edge. Its angle is h = Heading - 90, minus ToBearing when bTo is set, and the head is at
		/// (cx - r·cos h, cy + r·sin h). Example: Heading 0 gives h = -90, so the head is straight
		/// up. With bTo set, Heading 0 and ToBearing 90 give h = -180, so the head points right.
		/// </summary>
		private void DrawArrow()
		{
			/*
			 * Method to draw an arrow
			 * that points towards our destination
			 */
			SolidBrush redBrush;
			SolidBrush arrowBrush;
			Pen redPen;
			Pen arrowPen;
			int centerX, centerY, D, W, headX1, headY1, headX2, headY2, headX3, headY3, tailX1, tailY1;
			double heading;
			Point pt1;
			Point pt2;
			Point pt3;
			Point[] pts;


			// set our three "colors"
			redBrush = new SolidBrush(Color.Red);
			arrowBrush = new SolidBrush(Color.Blue);
			redPen = new Pen(Color.Red, 2);
			arrowPen = new Pen(Color.Blue, 2);
		

		
			// calculate our rectangle dimensions
			centerX = Dial.X + Dial.Width / 2;
			centerY = Dial.Y + Dial.Height / 2; 
			
			// Calculate our arrow shape end points
			D = Convert.ToInt32(Dial.Width * .0503);
			// Half the width of the triangle's base, about 5% of the dial. A 100-pixel dial gives
			// 5.03, which rounds to 5.
			W = Convert.ToInt32(Dial.Width * .0503);
			headX1 = 0;
			headY1 = 0;
			headX2 = 0;
			headY2 = 0;
			headX3 = 0;
			headY3 = 0;
			tailX1 = 0;
			tailY1 = 0;
			heading = 0.0; 
			
			// Calculate our location on the compass
			if (bTo)
				heading = ((m_heading - m_toBearing) - 90 ) % 360;
			else
				heading = ( Heading - 90 ) % 360;
		
			// Calculate our ends of our arrow
			headX1 = Convert.ToInt32(centerX - (Dial.Width/3 * Math.Cos(ToRadians(heading))));
			// Dial.Width/3 is integer division, so the tip sits about one third of the dial size
			// out from the centre.
			headY1 = Convert.ToInt32(centerY + (Dial.Height/3 * Math.Sin(ToRadians(heading))));

			// draw our arrow tail on the untransformed coordinates
			tailX1 = Convert.ToInt32(centerX - (Dial.Width / 2 * Math.Cos(ToRadians(heading - 180))));
			// The tail point is at half the dial size on the opposite side, 180 degrees away. The
			// line drawn below therefore runs from the tip, through the centre, to the dial edge.
			tailY1 = Convert.ToInt32(centerY + (Dial.Height / 2 * Math.Sin(ToRadians(heading - 180))));
			headX2 = Convert.ToInt32(centerX -  (W * Math.Cos(ToRadians(heading + 90))));
			// The two base corners lie W and D pixels from the centre, at 90 degrees either side
			// of the arrow angle. This puts the middle of the triangle's base on the dial centre.
			headY2 = Convert.ToInt32(centerY + (D * Math.Sin(ToRadians(heading + 90))));
			headX3 = Convert.ToInt32(centerX -  (W * Math.Cos(ToRadians(heading - 90))));
			headY3 = Convert.ToInt32(centerY + (D * Math.Sin(ToRadians(heading - 90))));
			
			
			// the head of the arrow
			pt1 = new Point(headX1, headY1);
			pt2 = new Point(headX2, headY2);
			pt3 = new Point(headX3, headY3);
			Point[] _pts = new Point[3] {
											pt1,
											pt2,
											pt3
										};
			pts = _pts;
			

			// dray the arrow
			gxOff.DrawPolygon(redPen, pts);
			gxOff.FillPolygon(redBrush, pts);
			gxOff.DrawLine(redPen, headX1, headY1, tailX1, tailY1);
			// General cleanup
			redBrush.Dispose();
			arrowBrush.Dispose();
			redPen.Dispose();
			arrowPen.Dispose();

		}
		
		/// <summary>
		/// Draws a two-colour needle made of two triangles that share the same base through the
		/// centre. The blue one points along the arrow angle to the dial edge, and the red one
		/// points the opposite way. The angle rules are the same as in DrawArrow.
		/// </summary>
		private void DrawNeedle()
		{
			/*
			 * Draw our two-coloured needle pointer
			 */
		try	
		{	
			SolidBrush redBrush;
			SolidBrush arrowBrush;
			Pen redPen;
			Pen arrowPen;
			int centerX, centerY, D, W, headX1, headY1, headX2, headY2, headX3, headY3, tailX1, tailY1;
			double heading;
			Point pt1;
			Point pt2;
			Point pt3;
			Point[] pts;
			Point pt5;
			Point pt6;
			Point pt7;
			Point[] pts2;


			// set our three "colors"
			redBrush = new SolidBrush(Color.Red);
			arrowBrush = new SolidBrush(Color.Blue);
			redPen = new Pen(Color.Red);
			arrowPen = new Pen(Color.Blue);
		

		
			// calculate our rectangle dimensions
			centerX = Dial.X + Dial.Width / 2;
			centerY = Dial.Y + Dial.Height / 2; 
			
			// Calculate our arrow shape end points
			D = Convert.ToInt32(Dial.Width * .0503);
			W = Convert.ToInt32(Dial.Width * .0503);
			headX1 = 0;
			headY1 = 0;
			headX2 = 0;
			headY2 = 0;
			headX3 = 0;
			headY3 = 0;
			tailX1 = 0;
			tailY1 = 0;
			heading = 0; 
			
			// Calculate our location on the compass
			if (bTo)
				heading = ((m_heading - m_toBearing) - 90 ) % 360;
			else
				heading = ( Heading - 90 ) % 360;
		
			// Calculate our ends of our arrow
			headX1 = Convert.ToInt32(centerX - ((Dial.Width / 2 )* Math.Cos(ToRadians(heading))));
			headY1 = Convert.ToInt32(centerY + ((Dial.Height / 2) * Math.Sin(ToRadians(heading))));
			
			// draw our arrow tail on the untransformed coordinates
			tailX1 = Convert.ToInt32(centerX - ((Dial.Width /2) * Math.Cos(ToRadians(heading - 180))));
			tailY1 = Convert.ToInt32(centerY + ((Dial.Height / 2) * Math.Sin(ToRadians(heading - 180))));
			headX2 = Convert.ToInt32(centerX -  (W * Math.Cos(ToRadians(heading + 90))));
			headY2 = Convert.ToInt32(centerY + (D * Math.Sin(ToRadians(heading + 90))));
			headX3 = Convert.ToInt32(centerX -  (W * Math.Cos(ToRadians(heading - 90))));
			headY3 = Convert.ToInt32(centerY + (D * Math.Sin(ToRadians(heading - 90))));
			
			// the arrow east part of the needle
			pt1 = new Point(headX1, headY1);
			pt2 = new Point(headX2, headY2);
			pt3 = new Point(headX3, headY3);
			Point[] _pts = new Point[3] {
											pt1,
											pt2,
											pt3
										};
			pts = _pts;

			// the west arrow part of the needle
			pt5 = new Point(tailX1, tailY1);
			pt6 = new Point(headX2, headY2);
			pt7 = new Point(headX3, headY3);
			Point[] _pts2 = new Point[3] {
											pt5,
											pt6,
											pt7
										};
			pts2 = _pts2;

			// draw the arrow
			gxOff.DrawPolygon(arrowPen, pts);
			gxOff.FillPolygon(arrowBrush, pts);
			gxOff.DrawPolygon(redPen, pts2);
			gxOff.FillPolygon(redBrush, pts2);

			// General cleanup
			redBrush.Dispose();
			arrowBrush.Dispose();
			redPen.Dispose();
			arrowPen.Dispose();


		

	}
		catch (Exception ex)
		{
		// Any exception is rethrown as a plain Exception that carries only the original message.
		throw new Exception(ex.Message);
		}

		}

		/// <summary>
		/// Places a 4×4 red circle on an ellipse inside the dial, always at the angle Heading -
		/// ToBearing - 90, whatever bTo holds. x and y are worked out from the dial's own corner
		/// and then shifted by Dial.X and Dial.Y.
		/// </summary>
		private void DrawBug()
		{
			/*
			 * Method to draw our destination bug on the compass
			 */
			Pen redPen;
			int centerX, centerY, offset, W, H;
			int x = 0;
			int y = 0;
			double heading;

			redPen = new Pen(Color.Red);

			// calculate our rectangle dimensions
			centerX = Dial.Width / 2;
			centerY = Dial.Height / 2;
			offset = Convert.ToInt32(Dial.Width * .015);
			// The 0.6933333 and 0.77 factors shrink the horizontal and vertical radii so the
			// marker sits inside the ring. The same factors are used for the direction labels.
			W = Convert.ToInt32((centerX - offset) * .6933333);
			H = Convert.ToInt32((centerY - offset) * .77);
			heading = ( m_heading - m_toBearing - 90 ) % 360;
			
			// Calculate our location on the compass		
			x = Convert.ToInt32(centerX - offset - (W * Math.Cos( ToRadians(heading))));
			y = Convert.ToInt32(centerY - offset + (H * Math.Sin( ToRadians(heading))));
			
			// Draw our to indictor
			gxOff.DrawEllipse(redPen, Dial.X + x, Dial.Y + y, 4, 4);
			
			// general cleanup
			redPen.Dispose();
		}

		private void DrawDopIndicator()
		{
		}

		private void DrawCompassDirections()
		{
			// calculate our rectangle dimensions
			int centerX;
			int centerY;
			// calculate our rectangle dimensions
			int offset;
			int W;
			int H;
			Font dirFont;
			int iFontSize;
			string szDir;
			double heading;	
			
			centerX = Dial.Width / 2;
			centerY = Dial.Height / 2;
			// DrawString places text by its top-left corner, so subtracting this small offset
			// moves each label up and left, nearer to its true point on the ring.
			offset = Convert.ToInt32(Dial.Width * .019);
			W = Convert.ToInt32((centerX - offset) * .6933333);
			H = Convert.ToInt32((centerY - offset) * .77);

			// Set our font
			iFontSize = Convert.ToInt32( Dial.Width * .056);
			if (iFontSize < 6) iFontSize = 6;
			dirFont = new Font("Tahoma", iFontSize, FontStyle.Regular ); 
			
			// initalize variables
			szDir = "";
			heading = 0.0;
			
			// The loop runs nine times, for i = 0, 45, … 360. Both i = 0 and i = 360 give "N" at
			// the same angle, so that label is drawn twice in the same place.
			for (int i = 0; i <= 360; i += 45)
			{
				//calculate our heading
				heading = ((i - 90) % 360) + Heading;
				
				// Calculate it's location on the compass
				int x = Convert.ToInt32(Dial.X + centerX - offset - (W * Math.Cos( ToRadians(heading))));
				int y = Convert.ToInt32(Dial.Y + centerY - offset + (H * Math.Sin( ToRadians(heading))));

				// display our direction
				int deg = 360 - i;
				if ((deg > 0) && (deg <= 45)) szDir = "NE";
				if ((deg > 45) && (deg <= 90)) szDir = "E";
				if ((deg > 90) && (deg <= 135)) szDir = "SE";
				if ((deg > 135) && (deg <= 180)) szDir = "S";
				if ((deg > 180) && (deg <= 225)) szDir = "SW";
				if ((deg > 225) && (deg <= 270)) szDir = "W";
				if ((deg > 270) && (deg <= 315)) szDir = "NW";
				if ((deg > 315) && (deg <= 360)|| (deg == 0) || (deg == 360)) szDir = "N";

				gxOff.DrawString(szDir, dirFont, blackbrush, x, y);
			}
			dirFont.Dispose();
		}

		/// <summary>
		/// Converts degrees to radians, for example 180 to π. All the trigonometry in this class
		/// takes its angles in degrees and converts them here.
		/// </summary>
		private static double ToRadians(double degrees)
		{
		    double result = 0.0;
			result = degrees * Math.PI / 180.0;
			return result;
		}

		private void DrawTickMarks()
		{
				// Draw our Tick marks on the dial
			int centerX, centerY, radius;
			double rotation;
			

			centerX = Dial.X + Dial.Width / 2;
			centerY = Dial.Y + Dial.Height / 2;
			// Height/2 is used as the radius for both axes, so the ticks follow a circle even when
			// the dial is not square.
			radius = Dial.Height / 2;
			rotation = 0.0;

			for (int i = 0; i < 360; i++)
			{
				
				// Only every 15th degree gets a tick, which makes 24 ticks.
				if ((i % 15) == 0)
				{
					// The x coordinate here uses sin and the y coordinate uses -cos, unlike the
					// label and arrow code. Each tick runs inward from the full radius to
					// radius/1.05, so it is about 5% of the radius long.
					rotation = ((i - 90) % 360 ) + Heading;
					gxOff.DrawLine(tick,
						centerX + (int)(radius/1 * Math.Sin((rotation * Math.PI/180))), centerY - (int)(radius/1 * Math.Cos( (rotation * Math.PI/180))),
						centerX + (int)(radius/1.05f * Math.Sin((rotation * Math.PI/180))), centerY - (int)(radius/1.05f * Math.Cos( (rotation * Math.PI/180))) );
				}
			}

		}
	#endregion

	}
}
