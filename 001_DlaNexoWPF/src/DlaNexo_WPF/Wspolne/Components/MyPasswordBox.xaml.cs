/*
 * Wraps an inner PasswordBox so its text can be bound through the two-way Password dependency
 * property. Typing flows from PasswordBox_PasswordChanged into Password, and outside values flow
 * back through PasswordPropertyChanged and UpdatePassword into the box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DlaNexo_WPF.Wspolne.Components
{
	public partial class MyPasswordBox : UserControl
	{
		private bool _isPasswordChanging;

		/// <summary>
		/// Binds two-way by default and updates the source on every change, so a bound property
		/// receives each keystroke.
		/// </summary>
		public static readonly DependencyProperty PasswordProperty =
			DependencyProperty.Register("Password", typeof(string),
				typeof(MyPasswordBox), new FrameworkPropertyMetadata(string.Empty,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PasswordPropertyChanged, null, false, UpdateSourceTrigger.PropertyChanged)
			);
		private static void PasswordPropertyChanged(
			DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var box = d as MyPasswordBox;
			if (box != null)
			{
				box.UpdatePassword();
			}
		}
		public string Password
		{
			get { return (string)GetValue(PasswordProperty); }
			set { SetValue(PasswordProperty, value); }
		}

		public MyPasswordBox()
		{
			InitializeComponent();
		}
		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			// The flag stops UpdatePassword from writing this same text back into the box while it
			// is changing.
			_isPasswordChanging = true;
			Password = passwordBox.Password;
			_isPasswordChanging = false;
		}
		private void UpdatePassword()
		{
			if (!_isPasswordChanging)
			{
				passwordBox.Password = Password;
			}
		}
	}
}
