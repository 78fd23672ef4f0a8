/*
 * Runs the main studio screen. Each frame, Process serves only the front window queued in
 * ap_.subEvent, else the work window, else it advances the clock, the characters, pop-ups and
 * icons. Draw and both touch handlers follow the same front-window-first order. On each clock step
 * ClockHook holds the editor judgements, the daily deadline countdown through DeadLineExe,
 * one-shot results, sales milestones, publisher visits and the save. These steps report back by
 * queueing EventWindows. Prize money waits in eventAfterAddMoney_ until the queue is empty. All
 * game state lives in the AppData singleton held in ap_.
 */
using System.Linq;
using mySystem;
using resource;
using script;
using kairo.unity.parser;
using mySystem.lib.geom;
using mySystem.lib.calc;
using mySystem.lib.counter;
using mySystem.graph.scene.base_;
using mySystem.graph.window;
using mySystem.graph.window.item;
using mySystem.graph.window.item.event_;
using mySystem.lib.awt.data;
using mySystem.graph.window.effect;
using mySystem.lib.graphics;
using mySystem.ui;
using mySystem.lib.audio;
using main;
using kairo.unity.ui;

namespace form
{
	public partial class GameScene
		: MyFormBase
	{
		/**
		 * 歩行ポイント調整用のデバッグ表示
		 * @param g
		 */
		private void DrawAdjustWalkPoint(Graphics g) {
			// The whole overlay draws only when DEBUG_INFO is set; Draw also calls it only when
			// debug flag 1 is on.
			if (AppData.DEBUG_INFO) {
				{
					g.SetColor(255, 0, 0);

					// mainCurPos_ is kept scaled by 4096, so dividing gives map units: 8192
					// becomes 2. CursorProcess moves it in steps of 2*4096.
					int trgX = ap_.mainCurPos_.x/4096;
					int trgY = ap_.mainCurPos_.y/4096;

					GraphicsEx.DrawStringEx(g, "x=" + trgX + "y=" + trgY, 5, PINCH_SACLE_PADDING);



					g.SetColor(0, 0, 255);
					// Between UseCamera and UnuseCamera, coordinates are world positions seen
					// through mainCamera_; the text drawn before and after is in screen space.
					GraphicsEx.SetCamera(ap_.mainCamera_);
					GraphicsEx.UseCamera();
					for(int i=0;i<ap_.room_.Length;i++) {
						for(int j=0;j<ap_.room_[i].Length;j++) {
							// Each roomWalkPosIndex entry lists walk-point indices with its origin
							// first, so a line runs from entry 0 to every listed point; the first
							// of these lines has zero length. Points are room-local and are
							// shifted by the room's pos_.
							for(int k=0;k<AppData.roomWalkPosIndex[ap_.room_[i][j].roomType_].Length;k++) {
								int[] indexArray = AppData.roomWalkPosIndex[ap_.room_[i][j].roomType_][k];
								for(int l=0;l<indexArray.Length;l++) {
									Vector2D posBase = AppData.roomWalkPos[ap_.room_[i][j].roomType_][indexArray[0]];
									Vector2D posHit = AppData.roomWalkPos[ap_.room_[i][j].roomType_][indexArray[l]];
									int xA = posBase.x + ap_.room_[i][j].pos_.x;
									int yA = posBase.y + ap_.room_[i][j].pos_.y;
									int xB = posHit.x + ap_.room_[i][j].pos_.x;
									int yB = posHit.y + ap_.room_[i][j].pos_.y;
									GraphicsEx.DrawLineEx(g, xA, yA, xB, yB);
								}
							}
						}
					}
					GraphicsEx.UnuseCamera();

					trgX = ap_.mainCurPos_.x/4096;
					trgY = ap_.mainCurPos_.y/4096;
					// A null tile means the cursor is outside every room, and the whole detail
					// panel is skipped.
					Vector2D tile = ap_.GetRoomArrayPos(trgX, trgY);
					if (tile != null) {
						g.SetColor(0, 0, 0);
						GraphicsEx.FillRectEx(g, 0, 180, 240, 60);
						GraphicsEx.DrawShadowString(g, "x=" + trgX + "y=" + trgY, 10, 180+16);
						objects.Room targetRoom = ap_.GetRoom(tile.x, tile.y);
						// A room with floorType_ -1 ends the overlay here, after its coordinates
						// are shown; the camera is not in use at this point, so returning leaves
						// no camera state behind.
						if (targetRoom.floorType_ == -1) {
							return;
						}
						// Makes the cursor room-local so it can be compared directly with the
						// roomWalkPos entries.
						trgX = trgX - targetRoom.pos_.x;
						trgY = trgY - targetRoom.pos_.y;
						GraphicsEx.DrawShadowString(g,
							AppData.roomName[targetRoom.roomNameIndex_] + " : ax=" + tile.x + "ay=" + tile.y,
							10, 180+30);
						GraphicsEx.DrawShadowString(g, "cx=" + trgX + "cy=" + trgY, 10, 180+44);





						// Finds the walk point nearest the cursor by squared distance. Example:
						// cursor (3,4) against points (0,0) and (5,5) gives 25 and 5, so index 1
						// wins. Because the test is strict, a tie keeps the earlier index.
						Vector2D[] walkPos = AppData.roomWalkPos[targetRoom.roomType_];
						int curNum = 0;
						{
							int diff = int.MaxValue;
							for(int i=0;i<walkPos.Length;i++) {
								int widthDiff = walkPos[i].x - trgX;
								int heightDiff = walkPos[i].y - trgY;
								int diffNow = widthDiff*widthDiff + heightDiff*heightDiff;
								if (diffNow < diff) {
									diff = diffNow;
									curNum = i;
								}
							}
						}
						GraphicsEx.SetCamera(ap_.mainCamera_);
						GraphicsEx.UseCamera();
						// curNum is used as an index into the room type's connection lists; the
						// nearest point's list is highlighted further down.
						int[] selectIndex = AppData.roomWalkPosIndex[targetRoom.roomType_][curNum];
						string indexStr = string.Empty;
						g.SetColor(255, 0, 0);
						// Redraws every connection of the cursor's room in red, over the blue
						// lines drawn for the whole house.
						for(int i=0;i<AppData.roomWalkPosIndex[targetRoom.roomType_].Length;i++) {
							int[] indexArray = AppData.roomWalkPosIndex[targetRoom.roomType_][i];
							for(int j=0;j<indexArray.Length;j++) {
								Vector2D posBase = AppData.roomWalkPos[targetRoom.roomType_][indexArray[0]];
								Vector2D posHit = AppData.roomWalkPos[targetRoom.roomType_][indexArray[j]];
								int xA = posBase.x + targetRoom.pos_.x;
								int yA = posBase.y + targetRoom.pos_.y;
								int xB = posHit.x + targetRoom.pos_.x;
								int yB = posHit.y + targetRoom.pos_.y;
								GraphicsEx.DrawLineEx(g, xA, yA, xB, yB);
							}
						}
						// For the selected list, green lines run from its origin to each point.
						// The origin box is red and the others are blue. indexStr collects the
						// indices, as in "3,5,7,".
						for(int i=0;i<selectIndex.Length;i++) {
							indexStr += string.Empty + selectIndex[i] + ",";
							Vector2D posOrg = walkPos[selectIndex[0]];
							Vector2D posMove = walkPos[selectIndex[i]];
							int xOrg = posOrg.x + targetRoom.pos_.x;
							int yOrg = posOrg.y + targetRoom.pos_.y;
							int xMove = posMove.x + targetRoom.pos_.x;
							int yMove = posMove.y + targetRoom.pos_.y;
							g.SetColor(0, 255, 0);
							GraphicsEx.DrawLineEx(g, xOrg, yOrg, xMove, yMove);
							int x = walkPos[selectIndex[i]].x + targetRoom.pos_.x;
							int y = walkPos[selectIndex[i]].y + targetRoom.pos_.y;
							int color = Graphics.GetColorOfRGB(255, 0, 0);
							if (i != 0) {
								color = Graphics.GetColorOfRGB(0, 0, 255);
							}
							g.SetColor(color);
							GraphicsEx.DrawRectEx(g, x-1, y-1, 3, 3);
							GraphicsEx.DrawStringEx(g, string.Empty + selectIndex[i], x, y);
						}
						GraphicsEx.UnuseCamera();

						g.SetColor(255, 255, 255);
						GraphicsEx.DrawShadowString(g, "index=" + indexStr, 10, 210+28);

						// adjustExeNum_ becomes 2 through CursorProcess's SOFT1 toggle. The offset
						// is the current cursor minus the stored origin: origin (10,20) and cursor
						// (14,18) show x=4 y=-2.
						if (adjustExeNum_ == 2) {
							g.SetColor(255, 255, 255);
							int widthVol = adjustWorkPos_.x - adjustOrgPos_.x;
							int heightVol = adjustWorkPos_.y - adjustOrgPos_.y;
							GraphicsEx.DrawStringEx(g, "x=" + widthVol + "y=" + heightVol, 120, 180+44);
						}



						// 注目オブジェクトチェック
						selectObject_ = null;
						// selectObject_ is cleared every pass and set to the last object in the
						// room whose HitCheck contains the cursor tile.
						objects.RoomObject[] roomObject = ap_.GetRoom(tile.x, tile.y).obj_;
						if (roomObject != null) {
							for(int i=0;i<roomObject.Length;i++) {
								int tileX = ap_.mainCurPos_.x/4096;
								int tileY = ap_.mainCurPos_.y/4096;
								if (roomObject[i].HitCheck(tileX, tileY)) {
									selectObject_ = roomObject[i];
								}
							}
						}
						if (selectObject_ != null) {
							// A watchLockFlag_ of 0 is shown as "yes".
							GraphicsEx.DrawShadowString(g, "注目"
								+ "Lock=" + (selectObject_.watchLockFlag_==0?"yes":"no")
								+ " ID=" + selectObject_.arrayID_ 
								, 120, 180+16
							);
							int watchTime = ap_.player.watchItemAllTime[selectObject_.defType][selectObject_.objType_];
							GraphicsEx.DrawShadowString(g, "注目時間=" + watchTime + "", 120, 180+30);
							GraphicsEx.DrawShadowString(g,
								"name=" + ap_.objData_[selectObject_.defType][selectObject_.objType_].name,
								120, 180+44
							);
							// angle_ picks one of four direction labels, so it is expected to be
							// in the range 0 to 3.
							string[] angle = new string[] {"上", "下", "左", "右"};
							GraphicsEx.DrawShadowString(g, angle[selectObject_.angle_], 120, 180+58);
						}
					}
				}
			}
		}

		/// <summary>
		/// Skipped while actionState[3] is 1. Otherwise it draws a 60x60 framed inset at (4,42),
		/// clipped to its inner area, with a floor image, a common image, the animated bed sprite
		/// and a label. The clip is cleared at the end so later drawing is not cut.
		/// </summary>
		private void _drawRescueCar(Graphics g) {
			if (ap_.player.actionState[3] == 1) {
				return;
			}
			g.SetColor(0x65, 0x97, 0x13);
			GraphicsEx.DrawRectEx(g, 4, 42, 60, 60);
			g.SetColor(0xb9, 0xec, 0x65);
			GraphicsEx.FillRectEx(g, 5, 43, 59+1-1, 59+1-1);
			GraphicsEx.SetClipEx(g, 5, 43, 59+1-1, 59+1-1);
			GraphicsEx.DrawImageEx(g, ap_.getFloorSetImg().GetImg(9), -4*4, 46, 0, 0, 84, 60);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(17), 18, 43);
			// The frame index comes from bedAnimCnt_, which is advanced here with the last index
			// of the frame list and then used directly to index that list.
			bedAnimCnt_.CountTypePassCountLoop(false, objects.RoomObject.bedAnimeList[2].Length-1);
			MySprite animeData = objects.RoomObject.bedAnimeList[2][bedAnimCnt_.GetPassCount()];
			GraphicsEx.DrawImageEx(g, ap_.getFloorSetImg().GetImg(animeData.imageID), animeData, -33, 59);
			g.SetColor(255, 237, 36);
			GraphicsEx.FillRectEx(g, 25, 72+15, 37, 13);
			g.SetColor(112, 136, 0);
			GraphicsEx.DrawStringEx(g, "住院中", 26, 72+17+9);
			GraphicsEx.ClearClipEx(g);
		}



		private bool ProQualityUp() {
			return false;
		}

		/** プロ編集1回目結果 */
		public bool ProReadOneResult(resource.Comic com) {
			// Acts only on comics in state 9; ClockHook calls it once readOneWait_ runs out. It
			// queues a greeting and the result window and does not change the comic's state.
			if (com.comicState_ == 9) {
				Publisher pub = ap_.publishData_[ap_.player.myRoad_][com.publisherIndex_];
				string talkMsg = "你好，我是\n" + pub.name + "的人。";
				ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, talkMsg));
				ap_.subEvent.AddElement(EventWindow.CreateReadOneResult(-1, com));
				return true;
			}
			return false;
		}

		/** プロ編集…15時間経過結果 */
		public bool Pro15Hour(resource.Comic com) {
			// Only comics in state 2 or 19 are judged, and only when the publisher's first release
			// date equals the comic's judge day. State 19 judges with mode 0 and state 2 with mode
			// 1. result[0] is used as the grade and result[1] as the money.
			if ((com.comicState_ == 2) || (com.comicState_ == 19)) {
				Publisher pub = ap_.publishData_[ap_.player.myRoad_][com.publisherIndex_];
				if(pub.releaseDate_[0] == com.contributeJudgeDay_){
					int mode = 1;
					if (com.comicState_ == 19) {
						mode = 0;
					}
					int[] result = pub.GetPointJudgment(mode, pub.ColComicPoint(com,false), com);

					// Debug aid: shows the judgement text collected in debugComicStr_ and then
					// clears it for the next entry.
					if (AppData.DEBUG_INFO && AppData.GetDebugFlag(37)) {
						CanvasEx.ShowDialog(string.Empty, AppData.debugComicStr_);
						AppData.debugComicStr_ = string.Empty;
					}

					string talkMsg = "你好，我是\n" + pub.name + "的人。";
					ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, talkMsg));
					// Confidence 0 treats the entry as a contest entry. Grades 4, 3 and 2 give
					// trophy 0, 1 or 2, confidence 3, 2 or 1, comic state 17, 16 or 15, and
					// experience 15, 9 or 6. Any other grade falls to state 18 and a consolation
					// talk.
					if (pub.confidence_ == 0) {
						int oldConfidence = pub.confidence_;
						int getTrophy = int.MinValue;
						string[] endStr = new string[] {
							"啊…\\@您得到新人大奖了！\\@之后将进行颁奖仪式。\n\n恭喜您。", 
							"您得到了佳作奖了！\\@这是奖金。\n\n恭喜您。", 
							"您得到了最终候选奖！\\@这是奖金。",
						};
						int addExp = 0;
						if (result[0] == 4) {
							getTrophy = 0;
							pub.confidence_ = 3;
							com.comicState_ = 17;
							addExp = 15;
						} else if (result[0] == 3) {
							getTrophy = 1;
							pub.confidence_ = 2;
							com.comicState_ = 16;
							addExp = 9;
						} else if (result[0] == 2) {
							getTrophy = 2;
							pub.confidence_ = 1;
							com.comicState_ = 15;
							addExp = 6;
						}
						// getTrophy stays int.MinValue for a grade outside 2 to 4, which selects
						// the no-prize branch.
						if (getTrophy != int.MinValue) {
							string[] talkList = new string[] {
								"感谢您此次对" + pub.magazineName + "的投稿。",
								"本次的评选中" + ap_.player.familyName_ + "老师的作品……",
								endStr[getTrophy],
							};
							ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talkList));
							if (getTrophy == 0) {
								string mes = pub.magazineName + "获得了\n新人大奖";
								// The grand prize uses trophy slot pub.ID*3. The same index is
								// marked open, stamped with the date taken from stateList[2] to
								// stateList[4], and shown.
								ap_.subEvent.AddElement(EventWindow.CreateEventWindow(-1, 3, mes, "\n", 4, ap_.trophyList_[pub.ID*3].imgID_));
								EventWindow ev1 = EventWindow.CreateEventWindow(-1, 2, "奖金" + result[1] + "万円入手", "\n", -1, -1);
								ev1.eventPayPrice_ = result[1];
								// The money is only shown by the window. It is added to
								// eventAfterAddMoney_, which Process credits to haveMoney after
								// every queued window has closed.
								ap_.eventAfterAddMoney_ += result[1];
								ap_.subEvent.AddElement(ev1);
								// stateList[13] is the experience total; ClockHook turns it into
								// comicRank_ through RankData.GetRank.
								ap_.player.stateList[13] += addExp;
								pub.getTrophyFlag_[0] = 0;
								ap_.player.openTrophy_[pub.ID*3] = 0;
								int index=pub.ID*3;
								ap_.trophyList_[index].getYear_ = ap_.player.stateList[2];
								ap_.trophyList_[index].getMonth_ = ap_.player.stateList[3];
								ap_.trophyList_[index].getDate_ = ap_.player.stateList[4];
								ap_.trophyList_[index].getCompany_ = pub.ID;
								ap_.subEvent.AddElement(EventWindow.CreateTrophy(-1, index));
								java.util.Vector effectVec = new java.util.Vector();
								effectVec.AddElement(new int[]{ap_.trophyList_[index].effectScr_});
								ap_.subEvent.AddElement(EventWindow.CreateNewFind(-1, effectVec));
								ap_.subEvent.AddElement(EventWindow.CreateGetExp(-1,addExp,string.Empty));
							}
							if (getTrophy == 1) {
								EventWindow ev1 = EventWindow.CreateEventWindow(-1, 2, "奖金" + result[1] + "万円入手", "\n", -1, -1);
								ev1.eventPayPrice_ = result[1];
								ap_.eventAfterAddMoney_ += result[1];
								ap_.subEvent.AddElement(ev1);
								ap_.subEvent.AddElement(EventWindow.CreateGetExp(-1,addExp,string.Empty));
								ap_.player.stateList[13] += addExp;
							}
							if (getTrophy == 2) {
								EventWindow ev1 = EventWindow.CreateEventWindow(-1, 2, "奖金" + result[1] + "万円入手", "\n", -1, -1);
								ev1.eventPayPrice_ = result[1];
								ap_.eventAfterAddMoney_ += result[1];
								ap_.subEvent.AddElement(ev1);
								ap_.subEvent.AddElement(EventWindow.CreateGetExp(-1,addExp,string.Empty));
								ap_.player.stateList[13] += addExp;
							}
							// Counts publishers that now have nonzero confidence, this one
							// included. With at most one, fixed events 16 and 9 may run; with
							// more, event 17 runs.
							int haveCount =  0;
							for(int i=0;i<ap_.publishData_[ap_.player.myRoad_].Length;i++) {
								if (ap_.publishData_[ap_.player.myRoad_][i].confidence_ != 0) {
									haveCount ++;
								}
							}
							if (haveCount <= 1) {
								if (ap_.CheckExeEvent(16)) {
									ap_.ExeFixedEvent(ap_.subEvent, 16, true, string.Empty, com, pub);
								}
								if (ap_.CheckExeEvent(9)) {
									ap_.ExeFixedEvent(9);
								}
							} else {
								ap_.ExeFixedEvent(ap_.subEvent, 17, true, string.Empty, com, pub);
							}
							if (getTrophy == 0) {
								// A grand prize also picks type 3 or 4 at random and gathers
								// entries from every rankData_ row of the current road whose rank
								// the player has reached. Type 3 maps to state 1 and type 4 to
								// state 2, and the window is queued only if something was
								// gathered.
								int[] randList = new int[]{3, 4};
								int type = randList[CanvasEx.GetRandInt(gc_, randList.Length)];
								java.util.Vector list = new java.util.Vector();
								for(int i=0;i<ap_.rankData_.Length;i++) {
									if (ap_.rankData_[i].mode_ == ap_.player.myRoad_ && ap_.player.comicRank_ >= ap_.rankData_[i].rank_) {
										ap_.rankData_[i].GetList(list, type);
									}
								}
								int getState = -1;
								if (type == 3) {
									getState = 1;
								}
								if (type == 4) {
									getState = 2;
								}
								if (0 < list.Size()) {
									ap_.subEvent.AddElement(EventWindow.CreateGetState(-1, getState, list));
								}
							}
							// oldConfidence is 0 in this branch and every trophy sets 1 to 3, so a
							// confidence-rise window is always queued here.
							if (oldConfidence < pub.confidence_) {
								ap_.subEvent.AddElement(EventWindow.CreateConfidenceChange(-1, pub, 1));
							}
						} else {
							com.comicState_ = 18;
							string[] talkList = new string[] {
								"感谢您此次对" + pub.magazineName + "的投稿。",
								"本次的评选中" + ap_.player.familyName_ + "老师的作品……",
								"很遗憾没有获得最终候选奖……\n我觉得还是很有才能的，请努力吧。"
							};
							ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talkList));
						}
						return true;
					}

					// A publisher with confidence runs the one-shot publication path. Grades 4, 3
					// and 2 choose reply 0, 1 or 2 with experience 15, 9 or 6; anything else
					// chooses reply 3, the rejection.
					int getOne = 0;
					string[] endDial = new string[] {
						"受到了广泛的好评啊！\n\n这人气是货真价实的。\\@这是原稿费。",
						"很受好评啊。\n\n粉丝群渐渐成形了。\\@这是原稿费。",
						"这个嘛，\n评价一般般。\n不能说好也不能说不好。\\@这是原稿费。",
						"作品质量不好，未被采用。\n希望能再加把劲……\\@告辞了。",
					};
					int addExp2 = 0;
					if (result[0] == 4) {
						getOne = 0;
						addExp2 = 15;
					} else if (result[0] == 3) {
						getOne = 1;
						addExp2 = 9;
					} else if (result[0] == 2) {
						getOne = 2;
						addExp2 = 6;
					} else {
						getOne = 3;
						addExp2 = 3;
					}
					string[] talkList2 = new string[] {
						"非常感谢之前的原稿，\n老师已经不是新人了，因此会作为读切作品刊登。",
						"结果是……",
						endDial[getOne],
					};
					ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talkList2));

					// The fee and experience apply only when the work is accepted, and the
					// experience only once per publisher through addExpFirstFlag_. The comic ends
					// in state 20 in every case.
					if (getOne != 3) {
						EventWindow ev1 = EventWindow.CreateEventWindow(-1, 2, "原稿费" + result[1] + "万円入手", "\n", -1, -1);
						ev1.eventPayPrice_ = result[1];
						ap_.eventAfterAddMoney_ += result[1];
						ap_.subEvent.AddElement(ev1);
						if (pub.addExpFirstFlag_ == 1) {
							pub.addExpFirstFlag_ = 0;
							ap_.player.stateList[13] += addExp2;
							ap_.subEvent.AddElement(EventWindow.CreateGetExp(-1,addExp2,string.Empty));
						}
					}
					com.comicState_ = 20;
					return true;
				}
			}
			return false;
		}



		/**
		 * Finishイベントリスナ。<BR>
		 * <BR>
		 * 終了される前に呼ばれるイベントリスナです。
		 */
		public override bool Finish() {
			return true;
		}

		/**
		 * Resumeイベントリスナ。<BR>
		 * <BR>
		 * 再開される前に呼ばれるイベントリスナです。
		 */
		public override bool Resume() {
			if (ap_.sndMana_ != null) {
				ap_.sndMana_.Replay(1);
			}
			return true;
		}




		/** 配達ができるか否か判定する */
		public bool CheckDeliveryOK() {
			// Reads the state of the current request. okFlag turns false when no serial is set, or
			// when a comic created from the serial has serialNum_ 0.
			int state = ap_.player.requestState_[ap_.player.requestIndex_];
			bool okFlag = true;
			if (ap_.player.serialIndex_ == int.MinValue) {
				okFlag = false;
			} else {
				for (int i = 0; i != ap_.comicList_.Size(); ++i) {
					Comic com = (Comic)ap_.comicList_.ElementAt(i);
					if (com.createID_ == ap_.player.serialIndex_ && com.serialNum_ == 0) {
						okFlag = false;
					}
				}
			}
			bool completeFlag = false;
			if (ap_.player.createType_ == 2) {
				Comic targetCom = ap_.GetComic(ap_.player.serialIndex_);
				completeFlag = (targetCom.createEndFlag_ == 0);
			}
			int comNum = 0;
			for(int j=0;j<ap_.comicList_.Size();j++) {
				Comic com = ap_.comicList_.ElementAt(j) as Comic;
				if (com.comicState_ == 4) {
					comNum ++;//読み切り掲載が決定
				}
			}

			// Returns true only for a one-shot request (state 1), with okFlag false and at least
			// one comic in state 4. Example: no serial and one state-4 comic gives true.
			if (state == 1
				&& okFlag == false) {
				return comNum>0?true:false;
			}
			return false;
		}





		/**
		 * デッドラインイベント
		 * @return
		 */
		public bool DeadLineExe(bool delivery) {
			// Handles only an open request in state 1 (one-shot) or state 2 (serial).
			if (ap_.player.requestIndex_ != int.MinValue) {
				if (ap_.player.requestState_[ap_.player.requestIndex_] == 1 
					|| ap_.player.requestState_[ap_.player.requestIndex_] == 2) {
					Publisher pub = ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_];
					int state = ap_.player.requestState_[ap_.player.requestIndex_];

					// On a serial request this runs on every call, whatever the deadline. With no
					// serial started and 3 days left, event 37 runs with maxSerialNum_ as text.
					// With a serial, the last knowEffectHistory_ entry picks event 84 when it is
					// 0, and otherwise event 86 or 85 by that effect's type.
					if (state == 2) {
						if (ap_.player.serialIndex_ == int.MinValue) {
							if(pub.deadLine_ == 3){
								ap_.ExeFixedEvent(ap_.subEvent, 37, true, string.Empty + pub.maxSerialNum_, null, null);
							}
						}
						if (ap_.player.serialIndex_ != int.MinValue) {
							Comic comic = ap_.GetComic(ap_.player.serialIndex_);
							if (comic.knowEffectHistory_[comic.knowEffectHistory_.Length-1] == 0) {
								if (ap_.CheckExeEvent(84)) {
									ap_.ExeFixedEvent(84);
								}
							} else {
								int eId = comic.knowEffectHistory_[comic.knowEffectHistory_.Length-1];
								if (eId != int.MinValue) {
									if (ap_.knowEffect_[eId].effectType_ == 1) {
										if (ap_.CheckExeEvent(86)) {
											ap_.ExeFixedEvent(86);
										}
									}
									if (ap_.knowEffect_[eId].effectType_ == 2) {
										if (ap_.CheckExeEvent(85)) {
											ap_.ExeFixedEvent(85);
										}
									}
								}
							}
						}
					}

					// The deadline has run out; a negative count is pulled back to 0.
					if (pub.deadLine_ <= 0) {
						pub.deadLine_ = 0;
						bool okFlag = true;
						if (ap_.player.serialIndex_ == int.MinValue) {
							okFlag = false;
						} else {
							for (int i = 0; i != ap_.comicList_.Size(); ++i) {
								Comic com = (Comic)ap_.comicList_.ElementAt(i);
								if (com.createID_ == ap_.player.serialIndex_ && com.serialNum_ == 0) {
									okFlag = false;
								}
							}
						}
						bool completeFlag = false;
						if (ap_.player.createType_ == 2) {
							Comic targetCom = ap_.GetComic(ap_.player.serialIndex_);
							completeFlag = (targetCom.createEndFlag_ == 0);
						}						
						//連載作り終わってないとき
						if (state == 1 || (state == 2 && okFlag == false)) {
							string talkMsg = "你好，我是\n" + pub.name + "的人。";
							ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, talkMsg));
							ap_.subEvent.AddElement(EventWindow.CreateDeadLine(-1, delivery));						
							return true;
						}
						//連載作り出来てる
						if (state == 2 && ap_.player.createType_ == 2 && completeFlag == true) {
							pub.deadLinePlus_ = 0;
							pub.deadLine_ = 0;
							Comic comic = ap_.GetComic(ap_.player.serialIndex_);
							int effectIndex = int.MinValue;
							for(int j=0;j<ap_.knowEffect_.Length;j++) {
								if (effectIndex == int.MinValue && ap_.knowEffect_[j].CheckExEffect(comic) == true) {
									effectIndex = j;
								}
							}
							ap_.subEvent.AddElement(EventWindow.CreateRecieveSerial(-1, pub, comic));
							if (effectIndex != int.MinValue && comic.serialState_ != 2) {
								ap_.subEvent.AddElement(EventWindow.CreateKnowEvent(-1, comic));
							} else {
								ap_.subEvent.AddElement(EventWindow.CreateNextSerial(-1));
							}
							return true;
						}
						// createType_ 3 goes straight to the next serial window.
						if(state == 2 && ap_.player.createType_ == 3){
							ap_.subEvent.AddElement (EventWindow.CreateNextSerial (-1));
							return true;
						}
						//デッドラインの延費処理）
						if (pub.deadLinePlus_ == 0) {
							pub.deadLinePlus_ = 1;
							pub.deadLine_ = 1;
							string[] talkList = new string[]{
								"今天是截稿日・・・哎！？还没有完成！？\n・・・",
								"・・・",
								"我想办法将截稿日延到了明天・・・这已经是极限了！",
								"如果完成不了的话，\n我也没办法了・・・",
							};
							ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talkList));
						} else {
							pub.deadLinePlus_ = 0;
							Comic comic = ap_.GetComic(ap_.player.serialIndex_);
							// When fixed event 74 can run, the chapter is restarted. Parameters
							// are zeroed, restCount_ goes up, serialNum_ goes down, the history is
							// reset to its first entry and createType_ becomes 3. The know-effect
							// check then chooses the next window as above.
							if (ap_.CheckExeEvent(74)) {
								ap_.systemLoadDOGEZAFlag_ = 0;
								ap_.SaveSettingData();
								ap_.ExeFixedEvent(ap_.subEvent, 74, true, string.Empty, comic, pub);
								ap_.player.createType_ = 3;
								for(int i=0;i<comic.param_.Length;i++) {
									comic.param_[i] = 0;
								}
								comic.restCount_ ++;
								comic.createNowPeriod_ = 0;
								comic.serialNum_ --;
								AppData.IntArrayStartSetData(comic.knowEffectHistory_, comic.knowEffectHistory_[0]);

								{
									pub.deadLinePlus_ = 0;
									pub.deadLine_ = 0;
									int effectIndex = int.MinValue;
									for(int j=0;j<ap_.knowEffect_.Length;j++) {
										if (effectIndex == int.MinValue && ap_.knowEffect_[j].CheckExEffect(comic) == true) {
											effectIndex = j;
										}
									}
									ap_.player.actionState[1] = 1;
									if (effectIndex != int.MinValue && comic.serialState_ != 2) {
										ap_.subEvent.AddElement(EventWindow.CreateKnowEvent(-1, comic));
									} else {
										ap_.subEvent.AddElement(EventWindow.CreateNextSerial(-1));
									}
									return true;
								}
							} else {
								// Without event 74 the serial ends. Confidence drops to 1, the
								// visit wait is 2, the comic goes to state 13, and both the
								// request and the serial are cleared. The confidence window
								// appears only if confidence actually fell.
								ap_.systemLoadDOGEZAFlag_ = 0;
								ap_.SaveSettingData();
								pub.deadLine_ = 0;
								int oldConfidence = pub.confidence_;
								pub.confidence_ = 1;
								pub.visitWait_ = 2;
								comic.comicState_ = 13;
								ap_.player.createType_ = 0;
								ap_.player.requestState_[ap_.player.requestIndex_] = 0;
								ap_.player.actionState[1] = 1;
								ap_.player.serialIndex_ = int.MinValue;
								string[] talkList = new string[]{
									"结果还是没有完成啊……\\@编辑部和印刷厂都闹翻了。",
									"所以他们就去向其他的老师要代替的原稿了。",
									"下次再见吧，虽然不知道还会不会有下次了。\n告辞。",
								};
								ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talkList));
								if (oldConfidence > pub.confidence_) {
									ap_.subEvent.AddElement(EventWindow.CreateConfidenceChange(-1, pub, 2));
								}
							}
						}
					} else if (state == 2 && pub.deadLine_ == 5) {
						if (ap_.player.createType_ == 0) {
							for (int j = 93; j <= 101; j++) {
								if (ap_.CheckExeEvent(j) == true) {
									string talkMsg = "你好，我是\n" + pub.name + "的人。";
									ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, talkMsg));
									if (ap_.ExeFixedEvent(ap_.subEvent, j, true, string.Empty, null, pub) == true)  {
										return true;
									}
								}
							}
						}
					} else if (state == 2 && pub.deadLine_ == 4) {

						// At 4 days left on the second chapter, the first recorded rank picks the
						// event. 16 or more gives 23, 11 to 15 gives 22, 6 to 10 gives 21, 2 to 5
						// gives 20, and lower gives 19; rank 7 gives 21.
						if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3) {
							Comic com = ap_.GetComic(ap_.player.serialIndex_);
							if (com.serialNum_ == 2) {
								int firstRank = (((int[])com.rankHistory.ElementAt (0))[0]);
								int exeNum = -1;
								if (16 <= firstRank) {
									exeNum = 23;
								} else if (11 <= firstRank) {
									exeNum = 22;
								} else if (6 <= firstRank) {
									exeNum = 21;
								} else if (2 <= firstRank) {
									exeNum = 20;
								} else {
									exeNum = 19;
								}
								string talkMsg = "你好，我是\n" + pub.name + "的人。";
								ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, talkMsg));
								ap_.ExeFixedEvent(ap_.subEvent, exeNum, true, string.Empty + firstRank, com, pub);
							}
						}
					}
				}
			}
			return false;
		}


		/** 単行本1件売上達成判定 */
		public bool CheckComicAchieve(Comic com) {
			// The first call only records a baseline. The baseline is one field, not one per
			// comic, so each call compares against the total the previous call stored.
			if (oldComicSaleAllNum_ == -1) {
				oldComicSaleAllNum_ = com.comicSaleAllNum_;
				return false;
			}
			if (oldComicSaleAllNum_ == com.comicSaleAllNum_) {
				return false;
			}

			int milestoneStep = 10000000;
			bool achieved = false;
			// Up to ten million, the list is walked in ascending order, and the first threshold in
			// (old, new] is announced. The loop stops there, so one call announces one milestone:
			// old 40000 and new 120000 announce 50000, not 100000.
			if (oldComicSaleAllNum_ <= milestoneStep) {
				for(int i=0;i<comicSaleAchieveList_.Length;i++) {
					if (com.comicSaleAllNum_ < comicSaleAchieveList_[i]) {
						break;
					}
					if (comicSaleAchieveList_[i] > oldComicSaleAllNum_ && comicSaleAchieveList_[i] <= com.comicSaleAllNum_) {
						comicSaleAchieveValue_ = comicSaleAchieveList_[i];
						// Process counts comicSaleAchieveCount_ down once per frame, and Draw
						// shows the banner while it is positive.
						comicSaleAchieveCount_ = 20;
						achieved = true;
						break;
					}
				}
			} else {
				// Above ten million, the next milestone is the next multiple of the step strictly
				// above old. Both 23,000,000 and 20,000,000 lead to 30,000,000.
				long check = oldComicSaleAllNum_ + (milestoneStep - (oldComicSaleAllNum_%milestoneStep));
				if (check > oldComicSaleAllNum_ && check <= com.comicSaleAllNum_) {
					comicSaleAchieveValue_ = check;
					comicSaleAchieveCount_ = 20;
					achieved = true;
				}
			}
			oldComicSaleAllNum_ = com.comicSaleAllNum_;
			return achieved;
		}



		/// <summary>
		/// Reads from the same layer SetTouchValue writes to. That is the front event's innermost
		/// dialog, else its first scroll window, else its net ranking, else the event itself. The
		/// work window is checked one dialog level deep.
		/// </summary>
		public override int GetTouchValue(int type, int index) {
			if (ap_.subEvent.Size() > 0) {
				EventWindow ev = (EventWindow)ap_.subEvent.FirstElement();
				if (ev.dialog_ != null) {
					EventWindow dialog = ev.dialog_;
					while(true) {
						if (dialog.dialog_ == null) {
							return dialog.GetTouchValue(type, index);
						}
						dialog = dialog.dialog_;
					}
				}
				if (ev.seEvent_ != null && ev.seEvent_.scrWindow_.Size() > 0) {
					return ((EventWindow)ev.seEvent_.scrWindow_.FirstElement()).GetTouchValue(type, index);
				}
				if (ev.netRank_ != null) {
					return ev.netRank_.GetTouchValue(type, index);
				}
				return ev.GetTouchValue(type, index);
			} else if (ap_.workWindow_ != null) {
				EventWindow ev = ap_.workWindow_;
				if (ev.dialog_ != null) {
					return ev.dialog_.GetTouchValue(type, index);
				}
				return ev.GetTouchValue(type, index);
			} else {
				// Masks off the low 16 bits, so a kind-2 value in the high half matches 0x20000
				// and returns the index SetTouchValue stored.
				type = (int)(type&0xFFFF0000);
				switch(type){
				case 0x20000:{
					return touchSelectValue_;
				}
				}
				return base.GetTouchValue(type, index);
			}
		}


		/// <summary>
		/// Shared game state: rooms, characters, publishers, comics and the event queues all live
		/// in this singleton.
		/// </summary>
		private AppData ap_ = AppData.GetInstance();
		private Canvas gc_ = Canvas.GetInstance();
		/** y of the first debug line, below the status line. */
		private const int PINCH_SACLE_PADDING = 30;
		/** 歩行ポイント調整: 2 = measuring from adjustOrgPos_ to adjustWorkPos_ (debug, SOFT1 toggles). */
		private int adjustExeNum_;
		/// <summary>
		/// Refreshed with the cursor position on every debug frame; it is the end point of the
		/// measurement.
		/// </summary>
		private Vector2D adjustWorkPos_ = new Vector2D();
		private Vector2D adjustOrgPos_ = new Vector2D();
		/// <summary>
		/// Set only by the debug overlay, which recomputes it on every draw.
		/// </summary>
		private objects.RoomObject selectObject_;
		private Counter bedAnimCnt_ = new Counter(8);
		/** 単行本売上の達成ライン (ascending, up to ten million; above it every ten million). */
		private long[] comicSaleAchieveList_ = { 10000, 50000, 100000, 300000, 500000, 1000000, 3000000, 5000000, 10000000 };
		/// <summary>
		/// -1 means no baseline yet; CheckComicAchieve then only records a total.
		/// </summary>
		private long oldComicSaleAllNum_ = -1;
		/// <summary>
		/// The milestone shown in the sales banner, paired with comicSaleAchieveCount_ as its
		/// frames left.
		/// </summary>
		private long comicSaleAchieveValue_;
		private int comicSaleAchieveCount_;
		/// <summary>
		/// The index of the last tap on the studio with no window open.
		/// </summary>
		private int touchSelectValue_;
		/** The values the reports compare with (EventWindow.CheckReport). */
		private int[] reportVal_;

		/** The studio of the loaded or new game; a new game's house is built here. */
		public GameScene()
		{
			// Registers itself in the form table and sets the camera height. The house is built
			// only when no rooms exist yet, using the layout in stateList[11]. reportVal_ starts
			// from stateList[20] and [14]; CheckReport returns the next pair each day.
			ap_.forms_[AppData.FORMID_GAME] = this;
			ap_.mainCamera_.y = -24;
			if (ap_.room_.Length == 0)
			{
				MoveInit(ap_.player.stateList[11]);
			}
			reportVal_ = new int[] { ap_.player.stateList[20], ap_.player.stateList[14] };
		}

		/** 部屋の構築: the house of layout roomSet; an empty house also gets the player's character. */
		public void MoveInit(int roomSet)
		{
			// roomSet gives room definitions by [ax][ay]. The room_ array is replaced as a whole,
			// so any earlier house is dropped.
			int[][][] set = AppData.roomSet[roomSet];
			ap_.room_ = new objects.Room[set.Length][];
			for (int ax = 0; ax < set.Length; ax++)
			{
				ap_.room_[ax] = new objects.Room[set[ax].Length];
				for (int ay = 0; ay < set[ax].Length; ay++)
				{
					ap_.room_[ax][ay] = new objects.Room(ax, ay, set[ax][ay]);
				}
			}
			// Character 0 is added only to an empty list, so a loaded game keeps its characters.
			if (ap_.human_.Size() == 0)
			{
				objects.Human h = new objects.Human(0);
				ap_.human_.AddElement(h);
				h.MoveStateInit();
			}
		}

		/**
		 * 1フレーム: the front event window, else the work window, else the world. Money won in
		 * the event windows is credited once the queue is empty.
		 */
		public override void Process()
		{
			if (ap_.subEvent.Size() > 0)
			{
				EventWindow ev = (EventWindow)ap_.subEvent.FirstElement();
				// A window may put another in front of itself while it closes, so the finished
				// window is removed by reference.
				if (ev.Process())
				{
					ap_.subEvent.RemoveElement(ev);
				}
				// Returning here keeps the clock and the world frozen while any event window is
				// queued.
				return;
			}
			if (ap_.eventAfterAddMoney_ != 0)
			{
				// Money won in events reaches haveMoney only now, after the last window closes.
				ap_.player.haveMoney += ap_.eventAfterAddMoney_;
				ap_.eventAfterAddMoney_ = 0;
			}
			if (ap_.workWindow_ != null)
			{
				if (ap_.workWindow_.Process())
				{
					// The work window likewise blocks the world until its Process reports done.
					ap_.workWindow_ = null;
				}
				return;
			}
			gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			// step is true when the clock advanced this frame; ForwardClockProcess and ClockHook
			// run only then.
			bool step = ap_.player.ClockProcess();
			for (int i = 0; i < ap_.human_.Size(); i++)
			{
				objects.Human h = (objects.Human)ap_.human_.ElementAt(i);
				h.FrmProcess();
				h.MoveProcess();
				if (step)
				{
					h.ForwardClockProcess();
				}
				// Once a character's parameter effect finishes, its work is added through
				// AssistantData and the effect is dropped.
				if (h.comicAddParamObj_ != null && h.comicAddParamObj_.Process())
				{
					AssistantData.AddWork(h);
					h.comicAddParamObj_ = null;
				}
			}
			if (step)
			{
				if (ap_.player.GetForwardDay() > 0)
				{
					// On a new day the reports and problems are checked before ClockHook.
					reportVal_ = EventWindow.CheckReport(reportVal_);
					EventWindow.CheckProblem();
				}
				ClockHook();
			}
			if (ap_.popUpMessasge.Size() > 0)
			{
				// Only the front pop-up is processed; the world keeps running beneath it.
				EventWindow pop = (EventWindow)ap_.popUpMessasge.FirstElement();
				if (pop.Process())
				{
					ap_.popUpMessasge.RemoveElement(pop);
				}
			}
			// Walks backwards so that RemoveElementAt does not skip the next icon.
			for (int i = ap_.moveIcon_.Size() - 1; i >= 0; i--)
			{
				if (((objects.ObjectBase)ap_.moveIcon_.ElementAt(i)).Process())
				{
					ap_.moveIcon_.RemoveElementAt(i);
				}
			}
			if (comicSaleAchieveCount_ > 0)
			{
				comicSaleAchieveCount_--;
			}
			if (AppData.DEBUG_INFO)
			{
				CursorProcess();
			}
			// SetTouchValue presses this same key for a tap on the studio.
			if (CanvasEx.GetKeyD(gc_, VPad.BD))
			{
				ap_.subEvent.AddElement(EventWindow.CreateCallMenu(-1));
			}
		}

		/** 時刻の処理: 15:00 judges the entries due today; a new day runs the day's events and saves. */
		private void ClockHook()
		{
			Player p = ap_.player;
			// Awards are checked once the hour changes to 11 on day 15, with stateList[5] as the
			// hour and stateList[4] as the day.
			if (p.GetForwardHour() > 0 && p.stateList[5] == 11 && p.stateList[4] == 15)
			{
				SerialEvent.AwardCheck();
			}
			AssistantData.ClockProcess();
			// At 15:00 each comic whose judge day is today goes to Pro15Hour, which applies its
			// own state and release-date checks.
			if (p.GetForwardHour() > 0 && p.stateList[5] == 15)
			{
				for (int i = 0; i < ap_.comicList_.Size(); i++)
				{
					Comic com = (Comic)ap_.comicList_.ElementAt(i);
					if (com.contributeJudgeDay_ == p.stateList[4])
					{
						Pro15Hour(com);
					}
				}
			}
			// The steps below run once per new day.
			if (p.GetForwardDay() == 0)
			{
				return;
			}
			Publisher[] pubs = ap_.publishData_[p.myRoad_];
			foreach (Publisher pub in pubs)
			{
				if (pub.visitWait_ > 0)
				{
					pub.visitWait_--;
				}
			}
			if (p.requestIndex_ != int.MinValue && (p.requestState_[p.requestIndex_] == 1 || p.requestState_[p.requestIndex_] == 2))
			{
				// The count drops before DeadLineExe reads it. A 7-day request expires when
				// DeadLineExe sees 0 on the seventh new day.
				pubs[p.requestIndex_].deadLine_--;
				DeadLineExe(false);
			}
			for (int i = 0; i < ap_.comicList_.Size(); i++)
			{
				Comic com = (Comic)ap_.comicList_.ElementAt(i);
				// readOneWait_ is decremented only while the comic is in state 9, because && skips
				// it otherwise.
				if (com.comicState_ == 9 && --com.readOneWait_ <= 0)
				{
					ProReadOneResult(com);
				}
				if (com.comicState_ == 12)
				{
					// Each day the running serial's collected volumes (one per three received
					// chapters) sell by its latest reader rank.
					int volume = com.rankHistory.Size() / 3;
					if (volume > 0)
					{
						com.comicSaleAllNum_ += volume * (21L - ((int[])com.rankHistory.LastElement())[0]) * 100;
					}
					CheckComicAchieve(com);
				}
			}
			// The rank is refreshed from experience, then visits run. The save comes last, so the
			// whole day's changes are stored.
			p.comicRank_ = RankData.GetRank(p.stateList[13]);
			PublisherVisit(pubs);
			ap_.SaveData();
		}

		/**
		 * 編集者の訪問: with no request open, the first publisher whose visit wait is over brings a
		 * serial request (confidence 3 or more, no serial running) or a one-shot request
		 * (confidence 1 to 3), unless that kind is refused automatically; above 3 it waits for a serial.
		 */
		private void PublisherVisit(Publisher[] pubs)
		{
			Player p = ap_.player;
			if (p.requestIndex_ != int.MinValue && p.requestState_[p.requestIndex_] != 0)
			{
				return;
			}
			for (int i = 0; i < pubs.Length; i++)
			{
				Publisher pub = pubs[i];
				// A serial (state 2) needs confidence 3 or more, a nonzero serialAutoDenial_ and
				// no running serial. A one-shot (state 1) needs confidence 1 to 3 and a nonzero
				// readOneAutoDenial_. Example: confidence 3, serialAutoDenial_ 0 and
				// readOneAutoDenial_ 1 give state 1.
				int state = pub.confidence_ >= 3 && pub.serialAutoDenial_ != 0 && p.serialIndex_ == int.MinValue ? 2
					: (pub.confidence_ >= 1 && pub.confidence_ <= 3 && pub.readOneAutoDenial_ != 0 ? 1 : 0);
				// Skips publishers with no confidence, ones still waiting, and ones above 3 while
				// a serial is running.
				if (pub.confidence_ == 0 || pub.visitWait_ > 0 || pub.confidence_ > 3 && p.serialIndex_ != int.MinValue)
				{
					continue;
				}
				if (state == 0)
				{
					// Every request it could bring is refused automatically: the editor is sent away.
					pub.visitWait_ = 7;
					ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, "已自动拒绝了\n" + pub.magazineName + "的委托。"));
					continue;
				}
				p.requestIndex_ = i;
				p.requestState_[i] = state;
				// A serial gets 10 days and a one-shot 7. Only the first publisher that qualifies
				// opens a request each day.
				pub.deadLine_ = state == 2 ? 10 : 7;
				pub.visitWait_ = 7;
				string[] talk = new string[] {
					state == 2 ? "想请老师在" + pub.magazineName + "上连载。" : "想请老师为" + pub.magazineName + "画一篇读切。",
					"截稿日是" + pub.deadLine_ + "天后，\n拜托您了。",
				};
				ap_.subEvent.AddElement(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, "你好，我是\n" + pub.name + "的人。"));
				ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talk));
				return;
			}
		}

		/** Debug: the arrow keys move the map cursor; SOFT1 starts and ends a measurement. */
		private void CursorProcess()
		{
			// Key 0 moves x by -2 and key 1 by +2; key 2 moves y by -2 and key 3 by +2, in map
			// units scaled by 4096.
			int[] key = { VPad.A, VPad.BR, VPad.BL, VPad.BU };
			for (int i = 0; i < key.Length; i++)
			{
				if (CanvasEx.GetKeyWaitTime(gc_, key[i]) > 0)
				{
					ap_.mainCurPos_.x += (i == 0 ? -2 : i == 1 ? 2 : 0) * 4096;
					ap_.mainCurPos_.y += (i == 2 ? -2 : i == 3 ? 2 : 0) * 4096;
				}
			}
			if (CanvasEx.GetKeyD(gc_, VPad.BC))
			{
				// Each press toggles measuring between 0 and 2 and moves the origin to the cursor.
				adjustExeNum_ = adjustExeNum_ == 2 ? 0 : 2;
				adjustOrgPos_.SetPos(ap_.mainCurPos_.x / 4096, ap_.mainCurPos_.y / 4096);
			}
			adjustWorkPos_.SetPos(ap_.mainCurPos_.x / 4096, ap_.mainCurPos_.y / 4096);
		}

		/** Status line, house, characters, effects, overlays, then the front window. */
		public override void Draw(Graphics g)
		{
			Player p = ap_.player;
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			// Minutes are zero-padded, so 9 and 5 show as 9:05, followed by the money total.
			GraphicsEx.DrawStringEx(g, p.stateList[2] + "年" + p.stateList[3] + "月" + p.stateList[4] + "日 "
				+ p.stateList[5] + ":" + p.stateList[6].ToString("00") + "  " + p.haveMoney + "万円", 4, 14);
			GraphicsEx.SetCamera(ap_.mainCamera_);
			GraphicsEx.UseCamera();
			// Rooms, their objects, characters, moving icons and parameter effects are drawn in
			// this order, so later ones overlap earlier ones.
			foreach (objects.Room[] col in ap_.room_)
			{
				foreach (objects.Room room in col)
				{
					room.Draw(g);
					foreach (objects.RoomObject o in room.obj_)
					{
						o.Draw(g);
					}
				}
			}
			for (int i = 0; i < ap_.human_.Size(); i++)
			{
				((objects.Human)ap_.human_.ElementAt(i)).Draw(g);
			}
			for (int i = 0; i < ap_.moveIcon_.Size(); i++)
			{
				((objects.ObjectBase)ap_.moveIcon_.ElementAt(i)).Draw(g);
			}
			for (int i = 0; i < ap_.human_.Size(); i++)
			{
				objects.Human h = (objects.Human)ap_.human_.ElementAt(i);
				if (h.comicAddParamObj_ != null)
				{
					h.comicAddParamObj_.Draw(g);
				}
			}
			GraphicsEx.UnuseCamera();
			// The front pop-up, inset, sales banner and debug overlay are drawn in screen space
			// after the camera is released.
			if (ap_.popUpMessasge.Size() > 0)
			{
				((EventWindow)ap_.popUpMessasge.FirstElement()).Draw(g);
			}
			_drawRescueCar(g);
			if (comicSaleAchieveCount_ > 0)
			{
				g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
				GraphicsEx.DrawAnchorString(g, "单行本累计销量突破" + comicSaleAchieveValue_ + "册！", 120, 34, 2);
			}
			if (AppData.DEBUG_INFO && AppData.GetDebugFlag(1))
			{
				DrawAdjustWalkPoint(g);
			}
			// Only the top layer is drawn, matching the layer that Process serves this frame.
			if (ap_.subEvent.Size() > 0)
			{
				((EventWindow)ap_.subEvent.FirstElement()).Draw(g);
			}
			else if (ap_.workWindow_ != null)
			{
				ap_.workWindow_.Draw(g);
			}
			else
			{
				// A tap on the studio itself acts as SELECT.
				EventWindow.AddTouchList(2, 0, 0, 0, 0, 0, null);
			}
		}

		/** A tap goes to the layer GetTouchValue reads; with no window, kind 0x20000 confirms. */
		public override void SetTouchValue(int value, int index)
		{
			if (AppData.DEBUG_INFO && AppData.GetDebugFlag(18))
			{
				// Debug log of each tap value in hex.
				kairo.unity.util.Log.Info("touch 0x" + value.ToString("X"));
			}
			if (ap_.subEvent.Size() > 0)
			{
				EventWindow ev = (EventWindow)ap_.subEvent.FirstElement();
				if (ev.dialog_ != null)
				{
					// Descends to the innermost dialog, which is the one GetTouchValue reads.
					while (ev.dialog_ != null)
					{
						ev = ev.dialog_;
					}
				}
				else if (ev.seEvent_ != null && ev.seEvent_.scrWindow_.Size() > 0)
				{
					ev = (EventWindow)ev.seEvent_.scrWindow_.FirstElement();
				}
				else if (ev.netRank_ != null)
				{
					ev.netRank_.SetTouchValue(value, index);
					return;
				}
				ev.SetTouchValue(value, index);
			}
			else if (ap_.workWindow_ != null)
			{
				(ap_.workWindow_.dialog_ ?? ap_.workWindow_).SetTouchValue(value, index);
			}
			else if ((value >> 16) == 2)
			{
				// Kind 2 in the high 16 bits stores the index for GetTouchValue. It then presses
				// BD, the key Process watches to open the call menu.
				touchSelectValue_ = index;
				gc_.KeyClick(VPad.BD);
			}
			else
			{
				base.SetTouchValue(value, index);
			}
		}
	}
}
