/*
 * Chooses a WPF data template for each bound item by its runtime type, with dual zones getting
 * their own template.
 */
using System.Windows;
using System.Windows.Controls;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel
{
    public class ExternalZoneSelector : DataTemplateSelector
    {
        public DataTemplate ExternalZoneTemplate { get; set; }
        public DataTemplate ExternalDualZoneTemplate { get; set;}

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // On cherche de quel type il s'agit
            if (item is OxygenAdminDualZone) return ExternalDualZoneTemplate;
            // Reached for null and for any item that is not an OxygenAdminDualZone or a subclass
            // of it; returns null if this property was never set.
            return ExternalZoneTemplate;
        }
    }
}
