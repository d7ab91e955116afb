/*
 * Internal class with no state or behaviour, only an empty constructor.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace DlaNexo_WPF.ViewModels
{
    internal class UzytkownicyLicencjiViewModel
    {


        public UzytkownicyLicencjiViewModel()
        {
        }

    }
}
