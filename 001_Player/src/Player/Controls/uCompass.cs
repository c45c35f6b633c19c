/*
 * Draws a compass dial into an off-screen bitmap the same size as the docked picture box. Callers
 * set Heading, ToBearing, bTo and the display flags, then call Draw, or DrawBlank when there is
 * nothing to show. Draw clears the bitmap, then adds the outline, the dial ring and ticks, then
 * the arrow or a centre dot, then the direction labels and a short marker at the top. Every
 * drawing method writes through the one shared gxOff, so the later steps paint over the earlier
 * ones. Resizing the control replaces the bitmap and graphics with ones matching the picture box's
 * new size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Player.Controls
{
	/// <summary>
	/// Compass dial control.
	/// </summary>
	/// 
	public class uCompass : System.Windows.Forms.UserControl
	{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pbCompass;

    /// <summary>
    /// Only the designer container is disposed here; the pens, brushes, font and off-screen bitmap
    /// created in the constructor are not released by this method.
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

    /// <summary>
    /// The picture box fills the control, and Resize is hooked here so that the off-screen bitmap
    /// follows the picture box size.
    /// </summary>
    private void InitializeComponent()
    {
      this.pbCompass = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pbCompass)).BeginInit();
      this.SuspendLayout();
      this.pbCompass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbCompass.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pbCompass.Location = new System.Drawing.Point(0, 0);
      this.pbCompass.Name = "pbCompass";
      this.pbCompass.Size = new System.Drawing.Size(150, 150);
      this.pbCompass.TabIndex = 0;
      this.pbCompass.TabStop = false;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.pbCompass);
      this.Name = "uCompass";
      this.Resize += new System.EventHandler(this.uCompass_Resize);
      ((System.ComponentModel.ISupportInitialize)(this.pbCompass)).EndInit();
      this.ResumeLayout(false);

    }


    // Class Properties

    public double Lat
    {
      get
      {
        return m_lat;
      }
      set
      {
        m_lat = value;
      }
    }

    public double Lon
    {
      get
      {
        return m_lon;
      }
      set
      {
        m_lon = value;
      }
    }
    
    public double To
    {
      get
      {
        return m_to;
      }
      set
      {
        m_to = value;
      }
    }

    public double Dist
    {
      get
      {
        return m_dist;
      }
      set
      {
        m_dist = value;
      }
    }

    public string Desc
    {
      get
      {
        return m_desc;
      }
      set
      {
        m_desc = value;
      }
    }

    public int Heading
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

    public double ToBearing
    {
      get
      {
        return m_toBearing;
      }
      set
      {
        m_toBearing = value;
      }
    }

    public double ToDistance
    {
      get
      {
        return m_toDistance;
      }
      set
      {
        m_toDistance = value;
      }
    }

    /// <summary>
    /// Passes the stored distance and the current units to WigUtils.GetFormattedDistance.
    /// </summary>
    private string ToDistanceFormatted
    {
      get
      {
        return WigUtils.GetFormattedDistance( m_toDistance, units );
      }
    }

    public System.Drawing.Rectangle Dial
    {
      get
      {
        return m_dial;
      }
      set
      {
        m_dial = value;
      }
    }

    public System.Drawing.Rectangle ParentRect
    {
      get
      {
        return parentRect;
      }
      set
      {
        parentRect = value;
      }
    }

    public bool ShowOutline
    {
      get
      {
        return showOutline;
      }
      set
      {
        showOutline = value;
      }
    }

    public bool bDrawTicks
    {
      get
      {
        return drawTicks;
      }
      set
      {
        drawTicks = value;
      }
    }

    public bool ShowArrow
    {
      get
      {
        return showArrow;
      }
      set
      {
        showArrow = value;
      }
    }


    public WigUtils.emUnits units
    {
      get
      {
        return m_units;
      }
      set
      {
        m_units = value;
      }
    }

    // Declarations
    private System.Drawing.SolidBrush brush;
    private System.Drawing.SolidBrush dataBrush;
    private System.Drawing.Font font;
    /// <summary>
    /// Black pen for the one-pixel outline drawn by Draw and DrawBlank when ShowOutline is set.
    /// </summary>
    private System.Drawing.Pen pen;
    /// <summary>
    /// Pen for the dial ring and the tick marks.
    /// </summary>
    private System.Drawing.Pen tick;
    /// <summary>
    /// Brush for the direction labels.
    /// </summary>
    private System.Drawing.Brush blackbrush;
    /// <summary>
    /// Draws the short marker at the top centre of the dial in Draw.
    /// </summary>
    private System.Drawing.Pen bluePen;
    private System.Drawing.Brush blueBrush;
    // Variables
    private double  m_lat;
    private double  m_lon;
    private double  m_to;
    private double  m_dist;
    private string  m_desc;
    /// <summary>
    /// Whole degrees; every rotation on the dial (arrow, needle, bug, labels, ticks) is offset by
    /// this value.
    /// </summary>
    private int     m_heading;
    
    private double  m_toBearing;
    private double  m_toDistance;

    /// <summary>
    /// When true, the arrow and needle turn by Heading minus ToBearing instead of by Heading alone.
    /// </summary>
    public bool     bTo;

    /// <summary>
    /// Bounding box of the dial circle; the arrow, needle, centre dot and ring are placed from it.
    /// </summary>
    private System.Drawing.Rectangle m_dial;
    private System.Drawing.Rectangle parentRect;

    private bool    showOutline;
    private bool    drawTicks;
    private bool    showArrow;

    //Bitmap and graphics for drawing
    private Bitmap bmpOff;
    /// <summary>
    /// Shared target for every drawing method, bound to bmpOff; it is replaced together with the
    /// bitmap on resize.
    /// </summary>
    private Graphics gxOff;

    WigUtils.emUnits m_units;

		public uCompass()
		{
			// Must run first, because pbCompass is created there and its size seeds both Dial and
			// the bitmap.
			InitializeComponent();

      // With the designer size of 150x150 this gives Dial = (1, 1, 150, 150).
      this.Dial = new System.Drawing.Rectangle( 1, 1, pbCompass.Width, pbCompass.Height);
      
      this.Lat = 0;
      this.Lon = 0;
      this.Dist = 0;
      this.bTo = false;

      brush = new SolidBrush(Color.White);

      dataBrush  = new SolidBrush(Color.Black);
      font  = new Font("Tahoma", 7, FontStyle.Regular);

      pen = new Pen(Color.Black);
      bluePen = new Pen(Color.Blue);
      blueBrush = new SolidBrush( Color.Blue );
      tick = new Pen(Color.Black);

      blackbrush = new SolidBrush(Color.Black);

      this.showOutline = true;
      this.drawTicks = true;
      this.showArrow = true;

      //Create bitmap and graphics for off screen drawing. 
      bmpOff  = new Bitmap(pbCompass.Width, pbCompass.Height);
      gxOff   = Graphics.FromImage(bmpOff);

		}


    //
    //  public void DrawBlank()
    //  Draw a blank dial - used when there is no data for some reason
    //
    public void DrawBlank()
    {
      // White fill wipes whatever the previous Draw left in the bitmap.
      gxOff.FillRectangle( brush, pbCompass.ClientRectangle );
      if( this.showOutline )
        gxOff.DrawRectangle(pen, new Rectangle(0, 0, pbCompass.Width - 1, pbCompass.Height - 1));
    }

    //
    //  public void Draw()
    //  Wrapper to call individual drawing methods to construct the dial
    //
    public void Draw()
    {

      // Clearing first is what stops the previous arrow and labels from showing through.
      gxOff.FillRectangle( brush, pbCompass.ClientRectangle );

      if( this.showOutline )
        gxOff.DrawRectangle(pen, new Rectangle(0, 0, pbCompass.Width - 1, pbCompass.Height - 1));

      // Ring and ticks go down before the arrow so the arrow paints on top of them.
      DrawCompass();

      // With the arrow off, a 4x4 blue dot marks the centre; for the 150 dial at (1,1) it spans
      // 74..78 on both axes.
      if( this.showArrow )
        DrawArrow();
      else
        gxOff.FillEllipse( blueBrush, new Rectangle( Dial.X + (Dial.Width/2) - 2, Dial.Y + (Dial.Height/2) - 2, 4, 4) );

      DrawCompassDirections();

      
      // Fixed 5-pixel line from y=2 to y=7 at the dial's horizontal centre, marking the top of the
      // dial.
      gxOff.DrawLine( bluePen, Dial.X + Dial.Width / 2, 2, Dial.X + Dial.Width / 2, 7 );
    }

    //
    // private void DrawCompass()
    // Draws the background of the compass dial
    //

    private void DrawCompass()
    {
      int x = Dial.X;
      int y = Dial.Y;
      int rad = Dial.Width / 2;
      int my_rad = Dial.Height / 2;

      // The ring is the ellipse inscribed in Dial, so a non-square Dial gives an oval.
      gxOff.DrawEllipse( tick, Dial );

      if( this.drawTicks )
        DrawTickMarks();

    }



    //
    //  private void DrawArrow()
    //  Arrow for GPS track up.  
    //
    private void DrawArrow()
    {
      SolidBrush gpsArrowBrush  = new SolidBrush(Color.Red);
      SolidBrush toArrowBrush   = new SolidBrush(Color.Blue);

      Pen gpsArrowPen = new Pen(Color.Red, 2);
      Pen toArrowPen = new Pen(Color.Blue, 2);

      int x  = Dial.X + (Dial.Width / 2);
      int y  = Dial.Y + (Dial.Height / 2);

      // Half-width of the arrow base; for a 150-pixel dial, 150*0.0503 = 7.545 rounds to 8.
      int height = Convert.ToInt32( Dial.Width * 0.0503);
      int width  = Convert.ToInt32( Dial.Width * 0.0503);

      int p1_x, p1_y, p2_x, p2_y, p3_x, p3_y, p4_x, p4_y, p5_x, p5_y, p6_x, p6_y;;
      p1_x=p1_y=p2_x=p2_y=p3_x=p3_y=p4_x=p4_y=p5_x=p5_y=p6_x=p6_y=0;
      double heading = 0;

      Point pt1;
      Point pt2;
      Point pt3;
      Point[] pts;

      Point pt1a;
      Point pt2a;
      Point pt3a;



      // C# % keeps the sign of the left operand, so Heading 0 gives -90; cos and sin accept the
      // negative angle unchanged. With Heading 30 and ToBearing 90 under bTo the angle is -150.
      if( this.bTo )
        heading = ( m_heading - m_toBearing - 90 ) % 360;
      else
        heading = ( Heading - 90 ) % 360;

      //Point to destination
      p1_x = Convert.ToInt32(x - (Dial.Width / 3 * Math.Cos( ToRadians(heading))));
      // x - r*cos and y + r*sin put angle -90 at the top of the dial. For Heading 0 and the 150
      // dial at (1,1), the centre is (76,76) and the tip is (76, 76-50) = (76,26); larger Heading
      // turns it counterclockwise.
      p1_y = Convert.ToInt32(y + (Dial.Height / 3 * Math.Sin( ToRadians(heading))));

      //Outside of dial coordinates
      p2_x = Convert.ToInt32(x - (Dial.Width / 2 * Math.Cos( ToRadians(heading - 180))));
      // Opposite point on the full radius; for Heading 0 that is (76,151), the bottom of the dial.
      p2_y = Convert.ToInt32(y + (Dial.Height / 2 * Math.Sin( ToRadians(heading - 180))));

      //Width of arrow
      p3_x = Convert.ToInt32(x - (width * Math.Cos( ToRadians(heading + 90))));
      // The two base corners sit at right angles to the heading; for Heading 0 they are (68,76)
      // and (84,76).
      p3_y = Convert.ToInt32(y + (height * Math.Sin( ToRadians (heading + 90))));

      p4_x = Convert.ToInt32(x - (width * Math.Cos( ToRadians(heading - 90))));
      p4_y = Convert.ToInt32(y + (height * Math.Sin( ToRadians(heading - 90))));

      //Draw Arrow pointed to TO point

      pt1 = new Point(p1_x, p1_y);
      pt2 = new Point(p3_x, p3_y);
      pt3 = new Point(p4_x, p4_y);

      Point[] ptList  = {
                          pt1,
                          pt2,
                          pt3
                        };

      pts = ptList;

      pt1a = new Point( p2_x, p2_y );
      pt2a = new Point( p3_x, p3_y );
      pt3a = new Point( p4_x, p4_y );

      // Red triangle from the tip to the two base corners, outlined and then filled; the line
      // below runs from the tip through the centre to the opposite edge.
      gxOff.DrawPolygon( gpsArrowPen, pts);
      gxOff.FillPolygon( gpsArrowBrush, pts);

      //Draw large beacon

      gxOff.DrawLine( gpsArrowPen, p1_x, p1_y, p2_x, p2_y );

      //Clean up
      gpsArrowBrush.Dispose();
      toArrowBrush.Dispose();
      gpsArrowPen.Dispose();
      toArrowPen.Dispose();
    }


    //
    //  private void DrawNeedle()
    //  Draws a true north/track needle.  Replacement for the arrow.
    //
    private void DrawNeedle()
    {
      try
      {
      SolidBrush northBrush   = new SolidBrush( Color.Red );
      SolidBrush southBrush   = new SolidBrush( Color.Blue );
      
      Pen northPen = new Pen(Color.Red);
      Pen southPen = new Pen(Color.Blue);

      int x  = Dial.X + (Dial.Width / 2);
      int y  = Dial.Y + (Dial.Height / 2);

      int height = Convert.ToInt32( Dial.Width * 0.0503 );
      int width  = Convert.ToInt32( Dial.Width * 0.0503 );

      int p1_x, p1_y, p2_x, p2_y, p3_x, p3_y, p4_x, p4_y, p5_x, p5_y, p6_x, p6_y;
      p1_x=p1_y=p2_x=p2_y=p3_x=p3_y=p4_x=p4_y=p5_x=p5_y=p6_x=p6_y=0;

      double heading = 0;

      Point pt1;
      Point pt2;
      Point pt3;
      Point[] pts;

      Point r1;
      Point r2;
      Point r3;
      Point[] oppositePts;


      if( this.bTo )
        heading = ( m_heading - m_toBearing - 90 ) % 360;
      else
        heading = ( Heading - 90 ) % 360;
      
      // Unlike the arrow, both needle tips reach the full radius: for Heading 0 on the 150 dial at
      // (1,1), (76,1) and (76,151).
      p1_x = Convert.ToInt32( x - ( Dial.Width / 2 * Math.Cos( ToRadians( heading ) ) ) );
      p1_y = Convert.ToInt32( y + ( Dial.Height / 2 * Math.Sin( ToRadians( heading ) ) ) );

      p2_x = Convert.ToInt32( x - ( Dial.Width / 2 * Math.Cos( ToRadians( heading - 180 ) ) ) );
      p2_y = Convert.ToInt32( y + ( Dial.Height / 2 * Math.Sin( ToRadians( heading - 180 ) ) ) );

      //Width of arrow
      p3_x = Convert.ToInt32( x - ( width * Math.Cos( ToRadians( heading + 90 ) ) ) );
      p3_y = Convert.ToInt32( y + ( height * Math.Sin( ToRadians( heading + 90 ) ) ) );

      p4_x = Convert.ToInt32( x - ( width * Math.Cos( ToRadians( heading - 90 ) ) ) );
      p4_y = Convert.ToInt32( y + ( height * Math.Sin( ToRadians( heading - 90 ) ) ) );

      //North arrow
      pt1 = new Point( p1_x, p1_y );
      pt2 = new Point( p3_x, p3_y );
      pt3 = new Point( p4_x, p4_y );

      pts = new Point[3] { pt1, pt2, pt3 };

      //South arrow
      r1 = new Point( p2_x, p2_y );
      r2 = new Point( p3_x, p3_y );
      r3 = new Point( p4_x, p4_y );

      oppositePts = new Point[3] { r1, r2, r3 };

      
      // pts, the triangle toward the heading direction, is drawn with the blue pen and brush, and
      // oppositePts, the opposite triangle, with the red ones.
      gxOff.DrawPolygon( southPen, pts );
      gxOff.FillPolygon( southBrush, pts );

      gxOff.DrawPolygon( northPen, oppositePts );
      gxOff.FillPolygon( northBrush, oppositePts );

      //Clean up
      northBrush.Dispose();
      southBrush.Dispose();
      northPen.Dispose();
      southPen.Dispose();
    }
    catch( Exception err )
    {
      // Any failure is rethrown as a plain Exception carrying the same message.
      throw new Exception( err.Message );
    }
    }

    //
    //  private void DrawBug()
    //  Draw a small bug showing the relative position of the target/waypoint.
    //
    private void DrawBug()
    {
      Pen bugPen  = new Pen(Color.Red);

      // Centre measured from Dial's corner; Dial.X and Dial.Y are added back when the bug is
      // drawn.
      int x         = Dial.Width / 2;
      int y         = Dial.Height / 2;
      int offset    = Convert.ToInt32(Dial.Width * 0.015);

      // Same label ring as DrawCompassDirections: for width 150, (75-2)*0.6933333 rounds to 51
      // wide and (75-2)*0.77 rounds to 56 tall.
      int pixWidth  = Convert.ToInt32( ( (x - offset) * 0.6933333) );
      int pixHeight = Convert.ToInt32( ( (y - offset) * 0.77) );

      // Always uses the bearing-relative angle, whatever bTo holds.
      double heading = ( m_heading - m_toBearing - 90 ) % 360;

      int tempHDG_x = Convert.ToInt32( x - offset - ( pixWidth * Math.Cos( ToRadians(heading) ) ) );
      int tempHDG_y = Convert.ToInt32( y - offset + ( pixHeight * Math.Sin( ToRadians( heading ) ) ) );

      // Subtracting offset before drawing the 4x4 circle roughly centres it on the computed point.
      gxOff.DrawEllipse( bugPen, Dial.X + tempHDG_x, Dial.Y + tempHDG_y, 4, 4 );

      //Clean up
      bugPen.Dispose();
    }
    
    private void DrawDopIndicator()
    {}

    //
    // private void DrawCompassDirections()
    // Puts the cardinal points on the compass dial.
    //
    private void DrawCompassDirections()
    {
      //This section finds the average between the points on the outside of the compass dial and the center
      int x       = Dial.Width / 2;
      int y       = Dial.Height / 2;
      // Offset shifts each label's top-left corner up and left so the text sits near its point;
      // for width 150 it is round(2.85) = 3.
      int offset  = Convert.ToInt32(Dial.Width * 0.019);

      //This finds the 2/3 distance from the center to the outside of the dial.
      int pixWidth   = Convert.ToInt32( ( (x - offset) * 0.6933333) );
      // For width 150: round(72*0.6933333) = 50 horizontally and round(72*0.77) = 55 vertically.
      int pixHeight  = Convert.ToInt32( ( (y - offset) * 0.77) );

      //Get the font size and create the font
      int  fontSize  = Convert.ToInt32(Dial.Width * 0.056);

      // Font size tracks the dial width (round(150*0.056) = 8) but never drops below 6.
      if( fontSize < 6 )
        fontSize = 6;

      Font drawFont  = new Font("Tahoma", fontSize, FontStyle.Regular );

      string point    = "";
      double heading  = 0.0;

      int convX, convY;
      int n_point;


      //draw the points of the compass on the dial
      for( int i = 0; i <= 360; i += 45 )
      {
          // Label positions are measured from the bitmap origin rather than from Dial.X and
          // Dial.Y. With Heading 0, i = 0 gives -90, the top; i = 90 gives 0, the left edge.
          heading = (( i - 90 ) % 360) + Heading;

          convX = Convert.ToInt32(x - offset - (pixWidth * Math.Cos(ToRadians(heading))));
          convY = Convert.ToInt32(y - offset + (pixHeight * Math.Sin(ToRadians( heading ))));

          // i runs 0..360 in steps of 45, so n_point takes 360, 315 and so on down to 0, each
          // landing on the top of one range below.
          n_point = 360 - i;

          if( (n_point > 0) && ( n_point <= 45 ) )
            point = "NE";
          if( (n_point > 45) && (n_point <= 90) )
            point = "E";
          if( ( n_point > 90) && (n_point <= 135) )
            point = "SE";
            
          if( (n_point > 135) && (n_point <= 180))
            point = "S";
          
          if( (n_point > 180) && (n_point <= 225))
            point = "SW";
            
          if( (n_point > 225) && (n_point <= 270))
            point = "W";
      
          if( (n_point > 270) && (n_point <= 315))
            point = "NW";

          // i = 0 and i = 360 both come out as N at the same spot, so N is drawn twice.
          if( ( ( n_point > 315 ) && ( n_point <= 360 ) ) || ( n_point == 0 ) || ( n_point == 360 ) )
            point = "N";      

          // DrawString places the text's top-left corner at the point, hence the earlier offset.
          gxOff.DrawString( point, drawFont, blackbrush, convX, convY );
      }

      drawFont.Dispose();

    }


    private static double ToRadians(double degrees)
    {

      double tempRad = 0.0;

      // For example, 180 degrees gives Math.PI and -90 gives -Math.PI/2.
      tempRad = degrees * Math.PI / 180;

      return tempRad;

    }

    private void DrawTickMarks()
    {
      //Creating base points for easier orientation
      int x = Dial.Width / 2;
      int y = Dial.Height / 2;
      int my_rad = Dial.Height / 2;
      double t_heading = 0;

      // Only every fifteenth degree passes the test below, giving 24 ticks.
      for( int i = 0; i < 360; i++ )
      {
        if( i % 15 == 0 )
        {
          // Since 360 and 90 are both multiples of 15, the ticks form the same evenly spaced set,
          // rotated by Heading.
          t_heading = ( ( i - 90 ) % 360 ) + Heading;

          // Here sine drives x and cosine drives y, the reverse of the label formulas. Each tick
          // runs inward from the full radius to radius/1.05, about 4 pixels for a radius of 75.
          gxOff.DrawLine( tick, x + (int)(my_rad/1 * Math.Sin(t_heading * Math.PI/180))
                          , y - (int)(my_rad/1 * Math.Cos(t_heading * Math.PI/180))
                          , x + (int)(my_rad/1.05f * Math.Sin(t_heading * Math.PI/180))
                          , y - (int)(my_rad/1.05f * Math.Cos(t_heading * Math.PI/180)));
        }
      }
    }

    /// <summary>
    /// Dial is left as it was, so the dial keeps its earlier size inside the new bitmap.
    /// </summary>
    private void uCompass_Resize(object sender, System.EventArgs e)
    {
      //Create bitmap and graphics for off screen drawing. 
      bmpOff  = new Bitmap(pbCompass.Width, pbCompass.Height);
      gxOff   = Graphics.FromImage(bmpOff);
    }


	}
}
