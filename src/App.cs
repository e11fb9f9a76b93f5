using System.Windows;

namespace Silverlight4.Interoperability.Taskbar
{
    public class App : Application
    {
        public App()
        {
            // Subscribe to Startup event.
            this.Startup += this.Application_Startup;
        }

        /// <summary>
        /// Executed when the application starts: shows the MainPage.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Set the root visual
            this.RootVisual = new MainPage();
        }
    }
}
