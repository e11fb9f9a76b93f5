// Stand-in for the Silverlight 4 runtime: the members that src/ calls, and the out-of-browser launcher.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Silverlight4.Interoperability.Taskbar;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        public Window MainWindow { get; private set; }

        public event StartupEventHandler Startup;

        /// <summary>
        /// Loads the XAML resource that the URI, "/assembly;component/resource", names into the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Read the resource from its assembly; its root element is the component itself
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            FrameworkElement page = (FrameworkElement)component;
            Load(page, XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])), page);
        }

        /// <summary>
        /// Sets up the element that a XAML element stands for, where a class does, then those within it.
        /// </summary>
        private static void Load(FrameworkElement page, XElement xaml, FrameworkElement parent)
        {
            // The root element is the page itself; another gets the class that stands for it
            Type type = typeof(Application).Assembly.GetType("System.Windows.Controls." + xaml.Name.LocalName);
            FrameworkElement element = xaml.Parent == null ? page : type == null ? null : (FrameworkElement)Activator.CreateInstance(type);
            if (element != null)
            {
                // A nested element sits in its parent's cell
                element.Row = parent.Row;
                element.Column = parent.Column;
                page.Elements.Add(element);
                foreach (XAttribute attribute in xaml.Attributes())
                {
                    string name = attribute.Name.LocalName.Replace("Grid.", string.Empty);
                    EventInfo handler = element.GetType().GetEvent(name);
                    PropertyInfo property = element.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (handler != null)
                    {
                        // Join the event to the page's method of that name; a missing one throws
                        handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, page, attribute.Value));
                    }
                    else if (property != null)
                    {
                        // Set the property: Text, x:Name, or the cell's Grid.Row and Grid.Column
                        property.SetValue(element, Convert.ChangeType(attribute.Value, property.PropertyType));
                    }
                }
            }

            // Go on with the elements within it
            foreach (XElement child in xaml.Elements())
            {
                Load(page, child, element ?? parent);
            }
        }

        /// <summary>
        /// The out-of-browser launcher: starts the app, then clicks at each cell "row,column" given.
        /// </summary>
        public static void Main(string[] args)
        {
            // Create the app and raise Startup
            Application app = new App();
            app.Startup?.Invoke(app, new StartupEventArgs());

            // Show the root visual in the window and raise Loaded
            app.MainWindow = new Window();
            app.RootVisual.RaiseLoaded();
            Print(app.RootVisual);
            foreach (string click in args)
            {
                // Press each element in the cell
                foreach (FrameworkElement element in app.RootVisual.Elements)
                {
                    if (click == element.Row + "," + element.Column)
                    {
                        element.Press();
                    }
                }

                // A closed window takes no more clicks
                if (app.MainWindow.IsClosed)
                {
                    return;
                }
                Print(app.RootVisual);
            }
        }

        /// <summary>
        /// Prints the text of each text box and text block on the page, with its cell.
        /// </summary>
        private static void Print(FrameworkElement page)
        {
            foreach (FrameworkElement element in page.Elements)
            {
                PropertyInfo text = element.GetType().GetProperty("Text");
                if (text != null)
                {
                    Console.WriteLine("{0},{1} {2}", element.Row, element.Column, text.GetValue(element));
                }
            }
            Console.WriteLine();
        }
    }

    public class Window
    {
        internal bool IsClosed;

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Close()
        {
            Console.WriteLine("The window closes.");
            this.IsClosed = true;
        }

        /// <summary>
        /// Moves the window with the mouse while the left button is down.
        /// </summary>
        public void DragMove()
        {
            Console.WriteLine("The window moves with the mouse.");
        }
    }

    public class FrameworkElement
    {
        // The elements of a page, in document order
        internal readonly List<FrameworkElement> Elements = new List<FrameworkElement>();

        // The x:Name, and the Grid cell that the element sits in
        internal string Name { get; set; }
        internal int Row { get; set; }
        internal int Column { get; set; }

        public event RoutedEventHandler Loaded;

        public event MouseButtonEventHandler MouseLeftButtonDown;

        /// <summary>
        /// Finds the page's element of that name, or null.
        /// </summary>
        public object FindName(string name)
        {
            return this.Elements.Find(element => element.Name == name);
        }

        /// <summary>
        /// Raises Loaded, as the host does once the element is shown.
        /// </summary>
        internal void RaiseLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Presses the left mouse button on the element.
        /// </summary>
        internal virtual void Press()
        {
            this.MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs());
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
    }

    public class Grid : FrameworkElement
    {
    }

    public class Border : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
    }

    public class Button : FrameworkElement
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// A pressed button raises Click.
        /// </summary>
        internal override void Press()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Runtime.InteropServices.Automation
{
    public static class AutomationFactory
    {
        /// <summary>
        /// Creates an object of the program's class whose [ProgId] is that ProgID.
        /// </summary>
        public static object CreateObject(string progID)
        {
            // Find the class that is registered under the ProgID
            foreach (Type type in typeof(AutomationFactory).Assembly.GetTypes())
            {
                ProgIdAttribute attribute = type.GetCustomAttribute<ProgIdAttribute>();
                if (attribute != null && attribute.Value == progID)
                {
                    return Activator.CreateInstance(type);
                }
            }
            throw new Exception("No class is registered as " + progID);
        }
    }
}
