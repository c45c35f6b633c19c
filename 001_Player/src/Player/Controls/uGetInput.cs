/*
 * Shows one input request from the engine and returns the player's answer. BindInputData stores a
 * GetInputData record, shows its decoded text and optional image, then shows either a text box
 * with an Ok button or a column of buttons built from the choice strings fetched by the record's
 * object index. Both answer paths disable the on-screen keyboard and raise OnButton with a button
 * name ("ok" or empty), the answer text and the stored record. The viewable area's height is
 * recomputed whenever the keyboard is enabled or disabled. BindInputData must run before the
 * control gets focus, because the focus handler chooses what to focus from which panel is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Player.Controls
{
  public class uGetInput : uBase
  {
    public delegate void OnButtonHandler(string button, string data, WigUtils.GetInputData inputData);

    /// <summary>
    /// Backing delegate for OnButton; it is null with no subscribers, so every caller checks it
    /// first.
    /// </summary>
    private OnButtonHandler _OnButtonHandler;
    /// <summary>
    /// Set by BindInputData and passed back unchanged with each OnButton call.
    /// </summary>
    public WigUtils.GetInputData inputData;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lblHeading;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
    private System.Windows.Forms.Panel pnlViewableArea;
    private System.Windows.Forms.Panel pnlContent;
    private System.Windows.Forms.Label lblContent;
    private System.Windows.Forms.PictureBox pbContent;
    private System.Windows.Forms.Panel pnlTxtInput;
    private System.Windows.Forms.TextBox txtInput;
    private uButton button1;
    private System.Windows.Forms.Panel pnlMultiChoice;

    public event OnButtonHandler OnButton
    {
      add { _OnButtonHandler += value; }
      remove { _OnButtonHandler -= value; }
    }

    public uGetInput()
    {
      InitializeComponent();
      button1.Text = "Ok";
      button1.Click += new EventHandler(button1_Click);
    }

    public void CloseInputPanel()
    {
      this.inputPanel1.Enabled = false;
    }

    public void BindInputData(WigUtils.GetInputData data)
    {
      this.inputData = data;

      this.lblContent.Text = WigUtils.GMLDecode(data.text);
      // The label is sized to its decoded text, which the layout below depends on.
      this.lblContent.Height = WigUtils.GetTextHeight(this.lblContent, this.lblContent.Text, this.CreateGraphics());

      Bitmap m = WigUtils.GetMedia(data.mediaIdx);
      this.pbContent.Image = m;

      // With no media the picture box collapses; it stays at Top 6, so its Bottom is 6 and the
      // label lands at Top 12.
      if (m == null)
      {
        this.pbContent.Height = 0;
        this.pbContent.Width = 0;
      }
      else
      {
        this.pbContent.Height = m.Height;
        // The width is capped at 221, the label's width, so a 300-wide image is shown 221 wide.
        if (m.Width < 221)
        {
          this.pbContent.Width = m.Width;
        }
        else
        {
          this.pbContent.Width = 221;
        }

        // Images taller than 224 sit at the left edge. Shorter ones are centred on button1's
        // width, so a 240 button and a 100-wide image give Left 70.
        if (pbContent.Height > 224)
        {
          this.pbContent.Left = 3;
        }
        else
        {
          this.pbContent.Left = (button1.Width / 2) - (m.Width / 2);
        }
      }

      this.lblContent.Top = this.pbContent.Bottom + 6;

      // Any other input type leaves both panels as they were.
      if (data.inputType == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.InputType.MultipleChoice)
      {
        BuildMultiChoice(data);
      }
      else if (data.inputType == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.InputType.Number ||
               data.inputType == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.InputType.Text)
      {
        pnlMultiChoice.Visible = false;
        pnlTxtInput.Visible = true;
        this.txtInput.Text = "";
      }
    }

    private void BuildMultiChoice(WigUtils.GetInputData inputData)
    {
      pnlMultiChoice.Visible = true;
      pnlTxtInput.Visible = false;

      CloseInputPanel();
      // The keyboard was just disabled, so the full height below the header is available.
      pnlViewableArea.Height = this.Height - panel1.Height;

      string[] choices = Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.GetZInputChoiceStrings(inputData.objIdx);

      pnlMultiChoice.Controls.Clear();

      int p = 0;
      // Buttons are added in reverse so that, with top docking, choices[0] ends up at the top. It
      // is also the last control, the one the focus handler focuses.
      for (int i = choices.Length - 1; i > -1; i--)
      {
        uButton b = new uButton();
        b.Text = choices[i];
        b.Tag = choices[i];
        b.Dock = DockStyle.Top;
        b.TabIndex = i+1;
        b.Click += new EventHandler(b_Click);
        p = p + b.Height;
        pnlMultiChoice.Controls.Add(b);
      }
      // The panel takes the buttons' total height, capped at 75% of the viewable area. With a 295
      // area the cap is 221, and three 32-high buttons give 96.
      pnlMultiChoice.Height = p <= (int)(pnlViewableArea.Height * 0.75) ? p : (int)(pnlViewableArea.Height * 0.75);
    }

    void b_LostFocus(object sender, EventArgs e)
    {
      ((uButton)sender).BackColor = Color.LightGray;
    }

    void b_GotFocus(object sender, EventArgs e)
    {
      ((uButton)sender).BackColor = Color.DodgerBlue;
    }

    /// <summary>
    /// Tag holds the choice string, which becomes the answer; the button name is empty to mark a
    /// choice.
    /// </summary>
    void b_Click(object sender, EventArgs e)
    {
      inputPanel1.Enabled = false;
      if (_OnButtonHandler != null)
        this._OnButtonHandler("", ((uButton)sender).Tag.ToString(), inputData);
    }

    void button1_Click(object sender, EventArgs e)
    {
      inputPanel1.Enabled = false;
      string txt = this.txtInput.Text;
      // Line breaks become spaces so the answer is one line; "\r\n" turns into two spaces.
      txt = txt.Replace("\r", " ");
      txt = txt.Replace("\n", " ");
      if (_OnButtonHandler != null)
        this._OnButtonHandler("ok", txt, inputData);
    }

    /// <summary>
    /// The soft-key menus are frmMain's; hosted on any other form there are none to set.
    /// </summary>
    private void uGetInput_GotFocus(object sender, EventArgs e)
    {
      frmMain main = this.FindForm() as frmMain;
      if (main != null)
      {
        main.menuClose.Enabled = false;
        main.menuExit.Enabled = false;
        main.menuRightSoftKey.Enabled = true;
        main.BtnBackVisible(true);
        main.menuRightSoftKey.Text = "Cancel";
        main.pbSatRecp.BringToFront();
      }

      // Focusing the text box fires txtInput_GotFocus, which enables the keyboard and shrinks the
      // viewable area.
      if (pnlTxtInput.Visible)
      {
        this.txtInput.Focus();
      }
      else
      {
        pnlMultiChoice.AutoScrollPosition = new System.Drawing.Point(0, 0);
        ((uButton)pnlMultiChoice.Controls[pnlMultiChoice.Controls.Count - 1]).Focus();
      }
    }

    private void txtInput_GotFocus(object sender, EventArgs e)
    {
      this.inputPanel1.Enabled = true;
    }

    private void inputPanel1_EnabledChanged(object sender, EventArgs e)
    {
      if (this.inputPanel1.Enabled)
      {
        // While the keyboard is up, its height is taken out of the area under the header.
        pnlViewableArea.Height = this.Height - panel1.Height - inputPanel1.Bounds.Height;
      }
      else
      {
        pnlViewableArea.Height = this.Height - panel1.Height;
      }
    }

    public void SetPanelViewableArea()
    {
      // The handler ignores its arguments, so nulls are fine. The assignment after it wins over
      // any height set by inputPanel1_EnabledChanged during the call.
      this.uGetInput_GotFocus(null, null);
      this.pnlViewableArea.Height = this.Height - this.panel1.Height - 24;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The header is docked at the top. The viewable area sits below it, with content filling it
    /// and the text and choice panels docked at its bottom.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.lblHeading = new System.Windows.Forms.Label();
      this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
      this.pnlViewableArea = new System.Windows.Forms.Panel();
      this.pnlContent = new System.Windows.Forms.Panel();
      this.lblContent = new System.Windows.Forms.Label();
      this.pbContent = new System.Windows.Forms.PictureBox();
      this.pnlTxtInput = new System.Windows.Forms.Panel();
      this.txtInput = new System.Windows.Forms.TextBox();
      this.button1 = new uButton();
      this.pnlMultiChoice = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.pnlViewableArea.SuspendLayout();
      this.pnlContent.SuspendLayout();
      this.pnlTxtInput.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.FromArgb(18, 70, 120);
      this.panel1.Controls.Add(this.lblHeading);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(240, 25);
      // 
      // lblHeading
      // 
      this.lblHeading.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblHeading.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      this.lblHeading.ForeColor = System.Drawing.Color.White;
      this.lblHeading.Location = new System.Drawing.Point(0, 0);
      this.lblHeading.Name = "lblHeading";
      this.lblHeading.Size = new System.Drawing.Size(240, 25);
      this.lblHeading.Text = "Player Input";
      // 
      // inputPanel1
      // 
      this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
      // 
      // pnlViewableArea
      // 
      this.pnlViewableArea.Controls.Add(this.pnlContent);
      this.pnlViewableArea.Controls.Add(this.pnlTxtInput);
      this.pnlViewableArea.Controls.Add(this.pnlMultiChoice);
      this.pnlViewableArea.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlViewableArea.Location = new System.Drawing.Point(0, 25);
      this.pnlViewableArea.Name = "pnlViewableArea";
      this.pnlViewableArea.Size = new System.Drawing.Size(240, 270);
      // 
      // pnlContent
      // 
      this.pnlContent.AutoScroll = true;
      this.pnlContent.Controls.Add(this.lblContent);
      this.pnlContent.Controls.Add(this.pbContent);
      this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlContent.Location = new System.Drawing.Point(0, 0);
      this.pnlContent.Name = "pnlContent";
      this.pnlContent.Size = new System.Drawing.Size(240, 109);
      // 
      // lblContent
      // 
      this.lblContent.Location = new System.Drawing.Point(3, 39);
      this.lblContent.Name = "lblContent";
      this.lblContent.Size = new System.Drawing.Size(221, 21);
      // 
      // pbContent
      // 
      this.pbContent.Location = new System.Drawing.Point(3, 6);
      this.pbContent.Name = "pbContent";
      this.pbContent.Size = new System.Drawing.Size(221, 30);
      // 
      // pnlTxtInput
      // 
      this.pnlTxtInput.Controls.Add(this.txtInput);
      this.pnlTxtInput.Controls.Add(this.button1);
      this.pnlTxtInput.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlTxtInput.Location = new System.Drawing.Point(0, 109);
      this.pnlTxtInput.Name = "pnlTxtInput";
      this.pnlTxtInput.Size = new System.Drawing.Size(240, 50);
      // 
      // txtInput
      // 
      this.txtInput.AcceptsTab = true;
      this.txtInput.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtInput.Location = new System.Drawing.Point(0, 0);
      this.txtInput.Name = "txtInput";
      this.txtInput.Size = new System.Drawing.Size(240, 21);
      this.txtInput.TabIndex = 7;
      this.txtInput.GotFocus += new System.EventHandler(this.txtInput_GotFocus);
      // 
      // button1
      // 
      this.button1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.button1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.button1.Location = new System.Drawing.Point(0, 18);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(240, 32);
      this.button1.TabIndex = 6;
      this.button1.TabStop = false;
      // 
      // pnlMultiChoice
      // 
      this.pnlMultiChoice.AutoScroll = true;
      this.pnlMultiChoice.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlMultiChoice.Location = new System.Drawing.Point(0, 159);
      this.pnlMultiChoice.Name = "pnlMultiChoice";
      this.pnlMultiChoice.Size = new System.Drawing.Size(240, 111);
      this.pnlMultiChoice.Visible = false;
      // 
      // uGetInput
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.pnlViewableArea);
      this.Controls.Add(this.panel1);
      this.Name = "uGetInput";
      this.Size = new System.Drawing.Size(240, 320);
      this.GotFocus += new System.EventHandler(this.uGetInput_GotFocus);
      this.panel1.ResumeLayout(false);
      this.pnlViewableArea.ResumeLayout(false);
      this.pnlContent.ResumeLayout(false);
      this.pnlTxtInput.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
