// Stand-in for the host's plug-in API: the base of every effect, its menu placement and the
// environment the host renders it in.
using System;
using System.Drawing;

namespace PaintDotNet
{
    public static class SubmenuNames
    {
        public const string Photo = "Photo";
        public const string Blurs = "Blurs";
        public const string Distort = "Distort";
        public const string Render = "Render";
        public const string Stylize = "Stylize";
        public const string Object = "Object";
    }
}

namespace PaintDotNet.Effects
{
    [Flags]
    public enum EffectFlags
    {
        None = 0,
        Configurable = 1,
        SingleThreaded = 2,
    }

    public enum EffectDirectives
    {
        None = 0,
    }

    public enum EffectCategory
    {
        Effect,
        Adjustment,
        DoNotDisplay,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EffectCategoryAttribute : Attribute
    {
        public EffectCategoryAttribute(EffectCategory category)
        {
            Category = category;
        }

        public EffectCategory Category { get; }
    }

    /// <summary>What the host tells an effect about the image: colours, the selection, the source.</summary>
    public sealed class EffectEnvironmentParameters
    {
        private readonly PdnRegion selection;

        public EffectEnvironmentParameters(ColorBgra primaryColor, ColorBgra secondaryColor, PdnRegion selection, Surface sourceSurface)
        {
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            this.selection = selection;
            SourceSurface = sourceSurface;
        }

        public ColorBgra PrimaryColor { get; }
        public ColorBgra SecondaryColor { get; }
        public Surface SourceSurface { get; }

        /// <summary>The selection, or all of bounds when nothing is selected.</summary>
        public PdnRegion GetSelection(Rectangle boundingRect) => selection ?? new PdnRegion(boundingRect);
    }

    public abstract class Effect
    {
        // Read and written by name through reflection (ChannelExtractor renames its menu entry).
        private string name;

        protected Effect(string name, Image image, string subMenuName, EffectFlags effectFlags)
        {
            this.name = name;
            Image = image;
            SubMenuName = subMenuName;
            EffectFlags = effectFlags;
            EnvironmentParameters = new EffectEnvironmentParameters(ColorBgra.Black, ColorBgra.White, null, null);
        }

        protected Effect(string name, Image image, string subMenuName, EffectDirectives effectDirectives, bool isConfigurable)
            : this(name, image, subMenuName, isConfigurable ? EffectFlags.Configurable : EffectFlags.None)
        {
        }

        public string Name => name;
        public Image Image { get; }
        public string SubMenuName { get; }
        public EffectFlags EffectFlags { get; }

        public EffectCategory Category =>
            Attribute.GetCustomAttribute(GetType(), typeof(EffectCategoryAttribute)) is EffectCategoryAttribute a ? a.Category : EffectCategory.Effect;

        public EffectEnvironmentParameters EnvironmentParameters { get; set; }

        /// <summary>The host's services an effect may ask for (IShellService).</summary>
        public EffectServices Services { get; } = new EffectServices();

        public bool SetRenderInfoCalled { get; private set; }

        /// <summary>The effect's own settings dialog; null when it has none.</summary>
        public virtual EffectConfigDialog CreateConfigDialog() => null;

        public void SetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            OnSetRenderInfo(parameters, dstArgs, srcArgs);
            SetRenderInfoCalled = true;
        }

        protected virtual void OnSetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
        }

        public abstract void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length);
    }

    public abstract class EffectConfigToken : ICloneable
    {
        protected EffectConfigToken()
        {
        }

        protected EffectConfigToken(EffectConfigToken copyMe)
        {
        }

        public abstract object Clone();
    }

    public sealed class EffectServices
    {
        /// <summary>
        /// Any service other than IShellService gives null in this stub, unlike the host, which
        /// also supplies others, such as IPalettesService.
        /// </summary>
        public T GetService<T>() where T : class =>
            typeof(T) == typeof(AppModel.IShellService) ? (T)(object)new AppModel.ShellService() : null;
    }
}
