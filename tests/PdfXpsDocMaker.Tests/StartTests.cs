/*
 * Starts Form1 with a wrong password and checks trial mode. It expects the trial message and flag,
 * button18 disabled, and every installed font family listed with IPAGothic selected. It also
 * expects the status text to show that font at 12 Pt and the preview to be visible with a 210 mm
 * wide page.
 */
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	public class StartTests
	{
		[Fact]
		public void WrongPasswordStartsTrialModeWithFontsAndPreview()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Assert.Contains(Ui.Messages, m => m.Contains("Trial　Mode"));
				Assert.True(Ui.Get<bool>(form, "trial"));
				Assert.False(Ui.Get<Button>(form, "button18").Enabled);

				ComboBox fonts = Ui.Get<ComboBox>(form, "comboBox1");
				foreach (var family in new InstalledFontCollection().Families)
					Assert.Contains(family.Name, fonts.Items.Cast<string>());
				Assert.Equal("IPAGothic", fonts.SelectedItem);

				string textBox2 = Ui.Get<TextBox>(form, "textBox2").Text;
				Assert.Contains("フォント：IPAGothic", textBox2);
				Assert.Contains("12 Pt", textBox2);

				Preview preview = Ui.Get<Preview>(form, "preview");
				Assert.True(preview.Visible);
				Assert.Equal(210, preview.c1PrintDocument1.PageLayout.PageSettings.Width.Value, 0);
			});
		}
	}
}
