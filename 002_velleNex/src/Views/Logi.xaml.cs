/*
 * A Telerik window whose txtLogi box shows the log text handed to its constructor.
 */
namespace velleNex.Views
{
    /// <summary>
    /// Dziennik ostatniego importu.
    /// </summary>
    public partial class Logi : Telerik.Windows.Controls.RadWindow
    {
        public Logi(string logi)
        {
            InitializeComponent();
            txtLogi.Text = logi;
        }
    }
}
