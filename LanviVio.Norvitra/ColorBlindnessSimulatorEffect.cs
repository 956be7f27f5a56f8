/*
 * Paint.NET effect that lets the user pick a vision category from a list and renders the image
 * through the matching per-pixel operation. OnSetRenderInfo reads the chosen category from the
 * token and replaces the op field, and OnRender applies op from the source surface to the
 * destination for each batch of rectangles. The dialog shows the list without a label, naming
 * entries by their Description attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace LanviVio.Norvitra
	{
    [PluginSupportInfo (typeof(PluginSupportInfo), DisplayName ="ColorBlindnessSimulator")]
public sealed class ColorBlindnessSimulatorEffect : PropertyBasedEffect
    {
	#region Update / Add here
	public enum PropertyNames
		{
			Category = 0
		}

	public enum  CBCategory
		{
			[Description ("Normal Vision")]
			Normal = 0,

			[Description ("Protanopia (Red Deficient)")]
			RedNone = 1
		}
	/// <summary>
	/// Starts as CBRedNone to match the default choice RedNone, so op already fits the default
	/// before OnSetRenderInfo replaces it.
	/// </summary>
	UnaryPixelOp op = new CBRedNone ();
	#endregion

	public ColorBlindnessSimulatorEffect ()
	: base ("Color-Blindness Approximation", Properties.Resources.EdBlank, "Color", EffectFlags.Configurable |EffectFlags.SingleThreaded)
    {
	}
	protected override PropertyCollection OnCreatePropertyCollection ()
    {
	#region Update / Add here
	List<Property> props = new List<Property> ();
	props.Add (StaticListChoiceProperty.CreateForEnum<CBCategory> (PropertyNames.Category, CBCategory.RedNone, false));
	return new PropertyCollection (props);
	#endregion
    }

	protected override ControlInfo OnCreateConfigUI (PropertyCollection props)
{
	ControlInfo controlInfo = CreateDefaultConfigUI (props);
	#region Update / Add here
	// An empty display name hides the label above the choice list.
	controlInfo.SetPropertyControlValue (PropertyNames.Category, ControlInfoPropertyNames.DisplayName, "");
	SetEnumDescriptions (controlInfo, PropertyNames.Category, typeof(CBCategory));
	return controlInfo;
	#endregion
}
protected override void OnSetRenderInfo (PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
    {
	#region Update / Add here
	CBCategory category = (CBCategory)((StaticListChoiceProperty)newToken.GetProperty (PropertyNames.Category)).Value;
	base.OnSetRenderInfo (newToken, dstArgs, srcArgs);
	switch (category)
		    {
		        // A value not listed below leaves op as it was.
		        default:
		            return;
		        case CBCategory.Normal:
		            this.op = new UnaryPixelOps.Identity ();
		            return;
		        case CBCategory.RedNone:
		            this.op = new CBRedNone ();
		            return;
			}
	#endregion
    }



// applies a 'setting' to the listbox
// this routine matches each enum field to its description and then applies it as the display name
static void SetEnumDescriptions (ControlInfo controlInfo, object propertyName, Type enumType)
{
	PropertyControlInfo pci = controlInfo.FindControlForPropertyName (propertyName);

	// Flags enums are rejected because a combined value would match no single field's display
	// name.
	if (enumType.GetCustomAttributes (typeof(FlagsAttribute), true).Length > 0)
	    {
			throw new ArgumentOutOfRangeException ("Enums with [Flags] are not currently supported");
		}

	foreach (FieldInfo fi in enumType.GetFields ())
	    {
		    // GetFields also returns the enum's instance backing field, which carries SpecialName;
		    // skipping it leaves only the named constants.
		    if ((fi.Attributes & FieldAttributes.SpecialName) == 0)
		        {
					// The raw integer is turned back into a boxed enum value so it matches the
					// values the choice property holds.
					object val = Enum.ToObject (enumType, fi.GetRawConstantValue ());
					DescriptionAttribute[] descAttrs = fi.GetCustomAttributes (typeof(DescriptionAttribute), false) as DescriptionAttribute[];
					// The Description wins over the field name, so Normal is listed as "Normal
					// Vision".
					if (descAttrs.Length > 0)
					    {
					        pci.SetValueDisplayName (val, descAttrs [0].Description);
					    }
					else
					    {
					        pci.SetValueDisplayName (val, fi.Name);
					    }
				}
		}
}
		protected override void OnRender (Rectangle[] renderRects, int startIndex, int length)
		{
			// Only rectangles startIndex through startIndex + length - 1 are processed in this
			// call, reading SrcArgs and writing DstArgs.
			this.op.Apply (DstArgs.Surface, SrcArgs.Surface, renderRects, startIndex, length);
		}
	}
}
