using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CountDownTimer
{ 
    #region Partial Class
    public partial class CountDown : UserControl
    {
        #region Color properties

        //dependency property for timer color
        public static readonly DependencyProperty TimerColorProperty =
              DependencyProperty.Register("TimerColor",
              typeof(Brush),
              typeof(CountDown),
              new PropertyMetadata(new SolidColorBrush(Colors.Red))
              );
                
        //timer text color
        public static readonly DependencyProperty TimerTextColorProperty =
             DependencyProperty.Register("TimerTextColor",
             typeof(Brush),
             typeof(CountDown),
             new PropertyMetadata(new SolidColorBrush(Colors.White))
             );

        public static readonly DependencyProperty TimerLabelTextColorProperty =
             DependencyProperty.Register("TimerLabelTextColor",
             typeof(Brush),
             typeof(CountDown),
             new PropertyMetadata(new SolidColorBrush(Colors.LightGray))
             );

        #endregion

        #region Font properties

        /// <summary>
        /// timer text font size
        /// </summary>
        public static readonly DependencyProperty TimerFontSizeProperty =
             DependencyProperty.Register("TimerFontSize",
             typeof(double),
             typeof(CountDown),
             new PropertyMetadata(54d)
             );

        /// <summary>
        /// timer label text font size
        /// </summary>
        public static readonly DependencyProperty TimerLabelFontSizeProperty =
             DependencyProperty.Register("TimerLabelFontSize",
             typeof(double),
             typeof(CountDown),
             new PropertyMetadata(20d)
             );

        #endregion
        /// <summary>
        /// Timer atttributes
        /// </summary>
        public static readonly DependencyProperty MinutesTextProperty =
            DependencyProperty.Register("MinutesText",
            typeof(string),
            typeof(CountDown),
            new PropertyMetadata("minutes"));

        /// <summary>
        /// Timer atttributes
        /// </summary>
        public static readonly DependencyProperty SecondsTextProperty =
            DependencyProperty.Register("SecondsText",
            typeof(string),
            typeof(CountDown),
            new PropertyMetadata("seconds"));


        #region Dependency property

        // property indicating remaining timeSpan
        public static readonly DependencyProperty RemainingTimeProperty =
            DependencyProperty.Register("RemainingTime",
            typeof(TimeSpan),
            typeof(CountDown),
            new PropertyMetadata(new TimeSpan(0, 1, 0)));
        
        //Defines the timeSpan that the timer lasts

        public static readonly DependencyProperty CountDownDurationProperty =
            DependencyProperty.Register("CountDownDuration",
            typeof(TimeSpan),
            typeof(CountDown),
            new PropertyMetadata(new TimeSpan(0, 1, 0), OnCountDownDurationChanged));

        /// <summary>
        /// Binding or setting this flag is the declarative way to start and pause; it calls
        /// StartTimer and StopTimer, and a false value on a countdown that isn't running does
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty IsCountDownActiveProperty =
            DependencyProperty.Register("IsCountDownActive",
            typeof(bool),
            typeof(CountDown),
            new PropertyMetadata(false, OnCountDownActiveChanged));
        #endregion

        #region layout properties

        //** Internal mesurements and corection parameters **//
        public static readonly DependencyProperty TileLenthProperty =
           DependencyProperty.Register("TileLenth",
           typeof(double),
           typeof(CountDown),
           new PropertyMetadata(143d, OnTileLengthChanged));

        
        #endregion
    }
    #endregion
}
