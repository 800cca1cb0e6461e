/*
 * Shows a message box. ShowBox(title, msg) takes the caption first, the reverse of
 * MessageBox.Show.
 */
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	//メッセージ表示
	public static class mesBox
	{
		public static void ShowBox(string msg)
		{
			MessageBox.Show(msg, "PdfXpsDocMaker");
		}

		public static void ShowBox(string title, string msg)
		{
			MessageBox.Show(msg, title);
		}
	}
}
