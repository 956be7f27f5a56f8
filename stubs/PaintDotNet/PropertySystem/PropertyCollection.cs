// Stand-in for the host's plug-in API: an effect's settings, looked up by name, with the rules
// that tie them together.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PaintDotNet.PropertySystem
{
    public sealed class PropertyCollection : IEnumerable<Property>
    {
        private readonly List<Property> properties;
        private readonly List<PropertyCollectionRule> rules;

        public PropertyCollection(IEnumerable<Property> properties)
            : this(properties, Enumerable.Empty<PropertyCollectionRule>())
        {
        }

        public PropertyCollection(IEnumerable<Property> properties, IEnumerable<PropertyCollectionRule> rules)
        {
            this.properties = properties.ToList();
            this.rules = rules.ToList();
            foreach (PropertyCollectionRule rule in this.rules) rule.Initialize(this);
        }

        public Property this[object propertyName] =>
            properties.FirstOrDefault(p => p.Name == propertyName.ToString())
            ?? throw new KeyNotFoundException($"no property named {propertyName}");

        public IEnumerable<string> PropertyNames => properties.Select(p => p.Name);

        /// <summary>A copy of every property with the same values, and the rules bound to the copies.</summary>
        public PropertyCollection Clone() =>
            new PropertyCollection(properties.Select(p => p.Clone()), rules.Select(r => r.Clone()));

        public IEnumerator<Property> GetEnumerator() => properties.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A rule that watches some properties and changes others when they change.</summary>
    public abstract class PropertyCollectionRule
    {
        protected PropertyCollection Owner { get; private set; }

        public void Initialize(PropertyCollection owner)
        {
            Owner = owner;
            OnInitialized();
        }

        protected abstract void OnInitialized();

        public PropertyCollectionRule Clone() => (PropertyCollectionRule)MemberwiseClone();
    }
}
