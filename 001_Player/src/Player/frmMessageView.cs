/*
 * Shows a given text in a read-only rich text box that fills the form, which opens centred on its
 * parent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Player
{
  /// <summary>
  /// Summary description for frmMessageView.
  /// </summary>
  public class frmMessageView : System.Windows.Forms.Form
  {
    private System.Windows.Forms.RichTextBox richTextBox1;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMessageView));
      this.richTextBox1 = new System.Windows.Forms.RichTextBox();
      this.SuspendLayout();
      // 
      // richTextBox1
      // 
      this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.richTextBox1.Location = new System.Drawing.Point(0, 0);
      this.richTextBox1.Name = "richTextBox1";
      this.richTextBox1.ReadOnly = true;
      this.richTextBox1.Size = new System.Drawing.Size(549, 528);
      this.richTextBox1.TabIndex = 0;
      this.richTextBox1.Text = "";
      // 
      // frmMessageView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(549, 528);
      this.Controls.Add(this.richTextBox1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimizeBox = false;
      this.Name = "frmMessageView";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Messages";
      this.ResumeLayout(false);

    }

    /// <summary>
    /// The text is assigned after InitializeComponent because the rich text box only exists once
    /// that has run, and the designer sets it empty there.
    /// </summary>
    public frmMessageView(string text)
    {
      InitializeComponent();
      richTextBox1.Text = text;
    }
  }
}
