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

namespace PaintDotNet.PropertySystem
{
    /// <summary>The target is read-only while the boolean property is true (false when inverse).</summary>
    public sealed class ReadOnlyBoundToBooleanRule : PropertyCollectionRule
    {
        private readonly object targetPropertyName;
        private readonly object sourcePropertyName;
        private readonly bool inverse;

        public ReadOnlyBoundToBooleanRule(object targetPropertyName, object sourceBooleanPropertyName, bool inverse)
        {
            this.targetPropertyName = targetPropertyName;
            this.sourcePropertyName = sourceBooleanPropertyName;
            this.inverse = inverse;
        }

        protected override void OnInitialized()
        {
            Property source = Owner[sourcePropertyName];
            void Sync() => Owner[targetPropertyName].ReadOnly = ((BooleanProperty)source).Value != inverse;
            source.ValueChanged += (s, e) => Sync();
            Sync();
        }
    }

    /// <summary>The target is read-only while the source holds one of values (while it holds none
    /// of them, when inverse).</summary>
    public sealed class ReadOnlyBoundToValueRule<TValue, TProperty> : PropertyCollectionRule
        where TProperty : Property
    {
        private readonly object targetPropertyName;
        private readonly object sourcePropertyName;
        private readonly TValue[] values;
        private readonly bool inverse;

        public ReadOnlyBoundToValueRule(object targetPropertyName, object sourcePropertyName, TValue[] values, bool inverse)
        {
            this.targetPropertyName = targetPropertyName;
            this.sourcePropertyName = sourcePropertyName;
            this.values = values;
            this.inverse = inverse;
        }

        protected override void OnInitialized()
        {
            Property source = Owner[sourcePropertyName];
            void Sync() => Owner[targetPropertyName].ReadOnly = values.Contains((TValue)source.Value) != inverse;
            source.ValueChanged += (s, e) => Sync();
            Sync();
        }
    }

    /// <summary>Keeps min at or below max: raising min past max raises max, lowering max below min lowers min.</summary>
    public sealed class SoftMutuallyBoundMinMaxRule<TValue, TProperty> : PropertyCollectionRule
        where TValue : struct, IComparable<TValue>
        where TProperty : ScalarProperty<TValue>
    {
        private readonly object minPropertyName;
        private readonly object maxPropertyName;

        public SoftMutuallyBoundMinMaxRule(object minPropertyName, object maxPropertyName)
        {
            this.minPropertyName = minPropertyName;
            this.maxPropertyName = maxPropertyName;
        }

        protected override void OnInitialized()
        {
            var min = (TProperty)Owner[minPropertyName];
            var max = (TProperty)Owner[maxPropertyName];
            min.ValueChanged += (s, e) => { if (min.Value.CompareTo(max.Value) > 0) max.Value = min.Value; };
            max.ValueChanged += (s, e) => { if (max.Value.CompareTo(min.Value) < 0) min.Value = max.Value; };
        }
    }
}
