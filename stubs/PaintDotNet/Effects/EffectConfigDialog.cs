// Stand-in for the host's plug-in API: the base of an effect's own settings dialog, a real Form.
// It makes its first token when created, shows a copy of its token once loaded (after the
// dialog's own Load handlers), and reads the controls back into the token on FinishTokenUpdate.
using System;
using System.Windows.Forms;

namespace PaintDotNet.Effects
{
    public class EffectConfigDialog : Form
    {
        protected EffectConfigToken theEffectToken;
        private EffectConfigToken handedToken;
        private bool loaded;

        public EffectConfigDialog()
        {
            InitialInitToken();
        }

        public event EventHandler EffectTokenChanged;

        public Effect Effect { get; set; }
        public Surface EffectSourceSurface { get; set; }
        public PdnRegion Selection { get; set; }

        /// <summary>Whether the host may fade the dialog; the stand-in keeps it opaque.</summary>
        public bool EnableInstanceOpacity { get; set; } = true;

        /// <summary>The token the dialog edits. A token handed to it (a reopened dialog) is shown
        /// as it was handed over, whatever the controls write into it meanwhile.</summary>
        public EffectConfigToken EffectToken
        {
            get { return theEffectToken; }
            set
            {
                theEffectToken = value;
                handedToken = (EffectConfigToken)value.Clone();
                if (loaded) InitDialogFromToken((EffectConfigToken)handedToken.Clone());
            }
        }

        protected virtual void InitialInitToken()
        {
        }

        /// <summary>Sets the controls from a copy of the token; edits go to theEffectToken.</summary>
        protected virtual void InitDialogFromToken(EffectConfigToken effectTokenCopy)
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
            if (theEffectToken != null) InitDialogFromToken((EffectConfigToken)(handedToken ?? theEffectToken).Clone());
        }
    }
}
