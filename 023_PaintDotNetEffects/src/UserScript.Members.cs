namespace PaintDotNet.Effects
{
    /// <summary>The effect's registration and the two amounts its Render reads from the host's
    /// two-amount dialog (see CreateConfigDialog).</summary>
    public partial class UserScript
    {
        private int Amount1;
        private int Amount2;

        public UserScript()
            : base("RGB to CMYK", null, null, EffectFlags.Configurable)
        {
        }
    }
}
