/*
 * Wraps the launcher login view model, which is the DataContext and closes the window through
 * CloseAction with its DialogRes. When the model reports isBusyIndicator false, the window starts
 * one automatic login attempt. The handler then unsubscribes itself, so later busy changes trigger
 * nothing.
 */
using System.ComponentModel;
using System.Windows;
using DlaNexo_WPF.ViewModels;

namespace DlaNexo_WPF.Views
{
    /// <summary>
    /// Logowanie do bieżącego podmiotu hosta. Zamyka się z wynikiem DialogRes modelu widoku.
    /// </summary>
    public partial class LogowanieNexoLauncher : Window
    {
        private readonly LogowanieNexoLauncherViewModel vm;

        public LogowanieNexoLauncher() : this(new LogowanieNexoLauncherViewModel())
        {
        }

        public LogowanieNexoLauncher(string sUser) : this(new LogowanieNexoLauncherViewModel(sUser))
        {
        }

        private LogowanieNexoLauncher(LogowanieNexoLauncherViewModel model)
        {
            InitializeComponent();
            vm = model;
            // The view model closes the dialog by calling CloseAction, which copies its DialogRes
            // into DialogResult.
            vm.CloseAction = () => DialogResult = vm.DialogRes;
            vm.PropertyChanged += Model_PropertyChanged;
            DataContext = vm;
            // If the model finished loading during construction, no change event will follow, so
            // the handler is invoked directly.
            if (!vm.isBusyIndicator)
                Model_PropertyChanged(vm, new PropertyChangedEventArgs(nameof(vm.isBusyIndicator)));
        }

        // po wczytaniu listy operatorów (koniec pierwszego "busy") próbuje logowania automatycznego
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(vm.isBusyIndicator) && !vm.isBusyIndicator)
            {
                vm.PropertyChanged -= Model_PropertyChanged;
                // BeginInvoke queues the login on the dispatcher, so it runs after the current
                // property-change notification returns.
                Dispatcher.BeginInvoke(new System.Action(vm.AutomatyczneLogowanie));
            }
        }
    }
}
