// Stand-in for Telerik UI for WPF, which no registry serves: a plain WPF window with the members
// that the code and the views use.
using System;
using System.ComponentModel;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
        public object Header
        {
            get { return Title; }
            set { Title = value?.ToString(); }
        }

        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        protected override void OnClosing(CancelEventArgs e)
        {
            var args = new WindowPreviewClosedEventArgs();
            PreviewClosed?.Invoke(this, args);
            e.Cancel = args.Cancel == true;
            base.OnClosing(e);
        }

        public static void Alert(DialogParameters parameters)
        {
            MessageBox.Show(Convert.ToString(parameters.Content), Convert.ToString(parameters.Header));
        }
    }

    public class WindowPreviewClosedEventArgs : EventArgs
    {
        public bool? Cancel { get; set; }
    }

    public class DialogParameters
    {
        public object Header { get; set; }
        public object Content { get; set; }
    }
}
