/*
 * Shows an 8-by-6 grid of 48 push buttons, each holding a thumbnail of the image's selected area
 * recoloured by ColorFlipRotateEffectConfigToken with Mapping set to the row and Invert to the
 * column, and lets the user pick one with the mouse or arrow keys. Initialize should run once the
 * control has its final width, because it sizes the thumbnails from CalcSizingConstants. Every
 * change of choice goes through SetSelection, which stores selectedButton, repaints and raises
 * SelectionChanged. SelectedRow and SelectedColumn read and write the same index as row times 8
 * plus column.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Runtime;
using System.ComponentModel;
using PaintDotNet;
using PaintDotNet.Effects;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;

namespace LanviVio.Norvitra.Effects {
	/// <summary>
	/// Grid of thumbnail buttons for choosing a color flip/rotate variation.
	/// </summary>
	internal class FlipRotateSelector : System.Windows.Forms.UserControl {
		/// <summary>
		/// Visual state of one button: DrawButtons picks it, and ButtonRenderer turns it into a
		/// theme part or a ControlPaint style.
		/// </summary>
		enum ButtonState {
			Normal,
			Hot,
			Pressed,
			Selected
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Indexed row times 8 plus column, matching the button numbers; slot 0 holds the
		/// unmodified base thumbnail, and all 48 are disposed with the control.
		/// </summary>
		private Surface[] thumbnails = new Surface[8 * 6];
		/// <summary>
		/// Recomputed from the client width, so the literal only holds until CalcSizingConstants
		/// first runs.
		/// </summary>
		int buttonSize = 56;
		int thumbnailSize;
		int thumbnailOffset;

		/// <summary>
		/// -1 means no button is hot; pressedButton uses -1 the same way.
		/// </summary>
		private int hotButton = -1;
		/// <summary>
		/// Starts at 0, the top-left button.
		/// </summary>
		int selectedButton;
		int pressedButton = -1;
		int previousPressedButton = -1;
		/// <summary>
		/// True from a mouse press until its release, so OnMouseMove selects each button the
		/// pointer is dragged across.
		/// </summary>
		bool tracking;

		public FlipRotateSelector() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.DoubleBuffered = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}

				foreach (Surface surface in this.thumbnails) {
					if (surface != null) {
						surface.Dispose();
					}
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Must follow sizing so thumbnailSize is current; the surfaces made here are not rebuilt
		/// on later resizes.
		/// </summary>
		internal void Initialize(Surface surface, PdnRegion roi) {
			this.CalcSizingConstants();
			Surface baseThumbnail = this.GetBaseThumbnail(surface, roi);
			this.CreatePreviewThumbnails(baseThumbnail);			
		}

		private Surface GetBaseThumbnail(Surface surface, PdnRegion roi) {
			// A non-rectangular region contributes its bounding rectangle, so pixels outside the
			// region but inside its bounds also appear in the thumbnails.
			Rectangle selection = Utility.GetRegionBounds(roi);
			Surface selectedArea = new Surface(new Size(selection.Width, selection.Height));
			selectedArea.CopySurface(surface, selection);
			// ComputeThumbnailSize gives a size fitting within thumbnailSize; the full-size copy
			// is disposed once the scaled copy exists.
			Size thumbnailSize = Utility.ComputeThumbnailSize(selectedArea.Size, this.thumbnailSize);
			Surface baseThumbnail = new Surface(thumbnailSize);
			baseThumbnail.SuperSamplingFitSurface(selectedArea);
			selectedArea.Dispose();
			selectedArea = null;
			return baseThumbnail;
		}

		private void CreatePreviewThumbnails(Surface thumb) {
			// Create the sample thumbnails
			this.thumbnails[0] = thumb;
			int index = 0;
			UnaryPixelOp op;
			// One token is reused; each pass sets Mapping and Invert before reading Uop, so the op
			// matches that cell.
			ColorFlipRotateEffectConfigToken token = new ColorFlipRotateEffectConfigToken();
			// The outer loop is the row (Mapping, 0..5) and the inner one the column (Invert, 0..7),
			// so index runs row-major like GetButtonNumberFromLocation.
			for (int row = 0; row < 6; row++) {
				for (int column = 0; column < 8; column++) {
					// Cell 0 (Mapping 0, Invert 0) keeps the plain base thumbnail; every other
					// cell clones it, so each op starts from unprocessed pixels rather than from
					// the previous cell's result.
					if (index > 0) {
						Surface surface = thumbnails[0].Clone();
						token.Mapping = row;
						token.Invert = column;
						op = token.Uop;
						op.Apply(surface, surface.Bounds);						
						this.thumbnails[index] = surface;
					}
					index++;
				}
			}
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			this.CalcSizingConstants();
		}
		/// <summary>
		/// Calculates the button and thumbnail sizes from the client width.
		/// </summary>
		private void CalcSizingConstants() {
			// Example: a width of 448 gives 56-pixel buttons, 48-pixel thumbnails (56 minus 56/7 =
			// 8) and a 4-pixel offset, so 4 + 48 + 4 fill a button; integer division can leave up
			// to 7 unused pixels at the right edge.
			this.buttonSize = this.ClientSize.Width / 8;
			this.thumbnailSize = this.buttonSize - (this.buttonSize / 7);
			this.thumbnailOffset = this.buttonSize / 14;
		}

		/// <summary>
		/// Called when [paint].
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			// Buttons are drawn first so the thumbnails and focus rectangle land on top of them.
			DrawButtons(e);
			DrawPreviewThumbnails(e.Graphics);			
			DrawFocusRectangle(e);
		}

		private void DrawButtons(PaintEventArgs e) {
			// ButtonRenderer and its theme renderers are created anew on every paint.
			ButtonRenderer buttonRender = new ButtonRenderer();
			int currentButton = 0;
			for (int row = 0; row < 6; row++) {
				for (int column = 0; column < 8; column++) {
					Rectangle buttonRectangle = new Rectangle(column * this.buttonSize, row * this.buttonSize, this.buttonSize, this.buttonSize);
					// Only buttons touching the invalidated area are redrawn.
					if (buttonRectangle.IntersectsWith(e.ClipRectangle)) {						
						// Pressed wins over Selected, which wins over Hot, when a button is more
						// than one of these.
						ButtonState buttonState = ButtonState.Normal;
						if (currentButton == this.pressedButton) {
							buttonState = ButtonState.Pressed;
						}
						else if (currentButton == this.selectedButton) {
							buttonState = ButtonState.Selected;
						}
						else if (currentButton == this.hotButton) {
							buttonState = ButtonState.Hot;
						}
						buttonRender.DrawBackground(e.Graphics, buttonRectangle, buttonState);												
					}
					currentButton++;
				}
			}
		}

		private void DrawPreviewThumbnails(Graphics g) {
			Surface surface = this.thumbnails[0];
			// Nothing is drawn before Initialize has filled the array.
			if (surface != null) {
				// Centring uses the thumbnail's real size, which may be smaller than thumbnailSize
				// along one side and stays as built even if the control is later resized.
				int xAdjust = this.thumbnailOffset + (this.thumbnailSize - surface.Size.Width) / 2;
				int yAdjust = this.thumbnailOffset + (this.thumbnailSize - surface.Size.Height) / 2;
				int index = 0;
				for (int row = 0; row < 6; row++) {
					for (int column = 0; column < 8; column++) {						
						using (Bitmap bitmap = this.thumbnails[index].CreateAliasedBitmap()) {
							g.DrawImageUnscaled(bitmap, column * this.buttonSize + xAdjust, row * this.buttonSize + yAdjust);
						}
						index++;
					}
				}
			}
		}

		private void DrawFocusRectangle(PaintEventArgs e) {
			if (this.Focused) {
				using (Pen focusPen = new Pen(Color.Black)) {
					focusPen.DashStyle = DashStyle.Dot;
					focusPen.Alignment = PenAlignment.Inset;
					Rectangle bounds = this.ClientRectangle;
					// Shrinking by one pixel keeps the right and bottom edges of the dotted
					// rectangle inside the client area.
					bounds.Width -= 1;
					bounds.Height -= 1;
					e.Graphics.DrawRectangle(focusPen, bounds);
				}
			}
		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			// Repainting on focus changes shows or hides the focus rectangle.
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			this.Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			int mouseOverIndex = this.hotButton;
			// A pointer outside the client area keeps the current hot button, so nothing changes
			// until it re-enters or OnMouseLeave clears it.
			if(this.ClientRectangle.Contains(e.Location)){
				mouseOverIndex = this.GetButtonNumberFromLocation(e.Location);				
			}			
			if (this.hotButton != mouseOverIndex) {
				this.hotButton = mouseOverIndex;
				// While the mouse button is held, passing over a new button makes it both pressed
				// and selected.
				if (this.tracking) {
					this.pressedButton = mouseOverIndex;
					if (this.pressedButton != this.selectedButton) {
						this.SetSelection(this.pressedButton);
					}
					else {
						this.Invalidate();
					}
				}
				else {
					this.Invalidate();
				}
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			this.tracking = true;
			// Stored but never read.
			this.previousPressedButton = this.selectedButton;
			// A press on the already selected button only repaints it in the pressed look; a press
			// on any other button raises SelectionChanged.
			this.pressedButton = this.GetButtonNumberFromLocation(e.Location);
			if (this.pressedButton != this.selectedButton) {
				this.SetSelection(this.pressedButton);
			}
			else {
				this.Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			// Tracking is left on, so if the button is still held when the pointer returns,
			// dragging resumes selecting.
			this.hotButton = -1;
			this.pressedButton = -1;
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			// Any release ends tracking; only one inside the control selects.
			this.tracking = false;
			if (this.ClientRectangle.Contains(e.Location)) {
				this.pressedButton = -1;
				int buttonNumber = this.GetButtonNumberFromLocation(e.Location);
				if (buttonNumber != this.selectedButton) {
					this.SetSelection(buttonNumber);
				}
				else {
					this.Invalidate();
				}
			}
			else {
				this.Invalidate();
			}
		}

		private int GetButtonNumberFromLocation(Point location) {
			// Example: with 56-pixel buttons, the point (120, 60) gives column 2 and row 1, which
			// is button 10.
			int column = Math.Min(location.X / this.buttonSize, 7);
			int row = Math.Min(location.Y / this.buttonSize, 5);
			// Column plus row times 8; the leftover pixels past the grid's right and bottom edges
			// count as the last column and row, so the index stays within 0..47.
			return column + row * 8;
		}

		private void SetSelection(int selection) {
			this.selectedButton = selection;
			// Refresh paints at once, so the new selection is on screen before SelectionChanged
			// handlers run.
			this.Refresh();
			this.OnSelectionChanged();
		}

		public int SelectedRow {
			get { return this.selectedButton / 8; }
			set {
				// Keeps the current column; value is not range-checked, so callers must pass 0 to
				// 5 here, and 0 to 7 to SelectedColumn, to stay on the grid.
				this.selectedButton = value * 8 + this.SelectedColumn;
			}
		}

		public int SelectedColumn {
			get { return this.selectedButton % 8; }
			set {
				this.selectedButton = this.SelectedRow * 8 + (value);
			}
		}

		[Category("Action")]
		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged() {
			if (this.SelectionChanged != null) {
				this.SelectionChanged(this, EventArgs.Empty);
			}
		}

		#region  Keys
		/// <summary>
		/// Marking the arrows as input keys keeps the form from using them to move focus, so they
		/// reach OnKeyDown.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			switch (keyData) {
				case Keys.Right:
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			e.Handled = this.KeyHandler(e);
			base.OnKeyDown(e);
		}

		public bool KeyHandler(KeyEventArgs e) {
			// Starts from the incoming Handled flag, so a key already handled stays handled and
			// other keys pass through unchanged.
			bool handled = e.Handled;

			switch (e.KeyData) {
				case Keys.Right:
					this.DoKeyRight();
					handled = true;
					break;

				case Keys.Left:
					this.DoKeyLeft();
					handled = true;
					break;

				case Keys.Up:
					this.DoKeyUp();
					handled = true;
					break;

				case Keys.Down:
					this.DoKeyDown();
  					handled = true;
					break;
			}
			return handled;
		}

		private void DoKeyDown() {
			// Moving down from the last button wraps to the first.
			if (this.selectedButton == 47) {
				this.SetSelection(0);
			}
			else {
				int newSelection = this.selectedButton + 8;
				if (newSelection > 47) {
					// Past the bottom row the index moves to the top of the next column: 40 + 8 =
					// 48 becomes 1.
					newSelection = newSelection - 47;
				}
				this.SetSelection(newSelection);
			}
		}

		private void DoKeyUp() {
			if (this.selectedButton == 0) {
				this.SetSelection(47);
			}
			else {
				int newSelection = this.selectedButton - 8;
				if (newSelection < 0) {
					// Past the top row the index moves to the bottom of the previous column: 3 - 8
					// = -5 becomes 42, which is row 5, column 2.
					newSelection = newSelection + 47;
				}
				this.SetSelection(newSelection);
			}
		}

		private void DoKeyLeft() {
			if (this.selectedButton == 0) {
				this.SetSelection(47);
			}
			else {
				// Left and right run through the buttons in index order, so Left from column 0
				// lands on the end of the row above; 0 and 47 wrap to each other.
				this.SetSelection(this.selectedButton - 1);
			}
		}

		private void DoKeyRight() {
			if (this.selectedButton == 47) {
				this.SetSelection(0);
			}
			else {
				this.SetSelection(this.selectedButton + 1);
			}
		}

		#endregion

		/// <summary>
		/// Gets the default size.
		/// </summary>
		/// <value>The default size.</value>
		protected override System.Drawing.Size DefaultSize {
			get {
				// 448 by 336 is exactly 8 by 6 buttons of 56 pixels.
				return new Size(448, 336);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// FlipRotateSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "FlipRotateSelector";
			this.Size = new Size(448, 336);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Draws one button background, with theme renderers when visual styles are supported and
		/// with ControlPaint otherwise.
		/// </summary>
		private class ButtonRenderer {
			private static FieldInfo classField;
			private static FieldInfo partField;
			private static FieldInfo stateField;
			private VisualStyleRenderer normalRenderer;
			private VisualStyleRenderer hotRenderer;
			private VisualStyleRenderer pressedRenderer;
			private VisualStyleRenderer selectedRenderer;

			static ButtonRenderer() {
				Type t = typeof(VisualStyleRenderer);
				// Non-public fields of VisualStyleRenderer are looked up once so that GetRenderer
				// and SetStateValue can overwrite the class, part and state a renderer was built
				// with.
				ButtonRenderer.classField = t.GetField("_class", BindingFlags.Instance | BindingFlags.NonPublic);
				ButtonRenderer.partField = t.GetField("part", BindingFlags.Instance | BindingFlags.NonPublic);
				ButtonRenderer.stateField = t.GetField("state", BindingFlags.Instance | BindingFlags.NonPublic);
			}

			public static VisualStyleRenderer GetRenderer(string @class, int part, int state) {
				VisualStyleRenderer vsr = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Normal); //Wrong Values, but doesn't matter...
				ButtonRenderer.classField.SetValue(vsr, @class); // Set _class to desired value
				ButtonRenderer.partField.SetValue(vsr, part); // Set part to desired value
				ButtonRenderer.stateField.SetValue(vsr, state); // Set state to desired value
				return vsr;
			}

			public static void SetStateValue(VisualStyleRenderer renderer, int state) {
				stateField.SetValue(renderer, state);
			}

			public ButtonRenderer() {
				// Renderers are only created when visual styles are supported; DrawBackground
				// checks the same flag before touching them.
				if (VisualStyleRenderer.IsSupported) {
					this.normalRenderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal);
					this.hotRenderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Hot);
					this.pressedRenderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Pressed);
					this.selectedRenderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Default);
					// I can't get the default state to draw correctly so hack values in to make it look like the pressed state.
					SetStateValue(this.selectedRenderer, 6);
				}
			}

			public void DrawBackground(Graphics g, Rectangle bounds, ButtonState state) {
				if (VisualStyleRenderer.IsSupported) {
					switch (state) {
						case ButtonState.Normal:
							// The normal state doesn't look quite right either.		
							this.normalRenderer.DrawBackground(g, bounds);
							break;

						case ButtonState.Hot:
							this.hotRenderer.DrawBackground(g, bounds);
							break;

						case ButtonState.Pressed:
							this.pressedRenderer.DrawBackground(g, bounds);
							break;

						case ButtonState.Selected:
							// Selected is drawn with the pressed renderer, so it looks the same as
							// Pressed.
							this.pressedRenderer.DrawBackground(g, bounds);
							break;
					}
				}
				else { // Theming not supported
					System.Windows.Forms.ButtonState buttonState = System.Windows.Forms.ButtonState.Normal;

					switch (state) {
						case ButtonState.Normal:
							buttonState = System.Windows.Forms.ButtonState.Flat;
							break;

						case ButtonState.Hot:
							buttonState = System.Windows.Forms.ButtonState.Normal;
							break;

						case ButtonState.Pressed:
						case ButtonState.Selected:
							buttonState = System.Windows.Forms.ButtonState.Pushed;
							break;
					}
					// Shrinking by one pixel leaves a gap between neighbouring unthemed buttons.
					bounds.Inflate(-1, -1);
					ControlPaint.DrawButton(g, bounds, buttonState);
				}
			}
		}
	}
}
