/*
 * Runs the game's event windows: a queue of small, frame-driven windows for talks, dialogs,
 * results, menus, serial chapters and a debug panel. Most windows are built by a static Create
 * factory that sets the type, texts and indices. Process is the per-frame step: it dispatches on
 * winType_ to a Pro handler that reads virtual-pad keys and returns true once the window is
 * finished. Draw dispatches the same way to a matching draw routine. Windows chain work by
 * inserting more windows into ap_.subEvent, at index 0 to run next or appended to run later, and
 * several process and draw a child window held in dialog_. During Draw, static fields record the
 * window being drawn, so each touch area is tagged with a kind in its high 16 bits and remembered
 * on that window; SetTouchValue later turns a tap on such an area into a key click.
 */
using System;
using System.Collections.Generic;
using java.util;
using kairo.unity.surface;
using kairo.unity.ui;
using main;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.ui;
using objects;
using script;

namespace resource
{
	/**
	* ゲーム画面制御クラス.
	*/
	public partial class EventWindow
	{
		/**
		 * デバッグウィンドウ処理.
		 * @return true ... 次のｲﾍﾞﾝﾄ処理へ skip ... ｲﾍﾞﾝﾄ中断
		 */
		private bool DebugProcess()
		{
			// With DEBUG_INFO off, the whole menu is skipped and false is returned, so the window
			// stays open and reacts to no key.
			if (main.AppData.DEBUG_INFO == true)
			{
				// Process cleared the soft labels just before this call, so the debug menu sets
				// its own labels again on every frame.
				gc_.SetSoftLabel("下一页", "返回", null, null);

				// 終了
				if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.VC) == true)
				{
					// VC closes the debug window; Process passes this true to its caller.
					return true;
				}
				// ページ移動
				if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BC) == true)
				{
					// Pages hold 15 rows and the count rounds up. The 44 entries of debugStr_ give
					// 44 / 15 = 2, plus one for the remainder of 14, so 3 pages, the figure
					// DrawDebug prints.
					int page = debugStr_.Length / 15;

					if (debugStr_.Length % 15 != 0)
					{
						page ++;
					}
					// The page cycles 0, 1, 2, 0. debugFocus_ is kept, so the same row position
					// stays selected on the new page.
					debugPageFocus_ = (debugPageFocus_ + 1) % page;
				}

				// フォーカス移動
				if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BL) == true)
				{
					// C# % keeps the sign of the left operand, so 15 is added first
					// to keep the focus non-negative. For example, focus 0 wraps to
					// 14 instead of -1.
					debugFocus_ = (debugFocus_ - 1 + 15) % 15;
				}
				// BU moves down a row, and row 14 + 1 wraps back to 0.
				if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BU) == true)
				{
					debugFocus_ = (debugFocus_ + 1) % 15;
				}

				// df is the absolute index in debugStr_ that the branches below test. Page 2, row
				// 13 gives 2 * 15 + 13 = 43, the setting lock row.
				int df = debugPageFocus_ * 15 + debugFocus_;

				// FADE
				if (df == 0 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// The flag toggles between 0 and 1, and DebugValue shows rows listed in
					// debugToggle_ as ON when it is 1. Flags 1, 17, 18, 23, 32, 36 and 37 below
					// use the same pattern on BD.
					if (main.AppData.debugFlag[0] == 0)
					{
						main.AppData.debugFlag[0] = 1;
					}
					else
					{
						main.AppData.debugFlag[0] = 0;
					}
				}
				// BG FIT
				if (df == 1 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[1] == 0)
					{
						main.AppData.debugFlag[1] = 1;
					}
					else
					{
						main.AppData.debugFlag[1] = 0;
					}
				}

				// HUMAN ANIME
				if (df == 2 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Index 0 puts the animation viewer at the front of subEvent, ahead of the
					// windows already queued, so it runs next.
					ap_.subEvent.InsertElementAt(CreateDebugHumanAnime(), 0);
				}

				// TOAST
				if (df == 3)
				{
					// winFocus_[1] picks 0 or 1 with A/BR. CreateBigEvent gives the good-news text
					// for 0 and the bad-news text for any other value.
					winFocus_[1] = FocusPro(winFocus_[1], 2, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						ap_.subEvent.InsertElementAt(CreateBigEvent(-1, winFocus_[1], null, null),	0);
					}
				}

				// MONEY
				if (df == 4)
				{
					// BD and A add money and BR subtracts it. BD is tested first, so A and BR only
					// count on frames when BD does not register.
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true)
					{
						// The wait time picks the step: below 50 adds 1000, below 100 adds 5000,
						// and from 100 on the amount grows with the wait.
						int keyWait = mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BD);
						if (keyWait < 50)
						{
							ap_.player.haveMoney += 1000;
						}
						else
							if (keyWait < 100)
						{
							ap_.player.haveMoney += 5000;
						}
						else
						{
							// The cast to long comes before the division, so the products stay in
							// 64 bits. keyWait 150 gives 15 * 2 * 1000 = 30000, times 150 / 100 +
							// 1 = 2, times 150 / 1000 + 1 = 1, which is 60000. keyWait 1200 gives
							// 240000 * 13 * 2 = 6240000.
							long money1 = ((long)keyWait / 10 * 2) * 1000;
							long money2 = (money1 * ((long)keyWait / 100 + 1)) * ((long)keyWait / 1000 + 1);

							ap_.player.haveMoney += money2;
						}
					}
					else
					{
						if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
						{
							// A uses the same steps as BD.
							int keyWait = mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.A);
							if (keyWait < 50)
							{
								ap_.player.haveMoney += 1000;
							}
							else
								if (keyWait < 100)
							{
								ap_.player.haveMoney += 5000;
							}
							else
							{
								long money1 = ((long)keyWait / 10 * 2) * 1000;
								long money2 = (money1 * ((long)keyWait / 100 + 1)) * ((long)keyWait / 1000 + 1);

								ap_.player.haveMoney += money2;
							}
						}
						else
							if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BR) == true)
						{
							// BR subtracts the same three tiers that A and BD add.
							int keyWait = mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BR);
							if (keyWait < 50)
							{
								ap_.player.haveMoney -= 1000;
							}
							else
								if (keyWait < 100)
							{
								ap_.player.haveMoney -= 5000;
							}
							else
							{
								long money1 = ((long)keyWait / 10 * 2) * 1000;
								long money2 = (money1 * ((long)keyWait / 100 + 1)) * ((long)keyWait / 1000 + 1);

								ap_.player.haveMoney -= money2;
							}
						}
					}
				}

				// CUTE
				if (df == 5)
				{
					// Row 5 edits stateList[8], the value DebugValue shows for it. It rises by 10,
					// or by 50 once both wait times are at least 50, and is clamped to 999.
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true ||
					    mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BD) < 50 ||
						   mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.A) < 50)
						{
							ap_.player.stateList[8] += 10;
						}
						else
						{
							ap_.player.stateList[8] += 50;
						}
						if (ap_.player.stateList[8] > 999)
						{
							ap_.player.stateList[8] = 999;
						}
					}
					// BR lowers the value by 10 or 50 and clamps it at 0, so this row stays within
					// 0..999.
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BR) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BR) < 50)
						{
							ap_.player.stateList[8] -= 10;
						}
						else
						{
							ap_.player.stateList[8] -= 50;
						}
						if (ap_.player.stateList[8] < 0)
						{
							ap_.player.stateList[8] = 0;
						}
					}
				}

				// SEXY
				if (df == 8)
				{
					// Row 8 edits stateList[13], the value CheckReport turns into knowledge
					// capacity. It only goes up here, so only the upper clamp of 999 applies.
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BD) < 50)
						{
							ap_.player.stateList[13] += 10;
						}
						else
						{
							ap_.player.stateList[13] += 50;
						}
						if (ap_.player.stateList[13] > 999)
						{
							ap_.player.stateList[13] = 999;
						}
					}
				}

				// FAN CNT
				if (df == 6)
				{
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true ||
					    mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BD) < 50 ||
						   mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.A) < 50)
						{
							// The counter stateList[19] steps by 1 or 5, and the two clamps hold
							// it within 1..999.
							ap_.player.stateList[19] ++;
						}
						else
						{
							ap_.player.stateList[19] += 5;
						}
						if (ap_.player.stateList[19] > 999)
						{
							ap_.player.stateList[19] = 999;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BR) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BR) < 50)
						{
							ap_.player.stateList[19] --;
						}
						else
						{
							ap_.player.stateList[19] -= 5;
						}
						if (ap_.player.stateList[19] < 1)
						{
							ap_.player.stateList[19] = 1;
						}
					}
				}

				// FAN URL
				if (df == 7)
				{
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true ||
					    mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BD) < 50 ||
						   mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.A) < 50)
						{
							// Row 7 edits stateList[20], held within 1..999. CheckReport only
							// raises it, because it keeps the larger of this value and the one
							// derived from stateList[13].
							ap_.player.stateList[20] ++;
						}
						else
						{
							ap_.player.stateList[20] += 5;
						}
						if (ap_.player.stateList[20] > 999)
						{
							ap_.player.stateList[20] = 999;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BR) == true)
					{
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BR) < 50)
						{
							ap_.player.stateList[20] --;
						}
						else
						{
							ap_.player.stateList[20] -= 5;
						}
						if (ap_.player.stateList[20] < 1)
						{
							ap_.player.stateList[20] = 1;
						}
					}
				}

				// H HEAD
				if (df == 9)
				{
					// A/BR cycle the player's head through the head images, wrapping at both ends;
					// with 12 images, 11 + 1 becomes 0.
					ap_.player.headID_ = FocusPro(ap_.player.headID_, ap_.headImg_.GetImg().Length, 1);
					{
						// The player's on-screen Human gets the same id, so the change shows at
						// once.
						objects.Human playerHuman = ap_.GetPlayerHuman();
						playerHuman.headID_ = ap_.player.headID_;
					}
				}
				// H BODY
				if (df == 10)
				{
					// Row 10 cycles the body images the same way that row 9 cycles the heads.
					ap_.player.bodyID_ = FocusPro(ap_.player.bodyID_, ap_.bodyImg_.GetImg().Length, 1);
					{
						objects.Human playerHuman = ap_.GetPlayerHuman();
						playerHuman.bodyID_ = ap_.player.bodyID_;
					}
				}

				// COMIC SETTING
				if (df == 11 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Writing 0 into every entry is what this menu treats as unlocked; the toggle
					// at row 43 pairs 1 with the lock message.
					for (int loop = 0; loop < ap_.player.comicSetting_.Length; loop ++)
					{
						ap_.player.comicSetting_[loop] = 0;
					}
					// Each bulk change in this menu is reported through a CanvasEx dialog with an
					// empty title.
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "设定全部解放");
				}
				// COMIC THEME
				if (df == 12 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Rows 12 and 13 clear comicTheme_ and comicStage_ the same way; WorkStep
					// offers exactly the entries that are 0.
					for (int loop = 0; loop < ap_.player.comicTheme_.Length; loop ++)
					{
						ap_.player.comicTheme_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "主题全解放");
				}
				// COMIC STAGE
				if (df == 13 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.comicStage_.Length; loop ++)
					{
						ap_.player.comicStage_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "舞台全解放");
				}

				// H SKILL
				if (df == 14)
				{
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						// winFocus_[0] holds the value row 14 applies, kept in steps of 5 within
						// 5..800. From 0, A gives -5 and wraps to 800, and BR gives 5.
						winFocus_[0] -= 5;
						if (winFocus_[0] <= 0)
						{
							winFocus_[0] = 800;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BR) == true)
					{
						winFocus_[0] += 5;
						if (winFocus_[0] > 800)
						{
							winFocus_[0] = 5;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						// Index 0 of skillState is left alone, and every other entry gets the
						// chosen value.
						for (int loop = 0; loop < ap_.player.skillState.Length; loop ++)
						{
							if (loop != 0)//スタイル除く
							{
								ap_.player.skillState[loop] = winFocus_[0];
							}
						}
						mySystem.ui.CanvasEx.ShowDialog(string.Empty, "全能力变成" + winFocus_[0] + "");
					}
				}
				// OPEN PRIZE
				if (df == 15 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.openCompany_.Length; loop ++)
					{
						ap_.player.openCompany_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "出版社全解放");
				}
				if (df == 16 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.openTrophy_.Length; loop ++)
					{
						ap_.player.openTrophy_[loop] = 0;
					}
					// Besides the player's openTrophy_, the trophy flags of each publisher on the
					// player's current road are cleared.
					for (int pubIndex = 0; pubIndex < ap_.publishData_[ap_.player.myRoad_].Length; pubIndex ++)
					{
						for (int loop = 0;loop < ap_.publishData_[ap_.player.myRoad_][pubIndex].getTrophyFlag_.Length;loop ++)
						{
							ap_.publishData_[ap_.player.myRoad_][pubIndex].getTrophyFlag_[loop] = 0;
						}
					}

					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "获得了所有奖杯");
				}

				//FIT
				if (df == 17 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[17] == 0)
					{
						main.AppData.debugFlag[17] = 1;
					}
					else
					{
						main.AppData.debugFlag[17] = 0;
					}
				}

				//TOUCH REC
				if (df == 18 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[18] == 0)
					{
						main.AppData.debugFlag[18] = 1;
					}
					else
					{
						main.AppData.debugFlag[18] = 0;
					}
				}

				// SET LV
				if (df == 19)
				{
					// Rows 19, 20 and 21 each pick a level from 0 to 5 into their own winFocus_
					// slot (2, 3 and 4). BD applies the level and resets the matching creation
					// counts to 0.
					winFocus_[2] = FocusPro(winFocus_[2], 6, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						// Only the setting table of the player's road is changed; the theme and
						// stage tables below are not indexed by road.
						for (int loop = 0; loop < ap_.comSetting_[ap_.player.myRoad_].settingLv.Length; loop ++)
						{
							ap_.comSetting_[ap_.player.myRoad_].settingLv[loop] = winFocus_[2];
							ap_.comSetting_[ap_.player.myRoad_].settingCreateNum[loop] = 0;
						}
						mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有设定Lv变成" + winFocus_[2] + "");
					}
				}
				// THEME
				if (df == 20)
				{
					winFocus_[3] = FocusPro(winFocus_[3], 6, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						for (int loop = 0; loop < ap_.comTheme_.Length; loop ++)
						{
							ap_.comTheme_[loop].Lv = winFocus_[3];
							ap_.comTheme_[loop].createNum = 0;
						}
						mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有主题Lv变成" + winFocus_[3] + "");
					}
				}
				// STAGE
				if (df == 21)
				{
					winFocus_[4] = FocusPro(winFocus_[4], 6, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						for (int loop = 0; loop < ap_.comStage_.Length; loop ++)
						{
							ap_.comStage_[loop].Lv = winFocus_[4];
							ap_.comStage_[loop].createNum = 0;
						}
						mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有舞台Lv变成" + winFocus_[4] + "");
					}
				}

				// GO OUT OPEN
				if (df == 22 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.openGoOut_.Length; loop ++)
					{
						ap_.player.openGoOut_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "全部的外出地解放了");
				}

				// CONTINUE
				if (df == 23 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[23] == 0)
					{
						main.AppData.debugFlag[23] = 1;
					}
					else
					{
						main.AppData.debugFlag[23] = 0;
					}
				}

				// OPEN PLAN
				if (df == 24 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.openPlan_.Length; loop ++)
					{
						ap_.player.openPlan_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "全部的计划解放了");
				}

				//COMPLETE
				if (df == 25 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Rows 25 to 27 preview result windows through CreateEventWindow, whose kind
					// argument picks the title. Kind 3 with an image id also draws that trophy
					// image in DrawInfo.
					ap_.subEvent.InsertElementAt(CreateEventWindow(-1, 0, "成功了", "\n", 0, -1), 0);
				}

				//悲伤演出
				if (df == 26 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					ap_.subEvent.InsertElementAt(CreateEventWindow(-1, 1, "好悲伤", "\n", 2, -1), 0);
				}

				//开心演出
				if (df == 27 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// The image comes from the trophyList_ entry that AppData.Random(24) picks.
					ap_.subEvent.InsertElementAt(CreateEventWindow(-1, 3, "非常开心", "\n", 4, ap_.trophyList_[main.AppData.Random(24)].imgID_), 0);
				}
				//课题全解放
				if (df == 28 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.problemList.Length; loop ++)
					{
						// Each task counter rises by one. CheckProblem keeps or raises counters
						// and compares them with the goals on its next run.
						ap_.player.problemList[loop][0]++;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有的课题解放了");
				}
				//亲密度设定
				if (df == 29)
				{
					// Row 29 sets the confidence_ of each publisher on the road to a value from 0
					// to 5.
					winFocus_[5] = FocusPro(winFocus_[5], 6, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						for (int loop = 0; loop < ap_.publishData_[ap_.player.myRoad_].Length; loop ++)
						{
							ap_.publishData_[ap_.player.myRoad_][loop].confidence_ = winFocus_[5];
						}
						mySystem.ui.CanvasEx.ShowDialog(string.Empty, "全社的亲密度变为" + winFocus_[5] + "");
					}
				}
				//助手全解放
				if (df == 30 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.openAssi_.Length; loop ++)
					{
						ap_.player.openAssi_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有的助手解放了");
				}
				//DEBUG_MENU_GO_OUT_HOME
				if (df == 31 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// This row writes 0 into systemSettingInfo_[23]. The dialog reports the
					// speed-up as unlocked.
					ap_.systemSettingInfo_[23] = 0;
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "高速化解放了");
				}
				//连载计划
				if (df == 32 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[32] == 0)
					{
						main.AppData.debugFlag[32] = 1;
					}
					else
					{
						main.AppData.debugFlag[32] = 0;
					}
				}
				//获奖窗口
				if (df == 33)
				{
					// A or BR flips flag 33, which decides whether BD previews the grand-prize
					// text or the nomination text of CreateWinning. The preview uses the road's
					// first publisher and no comic.
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.A) == true ||
					    mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BR) == true)
					{
						if (main.AppData.debugFlag[33] == 0)
						{
							main.AppData.debugFlag[33] = 1;
						}
						else
						{
							main.AppData.debugFlag[33] = 0;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						ap_.subEvent.InsertElementAt(CreateWinning(-1, (main.AppData.debugFlag[33] == 1), null, ap_.publishData_[ap_.player.myRoad_][0]), 0);
					}
				}
				//搬家
				if (df == 34 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// The player moves to the next room of AppData.roomSet, wrapping at the end;
					// with 4 rooms, room 3 goes back to 0.
					ap_.player.stateList[11]  = (ap_.player.stateList[11] + 1) % main.AppData.roomSet.Length;
					{
						// The cast requires the running process to be a GameScene. MoveInit sets
						// up the new room, then each Human restarts its movement.
						form.GameScene gs = (form.GameScene) mySystem.ui.CanvasEx.GetExeProcess(gc_);
						gs.MoveInit(ap_.player.stateList[11]);

						for (int loop = 0; loop < ap_.human_.Size(); loop ++)
						{
							objects.Human human = (objects.Human) ap_.human_.ElementAt(loop);
							human.MoveStateInit();
							// The starts are staggered: the first human waits 5, the next 10, then
							// 15.
							human.moveWait_ = (loop + 1) * 5;
						}
					}

					mySystem.ui.CanvasEx.ShowDialog(string.Empty, ap_.player.stateList[11] + "房间搬入");
				}
				//体力回复
				if (df == 35 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					int[] prm = ap_.player.GetTotalParam();
					// Stamina is refilled to ten times the first total parameter, the same ceiling
					// ProUseItem caps at.
					ap_.player.physicalPoint_ = prm[0] * 10;
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "体力回复了");
				}
				//标志36
				if (df == 36 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[36] == 0)
					{
						main.AppData.debugFlag[36] = 1;
					}
					else
					{
						main.AppData.debugFlag[36] = 0;
					}
				}
				//评审信息
				if (df == 37 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[37] == 0)
					{
						main.AppData.debugFlag[37] = 1;
					}
					else
					{
						main.AppData.debugFlag[37] = 0;
					}
				}

				//玩家粉丝
				if (df == 38)
				{
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						// playerFan_ changes by one at a time and is held within 0..9999, the cap
						// ProInfo also applies when a fan window closes.
						ap_.player.playerFan_ ++;
						if (ap_.player.playerFan_ > 9999)
						{
							ap_.player.playerFan_ = 9999;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BR) == true)
					{
						ap_.player.playerFan_ --;
						if (ap_.player.playerFan_ < 0)
						{
							ap_.player.playerFan_ = 0;
						}
					}
				}
				//粉丝群最大
				if (df == 39 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int pubIndex = 0; pubIndex < ap_.publishData_[ap_.player.myRoad_].Length; pubIndex ++)
					{
						script.Publisher pb = ap_.publishData_[ap_.player.myRoad_][pubIndex];
						// The second value of each fan layer, for each publisher on the road,
						// becomes 999.
						for (int loop2 = 0; loop2 < pb.fanLayer_.Length; loop2 ++)
						{
							pb.fanLayer_[loop2][1] = 999;
						}
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "粉丝群达到最大");
				}
				//助手能力最大
				if (df == 40 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int assiIndex = 0; assiIndex < ap_.assiData_.Length; assiIndex ++)
					{
						script.AssistantData asd = ap_.assiData_[assiIndex];
						for (int loop2 = 0; loop2 < asd.param_.Length; loop2 ++)
						{
							// Each assistant parameter is raised to its maxParam entry.
							asd.param_[loop2] = asd.maxParam[loop2];
						}
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "助手的能力达到最大");
				}
				//器材能力最大
				if (df == 41 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int objIndex = 0; objIndex < ap_.objData_[2].Length; objIndex ++)
					{
						script.ObjectData od = ap_.objData_[2][objIndex];
						for (int loop2 = 0; loop2 < od.param.Length; loop2 ++)
						{
							// Only nonzero parameters are raised, to defPram plus the number of
							// level-up scripts, and the level becomes that number. defPram 3 with
							// 4 scripts gives 7 and level 4.
							if (od.param[loop2] != 0)
							{
								od.param[loop2] = od.defPram[loop2] + od.LvUpScr_.Length;
							}
						}
						od.Lv = od.LvUpScr_.Length;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "器材的能力达到最大");
				}
				//结局标志清除
				if (df == 42 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Flag 42 is written as 0 rather than toggled.
					main.AppData.debugFlag[42] = 0;
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "9点就将迎来结局");
				}
				//设定封锁
				if (df == 43)
				{
					// winFocus_[6] walks over the indices of comicSetting_. BD flips that entry
					// between 0 and 1 and names it from the road's settingName table.
					winFocus_[6] = FocusPro(winFocus_[6], ap_.player.comicSetting_.Length, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						string settingName = ap_.comSetting_[ap_.player.myRoad_].settingName[winFocus_[6]];
						if (ap_.player.comicSetting_[winFocus_[6]] == 0)
						{
							ap_.player.comicSetting_[winFocus_[6]] = 1;
							mySystem.ui.CanvasEx.ShowDialog(string.Empty, "" + settingName + "封锁了");
						}
						else
						{
							ap_.player.comicSetting_[winFocus_[6]] = 0;
							mySystem.ui.CanvasEx.ShowDialog(string.Empty, "" + settingName + "解禁了");
						}
					}
				}
			}

			// false keeps the debug window open for the next frame.
			return false;
		}

		// ウィンドウ種別. The types from 26 on have fixed values; the others take free values below 26.
		public const int TYPE_TALK = 1;
		public const int TYPE_DIALOG = 2;
		public const int TYPE_POPUP = 3;
		public const int TYPE_EVENT = 4;
		public const int TYPE_GET_EXP = 5;
		public const int TYPE_NEW_FIND = 6;
		public const int TYPE_WRITING_COMPLETE = 7;
		public const int TYPE_CALL_MENU = 8;
		public const int TYPE_DEBUG = 9;
		public const int TYPE_NET_RANK = 10;
		public const int TYPE_COMMODITY = 83;
		public const int TYPE_ASSISTANT = 85;
		public const int TYPE_WORK = 11;
		public const int TYPE_PROBLEM = 12;
		public const int TYPE_DEBUG_HUMAN_ANIME = 26;
		public const int TYPE_BIG_EVENT = 27;
		public const int TYPE_DETAILS = 28;
		public const int TYPE_TITLE = 29;
		public const int TYPE_PLAN = 30;
		public const int TYPE_GO_OUT_HOME = 31;
		public const int TYPE_GROW_ASSI = 32;
		public const int TYPE_USE_ITEM = 33;
		public const int TYPE_PARAM_UP = 34;
		public const int TYPE_FAN_LIST = 35;
		public const int TYPE_TROPHY = 36;
		public const int TYPE_REQUEST = 37;
		public const int TYPE_DEAD_LINE = 38;
		public const int TYPE_READ_ONE_RESULT = 39;
		public const int TYPE_MOVE = 40;
		public const int TYPE_NEXT_SERIAL = 41;
		public const int TYPE_SERIAL_BALLOON = 42;
		public const int TYPE_SALE_COMIC = 43;
		public const int TYPE_EXE_PLAN = 44;
		public const int TYPE_SERIAL_EVENT = 46;
		public const int TYPE_FIND_ASSI = 47;
		public const int TYPE_WINNING = 48;
		public const int TYPE_GET_STATE = 50;
		public const int TYPE_KNOW_EVENT = 52;
		public const int TYPE_PLAY_POINT = 53;
		public const int TYPE_COMIC_PARAM_INFO = 54;
		public const int TYPE_CHANGE_RHYTHM = 57;
		public const int TYPE_BRINGING = 58;
		public const int TYPE_EVALUATION = 59;
		public const int TYPE_AUTO_DENIAL = 60;
		public const int TYPE_CONFIDENCE_CHANGE = 61;
		public const int TYPE_RECIEVE_SERIAL = 62;
		public const int TYPE_FIRST_STAGE_THEME = 63;
		public const int TYPE_GENERAL_REPORT = 64;
		public const int TYPE_CIRCULATION = 65;
		public const int TYPE_DELIVERY = 66;
		public const int TYPE_AWARD_RACE = 67;
		public const int TYPE_PROBLEM_TRANS = 68;
		/// <summary>
		/// GROW_UP_COUNT_MAX and the display sizes are not window types. The dialog width 232 also
		/// sizes DrawList and its touch rows.
		/// </summary>
		public const int GROW_UP_COUNT_MAX = 80;
		public const int DISP_DIALOG_WITDH = 232;
		public const int DISP_DIALOG_HEIGHT = 128;
		public const int DISP_WINDOW_WITDH = 236;

		// 呼び出しメニューの項目.
		public const int CALL_MENU_CREATE = 0;
		public const int CALL_MENU_DELIVERY = 1;
		public const int CALL_MENU_BRINGING = 2;
		public const int CALL_MENU_DENIAL_ONE = 3;
		public const int CALL_MENU_DENIAL_SERIAL = 4;
		public const int CALL_MENU_ASSISTANT = 5;
		public const int CALL_MENU_MOVE = 6;
		public const int CALL_MENU_SLEEP = 7;
		public const int CALL_MENU_REST = 8;
		public const int CALL_MENU_PRIZE = 15;
		public const int CALL_MENU_NETRANK = 16;
		public const int CALL_MENU_DEBUG = 17;
		/// <summary>
		/// The array is indexed by CALL_MENU id, not by menu row. The blank entries fill ids 9 to
		/// 14, so PRIZE, NETRANK and DEBUG land on 15, 16 and 17; Draw maps winIdx_ through it.
		/// </summary>
		private static readonly string[] callMenuStr_ = {
			"创作漫画", "马上交稿", "自荐原稿", "读切委托的应对", "连载委托的应对", "助手", "搬家", "睡觉", "休息",
			"", "", "", "", "", "", "奖项状况", "排行榜", "调试",
		};

		/// <summary>
		/// There are 44 entries in 3 pages of 15. An entry's position is the df value DebugProcess
		/// tests, and DrawDebug prints it before the name.
		/// </summary>
		private static readonly string[] debugStr_ = {
			"标志0", "步行点显示", "人物动画", "提示窗口", "金钱", "可爱度", "粉丝数", "知识容量", "经验值", "主角的头",
			"主角的身体", "设定全解放", "主题全解放", "舞台全解放", "全能力设定", "出版社全解放", "获得全部奖杯", "标志17",
			"触摸记录", "设定Lv", "主题Lv", "舞台Lv", "外出地全解放", "标志23", "计划全解放", "成功演出", "悲伤演出",
			"开心演出", "课题全解放", "亲密度设定", "助手全解放", "高速化解放", "连载计划", "获奖窗口", "搬家", "体力回复",
			"标志36", "评审信息", "玩家粉丝", "粉丝群最大", "助手能力最大", "器材能力最大", "结局标志清除", "设定封锁",
		};
		// Debug rows whose value sits in winFocus_[k] (k = position in this list), and the flag toggles.
		private static readonly int[] debugSlot_ = { 14, 3, 19, 20, 21, 29, 43 };
		private static readonly int[] debugToggle_ = { 0, 1, 17, 18, 23, 32, 33, 36, 37 };
		/// <summary>
		/// The titles are indexed by CreateEventWindow's kind, 0 to 3.
		/// </summary>
		private static readonly string[] eventTitle_ = { "成功", "遗憾", "入手", "恭喜" };
		private static readonly string[] paramStr_ = { "画力", "故事", "角色", "个性", "人气" };
		/// <summary>
		/// These are the frames each of the four bringing steps lasts: 62 + 40 + 20 + 30 = 152
		/// frames before confirm is accepted.
		/// </summary>
		private static readonly int[] bringingTime_ = { 62, 40, 20, 30 };
		/// <summary>
		/// problemStr_ and problemGoal_ run parallel to the source array in CheckProblem. Task i's
		/// first goal is problemGoal_[i], and each step done doubles it.
		/// </summary>
		private static readonly string[] problemStr_ = { "完成漫画", "积累经验", "增加粉丝", "积攒金钱", "单行本销量", "获得奖杯" };
		private static readonly int[] problemGoal_ = { 1, 50, 10, 100, 10000, 1 };
		// Serial: days per chapter, reader-rank bands by judgment grade 1..4, the merchandising offer.
		private const int SERIAL_DEAD_LINE = 7;
		/// <summary>
		/// For grade g, the reader rank is rankTop_[g-1] plus AppData.Random(rankWidth_[g-1]).
		/// Grade 4 starts at rank 1 and grade 1 at rank 15, so a better grade gives a smaller rank
		/// number.
		/// </summary>
		private static readonly int[] rankTop_ = { 15, 9, 4, 1 };
		private static readonly int[] rankWidth_ = { 6, 6, 5, 3 };
		private const int COMMODITY_SERIAL_NUM = 5;
		/// <summary>
		/// CreateCommodity picks one of these at random and passes 11 plus its index as the
		/// window's sub-kind.
		/// </summary>
		private static readonly string[] commodityStr_ = { "周边商品", "动画化", "游戏化", "电视剧化" };
		// The Graphics of the draw in progress and the window drawing; the areas it registers are its own.
		private static Graphics touchG_;
		private static EventWindow touchOwner_;
		/// <summary>
		/// Holds the values of the touch areas this window registered during its last Draw. Each
		/// Draw clears it, and GetTouchValue searches it.
		/// </summary>
		private List<int> touchValue_ = new List<int>();

		private AppData ap_ = AppData.GetInstance();
		private Canvas gc_ = Canvas.GetInstance();
		private int winType_;
		private int winAfter_;
		private int winX_;
		/// <summary>
		/// A per-type step counter: the talk page, the plan milestone, the call-menu level or the
		/// work step.
		/// </summary>
		private int winExeNum_;
		/// <summary>
		/// Counts the frames shown; ProInfo uses it to close some windows after 60 frames.
		/// </summary>
		private int winCount_;
		/// <summary>
		/// Per-type choices. Slot 0 is the list or dialog focus that a touch tap sets; the other
		/// slots keep values such as the work picks or the debug settings.
		/// </summary>
		private int[] winFocus_ = new int[8];
		private string winTitle_ = string.Empty;
		private string[] winText_ = new string[0];
		/// <summary>
		/// int.MinValue means DrawTalk draws no portrait.
		/// </summary>
		private int winHead_ = int.MinValue;
		private int winBody_ = int.MinValue;
		/// <summary>
		/// A type-specific object: the balloon position, or the RoomObject whose item is used.
		/// </summary>
		private object winObj_;
		/// <summary>
		/// Maps list rows to real indices (menu ids, open plans, assistants), or holds extra data
		/// such as a trophy image id or the fan gain.
		/// </summary>
		private int[] winIdx_;
		/// <summary>
		/// A child window that its owner processes and draws. While it is set, AddTouchList
		/// registers no areas for the owner.
		/// </summary>
		public EventWindow dialog_;
		public SerialEvent seEvent_;
		public NetRank.RankSample netRank_;
		public int eventPayPrice_;
		/// <summary>
		/// 0 for the first choice (yes) and 1 for the second; ProDialog sets it on confirm.
		/// </summary>
		public int dialogPushState;
		private bool refreshBackImgFlag_;
		private Counter blinkCount_ = new Counter(8);
		/// <summary>
		/// The debug page, 0 to 2, and the row on it, 0 to 14.
		/// </summary>
		private int debugPageFocus_;
		private int debugFocus_;
		private Vector deadLineStock_ = new Vector();
		private Publisher deadLinePub_;
		private int deadLineDontPassCount_;
		private bool deliveryFlag_;
		private Publisher resultPub_;
		private Publisher winPub_;
		private Comic winCom_;
		private int readOneResult_;
		private int readOneResultPay_;
		private int readOneResultExp_;
		private int readOneResultType_;
		private int moveBlackCount_;
		private string moverName_;
		private int bringingStep_;
		private int bringingCount_;
		private int[] bringingComment_;
		private int denialType;
		private int confidenceChangeType;
		private int confidenceChangeCount_;
		private Vector growUpStar_;
		private int[] oldSerialParam_;
		private Counter winBlinkCount_;
		private int stageThemeType;
		private int stageThemeIndex;
		private int stageThemePoint;
		private int stageThemeCount_;
		private int generalReportType;
		private int[] generalReportVal_;
		private int generalReportCount_;
		private int circulationCount_;
		private int[] circulationValue_;
		private int problemTransPoint_;
		private int problemTransCount_;

		/**
		 * @param type ウィンドウ種別 (TYPE_*)
		 * @param after 後処理 (always -1)
		 * @param x sub-kind of a window (the dialog type, the event kind, the use-item mode)
		 */
		public EventWindow(int type, int after, int x)
		{
			// Every other field keeps its initializer; the factories fill texts and indices
			// through object initializers after the constructor runs.
			winType_ = type;
			winAfter_ = after;
			winX_ = x;
		}

		public int GetWindowType()
		{
			return winType_;
		}

		/** 1フレームの処理. true = the window is finished. */
		public bool Process()
		{
			// For every type but the net-rank screen, the soft labels are blanked each frame
			// before the handler runs, and the handler may set its own.
			if (winType_ != TYPE_NET_RANK)
			{
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			}
			switch (winType_)
			{
				case TYPE_DEBUG: return DebugProcess();
				case TYPE_DEAD_LINE: return ProDeadLine();
				case TYPE_READ_ONE_RESULT: return ProReadOneResult();
				case TYPE_MOVE: return ProMove();
				case TYPE_BRINGING: return ProBringing();
				case TYPE_EVALUATION: return ProEvaluation();
				case TYPE_AUTO_DENIAL: return ProAutoDenial();
				case TYPE_CONFIDENCE_CHANGE: return ProConfidenceChange();
				case TYPE_RECIEVE_SERIAL: return ProRecieveSerial();
				case TYPE_FIRST_STAGE_THEME: return ProFirstStageTheme();
				case TYPE_GENERAL_REPORT: return ProGeneralReport();
				case TYPE_CIRCULATION: return ProCirculation();
				case TYPE_DELIVERY: return ProDelivery();
				case TYPE_AWARD_RACE: return ProAwardRace();
				case TYPE_PROBLEM_TRANS: return ProProblemTrans();
				// A talk window advances one page per BD press and finishes on the press after its
				// last page. With 3 pages, presses 1 and 2 show pages 2 and 3, and press 3 makes
				// winExeNum_ 3 >= 3. The && keeps the counter still on frames without a press.
				case TYPE_TALK: return CanvasEx.GetKeyD(gc_, VPad.BD) && ++winExeNum_ >= winText_.Length;
				case TYPE_DIALOG: return ProDialog();
				case TYPE_USE_ITEM: return ProUseItem();
				case TYPE_WRITING_COMPLETE: return ProWritingComplete();
				case TYPE_PLAN: return ProPlan();
				case TYPE_CALL_MENU: return ProCallMenu();
				case TYPE_NET_RANK: return ProNetRank();
				case TYPE_SERIAL_EVENT: return ProSerialEvent();
				case TYPE_WORK: return ProWork();
				case TYPE_DEBUG_HUMAN_ANIME: return ProDebugHumanAnime();
				case TYPE_COMMODITY: return ProCommodity();
				// The three assistant types share one handler, which branches on winType_ and
				// winX_.
				case TYPE_ASSISTANT: case TYPE_GROW_ASSI: case TYPE_FIND_ASSI: return ProAssistant();
			}
			// Any type not listed above is a text window that ProInfo closes; this includes
			// pop-ups, events, experience, finds, tasks, toasts and balloons.
			return ProInfo();
		}

		public void Draw(Graphics g)
		{
			// The Graphics is kept for AddTouchList. The previous owner is saved, so that a nested
			// Draw, such as a dialog_ drawn by its owner, can restore it on return.
			touchG_ = g;
			EventWindow owner = touchOwner_;
			touchOwner_ = this;
			// SetTouchValue accepts only areas from this window's latest draw.
			touchValue_.Clear();
			switch (winType_)
			{
				case TYPE_DEBUG: DrawDebug(g); break;
				case TYPE_DEAD_LINE: DrawDeadLine(g); break;
				case TYPE_READ_ONE_RESULT: DrawReadOneResult(g); break;
				case TYPE_MOVE: DrawMove(g); break;
				case TYPE_BRINGING: DrawBringing(g); break;
				case TYPE_EVALUATION: DrawEvaluation(g); break;
				case TYPE_AUTO_DENIAL: DrawAutoDenial(g); break;
				case TYPE_CONFIDENCE_CHANGE: DrawConfidenceChange(g); break;
				case TYPE_RECIEVE_SERIAL: DrawRecieveSerial(g); break;
				case TYPE_FIRST_STAGE_THEME: DrawFirstStageTheme(g); break;
				case TYPE_GENERAL_REPORT: DrawGeneralReport(g); break;
				case TYPE_CIRCULATION: DrawCirculation(g); break;
				case TYPE_DELIVERY: DrawDelivery(g); break;
				case TYPE_AWARD_RACE: DrawAwardRace(g); break;
				case TYPE_PROBLEM_TRANS: DrawProblemTrans(g); break;
				case TYPE_TALK: case TYPE_POPUP: DrawTalk(g); break;
				case TYPE_DIALOG: DrawDialog(g, winText_, winX_, winFocus_[0]); break;
				// For item use, only the yes/no dialog is drawn.
				case TYPE_USE_ITEM: dialog_.Draw(g); break;
				case TYPE_WRITING_COMPLETE:
					// Until the yes answer, the completion dialog is shown; after it, the magazine
					// list.
					if (dialog_ != null) dialog_.Draw(g); else DrawList(g, "投稿到哪本杂志？", MagazineNames());
					break;
				case TYPE_PLAN: DrawPlan(g); break;
				case TYPE_CALL_MENU:
					// Level 0 lists the menu entries by id through callMenuStr_, and level 1 lists
					// the magazines on the road.
					DrawList(g, winExeNum_ == 0 ? "菜单" : "选择出版社", winExeNum_ == 0 ? Array.ConvertAll(winIdx_, i => callMenuStr_[i]) : MagazineNames());
					break;
				case TYPE_NET_RANK: netRank_.Draw(g); break;
				case TYPE_SERIAL_EVENT:
					// Only the first queued window of the fixed event is drawn, matching
					// ProSerialEvent.
					if (seEvent_.scrWindow_.Size() > 0) ((EventWindow)seEvent_.scrWindow_.FirstElement()).Draw(g);
					break;
				case TYPE_DEBUG_HUMAN_ANIME: DrawDebugHumanAnime(g); break;
				case TYPE_COMMODITY: DrawCommodityDialog(g, winText_, winFocus_[0], eventPayPrice_, winX_); break;
				case TYPE_ASSISTANT: case TYPE_GROW_ASSI: case TYPE_FIND_ASSI: DrawAssistant(g); break;
				case TYPE_WORK: DrawWork(g); break;
				case TYPE_BIG_EVENT: case TYPE_SERIAL_BALLOON: DrawToast(g); break;
				default: DrawInfo(g); break;
			}
			// Draws through AppData.DrawWindow leave the global offset at the window's origin.
			GraphicsEx.SetOffsetPos(0, 0);
			touchOwner_ = owner;
		}

		/** The value of the area of that kind (high 16 bits) and index this window drew last, or -1. */
		public int GetTouchValue(int type, int index)
		{
			// A value matches when its high 16 bits equal those of type and its low 16 bits equal
			// index. Type 0x30000 with index 2 matches 0x30002, the value DrawList registers for
			// its third row.
			foreach (int v in touchValue_)
			{
				if (((v ^ type) & unchecked((int)0xFFFF0000)) == 0 && (v & 0xFFFF) == index)
				{
					return v;
				}
			}
			return -1;
		}

		/** A tap on one of its areas: kind 1 presses the key of bit index, a button (kind 3) takes the focus and confirms, any other confirms. */
		public void SetTouchValue(int type, int index)
		{
			// A tap on an area this window did not register in its last draw is ignored.
			if (GetTouchValue(type, index) == -1)
			{
				return;
			}
			// Kind 3 moves the focus to the tapped row before confirming. Kind 1 clicks the key
			// whose bit is index, so index 4 clicks 1 << 4 = 16. Every other kind clicks BD.
			int kind = type >> 16;
			if (kind == 3)
			{
				winFocus_[0] = index;
			}
			gc_.KeyClick(kind == 1 ? 1 << index : VPad.BD);
		}

		/** Moves a focus over [0, count) with LEFT/RIGHT (mode 2: UP/DOWN), wrapping. */
		private int FocusPro(int focus, int count, int mode)
		{
			// An empty range has no valid focus, so 0 is returned rather than taking a modulo by
			// zero.
			if (count <= 0)
			{
				return 0;
			}
			// Mode 2 uses BL/BU; every other mode uses A/BR.
			if (CanvasEx.GetKeyDtoA(gc_, mode == 2 ? VPad.BL : VPad.A)) focus--;
			if (CanvasEx.GetKeyDtoA(gc_, mode == 2 ? VPad.BU : VPad.BR)) focus++;
			// The focus wraps both ways, even from values far out of range: focus -1 with count 6
			// gives (-1 + 6) % 6 = 5, and focus 6 gives 0.
			return (focus % count + count) % count;
		}

		/** Vertical list: the chosen index on confirm, -2 on back, otherwise -1. */
		private int ProList(int count)
		{
			// Back is tested before the focus moves, so it wins over the other keys pressed in the
			// same frame.
			if (CanvasEx.GetKeyD(gc_, VPad.VC))
			{
				return -2;
			}
			winFocus_[0] = FocusPro(winFocus_[0], count, 2);
			return CanvasEx.GetKeyD(gc_, VPad.BD) ? winFocus_[0] : -1;
		}

		private void DrawList(Graphics g, string title, string[] row)
		{
			// The window grows 16 pixels per row, so 5 rows make it 36 + 80 = 116 pixels high.
			AppData.DrawWindow(g, 0, title, DISP_DIALOG_WITDH, 36 + row.Length * 16, 1, null, true, false);
			for (int i = 0; i < row.Length; i++)
			{
				g.SetColor(i == winFocus_[0] ? GraphicsEx.DEFAULT_COLOR_BLUE : GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, (i == winFocus_[0] ? "▶" : "　") + row[i], 16, 36 + i * 16);
				// Each row's tap area starts 12 pixels above its text and is tagged kind 3 with
				// the row as index, so a tap selects and confirms that row through SetTouchValue.
				AddTouchListEx(3, 8, 24 + i * 16, DISP_DIALOG_WITDH - 16, 16, 0x30000 | i, null);
			}
		}

		/** Registers a touch area in draw-offset coordinates. */
		public static void AddTouchListEx(int mode, int x, int y, int w, int h, int value, TouchOption opt)
		{
			// Adding the current draw offset turns window-relative positions into the screen
			// positions GameView receives.
			AddTouchList(mode, x + GraphicsEx.getDrawOffsetPosX(), y + GraphicsEx.getDrawOffsetPosY(), w, h, value, opt);
		}

		/**
		 * Registers a touch area in screen coordinates; a value without kind bits gets the mode as its kind.
		 * While a window's dialog is open only the dialog's areas are registered.
		 */
		public static void AddTouchList(int mode, int x, int y, int w, int h, int value, TouchOption opt)
		{
			// A window with an open dialog registers none of its own areas. The dialog's draw runs
			// with the dialog as owner, and a dialog with no child of its own registers its areas
			// normally.
			if (touchOwner_?.dialog_ != null)
			{
				return;
			}
			// A mode of 2 with a value of 0 gives 0x20000. A value that already has high bits,
			// such as 0x30001, keeps them whatever the mode is.
			value = (value >> 16) == 0 ? value | mode << 16 : value;
			GameView.AddTouch(touchG_, mode, x, y, w, h, value, opt);
			// Outside any Draw the owner is null, so the area still goes to GameView but is
			// recorded on no window.
			touchOwner_?.touchValue_.Add(value);
		}

		/** An 80-pixel choice button whose text baseline is y. */
		public static void DrawGeneralBottom(Graphics g, int x, int y, string str, bool focus)
		{
			g.SetColor(focus ? Graphics.GetColorOfRGB(255, 160, 64) : Graphics.GetColorOfRGB(210, 210, 210));
			// The box spans y - 21 to y + 3, so the text baseline y lies near its bottom edge.
			GraphicsEx.FillRectEx(g, x, y - 21, 80, 24);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, str, x, y, 80, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
		}

		/** One button centred in the width w; a tap on it confirms. */
		public static void DrawWindowBottom(Graphics g, int w, int y, string str, bool focus, int a, int b, int c)
		{
			// The 80-pixel box is centred, so for a width of 236 it starts at x 78. The tap area
			// covers the same box and is tagged kind 3 with index 0, so a tap sets focus 0 and
			// confirms.
			DrawGeneralBottom(g, w / 2 - 40, y, str, focus);
			AddTouchListEx(3, w / 2 - 40, y - 21, 80, 24, 0x30000, null);
		}

		/** The parameters of a comic (×100 values shown /100). */
		private void DrawComicState(Graphics g, Comic com, int mode, int w, int h, bool flag)
		{
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			// The loop stops at the shorter of the parameter array and the five labels. Labels
			// alternate between two columns 100 pixels apart, 20 pixels per row, and a stored 4560
			// shows as 45.
			for (int i = 0; i < com.param_.Length && i < paramStr_.Length; i++)
			{
				GraphicsEx.DrawStringEx(g, paramStr_[i], 30 + i % 2 * 100, 96 + i / 2 * 20);
				GraphicsEx.DrawAnchorString(g, string.Empty + com.param_[i] / 100, 110 + i % 2 * 100, 96 + i / 2 * 20, 4);
			}
		}

		private static EventWindow Info(int type, int after, string title, params string[] text)
		{
			// Builds a text window for ProInfo, with sub-kind 0 and the lines as given.
			return new EventWindow(type, after, 0) { winTitle_ = title, winText_ = text };
		}

		/** Text windows: confirm closes; pop-ups, toasts and balloons also close by themselves. */
		private bool ProInfo()
		{
			// The count is 1 on the first frame, so the self-closing types close on frame 61.
			winCount_++;
			bool timeUp = (winType_ == TYPE_POPUP || winType_ == TYPE_BIG_EVENT || winType_ == TYPE_SERIAL_BALLOON) && winCount_ > 60;
			if (!timeUp && !CanvasEx.GetKeyD(gc_, VPad.BD))
			{
				return false;
			}
			// Fan gains apply only when the window closes, capped at 9999.
			if (winType_ == TYPE_FAN_LIST)
			{
				ap_.player.playerFan_ = Math.Min(ap_.player.playerFan_ + winIdx_[0], 9999);
			}
			if (winType_ == TYPE_KNOW_EVENT)
			{
				// The next-serial window goes first in the queue, so the chapter starts right
				// after the knowledge effect is shown.
				ap_.subEvent.InsertElementAt(CreateNextSerial(-1), 0);
			}
			if (winType_ == TYPE_NEXT_SERIAL)
			{
				// The chapter change happens on close, after the player has seen a message built
				// from the state before it.
				StartNextChapter();
			}
			return true;
		}

		/**
		 * 次の話の開始: the received chapter gets its reader rank; then the serial ends after its final
		 * chapter, or the next chapter starts (knowledge effect, drawing again, weekly deadline).
		 */
		private void StartNextChapter()
		{
			Player p = ap_.player;
			Comic com = ap_.GetComic(p.serialIndex_);
			Publisher pub = ap_.publishData_[p.myRoad_][p.requestIndex_];
			// After a skipped issue the chapter already has its rank.
			if (com.rankHistory.Size() < com.serialNum_)
			{
				ChapterRank(com, pub);
			}
			// Ranking runs before this test, so the final chapter is ranked and paid too. Serial
			// state 2 marks the final chapter: the comic gets state 14, and the serial, the
			// request and the deadline are cleared.
			if (com.serialState_ == 2)
			{
				com.comicState_ = 14;
				p.serialIndex_ = int.MinValue;
				p.createType_ = 0;
				p.requestState_[p.requestIndex_] = 0;
				pub.deadLine_ = 0;
				return;
			}
			// eff is int.MinValue when no knowledge effect applies, and then each parameter of the
			// new chapter starts at 0.
			int eff = KnowEffectOf(com);
			int[] history = com.knowEffectHistory_;
			// The history slides left by one and the newest effect goes last, so [a, b, c] becomes
			// [b, c, eff].
			Array.Copy(history, 1, history, 0, history.Length - 1);
			history[history.Length - 1] = eff;
			com.serialNum_++;
			for (int i = 0; i < com.param_.Length; i++)
			{
				com.param_[i] = eff == int.MinValue ? 0 : ap_.knowEffect_[eff].addParam_[i];
			}
			// With maxSerialNum_ 10, reaching chapter 10 sets state 2, so the close after that
			// chapter ends the serial.
			com.serialState_ = com.serialNum_ == pub.maxSerialNum_ ? 2 : 0;
			com.createNowPeriod_ = 0;
			com.createEndFlag_ = 1;
			com.coledRate_ = 0;
			p.createType_ = 2;
			p.actionState[1] = 0;
			// The new chapter gets the fixed 7-day deadline with no extension.
			pub.deadLine_ = SERIAL_DEAD_LINE;
			pub.deadLinePlus_ = 0;
		}

		/** The first knowledge effect that applies to the comic's new chapter, or int.MinValue. */
		private static int KnowEffectOf(Comic com)
		{
			KnowEffect[] list = AppData.GetInstance().knowEffect_;
			for (int j = 0; j < list.Length; j++)
			{
				// When several effects apply, their order in knowEffect_ decides, and the lowest
				// index wins.
				if (list[j].CheckExEffect(com))
				{
					return j;
				}
			}
			return int.MinValue;
		}

		/**
		 * 読者ランキング of the received chapter (by the grade the publisher's judgment gives it), shown
		 * with its fee (fee unit × grade, growing with the print run from 30万部); a top rank raises the
		 * print run, and the offer's chapter count brings the merchandising offer.
		 */
		private void ChapterRank(Comic com, Publisher pub)
		{
			// The judgment's first value is clamped to 1..4 so it can index rankTop_ and
			// rankWidth_.
			int grade = AppData.Clamp(pub.GetPointJudgment(4, pub.ColComicPoint(com, false), com)[0], 1, 4);
			int rank = rankTop_[grade - 1] + AppData.Random(rankWidth_[grade - 1]);
			com.rankHistory.AddElement(new int[] { rank });
			List<EventWindow> next = new List<EventWindow>();
			// This is integer arithmetic: payDef_ 10, grade 3 and circulation_ 30 give 10 * 3 * 30
			// / 30 = 30, and a circulation of 45 gives 45.
			int pay = pub.payDef_ * grade * pub.circulation_ / 30;
			EventWindow fee = CreateEventWindow(-1, 2, "第" + com.serialNum_ + "话 读者排名" + rank + "位\n原稿费" + pay + "万円入手", "\n", -1, -1);
			fee.eventPayPrice_ = pay;
			// The fee is added to eventAfterAddMoney_ here, not when the window closes; the window
			// only displays it through eventPayPrice_.
			ap_.eventAfterAddMoney_ += pay;
			next.Add(fee);
			if (rank <= 3)
			{
				int old = pub.circulation_;
				// Rank 1 adds 15 to the print run, rank 2 adds 10 and rank 3 adds 5.
				pub.circulation_ += (4 - rank) * 5;
				next.Add(CreateCirculation(-1, pub, new int[] { old, pub.circulation_ }));
			}
			// The size equals 5 exactly once, so only the fifth ranked chapter brings the offer.
			if (com.rankHistory.Size() == COMMODITY_SERIAL_NUM)
			{
				next.Add(CreateCommodity(-1, com));
			}
			// Inserting from last to first at index 0 leaves the fee window first, then the
			// print-run window, then the offer, all ahead of the windows queued before them.
			for (int i = next.Count - 1; i >= 0; i--)
			{
				ap_.subEvent.InsertElementAt(next[i], 0);
			}
		}

		/** 商品化: a merchandising offer; accepting pays its fee (credited when the queue is done). */
		public static EventWindow CreateCommodity(int after, Comic com)
		{
			int kind = AppData.Random(commodityStr_.Length);
			EventWindow e = new EventWindow(TYPE_COMMODITY, after, 11 + kind);
			e.winText_ = new string[] { "「" + com.name_ + "」的", commodityStr_[kind] + "企划来了！" };
			// The price is 100 plus one per thousand copies sold, capped at 9999, so 250000 copies
			// give 350.
			e.eventPayPrice_ = (int)Math.Min(9999, 100 + com.comicSaleAllNum_ / 1000);
			return e;
		}

		private bool ProCommodity()
		{
			// Focus 0 accepts and 1 declines; A/BR move between them.
			winFocus_[0] = FocusPro(winFocus_[0], 2, 0);
			if (!CanvasEx.GetKeyD(gc_, VPad.BD))
			{
				return false;
			}
			if (winFocus_[0] == 0)
			{
				ap_.eventAfterAddMoney_ += eventPayPrice_;
			}
			return true;
		}

		private void DrawInfo(Graphics g)
		{
			if (winText_.Length <= 4)
			{
				DrawExDialog(g, winTitle_, winText_, "明白");
			}
			else
			{
				AppData.DrawWindow(g, -1, winTitle_, DISP_WINDOW_WITDH, 218, 1, null, true, false);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				for (int i = 0; i < winText_.Length; i++)
				{
					GraphicsEx.DrawStringEx(g, winText_[i], 16, 44 + i * 16);
				}
				DrawWindowBottom(g, DISP_WINDOW_WITDH, 204, "明白", true, -1, -1, -1);
			}
			// Only event and trophy windows with sub-kind 3 carry an image id in winIdx_[0], and
			// -1 means no image. The type test comes first, so other windows, whose winIdx_ may be
			// null, never reach the index.
			if ((winType_ == TYPE_EVENT || winType_ == TYPE_TROPHY) && winX_ == 3 && winIdx_[0] >= 0)
			{
				GraphicsEx.DrawImageEx(g, ap_.trophyImg_.GetImg(winIdx_[0]), 96, 30);
			}
			// Registers a zero-sized kind-2 area with the value 0x20000. When SetTouchValue gets
			// it, kind 2 clicks BD, which closes the window through ProInfo.
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}

		private void DrawTalk(Graphics g)
		{
			AppData.DrawWindow(g, 0, winTitle_, DISP_DIALOG_WITDH, DISP_DIALOG_HEIGHT, 1, null, true, false);
			int x = 14;
			if (winHead_ != int.MinValue)
			{
				// With a portrait, the text starts at x 52 instead of 14.
				Human.DrawHuman(g, 0, winHead_, winBody_, 14, 36);
				x = 52;
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			// After the confirm on the last page, winExeNum_ equals the page count, so Math.Min
			// keeps the last page on screen.
			string[] line = winText_[Math.Min(winExeNum_, winText_.Length - 1)].Split('\n');
			for (int i = 0; i < line.Length; i++)
			{
				GraphicsEx.DrawStringEx(g, line[i], x, 40 + i * 16);
			}
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}

		private void DrawToast(Graphics g)
		{
			if (winType_ == TYPE_SERIAL_BALLOON)
			{
				// The balloon position is stored ×4096 and read on every draw. x 409600 puts the
				// text at 100 + 12 = 112, in the main camera's space.
				Vector2D p = (Vector2D)winObj_;
				GraphicsEx.SetCamera(ap_.mainCamera_);
				GraphicsEx.UseCamera();
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, winText_[0], p.x / 4096 + 12, p.y / 4096 - 8, 2);
				GraphicsEx.UnuseCamera();
			}
			else
			{
				// A toast is a yellow band from y 24 to 60, with the title and the first line
				// centred at x 120.
				g.SetColor(Graphics.GetColorOfRGB(255, 237, 36));
				GraphicsEx.FillRectEx(g, 0, 24, 240, 36);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, winTitle_, 120, 40, 2);
				GraphicsEx.DrawAnchorString(g, winText_[0], 120, 56, 2);
			}
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}

		/**
		 * 会話ウィンドウ. Each line is a page and "\@" inside a line breaks it into more pages; a
		 * head of int.MinValue draws no portrait.
		 */
		public static EventWindow CreateTalkWindow(int after, int headID, int bodyID, string name, string[] list, string extra = "")
		{
			// The lines are joined with the backslash-@ marker and split on it again, dropping
			// empty pieces. The list { a\@b, c } gives the three pages a, b and c.
			string[] page = string.Join("\\@", list).Split("\\@", StringSplitOptions.RemoveEmptyEntries);
			// A list with no text still gets one empty page, so DrawTalk always has a page to
			// index.
			return new EventWindow(TYPE_TALK, after, 0) {
				winHead_ = headID, winBody_ = bodyID, winTitle_ = name,
				winText_ = page.Length > 0 ? page : new string[] { string.Empty } };
		}

		/** 短いポップアップ (closes on confirm or after 60 frames). */
		public static EventWindow CreatePopUpMessage(int after, int headID, int bodyID, string message, int a = 0, int b = 0)
		{
			return new EventWindow(TYPE_POPUP, after, 0) { winHead_ = headID, winBody_ = bodyID, winText_ = new string[] { message } };
		}

		/** メッセージ: type 0 one "明白" button, type 1 yes/no (dialogPushState 0 yes, 1 no). */
		public static EventWindow CreateDialogWindow(int after, string text, int type)
		{
			// Each text line becomes a dialog line, and winX_ keeps the dialog type that ProDialog
			// reads.
			return new EventWindow(TYPE_DIALOG, after, type) { winText_ = text.Split('\n') };
		}

		private bool ProDialog()
		{
			// Only a yes/no dialog moves the focus, between 0 and 1 with A/BR. A one-button dialog
			// reports the focus it has, which stays 0 unless a tap sets it.
			if (winX_ == 1)
			{
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
			}
			if (!CanvasEx.GetKeyD(gc_, VPad.BD))
			{
				return false;
			}
			dialogPushState = winFocus_[0];
			return true;
		}

		/** 結果表示: kind 0 success, 1 sad, 2 money received (the caller sets eventPayPrice_), 3 happy with a trophy image. */
		public static EventWindow CreateEventWindow(int after, int kind, string message, string separator, int effect, int imgID)
		{
			// kind indexes eventTitle_, so it must be 0..3. The message is split on separator,
			// which is a newline at each call in this class.
			EventWindow e = Info(TYPE_EVENT, after, eventTitle_[kind], message.Split(separator));
			e.winX_ = kind;
			// DrawInfo reads the image id only for kind 3, and only when it is not negative.
			e.winIdx_ = new int[] { imgID };
			return e;
		}

		/** 経験値入手 (the caller adds the experience itself). */
		public static EventWindow CreateGetExp(int after, int exp, string message)
		{
			// A non-empty message from the caller becomes a second line.
			return message.Length == 0 ? Info(TYPE_GET_EXP, after, "经验值入手", "经验值 +" + exp)
				: Info(TYPE_GET_EXP, after, "经验值入手", "经验值 +" + exp, message);
		}

		/** 入手: opens the rewards RankData.GetList put into the list (target 0 settings, 1 themes, 2 stages). */
		public static EventWindow CreateGetState(int after, int target, Vector list)
		{
			AppData ap = AppData.GetInstance();
			string[] lines = new string[list.Size()];
			for (int i = 0; i < lines.Length; i++)
			{
				int k = (int)list.ElementAt(i);
				// Each reward is unlocked when the window is built, not when it closes.
				RankData.GetLock(ap.player, target)[k] = 0;
				// target picks both the label and the name table: 0 the road's setting names, 1
				// the themes, 2 the stages.
				lines[i] = new string[] { "设定", "主题", "舞台" }[target] + "「" + (target == 0 ? ap.comSetting_[ap.player.myRoad_].settingName[k]
					: (target == 1 ? ap.comTheme_ : ap.comStage_)[k].name) + "」";
			}
			return Info(TYPE_GET_STATE, after, "可以使用新的题材了", lines);
		}

		/** トロフィー入手. */
		public static EventWindow CreateTrophy(int after, int index)
		{
			AppData ap = AppData.GetInstance();
			Trophy t = ap.trophyList_[index];
			string mag = string.Empty;
			foreach (Publisher[] road in ap.publishData_)
			{
				foreach (Publisher p in road)
				{
					// Scans every publisher on every road. The last one whose ID equals the
					// trophy's company gives the magazine name, and the name stays empty when none
					// matches.
					mag = p.ID == t.getCompany_ ? p.magazineName : mag;
				}
			}
			// index % 3 picks one of the three prize names, so index 7 gives the second one.
			EventWindow e = Info(TYPE_TROPHY, after, "奖杯入手", mag + " " + new string[] { "新人大奖", "佳作奖", "最终候选奖" }[index % 3],
				t.getYear_ + "年" + t.getMonth_ + "月" + t.getDate_ + "日");
			e.winX_ = 3;
			e.winIdx_ = new int[] { t.imgID_ };
			return e;
		}

		/** 新発見: elements are int[]{ Trophy.effectScr_ }, each the plan it opens. */
		public static EventWindow CreateNewFind(int after, Vector effects)
		{
			AppData ap = AppData.GetInstance();
			string[] lines = new string[effects.Size() + 1];
			lines[0] = "发现了新的计划！";
			for (int i = 0; i < effects.Size(); i++)
			{
				int k = ((int[])effects.ElementAt(i))[0];
				// Each found plan is opened when the window is built.
				ap.player.openPlan_[k] = 0;
				lines[i + 1] = "「" + ap.planData_[k].name + "」";
			}
			return Info(TYPE_NEW_FIND, after, "新发现", lines);
		}

		/** ファン増加: add[0] is the total gained, added to the player's fans on close. */
		public static EventWindow CreateFunList(int after, Publisher pub, int[] add)
		{
			EventWindow e = Info(TYPE_FAN_LIST, after, pub.magazineName + "的粉丝", "粉丝增加了" + add[0] + "人！");
			// winIdx_ keeps the whole add array, and ProInfo adds add[0] when the window closes.
			e.winIdx_ = add;
			return e;
		}

		/** 知識効果の発動 for the next chapter; the chapter starts after it. */
		public static EventWindow CreateKnowEvent(int after, Comic com)
		{
			// The effect shown is the first match from KnowEffectOf. StartNextChapter applies the
			// same one when the next-serial window, queued on this window's close, is itself
			// closed.
			KnowEffect k = AppData.GetInstance().knowEffect_[KnowEffectOf(com)];
			return Info(TYPE_KNOW_EVENT, after, "知识效果", "「" + com.name_ + "」", "「" + k.name_ + "」发挥了效果！", "下一话的起点提升了。");
		}

		/** 次の話の開始. */
		public static EventWindow CreateNextSerial(int after)
		{
			AppData ap = AppData.GetInstance();
			Comic com = ap.GetComic(ap.player.serialIndex_);
			// Serial state 2 means the chapter just finished was the last. Otherwise the text
			// names chapter serialNum_ + 1 and the 7-day deadline.
			if (com.serialState_ == 2)
			{
				return Info(TYPE_NEXT_SERIAL, after, "连载", "「" + com.name_ + "」", "连载完结了！");
			}
			return Info(TYPE_NEXT_SERIAL, after, "连载", "「" + com.name_ + "」", "第" + (com.serialNum_ + 1) + "话开始创作！", "截稿日是" + SERIAL_DEAD_LINE + "天后。");
		}

		/** 漫画パラメータの説明. */
		public static EventWindow CreateComicParamInfo(int after)
		{
			return Info(TYPE_COMIC_PARAM_INFO, after, "漫画的参数", "画力・故事・角色・个性", "会在创作中逐渐提升。", "人气在完成时决定。");
		}

		/** 大賞 (grandPrize) or nomination. */
		public static EventWindow CreateWinning(int after, bool grandPrize, Comic com, Publisher pub)
		{
			// With a null comic, the second line shows the magazine name.
			return Info(TYPE_WINNING, after, pub.name + " 大奖", com == null ? pub.magazineName : "「" + com.name_ + "」",
				grandPrize ? "获得了大奖！恭喜您。" : "被提名为候补作品了！");
		}

		/** プレイポイントの内訳. */
		public static EventWindow CreatePlayPoint(int after, int[] point, string title)
		{
			string[] lines = new string[point.Length + 1];
			// The total is summed in long; points {10, 20} give lines for 10P and 20P and a total
			// of 30P.
			long sum = 0;
			for (int i = 0; i < point.Length; i++)
			{
				lines[i] = "项目" + (i + 1) + "  " + point[i] + "P";
				sum += point[i];
			}
			lines[point.Length] = "合计  " + sum + "P";
			return Info(TYPE_PLAY_POINT, after, title, lines);
		}

		/** トースト (kind 0/1) with an optional title and text. */
		public static EventWindow CreateBigEvent(int after, int type, string title, string text)
		{
			// A null title or text gets a default. Type 0 gives the good-news text, and any other
			// type the bad-news one.
			return Info(TYPE_BIG_EVENT, after, title ?? "通知", text ?? (type == 0 ? "好消息！" : "坏消息……"));
		}

		/** 連載完成の吹き出し over a character; pos is its live position (×4096). */
		public static EventWindow CreateSerialBalloon(int after, Vector2D pos)
		{
			// DrawToast reads this position on every draw.
			return new EventWindow(TYPE_SERIAL_BALLOON, after, 0) { winObj_ = pos, winText_ = new string[] { "连载原稿完成了！" } };
		}

		/** 締め切り訪問. The editor of the open request comes; delivery = opened from "deliver now". */
		public static EventWindow CreateDeadLine(int after, bool delivery)
		{
			EventWindow e = new EventWindow(TYPE_DEAD_LINE, after, 0);
			// The visitor is the publisher of the player's open request on the current road, and
			// its talk window is the first child in dialog_.
			Publisher pub = e.ap_.publishData_[e.ap_.player.myRoad_][e.ap_.player.requestIndex_];
			e.deadLinePub_ = pub;
			e.deliveryFlag_ = delivery;
			e.dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), new string[] { delivery ? "听说原稿完成了，\n我来取稿了。" : "今天是截稿日。\n原稿完成了吗？" });
			return e;
		}

		/** 回復アイテムの使用 (yes/no); yes applies the item's stamina rows (code 7) and uses it up. */
		public static EventWindow CreateUseItem(int after, RoomObject holder, int mode)
		{
			// winX_ keeps mode, and the yes/no dialog is the child that ProUseItem runs.
			return new EventWindow(TYPE_USE_ITEM, after, mode) { winObj_ = holder, dialog_ = CreateDialogWindow(-1, "要使用回复道具吗？", 1) };
		}

		private bool ProUseItem()
		{
			// The child's Process is the only input step; once it returns true, this window closes
			// whatever the answer.
			if (!dialog_.Process())
			{
				return false;
			}
			RoomObject o = (RoomObject)winObj_;
			// Yes (0) with an item present applies the item; no leaves it in place.
			if (dialog_.dialogPushState == 0 && o.item_ != null)
			{
				// Each row of the item's data whose code is 7 adds its amount, so rows (7, 50) and
				// (7, 20) add 70.
				foreach (int[] row in ap_.dataList_[o.item_.effectNum_])
				{
					if (row[0] == 7)
					{
						ap_.player.physicalPoint_ += row[1];
					}
				}
				// Stamina is capped at ten times the first total parameter, so 30 + 70 with a cap
				// of 80 ends at 80.
				ap_.player.physicalPoint_ = Math.Min(ap_.player.physicalPoint_, ap_.player.GetTotalParam()[0] * 10);
				o.item_ = null;
			}
			return true;
		}

		/** 原稿完成: the comic is in stock (state 4) from now on; contributing it to a magazine makes it state 2. */
		public static EventWindow CreateWritingCompleteWindow(int after, Comic com)
		{
			EventWindow e = new EventWindow(TYPE_WRITING_COMPLETE, after, 0);
			// A null comic means the newest one, the last in comicList_. It is marked as stock
			// right away, so declining still leaves it in stock.
			e.winCom_ = com ?? (Comic)e.ap_.comicList_.LastElement();
			e.winCom_.comicState_ = 4;
			e.dialog_ = CreateDialogWindow(-1, "「" + e.winCom_.name_ + "」完成了！\n要投稿给杂志吗？", 1);
			return e;
		}

		private bool ProWritingComplete()
		{
			if (dialog_ != null)
			{
				// No closes the window at once. Yes drops the dialog, so the magazine list runs
				// from the next frame.
				if (dialog_.Process())
				{
					if (dialog_.dialogPushState != 0)
					{
						return true;
					}
					dialog_ = null;
				}
				return false;
			}
			// Back from the magazine list keeps the comic in stock.
			int i = ProList(ap_.publishData_[ap_.player.myRoad_].Length);
			if (i >= 0)
			{
				Contribute(winCom_, i, 2);
			}
			// Any result but -1 ends the window: a pick after contributing the comic, or back (-2)
			// without contributing.
			return i != -1;
		}

		private void Contribute(Comic com, int pubIndex, int state)
		{
			com.comicState_ = state;
			com.publisherIndex_ = pubIndex;
			// The judging day is the magazine's first release date.
			com.contributeJudgeDay_ = ap_.publishData_[ap_.player.myRoad_][pubIndex].releaseDate_[0];
		}

		private string[] MagazineNames()
		{
			return Array.ConvertAll(ap_.publishData_[ap_.player.myRoad_], p => p.magazineName);
		}

		private Comic StockComic()
		{
			// Returns the first comic in list order with state 4, or null when nothing is in
			// stock.
			for (int i = 0; i < ap_.comicList_.Size(); i++)
			{
				Comic c = (Comic)ap_.comicList_.ElementAt(i);
				if (c.comicState_ == 4)
				{
					return c;
				}
			}
			return null;
		}

		/** 連載の計画選択: one open plan for each of the comic's milestones. */
		public static EventWindow CreatePlanWindow(int after, Comic com)
		{
			EventWindow e = new EventWindow(TYPE_PLAN, after, 0) { winCom_ = com };
			List<int> open = new List<int>();
			// The loop is bounded by both arrays, and the offered plans are the indices whose
			// openPlan_ entry is 0.
			for (int i = 0; i < e.ap_.planData_.Length && i < e.ap_.player.openPlan_.Length; i++)
			{
				if (e.ap_.player.openPlan_[i] == 0)
				{
					open.Add(i);
				}
			}
			e.winIdx_ = open.ToArray();
			return e;
		}

		private bool ProPlan()
		{
			// With no open plan, the window closes at once and planHistory_ is left as it was.
			if (winIdx_.Length == 0)
			{
				return true;
			}
			int i = ProList(winIdx_.Length);
			// Back (-2) counts as no choice, so this window ends only once every milestone has a
			// plan.
			if (i < 0)
			{
				return false;
			}
			// Each milestone is offered the same list, so one plan may fill several of them; 3
			// milestones take 3 confirms.
			winCom_.planHistory_[winExeNum_] = winIdx_[i];
			return ++winExeNum_ >= winCom_.planHistory_.Length;
		}

		private void DrawPlan(Graphics g)
		{
			DrawList(g, "计划 " + (winExeNum_ + 1) + "/" + winCom_.planHistory_.Length, Array.ConvertAll(winIdx_, i => ap_.planData_[i].name));
		}

		/** 自荐: the player takes a stock comic to a publisher's editor, who evaluates it; the comic stays in stock. */
		public static EventWindow CreateBringing(int after, Publisher pub, Comic com)
		{
			EventWindow e = new EventWindow(TYPE_BRINGING, after, 0) { winPub_ = pub, winCom_ = com };
			int n = ObjectBase.balloonList.Length;
			// Three comment picks over ObjectBase.balloonList are made once, when the window is
			// built.
			e.bringingComment_ = new int[] { AppData.Random(n), AppData.Random(n), AppData.Random(n) };
			return e;
		}

		private bool ProBringing()
		{
			bringingCount_++;
			// Each step moves on after its own bringingTime_ frames, and the counter restarts:
			// step 0 ends after 62 frames, step 3 after 30.
			if (bringingStep_ < 4 && bringingCount_ >= bringingTime_[bringingStep_])
			{
				bringingStep_++;
				bringingCount_ = 0;
			}
			// Confirm only counts once step 4 is reached, 152 frames in.
			if (bringingStep_ < 4 || !CanvasEx.GetKeyD(gc_, VPad.BD))
			{
				return false;
			}
			// Judged like a requested one-shot of its confidence (1..3 → 2..4); a first contact starts the relation.
			int[] judg = winPub_.GetPointJudgment(Math.Clamp(winPub_.confidence_ + 1, 2, 4), winPub_.ColComicPoint(winCom_, false), winCom_);
			// The evaluation goes to the front of the queue, and the confidence window goes to
			// index 1, right after it. A confidence of 0 is judged like 1, as 2.
			ap_.subEvent.InsertElementAt(CreateEvaluation(-1, winCom_, winPub_, judg[0]), 0);
			if (winPub_.confidence_ == 0)
			{
				winPub_.confidence_ = 1;
				ap_.subEvent.InsertElementAt(CreateConfidenceChange(-1, winPub_, 1), 1);
			}
			return true;
		}

		/**
		 * 全体報告, once a day: the knowledge capacity (stateList[20], growing by one for every ten
		 * experience) and the knowledge the next comic can take (stateList[14]); what rose since the
		 * last check is reported. The first check (last null) only takes the values.
		 */
		public static int[] CheckReport(int[] last)
		{
			int[] state = AppData.GetInstance().player.stateList;
			// Capacity is one plus a tenth of stateList[13], capped at 999, and never lowers a
			// larger stored value; 45 gives 1 + 4 = 5.
			state[20] = Math.Max(state[20], Math.Min(1 + state[13] / 10, 999));
			int[] now = { state[20], state[14] };
			// last is the array the previous call returned. Report kind 1 is capacity and kind 2
			// is knowledge, each appended to the end of subEvent with the old and new value.
			for (int i = 0; last != null && i < now.Length; i++)
			{
				if (last[i] < now[i])
				{
					AppData.GetInstance().subEvent.AddElement(CreateGeneralReport(-1, i + 1, new int[] { last[i], now[i] }));
				}
			}
			return now;
		}

		/**
		 * 課題, once a day: each task's counter (problemList[i][0]) follows its source in the game; reaching
		 * its goal (doubling with each step done, [i][1]; step n earns 10·n) earns points into the
		 * last play-point entry, shown with the task's window and the points popping up.
		 */
		public static void CheckProblem()
		{
			AppData ap = AppData.GetInstance();
			Player p = ap.player;
			long sale = 0;
			for (int i = 0; i < ap.comicList_.Size(); i++)
			{
				sale += ((Comic)ap.comicList_.ElementAt(i)).comicSaleAllNum_;
			}
			// The sources follow problemStr_ order: comics created, stateList[13], fans, money,
			// copies sold over every comic, and the number of openTrophy_ entries that are 0.
			long[] source = { p.createAllNum_, p.stateList[13], p.playerFan_, p.haveMoney, sale, Array.FindAll(p.openTrophy_, t => t == 0).Length };
			for (int i = 0; i < p.problemList.Length && i < source.Length; i++)
			{
				int[] task = p.problemList[i];
				// Counters only rise, and a source larger than int.MaxValue is cut to it.
				task[0] = (int)Math.Min(Math.Max(task[0], source[i]), int.MaxValue);
				long goal = 0;
				int point = 0;
				// task[1] counts the steps done, and the goal is problemGoal_[i] shifted left by
				// it, compared in long. Base 50 with a counter of 230 passes 50, 100 and 200 for
				// 10 + 20 + 30 = 60 points, stops at 400 and reports 200. Thirty steps is the
				// ceiling.
				while (task[1] < 30 && task[0] >= (long)problemGoal_[i] << task[1])
				{
					goal = (long)problemGoal_[i] << task[1]++;
					point += 10 * task[1];
				}
				if (point == 0)
				{
					continue;
				}
				// The points go into the last netRank_ entry, and each task reached in this run
				// appends two windows.
				p.netRank_[p.netRank_.Length - 1] += point;
				ap.subEvent.AddElement(Info(TYPE_PROBLEM, -1, "课题达成", problemStr_[i], "达到" + goal + "了！", "课题点数 +" + point));
				ap.subEvent.AddElement(CreateProblemTrans(-1, point));
			}
		}

		/** 呼び出しメニュー (SELECT in the studio). */
		public static EventWindow CreateCallMenu(int after)
		{
			EventWindow e = new EventWindow(TYPE_CALL_MENU, after, 0);
			Player p = e.ap_.player;
			List<int> id = new List<int> { CALL_MENU_CREATE };
			// Delivery needs an open request and the GameScene's CheckDeliveryOK, and the cast
			// needs the running process to be a GameScene.
			if (p.requestIndex_ != int.MinValue && ((form.GameScene)CanvasEx.GetExeProcess(e.gc_)).CheckDeliveryOK())
			{
				id.Add(CALL_MENU_DELIVERY);
			}
			if (e.StockComic() != null)
			{
				id.Add(CALL_MENU_BRINGING);
			}
			// Rows are built in id order, so winIdx_ maps a row to a CALL_MENU id and an
			// unavailable entry leaves no gap.
			id.AddRange(new int[] { CALL_MENU_DENIAL_ONE, CALL_MENU_DENIAL_SERIAL, CALL_MENU_ASSISTANT, CALL_MENU_MOVE, CALL_MENU_SLEEP, CALL_MENU_REST });
			if (p.serialIndex_ != int.MinValue)
			{
				id.Add(CALL_MENU_PRIZE);
			}
			if (NetRank.URL != null)
			{
				id.Add(CALL_MENU_NETRANK);
			}
			if (AppData.DEBUG_INFO)
			{
				id.Add(CALL_MENU_DEBUG);
			}
			e.winIdx_ = id.ToArray();
			return e;
		}

		private bool ProCallMenu()
		{
			gc_.SetSoftLabel(string.Empty, "返回", null, null);
			int i = ProList(winExeNum_ == 0 ? winIdx_.Length : ap_.publishData_[ap_.player.myRoad_].Length);
			// Back on the main list closes the menu.
			if (i == -2 && winExeNum_ == 0)
			{
				return true;
			}
			// Back on the publisher list returns to the main list with the row saved in
			// winFocus_[1]. i stays -2, so the frame ends at the next test.
			if (i == -2)
			{
				winExeNum_ = 0;
				winFocus_[0] = winFocus_[1];
			}
			if (i < 0)
			{
				return false;
			}
			// On the publisher level, the action was saved in winFocus_[2] and i is the
			// publisher's index.
			int id = winExeNum_ == 0 ? winIdx_[i] : winFocus_[2];
			// These act on a publisher, which is picked first.
			if (winExeNum_ == 0 && (id == CALL_MENU_BRINGING || id == CALL_MENU_DENIAL_ONE || id == CALL_MENU_DENIAL_SERIAL))
			{
				// winFocus_[1] remembers the row to return to and winFocus_[2] the action; the
				// publisher list starts at its top.
				winFocus_[1] = i;
				winFocus_[2] = id;
				winFocus_[0] = 0;
				winExeNum_ = 1;
				return false;
			}
			// pub is non-null only on the publisher level, which each of the three actions that
			// use it passes through.
			Publisher pub = winExeNum_ == 1 ? ap_.publishData_[ap_.player.myRoad_][i] : null;
			EventWindow next = null;
			switch (id)
			{
				case CALL_MENU_CREATE:
					// An actionState[1] of 0 is answered as a comic in progress, and creating is
					// also refused during a serial. Otherwise the work window goes to
					// ap_.workWindow_ rather than the queue.
					if (ap_.player.actionState[1] == 0 || ap_.player.serialIndex_ != int.MinValue)
					{
						next = CreateDialogWindow(-1, ap_.player.actionState[1] == 0 ? "正在创作中。" : "连载中不能创作其他作品。", 0);
					}
					else
					{
						ap_.workWindow_ = CreateWorkWindow(-1);
					}
					break;
				case CALL_MENU_DELIVERY: next = CreateDelivery(-1); break;
				case CALL_MENU_BRINGING: next = CreateBringing(-1, pub, StockComic()); break;
				case CALL_MENU_DENIAL_ONE: next = CreateAutoDenial(-1, pub, 0); break;
				case CALL_MENU_DENIAL_SERIAL: next = CreateAutoDenial(-1, pub, 1); break;
				case CALL_MENU_ASSISTANT: next = CreateAssistant(-1, int.MinValue, null); break;
				case CALL_MENU_MOVE: next = CreateMove(-1); break;
				// Sleep and rest act on the player's Human directly and open no window.
				case CALL_MENU_SLEEP: ap_.GetPlayerHuman().SetSleepDown(true); break;
				case CALL_MENU_REST: ap_.GetPlayerHuman().SetRestDown(true); break;
				case CALL_MENU_PRIZE:
					Comic com = ap_.GetComic(ap_.player.serialIndex_);
					// The prize race is for the serial comic at the publisher of the open request.
					next = CreateAwardRace(-1, ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_], com);
					break;
				case CALL_MENU_NETRANK: next = CreateNetRank(-1); break;
				case CALL_MENU_DEBUG: next = new EventWindow(TYPE_DEBUG, -1, 0); break;
			}
			if (next != null)
			{
				// The chosen window is appended to the queue, and the menu closes after any
				// action.
				ap_.subEvent.AddElement(next);
			}
			return true;
		}

		/**
		 * 助手のページ: mode 0 hire, 1 information (dismiss), 2 growth, 3 discovery, over the ids
		 * (LEFT/RIGHT page). int.MinValue is the menu's window: newly found assistants are shown
		 * first, then hire or information is chosen.
		 */
		public static EventWindow CreateAssistant(int after, int mode, int[] ids)
		{
			if (mode == int.MinValue)
			{
				// Opening the menu first appends a discovery page (mode 3) to the end of subEvent
				// when there are newly found assistants.
				int[] found = AssistantData.FindNew();
				if (found.Length > 0)
				{
					AppData.GetInstance().subEvent.AddElement(CreateAssistant(-1, 3, found));
				}
			}
			// Modes 2 and 3 get their own types. The menu window has null ids, which ProAssistant
			// reads only after testing winX_.
			return new EventWindow(mode == 2 ? TYPE_GROW_ASSI : mode == 3 ? TYPE_FIND_ASSI : TYPE_ASSISTANT, after, mode) { winIdx_ = ids };
		}

		private bool ProAssistant()
		{
			if (winType_ == TYPE_ASSISTANT)
			{
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
			}
			if (dialog_ != null)
			{
				if (!dialog_.Process())
				{
					return false;
				}
				// Only a yes on a yes/no dialog dismisses the assistant and closes the window; a
				// one-button message just returns to the page or the menu.
				bool yes = dialog_.winX_ == 1 && dialog_.dialogPushState == 0;
				dialog_ = null;
				if (yes)
				{
					AssistantData.Dismiss(winIdx_[winFocus_[1]]);
				}
				return yes;
			}
			// This is the menu state: winX_ is int.MinValue, or the chosen list came back empty.
			// The || short-circuit keeps the menu window's null ids from being read.
			if (winX_ == int.MinValue || winIdx_.Length == 0)
			{
				int i = ProList(2);
				if (i >= 0)
				{
					winX_ = i;
					// winX_ becomes 0 for hire or 1 for information, and the page starts at the
					// first assistant in the list.
					winIdx_ = AssistantData.List(i);
					winFocus_[1] = 0;
					if (winIdx_.Length == 0)
					{
						// An empty list keeps the menu and explains itself in a one-button dialog.
						dialog_ = CreateDialogWindow(-1, i == 0 ? "现在没有能雇佣的助手。" : "还没有雇佣助手。", 0);
					}
				}
				// Back on the menu closes the window.
				return i == -2;
			}
			// On a page of the assistant type, back returns to the menu; growth and discovery
			// pages have no back.
			if (winType_ == TYPE_ASSISTANT && CanvasEx.GetKeyD(gc_, VPad.VC))
			{
				winX_ = int.MinValue;
				return false;
			}
			winFocus_[1] = FocusPro(winFocus_[1], winIdx_.Length, 1);
			if (!CanvasEx.GetKeyD(gc_, VPad.BD))
			{
				return false;
			}
			AssistantData ad = ap_.assiData_[winIdx_[winFocus_[1]]];
			if (winX_ == 0)
			{
				// Hire returns an error text or null; on an error the window stays on the page
				// behind a message.
				string err = AssistantData.Hire(ad.ID);
				if (err != null)
				{
					dialog_ = CreateDialogWindow(-1, err, 0);
					return false;
				}
				ap_.subEvent.AddElement(CreateDialogWindow(-1, ad.name + "成为了助手。\n月薪" + ad.pay_ + "万円", 0));
				return true;
			}
			if (winX_ == 1)
			{
				dialog_ = CreateDialogWindow(-1, "要解雇" + ad.name + "吗？", 1);
				return false;
			}
			// Growth and discovery pages close on confirm.
			return true;
		}

		private void DrawAssistant(Graphics g)
		{
			if (winX_ == int.MinValue || winIdx_.Length == 0)
			{
				DrawList(g, "助手", new string[] { "雇佣助手", "助手的情报" });
			}
			else
			{
				// The page shows the focused assistant and its position in the list.
				DrawAssistantPage(g, winX_, winIdx_[winFocus_[1]], winIdx_.Length, winFocus_[1]);
			}
			if (dialog_ != null)
			{
				// The dialog is drawn last so it sits on top, and while it is set the list
				// registers no touch areas.
				dialog_.Draw(g);
			}
		}

		/** 作品制作: setting, theme and stage (the open ones), then the knowledge to put in. */
		public static EventWindow CreateWorkWindow(int after)
		{
			EventWindow e = new EventWindow(TYPE_WORK, after, 0);
			e.WorkStep(0);
			return e;
		}

		private static readonly string[] workTitle_ = { "选择设定", "选择主题", "选择舞台", "投入知识" };

		private void WorkStep(int step)
		{
			Player p = ap_.player;
			// Step 0 lists settings, step 1 themes and any later step stages; an entry is open
			// when its lock is 0.
			int[] locks = step == 0 ? p.comicSetting_ : step == 1 ? p.comicTheme_ : p.comicStage_;
			List<int> open = new List<int>();
			for (int i = 0; i < locks.Length; i++)
			{
				if (locks[i] == 0)
				{
					open.Add(i);
				}
			}
			winExeNum_ = step;
			winIdx_ = open.ToArray();
			// Each step starts with the list focus on its first row.
			winFocus_[0] = 0;
		}

		/** SOFT2 goes back a step (closes at the first); confirm on the knowledge step starts the comic. */
		private bool ProWork()
		{
			gc_.SetSoftLabel(string.Empty, "返回", null, null);
			if (winExeNum_ == 3)
			{
				// The knowledge amount runs from 0 to stateList[14], so a limit of 3 gives four
				// choices.
				winFocus_[4] = FocusPro(winFocus_[4], ap_.player.stateList[14] + 1, 1);
				if (CanvasEx.GetKeyD(gc_, VPad.VC))
				{
					// Back from the knowledge step rebuilds the stage list with its focus on the
					// first row.
					WorkStep(2);
				}
				else if (CanvasEx.GetKeyD(gc_, VPad.BD))
				{
					StartComic(winFocus_[1], winFocus_[2], winFocus_[3], winFocus_[4]);
					return true;
				}
				return false;
			}
			// winFocus_[1], [2] and [3] keep the chosen setting, theme and stage indices, not the
			// list rows.
			int i = ProList(winIdx_.Length);
			if (i == -2 && winExeNum_ == 0)
			{
				return true;
			}
			if (i == -2)
			{
				// Back goes one step up and rebuilds that step's list; from step 0 the window
				// closes.
				WorkStep(winExeNum_ - 1);
			}
			else if (i >= 0)
			{
				winFocus_[1 + winExeNum_] = winIdx_[i];
				WorkStep(winExeNum_ + 1);
			}
			return false;
		}

		/** The new comic (state 1) goes to the end of comicList_ and the player starts drawing it. */
		public static Comic StartComic(int setting, int theme, int stage, int knowledge)
		{
			AppData ap = AppData.GetInstance();
			Comic com = new Comic { setting_ = new int[] { setting, theme, stage, knowledge }, comicState_ = 1 };
			for (int i = 0; i < ap.comicList_.Size(); i++)
			{
				// createID_ is raised to one past the largest existing id, so ids 3 and 7 give 8.
				com.createID_ = Math.Max(com.createID_, ((Comic)ap.comicList_.ElementAt(i)).createID_ + 1);
			}
			com.name_ = ap.comStage_[stage].name + "的" + ap.comTheme_[theme].name;
			// The length comes from the theme and stage volumes: 40 and 21 give 80 + 61 / 2 = 110.
			com.createEndPeriod_ = 80 + (ap.comTheme_[theme].volume + ap.comStage_[stage].volume) / 2;
			ap.comicList_.AddElement(com);
			ap.player.createType_ = 0;
			ap.player.createStep_ = 0;
			// createType_ 0 is a stand-alone comic, while StartNextChapter sets 2 for a serial
			// chapter. actionState[1] 0 is what the call menu reads as creating.
			ap.player.actionState[1] = 0;
			return com;
		}

		private void DrawWork(Graphics g)
		{
			if (winExeNum_ < 3)
			{
				int road = ap_.player.myRoad_;
				// Rows are named through winIdx_, the open indices of the current step.
				DrawList(g, workTitle_[winExeNum_], Array.ConvertAll(winIdx_, i => winExeNum_ == 0 ? ap_.comSetting_[road].settingName[i]
					: winExeNum_ == 1 ? ap_.comTheme_[i].name : ap_.comStage_[i].name));
				return;
			}
			DrawExDialog(g, workTitle_[3], new string[] {
				ap_.comSetting_[ap_.player.myRoad_].settingName[winFocus_[1]] + "・" + ap_.comTheme_[winFocus_[2]].name + "・" + ap_.comStage_[winFocus_[3]].name,
				"知识 ◀" + winFocus_[4] + "▶  最多" + ap_.player.stateList[14] }, "开始");
			// A tap on this kind-2 area clicks BD, which starts the comic.
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}

		/** ランキング画面. */
		public static EventWindow CreateNetRank(int after)
		{
			EventWindow e = new EventWindow(TYPE_NET_RANK, after, 0) { netRank_ = new NetRank.RankSample() };
			e.netRank_.Init();
			return e;
		}

		private bool ProNetRank()
		{
			// Any error shows a message and closes the screen; the score-zero error gets its own
			// text.
			if (netRank_.errState != NetRank.RankSample.ERR_STATE_NONE)
			{
				CanvasEx.ShowDialog(string.Empty, netRank_.errState == NetRank.RankSample.ERR_STATE_SCORE_ZERO ? "还没有分数" : "通信错误");
				return true;
			}
			// Otherwise the ranking object decides when the screen ends.
			return netRank_.Update();
		}

		/** A fixed event: its windows in seEvent_.scrWindow_, one after another. */
		private bool ProSerialEvent()
		{
			Vector list = seEvent_.scrWindow_;
			if (list.Size() > 0)
			{
				EventWindow w = (EventWindow)list.FirstElement();
				// Only the first window runs each frame. A finished window is removed, and the
				// next one starts on the following frame.
				if (w.Process())
				{
					list.RemoveElement(w);
				}
			}
			// An empty list finishes the event at once.
			return list.Size() == 0;
		}

		/** 人物アニメ確認 (debug): UP/DOWN the animation, LEFT/RIGHT the head, SOFT2 closes. */
		public static EventWindow CreateDebugHumanAnime()
		{
			return new EventWindow(TYPE_DEBUG_HUMAN_ANIME, -1, 0);
		}

		private bool ProDebugHumanAnime()
		{
			gc_.SetSoftLabel(string.Empty, "返回", null, null);
			// Each value wraps within its own range: the animation with BL/BU and the head with
			// A/BR.
			winFocus_[0] = FocusPro(winFocus_[0], Human.animList.Length, 2);
			winFocus_[1] = FocusPro(winFocus_[1], ap_.headImg_.GetImg().Length, 1);
			return CanvasEx.GetKeyD(gc_, VPad.VC);
		}

		private void DrawDebugHumanAnime(Graphics g)
		{
			AppData.DrawWindow(g, -1, "人物动画", DISP_WINDOW_WITDH, 218, 1, null, true, false);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, "动画=" + winFocus_[0] + " 头=" + winFocus_[1], 16, 44);
			// Empty animation entries are skipped, so the human is drawn only for animations that
			// have frames.
			if (Human.animList[winFocus_[0]].Length > 0)
			{
				Human.DrawHuman(g, winFocus_[0], winFocus_[1], ap_.player.bodyID_, 106, 120);
			}
		}

		private void DrawDebug(Graphics g)
		{
			// The page count 3 matches the 44 entries of debugStr_.
			AppData.DrawWindow(g, -1, "调试 " + (debugPageFocus_ + 1) + "/3", DISP_WINDOW_WITDH, 218, 1, null, true, false);
			// The loop stops at the end of debugStr_, so the last page shows rows 30 to 43.
			for (int r = 0; r < 15 && debugPageFocus_ * 15 + r < debugStr_.Length; r++)
			{
				int i = debugPageFocus_ * 15 + r;
				g.SetColor(r == debugFocus_ ? GraphicsEx.DEFAULT_COLOR_BLUE : GraphicsEx.DEFAULT_COLOR_BLACK);
				// Rows are 12 pixels apart, and each shows its df index, its name and the text
				// from DebugValue.
				GraphicsEx.DrawStringEx(g, (r == debugFocus_ ? "▶" : "　") + i + " " + debugStr_[i] + DebugValue(i), 10, 36 + r * 12);
			}
		}

		private string DebugValue(int i)
		{
			Player p = ap_.player;
			// Slot rows show the winFocus_ value they would apply, toggle rows ON or OFF, value
			// rows the live number, and other rows nothing.
			int k = Array.IndexOf(debugSlot_, i);
			if (k >= 0) return " [" + winFocus_[k] + "]";
			if (Array.IndexOf(debugToggle_, i) >= 0) return AppData.debugFlag[i] == 1 ? " ON" : " OFF";
			switch (i)
			{
				case 4: return " " + p.haveMoney;
				case 5: return " " + p.stateList[8];
				case 6: return " " + p.stateList[19];
				case 7: return " " + p.stateList[20];
				case 8: return " " + p.stateList[13];
				case 9: return " " + p.headID_;
				case 10: return " " + p.bodyID_;
				case 38: return " " + p.playerFan_;
			}
			return string.Empty;
		}
	}
}
