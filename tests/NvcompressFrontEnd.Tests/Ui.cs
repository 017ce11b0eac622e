using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dorbevia.Utilities;
using Xunit;

namespace Dorbevia.NvcompressFrontEnd.Tests
{
    /// <summary>
    /// Drives Mainform as Program creates it; its handlers and controls are private, so they are
    /// reached by reflection.
    /// </summary>
    internal static class Ui
    {
        public static Mainform Start()
        {
            var form = new Mainform();
            form.Show();
            return form;
        }

        private static bool ownProcess;

        /// <summary>
        /// Mainform looks for nvcompress\nvcompress.exe beside the running exe, which under
        /// dotnet test is the SDK's test host; so a test that converts through Mainform runs its
        /// body again in a process of this project's own exe, beside which the build puts it.
        /// </summary>
        public static void InOwnProcess(Action body, [CallerMemberName] string test = null)
        {
            if (ownProcess)
            {
                body();
                return;
            }
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NvcompressFrontEnd.Tests.exe") + "\" " + test);
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
            }
        }

        // The entry point of that process: runs the test method that is named.
        [STAThread]
        private static int Main(string[] args)
        {
            ownProcess = true;
            var test = typeof(Ui).Assembly.GetTypes().SelectMany(t => t.GetMethods()).Single(m => m.Name == args[0]);
            try
            {
                test.Invoke(Activator.CreateInstance(test.DeclaringType), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static ListView List(Mainform form)
        {
            return Field<ListView>(form, "fileListView");
        }

        public static void Drop(Mainform form, params string[] paths)
        {
            var data = new DataObject(DataFormats.FileDrop, paths);
            Call(form, "fileListView_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        public static string[] Row(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        /// <summary>
        /// Runs action while a timer answers OK to each message box (Mono's own form) and closes
        /// the result window once it is finished. Returns the message texts in order, and the
        /// result window's log.
        /// </summary>
        public static List<string> Answering(Action action, out string log)
        {
            var messages = new List<string>();
            var handled = new HashSet<Form>();
            var finalLog = string.Empty;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !handled.Contains(f)).ToList())
                    {
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        var result = form as ResultForm;
                        if (text != null)
                        {
                            handled.Add(form);
                            messages.Add((string)text.GetValue(form));
                            form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                        }
                        else if (result != null && result.Finished)
                        {
                            handled.Add(form);
                            finalLog = result.Controls.OfType<TextBox>().Single().Text;
                            result.Controls.OfType<Button>().Single().PerformClick();
                        }
                    }
                };
                timer.Start();
                action();
            }
            log = finalLog;
            return messages;
        }
    }

    /// <summary>
    /// A new folder under the temporary path, deleted with everything in it.
    /// </summary>
    internal sealed class TempDir : IDisposable
    {
        public readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public string File(string name)
        {
            var path = Path.Combine(this.Root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, new byte[0]);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(this.Root, true);
        }
    }
}
