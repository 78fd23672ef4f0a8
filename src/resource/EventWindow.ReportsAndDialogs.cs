/*
 * Builds, steps and draws several kinds of EventWindow: a report with text that is revealed a
 * little more each frame, a circulation-change animation with star sprites, a delivery prompt that
 * hands its work to a nested dialog, an award-status page, and a number that rises and closes. It
 * also holds static drawers for plain, titled and commodity dialogs, plus an assistant page. Each
 * window kind has three parts. A static Create method makes the EventWindow with its type constant
 * and seeds fields. A Pro method advances per-frame counters and returns true when the window
 * should close. A Draw method paints from those same fields. The Draw methods also register touch
 * regions as they paint.
 */
using System;
using mySystem.ui;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.graph;
using main;
using script;

using KairoText = system.KairoText;
using surface = kairo.unity.surface;

namespace resource
{
    
    public partial class EventWindow
    {
        /// <summary>
        /// Picks its text from generalReportType. Types 1 and 2 show an old → new pair from
        /// generalReportVal_[0] and [1]. Type 3 names the plan at index generalReportVal_[0] in
        /// ap_.planData_. Any other type leaves str null, so only the window, the portrait and the
        /// later button are drawn.
        /// </summary>
        void DrawGeneralReport(Graphics g)
        {
            int winWidth = EventWindow.DISP_DIALOG_WITDH;
            int winHeight = EventWindow.DISP_DIALOG_HEIGHT;
            AppData.DrawWindow(g, 0, "报告", winWidth, winHeight, 1, (string[])null, true, true);

            // The message is revealed by a clip rectangle that grows 2 pixels each frame and stops
            // at a height of 60; at count 10 it is 20 pixels tall.
            int stringH = generalReportCount_ * 2;
            if (stringH > 60)
            {
                stringH = 60;
            }

            string[] str = null;
            if (generalReportType == 1)
            {
                str = new string[] { "所持知识的最大量", "<co=6060ff>" + generalReportVal_[0] + " → " + generalReportVal_[1] + "</co>", "了！" };
            } else if (generalReportType == 2)
            {
                str = new string[] { "下次可以投入的知识量", "<co=6060ff>" + generalReportVal_[0] + " → " + generalReportVal_[1] + "</co>", "了！" };
            } else if (generalReportType == 3)
            {
                str = new string[] { "计划<co=6060ff>「" + ap_.planData_[generalReportVal_[0]].name + "」</co>", "熟练度提升！", "效果好像能提升的样子！" };
            }

             // The clip starts at y 30, so any text line below 30 + stringH stays hidden until the
             // counter grows; at the 60 cap, everything down to y 90 shows.
             GraphicsEx.SetClipEx(g, 20, 30, 190, stringH);
                    if (str != null)
                    {
                        for (int i = 0; i < str.Length; i++)
                        {
                            // The start depends only on the line count, so larger blocks start
                            // higher. With three lines, y = 48 - 18 = 30, and before offsets the
                            // baselines fall at 48, 64 and 80, each 16 pixels apart.
                            int y = 48 - str.Length * 6;
                             g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                            g.DrawString2(str[i], 118 + GraphicsEx.getDrawOffsetPosX(), y + 3 + 15 + GraphicsEx.getDrawOffsetPosY() + GraphicsEx.GetFontOffset(g) + 16 * i, 2);
                        }
                    }
                GraphicsEx.ClearClipEx(g);
            

            // The player figure is drawn at (16, 83) but clipped to a 24x27 box at (12, 66), so
            // only that part of it shows.
            GraphicsEx.SetClipEx(g, 12, 66, 24, 27);
            objects.Human.DrawHuman(g, 0, ap_.player.headID_, ap_.player.bodyID_, 16, 83);
            GraphicsEx.ClearClipEx(g);

            // stringH reaches its 60 cap at count 30, so the blinking icon and the 明白 button
            // appear just after the text is fully revealed.
            if (generalReportCount_ > 30)
            {
                // The icon is drawn only on frames where BlinkCount() returns true, which makes it
                // blink.
                if (blinkCount_.BlinkCount())
                {
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 205, 85, 86, 21, 7, 5);
                }
                DrawWindowBottom(g, winWidth, winHeight - 14, "明白", true, -1, -1, -1);
            }

        }

        /// <summary>
        /// value holds the old run in [0] and the new run in [1], as DrawCirculation reads them.
        /// The counter starts at 0 so the frame-based stages in Pro and Draw begin from the start.
        /// </summary>
        public static EventWindow CreateCirculation(int after, Publisher pub, int[] value = null)
        {
            EventWindow b = new EventWindow(EventWindow.TYPE_CIRCULATION, after, 0);
            b.winPub_ = pub;
            b.circulationCount_ = 0;
            b.circulationValue_ = value;

            int vecN = 3;

            objects.ObjectBase[] ob = new objects.ObjectBase[6];

            int speedUnit = 1;

            // The six stars sit in a ring around roughly (40, 58), and each velocity points away
            // from that centre. For example, ob[0] at (28, 43) moves (-1, -1) up and left, and
            // ob[2] at (58, 54) moves (1, 0) to the right.
            ob[0] = objects.ObjectBase.CreateGrowStar(28, 43, -speedUnit, -speedUnit, vecN);
            ob[1] = objects.ObjectBase.CreateGrowStar(52, 44, speedUnit, -speedUnit, vecN);
            ob[2] = objects.ObjectBase.CreateGrowStar(58, 54, speedUnit, 0, vecN);
            ob[3] = objects.ObjectBase.CreateGrowStar(53, 71, speedUnit, speedUnit, vecN);
            ob[4] = objects.ObjectBase.CreateGrowStar(33, 76, -speedUnit, speedUnit, vecN);
            ob[5] = objects.ObjectBase.CreateGrowStar(25, 57, -speedUnit, 0, vecN);

            // ProCirculation prunes this list and DrawCirculation draws it, so both work on the
            // same shared collection.
            b.growUpStar_ = new java.util.Vector();
            for (int i = 0; i < ob.Length; i++)
            {
                b.growUpStar_.AddElement(ob[i]);
            }
            return b;
        }

        /// <summary>
        /// Plays sound 7 once, on the fifth call, and steps every star, removing each one whose
        /// Process returns true. The window can only close on a BD key press after frame 40, which
        /// is once the new run has begun rolling into view.
        /// </summary>
        bool ProCirculation()
        {
            circulationCount_++;
            if (circulationCount_ == 5)
            {
                ap_.sndMana_.PlaySe(7);
            }
            // The loop walks backwards so that RemoveElementAt(i) only shifts elements already
            // visited; walking forwards would skip the element after each removal.
            for (int i = growUpStar_.Size() - 1; 0 <= i; i--)
            {
                objects.ObjectBase o0 = (objects.ObjectBase)growUpStar_.ElementAt(i);
                if (o0.Process())
                {
                    growUpStar_.RemoveElementAt(i);
                }
            }
            if (mySystem.ui.CanvasEx.GetKeyD(gc_, VPad.BD))
            {
                // A BD press at frame 40 or earlier is ignored, and the method returns false.
                if (circulationCount_ > 40)
                {
                    return true;
                }
            }
            return false;
        }

        void DrawCirculation(Graphics g)
        {
            int winWidth = EventWindow.DISP_DIALOG_WITDH;
            int winHeight = EventWindow.DISP_DIALOG_HEIGHT;
            AppData.DrawWindow(g, 0, "发行部数变化", winWidth, winHeight, 1, null, true, false);

            GraphicsEx.DrawStringBoldEx(g, winPub_.name, 140, 43,
                GraphicsEx.DEFAULT_COLOR_WHITE,
                GraphicsEx.DEFAULT_COLOR_BLACK,
                2);
            GraphicsEx.DrawStringBoldEx(g, winPub_.magazineName, 140, 59,
                GraphicsEx.DEFAULT_COLOR_WHITE,
                GraphicsEx.DEFAULT_COLOR_BLACK,
                2);
            
            int stringH = confidenceChangeCount_ * 2;
            if (stringH > 50)
            {
                stringH = 50;
            }
            
            // Before frame 40, the old run and a blinking "+diff" are shown; the gain is
            // visible during frames 0 to 10 of every 20.
            if (circulationCount_ < 40)
            {
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawStringEx(g, circulationValue_[0] + "万部", 140, 79, 2);
                if (circulationCount_ % 20 <= 10) {
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
                    // Adds half the old text's width to 140 plus a 4-pixel gap. This puts the gain
                    // just past the old number when that number is centred on 140.
                    int w = 140 + g.GetFont(null).StringWidth(circulationValue_[0] + "万部") / 2 + 4;

                    // With values {120, 150}, this draws "+30万部" in blue.
                    GraphicsEx.DrawStringEx(g, "+" + (circulationValue_[1] - circulationValue_[0]) + "万部", w, 79);
                }
            } else {
                // From frame 40, the new run slides from y 100 to 79 over 10 frames inside a
                // clip strip 14 pixels tall, so it appears to roll up into place.
                int diff = circulationCount_ - 40;
                int y = Graph.Easing(100, 79, 10, diff, 0);
                GraphicsEx.SetClipEx(g, 60, 68, 160, 14);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawStringEx(g, circulationValue_[1] + "万部", 140, y, 2);
                GraphicsEx.ClearClipEx(g);
            }
            winPub_.Draw(g, 14, 28);

            // Stars still in the list stop being drawn once the counter reaches GROW_UP_COUNT_MAX,
            // even if Process has not removed them.
            if (circulationCount_ < GROW_UP_COUNT_MAX)
            {
                for (int i = growUpStar_.Size() - 1; 0 <= i; i--)
                {
                    objects.ObjectBase o0 = (objects.ObjectBase)growUpStar_.ElementAt(i);
                    o0.Draw(g);
                }
            }

            // Starting 20 frames after the roll-up, the 原稿费UP label eases from y 56 to 48 over 10
            // frames.
            if (circulationCount_ >= 60)
            {
                int diff = circulationCount_ - 60;
                int y = Graph.Easing(56, 48, 10, diff, 100);
                GraphicsEx.DrawStringBoldEx(g, "原稿费UP", 44, y, GraphicsEx.DEFAULT_COLOR_WHITE, GraphicsEx.DEFAULT_COLOR_BLACK,
                    2);
            }

            String col = "因为老师的人气，部数增加了！";
            g.SetColor(222, 222, 222);
            GraphicsEx.FillRectEx(g, 12, winHeight - 40, 206, 24);

            // When the head and body IDs are equal and are 37, 38 or 39, the figure is drawn 15
            // pixels higher inside its 34x24 clip strip.
            int deformY = 0;
            if (winPub_.headID_ == winPub_.bodyID_)
            {
                if (winPub_.headID_ == 37
                    || winPub_.headID_ == 38
                    || winPub_.headID_ == 39)
                {
                    deformY = -15;
                }
            }
            GraphicsEx.SetClipEx(g, 10, winHeight - 40, 34, 24);
            objects.Human.DrawHuman(g, 0, winPub_.headID_, winPub_.bodyID_, 15, winHeight - 48 + 25 + deformY);
            GraphicsEx.ClearClipEx(g);

            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);

            GraphicsEx.DrawAnchorString(g, col,
                38, winHeight - 40 + 11 + 6,
                1);

            AddTouchListEx(2, 0, 0, 0, 0, 0, null);

        }

        public static EventWindow CreateDelivery(int after)
        {
            EventWindow b = new EventWindow(EventWindow.TYPE_DELIVERY, after, 0);
            // The nested dialog is created with type 1; in DrawDialog, type 1 is the two-button
            // 是/否 layout.
            b.dialog_ = EventWindow.CreateDialogWindow(0 - 1, "要马上交稿吗？", 1);
            return b;
        }

        /// <summary>
        /// Passes each frame to the nested dialog. When it finishes with dialogPushState 0 and a
        /// live request in state 1 or 2, the method zeroes that publisher's deadline and runs
        /// DeadLineExe(true) on the game scene. Any finish then clears dialog_ and returns true. A
        /// null dialog_ returns true at once, so calls after completion also report done.
        /// </summary>
        bool ProDelivery()
        {
            if (dialog_ != null)
            {
                if (dialog_.Process())
                {
                    if (dialog_.dialogPushState == 0)
                    {
                        // int.MinValue marks that there is no current request; it is checked
                        // before requestState_ is indexed with it.
                        if (ap_.player.requestIndex_ != int.MinValue)
                        {
                            if (ap_.player.requestState_[ap_.player.requestIndex_] == 1
                                || ap_.player.requestState_[ap_.player.requestIndex_] == 2)
                            {
                                // The publisher is found by the player's myRoad_ row and the
                                // request index, the same index used for requestState_.
                                Publisher pub = ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_];
                                pub.deadLine_ = 0;

                                form.GameScene f = (form.GameScene)ap_.forms_[AppData.FORMID_GAME];
                                f.DeadLineExe(true);

                            }
                        }
                    }

                    // Clearing the dialog also stops DrawDelivery from painting it.
                    dialog_ = null;
                    return true;
                }
            } else {
                return true;
            }
            return false;
        }

        void DrawDelivery(Graphics g)
        {
            if ( dialog_!= null) {
                dialog_.Draw(g);
            }
        }

        /// <summary>
        /// 领奖界面
        /// </summary>
        /// <param name="after">之后应该发生的事情</param>
        /// <param name="pub">Pub类</param>
        /// <param name="com">Comic类</param>
        public static EventWindow CreateAwardRace(int after, Publisher pub, Comic com)
        {
            EventWindow c = new EventWindow(EventWindow.TYPE_AWARD_RACE, after, 0);
            c.winPub_ = pub;
            c.winCom_ = com;
            return c;
        }

        bool ProAwardRace()
        {
            // The soft labels are set again on every frame. Either VC or BD closes the window on
            // the frame it is pressed.
            gc_.SetSoftLabel(String.Empty, "返回", null, null);
            if (mySystem.ui.CanvasEx.GetKeyD(gc_, VPad.VC))
            {
                return true;
            }


            if (mySystem.ui.CanvasEx.GetKeyD(gc_, VPad.BD))
            {
                return true;
            }
            return false;
        }

        void DrawAwardRace(Graphics g)
        {
            int winWidth = EventWindow.DISP_DIALOG_WITDH;
            int winHeight = EventWindow.DISP_DIALOG_HEIGHT;
            AppData.DrawWindow(g, 0, winPub_.name + " 奖项比例状况", winWidth,
                winHeight, 1, null, true, false);

            // 月
            int month = ap_.player.stateList[3];
            // 年
            int year = ap_.player.stateList[4];

            // 开催日期
            int day = ap_.player.stateList[5];

            // stateList[3] is treated as the month index. A cutoff of year 15, day 11 flips which
            // parity marks the announcement. From then on, odd gives month = index % 12 + 1 with
            // isMonth set, and even gives (index + 1) % 12 + 1. Before it, odd gives index % 12 +
            // 1, and even keeps the raw index with isMonth set. For example, index 5 after the
            // cutoff gives 6, or 8 when nominatFlag_ is 1. Index 4 gives 6 with isMonth false.
            bool isMonth = false;
            if (ap_.player.stateList[3] % 2 == 1)
            {
                month = (ap_.player.stateList[3] % 12) + 1;
                if (year > 15 || (year == 15 && day >= 11))
                {
                    isMonth = true; // 公布
                    if (winPub_.nominatFlag_ == 1)
                    {
                        month = ((month + 1) % 12) + 1;
                    }
                }
            }
            else
            {
                if (year > 15 || (year == 15 && day >= 11))
                {
                    month = ((ap_.player.stateList[3] + 1) % 12) + 1;
                }
                else
                {
                    isMonth = true; // 公布
                    if (winPub_.nominatFlag_ == 1)
                    {
                        month = ((month + 1) % 12) + 1;
                    }
                }
            }

            g.SetColor(220, 200, 172);
            GraphicsEx.DrawRectEx(g, 35, 24, 160, 20);
            g.SetColor(255, 255, 128);
            GraphicsEx.FillRectEx(g, 36, 25, 159, 19);
            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
            GraphicsEx.DrawStringEx(g, "下次大奖公布", 46, 39);
            GraphicsEx.DrawStringEx(g, month + "月15日", 186, 39,
                        4);

            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(165), 14, 64);

            String[] str = new String[] { "", "" };

            // Any value other than 1 in getTrophyFlag_[2] takes the already-won branch. The colour
            // each branch sets is still in effect for the message loop below.
            if (winPub_.getTrophyFlag_[2] == 1)
            {
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                // When it is the announcement month and nominatFlag_ is 1, the candidate name is
                // left out; the same condition picks the not-nominated message below.
                if (isMonth && winPub_.nominatFlag_ == 1)
                {

                }
                else
                {
                    GraphicsEx.DrawStringEx(g, KairoText.LT("候补作品「<0>」", winCom_.name_),
                                42, 59);
                }

                if (isMonth && winPub_.nominatFlag_ == 1)
                {
                    str[0] = "这次没有被提名，";
                    str[1] = "下次继续努力吧！";
                }
                else if (SerialEvent.TermAnalysis(ap_.subEvent, winPub_.winnigTerm_,
                        winPub_.winnigTermStr_, winCom_, winPub_))
                { // 奖项分析中确信能得到，(会分析到的话没必要再进行下面的分析了)
                    str[0] = "状态不错！保持现在的人气";
                    str[1] = "不要回落吧。";
                }
                else if (SerialEvent.TermAnalysis(ap_.subEvent, winPub_.nominatTerm_,
                        winPub_.nominatTermStr_, winCom_, winPub_))
                { // 奖项分析中确信可以提名
                    str[0] = "要获得大奖，";
                    str[1] = "人气可能还不够。";
                }
                else
                {
                    str[0] = "现在这个样子很困难。";
                    str[1] = "以人气上位为目标努力吧。";
                }

            }
            else
            {
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
                str[0] = "您已经获得大奖了。";
                str[1] = "恭喜您。";
            }

            // 显示信息
            for (int i = 0; i < str.Length; i++)
            {
                GraphicsEx.DrawStringEx(g, str[i], 22, 79 + (i * 16));
            }

            // 人物显示
            int deformY = 0;
            // Same figure adjustment as in DrawCirculation, but only 10 pixels here, inside a
            // 30x34 clip.
            if (winPub_.headID_ == winPub_.bodyID_)
            {
                if (winPub_.headID_ == 37
                        || winPub_.headID_ == 38
                        || winPub_.headID_ == 39)
                {
                    deformY = -10;
                }
            }
            GraphicsEx.SetClipEx(g, 196, 64, 30, 34);
            objects.Human.DrawHuman(g, 2, winPub_.headID_,
                winPub_.bodyID_, 196, 86 + deformY);

            GraphicsEx.ClearClipEx(g);

            // The footer uses size 11, and the size goes back to 12 afterwards, so later drawing
            // on g uses 12.
            GraphicsEx.SetFontSize(g, 11);
            GraphicsEx.DrawStringBoldEx(g, "需要连载到公布前一个月", 14, winHeight - 16 - 1,
                        GraphicsEx.DEFAULT_COLOR_WHITE, GraphicsEx.DEFAULT_COLOR_BLACK, 1);
            GraphicsEx.SetFontSize(g, 12);

            AddTouchListEx(2, 0, 0, 0, 0, 0, null);

        }

        public static EventWindow CreateProblemTrans(int after, int point)
        {
            EventWindow b = new EventWindow(EventWindow.TYPE_PROBLEM_TRANS, after, 0);
            b.problemTransPoint_ = 0;
            // Only the passed point is kept; DrawProblemTrans shows it as a number image.
            b.problemTransPoint_ = point;
            return b;
        }

        /// <summary>
        /// Counts calls and closes once the count passes 10; starting from 0, the eleventh call
        /// returns true.
        /// </summary>
        bool ProProblemTrans()
        {
            problemTransCount_++;
            if (problemTransCount_ > 10)
            {
                return true;
            }
            return false;
        }

        void DrawProblemTrans(Graphics g)
         {
            int w = EventWindow.DISP_WINDOW_WITDH;
            int h = 218;
            // Centres a window of this size on the 240x240 screen; the offset holds for the number
            // draw that follows and is reset after it.
            int[] pos = GraphicsEx.GetAnchorPos(w, h, 0, 0, 240, 240, 2);
            GraphicsEx.SetOffsetPos(pos[0], pos[1]);

            // The y position drops by one pixel for each count, so the number rises from 29 toward
            // 18 while the window lives.
            AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + problemTransPoint_, 218, 29 - problemTransCount_, 1, 80, 8, 12, 0, 4);
            GraphicsEx.SetOffsetPos(0, 0);
         }

        /// <summary>
        /// 显示信息
        /// </summary>
       public static void DrawDialog(Graphics g, string[] text, int type, int focus)
        {
            // Draws the shared 信息 box, buttons and centred lines and registers touch entries, but
            // never reads focus. With type 1, the two touch rectangles split the width at w / 2.
            // Any other type makes the whole game area one touch region, so any tap confirms.
            int w = EventWindow.DISP_DIALOG_WITDH;
            int h = EventWindow.DISP_DIALOG_HEIGHT;
            AppData.DrawWindow(g, 0, "信息", w,
                h, 1, null, true, true);

            Canvas gc = Canvas.GetInstance();
            // 计算画面显示的偏移量和UI坐标的偏移量
            int[] pos = GraphicsEx.GetOffSetPos();

            if (type == 1)
            { // 存在是和不是的场合表示
                        DrawGeneralBottom(g, 20, h - 17, "是", false);
                        DrawGeneralBottom(g, w / 2 + 10, h - 17,
                            "否", false);
				AddTouchListEx( 3, 20,h-34,w/2-20,18,
						196608,
						TouchOption.Create().Margin( 10,0,20,20 )
					);
				AddTouchListEx( 3, w/2,h-34,w/2-20,18,
						196609,
						TouchOption.Create().Margin( 0,10,20,20 )
					);
            }
            else
            { // 单个按钮的场合表示
                DrawGeneralBottom(g, w / 2 - 40, h - 17, "明白",
                            false);

				AddTouchList( 3, 0 ,0, surface.GameView.GetInstance().GetGameWidth(),surface.GameView.GetInstance().GetGameHeight(),
						196608, 
						TouchOption.Create().Margin( 0,0,10,10 )
				);
            }
            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
            // Each extra line moves the block up 6 pixels. With two lines, a font height of 12 and
            // a zero offset, y = 87 + 12 - 6 - 4 = 89, then 104.
            for (int i = 0; i < text.Length; i++)
            {
                GraphicsEx.DrawAnchorString(g, text[i],
                        27 - pos[0],
                        87 + i * 15
                                + g.GetFont(null).GetHeight() - 6
                                * (text.Length - 1) - pos[1] - 4,
                        187, 58,
                        2);
            }
            // Resetting the offset keeps an offset set by the caller from leaking into later
            // drawing.
            GraphicsEx.SetOffsetPos(0, 0);
        }

        /// <summary>
        /// Uses the same text layout as DrawDialog but without its 4-pixel lift, and has one
        /// DrawWindowBottom button labelled by button. Its own body adds no touch entry.
        /// </summary>
        public static void DrawExDialog(Graphics g, string title, string[] text, string button)
        {            

            int w = EventWindow.DISP_DIALOG_WITDH;
            int h = EventWindow.DISP_DIALOG_HEIGHT;
            AppData.DrawWindow(g, 0, title, w,
                h, 1, null, true, true);

            Canvas gc = Canvas.GetInstance();
            // 计算画面显示的偏移量和UI坐标的偏移量
            int[] pos = GraphicsEx.GetOffSetPos();

           
            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
            for (int i = 0; i < text.Length; i++)
            {
                GraphicsEx.DrawAnchorString(g, text[i],
                        27 - pos[0],
                        84 + i * 15
                                + g.GetFont(null).GetHeight() - 6
                                * (text.Length - 1) - pos[1],
                        187, 58,
                        2);
            }

            DrawWindowBottom(g, w, h - 14, button, true,
                        -1, -1, -1);
            GraphicsEx.SetOffsetPos(0, 0);
        }

        public static void DrawCommodityDialog(Graphics g, string[] text, int focus, int pay, int evId)
        {
            int w = EventWindow.DISP_WINDOW_WITDH;
            int h = 218;

            AppData.DrawWindow(g, 0, "商品化", w, h, 1, null, true, true);

            AppData ap = AppData.GetInstance();


            GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(117), 9, 25);
            GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(35), 30, 31);


            objects.Human.DrawHuman(g, 2, ap.player.headID_, ap.player.bodyID_, 100 + 34, 54);


            int x = 16;
            if ( evId != -1 ) {
 			   // Valid rows are 0 to 12, taken from a sheet of 48-pixel tiles laid out 7 per row.
 			   // For example, evId 20 gives row 9, whose source is (96, 48). evId -1, or any value
 			   // that falls outside the range, draws no icon.
 			   int row = evId - 11;
 				if ( row >= 0 && row < 13) {
					GraphicsEx.DrawImageEx( g,  AppData.GetInstance().commonImg.GetImg( 166 ),  x,  124,  48*(row%7),  48*(row/7),  48, 48 );
				}
			}
			
			x += 60;
            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
            for (int i = 0; i < text.Length; i++)
            {
                GraphicsEx.DrawAnchorString(g, text[i],
                    x, 136 + 16 * i, 1);
            }

            GraphicsEx.DrawStringEx(g, "报酬", x, 168);
            GraphicsEx.DrawAnchorString(g,
                    mySystem.ui.CanvasEx.CommaSeparate(pay) + "万円", x
                            + 85, 168, 4);

            // focus 0 highlights 接受 and focus 1 highlights 拒绝; any other value highlights neither.
            DrawGeneralBottom(g, 24, h - 17, "接受", focus == 0);
            // Both touch rectangles are 80x24 at y 180, lined up with their buttons at x 24 and x
            // 128.
            AddTouchListEx(3, 24, 120 + 60, 80, 24, 196608, null);

            DrawGeneralBottom(g, 128, h - 17, "拒绝",
                    focus == 1);
            AddTouchListEx(3, 128, 120 + 60, 80, 24, 196609, null);

        }

       /// <summary>
       /// Modes 0 to 3 set the title suffix, the button label and the figure image group. Any other
       /// mode leaves the title as 助手 and the button label empty.
       /// </summary>
       private void DrawAssistantPage(Graphics g, int mode, int index, int size, int focus)
         {
             int w = EventWindow.DISP_WINDOW_WITDH;
             int h = 218;
             String title = "助手";

             int imgG = 0;
             String st = string.Empty;
             if (mode == 0)
             {
                 imgG = 0;
                 title += "的采用";
                 st = "雇佣";
             }
             if (mode == 1)
             {
                 imgG = 2;
                 title += "的情报";
                 st = "解雇";
             }
             if (mode == 2)
             {
                 imgG = 0;
                 title += "的成长";
                 st = "确定";
             }
             if (mode == 3)
             {
                 imgG = 0;
                 title += "发现";
                 st = "关闭";
             }

             bool moveLeftF = false;
             // The page counter and arrows appear only when size is above 1 and neither size nor
             // focus is int.MinValue. focus is zero-based, so focus 0 of 3 shows 1/3.
             if (1 < size && size != int.MinValue
                     && focus != int.MinValue)
             {
                title += "\u3000" + (focus + 1) + "/" + size;
                 moveLeftF = true;
             }
             AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);

             AppData.DrawBox(g, 8, 45, 218, 137);
             if (moveLeftF)
             {
                 AppData.DrawMoveArrow(g, 1, 2, 20, 5, 186);
                 // The left and right halves of the top 48 pixels act as page-turn touch regions.
                 AddTouchListEx(1, 0, 0, 120, 48, 65552, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
                 AddTouchListEx(1, 120, 0, 120, 48, 65554, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));

             }

             AssistantData ass = ap_.assiData_[index];
             g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
             GraphicsEx.DrawAnchorString(g, ass.name, 0, 38, w,
                     0, GraphicsEx.ANCHOR_WIDTH_CENTER);

             GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(127), 10, 45);
             g.SetColor(59, 112, 112);
             GraphicsEx.DrawStringEx(g, "月薪", 96, 76);
             GraphicsEx.DrawStringEx(g, "所持计划", 84, 102);
             g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
             GraphicsEx.DrawAnchorString(g,
                    mySystem.ui.CanvasEx.CommaSeparate(ass.pay_) + "万円", 185, 76,
                        2);
             // A havePlan_ value of 0 shows 无; any other value is used as an index into
             // ap_.planData_.
             if (ass.havePlan_ != 0)
             {
                 GraphicsEx.DrawAnchorString(g,
                        ap_.planData_[ass.havePlan_].name, 185, 102, 2);
             }
             else
             {
                 GraphicsEx.DrawAnchorString(g, "无", 185, 102, 2);
             }
             if (mode == 0 || mode == 1 || mode == 3)
             {
                objects.Human.DrawHuman(g, imgG, ass.headID, ass.bodyID, 38, 89);
             }
            else if (mode == 2)
            {
                objects.Human.DrawHuman(g, imgG, ass.headID, ass.bodyID, 38, 89);
            }

             g.SetColor(101, 188, 255);
             GraphicsEx.DrawRectEx(g, 24, 127, 189, 32);
             g.SetColor(249, 249, 249);
             GraphicsEx.FillRectEx(g, 24+1, 127+1, 189-2, 32-2);
             g.SetColor(59, 112, 112);
             // skillStrList[1] labels param_[0] and skillStrList[2] labels param_[1]; each value
             // is drawn as a number image to the right of its label.
             GraphicsEx.DrawStringEx(g, Player.skillStrList[1], 41, 148);

			main.AppData.DrawNumImage( g, AppData.GetInstance().commonImg.GetImg(1) , ""+ass.param_[0], 108, 137, 1, 80, 8, 12, 0, 4 );
             GraphicsEx.DrawStringEx(g, Player.skillStrList[2], 136,  148);

			main.AppData.DrawNumImage( g, AppData.GetInstance().commonImg.GetImg(1) , ""+ass.param_[1], 202, 137, 1, 80, 8, 12, 0, 4 );

            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
            GraphicsEx.DrawAnchorString(g, ass.introduce, w / 2, 176,
                    2);

             int col = GraphicsEx.DEFAULT_COLOR_BLACK;
             if ( mode == 1 ) {
                col = GraphicsEx.DEFAULT_COLOR_RED;
             }

             // The bottom button carries the label picked by mode, so an unlisted mode draws it
             // with an empty label.
             DrawWindowBottom( g, w, h -14, st, true, -1, -1, -1);
         }

    }
}
