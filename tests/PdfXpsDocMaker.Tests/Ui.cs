using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PdfXpsDocMaker;

namespace PdfXpsDocMaker.Tests
{
	/// <summary>
	/// テストの補助: 画面の操作を１本の STA スレッドで行い、開いたモーダル画面に台本どおり答える
	/// </summary>
	internal static class Ui
	{
		// 表示されたメッセージ（MessageBox・dialogForm の文）
		public static readonly List<string> Messages = new List<string>();
		// モーダル画面への答え方。先頭から順に使い、true を返したら消える
		public static readonly List<Func<Form, bool>> Script = new List<Func<Form, bool>>();
		private static readonly HashSet<Form> answered = new HashSet<Form>();

		public static void Run(Action body)
		{
			Exception error = null;
			Thread t = new Thread(() =>
			{
				Messages.Clear();
				Script.Clear();
				answered.Clear();
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
				{
					timer.Tick += delegate { Answer(); };
					timer.Start();
					try { body(); }
					catch (Exception e) { error = e; }
					timer.Stop();
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
				}
			});
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			if (!t.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("画面が応答しません");
			if (error != null) throw new Exception(error.Message, error);
		}

		private static void Answer()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!f.Visible || !f.Modal || answered.Contains(f)) continue;
				answered.Add(f);
				if (IsMessage(f)) Messages.Add(TextOf(f));
				Func<Form, bool> step = Script.FirstOrDefault(s => s(f));
				if (step != null) Script.Remove(step);
				else if (IsMessage(f)) Press(f, null);
				else f.DialogResult = DialogResult.Cancel;
			}
		}

		private static bool IsMessage(Form f)
		{
			return f.GetType().Name == "MessageBoxForm" || f is dialogForm;
		}

		// 画面の文（ラベルの文字と、メッセージボックスの内部の文字列）
		public static string TextOf(Form f)
		{
			List<string> texts = new List<string> { f.Text };
			foreach (Control c in All(f)) if (c is Label) texts.Add(c.Text);
			foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (fi.FieldType == typeof(string)) texts.Add((string)fi.GetValue(f));
			return string.Join("\n", texts.Where(s => !string.IsNullOrEmpty(s)));
		}

		public static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		// 文字が text のボタンを押す（null なら最初のボタン）
		public static void Press(Form f, string text)
		{
			Button b = All(f).OfType<Button>().FirstOrDefault(x => text == null || x.Text == text);
			if (b == null) throw new InvalidOperationException("ボタンが有りません: " + text + " / " + TextOf(f));
			b.PerformClick();
		}

		// 型 T の画面が開いたら act を行う
		public static void When<T>(Action<T> act) where T : Form
		{
			Script.Add(f =>
			{
				if (!(f is T)) return false;
				act((T)f);
				return true;
			});
		}

		// 文に text を含むメッセージに、ボタン button で答える
		public static void WhenMessage(string text, string button)
		{
			Script.Add(f =>
			{
				if (!IsMessage(f) || !TextOf(f).Contains(text)) return false;
				Press(f, button);
				return true;
			});
		}

		// パスワードに間違った答えをして Trial Mode で起動した Form1
		public static Form1 StartForm1()
		{
			When<inputDialog>(d =>
			{
				All(d).OfType<TextBox>().First().Text = "wrong";
				d.DialogResult = DialogResult.OK;
			});
			Form1 form = new Form1();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static object Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.First(x => x.Name == method && x.GetParameters().Length == args.Length);
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		// ボタンなどのイベントハンドラを呼ぶ
		public static void Click(object target, string handler)
		{
			Call(target, handler, target, EventArgs.Empty);
		}

		public static T Get<T>(object target, string field)
		{
			FieldInfo fi = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			return (T)fi.GetValue(target);
		}
	}
}
