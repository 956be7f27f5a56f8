/*
 * Holds the effect's settings: a source image from a file or from the clipboard, a blend mode
 * name, and a layer-swap flag. The copy constructor and Clone copy every field, so copies share
 * the same Surface objects rather than duplicating pixel data.
 */
using System;

using PaintDotNet;
using PaintDotNet.Effects;

namespace BlendModesPlus
{
    public class EffectPluginConfigToken : EffectConfigToken
    {
        public Surface LoadedImage;
        public bool FromClipboard;
        public Surface ClipboardImage;
        public String FilePath;
        public string BlendMode;
        public bool SwapLayers;

        public EffectPluginConfigToken()
        {
            this.LoadedImage = null;
            this.FromClipboard = false;
            this.ClipboardImage = null;
            this.FilePath = null;
            // A new token starts with the blend mode named "Normal" and no image chosen.
            this.BlendMode = "Normal";
            this.SwapLayers = false;
        }

        protected EffectPluginConfigToken(
            EffectPluginConfigToken copyMe)
            : base(copyMe)
        {
            this.LoadedImage = copyMe.LoadedImage;
            this.FromClipboard = copyMe.FromClipboard;
            this.ClipboardImage = copyMe.ClipboardImage;
            this.FilePath = copyMe.FilePath;
            this.BlendMode = copyMe.BlendMode;
            this.SwapLayers = copyMe.SwapLayers;
        }

        /// <summary>
        /// Clone goes through the protected constructor, so base(copyMe) also copies the base
        /// token's state.
        /// </summary>
        public override object Clone()
        {
            return new EffectPluginConfigToken(this);
        }
    }
}
