using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalsaRio.Tests
{
    /// <summary>
    /// Test helper: while a form runs modally on the test thread, a timer on the same thread hands
    /// each newly opened form to an action (closing it by default), so no test waits on a dialog.
    /// </summary>
    public sealed class FormCloser : IDisposable
    {
        public readonly List<Type> Seen = new List<Type>();
        private readonly Timer timer = new Timer();
        private readonly List<Form> handled = new List<Form>();

        public FormCloser(Action<Form> action = null)
        {
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Visible && !handled.Contains(form))
                    {
                        handled.Add(form);
                        Seen.Add(form.GetType());
                        if (action != null)
                        {
                            action(form);
                        }
                        else
                        {
                            form.Close();
                        }
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
