// Stand-in for the host's plug-in API: rules that act on a property collection as its values change.
using System;
using System.Linq;

namespace PaintDotNet.PropertySystem
{
    /// <summary>
    /// While the boolean property is true (false when inverse), the linked properties hold one value:
    /// a change to one is copied to the others, and turning the link on copies the first to the rest.
    /// </summary>
    public sealed class LinkValuesBasedOnBooleanRule<TValue, TProperty> : PropertyCollectionRule
        where TProperty : Property<TValue>
    {
        private readonly object[] targetPropertyNames;
        private readonly object sourcePropertyName;
        private readonly bool inverse;

        public LinkValuesBasedOnBooleanRule(object[] targetPropertyNames, object sourcePropertyName, bool inverse)
        {
            this.targetPropertyNames = targetPropertyNames;
            this.sourcePropertyName = sourcePropertyName;
            this.inverse = inverse;
        }

        private bool Linked => ((BooleanProperty)Owner[sourcePropertyName]).Value != inverse;

        protected override void OnInitialized()
        {
            Owner[sourcePropertyName].ValueChanged += (s, e) => { if (Linked) CopyFrom((TProperty)Owner[targetPropertyNames[0]]); };
            foreach (object name in targetPropertyNames)
            {
                Owner[name].ValueChanged += (s, e) => { if (Linked) CopyFrom((TProperty)s); };
            }
        }

        private void CopyFrom(TProperty source)
        {
            foreach (TProperty p in targetPropertyNames.Select(n => Owner[n]).Cast<TProperty>())
                if (p != source) p.Value = source.Value;
        }
    }
}
