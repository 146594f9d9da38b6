using Microsoft.Phone.Controls.Primitives;

namespace Tea.Infrastructure
{
    /// <summary>
    /// A faster version of a title layer where the title is not moved at all. This makes the title itself static relative to the window's edges.
    /// </summary>
    public class NoParalaxTitleLayer : PanningTitleLayer
    {
        protected override double PanRate
        {
            // A pan rate of 1.0 moves the layer together with the content, so it shows no parallax
            // effect.
            get { return 1.0; }
        }
    }
}
