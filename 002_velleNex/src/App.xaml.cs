using System.Windows;

namespace velleNex
{
    public partial class App : Application
    {
    }
}
