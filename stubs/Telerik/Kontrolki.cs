// Stand-in for Telerik UI for WPF, which no registry serves: the controls that the code and the
// views use, each the plain WPF control it extends.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : ComboBox
    {
    }

    public class RadAutoCompleteBox : ItemsControl
    {
    }

    public class RadTabControl : TabControl
    {
    }

    public class RadTabItem : TabItem
    {
    }

    public class RadMenuItem : MenuItem
    {
    }
}

namespace Telerik.Windows.Controls.Badge
{
    public enum BadgeType
    {
        None,
        Information,
        Valid,
        Success,
        Error
    }
}
