// Stand-in for the host's plug-in API: the base of an effect's own settings dialog, a real Form.
// It makes its first token when created, shows the token once loaded, and reads it back on
// FinishTokenUpdate.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PaintDotNet.Effects
{
    public class EffectConfigDialog : Form
    {
        protected EffectConfigToken theEffectToken;
        private bool loaded;

        public EffectConfigDialog()
        {
            InitialInitToken();
        }

        public event EventHandler EffectTokenChanged;

        public Effect Effect { get; set; }
        public Surface EffectSourceSurface { get; set; }
        public PdnRegion Selection { get; set; }

        public EffectConfigToken EffectToken
        {
            get { return theEffectToken; }
            set
            {
                theEffectToken = value;
                if (loaded) InitDialogFromToken(value);
            }
        }

        protected virtual void InitialInitToken()
        {
        }

        protected virtual void InitDialogFromToken(EffectConfigToken effectToken)
        {
        }

        protected virtual void InitTokenFromDialog()
        {
        }

        /// <summary>Reads the dialog's controls into the token and tells the host it changed.</summary>
        protected void FinishTokenUpdate()
        {
            InitTokenFromDialog();
            EffectTokenChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loaded = true;
            if (theEffectToken != null) InitDialogFromToken(theEffectToken);
        }
    }
}
