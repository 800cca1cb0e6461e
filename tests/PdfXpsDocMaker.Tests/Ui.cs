/*
 * Runs each test body on its own STA thread and answers the modal dialogs it opens, so handlers
 * that call ShowDialog can be invoked directly. A WinForms timer on that thread ticks every 50 ms.
 * On each tick, Answer takes the topmost visible modal form and, once it has been open for 100 ms,
 * posts a reply. The reply uses the first matching entry in Script, or else presses a message's
 * first button, or else cancels the dialog. Tests queue entries before the click that opens the
 * dialog. Reflection helpers reach private fields, private handlers and Mono internals, and the
 * rendering helpers measure drawn pages in millimetres.
 */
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
		/// <summary>
		/// Forms already answered, so that later ticks leave them alone while they close.
		/// </summary>
		private static readonly HashSet<Form> answered = new HashSet<Form>();
		/// <summary>
		/// When each modal form was first seen, used for the 100 ms delay.
		/// </summary>
		private static readonly Dictionary<Form, DateTime> opened = new Dictionary<Form, DateTime>();

		/// <summary>
		/// Exceptions from body are rethrown on the caller's thread; a body still running after two
		/// minutes becomes a TimeoutException listing the open forms and messages.
		/// </summary>
		public static void Run(Action body)
		{
			Exception error = null;
			Thread t = new Thread(() =>
			{
				// These lists are static, so each run clears them first.
				Messages.Clear();
				Script.Clear();
				answered.Clear();
				opened.Clear();
				// This timer runs on the thread's message loop, which modal dialogs keep pumping,
				// so Answer still fires while ShowDialog blocks body.
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
				{
					timer.Tick += delegate { Answer(); };
					timer.Start();
					try { body(); }
					catch (Exception e) { error = e; }
					timer.Stop();
					// Disposes every form still open, so none carries over into the next test.
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
				}
			});
			// WinForms forms and the clipboard require a single-threaded apartment.
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			if (!t.Join(TimeSpan.FromMinutes(2)))
				throw new TimeoutException("画面が応答しません: " + string.Join(" / ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Text)) + " / " + string.Join(" / ", Messages));
			// Wrapped rather than rethrown, so the original stack trace stays in InnerException.
			if (error != null) throw new Exception(error.Message, error);
		}

		private static void Answer()
		{
			// いちばん後に開いたモーダル画面だけに答える（その画面が閉じるまで下の画面は待つ）
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal).Reverse().Take(1).ToList())
			{
				// Already answered, so it waits for this form to close.
				if (answered.Contains(f)) continue;
				// 開いた直後は画面の準備中なので、少し待ってから答える
				if (!opened.ContainsKey(f)) opened[f] = DateTime.Now;
				if (DateTime.Now - opened[f] < TimeSpan.FromMilliseconds(100)) continue;
				answered.Add(f);
				// 閉じたら忘れる（Mono の共通ダイアログは同じ画面を使い回す）
				Form shown = f;
				// hidden refers to itself so it can unsubscribe; it does nothing while the form is
				// still visible.
				EventHandler hidden = null;
				hidden = delegate
				{
					if (shown.Visible) return;
					answered.Remove(shown);
					opened.Remove(shown);
					shown.VisibleChanged -= hidden;
				};
				f.VisibleChanged += hidden;
				// The message text is recorded even when a script step is the one that answers it.
				if (IsMessage(f)) Messages.Add(TextOf(f));
				// タイマーの処理の中で答えると、答えから開いた次の画面に答えられないので後で行う
				Form form = f;
				f.BeginInvoke((MethodInvoker)delegate
				{
					// Steps are tried in list order; a step that does not match returns false
					// without acting, and the first match is removed.
					Func<Form, bool> step = Script.FirstOrDefault(s => s(form));
					if (step != null) Script.Remove(step);
					else if (IsMessage(form)) Press(form, null);
					else form.DialogResult = DialogResult.Cancel;
				});
			}
		}

		private static bool IsMessage(Form f)
		{
			// Recognised by type name, or as the program's own dialogForm.
			return f.GetType().Name == "MessageBoxForm" || f is dialogForm;
		}

		// 画面の文（ラベルの文字と、メッセージボックスの内部の文字列）
		public static string TextOf(Form f)
		{
			// Empty strings are dropped, and the rest are joined with newlines.
			List<string> texts = new List<string> { f.Text };
			foreach (Control c in All(f)) if (c is Label) texts.Add(c.Text);
			foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (fi.FieldType == typeof(string)) texts.Add((string)fi.GetValue(f));
			return string.Join("\n", texts.Where(s => !string.IsNullOrEmpty(s)));
		}

		public static IEnumerable<Control> All(Control parent)
		{
			// Depth-first, yielding each parent before its children.
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		// 文字が text のボタンを押す（null なら最初のボタン）
		public static void Press(Form f, string text)
		{
			// With text null any button matches, so the first one in control order is pressed.
			Button b = All(f).OfType<Button>().FirstOrDefault(x => text == null || x.Text == text);
			if (b == null) throw new InvalidOperationException("ボタンが有りません: " + text + " / " + TextOf(f));
			b.PerformClick();
		}

		// 型 T の画面が開いたら act を行う
		public static void When<T>(Action<T> act) where T : Form
		{
			Script.Add(f =>
			{
				// A form of another type leaves this step in the list for a later dialog.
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
			// Queued before new Form1 so the answer is waiting when the password prompt opens.
			When<inputDialog>(d =>
			{
				All(d).OfType<TextBox>().First().Text = "wrong";
				d.DialogResult = DialogResult.OK;
			});
			// Session state is static and outlives each test, so the render list, macro state and
			// some style fields are reset before every start.
			SessionState.listRender.Clear();
			SessionState.macroStack.Clear();
			SessionState.insertPoint = -1;
			SessionState.macroListFlag = false;
			SessionState.execFlag = false;
			SessionState.C1alignment = 0;
			SessionState.C1angle = 0;
			SessionState.C1boolEven = false;
			SessionState.C1checkmark = 1;
			SessionState.C1CheckPt = 12;
			Form1 form = new Form1();
			form.Show();
			// Handles pending messages so the form finishes loading before the test acts on it.
			Application.DoEvents();
			return form;
		}

		public static object Call(object target, string method, params object[] args)
		{
			// Takes the first method with this name and argument count, private ones included;
			// overloads with the same count are not distinguished.
			MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.First(x => x.Name == method && x.GetParameters().Length == args.Length);
			// Unwraps TargetInvocationException so tests see the handler's own exception.
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		// ボタンなどのイベントハンドラを呼ぶ
		public static void Click(object target, string handler)
		{
			// Handlers receive the target itself as sender.
			Call(target, handler, target, EventArgs.Empty);
		}

		// ファイル選択画面（Mono の FileDialog）にファイル名を入れて開く・保存する
		public static void WhenFile(string path)
		{
			Script.Add(f =>
			{
				// Matches the file dialog by type name, types the path into its editable combo,
				// then presses Open or Save, whichever is present.
				if (!f.GetType().FullName.Contains("CommonDialog")) return false;
				All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
				return true;
			});
		}

		public static Preview Preview(Form1 form)
		{
			return Get<Preview>(form, "preview");
		}

		public static C1.C1Preview.C1PrintDocument Doc(Form1 form)
		{
			return Preview(form).c1PrintDocument1;
		}

		// プレビューの４つの数値欄で矩形を決める
		public static void SetRect(Form1 form, decimal x, decimal y, decimal x2, decimal y2)
		{
			Preview p = Preview(form);
			p.numericUpDown1.Value = x;
			p.numericUpDown2.Value = y;
			p.numericUpDown3.Value = x2;
			p.numericUpDown4.Value = y2;
		}

		// 文書のページ k を 96dpi の画像に描く（1mm = 3.78 ピクセル）
		public static System.Drawing.Bitmap RenderPage(C1.C1Preview.C1PrintDocument doc, int page)
		{
			System.Drawing.SizeF mm = doc.PageSizeMm;
			// Converts mm to 96 dpi pixels, for example 210 mm × 96 / 25.4 = 793.7, truncated to
			// 793.
			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap((int)(mm.Width * 96 / 25.4), (int)(mm.Height * 96 / 25.4));
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
			{
				g.Clear(System.Drawing.Color.White);
				// Scales by pixels per millimetre before the page is drawn.
				g.ScaleTransform(96f / 25.4f, 96f / 25.4f);
				doc.DrawPage(g, page, true);
			}
			return bmp;
		}

		// 白でない（ink を渡せばそれに合う）画素を囲む矩形（mm）。無ければ Empty
		public static System.Drawing.RectangleF Ink(System.Drawing.Bitmap bmp, Func<System.Drawing.Color, bool> ink = null)
		{
			// Starts with an empty box; x1 still at -1 afterwards means no pixel matched.
			int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
			System.Drawing.Imaging.BitmapData bd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
				System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Stride is in bytes at four per pixel, so a row holds Stride/4 ints and may be wider
			// than Width.
			int[] px = new int[bd.Stride / 4 * bmp.Height];
			System.Runtime.InteropServices.Marshal.Copy(bd.Scan0, px, 0, px.Length);
			bmp.UnlockBits(bd);
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
				{
					System.Drawing.Color c = System.Drawing.Color.FromArgb(px[y * bd.Stride / 4 + x]);
					// By default a pixel is ink unless all three channels are above 200; when ink
					// is given, only pixels it accepts count.
					if (ink == null ? c.R > 200 && c.G > 200 && c.B > 200 : !ink(c)) continue;
					x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
				}
			if (x1 < 0) return System.Drawing.RectangleF.Empty;
			float k = 25.4f / 96f;
			// The +1 gives even a single pixel a size of about 0.26 mm.
			return new System.Drawing.RectangleF(x0 * k, y0 * k, (x1 - x0 + 1) * k, (y1 - y0 + 1) * k);
		}

		// Mono の共通ダイアログ（印刷・フォント・色）を OK で閉じる
		public static void WhenDialogOk()
		{
			Script.Add(f =>
			{
				if (!f.GetType().FullName.Contains("CommonDialog")) return false;
				f.DialogResult = DialogResult.OK;
				return true;
			});
		}

		// ini ファイルを書き換える act の後で元に戻す
		public static void KeepIni(Action act)
		{
			string ini = System.IO.Path.Combine(AppPaths.GetAppPath(), "OverLayMacro.ini");
			// The file is read and written back with the same code page, 932.
			string saved = System.IO.File.ReadAllText(ini, System.Text.Encoding.GetEncoding(932));
			try { act(); }
			finally { System.IO.File.WriteAllText(ini, saved, System.Text.Encoding.GetEncoding(932)); }
		}

		// Shift や Ctrl を押したまま act を行う（Mono の X11 キーボードの状態表に書く）
		public static void Hold(Keys keys, Action act)
		{
			// Gets Mono's X11 keyboard object and its key state table by reflection; setting an
			// entry makes code that checks that table see the key as down.
			object kb = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11")
				.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
			byte[] state = (byte[])kb.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kb);
			// 0x10 is the Shift virtual-key code, and any other keys value uses 0x11, Control;
			// 0x80 marks the key down, and finally clears it.
			int vk = keys == Keys.Shift ? 0x10 : 0x11;
			state[vk] = 0x80;
			try { act(); }
			finally { state[vk] = 0; }
		}

		// 一覧（FormList）で位置 rows を選び、はいで閉じる
		public static void WhenList(params int[] rows)
		{
			When<FormList>(f =>
			{
				ListBox list = All(f).OfType<ListBox>().First();
				// Selects every requested row, then Yes closes the list.
				foreach (int r in rows) list.SetSelected(r, true);
				f.DialogResult = DialogResult.Yes;
			});
		}

		public static T Get<T>(object target, string field)
		{
			// Public fields are included too; a missing name leaves fi null, so GetValue throws.
			FieldInfo fi = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			return (T)fi.GetValue(target);
		}
	}
}
