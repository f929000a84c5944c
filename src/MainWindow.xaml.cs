/*
 * Builds the main window from its XAML and sets a new ViewModelMain as the data context its
 * bindings read from.
 */
using System.Windows;
using System.Windows.Controls;

namespace FileStructureValidationWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            this.DataContext = new ViewModelMain();
        }
    }
}
