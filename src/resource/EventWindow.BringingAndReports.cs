/*
 * Runs short dialog events for an EventWindow: a publisher's self-introduction scene, a comic
 * evaluation, an auto-refusal choice, a confidence change, a serial chapter result, a first stage
 * or theme experience award and a general report. Most events follow the same pattern. A static
 * Create method builds the window with its type constant and event fields, a Pro method runs once
 * per frame and returns true when the event should close, and a Draw method renders from those
 * same fields. Frame counters advanced in the Pro methods drive the fades, clip reveals and the
 * earliest frame at which confirmation is accepted. Some Pro methods write to the player or
 * publisher only at confirmation.
 */
using java.util;
using kairo.unity.ui;
using main;
using mySystem.lib.counter;
using mySystem.lib.graphics;
using mySystem.ui;
using objects;
using script;

namespace resource
{
	public partial class EventWindow{

	//自荐
	private void DrawBringing(Graphics g){
		//基本描画
		int w=DISP_DIALOG_WITDH;
		int h=DISP_DIALOG_HEIGHT;
		AppData.DrawWindow(g,0,"自荐",w,h,1,null,true,false);
		//クリッピング設定
		int headerImgX=30,headerImgY=28;
		int headerWid=166,headerHei=68;
		//ヘッダ絵描画
		if(bringingStep_==0){
			// Step 0: the player sprite moves right 2 pixels per count from the header's left edge
			// inside the clip, so at count 20 it is at x 70.
			int playerX=bringingCount_*2+headerImgX;
			GraphicsEx.DrawImageEx(g,AppData.GetInstance().commonImg.GetImg(162),headerImgX,headerImgY);
				// The clip is one pixel inside the header frame, so walking sprites and the fade
				// stay within the 166x68 picture.
				GraphicsEx.SetClipEx(g,headerImgX+1,headerImgY+1,headerWid,headerHei);
			//吹き出し
			if(bringingCount_<30){
				DrawFukidashi(g,playerX,headerImgY+54,bringingComment_[0]);
			}
				//描画
				Human.DrawHuman(g,1,ap_.player.headID_,ap_.player.bodyID_,playerX,headerImgY+50);
				int[] pos=GetEnvelopePos(1,Human.counter_.GetPassCount(),playerX,headerImgY+50);
				if(pos!=null){
					GraphicsEx.DrawImageEx(g,AppData.GetInstance().commonImg.GetImg(163),pos[0],pos[1]);
				}
			//暗転
			if(bringingCount_>40){
				// The fade-out starts after count 40 and darkens by 12 per count: count 45 gives
				// 60, and from about count 62 the clamp holds it at 255.
				int fillCol=(bringingCount_-40)*12;
				fillCol=AppData.Clamp(fillCol,0,255);
				ap_.FillScreen2(g,GraphicsEx.DEFAULT_COLOR_BLACK,fillCol);
			}
			//クリッピング解除
				GraphicsEx.ClearClipEx(g);
		}
		// Steps 1 and up swap to header image 161. Each step draws the player differently: walking
		// in step 1, standing at x 110 in steps 2 and 4, and pose 15 with a speech balloon in step
		// 3.
		if(bringingStep_>=1){
			GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(161), headerImgX, headerImgY);
				GraphicsEx.SetClipEx(g,headerImgX+1,headerImgY+1,headerWid,headerHei);
			int playerX=bringingCount_*2+headerImgX;
			//ヘッダキャラ描画
			if(bringingStep_==1){
					Human.DrawHuman(g,1,ap_.player.headID_,ap_.player.bodyID_,playerX,headerImgY+50);
					int[] pos=GetEnvelopePos(1,Human.counter_.GetPassCount(),playerX,headerImgY+50);
					if(pos!=null){
						GraphicsEx.DrawImageEx(g,AppData.GetInstance().commonImg.GetImg(163),pos[0],pos[1]);
					}
			}
			if(bringingStep_==2){
				playerX=80+headerImgX;
					Human.DrawHuman(g,0,ap_.player.headID_,ap_.player.bodyID_,playerX,headerImgY+50);
					int[] pos=GetEnvelopePos(0,Human.counter_.GetPassCount(),playerX,headerImgY+50);
					if(pos!=null){
						GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(163), pos[0], pos[1]);
					}
			}
			if(bringingStep_==3){
				playerX=80+headerImgX+2;
				//吹き出し
				if(bringingCount_<30){
					DrawFukidashi(g,playerX,headerImgY+50,bringingComment_[1]);
				}
					//描画
					Human.DrawHuman(g,15,ap_.player.headID_,ap_.player.bodyID_,playerX,headerImgY+50+8);
					// Step 3 draws the body 8 pixels lower than the envelope's base y, so the
					// envelope is placed from the unshifted point.
					int[] pos=GetEnvelopePos(15,Human.counter_.GetPassCount(),playerX,headerImgY+50);
					if(pos!=null){
						GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(163), pos[0], pos[1]);
					}
			}
			if(bringingStep_==4){
				playerX=80+headerImgX;
					Human.DrawHuman(g,0,ap_.player.headID_,ap_.player.bodyID_,playerX,headerImgY+50);
			}
			if(bringingStep_==4){
				playerX=bringingCount_*2+headerImgX;
				//吹き出し
				if(bringingCount_<30){
					DrawFukidashi(g,148,headerImgY+50,bringingComment_[2]);
				}
			}
			//自分の描画
			int nowFrame=bringingCount_/6%Human.animList[2].Length;
			Human.DrawHuman(g,2,nowFrame,winPub_.headID_,winPub_.bodyID_,146,headerImgY+50);
			//暗転
			if(bringingStep_==1&&bringingCount_<20){
				int fillCol=255-bringingCount_*12;
				fillCol=AppData.Clamp(fillCol,0,255);
				ap_.FillScreen2(g,GraphicsEx.DEFAULT_COLOR_BLACK,fillCol);
			}
			//クリッピング解除
				GraphicsEx.ClearClipEx(g);
		}
		//会話文
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawAnchorString(g,winPub_.name+"自荐了",120,headerImgY+86,2);
		//touch描画
		AddTouchListEx(2,0,0,0,0,0,null);
	}

	//吹き出し描画
	public void DrawFukidashi(Graphics g,int x,int y,int type){
		// The balloon's top-left corner is 26 pixels left of and 40 pixels above the anchor point;
		// x 100 gives 74.
		int balloonTopLeftX=x-10-20+10-6;
			int balloonTopLeftY=y-20-20;
		//上下左右
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(7),balloonTopLeftX,balloonTopLeftY, 2,130, 72,18);
		// This second piece, 5x5 at offset (32,16), is drawn below the 72x18 body, presumably as
		// the balloon's tail.
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(7),balloonTopLeftX+32,balloonTopLeftY+16,74,130, 5,5);
		//内容描画
		MySprite sp=ObjectBase.balloonList[type];
		// The sprite selected by type is centred, with anchor mode 2, inside the 72x18 balloon
		// body.
		int[] anc=GraphicsEx.GetAnchorPos(sp.w,sp.h,
			balloonTopLeftX,balloonTopLeftY,72,18,2);
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(8),sp, anc[0],anc[1]);
	}
	//封筒の位置pointで特定し描画
	public int[] GetEnvelopePos(int state,int count,int x,int y){
		MySprite envelope=null;
		// Looks for a sprite whose imageID is 1 in frame count of animation list state, stopping
		// at the first match. Frames with a single sprite are skipped.
		for(int i=0;i<Human.animList[state].Length;i++){
			MySprite[] sp=Human.animList[state][count];
			if(1<sp.Length){
				for(int j=0;j<sp.Length;j++){
					if(sp[j].imageID==1){	//封筒
						envelope=sp[j];
						break;
					}
				}
			}
			if(envelope!=null)break;
		}
		// The envelope point is the caller's x,y plus the sprite's own offset plus a per-frame
		// correction. For state 0, frame 1 and an envelope at (2,3), drawing at (110,78) gives
		// (109,91). The tables have two rows for states 0 and 15 and four rows otherwise, so count
		// must stay within those ranges.
		if(envelope!=null){
			int[][] v;
			if(state==0){
				v=new int[][]{
					new int[]{-3,10},
					new int[]{-3,10},
				};
			}else if(state==15){
				v=new int[][]{
					new int[]{21,0},
					new int[]{21,0},
				};
			}else{
				v=new int[][]{
					new int[]{-3,10},new int[]{4,9},new int[]{-3,10},new int[]{-6,8},
				};
			}
			return new int[]{x+envelope.x+v[count][0],y+envelope.y+v[count][1]};
		}
		// Returns null when no envelope sprite is found; callers then skip drawing the envelope.
		return null;
	}

	//評価のイベント
	public static EventWindow CreateEvaluation(int after,Comic com,Publisher pub,int judg){
		// judg is stored in winExeNum_, and DrawEvaluation uses it to choose the balloon sentence.
		return new EventWindow(TYPE_EVALUATION,after,0){
			winPub_=pub,
			winCom_=com,
			winExeNum_=judg};
	}
	//評価操作処理
	private bool ProEvaluation(){
		// The evaluation closes on the first BD press, with no minimum display time.
		if(CanvasEx.GetKeyD(gc_,VPad.BD)){
			return true;
		}
		return false;
	}
	//評価描画
	private void DrawEvaluation(Graphics g){
		//基本描画
		int w=DISP_DIALOG_WITDH;
		int h=DISP_DIALOG_HEIGHT;
		AppData.DrawWindow(g,0,winCom_.name_+"的评价",w,h,1,null,true,false);
		//人物絵描画
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(165),14,24);
		//吹き出し文
		string str="一般般";
		// Only judg values 1 to 4 have their own sentence. 0 or any other value keeps the default
		// text.
		if(winExeNum_==1)str="很难在本杂志上\n进行刊登";
		if(winExeNum_==2)str="还算有趣";
		if(winExeNum_==3)str="是一部会有反响的\n作品";
		if(winExeNum_==4)str="很棒的内容！！";
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawStringEx(g,str,20,39);
		//絵を変更した場合
		int top=0;
		// Publishers whose head and body IDs are equal and are 37, 38 or 39 are drawn 15 pixels
		// higher so they fit the 30x34 clip.
		if(winPub_.headID_==winPub_.bodyID_){
			if(winPub_.headID_==37||winPub_.headID_==38||winPub_.headID_==39){
				top=-15;
			}
		}
		//クリッピング設定
		GraphicsEx.SetClipEx(g,196,24,30,34);
		//キャラ描画
		Human.DrawHuman(g,2,winPub_.headID_,winPub_.bodyID_,196,46+top);
		//クリッピング解除
		GraphicsEx.ClearClipEx(g);
		//評価状況
		//評価文字右寄せ
		int evAncX=29;
		int evAncY=61;
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(148),evAncX-15,evAncY);
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawStringEx(g,"综合评价",evAncX+5+2,evAncY+15);
		//評価項目
		GraphicsEx.DrawStringEx(g,"画力",evAncX+5+16,evAncY+15+16+1);
		GraphicsEx.DrawStringEx(g,"故事",evAncX+5+16,evAncY+15+16+16+2+1);
		GraphicsEx.DrawStringEx(g,"角色",evAncX+104+16-4-4,evAncY+15+16+1);
		GraphicsEx.DrawStringEx(g,"个性",evAncX+92+16-4-1+10,evAncY+15+16+16+2+1);
		//評価項目の文字とゲージの描画位置
		int[][] drawPos=new int[][]{
			new int[]{evAncX+118,evAncY+4-1},
			new int[]{evAncX+57+8,evAncY+20},
			new int[]{evAncX+57+8,evAncY+37+1},
			new int[]{evAncX+165,evAncY+20},
			new int[]{evAncX+165,evAncY+37+1},
		};
		//ゲージ系列描画
		for(int i=0;i<2;i++){
			for(int j=0;j<2;j++){
				// Draws four 15x15 icons in a 2x2 grid, 94 pixels apart horizontally and 18
				// vertically. The source row 15*(i*2+j) selects icons 0 to 3 in reading order.
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(39),evAncX-3+j*94+2,evAncY+19+i*18,
					0,15*(i*2+j),15,15);
			}
		}
		//ゲージ星描画
		for(int i=0;i<winCom_.gradePoint_.Length;i++){
			//星が-1=get_no_point2枚
			if(winCom_.gradePoint_[i]<0){
					// A negative grade shows the source cell at x 0. Grades 0 to 4 use source x
					// (grade+1)*14, so grade 0 reads from 14 and grade 4 from 70. drawPos has five
					// rows, so gradePoint_ can have at most five entries.
					GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(23),
						drawPos[i][0]+1,drawPos[i][1]-1+1,0,28,14,14);
			}else{	//0~4の星計14pixel
					GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(23),
						drawPos[i][0]+1,drawPos[i][1]-1+1,
						(winCom_.gradePoint_[i]+1)*14,28,14,14);
			}
		}
		//タッチリスト追加
		AddTouchListEx(2,0,0, 0,0, 0, null);
	}

	//自動拒否状態の処理のイベント
	public static EventWindow CreateAutoDenial(int after,Publisher pub,int type){
		// type chooses which publisher setting ProAutoDenial writes: 0 for one-shot requests, 1
		// for serial requests.
		return new EventWindow(TYPE_AUTO_DENIAL,after,1){
			winPub_=pub,
			denialType=type};
	}

	//自動拒否状態の操作処理
	private bool ProAutoDenial(){
		gc_.SetSoftLabel("","返回",null,null);
		// VC closes the dialog without changing either setting.
		if(CanvasEx.GetKeyD(gc_,VPad.VC)){
			return true;
		}
		winFocus_[0]=FocusPro(winFocus_[0],2,1);
		if(CanvasEx.GetKeyD(gc_,VPad.BD)){
			// On confirm, focus 1 (the "always refuse" button on the left) writes 0 and focus 0
			// writes 1 to the chosen setting. Any denialType other than 0 or 1 closes without
			// writing anything.
			if(denialType==0){
				if(winFocus_[0]==1){
					winPub_.readOneAutoDenial_=0;
				}else{
					winPub_.readOneAutoDenial_=1;
				}
			}else if(denialType==1){
				if(winFocus_[0]==1){
					winPub_.serialAutoDenial_=0;
				}else{
					winPub_.serialAutoDenial_=1;
				}
			}
			return true;
		}
		return false;
	}
	//自動拒否状態の描画
	private void DrawAutoDenial(Graphics g){
		//基本描画
		int w=DISP_DIALOG_WITDH;
		int h=DISP_DIALOG_HEIGHT;
		string str1=(denialType==0)?"读切":"连载";
		AppData.DrawWindow(g,0,str1+"委托的应对",w,h,1,null,true,true);
		//文字
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawAnchorString(g,winPub_.name+"的",120, 47,2);
		GraphicsEx.DrawAnchorString(g,str1+"委托要始终拒绝吗？",120,63,2);
		//下タブ
		DrawGeneralBottom(g,128,h-17,"手动判断",winFocus_[0]==0);
		// Touch IDs hold 3 in the bits from 16 up and the button's focus index in the low bits,
		// giving 196608 for "manual" and 196609 for "always refuse".
		AddTouchListEx(3,128,90,80,24, 3<<16,null);
		DrawGeneralBottom(g,24,h-17,"始终拒绝",winFocus_[0]==1);
		AddTouchListEx(3,24,90, 80,24, 3<<16|1,null);
	}

	//信頼度変化のイベント
	public static EventWindow CreateConfidenceChange(int after,Publisher pub,int type){
		EventWindow e=new EventWindow(TYPE_CONFIDENCE_CHANGE,after,1);
		e.winPub_=pub;
		e.confidenceChangeType=type;
		e.confidenceChangeCount_=0;
		//星エフェクト
		ObjectBase[] tmp=new ObjectBase[6];
		int d=1;
		tmp[0]=ObjectBase.CreateGrowStar(28,43,-d,-d,3);
		tmp[1]=ObjectBase.CreateGrowStar(52,44,d,-d,3);
		tmp[2]=ObjectBase.CreateGrowStar(58,54,d,0,3);
		tmp[3]=ObjectBase.CreateGrowStar(53,71,d,d,3);
		tmp[4]=ObjectBase.CreateGrowStar(33,76,-d,d,3);
		tmp[5]=ObjectBase.CreateGrowStar(25,57,-d,0,3);
		e.growUpStar_=new Vector();
		for(int i=0;i<tmp.Length;i++){
			((Vector<object>)e.growUpStar_).AddElement(tmp[i]);
		}
		return e;
	}

	//信頼度変化の操作処理
	private bool ProConfidenceChange(){
		// The counter rises once per frame and is shared with the draw method, which uses it for
		// the text reveal and the darkening alpha.
		confidenceChangeCount_++;
		//効果音は初回のみ
		if(confidenceChangeCount_==5){
			if(confidenceChangeType==1)ap_.sndMana_.PlaySe(7);
			if(confidenceChangeType==2)ap_.sndMana_.PlaySe(8);
		}
		//星エフェクト
		if(confidenceChangeType==1){
			// Stars are processed only for an increase. The loop walks backwards, so removing a
			// finished star does not skip the one after it.
			for(int i=((Vector<object>)growUpStar_).Size()-1;0<=i;i--){
				ObjectBase o=(ObjectBase)((Vector<object>)growUpStar_).ElementAt(i);
				if(o.Process()){
					((Vector<object>)growUpStar_).RemoveElementAt(i);
				}
			}
		}
		// Confirmation is ignored for the first 20 frames, so the reveal is at least partly shown.
		if(CanvasEx.GetKeyD(gc_,VPad.BD)&&confidenceChangeCount_>20){
			return true;
		}
		return false;
	}
	//信頼度変化の描画
	private void DrawConfidenceChange(Graphics g){
		//基本描画
		int w=DISP_DIALOG_WITDH;
		int h=DISP_DIALOG_HEIGHT;
		string str1="亲密度"+((confidenceChangeType==1)?"提升":"降低");
		AppData.DrawWindow(g,0,str1,w,h,1,null,true,false);
		//登場人物名
		GraphicsEx.DrawStringBoldEx(g,winPub_.name,140,43,
			GraphicsEx.DEFAULT_COLOR_WHITE,GraphicsEx.DEFAULT_COLOR_BLACK,2);
		//会話
		//信頼度変化表示メッセージ
		int limitFrame=confidenceChangeCount_*2;
		// The clip height grows 2 pixels per frame from y 44 up to 50, so the message and the
		// confidence row appear top-down and are fully shown from frame 25.
		if(limitFrame>50){	//文字だけ先に描画
			limitFrame=50;
		}
		GraphicsEx.SetClipEx(g,74,44,144,limitFrame);
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		string str2=(confidenceChangeType==1)?"关系加深了！":"气氛尴尬了……";
		GraphicsEx.DrawAnchorString(g,str2,140,61,2);
		//表示メッセージの後に規定値表示
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
		GraphicsEx.DrawAnchorString(g,"亲密度",92,79,1);
		// Zero confidence shows a text label instead of stars. Otherwise five empty frames are
		// drawn, and they are filled up to the confidence value only when noRequestModeFlag_ is 1.
		if(winPub_.confidence_!=0){
			for(int i=0;i<5;i++){
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(7),130+i*14,63,18,150,13,13);
			}
			if(winPub_.noRequestModeFlag_==1){
				for(int i=0;i<winPub_.confidence_;i++){
					GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(7),130+i*14,63,4,150,13,13);
				}
			}
		}else{
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g,"无",150,79);
		}
		//クリッピング解除
		GraphicsEx.ClearClipEx(g);
		//相手の絵
		winPub_.Draw(g,14,28);
		//信頼度変化演出
		if(confidenceChangeType==1){
			//星演出
			for(int i=((Vector<object>)growUpStar_).Size()-1;0<=i;i--){
				ObjectBase o=(ObjectBase)((Vector<object>)growUpStar_).ElementAt(i);
				o.Draw(g);
			}
		}else{	//非表示フラッシュ
			// For a decrease, the portrait is darkened by a black rectangle whose blend value
			// rises 2 per frame up to 96, reached at frame 48.
			int limitFrame2=confidenceChangeCount_*2;
			if(limitFrame2>96){
				limitFrame2=96;
			}
			g.SetRenderMode(1,limitFrame2,255-limitFrame2);
			g.SetColor(0,0,0);
			GraphicsEx.FillRectEx(g,14,28,58,58);
			g.SetRenderMode();
		}
		//一声メッセージ
		string comment1="今后还请多多关照";
		// Confidence values 0 to 4 each pick a remark. Any other value keeps the default line.
		if(winPub_.confidence_==0)comment1="不想委托了";
		if(winPub_.confidence_==1)comment1="可能会偶尔委托……读切吧";
		if(winPub_.confidence_==2)comment1="可能会经常委托读切";
		if(winPub_.confidence_==3)comment1="可能会委托读切或连载";
		if(winPub_.confidence_==4)comment1="下次请务必要画连载";
		//一声描画
		g.SetColor(222,222,222);
		GraphicsEx.FillRectEx(g,12,h-40,206,24);
		//クリッピング設定
		GraphicsEx.SetClipEx(g, 10,h-40,34,24);
		//絵を変更した場合
		int top=0;
		if(winPub_.headID_==winPub_.bodyID_){
			if(winPub_.headID_==37||winPub_.headID_==38||winPub_.headID_==39){
				top=-10;
			}
		}
		//立ち絵表示
		Human.DrawHuman(g,0,winPub_.headID_,winPub_.bodyID_,15,h-48+25+top);
		//クリッピング解除
		GraphicsEx.ClearClipEx(g);
		//一声コメント描画
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawAnchorString(g,comment1,38,h-40+11+6,1);
		//touch描画
		AddTouchListEx(2,0,0, 0,0, 0, null);
	}

	//読切結果到着のイベント
	public static EventWindow CreateRecieveSerial(int after,Publisher pub,Comic com){
		EventWindow e=new EventWindow(TYPE_RECIEVE_SERIAL,after,0);
		e.winPub_=pub;
		e.winCom_=com;
		// The random value picks the second balloon line in DrawRecieveSerial.
		e.winExeNum_=AppData.Random(3);	//0,1,2
		//増え方計算用にコピー
		e.oldSerialParam_=new int[com.param_.Length];
		for(int i=0;i<com.param_.Length;i++){
			e.oldSerialParam_[i]=com.param_[i];
		}
		e.winBlinkCount_=new Counter(6);
		return e;
	}
	//読切結果到着の操作処理
	private bool ProRecieveSerial(){
		// The blink counter toggles the flag the draw method reads to flash new-record badges.
		winBlinkCount_.BlinkCount();	//強調点滅
		if(CanvasEx.GetKeyD(gc_,VPad.BD)){
			//最高値を反映
			for(int i=0;i<oldSerialParam_.Length;i++){
				if(ap_.player.comicMaxParam_[i]<oldSerialParam_[i]){
					ap_.player.comicMaxParam_[i]=oldSerialParam_[i];
				}
			}
			return true;
		}
		return false;
	}
	//読切結果到着の描画
	private void DrawRecieveSerial(Graphics g){
		//基本描画
		int w=DISP_DIALOG_WITDH;
		int h=DISP_DIALOG_HEIGHT;
		string title=winCom_.name_;
		if(winCom_.serialState_==2){
			title+=" 最终话";
		}else{
			title+=" 连载"+winCom_.serialNum_+"话";
		}
		
		AppData.DrawWindow(g,0,title,w,h,1,null,true,false);
		//評価項目描画
		int evAncY=59;
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(146),17,evAncY);
		// The last parameter is not listed. Items form two columns 99 pixels apart and rows 29
		// pixels apart: i=0 at (112,65), i=1 at (211,65), i=2 at (112,94). Values are divided by
		// 100 before being shown.
		for(int i=0;i<winCom_.param_.Length-1;i++){
			int x=112+i%2*99;
			int y=evAncY+6+i/2*29;
			//増減値があったら描画
			if(oldSerialParam_!=null){
				AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+oldSerialParam_[i]/100,
					x,y+10,1,54,10,12,0, 4);
			}else if(winCom_.param_!=null){
				AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+winCom_.param_[i]/100,
					x,y+10,1,54,10,12,0,4);
			}
			//新記録があり強調フラグで描画
			if(winCom_.createID_!=1	//ネーム持ちこみじゃない
			&&ap_.player.comicMaxParam_[i]<oldSerialParam_[i]
			&&winBlinkCount_.GetFlag()	//表裏で点滅
			){
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(14),
					x-38,y-5, 111,147,38,14);
			}
		}
		//人物絵描画
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(165),14,23);
		//吹き出し文
		string str1="原稿我收到了。";
		string str2="";
		if(winExeNum_==1)str2="期待您下次的作品！";
		if(winExeNum_==2)str2="这个展开不错。";
		// A final chapter (serialState_ 2) replaces any random second line with a closing
		// thank-you.
		if(winCom_.serialState_==2)str2="辛苦您连载了！！";
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawStringEx(g,str1,22,38);
		if(0<str2.Length)GraphicsEx.DrawStringEx(g,str2,22,54);
		//絵を変更した場合
		int top=0;
		if(winPub_.headID_==winPub_.bodyID_){
			if(winPub_.headID_==37||winPub_.headID_==38||winPub_.headID_==39){
				top=-10;
			}
		}
		//クリッピング設定
		GraphicsEx.SetClipEx(g,196,24,30,34);
		//キャラ描画
		Human.DrawHuman(g,2,winPub_.headID_,winPub_.bodyID_,196,46+top);
		//クリッピング解除
		GraphicsEx.ClearClipEx(g);
		//touch描画
		AddTouchListEx(2,0,0,0,0,0,null);
	}

	//初回ステージ設定取得のイベント
	public static EventWindow CreateFirstStageTheme(int after,int type,int index){
		EventWindow e=new EventWindow(TYPE_FIRST_STAGE_THEME,after,0);
		e.stageThemeType=type;
		e.stageThemeIndex=index;
		int getPoint=0;
		if(type==1){
			// Points are the volume's tens digit times 3 plus 1, kept between 3 and 25. Volume 25
			// gives 7, volume 0 gives 1 and is raised to 3, volume 90 gives 28 and is lowered to
			// 25. Any type other than 1 or 2 leaves 0.
			getPoint=AppData.GetInstance().comStage_[index].volume/10*3+1;
			getPoint=AppData.Clamp(getPoint,3,25);
		}else if(type==2){
			getPoint=AppData.GetInstance().comTheme_[index].volume/10*3+1;
			getPoint=AppData.Clamp(getPoint,3,25);
		}
		e.stageThemePoint=getPoint;
		return e;
	}
	//初回ステージ設定取得の操作処理
	private bool ProFirstStageTheme(){
		stageThemeCount_++;
		// The sound plays once, on the second frame.
		if(stageThemeCount_==2)ap_.sndMana_.PlaySe(7);
		// Points are added to player state 13 only when BD is pressed after frame 30. Closing
		// earlier is not possible, and the award is applied once, at the same moment the dialog
		// closes.
		if(CanvasEx.GetKeyD(gc_,VPad.BD)&&30<stageThemeCount_){
			AppData.GetInstance().player.stateList[13]+=stageThemePoint;
			return true;
		}
		return false;
	}
	//初回ステージ設定取得の描画
	private void DrawFirstStageTheme(Graphics g){
		//基本描画
		int w=DISP_DIALOG_WITDH;
		int h=DISP_DIALOG_HEIGHT;
		AppData.DrawWindow(g,0,"经验值入手",w,h,1,null,true,false);
		//人物絵描画
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(165),14,24);
		//吹き出し文
		string str="";
		if(stageThemeType==1){
			// Text between <co=…> and </co> is passed to DrawString2 as colour markup. The index
			// must be valid for the stage or theme list chosen by stageThemeType.
			str="初次挑战的舞台「<co=2020ff>"+ap_.comStage_[stageThemeIndex].name
			+"</co>」 \n这个是"+Publisher.fanLisrStr[ap_.comStage_[stageThemeIndex].goodFan_]+"向啊";
		}else if(stageThemeType==2){
			str="初次挑战的主题「<co=2020ff>"+ap_.comTheme_[stageThemeIndex].name
			+"</co>」 \n这个是"+Publisher.fanLisrStr[ap_.comTheme_[stageThemeIndex].goodFan_]+"向啊";
		}
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		g.DrawString2(str,22+GraphicsEx.getDrawOffsetPosX(),42+GraphicsEx.getDrawOffsetPosY()+GraphicsEx.GetFontOffset(g));
		//クリッピング設定
		GraphicsEx.SetClipEx(g,196,24,30,34);
		//キャラ描画
		Human.DrawHuman(g,2,ap_.player.headID_,ap_.player.bodyID_,196,46);
		//クリッピング解除
		GraphicsEx.ClearClipEx(g);
		//touch描画
		AddTouchListEx(2,0,0, 0,0, 0, null);
		//獲得ポイント描画
		int limitFrame=stageThemeCount_*2;
		// The award row is revealed by a clip growing 2 pixels per frame up to 60.
		if(limitFrame>60){
			limitFrame=60;
		}
		GraphicsEx.SetClipEx(g,20,60,200,limitFrame);
		GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(68),37,76,0,0,19,20);
		AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+stageThemePoint,67,79,1,
			54,10,12,0,2);
		g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
		GraphicsEx.DrawStringEx(g,"入手",83,91);
		GraphicsEx.ClearClipEx(g);
		// The down-arrow hint blinks only after frame 30, the same point from which confirmation
		// is accepted.
		if(stageThemeCount_>30&&blinkCount_.BlinkCount()){
			//下向きボタン
			GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(1),185,110,86,21,7,5);
		}
	}

	//全体報告のイベント
	public static EventWindow CreateGeneralReport(int after,int type,int[] value=null){
		EventWindow e=new EventWindow(TYPE_GENERAL_REPORT,after,0);
		e.generalReportType=type;
		// value is optional and stored as given, so it may be null.
		e.generalReportVal_=value;
		e.generalReportCount_=0;
		return e;
	}
	//全体報告の操作処理
	private bool ProGeneralReport(){
		generalReportCount_++;
		if(generalReportCount_==2)ap_.sndMana_.PlaySe(7);
		// Like the stage award, the report cannot be closed during its first 30 frames, and its
		// sound plays only on frame 2.
		if(CanvasEx.GetKeyD(gc_,VPad.BD)&&30<generalReportCount_){
			return true;
		}
		return false;
	}
	}
}
