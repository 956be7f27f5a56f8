/*
 * Runs the settings dialog for a threshold effect, where the user picks a channel and a start and
 * end level. The two-nub gradient is the master copy of the levels: its handler pushes them into
 * the histogram view and the two spin boxes, and the spins write back into it. OnLoad starts a
 * background worker that builds the image histogram. When it completes, the channel handler
 * attaches that histogram and the Auto presets are enabled. The shared ignore counter stops the
 * gradient and spin handlers from re-entering each other while they sync.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio.Norvitra.Controls;

namespace LanviVio.Norvitra.Effects
{
	internal partial class ThresholdEffectConfigDialog
		: EffectConfigDialog
	{
		/// <summary>
		/// Static, so shared by every instance of the dialog; read only in the constructor to pick
		/// log scaling and cumulative display for the histogram.
		/// </summary>
		private static bool HistogramScaleLog = false;
		private static bool HistogramAsCumulative = false;
		/// <summary>
		/// Nesting depth of the sync handlers; while it is above zero, nested ValueChanged calls
		/// skip their own syncing and the UpdateLevels call.
		/// </summary>
		uint ignore;
		/// <summary>
		/// Null until the worker thread assigns it. It is read on the UI thread only after the
		/// worker completes.
		/// </summary>
		Histogram histogram;

		/// <summary>
		/// Values are stored in the Auto menu items' Tag properties and decoded back in
		/// contextMenuStrip1_ItemClicked.
		/// </summary>
		internal enum AutoLevelType
		{
			Median,
			TopHalf,
			BottomHalf,
			Top1,
			Top10,
			Bottom10,
			Bottom1,
		}

		public ThresholdEffectConfigDialog()
		{
			// Set before InitializeComponent so the controls added there inherit this font through
			// the ambient Font property.
			if (Environment.OSVersion.Version.Major >= 6)
			{
				Font = SystemFonts.CaptionFont;
			}

			InitializeComponent();

			gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };
			// Items are the enum names in declaration order, so a combo index is cast straight to
			// EffectChannel elsewhere; this holds only while the enum values run 0, 1, 2, … in
			// that order.
			comboEffectChannel.Items.AddRange(Enum.GetNames(typeof(EffectChannel)));

			if (HistogramScaleLog)
			{
				histogramControl1.ScaleType = HistogramScaleType.Logarithmic;
			}

			if (HistogramAsCumulative)
			{
				histogramControl1.DisplayType = HistogramDisplayType.Cumulative;
			}

			btnOK.Select();
			// Stays disabled until the histogram exists, because AutoSetLevels reads percentiles
			// from histogramControl1.Histogram.
			btnAuto.Enabled = false;

			EnableInstanceOpacity = false;
		}

		protected override void InitialInitToken()
		{
			// Same defaults as the designer settings on the histogram control: start 128, end 255.
			theEffectToken = new ThresholdEffectConfigToken
			{
				EffectChannel = EffectChannel.Luminosity,
				StartLevel = 128,
				EndLevel = 255
			};
		}

		// This method updates the dialog controls to match the effect config token.
		protected override void InitDialogFromToken(EffectConfigToken effectTokenCopy)
		{
			// Expects a ThresholdEffectConfigToken; any other type makes token null and the next
			// line throws.
			ThresholdEffectConfigToken token = effectTokenCopy as ThresholdEffectConfigToken;

			// Before the histogram is loaded, the channel handler this triggers returns early.
			comboEffectChannel.SelectedIndex = (int)token.EffectChannel;
			gradientStartEndLevel.SetValue(0, token.StartLevel);
			gradientStartEndLevel.SetValue(1, token.EndLevel);

			histogramControl1.StartLevel = token.StartLevel;
			histogramControl1.EndLevel = token.EndLevel;
		}

		// This method updates the effect config token to match the dialog controls.
		protected override void InitTokenFromDialog()
		{
			ThresholdEffectConfigToken token = theEffectToken as ThresholdEffectConfigToken;

			token.EffectChannel = (EffectChannel)comboEffectChannel.SelectedIndex;
			// Read from the gradient rather than the spins, since the gradient holds the
			// authoritative pair.
			token.StartLevel = gradientStartEndLevel.GetValue(0);
			token.EndLevel = gradientStartEndLevel.GetValue(1);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// DoWork runs off the UI thread, so BuildHistograms must not touch any control.
			histogramLoadWorker.RunWorkerAsync();
		}

		private void BuildHistograms()
		{
			// Filled before it is stored, so the UI thread never sees a half-built histogram.
			Histogram built = new HistogramMultichanel();
			built.UpdateHistogram(EffectSourceSurface, Selection);
			histogram = built;
		}
		
		private void UpdateLevels()
		{
			FinishTokenUpdate();
		}

		private void gradientStartEndLevel_ValueChanged(object sender, EventArgs ce)
		{
			// Example: dragging the end nub to 200 raises ignore to 1 and sets inputEndUpDown to
			// 200. That spin's handler then finds ignore nonzero and skips UpdateLevels. Back
			// here, UpdateLevels runs once and ignore returns to 0.
			if (ignore == 0)
			{
				ignore++;
				
				int min = gradientStartEndLevel.GetValue(0);
				int max = gradientStartEndLevel.GetValue(1);

				histogramControl1.StartLevel = min;
				histogramControl1.EndLevel = max;
				histogramControl1.Refresh();

				inputStartUpDown.Value = min;
				inputStartUpDown.Refresh();

				inputEndUpDown.Value = max;
				inputEndUpDown.Refresh();

				UpdateLevels();
				ignore--;
			}
		}

		private void inputStartUpDown_ValueChanged(object sender, EventArgs e)
		{
			// Runs whatever the guard's value, so the gradient nub always follows the spin; the
			// guard only blocks a nested UpdateLevels.
			gradientStartEndLevel.SetValue(0, (int)inputStartUpDown.Value);
			
			if (ignore == 0)
			{
				ignore++;
				UpdateLevels();
				ignore--;
			}
		}

		private void inputEndUpDown_ValueChanged(object sender, EventArgs e)
		{
			gradientStartEndLevel.SetValue(1, (int)inputEndUpDown.Value);
			
			if (ignore == 0)
			{
				ignore++;
				UpdateLevels();
				ignore--;
			}
		}

		private void comboEffectChannel_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Before the worker finishes there is nothing to display; RunWorkerCompleted calls
			// this handler again once the histogram exists.
			if (histogram == null)
				return;

			EffectChannel channel = (EffectChannel)comboEffectChannel.SelectedIndex;
			histogramControl1.Histogram = histogram;

			// Display channels 0 to 3 hold blue, green, red and alpha in that order, hence Red
			// maps to 2 and Blue to 0; channels 4 to 14 follow the remaining enum members.
			switch (channel)
			{
				case EffectChannel.Red:
					histogramControl1.DisplayChannel = 2;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.Red };
					break;
				case EffectChannel.Green:
					histogramControl1.DisplayChannel = 1;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.Green };
					break;
				case EffectChannel.Blue:
					histogramControl1.DisplayChannel = 0;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.Blue };
					break;

				case EffectChannel.Alpha:
					histogramControl1.DisplayChannel = 3;
					gradientStartEndLevel.CustomGradient = new[] { Color.Black, Color.White };
					break;

				case EffectChannel.Luminosity:
					histogramControl1.DisplayChannel = 4;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };
					break;

				case EffectChannel.Hue:
					histogramControl1.DisplayChannel = 5;
					SetHueGradientColors();
					break;

				case EffectChannel.Saturation:
					histogramControl1.DisplayChannel = 6;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };
					break;

				case EffectChannel.Value:
					histogramControl1.DisplayChannel = 7;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };					
					break;

				case EffectChannel.LabL:
					histogramControl1.DisplayChannel = 8;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };					
					break;
				case EffectChannel.LabA:
					histogramControl1.DisplayChannel = 9;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Green, Color.Magenta };					
					break;
				case EffectChannel.LabB:
					histogramControl1.DisplayChannel = 10;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Blue, Color.Yellow };					
					break;

				case EffectChannel.Cyan:
					histogramControl1.DisplayChannel = 11;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };					
					break;
				case EffectChannel.Magenta:
					histogramControl1.DisplayChannel = 12;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };					
					break;
				case EffectChannel.Yellow:
					histogramControl1.DisplayChannel = 13;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };
					break;
				case EffectChannel.Key:
					histogramControl1.DisplayChannel = 14;
					gradientStartEndLevel.CustomGradient = new Color[] { Color.Black, Color.White };					
					break;
			}

			FinishTokenUpdate();
		}

		private void SetHueGradientColors()
		{
			// One colour for each whole hue degree from 0 through 360, at saturation and value
			// 100.
			Color[] gradient = new Color[361];
			for (int i = 0; i <= 360; i++)
			{
				HsvColor color = new HsvColor(i, 100, 100);
				gradient[i] = color.ToColor();
			}

			gradientStartEndLevel.CustomGradient = gradient;
		}

		private void btnAuto_Click(object sender, EventArgs e)
		{
			AutoSetLevels(AutoLevelType.Median);
		}

		private void inputStartUpDown_Validating(object sender, CancelEventArgs e)
		{
			// Re-applies the spin's current Value to the gradient when the control validates, such
			// as when focus leaves it.
			inputStartUpDown_ValueChanged(sender, e);
		}

		private void inputEndUpDown_Validating(object sender, CancelEventArgs e)
		{
			inputEndUpDown_ValueChanged(sender, e);
		}


		private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Relies on every menu item's Tag holding an AutoLevelType set in the designer; any
			// other Tag makes the unboxing cast throw.
			AutoLevelType type = (AutoLevelType)e.ClickedItem.Tag;
			AutoSetLevels(type);
		}

		private void AutoSetLevels(AutoLevelType type)
		{
			switch (type)
			{
				case AutoLevelType.TopHalf:
					gradientStartEndLevel.SetValue(1, 255);
					gradientStartEndLevel.SetValue(0, 128);
					break;
				case AutoLevelType.BottomHalf:
					gradientStartEndLevel.SetValue(0, 0);
					gradientStartEndLevel.SetValue(1, 127);
					break;
				case AutoLevelType.Median:
					gradientStartEndLevel.SetValue(1, 255);
					// GetPercentile returns one level for each channel, indexed by DisplayChannel.
					// For Median the start becomes the level half the pixels fall below, and the
					// end stays at 255.
					gradientStartEndLevel.SetValue(0, histogramControl1.Histogram.GetPercentile(0.5f)[histogramControl1.DisplayChannel]);
					break;
				case AutoLevelType.Top10:
					gradientStartEndLevel.SetValue(1, 255);
					// Example: if 90% of the pixels in the shown channel lie below level 210, the
					// range becomes 210–255, keeping roughly the brightest tenth.
					gradientStartEndLevel.SetValue(0, histogramControl1.Histogram.GetPercentile(0.9f)[histogramControl1.DisplayChannel]);
					break;
				case AutoLevelType.Bottom10:
					gradientStartEndLevel.SetValue(0, 0);
					gradientStartEndLevel.SetValue(1, histogramControl1.Histogram.GetPercentile(0.1f)[histogramControl1.DisplayChannel]);
					break;
				case AutoLevelType.Top1:
					gradientStartEndLevel.SetValue(1, 255);
					gradientStartEndLevel.SetValue(0, histogramControl1.Histogram.GetPercentile(0.99f)[histogramControl1.DisplayChannel]);
					break;
				case AutoLevelType.Bottom1:
					gradientStartEndLevel.SetValue(0, 0);
					gradientStartEndLevel.SetValue(1, histogramControl1.Histogram.GetPercentile(0.01f)[histogramControl1.DisplayChannel]);
					break;
			}
			FinishTokenUpdate();
		}

		private void histogramLoadWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BuildHistograms();
		}

		private void histogramLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Null arguments are fine, since the handler ignores sender and e. This event is
			// raised on the UI thread, so it may touch controls.
			comboEffectChannel_SelectedIndexChanged(null, null);
			btnAuto.Enabled = true;
		}
	}
}
