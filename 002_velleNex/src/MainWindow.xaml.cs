/*
 * Main window of the program; its code only loads the XAML.
 */
using System.Windows;

namespace velleNex
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
