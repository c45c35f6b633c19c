/*
 * Shows one zone's outline on a picture box and lets the user drag an item's or character's icon
 * to a spot inside it, then returns that spot as a latitude/longitude. The constructor runs
 * CalculateWorld first, because it sets the pixel scales and the origin that every later
 * lat/lon-to-pixel conversion uses; only then are the zone points turned into pts. All drawing
 * goes to an off-screen bitmap, and DrawShape always runs before DrawObject because DrawShape
 * clears that bitmap. The mouse handlers share the objSelected, mouseDown and mouseDrop flags and
 * objRect to drive dragging, and on OK the caller reads ObjectLatLon and InZone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZonesAuthor.map;
using ZonesFramework;
using StormSource.Gps;
using Player;

namespace ZonesAuthor.ZObjects
{
	public class frmZoneObjectRef : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblObjectZone;
		private System.Windows.Forms.PictureBox pbZoneMap;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.CheckBox chkDistances;
		private System.Windows.Forms.PictureBox pbNoImage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Off-screen canvas: DrawShape and DrawObject paint into bmpZoneShape through gxOff, and
		/// DrawShape then assigns the bitmap to pbZoneMap.
		/// </summary>
		private System.Drawing.Graphics gxOff;
		private System.Drawing.Bitmap bmpZoneShape;

		private ZonesFramework.Zone zone;
		private ZonesFramework.ZObject zObject;

		private System.Drawing.Brush brushWhite;
		private System.Drawing.Brush brushBlue;
		private System.Drawing.Pen penBlue;
		private System.Drawing.Font font;
		private System.Drawing.Brush brush;

		private decimal pixelsPerFootWidth;
		private decimal pixelsPerFootHeight;

		/// <summary>
		/// Scale from degrees to pixels, set by CalculateWorld; both are zero when the padded
		/// bounds have no extent.
		/// </summary>
		private decimal pixelsPerLat;
		private decimal pixelsPerLon;
		/// <summary>
		/// Lat/lon of the pixel origin, taken from the padded lowLeft corner in CalculateWorld.
		/// </summary>
		private double nwlat;
		private double nwlon;
		private Position centerPos;
		private PositionCollection positionCollection;

		private Rectangle zoneMapRect;
		/// <summary>
		/// Screen box of the icon: hit-tested on mouse down and moved while dragging; otherwise
		/// DrawObject resets it to where the icon was drawn.
		/// </summary>
		private Rectangle objRect;
		/// <summary>
		/// objSelected means a drag is in progress. mouseDrop means a drag has ended, so later
		/// redraws keep the icon at objRect instead of recomputing its position from the stored
		/// location.
		/// </summary>
		private bool objSelected = false;
		private bool mouseDown = false;
		private bool mouseDrop = false;

		/// <summary>
		/// Top-left pixel of the icon as last drawn; btnOk_Click converts it to ObjectLatLon.
		/// </summary>
		private Point objectPt;
		public  Utils.LatLonPosition ObjectLatLon;
		public  Zone InZone;

		public frmZoneObjectRef(ZonesFramework.Zone zone, ZonesFramework.ZObject zObject)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			bmpZoneShape = new System.Drawing.Bitmap(pbZoneMap.Width, pbZoneMap.Height);
			gxOff = System.Drawing.Graphics.FromImage(bmpZoneShape);
			this.zone = zone;
			InZone = zone;
			this.zObject = zObject;

			// Must be set before CalculateWorld, which divides its width and height by the degree
			// span.
			zoneMapRect = new Rectangle(0,0,pbZoneMap.Width,pbZoneMap.Height);
			brushWhite = new SolidBrush(System.Drawing.Color.White);
			brushBlue = new SolidBrush(System.Drawing.Color.Blue);
			penBlue = new Pen(System.Drawing.Color.Blue);
			font = new Font("Tahoma", 8);
			brush = new SolidBrush(System.Drawing.Color.Black);

			CalculateWorld();
			lblObjectZone.Text = "[" + zObject.GetType().Name + " " + zObject.Name + "] in zone " + zone.Name;
			pts = new Point[0];
			
			// One slot per zone point, because positionCollection was filled from the same
			// ZonePointCollection.
			pts = new Point[positionCollection.Count];
			int i = 0;
			foreach (ZonePoint pt in zone.ZonePointCollection)
			{
				Point p = Utils.CalcXYFromLatLon(pt.Latitude, pt.Longitude, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
				pts[i] = p;
				i++;
			}
			DrawShape();
			DrawObject();
		}
		/// <summary>
		/// Works out the icon position. An Item or Character uses its stored location, but falls
		/// back to the zone's geographic center when that location is exactly 0,0 or when its pixel
		/// falls outside the zone polygon; other ZObject types keep the newly made ZonePoint.
		/// </summary>
		private void DrawObject()
		{
			Point objCoord = new Point();
			Utils.LatLonPoint g = new Utils.LatLonPoint();
			ZMediaObject zm = new ZMediaObject();
			Image zMedia = new System.Drawing.Bitmap(16,16);
			ZonePoint zp = new ZonePoint();
			if(zObject is Item)
				zp = ((Item)zObject).ObjectLocation;
			if(zObject is Character)
				zp = ((Character)zObject).ObjectLocation;
			if(zp.Latitude==0 && zp.Longitude==0)
			{
				g = Utils.GetGeographicCenter(CartridgeData.GetPtsFromZonePoints(zone.ZonePointCollection));
				objCoord = Utils.CalcXYFromLatLon(g.lat, g.lon, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
			}
			else
			{
				objCoord = Utils.CalcXYFromLatLon(zp.Latitude, zp.Longitude, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
				if(!Utils.Contains(objCoord,pts))
				{
					g = Utils.GetGeographicCenter(CartridgeData.GetPtsFromZonePoints(zone.ZonePointCollection));
					objCoord = Utils.CalcXYFromLatLon(g.lat, g.lon, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
				}
			}
			zm = ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge,zObject);
			try
			{
				// The default media file is loaded again on every redraw; any failure to load it
				// falls back to the hidden pbNoImage picture.
				zMedia = new System.Drawing.Bitmap(zm.Filename);
			}
			catch 
			{
				zMedia = pbNoImage.Image;
			}
			// During a drag, or after one has ended, the position held in objRect overrides the
			// computed one.
			if(objSelected || mouseDrop)
			{
				objCoord.X = objRect.X;
				objCoord.Y = objRect.Y;
			}
			if(zMedia!=null)
			{
				gxOff.DrawImage(zMedia,new Rectangle(objCoord.X,objCoord.Y,16,16));
			}
			else
			{
				gxOff.DrawString(zObject.Name,font,brushBlue,objCoord);
			}
			// Only bitmaps loaded from file here are disposed; the pbNoImage image belongs to that
			// control and is reused on every draw.
			if(zMedia!=null && zMedia!=pbNoImage.Image)
				zMedia.Dispose();
			// While the icon is selected, the blue outline marks the drag box. Otherwise objRect
			// moves to the drawn position, so the next mouse down hit-tests the icon where it is
			// seen.
			if(objSelected)
			{
				gxOff.DrawRectangle(penBlue,objRect);
			}
			else
			{
				objRect = new Rectangle(objCoord.X,objCoord.Y,16,16);
			}
			objectPt = objCoord;
			Utils.LatLonPosition a = Utils.CalculateLatLonFromXY(objectPt,nwlon,nwlat,pixelsPerLon,pixelsPerLat);
			zp.Latitude = a.Latitude;
			zp.Longitude = a.Longitude;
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmZoneObjectRef));
			this.label1 = new System.Windows.Forms.Label();
			this.lblObjectZone = new System.Windows.Forms.Label();
			this.pbZoneMap = new System.Windows.Forms.PictureBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.chkDistances = new System.Windows.Forms.CheckBox();
			this.pbNoImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbZoneMap)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbNoImage)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(22, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(530, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Locate an Object within a zone.";
			// 
			// lblObjectZone
			// 
			this.lblObjectZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblObjectZone.Location = new System.Drawing.Point(22, 44);
			this.lblObjectZone.Name = "lblObjectZone";
			this.lblObjectZone.Size = new System.Drawing.Size(304, 23);
			this.lblObjectZone.TabIndex = 1;
			this.lblObjectZone.Text = "Object | Zone";
			// 
			// pbZoneMap
			// 
			this.pbZoneMap.BackColor = System.Drawing.Color.White;
			this.pbZoneMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbZoneMap.Location = new System.Drawing.Point(25, 70);
			this.pbZoneMap.Name = "pbZoneMap";
			this.pbZoneMap.Size = new System.Drawing.Size(508, 376);
			this.pbZoneMap.TabIndex = 2;
			this.pbZoneMap.TabStop = false;
			this.pbZoneMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbZoneMap_MouseMove);
			this.pbZoneMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbZoneMap_MouseDown);
			this.pbZoneMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbZoneMap_MouseUp);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(186, 461);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(268, 461);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// chkDistances
			// 
			this.chkDistances.AutoSize = true;
			this.chkDistances.Location = new System.Drawing.Point(25, 455);
			this.chkDistances.Name = "chkDistances";
			this.chkDistances.Size = new System.Drawing.Size(99, 17);
			this.chkDistances.TabIndex = 5;
			this.chkDistances.Text = "View Distances";
			this.chkDistances.UseVisualStyleBackColor = true;
			this.chkDistances.CheckedChanged += new System.EventHandler(this.chkDistances_CheckedChanged);
			// 
			// pbNoImage
			// 
			this.pbNoImage.Image = ((System.Drawing.Image)(resources.GetObject("pbNoImage.Image")));
			this.pbNoImage.Location = new System.Drawing.Point(495, 455);
			this.pbNoImage.Name = "pbNoImage";
			this.pbNoImage.Size = new System.Drawing.Size(16, 16);
			this.pbNoImage.TabIndex = 6;
			this.pbNoImage.TabStop = false;
			this.pbNoImage.Visible = false;
			// 
			// frmZoneObjectRef
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(561, 492);
			this.Controls.Add(this.pbNoImage);
			this.Controls.Add(this.chkDistances);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.pbZoneMap);
			this.Controls.Add(this.lblObjectZone);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmZoneObjectRef";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Locate an Object within a Zone";
			((System.ComponentModel.ISupportInitialize)(this.pbZoneMap)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbNoImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Builds the pixel frame from the zone's bounding box. Sorting positionCollection gives
		/// the lowest and highest latitudes and then the highest and lowest longitudes, which form
		/// the lowLeft and upRight corners.
		/// </summary>
		private void CalculateWorld()
		{
			positionCollection = new PositionCollection();
			foreach(ZonePoint zPt in this.zone.ZonePointCollection)
			{
				positionCollection.Add( new Position(zPt.Latitude.ToString(), zPt.Longitude.ToString()) );
			}
			//calculate diagonal distance, feet

			double hdFeet;

			// Taken before sorting, so the distance follows the zone points in their stored order;
			// hdFeet feeds only the pixels-per-foot scales.
			Distance distance = positionCollection.TotalDistance;
			hdFeet = distance.ToFeet().Value;

			//sort positionCollection by Latitudes
			positionCollection.Sort(new ZonePointComparer(true));

			//find lowest latitude to use as lower-left position
			Position lowLeft = new Position(positionCollection[0].Latitude.ToString(),"0");
			//find highest latitude to use as upper-right position
			Position upRight = new Position(positionCollection[positionCollection.Count-1].Latitude.ToString(),"0");

			//sort by longitudes; the highest longitude goes to the lower-left position
			positionCollection.Sort(new ZonePointComparer(false));
			lowLeft.Longitude = positionCollection[positionCollection.Count-1].Longitude;

			//the lowest longitude goes to the upper-right position
			upRight.Longitude = positionCollection[0].Longitude;

			// Each corner is pushed out by two CalculateOffset calls with distance 100: lowLeft
			// along bearings 315 then 270, upRight along 135 then 90, which widens the frame
			// beyond the zone's own extremes.
			Utils.OffsetPoint offsetpoint = new Utils.OffsetPoint();
			Utils.CalculateOffset(100, 315, lowLeft.Longitude.DecimalDegrees, lowLeft.Latitude.DecimalDegrees, ref offsetpoint);
			lowLeft.Latitude.DecimalDegrees = offsetpoint.lat; //y
			lowLeft.Longitude.DecimalDegrees = offsetpoint.lon; // x

			Utils.CalculateOffset(100, 270, lowLeft.Longitude.DecimalDegrees, lowLeft.Latitude.DecimalDegrees, ref offsetpoint);
			lowLeft.Latitude.DecimalDegrees = offsetpoint.lat; //y
			lowLeft.Longitude.DecimalDegrees = offsetpoint.lon; // x

			Utils.CalculateOffset(100, 135, upRight.Longitude.DecimalDegrees, upRight.Latitude.DecimalDegrees, ref offsetpoint);
			upRight.Latitude.DecimalDegrees = offsetpoint.lat; //y
			upRight.Longitude.DecimalDegrees = offsetpoint.lon; // x

			Utils.CalculateOffset(100, 90, upRight.Longitude.DecimalDegrees, upRight.Latitude.DecimalDegrees, ref offsetpoint);
			upRight.Latitude.DecimalDegrees = offsetpoint.lat; //y
			upRight.Longitude.DecimalDegrees = offsetpoint.lon; // x


			//calculate pixels per lat/lon
			try
			{
				// An int size divided by a double span gives a double. A zero span yields infinity
				// or NaN, the decimal cast then throws OverflowException, and the catch turns that
				// into zero scales. Example: a height of 376 over a span of 0.004 degrees gives
				// 94000 pixels per degree, negative if the span is negative.
				pixelsPerLat = (decimal)(double)(this.zoneMapRect.Height / (lowLeft.Latitude.DecimalDegrees - upRight.Latitude.DecimalDegrees));
				pixelsPerLon = (decimal)(double)(this.zoneMapRect.Width / (lowLeft.Longitude.DecimalDegrees - upRight.Longitude.DecimalDegrees));
			}
			catch
			{
				pixelsPerLat = 0;
				pixelsPerLon = 0;
			}

			//calculate pixels per feet
			try
			{
				// A zero hdFeet makes the decimal division throw DivideByZeroException, which the
				// catch turns into zero scales.
				this.pixelsPerFootWidth = (decimal)this.zoneMapRect.Width/(decimal)hdFeet;
				this.pixelsPerFootHeight = (decimal)this.zoneMapRect.Height/(decimal)hdFeet;
			}
			catch
			{
				this.pixelsPerFootWidth = 0;
				this.pixelsPerFootHeight = 0;
			}
			// The padded lowLeft corner becomes the origin that every CalculateXYFromLatLon and
			// CalculateLatLonFromXY call in the form measures from.
			this.nwlat					= lowLeft.Latitude.DecimalDegrees;
			this.nwlon					= lowLeft.Longitude.DecimalDegrees;

			// centerPos is the lat/lon under the map's centre pixel.
			Utils.LatLonPosition p = Utils.CalculateLatLonFromXY(new Point(zoneMapRect.Width/2,zoneMapRect.Height/2),nwlon, nwlat, pixelsPerLon, pixelsPerLat);
			centerPos = new Position(p.Latitude.ToString(),p.Longitude.ToString());

		}

		/// <summary>
		/// Redraws both layers so the distance labels appear or vanish.
		/// </summary>
		private void chkDistances_CheckedChanged(object sender, System.EventArgs e)
		{
			DrawShape();
			DrawObject();
		}

		/// <summary>
		/// Ending a drag sets mouseDrop, so this redraw and every later one keep the icon at the
		/// dropped objRect; a release that did not start a drag leaves mouseDrop as it was.
		/// </summary>
		private void pbZoneMap_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.objSelected)
				this.mouseDrop = true;
			this.objSelected = false;
			this.mouseDown = false;
			DrawShape();
			DrawObject();
		}

		/// <summary>
		/// Moves the icon only while a drag is active, and only when the cursor shifted by 4,4 lies
		/// inside the zone polygon, which keeps the icon within the zone; objRect's top-left
		/// follows the cursor.
		/// </summary>
		private void pbZoneMap_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.mouseDown)
			{
				if(this.objSelected)
				{
					if(Utils.Contains(new Point(e.X+4,e.Y+4),this.pts))
					{
						objRect = new Rectangle(e.X,e.Y,16,16);
						DrawShape();
						DrawObject();
					}
				}
			}
		}

		/// <summary>
		/// Pixel vertices of the zone in ZonePointCollection order, used both for drawing and for
		/// the containment tests.
		/// </summary>
		Point[] pts;

		/// <summary>
		/// Clears the bitmap, then draws more than three vertices as a closed polygon, exactly
		/// three as a triangle of lines, and fewer as 3-pixel dots.
		/// </summary>
		private void DrawShape()
		{
			gxOff.FillRectangle(brushWhite,new Rectangle(0,0,pbZoneMap.Width,pbZoneMap.Height));
			if(pts.Length>3)
			{
				gxOff.DrawPolygon(penBlue,pts);
			}
			else
			{
				if(pts.Length==3)
				{
					gxOff.DrawLine(penBlue,pts[0].X,pts[0].Y,pts[1].X,pts[1].Y);
					gxOff.DrawLine(penBlue,pts[1].X,pts[1].Y,pts[2].X,pts[2].Y);
					gxOff.DrawLine(penBlue,pts[2].X,pts[2].Y,pts[0].X,pts[0].Y);
				}
				else
				{
					foreach(Point p in pts)
					{
						gxOff.FillEllipse(brushBlue,p.X,p.Y,3,3);
					}
				}
			}
			if(this.chkDistances.Checked)
			{
				if(pts.Length>2)
				{
					// For each edge, with the last vertex pairing back to the first, both pixel
					// ends are converted back to lat/lon and measured in feet as a two-position
					// path, so the figures carry the rounding of the pixel grid.
					PositionCollection pcol = new PositionCollection();
					for(int i = 0;i<pts.Length;i++)
					{
						Point pt = pts[i];
						Point nextpt = new Point(0,0);
						if(i==pts.Length-1)
						{
							nextpt = pts[0];
						}
						else
						{
							nextpt = pts[i+1];
						}
						Utils.LatLonPosition lpos = Utils.CalculateLatLonFromXY(pt,nwlon,nwlat,pixelsPerLon,pixelsPerLat);
						Utils.LatLonPosition npos = Utils.CalculateLatLonFromXY(nextpt,nwlon,nwlat,pixelsPerLon,pixelsPerLat);
						pcol.Clear();
						pcol.Add(new Position((Latitude)lpos.Latitude,(Longitude)lpos.Longitude));
						pcol.Add(new Position((Latitude)npos.Latitude,(Longitude)npos.Longitude));
						// The label sits at the edge midpoint shifted 10 pixels left; for example,
						// edge (0,0)-(100,40) is labelled at (40,20).
						Point ptMid = new Point((pt.X+nextpt.X)/2-10,(pt.Y+nextpt.Y)/2);
						string sDist = string.Empty;
						Distance d = pcol.TotalDistance;
						sDist = d.ToFeet().ToString();
						gxOff.DrawString(sDist,font,brush,ptMid.X,ptMid.Y);
					}
				}
				// When distances are shown, vertex dots are drawn over the outline and labels.
				foreach(Point p in pts)
				{
					gxOff.FillEllipse(brushBlue,p.X,p.Y,3,3);
				}
			}
			this.pbZoneMap.Image = bmpZoneShape;
		}
		/// <summary>
		/// A 1x1 rectangle at the cursor is tested against objRect, so a drag starts only on the
		/// icon; mouseDrop is cleared while the drag runs.
		/// </summary>
		private void pbZoneMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Rectangle rc = new Rectangle(e.X,e.Y,1,1);
			if(rc.IntersectsWith(this.objRect))
			{
				this.mouseDown = true;
				this.mouseDrop = false;
				this.objSelected = true;
			}
		}

		/// <summary>
		/// Runs before the dialog closes with OK, since that is btnOk's DialogResult; objectPt is
		/// wherever DrawObject last drew the icon, whether dragged or not.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			ObjectLatLon = Utils.CalculateLatLonFromXY(objectPt,nwlon, nwlat, pixelsPerLon, pixelsPerLat);
		}
	}
}
