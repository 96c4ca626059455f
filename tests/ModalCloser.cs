using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sybase.DataWindow.Tests
{
	/// <summary>
	/// Acts as the user on modal dialogs: while one is open, a timer hands each new open form
	/// to the given action (which records it and clicks or closes).
	/// </summary>
	internal sealed class ModalCloser : IDisposable
	{
		private readonly Timer m_Timer = new Timer();
		private readonly HashSet<Form> m_Seen = new HashSet<Form>();
		private readonly HashSet<Form> m_Pending = new HashSet<Form>();
		internal readonly List<string> Texts = new List<string>();

		internal ModalCloser(Action<Form> act)
		{
			m_Timer.Interval = 200;
			m_Timer.Tick += (s, e) =>
			{
				foreach (Form f in new List<Form>(Application.OpenForms.Count > 0 ? OpenForms() : new Form[0]))
				{
					// A form is acted on one tick after it is first seen shown, once it has loaded.
					if (!f.Visible || m_Seen.Contains(f) || !m_Pending.Remove(f) && m_Pending.Add(f))
						continue;
					m_Seen.Add(f);
					Texts.Add(f.Text + ": " + AllText(f));
					Form form = f;
					f.BeginInvoke(new Action(() =>
					{
						try
						{
							act(form);
						}
						catch (Exception x)
						{
							Texts.Add("failed: " + x);
							form.Close();
						}
					}));
				}
			};
			m_Timer.Start();
		}

		/// <summary>Closes every dialog it sees.</summary>
		internal ModalCloser() : this(f => f.Close())
		{
		}

		private static IEnumerable<Form> OpenForms()
		{
			foreach (Form f in Application.OpenForms)
				yield return f;
		}

		/// <summary>The texts of a form and its controls; Mono's message box keeps its text in a field.</summary>
		internal static string AllText(Control c)
		{
			string text = c.Text;
			foreach (System.Reflection.FieldInfo field in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
				if (field.FieldType == typeof(string) && field.DeclaringType.Name == "MessageBoxForm")
					text += " " + field.GetValue(c);
			foreach (Control child in c.Controls)
				text += " " + AllText(child);
			return text;
		}

		public void Dispose()
		{
			m_Timer.Stop();
			m_Timer.Dispose();
		}
	}
}
