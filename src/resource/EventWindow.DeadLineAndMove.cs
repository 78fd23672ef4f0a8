/*
 * Runs three EventWindow flows as per-frame state machines: a deadline prompt where the player
 * hands in a manuscript, asks for more time or refuses, the outcome of a one-shot manuscript a
 * publisher has judged, and a move between rooms behind a fade. Each Pro method advances on
 * winExeNum_ and returns true only on its finishing branches. The matching Draw method reads the
 * same winExeNum_, dialog_, winFocus_ and counters to decide what to paint. The static Create
 * methods build the window and its opening talk dialog. Follow-up windows are queued on
 * ap_.subEvent: InsertElementAt(…, 0) puts one at the front, and AddElement appends one.
 */
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.util;
using mySystem.lib.counter;
using mySystem.ui;
using mySystem.resource;
using form;
using main;
using objects;
using script;
using script.quest;

namespace resource
{
    public partial class EventWindow
    {
        /// <summary>
        /// Deadline flow. State 0 plays the opening dialog, state 1 is the three-way menu, state 2
        /// picks a stocked comic, state 4 is the extension talk and state 5 is the refusal talk. It
        /// returns true after a delivery, a granted extension or a final refusal, and false on
        /// every other frame.
        /// </summary>
        private bool ProDeadLine()
        {
            // Kept so any change of state in this frame can force a background redraw at the end.
            int prevExeNum = winExeNum_;
            if (winExeNum_ == 0)
            {
                if (dialog_.Process())
                {
                    refreshBackImgFlag_ = true;

                    winExeNum_ = 1;
                    dialog_ = null;
                }
            }
            else if (winExeNum_ == 1)
            {

                gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
                // Moves the menu cursor across the three options drawn by DrawDeadLine: deliver,
                // extend and refuse.
                winFocus_[0] = FocusPro(winFocus_[0], 3, 0);
                if (CanvasEx.GetKeyD(gc_, VPad.BD))
                {
                    refreshBackImgFlag_ = true;
                    if (winFocus_[0] == 0)
                    {

                        // The stock is rebuilt from scratch on every visit, so it only ever holds
                        // comics whose comicState_ is 4 at this moment.
                        deadLineStock_.RemoveAllElements();
                        for (int i = 0; i < ap_.comicList_.Size(); i++)
                        {
                            Comic comic = (Comic)ap_.comicList_.ElementAt(i);
                            if (comic.comicState_ == 4)
                            {
                                deadLineStock_.AddElement(comic);
                            }
                        }
                        if (0 < deadLineStock_.Size())
                        {

                            refreshBackImgFlag_ = true;
                            winExeNum_ = 2;
                        }
                        else
                        {
                            // With nothing in stock, a notice dialog goes to the front of subEvent
                            // and the menu stays in state 1.
                            ap_.subEvent.InsertElementAt(CreateDialogWindow(-1, "没有原稿存货", 0), 0);
                        }
                    }
                    else if (winFocus_[0] == 1)
                    {
                        string[] list = null;
                        // The first request for more time gets a conditional yes. Once
                        // deadLinePlus_ is set, the editor refuses, and state 4 then sends the
                        // player back to the menu.
                        if (deadLinePub_.deadLinePlus_ == 0)
                        {
                            list = new string[]
            				{
            					"唔……\n我可以想办法延后一天。",
            					"请务必要在明天完成。"
            				};
                        }
                        else
                        {
                            list = new string[]
            				{
            					"老师，请饶了我吧！\n真的没办法再延后了・・・",
            					"\n拜托您交稿吧！！"
            				};
                        }
                        winExeNum_ = 4;
                        dialog_ = CreateTalkWindow(-1, deadLinePub_.headID_, deadLinePub_.bodyID_, deadLinePub_.GetName(), list, string.Empty);
                    }
                    else if (winFocus_[0] == 2)
                    {
                        string[] list2 = null;
                        // The first refusal only gets a protest and a return to the menu, handled
                        // in state 5. A second refusal produces the farewell lines and clears any
                        // granted extension.
                        if (deadLineDontPassCount_ == 0)
                        {
                            list2 = new string[]
            				{
            					"哎！？\n\n您说什么！？",
            					"今天是截稿日啊，\n请快交稿吧。"
            				};
                        }
                        else
                        {
                            list2 = new string[]
            				{
            					"……是吗，\n没办法交稿吗……",
            					"非常遗憾……\n编辑部那边我会去说的……",
            					"今后・・・可能不会再有原稿的委托了，\n告辞了。"
            				};
                            deadLinePub_.deadLinePlus_ = 0;
                        }
                        dialog_ = CreateTalkWindow(-1, deadLinePub_.headID_, deadLinePub_.bodyID_, deadLinePub_.GetName(), list2, string.Empty);
                        winExeNum_ = 5;
                    }
                }
            }
            else if (winExeNum_ == 2)
            {
                // The back label is hidden while deliveryFlag_ is set, but the cancel key check
                // below still runs.
                if (deliveryFlag_)
                {
                    gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
                }
                else
                {
                    gc_.SetSoftLabel(string.Empty, "返回", null, null);
                }
                // Cancel switches to state 1, but the rest of this branch still runs in the same
                // frame, so a confirm pressed together with it still delivers.
                if (CanvasEx.GetKeyD(gc_, VPad.VC))
                {
                    refreshBackImgFlag_ = true;
                    winExeNum_ = 1;
                }

                // winFocus_[1] is the index into deadLineStock_, clamped by FocusPro to the stock
                // size.
                winFocus_[1] = FocusPro(winFocus_[1], deadLineStock_.Size(), 1);
                if (CanvasEx.GetKeyD(gc_, VPad.BD))
                {
                    // The selected comic takes the current request's publisher index, and any
                    // deadline extension is cleared whatever kind of request it was.
                    Comic comic2 = (Comic)deadLineStock_.ElementAt(winFocus_[1]);
                    comic2.publisherIndex_ = ap_.player.requestIndex_;
                    deadLinePub_.deadLinePlus_ = 0;
                    string[] list3 = null;
                    // A request in state 1 is a one-shot job. The comic moves to state 9 with
                    // readOneWait_ 3, and the request becomes 3.
                    if (ap_.player.requestState_[ap_.player.requestIndex_] == 1)
                    {

                        comic2.comicState_ = 9;
                        comic2.readOneWait_ = 3;
                        ap_.player.requestState_[ap_.player.requestIndex_] = 3;
                        list3 = new string[]
    					{
    						"好，原稿我收到了。\n那我这就带回编辑部。",
    						"非常感谢。"
    					};
                        ap_.subEvent.AddElement(CreateTalkWindow(-1, deadLinePub_.headID_, deadLinePub_.bodyID_, deadLinePub_.GetName(), list3, string.Empty));
                    }
                    // Because the branch above sets the request to 3, at most one of these two
                    // branches runs per delivery. State 2 starts a serial with this comic as
                    // episode 1.
                    if (ap_.player.requestState_[ap_.player.requestIndex_] == 2)
                    {

                        ap_.player.serialIndex_ = comic2.createID_;
                        ap_.player.createType_ = 2;
                        comic2.serialNum_ = 1;
                        comic2.comicState_ = 12;
                        // Starting a serial wipes the serial plan history and the pending plan
                        // list.
                        for (int j = 0; j < ap_.player.serialPlanHistory_.Length; j++)
                        {
                            ap_.player.serialPlanHistory_[j] = 0;
                        }
                        ap_.player.requestPlanList_.RemoveAllElements();
                        deadLinePub_.deadLinePlus_ = 0;
                        bool flag = false;
                        // The loop walks backwards so that RemoveElement does not shift comics
                        // that have not been checked yet. Every comic in state 1 is dropped.
                        for (int k = ap_.comicList_.Size() - 1; 0 <= k; k--)
                        {
                            Comic comic3 = (Comic)ap_.comicList_.ElementAt(k);
                            if (comic3.comicState_ == 1)
                            {
                                ap_.comicList_.RemoveElement(comic3);
                                flag = true;
                            }
                        }
                        string text = string.Empty;
                        if (flag)
                        {
                            // The editor only tells the player to abandon the current draft when
                            // at least one comic was actually removed.
                            text = "连载开始了，请放弃现在在画的原稿，\\@";
                        }
                        list3 = new string[]
    					{
    						text + "赶紧开始画第2话吧！"
    					};
                        ap_.subEvent.AddElement(CreateTalkWindow(-1, deadLinePub_.headID_, deadLinePub_.bodyID_, deadLinePub_.GetName(), list3, string.Empty));
                        // The next-serial window is appended after the editor's talk.
                        ap_.subEvent.AddElement(CreateNextSerial(-1));
                    }
                    // Delivery ends the deadline flow right away, whichever request state applied.
                    return true;
                }

            }
            else if (winExeNum_ == 4)
            {
                if (dialog_.Process())
                {
                    // A first extension sets deadLine_ to 1 and marks deadLinePlus_, then ends the
                    // flow. An already-extended publisher only returns the player to the menu.
                    if (deadLinePub_.deadLinePlus_ == 0)
                    {
                        deadLinePub_.deadLine_ = 1;
                        deadLinePub_.deadLinePlus_ = 1;
                        return true;
                    }
                    winExeNum_ = 1;
                    dialog_ = null;
                }
            }
            else if (winExeNum_ == 5 && dialog_.Process())
            {
                // deadLineDontPassCount_ counts refusals. At 0 the refusal is only counted, and
                // the player goes back to the menu.
                if (deadLineDontPassCount_ == 0)
                {
                    deadLineDontPassCount_++;
                    winExeNum_ = 1;
                    dialog_ = null;
                }
                else
                {
                    // A second refusal drops the publisher's confidence to 1, sets visitWait_ to
                    // 2, clears the request and clears serialIndex_ with int.MinValue.
                    int oldConfidence = deadLinePub_.confidence_;
                    deadLinePub_.confidence_ = 1;
                    deadLinePub_.visitWait_ = 2;
                    ap_.player.requestState_[ap_.player.requestIndex_] = 0;
                    ap_.player.serialIndex_ = int.MinValue;
                    // The confidence-change window is queued only when confidence really fell. A
                    // publisher already at 1 or lower gets none.
                    if (oldConfidence > deadLinePub_.confidence_)
                    {
                        ap_.subEvent.AddElement(CreateConfidenceChange(-1, deadLinePub_, 2));
                    }
                    return true;
                }
            }
            if (prevExeNum != winExeNum_)
            {
                refreshBackImgFlag_ = true;
            }
            return false;
        }

        /// <summary>
        /// Paints the deadline flow for the current winExeNum_. States 0, 4 and 5 only show
        /// dialog_.
        /// </summary>
        private void DrawDeadLine(Graphics g)
        {
            if (winExeNum_ == 0)
            {
                dialog_.Draw(g);
            }

            if (winExeNum_ == 1)
            {
                string[] array = new string[]
				{
					"交稿",
					"延后截稿日",
					"不交"
				};
                // The menu window uses the shared dialog width and a fixed height of 132.
                int num = DISP_DIALOG_WITDH;
                int num2 = 132;

                AppData.DrawWindow(g, 0, deadLinePub_.magazineName + "截稿", num, num2, 0, null, true, true);
                for (int i = 0; i < array.Length; i++)
                {
                    // The focused option uses frame 0 of sheet 129 and the others use frame 1,
                    // each frame 64 pixels wide. Options sit 69 pixels apart, so their x positions
                    // are 15, 84 and 153.
                    int iconFrame = (i == winFocus_[0]) ? 0 : 1;
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(129), 15 + 69 * i, 29, 64 * iconFrame, 0, 64, 64);
                    // Sheet 130 holds one 32-pixel icon per option, picked by the option index i.
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(130), 15 + 69 * i + 14, 35, 0 + 32 * i, 0, 32, 32);

                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawAnchorString(g, array[i], 15 + 69 * i, 87, 64, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                    // Each option gets a 64×64 touch area whose id carries the option index in its
                    // low bits, through 196608 | i.
                    AddTouchListEx(10, 15 + 69 * i, 29, 64, 64, 196608 | i, TouchOption.Create().Margin(0, 0, 0, 0));
                }
                g.SetColor(22, 110, 255);
                GraphicsEx.DrawStringEx(g, "存货原稿数", 60, 116);
                int num4 = 0;
                // The stock count is recomputed on every draw with the same comicState_ == 4 test
                // that ProDeadLine uses to fill deadLineStock_.
                for (int j = 0; j < ap_.comicList_.Size(); j++)
                {
                    Comic comic = (Comic)ap_.comicList_.ElementAt(j);
                    if (comic.comicState_ == 4)
                    {
                        num4++;
                    }
                }
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawAnchorString(g, num4 + "作", 161, 116, 4);
            }

            if (winExeNum_ == 2)
            {
                int winWidth = 236;
                int winHeight = 218;
                string title = "要交哪个作品？";
                bool paged = false;
                // With more than one stocked comic, the title gets a position such as "2/3"
                // (winFocus_[1] + 1 over the stock size) and page arrows are shown.
                if (1 < deadLineStock_.Size())
                {
                    string baseTitle = title;
                    title = string.Concat(new object[]
					{
						baseTitle,
						"　",
						winFocus_[1] + 1,
						"/",
						deadLineStock_.Size()
					});
                    paged = true;
                }

                AppData.DrawWindow(g, -1, title, winWidth, winHeight, 1, null, true, false);
                AppData.DrawBox(g, 8, 26, 218, 158);
                if (paged)
                {
                    AppData.DrawMoveArrow(g, 1, 2, 20, 5, 186);
                    // The two touch halves, x 0–120 and x 120–240, act as the page-left and
                    // page-right areas.
                    AddTouchListEx(1, 0, 0, 120, 48, 65552, TouchOption.Create(4).Margin(0, 0, 15, 0));
                    AddTouchListEx(1, 120, 0, 120, 48, 65554, TouchOption.Create(4).Margin(0, 0, 15, 0));
                }

                Comic comic2 = (Comic)deadLineStock_.ElementAt(winFocus_[1]);
                // Builds the comic's setting × theme × stage line with colour tags. The setting
                // name is looked up through the player's myRoad_.
                string text3 = string.Concat(new object[]
				{
					"<co=3d64c8>",
					ap_.comSetting_[ap_.player.myRoad_].settingName[comic2.setting_[0]],
					"</co> × <co=3d64c8>",
					ap_.comTheme_[comic2.setting_[1]].name,
					"</co>",
					"  × <co=3d64c8>",
					ap_.comStage_[comic2.setting_[2]].name,
					"</co>"
				});
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);

                // The combination line is drawn at size 11, and the size goes back to 12 for the
                // rest of the window.
                GraphicsEx.SetFontSize(g, 11);
                g.DrawString2(text3, 120f, (float)(40 + GraphicsEx.GetOffSetPosY() + GraphicsEx.GetFontOffset(g)), 2);
                GraphicsEx.SetFontSize(g, 12);

                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(145), 15, 46);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);

                GraphicsEx.DrawStringEx(g, "作品名", 22, 62);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawAnchorString(g, comic2.name_, 20, 62, winWidth, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                DrawComicState(g, comic2, 1, winWidth, winHeight, false);
            }

            if (winExeNum_ == 4)
            {
                dialog_.Draw(g);
            }

            if (winExeNum_ == 5)
            {
                dialog_.Draw(g);
            }

        }

        /// <summary>
        /// Builds the one-shot result window. It looks up the publisher recorded on the comic,
        /// clears the current request and judges the comic. Acceptance prepares a fee, a result
        /// type and a fan letter; rejection prepares a decline talk. ProReadOneResult recomputes
        /// the same judgment later.
        /// </summary>
        public static EventWindow CreateReadOneResult(int after, Comic com)
        {
            EventWindow eventWindow = new EventWindow(TYPE_READ_ONE_RESULT, after, 0);
            int publisherIndex_ = com.publisherIndex_;
            Publisher publisher = eventWindow.ap_.publishData_[eventWindow.ap_.player.myRoad_][publisherIndex_];
            eventWindow.resultPub_ = publisher;
            eventWindow.ap_.player.requestState_[eventWindow.ap_.player.requestIndex_] = 0;
            // turn follows the publisher's confidence: 1 gives 2, 2 gives 3, 3 gives 4, and any
            // other value leaves -1.
            int turn = -1;
            if (publisher.confidence_ == 1)
            {
                turn = 2;
            }

            if (publisher.confidence_ == 2)
            {
                turn = 3;
            }

            if (publisher.confidence_ == 3)
            {
                turn = 4;
            }

            eventWindow.winCom_ = com;
            // GetPointJudgment returns an array. Element 0 equal to 1 means rejection, and element
            // 1 is the base fee used on acceptance.
            int[] pointJudgment = publisher.GetPointJudgment(turn, publisher.ColComicPoint(com, false), com);
            string[] list = null;
            // readOneResult_ stays 1 for a rejection. The accepted branch sets it to 0, and
            // ProReadOneResult branches on that.
            eventWindow.readOneResult_ = 1;
            if (pointJudgment[0] != 1)
            {
                com.comicState_ = 10;
                eventWindow.readOneResult_ = 0;
                eventWindow.readOneResultPay_ = pointJudgment[1];
                eventWindow.readOneResultExp_ = 9;
                Adopt adopt = null;
                // The loop keeps the last Adopt whose company and type match, so a later entry
                // overrides an earlier one.
                for (int i = 0; i < eventWindow.ap_.adoptList_.Length; i++)
                {
                    Adopt adopt2 = eventWindow.ap_.adoptList_[i];
                    if (publisher.ID == adopt2.companyID_ && adopt2.type_ == turn)
                    {
                        adopt = adopt2;
                    }
                }
                ComicData theme = eventWindow.ap_.comTheme_[com.setting_[1]];
                ComicData stage = eventWindow.ap_.comStage_[com.setting_[2]];
                int fanMatch = 0;
                // Each fan-layer entry adds 2 when it equals the theme's goodFan_ and another 2
                // when it equals the stage's goodFan_. One entry matching both therefore adds 4.
                for (int j = 0; j < adopt.fanLayer_.Length; j++)
                {
                    if (theme.goodFan_ == adopt.fanLayer_[j])
                    {
                        fanMatch += 2;
                    }
                    if (stage.goodFan_ == adopt.fanLayer_[j])
                    {
                        fanMatch += 2;
                    }
                    if (AppData.DEBUG_INFO)
                    {
                        AppData.debugComicStr_ = string.Concat(new object[]
						{
							AppData.debugComicStr_,
							"相性=",
							Publisher.fanLisrStr[adopt.fanLayer_[j]],
							"\n"
						});
                    }
                }
                // A zero match leaves the base fee as it is. Otherwise the fee is multiplied, so a
                // base of 10 with fanMatch 4 becomes 40.
                if (fanMatch != 0)
                {
                    if (AppData.DEBUG_INFO)
                    {
                        Log.Info("基本稿费=" + eventWindow.readOneResultPay_, null);
                        AppData.debugComicStr_ = AppData.debugComicStr_ + "基本稿费=" + eventWindow.readOneResultPay_;
                    }
                    eventWindow.readOneResultPay_ *= fanMatch;
                    if (AppData.DEBUG_INFO)
                    {
                        Log.Info("加工稿费=" + eventWindow.readOneResultPay_, null);
                        AppData.debugComicStr_ = AppData.debugComicStr_ + "加工稿费=" + eventWindow.readOneResultPay_;
                    }
                }
                // Judgment 4, 3 and 2 map to result types 0, 1 and 2. ProReadOneResult uses that
                // type as the column of readOneAddFanRate.
                if (pointJudgment[0] == 4)
                {
                    eventWindow.readOneResultType_ = 0;
                }
                if (pointJudgment[0] == 3)
                {
                    eventWindow.readOneResultType_ = 1;
                }
                if (pointJudgment[0] == 2)
                {
                    eventWindow.readOneResultType_ = 2;
                }
                // While this trophy flag is 0, the fee is replaced by eight times payDef_ and fanMatch
                // is reset. That also suppresses the bonus line below.
                if (publisher.getTrophyFlag_[2] == 0)
                {
                    fanMatch = 0;
                    eventWindow.readOneResultPay_ = publisher.payDef_ * 8;
                }
                string text = string.Empty;
                // The higher-fee line appears only when fanMatch is exactly 4, not for 2 or for larger
                // sums.
                if (fanMatch == 4)
                {
                    text = "您的原稿与本杂志社的粉丝群体非常吻合，非常有魅力！！\\@\n本次的原稿费也会有所增加。";
                }
                list = new string[]
				{
					"之前您画的读切原稿，真的是承蒙老师的关照了。",
					"您的漫画已经刊登在本周杂志上，人气很高。",
					"之后可能还会有委托来找老师，还请多多关照了。",
					"另外，这是原稿费。\\@" + text
                };
                AppData appData = AppData.GetInstance();
                // The fan letter is published only on acceptance, with result index 0.
                appData.player.PublishFanLetter(0, com, publisher);
            }
            else
            {
                // A rejected comic moves to state 11, and the publisher's visitWait_ is set to 2.
                com.comicState_ = 11;
                publisher.visitWait_ = 2;
                list = new string[]
				{
					"编辑部商讨的结果……\n这份原稿不够有趣。",
					"所以决定不采用，\n虽然我觉得很有趣啦……",
					"我觉得您还是很有实力的，期待下次的合作。",
					"所以很抱歉・・・没有原稿费。\n那么，我告辞了。"
				};
            }
            if (AppData.DEBUG_INFO && AppData.GetDebugFlag(37))
            {
                CanvasEx.ShowDialog(string.Empty, AppData.debugComicStr_);
                AppData.debugComicStr_ = string.Empty;
            }
            // Both outcomes open with the publisher's own talk window. Its portrait ids come from
            // the publisher.
            eventWindow.dialog_ = CreateTalkWindow(-1, publisher.headID_, publisher.bodyID_, publisher.GetName(), list, string.Empty);
            return eventWindow;
        }

        /// <summary>
        /// Second stage of the one-shot result. Judgment and turn are recomputed on every frame
        /// from resultPub_ and winCom_, using the same confidence mapping as CreateReadOneResult.
        /// </summary>
        private bool ProReadOneResult()
        {
            int turn = -1;
            if (resultPub_.confidence_ == 1)
            {
                turn = 2;
            }

            if (resultPub_.confidence_ == 2)
            {
                turn = 3;
            }

            if (resultPub_.confidence_ == 3)
            {
                turn = 4;
            }

            int[] pointJudgment = resultPub_.GetPointJudgment(turn, resultPub_.ColComicPoint(winCom_, false), winCom_);
            if (winExeNum_ == 0)
            {
                if (dialog_.Process())
                {
                    // On acceptance the talk window is swapped for a fee notice, and the fee is
                    // added to eventAfterAddMoney_. The flow then waits in state 1 for that notice
                    // to close.
                    if (readOneResult_ == 0)
                    {
                        winExeNum_ = 1;
                        dialog_ = CreateEventWindow(-1, 2, "原稿费" + readOneResultPay_ + "万円入手", "\n", -1, -1);
                        dialog_.eventPayPrice_ = readOneResultPay_;
                        ap_.eventAfterAddMoney_ += readOneResultPay_;
                        winExeNum_ = 1;
                    }
                    else
                    {
                        dialog_ = null;
                        // A rejection goes straight to the evaluation window, placed at the front
                        // of subEvent, and the flow ends.
                        AppData.GetInstance().subEvent.InsertElementAt(CreateEvaluation(-1, winCom_, resultPub_, pointJudgment[0]), 0);
                        return true;
                    }
                }
            }
            else if (winExeNum_ == 1 && dialog_.Process())
            {
                // fanAddCount_[0][0] caps this fan gain at three times per publisher. Later
                // acceptances skip the fan list.
                if (resultPub_.fanAddCount_[0][0] < 3)
                {
                    resultPub_.fanAddCount_[0][0]++;
                    if (AppData.DEBUG_INFO)
                    {
                        Log.Info("亲密度=" + resultPub_.confidence_, null);
                    }
                    if (AppData.DEBUG_INFO)
                    {
                        Log.Info("type" + readOneResultType_, null);
                    }
                    int rateRow = resultPub_.confidence_;
                    // Confidence beyond the table's last row is clamped. With a three-row table,
                    // confidence 5 reads row 2.
                    if (Publisher.readOneAddFanRate.Length - 1 < rateRow)
                    {
                        rateRow = Publisher.readOneAddFanRate.Length - 1;
                    }
                    int fanRate = Publisher.readOneAddFanRate[rateRow][readOneResultType_];
                    if (AppData.DEBUG_INFO)
                    {
                        Log.Info("rate" + fanRate, null);
                    }
                    int fanAdd = 0;
                    for (int i = 0; i < resultPub_.fanLayer_.Length; i++)
                    {
                        // Each layer's share is truncated separately. For example, layers of 250
                        // and 40 at rate 10 give 25 + 4 = 29.
                        fanAdd += resultPub_.fanLayer_[i][1] * fanRate / 100;
                    }
                    if (fanAdd <= 0)
                    {
                        // Even a zero or negative total still awards one fan.
                        fanAdd = 1;
                    }
                    if (AppData.DEBUG_INFO)
                    {
                        Log.Info("pop add=" + fanAdd, null);
                    }
                    // Only slot 0 of the list is filled, with the total. The remaining slots, one
                    // per fan layer, stay 0.
                    int[] fanAddList = new int[resultPub_.fanLayer_.Length + 1];
                    fanAddList[0] = fanAdd;
                    ap_.subEvent.AddElement(CreateFunList(-1, resultPub_, fanAddList));
                }
                Adopt adopt = null;
                for (int j = 0; j < ap_.adoptList_.Length; j++)
                {
                    Adopt adopt2 = ap_.adoptList_[j];
                    if (resultPub_.ID == adopt2.companyID_ && adopt2.type_ == turn)
                    {
                        adopt = adopt2;
                    }
                }
                // A random bonus is drawn from the matching Adopt, then remapped 1→3, 2→4 and 3→2.
                // Any other value is kept.
                int num4 = adopt.bonusList_[CanvasEx.GetRandInt(gc_, adopt.bonusList_.Length)];
                if (num4 == 1)
                {
                    num4 = 3;
                }
                else if (num4 == 2)
                {
                    num4 = 4;
                }
                else if (num4 == 3)
                {
                    num4 = 2;
                }
                Vector vector = new Vector();
                for (int k = 0; k < ap_.rankData_.Length; k++)
                {
                    // Rewards are gathered from every rank entry for the player's road whose
                    // required rank the player has reached.
                    if (ap_.rankData_[k].mode_ == ap_.player.myRoad_ && ap_.player.comicRank_ >= ap_.rankData_[k].rank_)
                    {
                        ap_.rankData_[k].GetList(vector, num4);
                    }
                }
                int targetNum = -1;
                // After the remap, bonus 3, 4 and 2 become targets 1, 2 and 0. Any other bonus
                // leaves -1.
                if (num4 == 3)
                {
                    targetNum = 1;
                }
                if (num4 == 4)
                {
                    targetNum = 2;
                }
                if (num4 == 2)
                {
                    targetNum = 0;
                }
                // The reward window is queued only when at least one reward was collected.
                if (0 < vector.Size())
                {
                    ap_.subEvent.AddElement(CreateGetState(-1, targetNum, vector));
                }
                ap_.subEvent.AddElement(CreateGetExp(-1, readOneResultExp_, string.Empty));
                // The experience stored in readOneResultExp_ is added to stateList[13] along with
                // its notice window.
                ap_.player.stateList[13] += readOneResultExp_;
                int oldConfidence = resultPub_.confidence_;
                // Every acceptance raises confidence by one. That also changes the turn that later
                // frames would derive.
                resultPub_.confidence_++;
                if (ap_.CheckExeEvent(44))
                {
                    ap_.ExeFixedEvent(44);
                }
                // The evaluation window goes to the front of subEvent, ahead of the fan, reward,
                // experience and confidence windows appended above.
                AppData.GetInstance().subEvent.InsertElementAt(CreateEvaluation(-1, winCom_, resultPub_, pointJudgment[0]), 0);
                if (oldConfidence < resultPub_.confidence_)
                {
                    ap_.subEvent.AddElement(CreateConfidenceChange(-1, resultPub_, 1));
                }
                dialog_ = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both stages of the result flow only show dialog_.
        /// </summary>
        private void DrawReadOneResult(Graphics g)
        {
            dialog_.Draw(g);
        }

        /// <summary>
        /// Sets up the move flow with the mover's talk and no portrait, since both ids are
        /// int.MinValue. moveBlackCount_ starts at 255.
        /// </summary>
        public static EventWindow CreateMove(int after)
        {
            EventWindow eventWindow = new EventWindow(TYPE_MOVE,after, 0);
            eventWindow.moveBlackCount_ = 255;
            string[] list = new string[]
			{
				"您好，\n我是森野搬家公司的人。",
				"非常感谢您在众多搬家公司中选择了我们。",
				"那么，马上开始工作吧。请稍等。"
			};
            eventWindow.moverName_ = "森野搬家公司";
            eventWindow.dialog_ = CreateTalkWindow(-1, int.MinValue, int.MinValue, eventWindow.moverName_, list, string.Empty);
            return eventWindow;
        }

        /// <summary>
        /// Move flow. State 0 is the greeting, state 1 lowers the fill level and swaps rooms, state
        /// 2 raises it again, and state 3 is the farewell. It returns true only when the farewell
        /// closes.
        /// </summary>
        private bool ProMove()
        {
            if (winExeNum_ == 0)
            {
                if (dialog_.Process())
                {
                    // While the screen is filled, the background music plays at half the
                    // configured volume. State 2 restores the full setting.
                    ap_.sndMana_.SetVolBgm(SoundManager.ToVol(ap_.systemSettingInfo_[1] / 2));
                    winExeNum_ = 1;
                    dialog_ = null;
                }
            }
            else if (winExeNum_ == 1)
            {
                refreshBackImgFlag_ = true;
                // Starting at 255 and dropping 25 per frame, the counter reaches -170 after 17
                // frames. Draw clamps the 7 negative frames to 0, so that level holds before the
                // swap.
                moveBlackCount_ -= 25;
                if (moveBlackCount_ < -150)
                {
                    moveBlackCount_ = 0;
                    winExeNum_ = 2;
                    Vector roomAllObj = ap_.GetRoomAllObj();
                    Vector itemTypes = new Vector();
                    Vector equipTypes = new Vector();
                    // Before the room is rebuilt, each placed item (defType 2 with a non-zero
                    // type) and each equipment slot (defType 4, empty slots included) is recorded
                    // in list order.
                    for (int i = 0; i < roomAllObj.Size(); i++)
                    {
                        RoomObject roomObject = (RoomObject)roomAllObj.ElementAt(i);
                        if (roomObject.defType == 2 && roomObject.objType_ != 0)
                        {
                            itemTypes.AddElement(new int[]
							{
								roomObject.objType_
							});
                        }
                        if (roomObject.defType == 4)
                        {
                            equipTypes.AddElement(new int[]
							{
								roomObject.objType_
							});
                        }
                    }
                    // The room index moves to the next room set and wraps around. With four sets,
                    // index 3 goes back to 0.
                    ap_.player.stateList[11] = (ap_.player.stateList[11] + 1) % AppData.roomSet.Length;
                    GameScene gameScene = (GameScene)CanvasEx.GetExeProcess(gc_);
                    gameScene.MoveInit(ap_.player.stateList[11]);
                    for (int j = 0; j < ap_.human_.Size(); j++)
                    {
                        Human human = (Human)ap_.human_.ElementAt(j);
                        human.MoveStateInit();
                        // People restart their movement one after another, waiting 5, 10, 15 and
                        // so on.
                        human.moveWait_ = (j + 1) * 5;
                    }
                    roomAllObj = ap_.GetRoomAllObj();
                    int itemIndex = 0;
                    int equipIndex = 0;
                    // The new room's objects take the saved types in order. Slots beyond the saved
                    // count keep their defaults, and saved types beyond the new slot count are
                    // dropped.
                    for (int k = 0; k < roomAllObj.Size(); k++)
                    {
                        RoomObject newObject = (RoomObject)roomAllObj.ElementAt(k);
                        if (newObject.defType == 2 && itemIndex < itemTypes.Size())
                        {
                            int[] itemType = (int[])itemTypes.ElementAt(itemIndex);
                            newObject.Init(newObject.defType, itemType[0], newObject.angle_);
                            itemIndex++;
                        }
                        if (newObject.defType == 4 && equipIndex < equipTypes.Size())
                        {
                            int[] equipType = (int[])equipTypes.ElementAt(equipIndex);
                            newObject.Init(newObject.defType, equipType[0], newObject.angle_);
                            equipIndex++;
                        }
                    }
                    // Arriving in room 1 changes entry [4][2] of the item list and puts equipment
                    // type 2 into the first empty equipment slot, before the equipment is
                    // refreshed.
                    if (ap_.player.stateList[11] == 1)
                    {
                        ap_.player.itemList[4][2][1] = 0;
                        ap_.player.itemList[4][2][2]++;
                        Vector newRoomObjs = ap_.GetRoomAllObj();
                        bool equipAdded = false;
                        for (int l = 0; l < newRoomObjs.Size(); l++)
                        {
                            RoomObject slot = (RoomObject)newRoomObjs.ElementAt(l);
                            if (slot.defType == 4 && slot.objType_ == 0)
                            {
                                slot.Init(slot.defType, 2, slot.angle_);
                                equipAdded = true;
                                break;
                            }
                        }
                        ap_.player.UpdateEquip();
                    }
                }
            }
            else if (winExeNum_ == 2)
            {
                refreshBackImgFlag_ = true;
                // Rising from 0 by 25, the counter passes 255 after 11 frames and is clamped back
                // to 255.
                moveBlackCount_ += 25;
                if (255 < moveBlackCount_)
                {
                    moveBlackCount_ = 255;
                    winExeNum_ = 3;
                    int roomIndex = ap_.player.stateList[11];
                    // The arrival line is chosen by the new room index. Index 0 adds nothing after
                    // the sigh.
                    string[] arrivalLines = new string[]
					{
						string.Empty,
						"第一次没有伤到家具就搬家成功了。\n真的是太好了。",
						"奇迹般地没有忘记东西就搬家成功了。\n真的是太好了。",
						"ここはデバッグルーム"
					};
                    string[][] talkLines = new string[][]
					{
						new string[]
						{
							"呼……" + arrivalLines[roomIndex],
							"那么，今天非常感谢您的惠顾。\n报酬请打到惯例的账户上。"
						},
						new string[]
						{
							"扩建工程顺利结束了。"
						}
					};
                    // Only the first talk set is used.
                    dialog_ = CreateTalkWindow(-1, int.MinValue, int.MinValue, moverName_, talkLines[0], string.Empty);
                    ap_.sndMana_.SetVolBgm(SoundManager.ToVol(ap_.systemSettingInfo_[1]));
                }
            }


            // This test is a plain if, not part of the chain above, so the farewell dialog is
            // first processed in the same frame that state 2 ends.
            if (winExeNum_ == 3 && dialog_.Process())
            {
                if (ap_.CheckExeEvent(64))
                {
                    ap_.ExeFixedEvent(64);
                }
                dialog_ = null;
                return true;
            }
            return false;
        }
        private void DrawMove(Graphics g)
        {
            // The talk windows are drawn only in states 0 and 3. States 1 and 2 paint only the
            // fill.
            if (winExeNum_ == 0 || winExeNum_ == 3)
            {
                dialog_.Draw(g);
            }

            if (winExeNum_ == 1 || winExeNum_ == 2)
            {
                // The counter runs from -170 to 275, so it is clamped into 0–255 before FillScreen
                // uses it.
                int fillLevel = moveBlackCount_;
                if (fillLevel < 0)
                {
                    fillLevel = 0;
                }

                if (255 < fillLevel)
                {
                    fillLevel = 255;
                }

                ap_.FillScreen(g, Graphics.GetColorOfRGB(0, 0, 0), fillLevel);
            }

        }
    }
}
