using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using De.Zalritec.Autosigner.ASP;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Autosigner.Tests
{
	/// <summary>
	/// Runs the console's MainForm on the test's thread, with the configuration file in a
	/// folder of its own, and reaches its controls as a user would.
	/// </summary>
	sealed class Ui : IDisposable
	{
		public readonly MainForm Form;

		/// <summary>
		/// Points the user's application data folder (Mono reads XDG_CONFIG_HOME) at a new
		/// empty folder, so no test sees the user's real configuration or another test's.
		/// </summary>
		public static void FreshConfigFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "autosigner-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
		}

		public Ui()
		{
			this.Form = new MainForm();
			this.Form.Show();
			Pump(() => false, 200);
		}

		public T Get<T>(string field)
		{
			return (T) Field(this.Form, field);
		}

		public static T Field<T>(object owner, string name)
		{
			return (T) Field(owner, name);
		}

		public static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		public void Click(string item)
		{
			object control = Field(this.Form, item);
			if (control is ToolStripItem)
				((ToolStripItem) control).PerformClick();
			else
				((Button) control).PerformClick();
		}

		public string[] Column(int column)
		{
			return Get<ListView>("lvEvents").Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
		}

		/// <summary>
		/// Handles the next form of type T once it is open and idle, inside its modal loop.
		/// </summary>
		public static void WhenOpen<T>(Action<T> act) where T : Form
		{
			WhenOpen(f => f is T, f => act((T) f));
		}

		/// <summary>
		/// Reads the text of the next message box (Mono's own form for it) and closes it.
		/// </summary>
		public static void WhenMessageBox(Action<string> act)
		{
			WhenOpen(f => f.GetType().Name == "MessageBoxForm", f =>
			{
				act((string) Field(f, "msgbox_text"));
				f.Close();
			});
		}

		public static void WhenOpen(Func<Form, bool> which, Action<Form> act)
		{
			EventHandler handler = null;
			handler = (s, e) =>
			{
				Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(which);
				if (dlg == null || !dlg.Visible)
					return;
				Application.Idle -= handler;
				pending.Remove(handler);
				act(dlg);
			};
			pending.Add(handler);
			Application.Idle += handler;
		}

		private static readonly List<EventHandler> pending = new List<EventHandler>();

		/// <summary>
		/// The first button in the form whose text is the given one.
		/// </summary>
		public static Button ButtonOf(Control form, string text)
		{
			return All(form).OfType<Button>().First(b => b.Text == text);
		}

		public static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		/// <summary>
		/// Processes the window messages, so calls invoked from the console's own threads run,
		/// until the condition holds or the time is up; returns the condition.
		/// </summary>
		public static bool Pump(Func<bool> until, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!until() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return until();
		}

		public void Dispose()
		{
			// a dialog a test waited for in vain must not be handled in the next test
			foreach (EventHandler handler in pending)
				Application.Idle -= handler;
			pending.Clear();
			this.Form.Dispose();
		}
	}
}
