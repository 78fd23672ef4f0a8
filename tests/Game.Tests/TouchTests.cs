/*
 * Checks that taps sent through Canvas.Tap act on the front event window: a tap on a dialog's
 * button answers it and removes it, while a tap beside a dialog does nothing to the page beneath.
 */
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
			// The tap at (160, 155) has to set dialogPushState to 1 and empty subEvent within the
			// two frames that follow.
			Canvas.GetInstance().Tap(160, 155);
			TestGame.Frames(2);
			Assert.Equal(0, ap.subEvent.Size());
			Assert.Equal(1, d.dialogPushState);
		}

		[Fact]
		public void TapBesideTheDismissalDialogFindsNoArea()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Assert.Null(script.AssistantData.Hire(0));
			AssistantTests.Menu(3);
			while (ap.subEvent.Size() > 1)
			{
				TestGame.Press(mySystem.ui.VPad.BD);	// the discovery page
			}
			TestGame.Press(mySystem.ui.VPad.BU);
			TestGame.Press(mySystem.ui.VPad.BD);	// 助手的情报
			TestGame.Press(mySystem.ui.VPad.BD);	// 解雇
			Assert.NotNull(((EventWindow)ap.subEvent.FirstElement()).dialog_);
			// The page's own 解雇 button lies under the dialog.
			Canvas.GetInstance().Tap(120, 200);
			TestGame.Frames(2);
			// A single entry from List(1) means the tap did not reach the page's own button.
			Assert.Single(script.AssistantData.List(1));
		}
	}
}
