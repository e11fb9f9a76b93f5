using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices.Automation;
using System.Windows.Input;

namespace Silverlight4.Interoperability.Taskbar
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            // InitializeComponent must run first, because the named text boxes and the message
            // block are null until the XAML has been loaded.
            InitializeComponent();

            // Subscribe to Loaded event.
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        /// <summary>
        /// Executed when the MainPage has loaded. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Set default values
            txtWordpad.Text = string.Format("{0}\\{1}.lnk", GetFolderPath(), "Wordpad");
            // Each call to GetFolderPath creates its own Shell.Application COM object, so these
            // three lines create three of them. The result is "<common programs
            // folder>\Accessories\Paint.lnk", and it is the same folder that PinToTaskbar
            // searches.
            txtPaint.Text = string.Format("{0}\\{1}.lnk", GetFolderPath(), "Paint");
            // The shortcut's base name must match the string passed to PinToTaskbar, or the text
            // box shows a different file from the one that gets pinned.
            txtCalculator.Text = string.Format("{0}\\{1}.lnk", GetFolderPath(), "Calculator");
        }

        /// <summary>
        /// Executed when the user clicks the Pin (or Unpin) button for Wordpad.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWordpad_Click(object sender, RoutedEventArgs e)
        {
            // Pin to Taskbar
            PinToTaskbar("Wordpad");
        }

        /// <summary>
        /// Executed when the user clicks the Pin (or Unpin) button for Paint.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPaint_Click(object sender, RoutedEventArgs e)
        {
            // Pin to Taskbar
            PinToTaskbar("Paint");
        }

        /// <summary>
        /// Executed when the user clicks the Pin (or Unpin) button for Calculator.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCalculator_Click(object sender, RoutedEventArgs e)
        {
            // Pin to Taskbar
            PinToTaskbar("Calculator");
        }

        /// <summary>
        /// Gets the path of the Accessories folder.
        /// </summary>
        /// <returns></returns>
        private string GetFolderPath()
        {
            // Setup ComObject
            using (dynamic shell = AutomationFactory.CreateObject("Shell.Application"))
            {
                // Get namespace
                dynamic folder = shell.NameSpace(23);

                // Return path of the folder itself
                return string.Format(@"{0}\{1}", folder.Self.Path, "Accessories");
            }
        }

        /// <summary>
        /// Pins (or unpins) a file to the System Taskbar.
        /// </summary>
        /// <param name="fileName"></param>
        private void PinToTaskbar(string fileName)
        {
            // Setup ComObject
            using (dynamic shell = AutomationFactory.CreateObject("Shell.Application"))
            {
                // Get namespace
                dynamic folder = shell.NameSpace(GetFolderPath());

                // Get File
                dynamic file = folder.ParseName(fileName + ".lnk");

                // Get Verbs
                dynamic verbs = file.Verbs();

                // Verb names have their "&" accelerator marks removed and are lowercased before
                // comparing, so "Pin to Tas&kbar" matches "pin to taskbar". Only these English
                // names match. If none match, nothing is done and the message text stays as it
                // was. A missing .lnk file makes ParseName return null, so the Verbs call above
                // throws at run time.
                for (int i = 0; i < verbs.Count(); i++)
                {
                    // Get Verb
                    dynamic verb = verbs.Item(i);

                    // Get Verb Name
                    string verbName = verb.Name.Replace("&", string.Empty).ToLower();

                    // Test Verb Name
                    if (verbName.Equals("pin to taskbar"))
                    {
                        // Pin to Taskbar
                        verb.DoIt();

                        // Show Message
                        ShowMessage(fileName + " has been pinned to your taskbar.");
                    }
                    else if (verbName.Equals("unpin from taskbar"))
                    {
                        // Unpin from Taskbar
                        verb.DoIt();

                        // Show Message
                        ShowMessage(fileName + " has been unpinned from your taskbar.");
                    }
                }
            }
        }

        /// <summary>
        /// Shows a message to the user
        /// </summary>
        /// <param name="message"></param>
        private void ShowMessage(string message)
        {
            // Each call replaces the previous text, so only the most recent pin or unpin result
            // stays visible.
            txbMessage.Text = message;
        }

        /// <summary>
        /// Executed when the user closes the application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void brdClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Application.Current.MainWindow is only available when the app runs out of the
            // browser. This closes the whole app, not just the page.
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Executed when the user drags the application when not full screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works when called from a left-button-down handler like this one. This
            // title-bar border is the only drag handle in the borderless window.
            Application.Current.MainWindow.DragMove();
        }
    }
}
