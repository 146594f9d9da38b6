using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CountDownTimer
{
    /// <summary>
    /// View for CountDown UserControl.
    /// </summary>  
    public partial class CountDown : UserControl
    {
    }
}
