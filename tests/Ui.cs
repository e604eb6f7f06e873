using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Reaches the controls' private parts and raises input events through the controls' own
    /// On... methods, so the designer-wired handlers run as they do for a user.
    /// </summary>
    static class Ui
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            MethodInfo m = null;
            for (Type t = control.GetType(); m == null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { e.GetType() }, null);
            m.Invoke(control, new object[] { e });
        }

        public static void Click(Control control, MouseButtons button, int x, int y)
        {
            Raise(control, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>
        /// Shows the control in a form, so that it has a handle and its children are visible.
        /// </summary>
        public static Form Show(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
