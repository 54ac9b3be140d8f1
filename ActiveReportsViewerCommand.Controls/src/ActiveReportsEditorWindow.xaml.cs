/*
 * Code-behind for the modal settings window that the designer's OpenEditorWindowCommand opens.
 */
using System.Windows;

namespace ActiveReportsViewerCommand.Controls
{
    /// <summary>
    /// Shows an ActiveReportsEditorViewModel, its DataContext.
    /// </summary>
    public partial class ActiveReportsEditorWindow : Window
    {
        public ActiveReportsEditorWindow()
        {
            InitializeComponent();
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true, so the caller applies the edits.
            this.DialogResult = true;
        }
    }
}
