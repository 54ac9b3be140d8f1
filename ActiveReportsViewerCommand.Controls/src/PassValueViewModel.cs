/*
 * Holds the editable list of source-to-target pass-value rows and which row is selected. Each row
 * wraps its two values in CellViewModel. A row counts as empty when both values are null. The list
 * keeps one empty row available for input, and it keeps a row selected after an add or a delete.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace ActiveReportsViewerCommand.Controls
{
    public class PassValueItemViewModel : ViewModelBase
    {
        private CellViewModel _source;
        private CellViewModel _target;

        public CellViewModel Source
        {
            get { return _source; }
            set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged(nameof(Source));
                }
            }
        }

        public CellViewModel Target
        {
            get { return _target; }
            set
            {
                if (_target != value)
                {
                    _target = value;
                    OnPropertyChanged(nameof(Target));
                }
            }
        }

        public bool IsEmpty()
        {
            // A missing cell counts the same as a null value.
            return Source?.Value == null && Target?.Value == null;
        }

        public PassValueItemViewModel(object source, object target)
        {
            Source = new CellViewModel(source);
            Target = new CellViewModel(target);
        }
    }

    public class PassValueViewModel : ViewModelBase
    {
        private PassValueItemViewModel _selectedItem;

        public ICommand AddCommand { get; set; }

        public ICommand DeleteCommand { get; set; }

        public PassValueItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        public ObservableCollection<PassValueItemViewModel> Items { get; set; } = new ObservableCollection<PassValueItemViewModel>();


        public PassValueViewModel()
        {
            AddCommand = new AddPassValueItemCommand(this);
            DeleteCommand = new DeletePassValueItemCommand(this);
        }

        /// <summary>
        /// Adds a blank row only when the list is empty or its last row has content, so repeated
        /// calls do not stack blank rows.
        /// </summary>
        public void TryCreateAnEmptyItem()
        {
            if (Items.Count == 0 || !Items.Last().IsEmpty())
            {
                AddItem();
            }
        }

        public void AddItem()
        {
            Items.Add(new PassValueItemViewModel(null, null));
            SelectedItem = Items.LastOrDefault();
        }

        /// <summary>
        /// Keeps the selection at the same position. For example, with three rows, deleting index 2
        /// selects the new last row, index 1, and deleting index 0 selects the row that moved into
        /// index 0. Deleting the last remaining row adds a fresh blank row instead.
        /// </summary>
        public void DeleteItem()
        {
            if (SelectedItem == null)
            {
                return;
            }

            int index = Items.IndexOf(SelectedItem);

            Items.Remove(SelectedItem);

            if (Items.Count == 0)
            {
                AddItem();
                return;
            }

            // IndexOf returns -1 when SelectedItem is not in Items, and the clamp turns that into
            // 0.
            index = Math.Max(0, index);
            index = Math.Min(Items.Count - 1, index);
            SelectedItem = Items[index];
        }
    }
}
