using PaintDotNet.Effects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra
{
    /// <summary>
    /// Base for dialogs whose controls bind directly to the live token through a BindingSource.
    /// Every edit is written into the token and triggers a preview refresh.
    /// </summary>
    internal class EdEffectConfigDialog2 : EffectConfigDialog
    {// Base class for dialogs where token copied directly into control for editing and back using setter
        private IContainer components;
        protected BindingSource dialogBindingSource;
        private UI.MonoBindingRefresh bindingRefresh;

        // public default constructor for Paint.NET interface
        public EdEffectConfigDialog2()
        {
            // resize for Vista and Win7
            if (Environment.OSVersion.Version.Major >= 6)
            {
                Font = SystemFonts.CaptionFont;
            }
        }

        // Called during the creation of our dialog
        protected override void OnLoad(EventArgs e)
        {
            // set text of dialog
            if (Effect != null)
                Text = Effect.Name;

            // Must run before BindControls, because BindControl adds bindings against
            // dialogBindingSource, which is null until this creates it.
            SetupBinding();

            // must come before the base class call, to ensure initial token setup
            BindControls();

            base.OnLoad(e);
        }

        private void SetupBinding()
        {
            components = new Container();
            dialogBindingSource = new BindingSource(components);
            // bind to member, instead of setting up OnBindingContextChanged(e), and OnContextOrSourceChanged()
            // CurrentItemChanged triggered by EndCurrentEdit, EndEdit and EndCurrentItem
            dialogBindingSource.DataSource = this.theEffectToken;
            dialogBindingSource.CurrentItemChanged += dialogBindingSource_CurrentItemChanged;
            bindingRefresh = new UI.MonoBindingRefresh(this, dialogBindingSource);
        }

        // attempt to add a binding between the dialog and the token
        protected virtual void BindControls()
        {
        }
        protected void BindControl(Control control, string propertyName, string dataMember)
        {
            // With OnPropertyChanged, each control change reaches the token at once, not on
            // validation, so the preview follows a drag or spin as it happens.
            Binding binding = new Binding(propertyName, dialogBindingSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);
            bindingRefresh.Add(binding);
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// This can run before OnLoad has created the binding source, hence the null check. The
        /// copy passed in is ignored so that edits keep going to theEffectToken.
        /// </summary>
        protected override void InitDialogFromToken(EffectConfigToken effectTokenCopy)
        {
            // takes token passed back into the dialog, re-initialize with real token
            if (this.dialogBindingSource != null)
            {
                this.dialogBindingSource.DataSource = this.theEffectToken;
            }
        }
        protected override void InitTokenFromDialog()
        {
            // only way to access original token is via datasource property of binding source...
            theEffectToken = this.dialogBindingSource.DataSource as EffectConfigToken;
        }

        // called when binding source updated
        private void dialogBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            // this method will be fired every time the current item of the binding source changes
            BindingSource bs = sender as BindingSource;
            if (bs != null)
            {
                EffectConfigToken currentToken = bs.Current as EffectConfigToken;
                // update with object contents, to refresh preview
                TokenUpdate(currentToken);
            }
            // Runs even when the sender is not a BindingSource, so the base update happens on
            // every change.
            base.FinishTokenUpdate();
        }

        // to refresh preview, necessary if user changes checkbox
        protected virtual void TokenUpdate(EffectConfigToken token)
        {
        }
    }
}
