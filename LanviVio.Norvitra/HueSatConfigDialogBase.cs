/*
 * Hosts a colour dialog in which a colour wheel, gradient strips and numeric spinners all edit the
 * Hue and Saturation of a HueSatConfigTokenBase through the base class's binding source. Whenever
 * the token is changed in code, ResetCurrentItem pushes the new values back to every bound
 * control. Each token update rebuilds the saturation strip at the current hue. Clicking a colour
 * swatch copies that colour's hue and saturation into the token, and the reset buttons restore one
 * property or the whole token.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra
{
	partial class HueSatConfigDialogBase : EdEffectConfigDialog2
	{

		protected LanviVio.UI.HeaderLabel headerLabel1;
		protected HeaderLabel headerLabel2;

		public HueSatConfigDialogBase( )
		{
			InitializeComponent( );

			// The strip control is created in InitializeComponent, so this must come after it.
			SetHueGradientColors( );
		}

		/// <summary>
		/// Builds 361 samples, one per whole degree from 0 to 360 at full saturation and value, so
		/// the strip runs once around the colour circle.
		/// </summary>
		private void SetHueGradientColors( )
		{
			Color[ ] cols = new Color[ 361 ];
			for( int i = 0; i <= 360; i++ )
			{
				cols[ i ] = new HsvColor( i, 100, 100 ).ToColor( );
			}
			hueGradientControl.CustomGradient = cols;
		}

		/// <summary>
		/// Samples saturation 0 to 100 at the given hue and full value, so hue 0 gives a strip
		/// fading from white to red.
		/// </summary>
		private void SetSaturationGradientColors( int hue )
		{
			Color[ ] cols = new Color[ 101 ];
			for( int i = 0; i <= 100; i++ )
			{
				cols[ i ] = new HsvColor( hue, i, 100 ).ToColor( );
			}
			saturationGradientControl.CustomGradient = cols;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// In the designer the swatches get fixed colours instead of reading the effect's
			// environment.
			if( DesignMode )
			{
				primaryColorRectangle.RectangleColor = Color.Red;
				secondaryColorRectangle.RectangleColor = Color.Green;
			}
			else
			{
				this.primaryColorRectangle.RectangleColor = base.Effect.EnvironmentParameters.PrimaryColor.ToColor( );
				this.secondaryColorRectangle.RectangleColor = base.Effect.EnvironmentParameters.SecondaryColor.ToColor( );
				this.Text = base.Effect.Name;
			}
		}

		protected string SaturationLabel
		{
			get
			{
				return headerLabel2.Text;
			}
			set
			{
				headerLabel2.Text = value;
				// Keeps the reset button's tooltip matched to the label, so "Amount" gives "Reset
				// Amount".
				toolTip1.SetToolTip( btnResetSaturation, "Reset " + value );
			}
		}

		/// <summary>
		/// Binds Hue and Saturation each to three controls, so moving any one of them updates the
		/// token and the other two follow.
		/// </summary>
		protected override void BindControls( )
		{
			base.BindControls( );

			BindControl( colorWheel1, "Hue", "Hue" );
			BindControl( colorWheel1, "Saturation", "Saturation" );
			BindControl( hueGradientControl, "Value", "Hue" );
			BindControl( hueNumericSpin, "Value", "Hue" );
			BindControl( saturationGradientControl, "Value", "Saturation" );
			BindControl( saturationNumericSpin, "Value", "Saturation" );
		}


		protected override void InitialInitToken( )
		{
			theEffectToken = new HueSatConfigTokenBase( );
		}

		protected override void InitDialogFromToken( EffectConfigToken effectTokenCopy )
		{

			// Init widgets that are not bound to token properties.

			if( dialogBindingSource != null )
			{
				// The strip is drawn at the token's current hue only once the binding source
				// exists.
				SetSaturationGradientColors( ( ( HueSatConfigTokenBase ) theEffectToken ).Hue );
			}
		}

		/// <summary>
		/// Runs on each token change, so the saturation strip follows the hue while the user drags
		/// it.
		/// </summary>
		protected override void TokenUpdate( EffectConfigToken token )
		{
			SetSaturationGradientColors( ( ( HueSatConfigTokenBase ) theEffectToken ).Hue );
		}

		private void primaryColorRectangle_Click( object sender, MouseEventArgs e )
		{
			SetHsvFromColor( primaryColorRectangle.RectangleColor, ( e.Button == MouseButtons.Right ) );
		}

		private void secondaryColorRectangle_Click( object sender, MouseEventArgs e )
		{
			SetHsvFromColor( secondaryColorRectangle.RectangleColor, ( e.Button == MouseButtons.Right ) );
		}

		/// <summary>
		/// Converts the swatch colour to HSV and writes it straight into the token.
		/// </summary>
		private void SetHsvFromColor( Color col, bool complementaryColor )
		{
			HiResHsvColor3 hsv = HiResHsvColor3.ToHsv( col.R, col.G, col.B );

			HueSatConfigTokenBase tok = theEffectToken as HueSatConfigTokenBase;
			tok.SaturationDouble = hsv.Saturation;
			// For near-grey colours, with saturation at or below 0.004, the hue is left unchanged.
			if( hsv.Saturation > 0.004 )
			{
				tok.HueDouble = hsv.Hue;

				// A right click offsets the hue by 3.0 in HueDouble's units.
				if( complementaryColor )
					tok.HueDouble += 3.0;
			}

			// Makes every bound control re-read the token, so the wheel, strips and spinners show
			// the new values.
			dialogBindingSource.ResetCurrentItem( );
		}

		/// <summary>
		/// Each reset button stores its token property name ("Hue" or "Saturation") in Tag, and
		/// senders that are not buttons or have no string Tag are ignored.
		/// </summary>
		protected void btnResetProperty_Click( object sender, EventArgs e )
		{
			Button btn = sender as Button;
			if( btn != null )
			{
				if( btn.Tag is string )
					ResetProperty( ( string ) btn.Tag );
			}
		}

		private void btnReset_Click( object sender, EventArgs e )
		{
			ResetToken( );
		}

		protected void ResetProperty( string propertyName )
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( theEffectToken );
			// The name must match a token property, because an unknown name leaves prop null and
			// the next call throws.
			PropertyDescriptor prop = properties[propertyName];

			// ResetValue restores the default that the component model declares for the property,
			// such as a DefaultValue attribute.
			prop.ResetValue( EffectToken );
			dialogBindingSource.ResetCurrentItem( );
		}

		protected void ResetToken( )
		{
			HueSatConfigTokenBase tok = theEffectToken as HueSatConfigTokenBase;
			tok.Reset( );
			dialogBindingSource.ResetCurrentItem( );
		}

		/// <summary>
		/// Passes straight through to the colour wheel; the white-balance dialog sets it to 1.8.
		/// </summary>
		protected double SaturationGamma
		{
			set
			{
				colorWheel1.SaturationGamma = value;
			}
			get
			{
				return colorWheel1.SaturationGamma;
			}
		}

		private LanviVio.UI.ColorWheel colorWheel1;
		private LanviVio.UI.ColorGradientControl hueGradientControl;
		private LanviVio.UI.NumericSpin hueNumericSpin;
		private LanviVio.UI.ColorGradientControl saturationGradientControl;
		private LanviVio.UI.NumericSpin saturationNumericSpin;
		private Button btnOK;
		private Button btnCancel;
		protected ImageList imageList1;
		private LanviVio.UI.ColorRectangleControl primaryColorRectangle;
		private LanviVio.UI.ColorRectangleControl secondaryColorRectangle;
		protected ToolTip toolTip1;
		private Button btnResetHue;
		private Button btnResetSaturation;
		private Button btnReset;
	}
}
