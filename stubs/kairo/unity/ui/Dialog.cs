// Stands in for the engine's modal message box: Show prints "[dialog] title: text" at once.
namespace kairo.unity.ui
{
	public class Dialog
	{
		private readonly int type_;
		private readonly string title_;
		private string text_ = "";

		public Dialog(int type, string title)
		{
			type_ = type;
			title_ = title;
		}

		public void SetText(string text) { text_ = text; }

		public void Show() { Canvas.PrintDialog(title_, text_); }
	}
}
