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
			if (main.AppData.DEBUG_INFO == true)
			{
				gc_.SetSoftLabel("下一页", "返回", null, null);

				// 終了
				if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.VC) == true)
				{
					// VC ends the debug window before any paging or option handling runs this
					// frame. This is the only path that returns true.
					return true;
				}
				// ページ移動
				if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BC) == true)
				{
					// Each page holds 15 entries, so the page count is derived from the length of
					// debugStr_.
					int page = debugStr_.Length / 15;

					if (debugStr_.Length % 15 != 0)
					{
						page ++;
					}
					// Page count is the ceiling of entries over 15 per page. For example, 40
					// entries give 2 full pages plus a remainder, so 3 pages, and BC cycles 0, 1,
					// 2, 0.
					debugPageFocus_ = (debugPageFocus_ + 1) % page;
				}

				// フォーカス移動
				if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BL) == true)
				{
					// C# % keeps the sign of the left operand, so CALL_MENU_PRIZE is added first
					// to keep the focus non-negative. For example, focus 0 wraps to
					// CALL_MENU_PRIZE - 1 instead of -1.
					debugFocus_ = (debugFocus_ - 1 + CALL_MENU_PRIZE) % CALL_MENU_PRIZE;
				}
				if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BU) == true)
				{
					debugFocus_ = (debugFocus_ + 1) % CALL_MENU_PRIZE;
				}

				// The flat menu index combines page and row. For example, page 2 with row 3 gives
				// 2 * 15 + 3 = 33. Every option below is selected by comparing against this value.
				int df = debugPageFocus_ * 15 + debugFocus_;

				// FADE
				if (df == 0 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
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
					ap_.subEvent.InsertElementAt(CreateDebugHumanAnime(), 0);
				}

				// TOAST
				if (df == 3)
				{
					winFocus_[1] = FocusPro(winFocus_[1], 2, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						ap_.subEvent.InsertElementAt(CreateBigEvent(-1, winFocus_[1], null, null),	0);
					}
				}

				// MONEY
				if (df == 4)
				{
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true)
					{
						// Three tiers by hold time: under 50 adds 1000, under 100 adds 5000,
						// longer uses the growing formula below.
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
							// Long-hold amount grows with the hold time. For example, keyWait 250
							// gives 25 * 2 * 1000 = 50000, then 50000 * (2 + 1) * (0 + 1) =
							// 150000. keyWait 1200 gives 240000 * 13 * 2 = 6240000. The casts to
							// long keep these products out of int range.
							long money1 = ((long)keyWait / 10 * 2) * 1000;
							long money2 = (money1 * ((long)keyWait / 100 + 1)) * ((long)keyWait / 1000 + 1);

							ap_.player.haveMoney += money2;
						}
					}
					else
					{
						// Because these are else branches, BD takes precedence over A, and BR is
						// read only when neither BD nor A is held.
						if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
						{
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
							int keyWait = mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BR);
							if (keyWait < 50)
							{
								// BR subtracts with the same tiers used for adding, and no floor
								// is applied to haveMoney here.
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
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.BD) == true ||
					    mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						// A short press on either key gives the small step of 10; otherwise the
						// step is 50.
						if (mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.BD) < 50 ||
						   mySystem.ui.CanvasEx.GetKeyWaitTime(gc_, mySystem.ui.VPad.A) < 50)
						{
							ap_.player.stateList[8] += 10;
						}
						else
						{
							ap_.player.stateList[8] += 50;
						}
						// Raising clamps stateList[8] to an upper bound of 999.
						if (ap_.player.stateList[8] > 999)
						{
							ap_.player.stateList[8] = 999;
						}
					}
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
						// Lowering clamps stateList[8] at 0, so it stays within 0..999.
						if (ap_.player.stateList[8] < 0)
						{
							ap_.player.stateList[8] = 0;
						}
					}
				}

				// SEXY
				if (df == 8)
				{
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
						// Only BD raises stateList[13] here; it has an upper clamp of 999 and no
						// decrease path.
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
						// stateList[19] is kept within 1..999, so lowering never goes below 1.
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
						// stateList[20] is kept within 1..999, the same as stateList[19].
						if (ap_.player.stateList[20] < 1)
						{
							ap_.player.stateList[20] = 1;
						}
					}
				}

				// H HEAD
				if (df == 9)
				{
					ap_.player.headID_ = FocusPro(ap_.player.headID_, ap_.headImg_.GetImg().Length, 1);
					{
						objects.Human p1 = ap_.GetPlayerHuman();
						// The new head ID is copied onto the live player Human as well, so the
						// change shows without reloading.
						p1.headID_ = ap_.player.headID_;
					}
				}
				// H BODY
				if (df == 10)
				{
					ap_.player.bodyID_ = FocusPro(ap_.player.bodyID_, ap_.bodyImg_.GetImg().Length, 1);
					{
						objects.Human p1 = ap_.GetPlayerHuman();
						// The body ID is mirrored onto the live player Human in the same way as
						// the head.
						p1.bodyID_ = ap_.player.bodyID_;
					}
				}

				// COMIC SETTING
				if (df == 11 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Writing 0 into every entry is what this menu treats as unlocked; the toggle
					// at TYPE_SALE_COMIC pairs 1 with the lock message.
					for (int loop = 0; loop < ap_.player.comicSetting_.Length; loop ++)
					{
						ap_.player.comicSetting_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "设定全部解放");
				}
				// COMIC THEME
				if (df == 12 && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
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
						winFocus_[0] -= 5;
						// Skill value steps by 5 and wraps within 5..800: going down from 5 lands
						// on 800, and going up from 800 lands on 5.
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
						for (int loop = 0; loop < ap_.player.skillState.Length; loop ++)
						{
							// Index 0 is the style entry, so it keeps its value while every other
							// skill is set.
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
					// Trophies are cleared both in the player list and in each publisher's
					// getTrophyFlag_ for the current road.
					for (int loop = 0; loop < ap_.player.openTrophy_.Length; loop ++)
					{
						ap_.player.openTrophy_[loop] = 0;
					}
					// Only publishers on the player's current myRoad_ are touched.
					for (int myLvs = 0; myLvs < ap_.publishData_[ap_.player.myRoad_].Length; myLvs ++)
					{
						for (int loop = 0;loop < ap_.publishData_[ap_.player.myRoad_][myLvs].getTrophyFlag_.Length;loop ++)
						{
							ap_.publishData_[ap_.player.myRoad_][myLvs].getTrophyFlag_[loop] = 0;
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
					winFocus_[2] = FocusPro(winFocus_[2], 6, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						for (int loop = 0; loop < ap_.comSetting_[ap_.player.myRoad_].settingLv.Length; loop ++)
						{
							// Each level change also resets the matching creation count to 0.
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
							// Every theme gets the chosen Lv, and its createNum is reset to 0.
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
							// Every stage gets the chosen Lv, and its createNum is reset to 0.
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
					// Test events are inserted at index 0 of subEvent so they run before anything
					// already queued.
					ap_.subEvent.InsertElementAt(CreateEventWindow(-1, 0, "成功了", "\n", 0, -1), 0);
				}

				//TYPE_DEBUG_HUMAN_MESSAGE
				if (df == TYPE_DEBUG_HUMAN_ANIME && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					ap_.subEvent.InsertElementAt(CreateEventWindow(-1, 1, "好悲伤", "\n", 2, -1), 0);
				}

				//TYPE_BIG_EVENT
				if (df == TYPE_BIG_EVENT && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					ap_.subEvent.InsertElementAt(CreateEventWindow(-1, 3, "非常开心", "\n", 4, ap_.trophyList_[main.AppData.Random(24)].imgID_), 0);
				}
				//TYPE_DETAILS
				if (df == TYPE_DETAILS && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.problemList.Length; loop ++)
					{
						// This increments each problem entry's first slot once per press rather
						// than setting a fixed value, so repeated presses keep raising it.
						ap_.player.problemList[loop][0]++;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有的课题解放了");
				}
				//TYPE_TITLE
				if (df == TYPE_TITLE)
				{
					winFocus_[5] = FocusPro(winFocus_[5], 6, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						for (int loop = 0; loop < ap_.publishData_[ap_.player.myRoad_].Length; loop ++)
						{
							// Confidence is set for every publisher on the current road only.
							ap_.publishData_[ap_.player.myRoad_][loop].confidence_ = winFocus_[5];
						}
						mySystem.ui.CanvasEx.ShowDialog(string.Empty, "全社的亲密度变为" + winFocus_[5] + "");
					}
				}
				//TYPE_PLAN
				if (df == TYPE_PLAN && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int loop = 0; loop < ap_.player.openAssi_.Length; loop ++)
					{
						ap_.player.openAssi_[loop] = 0;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "所有的助手解放了");
				}
				//DEBUG_MENU_GO_OUT_HOME
				if (df == TYPE_GO_OUT_HOME && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Writes 0 into system setting index 23.
					ap_.systemSettingInfo_[23] = 0;
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "高速化解放了");
				}
				//TYPE_GROW_ASSI
				if (df == TYPE_GROW_ASSI && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[TYPE_GROW_ASSI] == 0)
					{
						main.AppData.debugFlag[TYPE_GROW_ASSI] = 1;
					}
					else
					{
						main.AppData.debugFlag[TYPE_GROW_ASSI] = 0;
					}
				}
				//TYPE_USE_ITEM
				if (df == TYPE_USE_ITEM)
				{
					// A or BR toggles the flag; BD then opens the winning event with that flag as
					// its boolean argument.
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.A) == true ||
					    mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BR) == true)
					{
						if (main.AppData.debugFlag[TYPE_USE_ITEM] == 0)
						{
							main.AppData.debugFlag[TYPE_USE_ITEM] = 1;
						}
						else
						{
							main.AppData.debugFlag[TYPE_USE_ITEM] = 0;
						}
					}
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						// The winning event always uses the first publisher of the current road.
						ap_.subEvent.InsertElementAt(CreateWinning(-1, (main.AppData.debugFlag[TYPE_USE_ITEM] == 1), null, ap_.publishData_[ap_.player.myRoad_][0]), 0);
					}
				}
				//TYPE_PARAM_UP
				if (df == TYPE_PARAM_UP && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Room index advances and wraps at the number of entries in roomSet. For
					// example, with 4 rooms, index 3 goes to 0.
					ap_.player.stateList[11]  = (ap_.player.stateList[11] + 1) % main.AppData.roomSet.Length;
					{
						// The scene is reinitialised for the new room before the characters are
						// reset, so their movement state starts in that room.
						form.GameScene gs = (form.GameScene) mySystem.ui.CanvasEx.GetExeProcess(gc_);
						gs.MoveInit(ap_.player.stateList[11]);

						for (int loop = 0; loop < ap_.human_.Size(); loop ++)
						{
							objects.Human h1 = (objects.Human) ap_.human_.ElementAt(loop);
							h1.MoveStateInit();
							// Staggered waits of 5, 10, 15, and so on make the characters start
							// moving one after another instead of together.
							h1.moveWait_ = (loop + 1) * 5;
						}
					}

					mySystem.ui.CanvasEx.ShowDialog(string.Empty, ap_.player.stateList[11] + "房间搬入");
				}
				//TYPE_FAN_LIST
				if (df == TYPE_FAN_LIST && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					int[] prm = ap_.player.GetTotalParam();
					// Physical points are refilled to ten times the first total parameter. For
					// example, a total of 30 gives 300.
					ap_.player.physicalPoint_ = prm[0] * 10;
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "体力回复了");
				}
				//TYPE_TROPHY
				if (df == TYPE_TROPHY && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[TYPE_TROPHY] == 0)
					{
						main.AppData.debugFlag[TYPE_TROPHY] = 1;
					}
					else
					{
						main.AppData.debugFlag[TYPE_TROPHY] = 0;
					}
				}
				//TYPE_REQUEST
				if (df == TYPE_REQUEST && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					if (main.AppData.debugFlag[TYPE_REQUEST] == 0)
					{
						main.AppData.debugFlag[TYPE_REQUEST] = 1;
					}
					else
					{
						main.AppData.debugFlag[TYPE_REQUEST] = 0;
					}
				}

				//TYPE_DEAD_LINE
				if (df == TYPE_DEAD_LINE)
				{
					if (mySystem.ui.CanvasEx.GetKeyDtoA(gc_, mySystem.ui.VPad.A) == true)
					{
						ap_.player.playerFan_ ++;
						// playerFan_ is kept within 0..9999 and changes by one for each repeat of
						// the key.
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
				//TYPE_READ_ONE_RESULT
				if (df == TYPE_READ_ONE_RESULT && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int losp = 0; losp < ap_.publishData_[ap_.player.myRoad_].Length; losp ++)
					{
						script.Publisher pb = (script.Publisher) ap_.publishData_[ap_.player.myRoad_][losp];
						for (int loop2 = 0; loop2 < pb.fanLayer_.Length; loop2 ++)
						{
							// Slot 1 of every fan layer for each publisher on the current road is
							// set to 999.
							pb.fanLayer_[loop2][1] = 999;
						}
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "粉丝群达到最大");
				}
				//TYPE_MOVE
				if (df == TYPE_MOVE && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int losp = 0; losp < ap_.assiData_.Length; losp ++)
					{
						script.AssistantData asd = (script.AssistantData) ap_.assiData_[losp];
						for (int loop2 = 0; loop2 < asd.param_.Length; loop2 ++)
						{
							// Every assistant parameter is copied from its own maxParam entry.
							asd.param_[loop2] = asd.maxParam[loop2];
						}
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "助手的能力达到最大");
				}
				//TYPE_NEXT_SERIAL
				if (df == TYPE_NEXT_SERIAL && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					for (int losp = 0; losp < ap_.objData_[2].Length; losp ++)
					{
						script.ObjectData od = (script.ObjectData) ap_.objData_[2][losp];
						for (int loop2 = 0; loop2 < od.param.Length; loop2 ++)
						{
							// Only non-zero parameters are raised, so parameters that are 0 stay
							// at 0.
							if (od.param[loop2] != 0)
							{
								// The raised value is the default plus the number of level-up
								// entries. For example, defPram 3 with 5 entries gives 8.
								od.param[loop2] = od.defPram[loop2] + od.LvUpScr_.Length;
							}
						}
						// Level is set to the length of LvUpScr_, matching the bonus added above.
						od.Lv = od.LvUpScr_.Length;
					}
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "器材的能力达到最大");
				}
				//TYPE_SELIAL_BALLOON
				if (df == TYPE_SELIAL_BALLOON && mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
				{
					// Only clears this flag; the message describes the ending that follows.
					main.AppData.debugFlag[TYPE_SELIAL_BALLOON] = 0;
					mySystem.ui.CanvasEx.ShowDialog(string.Empty, "9点就将迎来结局");
				}
				//TYPE_SALE_COMIC
				if (df == TYPE_SALE_COMIC)
				{
					// The focus range follows the length of comicSetting_, so it always indexes a
					// valid setting.
					winFocus_[6] = FocusPro(winFocus_[6], ap_.player.comicSetting_.Length, 1);
					if (mySystem.ui.CanvasEx.GetKeyD(gc_, mySystem.ui.VPad.BD) == true)
					{
						// The name is looked up before toggling so the dialog can report which
						// setting changed.
						string str = ap_.comSetting_[ap_.player.myRoad_].settingName[winFocus_[6]];
						if (ap_.player.comicSetting_[winFocus_[6]] == 0)
						{
							ap_.player.comicSetting_[winFocus_[6]] = 1;
							mySystem.ui.CanvasEx.ShowDialog(string.Empty, "" + str + "封锁了");
						}
						else
						{
							ap_.player.comicSetting_[winFocus_[6]] = 0;
							mySystem.ui.CanvasEx.ShowDialog(string.Empty, "" + str + "解禁了");
						}
					}
				}
			}

			// Reached both when debug info is off and after handling input. A false return keeps
			// the window open for the next frame.
			return false;
		}
	}
}
