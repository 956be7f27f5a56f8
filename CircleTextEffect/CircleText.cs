using System;
using System.Collections.Generic;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;

namespace CircleTextEffect
{
    /// <summary>
    /// Supplies plugin metadata; the attribute-based getters expect the matching attributes to be
    /// present on the assembly.
    /// </summary>
    public class PluginSupportInfo
	    : IPluginSupportInfo
    {
	    public string Author
	    {
    	    get
    	    {
        	    return "tallaria";
    	    }
	    }

    	public string Copyright
    	{
    		get
    		{
        		// Indexes [0] directly, so the assembly must carry an AssemblyCopyrightAttribute
        		// or this getter throws IndexOutOfRangeException.
        		return ((AssemblyCopyrightAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
	    	}
    	}

    	public string DisplayName
    	{
            get
            {
                return ((AssemblyProductAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
        	}
    	}

    	public Version Version
    	{
	    	get
	    	{
        		return GetType().Assembly.GetName().Version;
	    	}
    	}

    	public Uri WebsiteUri
    	{
	    	get
	    	{
        		return new Uri("http://plugins.example/");
	    	}
    	}
    }
    
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName="CircleText")]
    public class CircleTextEffectPlugin
	    : PropertyBasedEffect
    {
    
	    public static string StaticName
	    {
    	    get
    	    {
        	    return ("Circle Text v1.3");
    	    }
	    }

	    public static Image StaticIcon
	    {
	        get
	        {
	            // Loads the icon from an embedded manifest resource named "Circle Text.png",
	            // looked up in this type's namespace.
	            return new Bitmap(typeof(CircleTextEffectPlugin), "Circle Text.png");
	        }
	    }

	    /// <summary>
	    /// Each key names one property, its config control and the field of the same name that
	    /// OnSetRenderInfo fills.
	    /// </summary>
	    public enum PropertyNames
	    {
	        Amount1,
	        Amount2,
	        Amount3,
	        Amount4,
	        Amount5,
	        Amount6,
	        Amount7,
	        Amount8,
	        Amount9,
	        Amount10,
	        Amount11,
	    }
	    
	    /// <summary>
	    /// As Render uses them: Amount1 is the text, Amount3 the point size, Amount4 and Amount5
	    /// bold and italic, Amount6 the center in -1..1 per axis, Amount7 the direction, Amount8
	    /// the radius, Amount9 the arc span and Amount10 the start angle in degrees, and Amount11 a
	    /// sideways shift per glyph.
	    /// </summary>
	    string Amount1 = "";
        FontFamily Amount2 = new FontFamily("Arial");
        int Amount3 = 12;
        bool Amount4 = false;
        bool Amount5 = false;
	    Pair<double,double> Amount6 = Pair.Create(0.0,0.0);
        bool Amount7 = true;
   	    int Amount8 = 150;
   	    double Amount9 = 360;
   	    double Amount10 = 0;
   	    int Amount11 = 0;
   	    /// <summary>
   	    /// Serializes the check and replacement of the shared Amount2 field in Render.
   	    /// </summary>
   	    object fontLock = new object();
    	
        public CircleTextEffectPlugin()
            : base(StaticName, StaticIcon, "Text Formations", EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
                                                
        	props.Add(new StringProperty(PropertyNames.Amount1, "", 512));
            // Families is read into an array before the collection is disposed; OnCreateConfigUI
            // repeats this enumeration to label the same values.
            InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] ffs = ifc.Families;
            ifc.Dispose();
            // Default index 0 picks the first installed family, so the Arial default on the field
            // applies only until OnSetRenderInfo runs.
            props.Add(new StaticListChoiceProperty(PropertyNames.Amount2, ffs, 0,false));
            props.Add(new Int32Property(PropertyNames.Amount3, 12, 8, 288));
            props.Add(new BooleanProperty(PropertyNames.Amount4, false));
            props.Add(new BooleanProperty(PropertyNames.Amount5, false));
        	// Each axis is limited to -1..1; Render maps -1 to the left or top edge and 1 to the
        	// right or bottom edge.
        	props.Add(new DoubleVectorProperty(PropertyNames.Amount6, Pair.Create(0.0, 0.0), Pair.Create(-1.0, -1.0), Pair.Create(1.0, 1.0)));
        	props.Add(new BooleanProperty(PropertyNames.Amount7, true));
            props.Add(new Int32Property(PropertyNames.Amount8, 150, 0, 1000));
            props.Add(new DoubleProperty(PropertyNames.Amount9, 360, 1, 360));
            props.Add(new DoubleProperty(PropertyNames.Amount10, 0, -180, 180));
            props.Add(new Int32Property(PropertyNames.Amount11, 0, -100, 100));

            
            return new PropertyCollection(props);
        }
        
	    protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
	    {
	        ControlInfo configUI = CreateDefaultConfigUI(props);

	        configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Text");
        	configUI.SetPropertyControlType(PropertyNames.Amount1, PropertyControlType.TextBox);
			configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.Multiline, true);
        	configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Font");
        	// The list's values are FontFamily objects, so each installed family gets its Name as
        	// the label shown in the dropdown.
        	PropertyControlInfo arrayControlInfo = configUI.FindControlForPropertyName(PropertyNames.Amount2);
            InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] ffs = ifc.Families;
            ifc.Dispose();
			foreach (FontFamily ff in ffs)
			{
				arrayControlInfo.SetValueDisplayName(ff, ff.Name);
			}
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "Font Size");
            // An empty display name leaves the description, "Bold", as the checkbox's only label;
            // the same pattern is used for Italic and Clockwise.
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.Description, "Bold");
            configUI.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.Description, "Italic");

            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.DisplayName, "Center");
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.SliderSmallChangeX, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.SliderLargeChangeX, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.UpDownIncrementX, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.SliderSmallChangeY, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.SliderLargeChangeY, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.UpDownIncrementY, 0.01);
            // Puts the source image under the center picker, so the center can be chosen on the
            // picture itself.
            ImageResource imageResource = ImageResource.FromImage(this.EnvironmentParameters.SourceSurface.CreateAliasedBitmap());
			configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.StaticImageUnderlay, imageResource);

            configUI.SetPropertyControlValue(PropertyNames.Amount7, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount7, ControlInfoPropertyNames.Description, "Clockwise");
            configUI.SetPropertyControlValue(PropertyNames.Amount8, ControlInfoPropertyNames.DisplayName, "Radius");
            
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.DisplayName, "Angle of arc");
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.SliderLargeChange, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.SliderSmallChange, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.UpDownIncrement, 0.01);
            
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.DisplayName, "Angle of start");
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.SliderLargeChange, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.SliderSmallChange, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.UpDownIncrement, 0.01);
            
            configUI.SetPropertyControlValue(PropertyNames.Amount11, ControlInfoPropertyNames.DisplayName, "finer adjustment");
            
            return configUI;	        
	    }
	    
        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = ((StringProperty)newToken.GetProperty(PropertyNames.Amount1)).Value;
            FontFamily ff = (FontFamily)((StaticListChoiceProperty)newToken.GetProperty(PropertyNames.Amount2)).Value;
            // Builds a new FontFamily from the chosen name, so this field holds its own instance
            // and not the one in the property list; Render may later replace it with Arial.
            Amount2 = new FontFamily(ff.Name);
            Amount3 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount3)).Value;
            Amount4 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount4)).Value;
            Amount5 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount5)).Value;
            Amount6 = ((DoubleVectorProperty)newToken.GetProperty(PropertyNames.Amount6)).Value;
            Amount7 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount7)).Value;
            Amount8 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount8)).Value;
            Amount9 = ((DoubleProperty)newToken.GetProperty(PropertyNames.Amount9)).Value;
            Amount10 = ((DoubleProperty)newToken.GetProperty(PropertyNames.Amount10)).Value;
            Amount11 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount11)).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

		protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
		{
			// Change Window title
			props[ControlInfoPropertyNames.WindowTitle].Value = "Circle Text v1.3";
			base.OnCustomizeConfigUIWindowProperties(props);
		}

		protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            if (length == 0) return;
            // Renders rois[startIndex] through rois[startIndex + length - 1], each one
            // independently.
            for (int i = startIndex; i < startIndex + length; ++i)
            {
            	Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }
        
	    void Render(Surface dst,Surface src,Rectangle rect)
	    {
            ColorBgra c = this.EnvironmentParameters.PrimaryColor;
	        // The brush takes the primary color, including its alpha.
	        SolidBrush br = new SolidBrush(Color.FromArgb(c.A,c.R,c.G,c.B));
            // Right and Bottom serve as width and height because surface bounds start at 0,0.
            Rectangle dstRect = dst.Bounds;
            int dstWidth = dstRect.Right;
            int dstHeight = dst.Bounds.Bottom;
            
            // Maps the -1..1 center to a 0..1 fraction. For example, First = 0.0 gives 0.5, so on
            // an 800-pixel-wide image centerX = round(0.5 * 800) = 400, and First = -1 gives
            // column 0.
            double fracX = (Amount6.First + 1) / 2.0;
            double fracY = (Amount6.Second + 1) / 2.0;
    		int centerX = (int)Math.Round(fracX * dstWidth);
    		int centerY = (int)Math.Round(fracY * dstHeight);
    		
            // A new Graphics on each call starts from the identity transform, so the rotations
            // below do not carry over between rectangles.
            RenderArgs ra = new RenderArgs(dst);
            Graphics g = ra.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            
        	// The clip lets every call draw the full text while changing only its own rectangle.
        	Region clip = new Region(rect);
        	g.Clip = clip;
        	
        	string message1 = " You can not use Font-";
        	string message2 = " . \n It does not support FontStyle-Regular.\n Changes Font-Arial";
            // Fonts without a Regular style would make the plain Font constructor throw, so the
            // family falls back to Arial; rectangles check one at a time, so the message box
            // appears once per render, from the first rectangle that finds no Regular style.
            lock (fontLock)
            {
                if (!Amount2.IsStyleAvailable(FontStyle.Regular))
                {
                    MessageBox.Show (message1 + Amount2.Name + message2, "Font Error");
                    Amount2 = new FontFamily("Arial");
                }
            }
            
    	    // Copies the source first, so the text lands on the original image and not on earlier
    	    // destination contents.
    	    for (int y = rect.Top; y < rect.Bottom; y++)
    		{
    			for (int x = rect.Left; x < rect.Right; x++)
    			{
		            dst[x,y] = src[x,y];
    			}
    		}
    		
    		// Empty text skips all drawing, leaving the rectangle as a plain copy.
    		if (Amount1 != "")
    		{
    	       int length = Amount1.Length;
    	       // Splits the text into one-character strings, so each one can be measured and
    	       // rotated on its own.
    	       string[] st = new string[length];
    	       for (int i = 0; i < length; i++)
    	       {
    	          st[i] = Amount1.Substring(i,1);
    	       }
    	       // Starts with the Regular style; at most one of the following branches replaces it
    	       // with Italic, Bold or both, and disposes the previous font first.
    	       Font fo = new Font(Amount2, Amount3);
    	       if (!Amount4 && Amount5)
    	       {
    	           fo.Dispose();
    	           fo = new Font (Amount2, Amount3, FontStyle.Italic);
    	       }
    	       if (Amount4 && !Amount5)
    	       {
    	           fo.Dispose();
    	           fo = new Font (Amount2, Amount3, FontStyle.Bold);
    	       }
    	       if (Amount4 && Amount5)
    	       {
    	           fo.Dispose();
    	           fo =  new Font(Amount2, Amount3, FontStyle.Bold|FontStyle.Italic);
    	       }

           	   float start = 360;
    	       // start is the rotation before the first glyph is drawn, Amount10 plus the whole
    	       // arc; angle is the step per character, so a 360-degree arc over 4 characters gives
    	       // 90.
    	       start = (float)(Amount10 + Amount9);
           	   float angle = 360;
    	       angle = (float)(Amount9 / length);
    	       // Moves the origin to the chosen center, so every later rotation pivots around it.
    	       g.TranslateTransform(centerX, centerY);

    		   // Characters are drawn last to first. Clockwise, the origin turns to start and then
    		   // back by angle at each step, so character k ends at Amount10 + k*angle. For "ABCD"
    		   // with arc 360 and start 0, D sits at 270, C at 180, B at 90 and A at 0, with A on
    		   // top and the text reading clockwise.
    		   for (int i = 0; i < length; i++)
    		   {
    		   		Size stringSize = TextRenderer.MeasureText(st[length - i - 1],fo);
		   			if (Amount7)
		   			{
		   				if (i==0)
		   				{
		   					g.RotateTransform(start);
		   				}
		   				g.RotateTransform(-angle);
			   			// Centers each glyph horizontally on the rotated axis (Width/2 is integer
			   			// division), shifts it by Amount11, and places it Amount8 units above the
			   			// center, with its foot toward the center.
			   			g.DrawString(st[length - i - 1], fo, br, Amount11 - stringSize.Width / 2, -stringSize.Height / 2 - Amount8);
			   		}
			   		else
			   		{
		   				if (i==0)
		   				{
		   					// Counter-clockwise mirrors this: rotations are negated and the glyph
		   					// sits Amount8 below the center, so character k ends at -(Amount10 +
		   					// k*angle) and the text reads left to right along the bottom.
		   					g.RotateTransform(-start);
		   				}
		   				g.RotateTransform(angle);
			   			g.DrawString(st[length - i - 1], fo, br, Amount11 - stringSize.Width / 2, -stringSize.Height / 2 + Amount8);
			   		}
    		   }
    		   // The font, brush, clip region and RenderArgs are all created for this call and
    		   // disposed here.
    		   fo.Dispose();
    		}
    		br.Dispose();
    		clip.Dispose();
    		ra.Dispose();
		}

	}

}
