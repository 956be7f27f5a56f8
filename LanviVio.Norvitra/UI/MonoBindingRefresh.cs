using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanviVio.Norvitra.UI
{
    /// <summary>
    /// Makes up for Mono's data binding in dialogs whose controls are bound to the token through a
    /// BindingSource: a control writing the token does not refresh the other controls bound to the
    /// same property, and ResetCurrentItem neither makes the bound controls reread the token nor
    /// raises CurrentItemChanged. Each write resets the current item once it is done, and that
    /// reset resets the bindings, which does both.
    /// </summary>
    internal sealed class MonoBindingRefresh
    {
        private readonly Control owner;
        private readonly BindingSource bindingSource;
        private bool resetting;

        public MonoBindingRefresh(Control owner, BindingSource bindingSource)
        {
            this.owner = owner;
            this.bindingSource = bindingSource;
            this.bindingSource.ListChanged += bindingSource_ListChanged;
        }

        public void Add(Binding binding)
        {
            binding.Parse += binding_Parse;
        }

        private void binding_Parse(object sender, ConvertEventArgs e)
        {
            if (this.owner.IsHandleCreated)
                this.owner.BeginInvoke(new MethodInvoker(this.bindingSource.ResetCurrentItem));
        }

        private void bindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged || this.resetting)
                return;
            this.resetting = true;
            this.bindingSource.ResetBindings(false);
            this.resetting = false;
        }
    }
}
