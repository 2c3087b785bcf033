/*
 * Asks whether to save, then reports the choice to MainWindow.GetResult: 1 for save, 2 for don't
 * save, 3 for cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;

namespace DuOS_Configuration_Tool
{
  public partial class ConfirmationWindow : Window
  {
    private MainWindow window;

    /// <summary>
    /// Merges the string dictionary for the current culture (see MainWindow.loadStringResources).
    /// </summary>
    public ConfirmationWindow(MainWindow mainwindow)
    {
      InitializeComponent();

          Resources.MergedDictionaries.Add(MainWindow.loadStringResources());

          // These static captions also apply to message boxes shown later through
          // MessageBoxManager.
          MessageBoxManager.Yes = (string)FindResource("yes");
          MessageBoxManager.No = (string)FindResource("no");



      window = mainwindow;
    }

    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
      // Close raises Window_Closing first, so GetResult(3) is reported before this button's own
      // code.
      Close();
      window.GetResult(1);
    }

    private void btnDontSave_Click(object sender, RoutedEventArgs e)
    {
      Close();
      window.GetResult(2);
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      Close();
      window.GetResult(3);
    }

    /// <summary>
    /// Runs on every close, including the button paths, and marks MainWindow as closing.
    /// </summary>
    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      window._isClosing = true;
      window.GetResult(3);
    }
  }
}
