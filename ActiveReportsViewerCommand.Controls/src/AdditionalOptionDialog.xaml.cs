/*
 * A modal WPF dialog whose OK and Cancel buttons set DialogResult to true or false. Setting it
 * closes a window opened with ShowDialog and becomes that call's return value.
 */
using System.Windows;

namespace ActiveReportsViewerCommand.Controls
{
    public partial class AdditionalOptionDialog : Window
    {
        public AdditionalOptionDialog()
        {
            InitializeComponent();
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
