/*
 * When keyboard focus moves to any element inside a row of the list, that row becomes selected.
 * The handler climbs from the focused element up to its ListViewItem, using the visual tree and
 * falling back to the logical tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ActiveReportsViewerCommand.Controls
{
    public partial class PassValueListView : UserControl
    {
        public PassValueListView()
        {
            InitializeComponent();
        }

        private void OnListviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // OriginalSource is the focused element, such as an editor inside a cell. If it is not
            // a Visual, the cast gives null and nothing is selected.
            ListViewItem item = GetListViewItem(e.OriginalSource as Visual);

            if (item != null)
            {
                item.IsSelected = true;
            }
        }

        private ListViewItem GetListViewItem(DependencyObject control)
        {
            // Stops at the first ListViewItem ancestor, or at null when the focused element is not
            // inside a row.
            while (control != null && !(control is ListViewItem))
            {
                control = GetParent(control);
            }

            return control as ListViewItem;
        }

        private DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = null;

            if (element is Visual)
            {
                parent = VisualTreeHelper.GetParent(element);
            }

            if (parent == null)
            {
                // Content elements that are not Visuals have no visual parent, so the logical
                // parent is used instead.
                parent = LogicalTreeHelper.GetParent(element);
            }

            return parent;
        }
    }
}
