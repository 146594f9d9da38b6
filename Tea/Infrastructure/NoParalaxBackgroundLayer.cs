using Microsoft.Phone.Controls.Primitives;

namespace Tea.Infrastructure
{
    /// <summary>
    /// A faster version of a background layer that disables paralax for faster performance.
    /// </summary>
    public class NoParalaxBackgroundLayer : PanningBackgroundLayer
    {
        protected override double PanRate
        {
            get { return 1.0; }
        }
    }
}
