using kairo.unity.ui;
using main;
using resource;
using Xunit;

namespace Game.Tests
{
	public class TouchTests
	{
		[Fact]
		public void TappingNoAnswersTheDialog()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			ap.subEvent.RemoveAllElements();
			EventWindow d = EventWindow.CreateDialogWindow(-1, "要休息吗？", 1);
			ap.subEvent.AddElement(d);
			TestGame.Frames(1);
			Canvas.GetInstance().Tap(160, 155);
			TestGame.Frames(2);
			Assert.Equal(0, ap.subEvent.Size());
			Assert.Equal(1, d.dialogPushState);
		}
	}
}
