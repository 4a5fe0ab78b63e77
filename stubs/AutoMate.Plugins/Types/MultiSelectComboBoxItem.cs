// Stands in for AutoMate's plug-in SDK: one entry of a multi-select combo box, with its value, its caption
// and whether it is marked.
using System.ComponentModel;

namespace AutoMate.Plugins.Types
{
    public class MultiSelectComboBoxItem : INotifyPropertyChanged
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public object ItemValue { get; set; }

        public string ItemText { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                    return;
                isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
