using main;
using mySystem.ui;
using resource;
using Xunit;

namespace Game.Tests
{
	public class DebugTests
	{
		[Fact]
		public void TheMoneyRowAddsMoney()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			ap.subEvent.RemoveAllElements();
			ap.subEvent.AddElement(new EventWindow(EventWindow.TYPE_DEBUG, -1, 0));
			long money = ap.player.haveMoney;
			for (int i = 0; i < 4; i++)
			{
				TestGame.Press(VPad.BU);
			}
			TestGame.Press(VPad.BD);
			Assert.Equal(money + 1000, ap.player.haveMoney);
		}
	}
}
