/*
 * Tests run the whole program through Application.Main: each lays out empty shortcut files in its
 * own temporary folder, points the shell at it via COMMON_PROGRAMS, passes clicks as "row,column"
 * cells, and checks the printed lines or the page left in Application.Current.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.CSharp.RuntimeBinder;
using Xunit;

namespace Silverlight4.Interoperability.Taskbar.Tests
{
    public class TaskbarTests
    {
        // Each test's own common Programs folder, so that its pins are its own
        private readonly string programs = Directory.CreateTempSubdirectory().FullName;

        public TaskbarTests()
        {
            // Lay out the shortcuts and point the shell at them
            Directory.CreateDirectory(this.programs + "/Accessories");
            File.Create(this.programs + "/Accessories/Wordpad.lnk").Dispose();
            File.Create(this.programs + "/Accessories/Paint.lnk").Dispose();
            File.Create(this.programs + "/Accessories/Calculator.lnk").Dispose();
            // Shell.NameSpace(23) reads this variable, so it must be set before Run.
            Environment.SetEnvironmentVariable("COMMON_PROGRAMS", this.programs);
        }

        /// <summary>
        /// Starts the program with a click at each cell given, and returns the lines it printed.
        /// </summary>
        private static string[] Run(params string[] clicks)
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Application.Main(clicks);
            return output.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void StartShowsTheShortcutPaths()
        {
            string folder = this.programs + "\\Accessories\\";
            // The paths keep the "\" joins of FolderItem.Path, not this machine's separator.
            Assert.Equal(new[] { "1,0 " + folder + "Wordpad.lnk", "2,0 " + folder + "Paint.lnk", "3,0 " + folder + "Calculator.lnk" }, Run()[2..5]);
        }

        [Fact]
        public void ButtonsPinAndUnpinEachShortcut()
        {
            // Pins live in a static set, so the second click on 1,1 finds Wordpad pinned and
            // unpins it; the bare "4,0 " is the message printed before any click.
            string[] messages = Array.FindAll(Run("1,1", "2,1", "1,1"), line => line.StartsWith("4,0 "));
            Assert.Equal(new[] { "4,0 ", "4,0 Wordpad has been pinned to your taskbar.", "4,0 Paint has been pinned to your taskbar.", "4,0 Wordpad has been unpinned from your taskbar." }, messages);
        }

        [Fact]
        public void MissingShortcutThrowsAndKeepsTheMessage()
        {
            // With the file gone, ParseName returns null for Calculator and the page's call on it
            // throws.
            File.Delete(this.programs + "/Accessories/Calculator.lnk");
            Assert.Throws<RuntimeBinderException>(() => Run("1,1", "3,1"));
            // The Application constructor set Current, so the page is still reachable after the
            // throw.
            Assert.Equal("Wordpad has been pinned to your taskbar.", ((TextBlock)Application.Current.RootVisual.FindName("txbMessage")).Text);
        }

        [Fact]
        public void TitleBarDragsAndCloseBoxCloses()
        {
            string[] lines = Run("0,0", "0,1", "1,1");
            Assert.Contains("The window moves with the mouse.", lines);
            // Main returns right after the close without printing again, and the split leaves an
            // empty last entry; the third click is never made.
            Assert.Equal("The window closes.", lines[^2]);
        }
    }
}
