/*
 * Base class for every test class here. The constructor creates a fresh temporary folder and makes
 * it the current directory; Dispose moves back and deletes it. The helpers find controls by name
 * and answer message boxes. Parallel runs are turned off for the assembly because the current
 * directory is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorneVia.Tests
{
    // Each test runs in a new empty folder as the current directory, as the launcher's paths are relative to it
    public abstract class TestFolder : IDisposable
    {
        private readonly string previous = Environment.CurrentDirectory;
        /// <summary>
        /// A new GUID per instance, so each test gets a folder of its own.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "dornevia-" + Guid.NewGuid().ToString("N"));

        protected TestFolder()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
        }

        public virtual void Dispose()
        {
            // Moved back first, since Windows cannot delete a folder that is the current
            // directory.
            Environment.CurrentDirectory = previous;
            Directory.Delete(Folder, true);
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; if no control has that name, the [0] throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        // Runs the action, answering each MessageBox it opens; gives the boxes' captions
        protected static List<string> AnswerBoxes(DialogResult answer, Action action)
        {
            List<string> captions = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            // A WinForms timer ticks on this thread while a modal box pumps messages, so it can
            // close the box that action is blocked on.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in new List<Form>(Application.OpenForms.Cast<Form>()))
                        if (box.GetType().Name == "MessageBoxForm" && answered.Add(box))
                        {
                            captions.Add(box.Text);
                            box.DialogResult = answer;
                        }
                };
                timer.Start();
                action();
            }
            return captions;
        }
    }
}
