/*
 * Builds request URLs for a score server's registration, ranking, score-registration and
 * score-fetch scripts, sends them through MyConnection, and drives two screen flows from the
 * replies. Init must run first: it derives the script base URL from the app's source URL and
 * creates the font both flows use to centre text. RegistSample registers on a worker thread,
 * sometimes refreshing local highscores from the server first, then parses the reply into a
 * version check and pages of promotional entries. RankSample is a menu state machine whose
 * requests also run on a worker thread; Update waits for that thread, then passes the reply to
 * Connected, which fills rank data and switches state. Both flows read and save shared settings
 * through AppData.
 */
using System;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using main;
using mySystem;
using mySystem.io;
using mySystem.ui;
using mySystem.resource;
using objects;
using java.lang;
using surface = kairo.unity.surface;

namespace resource
{
	public class NetRank
	{
		/// <summary>
		/// Each constant indexes CGI, so GetCgiUrl depends on these values matching the entry order
		/// in that array.
		/// </summary>
		public const int CGI_REGIST      = 0;
		public const int CGI_RANKING     = 1;
		public const int CGI_REGIST_SCORE= 2;
		public const int CGI_GET_SCORE   = 3;

		// キー.
		private const int KEY_LEFT   = 1 << 16;
		/// <summary>
		/// The key bits sit in the upper half of an int. SetTouchValue turns a touch value v into
		/// the key bit 1 &lt;&lt; v, so v = 16 matches KEY_LEFT and v = 20 matches KEY_SELECT; the
		/// touch areas in RankSample.Draw carry 16, 18 and 20 in the low bits of their type.
		/// </summary>
		private const int KEY_UP     = 1 << 17;
		private const int KEY_RIGHT  = 1 << 18;
		private const int KEY_DOWN   = 1 << 19;
		private const int KEY_SELECT = 1 << 20;
		private const int KEY_SOFT1  = 1 << 21;
		private const int KEY_SOFT2  = 1 << 22;

		// タッチ.
		private const int TOUCH_TYPE_KEY = 0x10000;

		/// <summary>
		/// These stay null until Init fills them from the application's source URL.
		/// </summary>
		public static string URL     = null;
		public static string HOST    = null;
		public static string URL_CGI = null;
		public const int PID = 20;
		/// <summary>
		/// Each entry already carries fixed uid, pid and ver parameters, so every later parameter
		/// is appended with a leading '&amp;' through MakeQuery.
		/// </summary>
		public static string[] CGI = new string[]
		{
			"regist.php?uid=NULLGWDOCOMO&pid="+ PID +"&ver="+main.SoftConstants.VER_NUMBER,
			"ranking.php?uid=NULLGWDOCOMO&pid="+ PID +"&ver="+main.SoftConstants.VER_NUMBER,
			"regist_score.php?uid=NULLGWDOCOMO&pid="+ PID +"&ver="+main.SoftConstants.VER_NUMBER,
			"get_score.php?uid=NULLGWDOCOMO&pid="+ PID +"&ver="+main.SoftConstants.VER_NUMBER,
		};

		/// <summary>
		/// This is evaluated once, when the class is initialised, so a later language change does
		/// not alter it.
		/// </summary>
		public static string siteURL = Language.Japanese()?
			"http://a.site.example/"+PID+"&from=on50":					// 日本語.
			"http://a.site.example/"+PID+"&from=on50";	// 英語.

		/// <summary>
		/// Used only to measure string widths when centring text; Init creates it.
		/// </summary>
		private static Font font_;
		/// <summary>
		/// Vertical offset added to text y positions; Init sets it to 0.
		/// </summary>
		private static int gy_;

		public static void Init()
		{
			font_ = new Font();
			gy_ = 0;

			URL     = IApplication.GetCurrentApp().GetSourceURL();
			URL     = URL.SubstringJ( 0, URL.LastIndexOf('/') + 1 );
			HOST    = URL.SubstringJ( 0, URL.IndexOf("/", 7) ) + "/";
			URL_CGI = URL + "../../cgi/";
		}

		private static string GetCgiUrl(int cgiId)
		{
			// There is no range check, so an id outside 0..3 throws when CGI is indexed.
			return URL_CGI + CGI[cgiId];
		}

		public static byte[] CgiRegist(string cm, string r)
		{
			return MyConnection.Connect( CgiRegistURL(cm, r), null, true );
		}

		public static string CgiRegistURL(string cm, string r)
		{
			// A null argument drops its parameter completely. For example, CgiRegistURL("5", null)
			// gives the base URL followed by "&cm=5" only.
			cm = MakeQuery("&cm=", cm);
			r  = MakeQuery("&r=" , r);
			return GetCgiUrl(CGI_REGIST) + cm + r;
		}

		public static byte[] CgiGetScore(string m)
		{
			return MyConnection.Connect( CgiGetScoreURL(m), null, false );
		}

		public static string CgiGetScoreURL(string m)
		{
			m = MakeQuery("&m=", m);
			return GetCgiUrl(CGI_GET_SCORE) + m;
		}

		public static string CgiRegistScoreURL(string m, string s, string r)
		{
			m = MakeQuery("&m=", m);
			s = MakeQuery("&s=", s);
			r = MakeQuery("&r=", r);
			return GetCgiUrl(CGI_REGIST_SCORE) + m + s + r;
		}

		public static byte[] CgiRanking(string m, string r, string p)
		{
			string url = CgiRankingURL(m, r, p);
			return MyConnection.Connect( url, null, false );
		}

		public static string CgiRankingURL(string m, string r, string p)
		{
			m = MakeQuery("&m=", m);
			r = MakeQuery("&r=", r);
			p = MakeQuery("&p=", p);
			return GetCgiUrl(CGI_RANKING) + m + r + p;
		}

		public static string MakeQuery(string query, string param)
		{
			// Only null is skipped. An empty string still adds the name, so MakeQuery("&m=", "")
			// returns "&m=".
			return (param == null)? "": query + param;
		}

		public static int GetCmId()
		{
			AppData systemData = AppData.GetInstance();
			// GetCmId reads slot 5 of the shared settings array, and SetCmId writes the same slot.
			return systemData.systemSettingInfo_[5];
		}

		public static void SetCmId(int id)
		{
			AppData systemData = AppData.GetInstance();
			// The value is written and saved only when it differs, so a repeated id costs no
			// settings save.
			if( systemData.systemSettingInfo_[5] != id ){
				systemData.systemSettingInfo_[5] = id;
				systemData.SaveSettingData();
			}
		}

		public static void UpdateScoreFromNetwork()
		{
			// The reply's second line holds comma-separated scores in mode order. If the reply has
			// fewer than two lines, indexing [1] throws; RegistSample.Run catches this and enters
			// its error state.
			byte[] scoreData = CgiGetScore( "0,1,2" );
			string[] lines  = mySystem.ui.CanvasEx.Split( mySystem.ui.CanvasEx.Split(JString.New(scoreData), "\n")[1], "," );
			AppData systemData = AppData.GetInstance();
			for(int i = 0; i < lines.Length; i++)
			{
				// An empty entry, or one that parses to zero, resets all three stored scores for
				// that mode to 0 but leaves the highscore name alone. For a second line of
				// "1200,0", mode 0 gets 1200 and mode 1 gets zeros. Modes past the end of the list
				// are left untouched.
				if(StringEx.Length(lines[i]) == 0 || JLong.ParseLong(lines[i]) == 0)
				{
					systemData.SetLocalHighscore(i, 0);
					systemData.SetNetHighscore(i, 0);
					systemData.SetLookHighscore(i, 0);
				}
				else
				{
					long score = JLong.ParseLong(lines[i]);
					systemData.SetLocalHighscore(i, score);
					systemData.SetNetHighscore(i, score);
					systemData.SetLookHighscore(i, score);
					// Only modes restored from the server get this name label.
					systemData.SetHighscoreName(i, "[以前的分数]");
				}
			}
			// Settings are saved once, after every mode has been updated.
			systemData.SaveSettingData();
		}

		/// <summary>
		/// Start launches Run on its own thread while the game loop keeps calling Update and Draw.
		/// Run only writes regist_, error_ and state_. Update acts once state_ becomes STATE_FINISH
		/// or STATE_ERROR, and it returns true when the caller may leave this flow.
		/// </summary>
		public class RegistSample : JRunnable
		{
			private const int WAIT = 4;
			public const int STATE_REGIST = 0;
			public const int STATE_CM = 1;
			public const int STATE_ERROR = 2;
			public const int STATE_FINISH = 3;
			public const int STATE_VERSIONUP = 4;

			/// <summary>
			/// Cycles through 0..15, advancing once per Update.
			/// </summary>
			private int frame_;
			private int appvar_;
			private byte[] regist_;
			private string error_;
			private JThread th_;

			private Image resCM_;
			/// <summary>
			/// One decoded image per promotional entry. cmPageTable_ maps each text page to its
			/// entry, so several pages can share one image.
			/// </summary>
			private byte[][] cmImageData_;
			private string[] cmUrl_;
			private int[] cmPageTable_;
			private string[][] cmTextLines_;
			private int cmPage_;
			private int cmPageMax_;
			private Image cmImage_;
			private int cmSelect_;
			/// <summary>
			/// Pixel offsets for the paging arrows that Draw uses; paging left or right sets them
			/// to 1.
			/// </summary>
			private int cmFrameLeft_;
			private int cmFrameRight_;

			private int state_;

			public int GetState()
			{
				return state_;
			}

			public void Start()
			{
				// Result fields are reset before the thread starts, so Update cannot act on a
				// previous run's reply.
				state_ = STATE_REGIST;
				error_ = null;
				regist_ = null;
				th_ = new JThread((JRunnable)this);
				th_.Start();
			}

			/// <summary>
			/// Returns true when the promotional pages are left or there are none to show. Every
			/// other path returns false, including the error path after its dialog.
			/// </summary>
			public bool Update()
			{
				frame_ = (frame_ + 1) % 16;

				Canvas canvas = Canvas.GetInstance();
				AppData systemData = AppData.GetInstance();

				// While state_ stays STATE_ERROR, each Update builds and shows the error dialog.
				// With error code -1 the flow stays in this state; any other code terminates the
				// application after the dialog.
				if( state_ == STATE_ERROR ){
					Dialog dialog = new Dialog(1, "ｴﾗｰ");
					dialog.SetText(error_);
					dialog.Show();
					if( MyConnection.errorCode_ == -1)
						return false;
					IApplication.GetCurrentApp().Terminate();
					return false;
				}
				if( state_ == STATE_VERSIONUP ){
				}else if( state_ == STATE_FINISH ){
					if( regist_ != null ){

						// バージョンアップ確認画面を出すかどうか.
						systemData.systemSettingInfo_[6] = 8;
						systemData.SaveSettingData();

						string[] lines = CanvasEx.Split( JString.New( regist_ ), "\n" );

						// When the server version is newer, the version-up dialog is shown and the
						// promotional entries are not parsed.
						if( JInteger.ParseInt(lines[1]) > SoftConstants.VER_NUMBER ){
							// バージョンアップ確認画面を出すかどうか.
							systemData.systemSettingInfo_[6] = 0;
							systemData.SaveSettingData();
							CanvasEx.ShowDialog(1, "通信结果", "进行版本升级");
							state_ = STATE_VERSIONUP;
						}else{
							// A reply with no id line and no entries finishes at once. SetCmId is
							// not called in this case.
							if( lines.Length <=2 ){
								Finish();
								return true;
							}

							SetCmId( JInteger.ParseInt(lines[2]) );

							cmImageData_ = new byte[(lines.Length - 3) / 2][];
							cmUrl_ = new string[ cmImageData_.Length ];
							// The page tables have 64 fixed slots. The total number of text fields
							// across all entries must not exceed 64, or the loop below indexes
							// past the end.
							cmTextLines_ = new string[64][];
							cmPageTable_ = new int[64];

							cmPageMax_ = 0;
							for(int i = 0; i < cmImageData_.Length; i++){
								cmImageData_[i] = Base64.Decode( lines[ 3 + i * 2 + 1 ]);
								string[] fields = CanvasEx.Split( lines[ 3 + i * 2 ], "," );
								cmUrl_[i] = fields[0];
								// Every field after the URL becomes one page, split into display
								// lines on '|'. For example, "u,A|B,C" gives two pages for entry
								// i: ["A","B"] and ["C"]. An entry with only a URL adds no pages.
								for(int k = 1; k < fields.Length; k++){
									cmTextLines_[ cmPageMax_ ] = CanvasEx.Split( fields[k], "|" );
									cmPageTable_[ cmPageMax_ ] = i;
									cmPageMax_++;
								}
							}
							// Entries with no text give no pages to show, so registration finishes too.
							if( cmPageMax_ == 0 ){
								Finish();
								return true;
							}
							// Clearing regist_ leaves the FINISH branch nothing to parse if that
							// branch is reached again.
							regist_ = null;
							cmPage_ = 0;
							// Only the current entry's image is turned into an Image; the others
							// stay as bytes until they are paged to.
							cmImage_ = ImageManager.LoadImage( cmImageData_[ cmPageTable_[ cmPage_ ] ] );
							state_ = STATE_CM;
						}
					}
				}else if( state_ == STATE_CM ){
					// Paging wraps in both directions. With 3 pages, left from page 0 gives (0 - 1
					// + 3) % 3 = 2.
					int oldPage = cmPage_;
					if( CanvasEx.GetKeyDtoA( canvas, KEY_LEFT ) ){
						cmPage_ = (cmPage_ - 1 + cmPageMax_) % cmPageMax_;
						cmFrameLeft_ = 1;
					}
					if( CanvasEx.GetKeyDtoA( canvas, KEY_RIGHT ) ){
						cmPage_ = (cmPage_ + 1) % cmPageMax_;
						cmFrameRight_= 1;
					}
					// The image is reloaded only when the new page belongs to a different entry,
					// and the old Image is disposed first.
					if( cmPageTable_[oldPage] != cmPageTable_[cmPage_] ){
						if( cmImage_ != null ){
							cmImage_.Dispose();
						}
						cmImage_ = ImageManager.LoadImage( cmImageData_[ cmPageTable_[ cmPage_ ] ] );
					}

					// Two buttons, with index 1 labelled for starting the game in Draw. Choosing
					// index 1 releases the resources and ends the flow with true.
					int SOFT_MAX = 2;
					if( CanvasEx.GetKeyDtoA( canvas, KEY_UP ) ){
						cmSelect_ = (cmSelect_ - 1 + SOFT_MAX) % SOFT_MAX;
					}
					if( CanvasEx.GetKeyDtoA( canvas, KEY_DOWN ) ){
						cmSelect_ = (cmSelect_ + 1) % SOFT_MAX;
					}
					if( CanvasEx.GetKeyD( canvas, KEY_SELECT ) ){
						if( cmSelect_ == 0 ){
							try{
							}catch( System.Exception ){
							}
						}else{
							Finish();
							return true;
						}
					}
				}
				return false;
			}

			public void Draw(Graphics g)
			{
				// The layout is fixed for a 240-pixel-wide screen. Each text line is centred on x
				// = 120 and lines are 15 pixels apart; with gy_ at 0, the first two lines sit at y
				// 109 and 124.
				if( state_ == STATE_CM ){
					g.SetColor( Graphics.GetColorOfRGB(0, 0, 0) );
					GraphicsEx.FillRectEx( g, 0, 0, 240, 240 );
					Image imgCM = resCM_;
					GraphicsEx.DrawImageEx( g, imgCM, 2, 23, 0, 0, 240, 197 );

					GraphicsEx.DrawImageEx( g, cmImage_, 24, 40 + 2 );

					g.SetColor( Graphics.GetColorOfRGB(255, 255, 255) );
					for(int i = 0; i < cmTextLines_[cmPage_].Length; i++){
						string textLine = cmTextLines_[cmPage_][i];
						GraphicsEx.DrawStringEx(g, textLine, 120 - font_.StringWidth(textLine) / 2, 95 + 2 + 15 * i + gy_ + 12);
					}

					GraphicsEx.DrawImageEx( g, imgCM, 2, 168, 0, 197, 90, 52 );

					g.SetColor( Graphics.GetColorOfRGB(228, 46, 15) );
					// The highlight bar moves 22 pixels per choice, so it sits at y 180 for choice
					// 0 and y 202 for choice 1.
					GraphicsEx.FillRectEx( g, 10, 180 + 22 * cmSelect_, 74, 14 );
					GraphicsEx.DrawImageEx( g, imgCM, 10 + 72, 183 + 22 * cmSelect_, 90, 197, 16, 10 );

					// 矢印を表示.
					GraphicsEx.DrawImageEx( g, imgCM, 10 - cmFrameLeft_, 120, 90, 207, 4, 7 );
					GraphicsEx.DrawImageEx( g, imgCM, 226 + 0 + cmFrameRight_, 120, 90 + 4, 207, 4, 7 );

					g.SetColor( Graphics.GetColorOfRGB(255, 255, 255) );

					string label = "去官网";
					GraphicsEx.DrawStringEx(g, label, 47 - font_.StringWidth(label) / 2, 182 - 1 + gy_ + 12);

					label = "开始游戏";
					GraphicsEx.DrawStringEx(g, label, 47 - font_.StringWidth(label) / 2, 204 - 1 + gy_ + 12);
				}
			}

			/// <summary>
			/// Repeat calls do no further work, because each Dispose is guarded by a null check and
			/// the fields are then nulled. cmPageMax_ is kept.
			/// </summary>
			public void Finish()
			{
				if( resCM_ != null ){
					resCM_.Dispose();
				}
				resCM_ = null;

				cmImageData_ = null;
				cmPageTable_ = null;
				cmTextLines_ = null;
				cmUrl_ = null;
				if( cmImage_ != null ){
					cmImage_.Dispose();
				}
				cmImage_ = null;
			}

			public void Run()
			{
				AppData systemData = AppData.GetInstance();

				try{
					// Settings slot 10 equal to 1 triggers one score refresh. The slot is cleared
					// and saved afterwards, so later runs skip the refresh.
					if( systemData.systemSettingInfo_[10] == 1 ){
						if( AppData.DEBUG_INFO )
							Log.Info("updateScoreFromNetwork()", null);

						UpdateScoreFromNetwork();
						systemData.systemSettingInfo_[10] = 0;
						systemData.SaveSettingData();
					}

					// Registers with the stored id and r = "0". The reply is parsed later by
					// Update, on the game-loop side.
					regist_ = CgiRegist( JString.ValueOf(NetRank.GetCmId()), "0" );
				}catch( System.Exception ){
					error_ = mySystem.io.MyConnection.GetHttpErrorText();
					state_ = STATE_ERROR;
					return;
				}finally{
					// th_ is cleared on both the success path and the failure path.
					th_ = null;
				}
				state_ = STATE_FINISH;
			}
		}


		/// <summary>
		/// Holds the ranking screens as a state machine. Connect starts Run on a worker thread.
		/// While th_ is set, Update ignores input. The first Update after Run finishes calls
		/// Connected exactly once, and Connected parses recv_ according to the state that made the
		/// request.
		/// </summary>
		public class RankSample : JRunnable
		{
			private const int STATE_TOP = 0;
			private const int STATE_HIGH_SCORE_INFO = 1;
			private const int STATE_RANK_MENU = 2;
			private const int STATE_RANK = 3;
			private const int STATE_MY_RANK = 4;

			public const int ERR_STATE_NONE = 0;
			public const int ERR_STATE_SCORE_ZERO = 1;
			public const int ERR_STATE_NETWORK_ERR = 2;

			private int state_;
			/// <summary>
			/// Once nonzero, Update returns false straight away and handles no input; only Init
			/// sets it back to ERR_STATE_NONE.
			/// </summary>
			public int errState;
			private string[][] softLabels_;

			private const int TOPMENU_NOW_SCORE_INFO = 0;
			private const int TOPMENU_SCORE_INFO = 1;
			private const int TOPMENU_MY_RANK = 2;
			private const int TOPMENU_RANK = 3;
			private string[] TOP_MENU;
			private int topMenuSelect_;
			private int modeSelectFocus_;
			private string[] modeList = { "故事漫画家之路", "少女漫画家之路", "搞笑漫画家之路" };


			private const int MYRANK_TODAY = 0;
			private const int MYRANK_WEEK = 1;
			private const int MYRANK_MONTH = 2;
			private const int MYRANK_ALL = 3;

			private const int RANKFOCUS_MY = 0;
			private const int RANKFOCUS_HIGH = 1;

			private string[] RANK_MENU;
			private int rankMenuSelect_;

			private string[] myRank_;

			private int rankPage_;
			private int rankPageNext_;
			private string[][] rankData_;
			private int rankFocus_;
			private int nextRankFocus_;
			Image imgArrow;

			// 通信用.
			private string url_;
			private byte[] recv_;
			private JThread th_;
			private bool connected_;

			public EventWindow window_;

			public void Init()
			{
				// One row per state value, each holding the left and right soft-key labels that
				// ChangeState reads.
				softLabels_ = new string[][]{
					new string[]{ string.Empty, "返回" },	// STATE_TOP
					new string[]{ string.Empty, "返回" },	// STATE_HIGH_SCORE_INFO
					new string[]{ string.Empty, "返回" },
					new string[]{ "上位", "返回" },				// STATE_RANK
					new string[]{ string.Empty, "返回" },	// STATE_MY_RANK
					new string[]{ string.Empty, "返回" },
				};

				string str = "查看详情";
				// The string contains no comma, so TOP_MENU has one item. Up and down then keep
				// topMenuSelect_ at 0: (0 - 1 + 1) % 1 = 0.
				TOP_MENU = mySystem.ui.CanvasEx.Split(str, ",");

				str = "今天,最近一周,最近一月,历代";
				// Four ranking periods. rankMenuSelect_ (0..3) is sent as the r parameter and also
				// picks the window titles.
				RANK_MENU = mySystem.ui.CanvasEx.Split(str, ",");

				errState = ERR_STATE_NONE;
				topMenuSelect_ = 0;
				rankMenuSelect_ = 0;
				connected_ = false;

				ChangeState(STATE_TOP);

				AppData systemData = AppData.GetInstance();

				modeSelectFocus_ = 0;
				// The focused mode starts at the current player's road when a player exists, and
				// otherwise at 0.
				if(systemData.player != null)
				{
					modeSelectFocus_ = systemData.player.myRoad_;
				}

				systemData.UpdateHighPlayPoint();
				// The displayed highscore for the focused mode is seeded from the local highscore
				// and saved.
				systemData.SetLookHighscore(modeSelectFocus_, systemData.GetLocalHighscore(modeSelectFocus_));
				systemData.SaveSettingData();
			}

			public bool Update()
			{
				// The checks run in order: a running request, then an unprocessed reply, then an
				// error state. This order keeps input blocked until Connected has handled the
				// reply.
				if(th_ != null)
				{
					return false;
				}
				// Run sets connected_ even when the request failed. Connected decides what happens
				// by looking at the error code.
				if( connected_ )
				{
					this.Connected();
					recv_ = null;
					connected_ = false;
					return false;
				}
				Canvas canvas = Canvas.GetInstance();
				if( errState != ERR_STATE_NONE )
				{
					return false;
				}
				AppData data = AppData.GetInstance();
				// This is the score that the my-rank option uploads; a value of 0 blocks that
				// upload.
				long localScore = data.GetLocalHighscore(modeSelectFocus_);

				if(state_ == STATE_TOP)
				{
					// 目录选择.
					if(CanvasEx.GetKeyDtoA(canvas, KEY_UP))
					{
						topMenuSelect_ = (topMenuSelect_ - 1 + TOP_MENU.Length) % TOP_MENU.Length;
					}
					if(CanvasEx.GetKeyDtoA(canvas, KEY_DOWN))
					{
						topMenuSelect_ = (topMenuSelect_ + 1) % TOP_MENU.Length;
					}

					// 游戏模式的选择.
					int oldModeSelect = modeSelectFocus_;
					if(CanvasEx.GetKeyDtoA(canvas, KEY_LEFT))
					{
						modeSelectFocus_ = (modeSelectFocus_ - 1 + modeList.Length) % modeList.Length;
					}
					if(CanvasEx.GetKeyDtoA(canvas, KEY_RIGHT))
					{
						modeSelectFocus_ = (modeSelectFocus_ + 1) % modeList.Length;
					}
					// Switching mode refreshes the displayed highscore from the local value for
					// the new mode.
					if(oldModeSelect != modeSelectFocus_)
					{
						data.SetLookHighscore(modeSelectFocus_, data.GetLocalHighscore(modeSelectFocus_));
					}

					if(CanvasEx.GetKeyD(canvas, KEY_SELECT))
					{
						if(topMenuSelect_ == TOPMENU_NOW_SCORE_INFO)
						{
							// Settings slot 7 equal to 0 leads to the player branch; any other
							// value shows a dialog saying there is no save data.
							if(data.systemSettingInfo_[7] == 0)
							{
								if(data.player == null)
								{
									data.LoadSaveData(false);
								}
								// The current game's details are shown only when the player's road
								// matches the focused mode; otherwise a dialog names the road that
								// is in progress.
								if(data.player.myRoad_ == modeSelectFocus_)
								{
									window_ = EventWindow.CreatePlayPoint(-1, data.player.netRank_, "现在的游戏详情");
									ChangeState(STATE_HIGH_SCORE_INFO);
								}
								else
								{
									string[] RoadName = { "故事漫画家之路", "少女漫画家之路", "搞笑漫画家之路" };
									window_ = EventWindow.CreateDialogWindow(-1, RoadName[data.player.myRoad_] + "\n游戏中", 0);

									ChangeState(STATE_HIGH_SCORE_INFO);
								}
							}
							else
							{
								window_ = EventWindow.CreateDialogWindow(-1, "没有存档", 0);
								ChangeState(STATE_HIGH_SCORE_INFO);
							}
						}
						else if(topMenuSelect_ == TOPMENU_SCORE_INFO)
						{
							window_ = EventWindow.CreatePlayPoint(-1, data.netRankPoint_[modeSelectFocus_], "最高分数详情");
							ChangeState(STATE_HIGH_SCORE_INFO);
						}
						else if(topMenuSelect_ == TOPMENU_MY_RANK)
						{
							if(localScore == 0)
							{
								errState = ERR_STATE_SCORE_ZERO;
								return false;
							}

							rankMenuSelect_ = 0;

							// The upload is answered under STATE_TOP, so Connected parses the
							// reply as per-period ranks plus the server score and then switches to
							// STATE_MY_RANK.
							Connect(NetRank.CgiRegistScoreURL( JString.ValueOf(modeSelectFocus_), JString.ValueOf(localScore), "0" ));
							ChangeState(STATE_TOP);
						}
						else if(topMenuSelect_ == TOPMENU_RANK)
						{
							rankMenuSelect_ = 0;
							ChangeState(STATE_RANK_MENU);
						}
					}
					else if(CanvasEx.GetKeyD(canvas, KEY_SOFT2))
					{
						// The arrow image is released before the ranking screens are left with
						// true.
						if(imgArrow != null)
						{
							imgArrow.Dispose();
						}
						imgArrow = null;
						return true;
					}
				}
				else if(state_ == STATE_HIGH_SCORE_INFO)
				{
					// The window keeps processing until Process reports it is done; then the top
					// menu returns.
					if(window_ != null && window_.Process())
					{
						window_ = null;
						ChangeState(STATE_TOP);
					}
				}
				else if(state_ == STATE_RANK_MENU)
				{
					// 选择需要了解的排名.
					if(CanvasEx.GetKeyDtoA(canvas, KEY_UP))
					{
						rankMenuSelect_ = (rankMenuSelect_ - 1 + RANK_MENU.Length) % RANK_MENU.Length;
					}
					if(CanvasEx.GetKeyDtoA(canvas, KEY_DOWN))
					{
						rankMenuSelect_ = (rankMenuSelect_ + 1) % RANK_MENU.Length;
					}

					if(CanvasEx.GetKeyD(canvas, KEY_SELECT))
					{
						nextRankFocus_ = RANKFOCUS_MY;
						// Page "-1" asks for the list around the player, with focus set to
						// RANKFOCUS_MY. The page numbers come back in the reply.
						Connect(NetRank.CgiRankingURL( JString.ValueOf(modeSelectFocus_), JString.ValueOf(rankMenuSelect_), "-1" ));
					}
					else if(CanvasEx.GetKeyD(canvas, KEY_SOFT2))
					{
						ChangeState(STATE_TOP);
					}
				}
				else if(state_ == STATE_MY_RANK)
				{
					if(CanvasEx.GetKeyD(canvas, KEY_SOFT2))
					{
						ChangeState(STATE_TOP);
					}
				}
				else if(state_ == STATE_RANK)
				{
					// The previous page is requested only when rankPage_ > 0, and the next page
					// only when rankPageNext_ is not -1. Both values come from the last reply.
					if(CanvasEx.GetKeyD(canvas, KEY_UP) &&
						rankPage_ > 0)
					{
						Connect(NetRank.CgiRankingURL( JString.ValueOf(modeSelectFocus_), JString.ValueOf(rankMenuSelect_), JString.ValueOf(rankPage_ - 1) ));
					}
					else if(CanvasEx.GetKeyD(canvas, KEY_DOWN) && rankPageNext_ != -1)
					{
						Connect(NetRank.CgiRankingURL( JString.ValueOf(modeSelectFocus_), JString.ValueOf(rankMenuSelect_), JString.ValueOf(rankPageNext_) ));
					}
					else if(rankFocus_ == RANKFOCUS_HIGH &&
						CanvasEx.GetKeyD(canvas, KEY_SOFT1))
					{
						// Soft key 1 toggles between the player's page ("-1") and the top page
						// ("0"). rankFocus_ only changes in Connected, after the reply arrives.
						nextRankFocus_ = RANKFOCUS_MY;
						Connect(NetRank.CgiRankingURL( JString.ValueOf(modeSelectFocus_), JString.ValueOf(rankMenuSelect_), "-1" ));
					}
					else if(rankFocus_ == RANKFOCUS_MY &&
						CanvasEx.GetKeyD(canvas, KEY_SOFT1))
					{
						nextRankFocus_ = RANKFOCUS_HIGH;
						Connect(NetRank.CgiRankingURL( JString.ValueOf(modeSelectFocus_), JString.ValueOf(rankMenuSelect_), "0" ));

					}
					else if(CanvasEx.GetKeyD(canvas, KEY_SOFT2))
					{
						ChangeState(STATE_RANK_MENU);
					}
				}
				return false;
			}

			/// <summary>
			/// Runs on the game loop after a request ends. A nonzero error code skips all parsing.
			/// Code -1 shows an error dialog, and any other code sets the network error state.
			/// </summary>
			public void Connected()
			{
				AppData systemData = AppData.GetInstance();
				if(MyConnection.errorCode_ != 0)
				{
					if( MyConnection.errorCode_ == -1){
						Dialog dialog = new Dialog(3, "ｴﾗｰ");
						string errorText = MyConnection.GetHttpErrorText();
						dialog.SetText(errorText);
						dialog.Show();
					}else{
						errState = ERR_STATE_NETWORK_ERR;
					}
					return;
				}
				try
				{
					if(state_ == STATE_TOP)
					{
						string[] lines = CanvasEx.Split( JString.New(recv_), "\n" );

						string[] rankPairs = CanvasEx.Split(lines[0], ",");
						this.myRank_ = new string[rankPairs.Length];
						int i;
						for( i = 0; i < myRank_.Length; i++)
						{
							string[] ranking = CanvasEx.Split( JString.New(rankPairs[i]), "|" );
							myRank_[i] = ranking[0] + "名/" + ranking[1] + "名";
						}

						long serverScore = JLong.ParseLong(lines[1]);
						systemData.SetNetHighscore(modeSelectFocus_, serverScore);
						if(systemData.GetLocalHighscore(modeSelectFocus_) < serverScore)
						{
							systemData.SetLocalHighscore(modeSelectFocus_, serverScore);
							systemData.SetLookHighscore(modeSelectFocus_, serverScore);
							systemData.SetHighscoreName(modeSelectFocus_, "[以前的分数]");
						}

						systemData.SaveSettingData();

						ChangeState(STATE_MY_RANK);
					}
					else if(state_ == STATE_RANK_MENU || state_ == STATE_RANK)
					{
						string[] lines = CanvasEx.Split( JString.New(recv_), "\n" );
						string[] pages = CanvasEx.Split(lines[0], ",");
						this.rankPage_ = JInteger.ParseInt(pages[0]);
						this.rankPageNext_ = JInteger.ParseInt(pages[1]);

						lines = CanvasEx.Split(lines[1], ",");
						this.rankData_ = new string[lines.Length][];
						int i;
						for( i = 0; i < rankData_.Length; i++)
						{
							this.rankData_[i] = CanvasEx.Split( lines[i], "|" );
							// The score becomes display text through CommaSeparate, and the name
							// is decoded from Base64 into a string.
							this.rankData_[i][1] = CanvasEx.CommaSeparate( JLong.ParseLong(rankData_[i][1]) );
							this.rankData_[i][2] = JString.New( Base64.Decode(rankData_[i][2]) );
						}

						this.rankFocus_ = nextRankFocus_;
						ChangeState(STATE_RANK);
					}
				}catch( System.Exception ){
					CanvasEx.ShowDialog(1, "ｴﾗｰ", "出现错误");
				}
			}

			public void Draw(Graphics g)
			{
				AppData systemData = AppData.GetInstance();
				long scoreNet = systemData.GetNetHighscore(modeSelectFocus_);
				long localScore = systemData.GetLocalHighscore(modeSelectFocus_);

				if(state_ == STATE_TOP)
				{
					int width = 240 - 4;
					int height = 218;

					AppData.DrawWindow( g, -1, "高分 "+(modeSelectFocus_+1)+"/"+modeList.Length, width, height, 0, null, true, false );

					AppData.DrawBox(g, 8, 42, 218, 164);

					GraphicsEx.DrawImageEx( g, AppData.GetInstance().commonImg.GetImg( 117 ) , 8, 42 );
					GraphicsEx.DrawImageEx( g, AppData.GetInstance().commonImg.GetImg( 4 ), 28, 46 );

					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawAnchorString(g, modeList[modeSelectFocus_], width/2, 38, 2);

					// Game Mode.
					AppData.DrawMoveArrow(g, 1, 2, 18, 28, width - 40);

					// タッチペン.
					int offsetX;
					int offsetY;
					{
						offsetX = GraphicsEx.getDrawOffsetPosX();
						offsetY = GraphicsEx.getDrawOffsetPosY();
						// Two touch areas cover the left and right halves of the top 64 pixels.
						// Their low type bits, 16 and 18, match the left and right key bits.
						surface.GameView.AddTouch( g, 1, offsetX,offsetY, 120,64, TOUCH_TYPE_KEY | 16, TouchOption.Create().Margin(0, 0, 15, 0) );
						surface.GameView.AddTouch( g, 1, offsetX+120,offsetY, 120,64, TOUCH_TYPE_KEY | 18, TouchOption.Create().Margin(0, 0, 15, 0) );
					}
					GraphicsEx.SetOffsetPos(0, 0);

					//游戏结果记录.
					string recordLabel = "游戏分数记录";

					// The label gets a '*' when the server's score is lower than the local one.
					if( scoreNet < localScore ){
						recordLabel += "*";
					}
					g.SetColor( Graphics.GetColorOfRGB(60, 100, 200) );
					GraphicsEx.DrawStringEx(g, recordLabel, 120 - font_.StringWidth(recordLabel) / 2, gy_ + 160 - 2);

					// 点数.
					string highscoreName = systemData.GetHighscoreName(modeSelectFocus_);
					g.SetColor( Graphics.GetColorOfRGB(0, 0, 60) );
					GraphicsEx.DrawStringEx(g, highscoreName, 72 - font_.StringWidth(highscoreName) / 2, gy_ + 160 + 3 + 16);

					// 分数.
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));

					string scoreText = CanvasEx.CommaSeparate(localScore) + "P";
					g.SetColor(Graphics.GetColorOfRGB(200, 100, 60));

					GraphicsEx.DrawStringEx(g, scoreText, 168 - font_.StringWidth(scoreText) / 2, gy_ + 160 + 3 + 16);

					// The menu appears only when no request is running and no reply is waiting to
					// be processed; otherwise a communicating message is shown.
					if(th_ == null && connected_ == false)
					{
						// ボタンを表示.
						g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
						for(int i = 0; i < TOP_MENU.Length; i++)
						{
							string menuText = TOP_MENU[i];
							g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
							try
							{
								if(i == TOPMENU_NOW_SCORE_INFO)
								{
									// Greying follows the same conditions that Update checks for
									// the first menu item. Exceptions are swallowed so that
									// drawing continues.
									if(systemData.systemSettingInfo_[7] == 0)
									{
										if(systemData.player == null)
										{
											systemData.LoadSaveData(false);
										}
										if(systemData.player.myRoad_ != modeSelectFocus_)
										{
											// 灰色で表示.
											g.SetColor( Graphics.GetColorOfRGB(128, 128, 128) );
										}
									}else{
										// 灰色で表示.
										g.SetColor( Graphics.GetColorOfRGB(128, 128, 128) );
									}
								}
							}
							catch( System.Exception ){
							}

							surface.GameView.AddTouch( g, 4, 120 - font_.StringWidth(TOP_MENU[i]) / 2 - 10 + offsetX,gy_+170+3+32 - 32 + offsetY,80,32, TOUCH_TYPE_KEY | 20, TouchOption.Create().Margin(5, 5, 5, 5) );

							GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg( 110 ), 120 - font_.StringWidth(TOP_MENU[i]) / 2 - 10, gy_+170+3+32 - 16 );

							GraphicsEx.DrawStringEx(g, menuText, 120 - font_.StringWidth(TOP_MENU[i]) / 2, gy_+170+3+32 );
						}
					}else{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, "通信中", 102, 166+gy_+12);
					}

					if(AppData.GetInstance().player != null)
					{
						Human.DrawHuman(g, 0, AppData.GetInstance().player.headID_, AppData.GetInstance().player.bodyID_, 10, 189);
					}
					Human.DrawHuman(g, 2, 8, 5, 202, 189);
				}
				else if(state_ == STATE_HIGH_SCORE_INFO)
				{
					if(window_ != null)
					{
						window_.Draw(g);
					}
				}
				else if(state_ == STATE_RANK_MENU)
				{
					AppData.DrawWindow(g, modeList[modeSelectFocus_], 180, 180);
					GraphicsEx.SetOffsetPos(0, 0);

					g.SetColor( Graphics.GetColorOfRGB(0, 0, 60) );
					GraphicsEx.DrawStringEx(g, "过往的排行榜", 84, 80 + gy_+12);
					GraphicsEx.DrawStringEx(g, "要查看吗？", 84, 80 + 16 + gy_+12);

					if(th_ == null && connected_ == false)
					{
						// 矩形の輪を描く.
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);	// 色.
						GraphicsEx.DrawArcRect(g, 70,122, 100,70, 2);	// 矩形の輪を描く.

						g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
						// With gy_ at 0 and choice 0, the bar runs from y 125 for 14 pixels,
						// behind the text drawn at y 138; each later choice moves it down 16
						// pixels.
						GraphicsEx.FillRectEx(g, 70+2, 122 + 16 * (1 + rankMenuSelect_) - 12 + gy_+12 - 1 - 12, 97, 14);

						g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
						for(int i = 0; i < RANK_MENU.Length; i++)
						{
							GraphicsEx.DrawStringEx(g, RANK_MENU[i], 120 - font_.StringWidth(RANK_MENU[i]) / 2, 122 + 16 * (1 + i) - 12 + gy_+12);
						}
					}else{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, "通信中", 102, 154 +gy_+12);
					}

				}
				else if(state_ == STATE_MY_RANK)
				{
					AppData.DrawWindow(g, modeList[modeSelectFocus_], 180, 180);
					GraphicsEx.SetOffsetPos(0, 0);

					g.SetColor( Graphics.GetColorOfRGB(0, 0, 0) );
					GraphicsEx.DrawStringEx(g, "排名", 108, 66 + gy_+12);
					g.SetColor(Graphics.GetColorOfRGB(0, 90, 255));
					GraphicsEx.DrawLineEx(g, 43, 84, 43 + 153, 84);

					for(int i = 0; i < RANK_MENU.Length; i++)
					{
						g.SetColor(Graphics.GetColorOfRGB(0, 90, 255));
						GraphicsEx.DrawStringEx(g, RANK_MENU[i], 106 - font_.StringWidth(RANK_MENU[i]), 98 + 26 * i + 6 - 12 + gy_+12);
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, myRank_[i], (120 - font_.StringWidth(myRank_[i]) / 2) + 38, 98 + 26 * i + 6 - 12 + gy_+12);
					}
				}
				else if(state_ == STATE_RANK)
				{
					AppData.DrawWindow(g, RANK_MENU[rankMenuSelect_]+"的排行榜", 180, 220);
					GraphicsEx.SetOffsetPos(0, 0);
					if(th_ == null && connected_ == false)
					{
						if(rankPage_ > 0)
						{
							GraphicsEx.DrawImageEx(g, imgArrow, 117, 36+0+0, 0 + 0, 0 + 0, 7, 5);
						}
						if(rankPageNext_ != -1)
						{
							GraphicsEx.DrawImageEx(g, imgArrow, 117, 213+0+0, 0 + 0, 0 + 5, 7, 5);
						}

						int offsetLine = 0;
						// Each entry takes 26 pixels: the rank and name on one line, then the
						// score right-aligned at x 190 on the next.
						for(int i = 0; i < rankData_.Length; i++)
						{
							g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
							string entryText = rankData_[i][0] + "名";
							GraphicsEx.DrawStringEx(g, entryText , 50, 52+offsetLine + gy_+12);
							g.SetColor(Graphics.GetColorOfRGB(0, 90, 255));
							GraphicsEx.DrawStringEx(g, rankData_[i][2], 50 + font_.StringWidth(entryText), 52+offsetLine + gy_+12);
							offsetLine += 13;

							g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
							entryText = rankData_[i][1] + "P";
							GraphicsEx.DrawStringEx(g, entryText, 190 - font_.StringWidth(entryText), 52+offsetLine + gy_+12);
							offsetLine += 13;
						}
					}else{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, "通信中", 102, 123+0+0 +gy_+12);
					}
				}
			}

			private void ChangeState(int state)
			{
				state_ = state;

				// The state value indexes softLabels_ directly, so every state needs a row.
				string[] softLabels = softLabels_[state_];
				if(softLabels == null)
				{
					return;
				}
				string sLeft = softLabels[0];
				string sRight = softLabels[1];
				// When rankFocus_ is RANKFOCUS_HIGH, the left label is replaced whatever the state
				// is.
				if(this.rankFocus_ == RANKFOCUS_HIGH )
				{
					sLeft = "自己";
				}

				Canvas canvas = Canvas.GetInstance();
				canvas.SetSoftLabel(sLeft, sRight, null, null);
			}

			private void Connect(string url)
			{
				url_ = url;
				// th_ is set before the thread starts, so Update stops handling input at once;
				// url_ passes the request to Run.
				connected_ = false;
				th_ = new JThread((JRunnable)this);
				th_.Start();
			}

			public void Run()
			{
				try
				{
					// Exceptions are swallowed here, so a failed request is left for Connected to
					// detect through MyConnection.errorCode_.
					recv_ = MyConnection.Connect(url_, null, true);
				}
				catch(System.Exception)
				{
				}
				finally
				{
					// connected_ is set before th_ is cleared. Update checks th_ first, so it
					// reaches the reply only after both writes.
					connected_ = true;
					th_ = null;
				}
			}
			public int GetTouchValue(int type,int index) {
				// The mask clears the low 16 bits, so TOUCH_TYPE_KEY | 20 reduces to
				// TOUCH_TYPE_KEY. An open window's dialog takes priority over the window itself.
				type &= unchecked((int)0xFFFF0000);
				
				if( window_ != null ){
					if( window_.dialog_ != null ){
						return window_.dialog_.GetTouchValue(type, index);
					}else{
						return window_.GetTouchValue(type, index);
					}
				}
				
				switch (type) {
				case TOUCH_TYPE_KEY:
					return 0;
				}
				return 0;
			}
			
			public void SetTouchValue(int type,int value) {
				type &= unchecked((int)0xFFFF0000);
				
				if( window_ != null ){
					if( window_.dialog_ != null ){
						window_.dialog_.SetTouchValue(type, value);
					}else{
						window_.SetTouchValue(type, value);
					}
					return;
				}
				
				switch (type) {
				case TOUCH_TYPE_KEY:
					// The touch value becomes a key bit, so a value of 20 clicks KEY_SELECT.
					Canvas.GetInstance().KeyClick( 1 << value );
					break;
				}
			}
		}
	}
}
