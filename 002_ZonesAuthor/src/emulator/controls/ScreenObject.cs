using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZonesAuthor.emulator.controls {
    /// <summary>
    /// Base class for all screen elements.
    /// </summary>
    public abstract class ScreenObject {
        /// <summary>
        /// Image drawing attributes.
        /// </summary>
        private ImageAttributes m_attr;
        public ImageAttributes attr {
            get { return m_attr; }
            set { m_attr = value; }
        }//attr

        /// <summary>
        /// Image to be drawn.
        /// </summary>
        private Bitmap m_bmp;
        public Bitmap bmp {
            get { return m_bmp; }
            set {
                m_bmp = value;
                // The attributes are rebuilt on every assignment, so any attr set earlier is
                // replaced once bmp is set again.
                attr = new ImageAttributes();
                // The top-left pixel's colour becomes the transparent key, so that pixel must show
                // background. Setting a null bitmap throws here, because GetPixel is called on the
                // value.
                attr.SetColorKey(value.GetPixel(0, 0), value.GetPixel(0, 0));
            }
        }

        /// <summary>
        /// Rectangle of this screen element.
        /// </summary>
        private Rectangle m_rect;
        public Rectangle Rect {
            get { return m_rect; }
            set { m_rect = value; }
        }

        /// <summary>
        /// Constructor for abstract ScreenObject.
        /// </summary>
        /// <param name="rect"></param>
        public ScreenObject(Rectangle rect) {
            // This overload leaves bmp and attr null until a bitmap is assigned.
            m_rect = rect;
        }

        /// <summary>
        /// Constructor for abstract ScreenObject.
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="bmp"></param>
        public ScreenObject(Rectangle rect, Bitmap bmp) {
            m_rect = rect;
            // This goes through the property so the colour key is set up along with the bitmap.
            this.bmp = bmp;
        }

        /// <summary>
        /// Method to draw the screen element.
        /// </summary>
        /// <param name="gxOff"></param>
        abstract public void Draw(Graphics gxOff);
    }//class ScreenObject

}//ns controls
