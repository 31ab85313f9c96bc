/*
 * Gives each window test its own temporary folder and a shown Form1 whose preference file lies in
 * that folder. Tests write sample files there with Write, read the selected tab and its viewers
 * through Page and View, and run commands through Click, which searches the main menu tree by
 * caption. Dispose closes every open form and deletes the folder. Parallel runs are disabled for
 * the assembly because Form1.PreferencePath is static and every test shares Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ixmeren.controls;
using ixmeren.controls.tabs;
using red_horn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace red_horn.Tests
{
    /// <summary>
    /// A shown main window over a folder of sample files, closed and removed afterwards.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        protected readonly string Dir;
        internal readonly Form1 Form;

        protected WindowTest()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each test instance gets a
            // distinct folder.
            Dir = Path.Combine(Path.GetTempPath(), "redhorn-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // This is set before new Form1() so the window reads and writes its preferences inside
            // this test's folder.
            Form1.PreferencePath = Path.Combine(Dir, "preference.xml");
            Form = new Form1();
            Form.Show();
            // Processes the messages that Show queued before a test starts clicking.
            Application.DoEvents();
        }

        protected string Write(string name, string text)
        {
            // UTF-8 without a byte order mark.
            return Write(name, text, new UTF8Encoding(false));
        }

        protected string Write(string name, string text, Encoding encoding)
        {
            string path = Path.Combine(Dir, name);
            // Creates any subfolder in the name first, so "d1/x.txt" creates d1.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, encoding);
            return path;
        }

        internal ExTabPage Page
        {
            get { return (ExTabPage)Form.Tabs.SelectedTab; }
        }

        internal T View<T>(int index) where T : class
        {
            // as T yields null rather than throwing when the viewer at that index is of another
            // type.
            return Form1.Viewers(Page)[index] as T;
        }

        /// <summary>
        /// Clicks the menu item with this text, as a user would.
        /// </summary>
        protected void Click(string text)
        {
            // If no caption matches, Menu returns null and PerformClick throws a
            // NullReferenceException.
            Menu(Form.MainMenuStrip.Items, text).PerformClick();
        }

        /// <summary>
        /// Depth-first: each item is compared before its drop-down children, so the first match in
        /// menu order wins. OfType skips separators and other non-menu items.
        /// </summary>
        private static ToolStripMenuItem Menu(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                if (item.Text == text)
                {
                    return item;
                }
                ToolStripMenuItem found = Menu(item.DropDownItems, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static object Call(object target, string method, params object[] args)
        {
            // Picks the first method with that name and parameter count, whatever the parameter
            // types. This also reaches protected handlers such as OnMouseUp.
            return target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        public void Dispose()
        {
            // ToArray takes a snapshot because closing forms changes OpenForms during the loop.
            // Windows opened by the tests are closed here too.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
                form.Dispose();
            }
            Directory.Delete(Dir, true);
        }
    }
}
