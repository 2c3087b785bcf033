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
    /// Loads the string dictionary for the current culture. For example en-US maps to
    /// StringResources/StringResources.en_US.xaml. If that fails, en_US is loaded instead.
    /// </summary>
    public ConfirmationWindow(MainWindow mainwindow)
    {
      InitializeComponent();

            string Resource = "StringResources/StringResources";
            string currentculture=System.Windows.Forms.Application.CurrentCulture.Name;
            currentculture=currentculture.Replace("-","_");
            ResourceDictionary resource = new ResourceDictionary();
            string path;           

            try
            {
                
                 path = Resource + "." + currentculture+".xaml";
                 Console.WriteLine(path);
                 resource.Source = new Uri(path, UriKind.Relative);
                 Resources.MergedDictionaries.Add(resource); 
            }
          catch
          {
    
                Console.WriteLine("User Selected language is not supported.Enabling the english language by default");
                 path = Resource + "."+ "en_US.xaml";
                 resource.Source = new Uri(path, UriKind.Relative);
                 Resources.MergedDictionaries.Add(resource);
          }
          
          // FindResource throws when a key is missing, so every culture dictionary needs "yes" and
          // "no".
          MessageBoxManager.Yes = (string)FindResource("yes");
          MessageBoxManager.No = (string)FindResource("no");



      window = mainwindow;
    }

    /// <summary>
    /// GetResult codes: 1 save, 2 don't save, 3 cancel.
    /// </summary>
    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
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
    /// Also runs when a button calls Close(), before that button's own GetResult call. GetResult
    /// therefore receives 3 first and then the button's code, and _isClosing is set in every case.
    /// </summary>
    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      window._isClosing = true;
      window.GetResult(3);
    }
  }
}
