using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoStagement.Tests
{
    /// <summary>Opens the program's window as a user sees it and reads the files it saves.</summary>
    static class Ui
    {
        public static Form1 Open()
        {
            // Otherwise creating the form installs a Windows Forms context on the test thread, and
            // with no message loop running, awaited continuations posted to it would never run.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Searches nested controls too; a name with no match throws instead of returning null.
        /// </summary>
        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Under Mono the program's C:\TEMP\...\ paths are plain names in the working directory.
        public static string[] Saved(string prefix) =>
            Directory.GetFiles(".").Select(Path.GetFileName).Where(f => f.StartsWith(prefix)).OrderBy(f => f).ToArray();

        /// <summary>
        /// Deletes every file in the working directory whose name begins with the prefix.
        /// </summary>
        public static void Clear(string prefix)
        {
            foreach (var file in Saved(prefix))
                File.Delete(file);
        }
    }
}
