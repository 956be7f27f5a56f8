namespace PaintDotNet.Effects
{
    public partial class UserScript
    {
        // The two amounts Render reads from the host's two-amount dialog (see CreateConfigDialog).
        private int Amount1;
        private int Amount2;

        public UserScript()
            : base("RGB to CMYK", null, null, EffectFlags.Configurable)
        {
        }
    }
}
