// Stand-in for MainPage.g.cs, which Silverlight's build generates from src/MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Silverlight4.Interoperability.Taskbar
{
    public partial class MainPage : UserControl
    {
        internal TextBox txtWordpad;
        internal TextBox txtPaint;
        internal TextBox txtCalculator;
        internal TextBlock txbMessage;

        /// <summary>
        /// Loads the page's XAML and finds its named elements.
        /// </summary>
        public void InitializeComponent()
        {
            // Load the XAML
            Application.LoadComponent(this, new Uri("/Silverlight4.Interoperability.Taskbar;component/MainPage.xaml", UriKind.Relative));

            // Find the named elements
            this.txtWordpad = (TextBox)this.FindName("txtWordpad");
            this.txtPaint = (TextBox)this.FindName("txtPaint");
            this.txtCalculator = (TextBox)this.FindName("txtCalculator");
            this.txbMessage = (TextBlock)this.FindName("txbMessage");
        }
    }
}
