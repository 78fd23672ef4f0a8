using System.Threading;
using kairo.unity.ui;
using mySystem.graph.scene.base_;
using mySystem.ui;
using resource;

namespace main
{
	/// <summary>
	/// 起動: the settings, the save or a new game, the startup registration (when a source URL is
	/// set), then the studio scene in the host loop. The game is saved at the end of the run.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			AppData ap = AppData.GetInstance();
			ap.LoadSettingData();
			if (ap.systemSettingInfo_[7] == 0)
			{
				ap.LoadSaveData(true);
			}
			if (ap.systemSettingInfo_[7] != 0)
			{
				ap.player = new Player();
			}
			MyFormBase first;
			if (IApplication.GetCurrentApp().GetSourceURL().Length > 0)
			{
				NetRank.Init();
				first = new StartForm();
			}
			else
			{
				first = new form.GameScene();
			}
			Canvas.GetInstance().Run(first);
			if (CanvasEx.GetExeProcess(Canvas.GetInstance()) is form.GameScene)
			{
				ap.SaveData();
			}
		}
	}

	/// <summary>
	/// 起動時の登録 (NetRank.RegistSample): runs until the registration is done, failed, asks for a
	/// version-up or got no reply, then makes the studio scene the running form.
	/// </summary>
	public class StartForm : MyFormBase
	{
		private NetRank.RegistSample regist_ = new NetRank.RegistSample();
		private bool done_;

		public StartForm()
		{
			regist_.Start();
		}

		public override void Process()
		{
			// The host runs frames without pause: while the request runs, a frame lasts up to a device
			// frame's time, so that a script's few hundred frames cover the reply.
			SpinWait.SpinUntil(() => regist_.GetState() != NetRank.RegistSample.STATE_REGIST, 50);
			int state = regist_.GetState();
			if (regist_.Update() || state == NetRank.RegistSample.STATE_ERROR || state == NetRank.RegistSample.STATE_VERSIONUP
				|| (state == NetRank.RegistSample.STATE_FINISH && regist_.GetState() == NetRank.RegistSample.STATE_FINISH))
			{
				done_ = true;
				Canvas.GetInstance().SetForm(new form.GameScene());
			}
		}

		/** Nothing once done: the host draws this frame with this form, and the pages are released. */
		public override void Draw(Graphics g)
		{
			if (done_)
			{
				return;
			}
			if (regist_.GetState() != NetRank.RegistSample.STATE_CM)
			{
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "通信中", 102, 120);
			}
			regist_.Draw(g);
		}
	}
}
