/*
 * Builds the settings dialog for a blend effect: the user picks a second image from a file or the
 * clipboard, a blend mode and a layer-swap flag, and these are stored in an
 * EffectPluginConfigToken. Any image taken in is stretched to the source surface size and copied
 * into a Surface, so the token carries pixels matching the source. Nearly every control change
 * calls FinishTokenUpdate, which refreshes the token from the controls through
 * InitTokenFromDialog. The blend-mode list is filled on Load from an XML file when it exists, or
 * otherwise from a built-in list.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Web;
using ListItem = System.Web.UI.WebControls.ListItem;

using PaintDotNet;
using PaintDotNet.Effects;

namespace BlendModesPlus
{
    public class EffectPluginConfigDialog
        : EffectConfigDialog
    {
        /// <summary>
        /// Built from the user's Documents folder and read only in the Load handler; when no file
        /// exists there, the built-in mode list is used.
        /// </summary>
        public string xmlpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Paint.NET User Files\\BlendModesPlus\\BlendModes.xml";

        public EffectPluginConfigDialog()
        {
            InitializeComponent();
        }

        protected override void InitialInitToken()
        {
            theEffectToken = new EffectPluginConfigToken();
        }

        protected override void InitTokenFromDialog()
        {
            // Runs on every token refresh, so an existing file is read again and re-stretched each
            // time, for example on every keystroke in the path box.
            if (File.Exists(FilePathTextbox.Text))
            {
                LoadFileImage();
            }

            ((EffectPluginConfigToken)EffectToken).FromClipboard = ClipboardRB.Checked;

            // The clipboard image is captured whenever one is present, whichever radio button is
            // checked; FromClipboard alone records the user's choice.
            if (Clipboard.ContainsImage())
            {

                ((EffectPluginConfigToken)EffectToken).ClipboardImage = StretchToSource(Clipboard.GetImage());

            }
            ((EffectPluginConfigToken)EffectToken).FilePath = FilePathTextbox.Text;
            ((EffectPluginConfigToken)EffectToken).BlendMode = BlendModeComboBox.Text;
            ((EffectPluginConfigToken)EffectToken).SwapLayers = SwapLayersCB.Checked;
        }

        /// <summary>
        /// Reads the file into LoadedImage, stretched to the source; a file that is not a readable
        /// image is ignored, as a missing one is.
        /// </summary>
        private void LoadFileImage()
        {
            // Only OutOfMemoryException is caught, which GDI+ raises for a file it cannot decode;
            // any other exception passes to the caller.
            try
            {
                ((EffectPluginConfigToken)EffectToken).LoadedImage = StretchToSource(Image.FromFile(FilePathTextbox.Text));
            }
            catch (OutOfMemoryException)
            {
            }
        }

        /// <summary>
        /// The image stretched to the size of the source surface, copied into a surface; the image
        /// and its stretched copy are released, so the file is not held open.
        /// </summary>
        private Surface StretchToSource(Image image)
        {
            // The Bitmap constructor with a size resizes without keeping the aspect ratio: a
            // 100x50 image over a 400x300 source gives a 400x300 surface.
            using (image)
            using (Bitmap bitmap = new Bitmap(image, EffectSourceSurface.Bounds.Size))
            {
                return Surface.CopyFromBitmap(bitmap);
            }
        }

        protected override void InitDialogFromToken(EffectConfigToken effectToken)
        {
            // Setting these controls raises their change events, so restoring a token also runs
            // the handlers that reload images and refresh the token.
            EffectPluginConfigToken token = (EffectPluginConfigToken)effectToken;

            ClipboardRB.Checked = token.FromClipboard;
            FilePathTextbox.Text = token.FilePath;
            BlendModeComboBox.Text = token.BlendMode;
            SwapLayersCB.Checked = token.SwapLayers;
        }

      
        #region inizialize
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Button BrowseButton;
        private Button buttonCancel;
        private Button buttonOK;
        private TextBox FilePathTextbox;
        /// <summary>
        /// ClipboardRB and BrowseRB share this group box, which makes them exclusive: checking one
        /// unchecks the other.
        /// </summary>
        private GroupBox ITBGroupBox;
        private RadioButton ClipboardRB;
        private RadioButton BrowseRB;
        private ComboBox BlendModeComboBox;
        private CheckBox SwapLayersCB;

        /// <summary>
        /// BrowseRB starts checked, so a file is the default source, and the DropDownList style
        /// limits the blend mode to listed entries.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EffectPluginConfigDialog));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.ITBGroupBox = new System.Windows.Forms.GroupBox();
            this.ClipboardRB = new System.Windows.Forms.RadioButton();
            this.BrowseRB = new System.Windows.Forms.RadioButton();
            this.FilePathTextbox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.BlendModeComboBox = new System.Windows.Forms.ComboBox();
            this.SwapLayersCB = new System.Windows.Forms.CheckBox();
            this.ITBGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(307, 121);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(220, 121);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // ITBGroupBox
            // 
            this.ITBGroupBox.Controls.Add(this.ClipboardRB);
            this.ITBGroupBox.Controls.Add(this.BrowseRB);
            this.ITBGroupBox.Controls.Add(this.FilePathTextbox);
            this.ITBGroupBox.Controls.Add(this.BrowseButton);
            this.ITBGroupBox.Location = new System.Drawing.Point(12, 12);
            this.ITBGroupBox.Name = "ITBGroupBox";
            this.ITBGroupBox.Size = new System.Drawing.Size(370, 71);
            this.ITBGroupBox.TabIndex = 3;
            this.ITBGroupBox.TabStop = false;
            this.ITBGroupBox.Text = "Image to blend...";
            // 
            // ClipboardRB
            // 
            this.ClipboardRB.AutoSize = true;
            this.ClipboardRB.Location = new System.Drawing.Point(7, 47);
            this.ClipboardRB.Name = "ClipboardRB";
            this.ClipboardRB.Size = new System.Drawing.Size(154, 17);
            this.ClipboardRB.TabIndex = 6;
            this.ClipboardRB.TabStop = true;
            this.ClipboardRB.Text = "Copy Image From Clipboard";
            this.ClipboardRB.UseVisualStyleBackColor = true;
            this.ClipboardRB.CheckedChanged += new System.EventHandler(this.ClipboardRB_CheckedChanged);
            // 
            // BrowseRB
            // 
            this.BrowseRB.AutoSize = true;
            this.BrowseRB.Checked = true;
            this.BrowseRB.Location = new System.Drawing.Point(7, 24);
            this.BrowseRB.Name = "BrowseRB";
            this.BrowseRB.Size = new System.Drawing.Size(14, 13);
            this.BrowseRB.TabIndex = 5;
            this.BrowseRB.TabStop = true;
            this.BrowseRB.UseVisualStyleBackColor = true;
            this.BrowseRB.CheckedChanged += new System.EventHandler(this.BrowseRB_CheckedChanged);
            // 
            // FilePathTextbox
            // 
            this.FilePathTextbox.Location = new System.Drawing.Point(27, 21);
            this.FilePathTextbox.Name = "FilePathTextbox";
            this.FilePathTextbox.Size = new System.Drawing.Size(256, 20);
            this.FilePathTextbox.TabIndex = 0;
            this.FilePathTextbox.TextChanged += new System.EventHandler(this.FilePathTextbox_TextChanged);
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(289, 19);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(75, 23);
            this.BrowseButton.TabIndex = 1;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // BlendModeComboBox
            // 
            this.BlendModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BlendModeComboBox.FormattingEnabled = true;
            this.BlendModeComboBox.Location = new System.Drawing.Point(12, 89);
            this.BlendModeComboBox.MaxDropDownItems = 100;
            this.BlendModeComboBox.Name = "BlendModeComboBox";
            this.BlendModeComboBox.Size = new System.Drawing.Size(370, 21);
            this.BlendModeComboBox.TabIndex = 4;
            this.BlendModeComboBox.SelectedIndexChanged += new System.EventHandler(this.BlendModeComboBox_SelectedIndexChanged);
            // 
            // SwapLayersCB
            // 
            this.SwapLayersCB.AutoSize = true;
            this.SwapLayersCB.Location = new System.Drawing.Point(12, 120);
            this.SwapLayersCB.Name = "SwapLayersCB";
            this.SwapLayersCB.Size = new System.Drawing.Size(93, 17);
            this.SwapLayersCB.TabIndex = 5;
            this.SwapLayersCB.Text = "Swap Layers?";
            this.SwapLayersCB.UseVisualStyleBackColor = true;
            this.SwapLayersCB.CheckedChanged += new System.EventHandler(this.SwapLayersCB_CheckedChanged);
            // 
            // EffectPluginConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(394, 156);
            this.Controls.Add(this.SwapLayersCB);
            this.Controls.Add(this.BlendModeComboBox);
            this.Controls.Add(this.ITBGroupBox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EffectPluginConfigDialog";
            this.Text = "BlendModes Plus";
            this.Load += new System.EventHandler(this.EffectPluginConfigDialog_Load);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.ITBGroupBox, 0);
            this.Controls.SetChildIndex(this.BlendModeComboBox, 0);
            this.Controls.SetChildIndex(this.SwapLayersCB, 0);
            this.ITBGroupBox.ResumeLayout(false);
            this.ITBGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The token is completed before the dialog closes with OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            FinishTokenUpdate();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {

            // DialogResult is left unset, so ShowDialog reports Cancel.
            Close();
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileOpenDialog = new OpenFileDialog();
            fileOpenDialog.AddExtension = true;
            fileOpenDialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
            fileOpenDialog.Multiselect = false;
            fileOpenDialog.ShowHelp = false;

            // The dialog is disposed on both paths; cancelling leaves the path unchanged.
            if (fileOpenDialog.ShowDialog() != DialogResult.OK)
            {
                fileOpenDialog.Dispose();
                return;
            }
            FilePathTextbox.Text = fileOpenDialog.FileName;
            fileOpenDialog.Dispose();
            FinishTokenUpdate();
        }

        private void FilePathTextbox_TextChanged(object sender, EventArgs e)
        {
            FinishTokenUpdate();
        }

        private void BlendModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FinishTokenUpdate();
        }

        private void SwapLayersCB_CheckedChanged(object sender, EventArgs e)
        {
            FinishTokenUpdate();
        }


        /// <summary>
        /// A switch between the radio buttons raises CheckedChanged on both, so each handler acts
        /// on whichever button is now checked. Going from file to clipboard, both handlers load the
        /// clipboard image.
        /// </summary>
        private void BrowseRB_CheckedChanged(object sender, EventArgs e)
        {
            if (BrowseRB.Checked)
            {
                if (File.Exists(FilePathTextbox.Text))
                {
                    LoadFileImage();
                }
            }
            if (ClipboardRB.Checked)
            {
                // With no image on the clipboard, LoadedImage is cleared to null rather than
                // keeping the previous file image.
                if (Clipboard.ContainsImage())
                {
                    ((EffectPluginConfigToken)EffectToken).LoadedImage = StretchToSource(Clipboard.GetImage());
                }
                else
                {
                    ((EffectPluginConfigToken)EffectToken).LoadedImage = null;
                }
            }
                FinishTokenUpdate();
        }

        private void ClipboardRB_CheckedChanged(object sender, EventArgs e)
        {
            if (ClipboardRB.Checked)
            {
                if (Clipboard.ContainsImage())
                {
                    ((EffectPluginConfigToken)EffectToken).LoadedImage = StretchToSource(Clipboard.GetImage());
                }
                else
                {
                    ((EffectPluginConfigToken)EffectToken).LoadedImage = null;
                }
            }
            // Mirrors BrowseRB_CheckedChanged so the same load happens whichever button's event
            // arrives first.
            if (BrowseRB.Checked)
            {
                if (File.Exists(FilePathTextbox.Text))
                {
                    LoadFileImage();
                }
            }
            FinishTokenUpdate();
        }

        private void EffectPluginConfigDialog_Load(object sender, EventArgs e)
        {
            
            if (File.Exists(xmlpath))
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the loader from fetching external resources such as DTDs
                // named in the file.
                doc.XmlResolver = null;
                
                doc.Load(xmlpath);
                
                XmlNodeList modes = doc.SelectNodes("BlendModes/Mode");
                
                foreach (XmlNode mode in modes)
                {
                    // Each BlendModes/Mode element adds one entry; the ComboBox shows
                    // ListItem.ToString, which is the first child's text, and that text becomes
                    // the token's BlendMode. A Mode with one child uses that child's text for both
                    // text and value.
                    BlendModeComboBox.Items.Add(new ListItem(mode.FirstChild.InnerText, mode.LastChild.InnerText));
                }
            }
            else
            { 
                 // These strings are what the token's BlendMode receives when no XML file is
                 // found.
                 BlendModeComboBox.Items.AddRange(new object[] {
            "Normal",
            "Additive",
            "Average",
            "Blue",
            "Color",
            "Color Burn",
            "Color Dodge",
            "Cyan",
            "Darken",
            "Difference",
            "Divide",
            "Exclusion",
            "Glow",
            "Grain Extract",
            "Grain Merge",
            "Green",
            "Hard Light",
            "Hard Mix",
            "Hue",
            "Lighten",
            "Linear Burn",
            "Linear Dodge",
            "Linear Light",
            "Luminosity",
            "Magenta",
            "Multiply",
            "Negation",
            "Overlay",
            "Phoenix",
            "Pin Light",
            "Red",
            "Reflect",
            "Saturation",
            "Screen",
            "Signed Difference",
            "Soft Light",
            "Stamp",
            "Vivid Light",
            "Yellow"});
            }
        }
    }
    
}
