/*
 * Shows one zone's outline in a fixed-size dialog. The constructor sizes an off-screen bitmap to
 * the picture box. CalculateWorld then builds a padded north-west/south-east bounding box and
 * pixels-per-degree scales from the zone's points. DrawShape uses those to turn each point into
 * pixels, draw the outline and optionally label every edge with its length. CalculateWorld must
 * run first, because DrawShape reads the position list, origin and scales it sets.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZonesFramework;
using static ZonesFramework.Enums;
using StormSource.Gps;
using ZonesAuthor.map;

namespace ZonesAuthor.ZObjects
{
	public class frmViewShape : System.Windows.Forms.Form
	{
		System.Drawing.Graphics	 gxOff;					// Graphics object for OffScreen Graphics
		Bitmap bmpZoneShape;
		ZonesFramework.Zone zone;
		Brush brushWhite;
		Brush brushBlue;
		Pen penBlue;
		Font font;
		Brush brush;
		decimal pixelsPerFootWidth;
		decimal pixelsPerFootHeight;
		/// <summary>
		/// Pixels per degree, set in CalculateWorld; they fall back to 0 when the bounding box has
		/// no span in that direction.
		/// </summary>
		decimal pixelsPerLat;
		decimal pixelsPerLon;
		/// <summary>
		/// North-west corner of the padded bounding box, used as pixel (0,0) for every
		/// lat/lon-to-pixel conversion in DrawShape.
		/// </summary>
		double nwlat,nwlon;
		Position centerPos;
		PositionCollection positionCollection;
		/// <summary>
		/// Only its Width and Height are used for scaling; the projection origin comes from
		/// nwlat/nwlon, not from this rectangle's location.
		/// </summary>
		Rectangle zoneMapRect;
		DistanceUom distUom;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.PictureBox picShape;
		private System.Windows.Forms.CheckBox chkDistances;
		private System.ComponentModel.Container components = null;

		public frmViewShape(Zone zone, DistanceUom distUom)
		{
			InitializeComponent();
			
			// The bitmap has the same size as the picture box, so points scaled to zoneMapRect's
			// size fall inside it.
			bmpZoneShape = new Bitmap(this.picShape.Width,this.picShape.Height);
			this.gxOff = System.Drawing.Graphics.FromImage(this.bmpZoneShape);

			this.zone = zone;
			this.zoneMapRect = new Rectangle(this.picShape.Location,this.picShape.Size);

			this.brushWhite = new SolidBrush(Color.White);
			this.brushBlue = new SolidBrush(Color.Blue);
			this.penBlue = new Pen(Color.Blue);
			this.font = new Font("Tahoma",8);
			this.brush = new SolidBrush(Color.Black);
			this.distUom = distUom;

			// Order matters: DrawShape divides nothing itself and relies entirely on the scales
			// and origin computed here.
			CalculateWorld();
			DrawShape();

			this.lblMsg.Text = "Shape of Zone " + zone.Name;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			this.brushWhite.Dispose();
			this.penBlue.Dispose();
			this.brushBlue.Dispose();
			this.font.Dispose();
			this.brush.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.picShape = new System.Windows.Forms.PictureBox();
            this.chkDistances = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picShape)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(176, 336);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(56, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(8, 8);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(392, 23);
            this.lblMsg.TabIndex = 1;
            // 
            // picShape
            // 
            this.picShape.BackColor = System.Drawing.Color.White;
            this.picShape.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picShape.Location = new System.Drawing.Point(8, 40);
            this.picShape.Name = "picShape";
            this.picShape.Size = new System.Drawing.Size(392, 288);
            this.picShape.TabIndex = 2;
            this.picShape.TabStop = false;
            // 
            // chkDistances
            // 
            this.chkDistances.AutoSize = true;
            this.chkDistances.Checked = true;
            this.chkDistances.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDistances.Location = new System.Drawing.Point(258, 336);
            this.chkDistances.Name = "chkDistances";
            this.chkDistances.Size = new System.Drawing.Size(103, 17);
            this.chkDistances.TabIndex = 3;
            this.chkDistances.Text = "Show Distances";
            this.chkDistances.UseVisualStyleBackColor = true;
            this.chkDistances.CheckedChanged += new System.EventHandler(this.chkDistances_CheckedChanged);
            // 
            // frmViewShape
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(408, 366);
            this.Controls.Add(this.chkDistances);
            this.Controls.Add(this.picShape);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmViewShape";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zone Shape";
            ((System.ComponentModel.ISupportInitialize)(this.picShape)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void DrawShape() 
		{
			// Clearing the whole bitmap first is what lets a redraw with distances unchecked
			// remove earlier labels.
			gxOff.FillRectangle(this.brushWhite,new Rectangle(new Point(0,0),picShape.Size));

			Point[] points = new Point[0];
			int i = 0;
			// Sized from positionCollection, which CalculateWorld built from the same zone points,
			// so the counts match as long as the zone is unchanged between the calls.
			points = new System.Drawing.Point[this.positionCollection.Count];
			// Reads the zone's own collection, not the sorted positionCollection, so the outline
			// follows the stored vertex order.
			foreach(ZonePoint zp in this.zone.ZonePointCollection) 
			{
				Point pt = Utils.CalcXYFromLatLon(zp.Latitude,zp.Longitude,nwlon,nwlat,pixelsPerLon,pixelsPerLat); 
				points[i] = pt;
				i++;
			}
			// Four or more points draw a closed polygon, exactly three draw an explicit triangle,
			// and zero to two points draw dots only.
			if(points.Length>3) 
			{
				this.gxOff.DrawPolygon(penBlue,points);
			}
			else if(points.Length==3) 
			{
				this.gxOff.DrawLine(this.penBlue,points[0].X,points[0].Y,points[1].X,points[1].Y);
				this.gxOff.DrawLine(this.penBlue,points[1].X,points[1].Y,points[2].X,points[2].Y);
				this.gxOff.DrawLine(this.penBlue,points[2].X,points[2].Y,points[0].X,points[0].Y);
			}
			else 
			{
				foreach(Point p in points) 
				{
					this.gxOff.FillEllipse(this.brushBlue,p.X,p.Y,3,3);
				}
			}
			
			if(chkDistances.Checked) 
			{
				// Edge labels need at least three points; with fewer, only the vertex dots below
				// are drawn.
				if(points.Length>2) 
				{
					PositionCollection posCol = new PositionCollection();
					for(int i1=0;i1<points.Length;i1++) 
					{
						Point p1 = points[i1];
						Point p2 = new Point(0,0);
						// The last vertex pairs with the first to close the ring, e.g. with 4
						// points i1=3 measures the edge back to points[0].
						if(i1==points.Length-1) 
						{
							p2 = points[0];
						}
						else 
						{
							p2 = points[i1+1];
						}

						// Lengths are measured between pixel positions converted back to lat/lon,
						// so they carry the rounding of the integer pixel grid.
						Utils.LatLonPosition pos1 = Utils.CalculateLatLonFromXY(p1,nwlon,nwlat,pixelsPerLon,pixelsPerLat);
						Utils.LatLonPosition pos2 = Utils.CalculateLatLonFromXY(p2,nwlon,nwlat,pixelsPerLon,pixelsPerLat);
						posCol.Clear();
						posCol.Add(new Position((Latitude)(double)pos1.Latitude,(Longitude)(double)pos1.Longitude));
						posCol.Add(new Position((Latitude)(double)pos2.Latitude,(Longitude)(double)pos2.Longitude));

						// Label sits at the edge midpoint shifted 10 px left, e.g. (100,50) and
						// (200,150) give (140,100).
						Point center = new Point((p1.X+p2.X)/2-10,(p1.Y+p2.Y)/2);
						string buf = string.Empty;
						// A unit not matched below leaves buf empty, so that edge gets no visible
						// label.
						if(distUom==DistanceUom.Feet) 
						{
							buf = posCol.TotalDistance.ToFeet().ToString();
						}
						else if(distUom==DistanceUom.Kilometers) 
						{
							buf = posCol.TotalDistance.ToKilometers().ToString();
						}
						else if(distUom==DistanceUom.Meters) 
						{
							buf = posCol.TotalDistance.ToMeters().ToString();
						}
						else if(distUom==DistanceUom.Miles) 
						{
							buf = posCol.TotalDistance.ToStatuteMiles().ToString();
						}
						else if(distUom==DistanceUom.NauticalMiles) 
						{
							buf = posCol.TotalDistance.ToNauticalMiles().ToString();
						}
						this.gxOff.DrawString(buf,this.font,this.brush,center.X,center.Y);
					}
				}

				// Dots are drawn after the labels so they stay on top.
				foreach(System.Drawing.Point p in points) 
				{
					this.gxOff.FillEllipse(this.brushBlue,p.X,p.Y,3,3);
				}
			}
			this.picShape.Image = this.bmpZoneShape;
		}
		private void CalculateWorld() 
		{
			this.positionCollection = new PositionCollection();
			foreach(ZonePoint zp in this.zone.ZonePointCollection) 
			{
				this.positionCollection.Add(new Position(zp.Latitude.ToString(),zp.Longitude.ToString()));
			}
			// Total path length in feet of the unsorted points; it is only used for the per-foot
			// scales below.
			double totalDistance = this.positionCollection.TotalDistance.ToFeet().Value;
			
			// get latitude
			this.positionCollection.Sort(new ZonePointComparer(true));
			// Latitudes come from the first and last entries after sorting; the longitude "0" is a
			// placeholder replaced after the second sort.
			Position nw = new Position(this.positionCollection[0].Latitude.ToString(),"0");
			Position se = new Position(this.positionCollection[this.positionCollection.Count-1].Latitude.ToString(),"0");
			// get longitude
			this.positionCollection.Sort(new ZonePointComparer(false));
			nw.Longitude = this.positionCollection[this.positionCollection.Count-1].Longitude;
			se.Longitude = this.positionCollection[0].Longitude;

			// expand the map to include 100' on each side of the zone
			Utils.OffsetPoint offsetPoint = new Utils.OffsetPoint();
			// Each corner is moved twice, diagonally and then sideways: north-west at 315 then
			// 270, south-east at 135 then 90.
			Utils.CalculateOffset(100,315,nw.Longitude.DecimalDegrees,nw.Latitude.DecimalDegrees,ref offsetPoint);
			nw.Latitude.DecimalDegrees = offsetPoint.lat;
			nw.Longitude.DecimalDegrees = offsetPoint.lon;
			Utils.CalculateOffset(100,270,nw.Longitude.DecimalDegrees,nw.Latitude.DecimalDegrees,ref offsetPoint);
			nw.Latitude.DecimalDegrees = offsetPoint.lat;
			nw.Longitude.DecimalDegrees = offsetPoint.lon;
			Utils.CalculateOffset(100,135,se.Longitude.DecimalDegrees,se.Latitude.DecimalDegrees,ref offsetPoint);
			se.Latitude.DecimalDegrees = offsetPoint.lat;
			se.Longitude.DecimalDegrees = offsetPoint.lon;
			Utils.CalculateOffset(100,90,se.Longitude.DecimalDegrees,se.Latitude.DecimalDegrees,ref offsetPoint);
			se.Latitude.DecimalDegrees = offsetPoint.lat;
			se.Longitude.DecimalDegrees = offsetPoint.lon;

			try 
			{
				// A zero span (one point, or all points on one latitude or longitude) makes this
				// throw, and both scales become 0.
				this.pixelsPerLat = (decimal)(this.zoneMapRect.Height / (nw.Latitude.DecimalDegrees - se.Latitude.DecimalDegrees));
				this.pixelsPerLon = (decimal)(this.zoneMapRect.Width / (nw.Longitude.DecimalDegrees - se.Longitude.DecimalDegrees));
			}
			catch 
			{
				this.pixelsPerLat = 0;
				this.pixelsPerLon = 0;
			}
			try 
			{	
				// A zero total distance, e.g. a single point, throws DivideByZeroException and
				// leaves both per-foot scales at 0.
				this.pixelsPerFootWidth = this.zoneMapRect.Width / ((decimal)totalDistance * 1);
				this.pixelsPerFootHeight = this.zoneMapRect.Height / ((decimal)totalDistance * 1);
			}
			catch 
			{
				this.pixelsPerFootWidth = 0;
				this.pixelsPerFootHeight = 0;
			}

			this.nwlat = (double)nw.Latitude.DecimalDegrees;
			this.nwlon = (double)nw.Longitude.DecimalDegrees;

			// Converts the map's pixel centre back to lat/lon with the scales just computed.
			Utils.LatLonPosition centerLL = Utils.CalculateLatLonFromXY(new Point(this.zoneMapRect.Width/2,this.zoneMapRect.Height/2),this.nwlon,this.nwlat,this.pixelsPerLon,this.pixelsPerLat);
			this.centerPos = new Position(centerLL.Latitude.ToString(),centerLL.Longitude.ToString());
		}

		private void chkDistances_CheckedChanged(object sender, EventArgs e)
		{
			// Rebuilds the entire bitmap, because the check box only changes whether labels and
			// extra dots are drawn.
			this.DrawShape();
		}
	}
}
