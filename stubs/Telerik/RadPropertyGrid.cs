// Stand-in for Telerik UI for WPF, which no registry serves: a plain editor of Item's properties.
// A text property gets an editable list of its converter's standard values, and a property that
// holds an object gets a nested grid of its own.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadPropertyGrid : ContentControl
    {
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object),
            typeof(RadPropertyGrid), new PropertyMetadata(null, (d, e) => ((RadPropertyGrid)d).Zbuduj()));

        public object Item
        {
            get { return GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        private void Zbuduj()
        {
            var panel = new StackPanel();
            if (Item != null)
            {
                foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(Item))
                {
                    if (!pd.IsBrowsable || pd.IsReadOnly)
                        continue;
                    panel.Children.Add(new TextBlock { Text = pd.DisplayName, Margin = new Thickness(0, 4, 0, 0) });
                    if (pd.PropertyType == typeof(string))
                    {
                        var context = new Data.PropertyGrid.KontekstWlasciwosci(Item, pd);
                        var lista = new ComboBox { IsEditable = true };
                        if (pd.Converter.GetStandardValuesSupported(context))
                            lista.ItemsSource = pd.Converter.GetStandardValues(context);
                        lista.SetBinding(ComboBox.TextProperty, new Binding(pd.Name) { Source = Item, Mode = BindingMode.TwoWay });
                        panel.Children.Add(lista);
                    }
                    else
                    {
                        panel.Children.Add(new RadPropertyGrid { Item = pd.GetValue(Item), Margin = new Thickness(16, 0, 0, 0) });
                    }
                }
            }
            Content = new ScrollViewer { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }
    }
}

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// The context a converter is asked for its standard values with: the edited item and its property.
    /// </summary>
    public class KontekstWlasciwosci : ITypeDescriptorContext
    {
        public KontekstWlasciwosci(object instance, PropertyDescriptor propertyDescriptor)
        {
            Instance = instance;
            PropertyDescriptor = propertyDescriptor;
        }

        public object Instance { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public IContainer Container { get { return null; } }
        public object GetService(Type serviceType) { return null; }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
    }
}
