// Stand-in for the host's plug-in API: typed, range-checked effect settings that raise events when
// their value or read-only state changes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PaintDotNet.PropertySystem
{
    public abstract class Property
    {
        private object value;

        protected Property(object name, Type valueType, object defaultValue, bool readOnly)
        {
            Name = name.ToString();
            ValueType = valueType;
            DefaultValue = defaultValue;
            value = defaultValue;
            ReadOnly = readOnly;
        }

        public string Name { get; }
        public Type ValueType { get; }
        public object DefaultValue { get; }

        public object Value
        {
            get { return value; }
            set
            {
                object v = Validate(value);
                if (Equals(v, this.value)) return;
                this.value = v;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Whether the settings dialog lets the value be changed (rules switch it).</summary>
        public bool ReadOnly { get; set; }

        public event EventHandler ValueChanged;

        /// <summary>Checks a new value (type and range) and returns it in the property's type.</summary>
        protected virtual object Validate(object newValue)
        {
            if (newValue == null || !ValueType.IsInstanceOfType(newValue))
                throw new ArgumentException($"{Name}: {newValue ?? "null"} is not a {ValueType.Name}");
            return newValue;
        }

        /// <summary>A copy with the same value and state, without the event handlers.</summary>
        public Property Clone()
        {
            Property p = (Property)MemberwiseClone();
            p.ValueChanged = null;
            return p;
        }

        public override string ToString() => $"{Name} = {value}";
    }

    public abstract class Property<T> : Property
    {
        protected Property(object name, T defaultValue, bool readOnly)
            : base(name, typeof(T), defaultValue, readOnly)
        {
        }

        public new T Value
        {
            get { return (T)base.Value; }
            set { base.Value = value; }
        }

        public new T DefaultValue => (T)base.DefaultValue;
    }

    public abstract class ScalarProperty<T> : Property<T> where T : struct, IComparable<T>
    {
        protected ScalarProperty(object name, T defaultValue, T minValue, T maxValue, bool readOnly)
            : base(name, defaultValue, readOnly)
        {
            if (minValue.CompareTo(maxValue) > 0 || defaultValue.CompareTo(minValue) < 0 || defaultValue.CompareTo(maxValue) > 0)
                throw new ArgumentOutOfRangeException(nameof(defaultValue), $"{name}: {defaultValue} is not in {minValue}..{maxValue}");
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MinValue { get; }
        public T MaxValue { get; }

        protected override object Validate(object newValue)
        {
            T v = (T)Convert.ChangeType(newValue, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            if (v.CompareTo(MinValue) < 0 || v.CompareTo(MaxValue) > 0)
                throw new ArgumentOutOfRangeException(Name, $"{Name}: {v} is not in {MinValue}..{MaxValue}");
            return v;
        }
    }

    public sealed class Int32Property : ScalarProperty<int>
    {
        public Int32Property(object name, int defaultValue)
            : this(name, defaultValue, int.MinValue, int.MaxValue) { }

        public Int32Property(object name, int defaultValue, int minValue, int maxValue, bool readOnly = false)
            : base(name, defaultValue, minValue, maxValue, readOnly) { }
    }

    public sealed class DoubleProperty : ScalarProperty<double>
    {
        public DoubleProperty(object name, double defaultValue)
            : this(name, defaultValue, double.MinValue, double.MaxValue) { }

        public DoubleProperty(object name, double defaultValue, double minValue, double maxValue, bool readOnly = false)
            : base(name, defaultValue, minValue, maxValue, readOnly) { }
    }

    public sealed class BooleanProperty : Property<bool>
    {
        public BooleanProperty(object name, bool defaultValue, bool readOnly = false)
            : base(name, defaultValue, readOnly) { }
    }

    /// <summary>A choice among a fixed list of values; Value is always one of ValueChoices.</summary>
    public sealed class StaticListChoiceProperty : Property<object>
    {
        public StaticListChoiceProperty(object name, object[] valueChoices, int defaultChoiceIndex = 0, bool readOnly = false)
            : base(name, valueChoices[defaultChoiceIndex], readOnly)
        {
            ValueChoices = (object[])valueChoices.Clone();
        }

        public object[] ValueChoices { get; }

        protected override object Validate(object newValue)
        {
            foreach (object choice in ValueChoices)
                if (Equals(choice, newValue)) return choice;
            throw new ArgumentOutOfRangeException(Name, $"{Name}: {newValue} is not one of {string.Join(", ", ValueChoices)}");
        }

        public static StaticListChoiceProperty CreateForEnum<TEnum>(object name, TEnum defaultValue, bool readOnly) where TEnum : struct
            => CreateForEnum(typeof(TEnum), name, defaultValue, readOnly);

        public static StaticListChoiceProperty CreateForEnum(Type enumType, object name, object defaultValue, bool readOnly)
        {
            object[] values = Enum.GetValues(enumType).Cast<object>().ToArray();
            return new StaticListChoiceProperty(name, values, Array.IndexOf(values, defaultValue), readOnly);
        }
    }
}

namespace PaintDotNet.PropertySystem
{
    public sealed class StringProperty : Property<string>
    {
        public StringProperty(object name, string defaultValue, int maxLength)
            : base(name, defaultValue, false)
        {
            MaxLength = maxLength;
        }

        public int MaxLength { get; }

        protected override object Validate(object newValue)
        {
            string s = (string)base.Validate(newValue);
            if (s.Length > MaxLength) throw new ArgumentOutOfRangeException(Name, $"{Name}: longer than {MaxLength}");
            return s;
        }
    }
}

namespace PaintDotNet.PropertySystem
{
    /// <summary>A point (x, y), each coordinate within its own range.</summary>
    public sealed class DoubleVectorProperty : Property<Pair<double, double>>
    {
        public DoubleVectorProperty(object name, Pair<double, double> defaultValue, Pair<double, double> minValues, Pair<double, double> maxValues)
            : base(name, defaultValue, false)
        {
            MinValue = minValues;
            MaxValue = maxValues;
        }

        public Pair<double, double> MinValue { get; }
        public Pair<double, double> MaxValue { get; }

        protected override object Validate(object newValue)
        {
            var v = (Pair<double, double>)base.Validate(newValue);
            if (v.First < MinValue.First || v.First > MaxValue.First || v.Second < MinValue.Second || v.Second > MaxValue.Second)
                throw new ArgumentOutOfRangeException(Name, $"{Name}: ({v}) is not in ({MinValue})..({MaxValue})");
            return v;
        }
    }
}
