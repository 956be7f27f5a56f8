using System.Windows.Forms;

namespace LanviVio.UI
{
    /// <summary>
    /// A spin box that can wrap round its range: with RangeWraps, stepping up past the
    /// maximum gives the minimum and stepping down past the minimum gives the maximum.
    /// </summary>
    public class NumericSpin : NumericUpDown
    {
        public bool RangeWraps { get; set; }

        public override void UpButton()
        {
            if (RangeWraps && Value + Increment > Maximum)
                Value = Minimum;
            else
                base.UpButton();
        }

        public override void DownButton()
        {
            if (RangeWraps && Value - Increment < Minimum)
                Value = Maximum;
            else
                base.DownButton();
        }
    }
}
