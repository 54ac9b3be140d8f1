/*
 * Wraps one cell value so a bound view sees Value replaced.
 */
namespace ActiveReportsViewerCommand.Controls
{
    public class CellViewModel : ViewModelBase
    {
        private object _value;

        public object Value
        {
            get { return _value; }
            set
            {
                // != on object compares references, so a new boxed copy of an equal number still
                // raises the event.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public CellViewModel(object value)
        {
            // The field is set directly, so construction raises no event.
            _value = value;
        }
    }
}
