using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace ProComm.Tests
{
    /// <summary>
    /// Runs the window tests one after another on one thread with a Windows Forms
    /// synchronization context, as the program's Main does (Mono posts every continuation to the
    /// first thread that used that context), and pumps its messages while a test waits.
    /// </summary>
    static class Ui
    {
        private static readonly BlockingCollection<Action> bodies = new BlockingCollection<Action>();
        private static SynchronizationContext context;
        private static Exception thrown;

        static Ui()
        {
            var thread = new Thread(() =>
            {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                // A failed check in a dialog's handler is kept for the test instead of an
                // error window that would wait for a click.
                Application.ThreadException += (s, e) => thrown = thrown ?? e.Exception;
                foreach (Action body in bodies.GetConsumingEnumerable())
                    body();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                bodies.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                DateTime end = DateTime.Now.AddMinutes(2);
                while (!done.Wait(500))
                {
                    if (thrown == null && DateTime.Now < end)
                        continue;
                    // A dialog left open holds the window thread: close the windows so the test
                    // ends and the next one can run.
                    context.Post(_ => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); }, null);
                    if (!done.Wait(TimeSpan.FromSeconds(30)))
                        throw new TimeoutException("the window test did not end");
                    if (error == null && thrown == null)
                        error = new TimeoutException("the window test left a dialog open");
                }
            }
            Exception failure = thrown ?? error;
            thrown = null;
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time is up; returns the condition.
        /// </summary>
        public static bool WaitUntil(Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(20);
            }
            return condition();
        }

        public static void Pump(double seconds)
        {
            WaitUntil(() => false, seconds);
        }

        /// <summary>
        /// Acts on the next open form of type T, even while it runs its own modal loop.
        /// </summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public static T Field<T>(object owner, string name)
        {
            FieldInfo field = owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return (T)field.GetValue(owner);
        }

        public static void Click(object owner, string button)
        {
            Field<Button>(owner, button).PerformClick();
        }
    }
}
