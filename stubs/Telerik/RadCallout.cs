// Stand-in for Telerik UI for WPF, which no registry serves: a speech bubble shown in a plain popup
// beside its target. The animation settings are kept but not played.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls
{
    public enum CalloutType
    {
        Rectangle
    }

    public enum CalloutArrowType
    {
        Triangle,
        Circles
    }

    [Flags]
    public enum CalloutAnimation
    {
        Fade = 1,
        Scale = 2,
        FadeAndScale = Fade | Scale
    }

    /// <summary>
    /// CalloutType and ArrowType are only stored here, so nothing draws a bubble shape or an arrow,
    /// unlike Telerik's RadCallout, which shapes its outline by them.
    /// </summary>
    public class RadCallout : ContentControl
    {
        public CalloutType CalloutType { get; set; }
        public CalloutArrowType ArrowType { get; set; }
    }

    public class CalloutPopupSettings
    {
        public PlacementMode Placement { get; set; }
        public double ShowAnimationDuration { get; set; }
        public IEasingFunction ShowAnimationEasing { get; set; }
        public double CloseAnimationDuration { get; set; }
        public IEasingFunction CloseAnimationEasing { get; set; }
        public CalloutAnimation ShowAnimationType { get; set; }
        public CalloutAnimation CloseAnimationType { get; set; }
    }

    public static class CalloutPopupService
    {
        public static void Show(RadCallout callout, FrameworkElement placementTarget, CalloutPopupSettings settings)
        {
            callout.Padding = new Thickness(8);
            new Popup
            {
                Child = callout,
                PlacementTarget = placementTarget,
                Placement = settings.Placement,
                StaysOpen = false,
                IsOpen = true
            };
        }
    }
}
