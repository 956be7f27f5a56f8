using System;

namespace LanviVio.Norvitra
{
    /// <summary>
    /// What kind of effect a class is; a hint for grouping, read by nothing that renders.
    /// </summary>
    [Flags]
    public enum EffectTypeHint
    {
        Normal = 0,
        HSV = 1,
        Posterize = 2,
        Texture = 4,
        Adjustment = 8,
        fourway = 16,
        Level = 32,
        Elements = 64,
        NonFilter = 128,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EffectTypeHintAttribute : Attribute
    {
        private readonly EffectTypeHint hint;

        public EffectTypeHintAttribute(EffectTypeHint hint)
        {
            this.hint = hint;
        }

        public EffectTypeHint Hint
        {
            get { return hint; }
        }
    }

    /// <summary>
    /// A short name for an enum value, beside its DescriptionAttribute (ChannelExtractor
    /// shows it in the menu entry).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ShortDescriptionAttribute : Attribute
    {
        private readonly string description;

        public ShortDescriptionAttribute(string description)
        {
            this.description = description;
        }

        public string Description
        {
            get { return description; }
        }
    }
}
