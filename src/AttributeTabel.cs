/*
 * Builds a fixed table of Chinese UI strings into a static Hashtable on first use and reads from
 * it through GetString. The first GetString call runs InitDic, which fills the table once, and
 * every later call reuses it. An unknown key returns null rather than the key. Many values are
 * templates with {0}/{1} placeholders, and many carry Unity rich-text tags such as color and size.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Has only static members, so the table is shared by every caller and no instance is ever needed.
/// </summary>
public class AttributeTabel  {

    /// <summary>
    /// Stays null until the first InitDic call, and being non-null is what marks the table as
    /// built.
    /// </summary>
    private static System.Collections.Hashtable dic=null;

    /// <summary>
    /// Fills dic with every key/value pair. It is private and is reached only through GetString.
    /// </summary>
    static void InitDic(){

        // The early return keeps repeated calls cheap and stops Hashtable.Add from throwing on
        // keys that are already present.
        if (dic != null) {
            return ;
        }
        // dic is assigned before the Adds. If any Add threw (Hashtable.Add rejects a duplicate key
        // with ArgumentException), later calls would find a non-null, partly filled table and
        // never retry. Every key added below must therefore be unique.
        dic= new System.Collections.Hashtable ();
        // Keys are case-sensitive under Hashtable's default comparer, which is why 'veryGood' and
        // 'verygood' further down are separate entries.
        dic.Add ("fullEnergy","全满");
        dic.Add ("energyTitle","体力详情");
        dic.Add ("diamondTitle","钻石充值");
        dic.Add ("helpTitle1", "界面介绍");
        dic.Add ("help1_1", "消除区域");
        dic.Add ("help1_2", "选择区域");
        dic.Add ("helpTitle2", "操作介绍");
        dic.Add ("help2_1", "将选择区域的小动物拖动到消除区域！");
        dic.Add ("help2_2", "把这个小动物拖动到这里！");
        dic.Add ("helpTitle3", "消除规则");
        dic.Add ("help3_1", "颜色一致，相邻，都是最外层的两个或以上小动物可以消除！");
        dic.Add ("help3_2", "通过颜色层次可以看出，此对象由两个动物组成。");
        dic.Add ("help3_3", "外层动物消除后，里面的动物将会向外扩张出来。");
        dic.Add ("helpTitle4", "连环消除");
        dic.Add ("help4_1", "这个很要智商，先考验考验你，请看下面的图，加油！");
        dic.Add ("helpTitle5", "回退介绍");
        dic.Add ("help5_1", "回退（悔步）功能介绍：回退之前的操作！");
        dic.Add ("help5_2", "回退规则说明：");
        dic.Add ("help5_3", "当您发现操作错误的时候！您可以花费一次回退，直接回到初始状态。\n\n回退一小步，然后从选择区域拖动小东到消除区域也算你一步，要当心哦！");
        dic.Add ("helpTitle6", "最终目标");
        dic.Add ("help6_1", "游戏的最终目标就是把 “消除\n摆放区域”  与  “预消除对象”\n的所有对象都消除掉！");
        // The color tags use Unity rich-text syntax and render only in a text component with rich
        // text enabled. Each tag wraps just the words between its opening and closing parts.
        dic.Add ("help6_2", "更高目标：<color=#0c726d>通关</color><color=#923138>并获得</color><color=#0c726d>三颗星</color><color=#923138>!</color>");
        dic.Add ("lastStep", "上一页");
        dic.Add ("functionDetailImage", "继续");
        dic.Add ("finish", "完成");
        dic.Add ("rangeTitle","排行榜");
        dic.Add ("globalGk","总分榜");
        dic.Add ("globalStar","总星数");
        dic.Add ("globalScore","总分数");
        // An entry with {0} is a template: GetString returns it with the placeholder still in
        // place. Formatting it with a rank such as 12 puts 12 where {0} stands.
        dic.Add ("myRange","我的排行:{0}");
        dic.Add ("myGk","我的成绩:{0}");
        dic.Add ("gkNameName", "关卡");
        dic.Add ("startTxt", "开始");
        dic.Add ("friendTxt","好友");
        dic.Add ("worldTxt","世界");
        dic.Add ("Gk1_1Txt","最外层颜色相同的动物放在一起就可以消除");
        dic.Add ("Gk1_2Txt","再把另外个小动物拖拽至它附近");
        dic.Add ("Gk1_3_1Txt","可以通过对象上方的颜色层，来区分是否有多层动物，多层消除规则如下所示:");
        dic.Add ("Gk1_3_2Txt","通过颜色层次可以看出，此对象由两个动物组成。");
        dic.Add ("Gk1_3_3Txt","外层动物消除后，里面的动物将会向外扩张出来。");
        dic.Add ("Gk2_1Txt","现在由你来操作，需要消除所有小动物哦！");
        dic.Add ("Gk1_3Txt","两个颜色一样可消除!");
        dic.Add ("Gk1_3Title","双消");
        dic.Add ("Gk2_3Txt","三相同颜色的可以消除!");
        dic.Add ("Gk2_3Title","三消");
        dic.Add ("Gk3_3Txt","两个两层颜色一样的可以消除!");
        dic.Add ("Gk3_3Title","二连消");
        dic.Add ("Gk4_3Txt","两个三层颜色一样的可以消除!");
        dic.Add ("Gk4_3Title","三连消");
        dic.Add ("Gk5_3Txt","两个四层颜色一样的可以消除!");
        dic.Add ("Gk5_3Title","四连消");
        dic.Add ("Gk6_3Txt","多个连环颜色的可以消除!");
        dic.Add ("Gk6_3Title","连环消");
        dic.Add ("Gk2_common_1Txt","错啦！你这样摆放是不可以全部消除的哦！");
        dic.Add ("Gk2_common_2Txt","点击“回退”\n可回退至上一步");
        dic.Add ("Gk3_3_1Txt","点击小动物将其拖拽至消除区域！");
        dic.Add ("Gk4_1Txt","达成游戏目标，才可通关哦！");
        dic.Add ("Gk4_2Txt","完成<color=#0c726d>1颗星</color>即可通关哦~\n需要更多的星星就需要更多的分数啦！");
        dic.Add ("Gk4_4_1Txt","教程结束");
        dic.Add ("Gk4_7_1Txt","厉害哦！你已经不再是新手啦。\n我不会告诉你：“在游戏主页面\n左下方可查看更多玩法介绍哦！”");
        dic.Add ("Gk4_4_3Txt","我不是玩法介绍!");	
        dic.Add ("Gk4_5Txt","点击回主界面");
        dic.Add ("Gk4_6Txt","点击回查看帮助");
        dic.Add ("GK4_commonTxt","点击进行“下一关”");		
        dic.Add ("IGotIt","我知道了");
        dic.Add ("buyStarTitle","购买星星");
        dic.Add ("quitTxt","暂时不需要");
        dic.Add ("buyTxt","立即购买");
        dic.Add ("buyTxt1","买!买!买!");
        // Two placeholders: formatting with 10 and 2 gives X10送2.
        dic.Add ("buySize","X{0}送{1}");
        dic.Add ("symbol","￥");
        dic.Add ("nextPhysical","距离下一个可用体力");
        dic.Add ("fullPhysical","购买体力全满");
        dic.Add ("buyBackTitle","购买次数");
        dic.Add ("buyTimeTitle","购买时间");
        dic.Add ("buyStepTitle","购买回退次数");
        dic.Add ("buyCleanTitle","购买消除次数");
        dic.Add ("tryAgain","再来一次");
        dic.Add ("LimitScoreTemp","我的分数：{0}分");
        dic.Add ("GkInfoName","第{0}关");
        // The color code has eight hex digits, the last two being alpha in Unity's #RRGGBBAA form.
        // Because {0} sits inside the tag, only the substituted number is colored.
        dic.Add ("NormalGkString","获得<color=#00ffffff>{0}</color>分，同时消除所有动物");
        dic.Add ("EndLessGkString","获得<color=#00ffffff>{0}</color>分");
        // {1} lies outside the color tag, so only the first argument is highlighted. For example,
        // 20 and 500 give a sentence in which only 20 is colored.
        dic.Add ("StepGkString","移动<color=#00ffffff>{0}</color>次，获得{1}分");
        dic.Add ("TimeGkString","在<color=#00ffffff>{0}</color>秒内，获得{1}分");
        dic.Add ("BlockGkString","在<color=#00ffffff>{0}</color>步内，获得{1}分");
        // The spaces and the embedded \n are part of the value, so this text's spacing and line
        // break are set here and not by the displaying layout.
        dic.Add ("BuyGobackTxt","亲，您愿意花费\n         <color=#0c726d>X{0}</color>购买       <color=#0c726d>X1</color>？");
        dic.Add ("unlockText","累计<color=#0c726d>{0}</color>颗星开启下一关");
        dic.Add ("starDescriptionText","当前星星数不够,花费<color=#0c726d>{0}</color>钻石购买星星数<color=#0c726d>{1}</color>");
        dic.Add ("isLoading","正在加载...");
        dic.Add ("myRank","我的排名:{0}");
        dic.Add ("overScore","{0}");
        dic.Add ("overTheWorld","全球");
        dic.Add ("errorText1","体力值不够啦！");
        // The value holds the literal text lockIndex=-1 rather than a placeholder, so it shows the
        // same text whatever index is involved.
        dic.Add ("errorText2","初始化错误，lockIndex=-1");
        dic.Add ("errorText3","激活码错误！");
        dic.Add ("shareText","分享");
        dic.Add ("loadingTextText","亲~正在努力加载中.......");
        dic.Add ("none","无");
        dic.Add ("payWaitingTxt","正在支付中，请稍候...");
        dic.Add ("rewardTxt","领取奖励");
        dic.Add ("signTitle","{0}月签到奖励");
        dic.Add ("signTitleFoot","本月已累计签到{0}次");
        // A \n inside a C# literal is already a real newline, unlike the CSV-loaded strings in
        // MyLocalization, where the two-character \\n is replaced at load time.
        dic.Add ("signReward","欢迎您，这是为你今天准备的奖励。\n1.每月根据累计签到天数领取对应的奖励，每月最后一天清空签到次数\n2.想要换取本月所有奖励，记得每日登陆签到哦~");
			// The value packs three messages separated by '|' characters. Only the second carries
			// {0}, so formatting the whole string fills the level number in that one.
			dic.Add ("shareSuccessStr","考验你IQ的时候到了，十二声消将你IQ体现的林凌尽致，不服来战！|哇塞！成功在十二声消闯过第{0}关获得三星，预测IQ达到120，你的IQ达到了吗？|你绝对想像不到这么猥琐的音效是从这款充满奇思妙想的消除游戏中发出的！进行游戏时请把声音关掉，否则会让人误解你正在做的事情！"); 
			// Holds two '|'-separated messages. The second contains a literal N rather than a
			// placeholder, so no rank is substituted into it.
			dic.Add ("shareFailStr","考验你IQ的时候到了，十二声消将你IQ体现的淋漓尽致，不服来战！|哇塞！成功在十二声消闯过第{0}关获得三星，在全球/好友排名第N名，都来祝贺吧！");
		dic.Add ("rebackPanelTxt","您还可以使用{0}次赠送返回次数，确定使用吗？");
		// Uses the same X{0}送 prefix as buySize but has no second placeholder, so only one
		// argument is used.
		dic.Add("buyCountDes","X{0}送");
			dic.Add ("descriptionTxtReward","<color=#FF0000>送 送 送！</color>\n点击这里充值就送返回次数");
			dic.Add ("descriptionTxtPac","<color=#FF0000>送 送 送！</color>\n关注十二声消，超多免费好礼等你拿!");
			dic.Add ("tab1Txt","充值赠送");
			dic.Add ("tab3Txt","礼包商店");
		dic.Add ("tab2Txt","礼品兑换");
		dic.Add ("descriptionTxtGift","单笔冲值满即领礼包");
		dic.Add("itemTxtGift","单笔冲值{0}钻石");
		dic.Add ("Got","领取");
		dic.Add ("descriptionTxtShop","多重礼包超值抢不停");
		dic.Add ("rigiPrice","原价:{0}");
		dic.Add ("rewardPanelTitle","精彩活动");
		dic.Add ("PacPlaceholder","请输入兑换码");
		dic.Add ("getPackageTxt","领取礼包");
		dic.Add ("rechargeTxt","超值特购");
		dic.Add ("physicalBuyTitle","兑换爱心");
		dic.Add ("errorKey0","激活码格式错误！");
		dic.Add ("errorKey2","激活码过期！");
		dic.Add ("successKey","领取成功！");
		dic.Add ("packGiftTitle","获取{0}奖励");
		dic.Add ("packGift1","荣耀礼包");
		dic.Add ("packGift2","仓鼠推荐礼包");
		dic.Add ("packGift3","加群礼包");
		dic.Add ("rewardPack0","钻石");
		dic.Add ("rewardPack1","体力");
		dic.Add ("rewardPack2","返回");
		dic.Add ("submitTxt","确定");
		dic.Add ("cancleTxt","取消");
		dic.Add ("exitPanelTxt","确定要退出吗？");
		dic.Add ("panelTxt1_1","关卡步数");
		dic.Add ("panelTxt1_2","时间/拖拽步数");
		dic.Add ("panelTxt1_3","分数");
		dic.Add ("panelTxt1_4","星星数量");
		dic.Add ("panelTxt1_5","消除摆放区");
		dic.Add ("panelTxt1_6","预消除对象");
		dic.Add ("panelTxt1_7","下一关按钮");
		dic.Add ("panelTxt1_8","回退按钮");
		dic.Add ("panelTxt1_9","回主页面按钮");
		dic.Add ("panelTxt3_2","连消");
		dic.Add ("failTxt","很遗憾！差一点就成功了哦，点击“再来一次”重新开始闯关！");
		dic.Add ("buySuccess","购买成功!");
		dic.Add ("buyFail","购买失败!");
		dic.Add ("store","商城");
		dic.Add ("buyPhysic","购买体力");
		dic.Add ("buyProp","购买道具");
		dic.Add ("keyCodeUnFormat","验证码格式不对！");
		dic.Add ("keyCodeError","验证码错误!");
		// Unlike BuyGobackTxt, this confirmation has no placeholders, and its gaps stay as plain
		// spaces in the returned text.
		dic.Add ("buySubmitTxt","亲，您愿意花费\n            购买            ？");
		dic.Add ("Gkstep_1Txt","这是拖拽步数哦！在该拖拽步数内最少达到一星才可以过关哦！");
		dic.Add ("Gktime_2Txt","拖拽小动物到消除摆放区后预消除对象区会随机出现小动物哦！");
		dic.Add ("GKStepTitle","步数为王");
		dic.Add ("GkstepTxt","连消小动物越多分数越高，指定步数内至少达到一星。");
		dic.Add ("Gktime_1Txt","这是时间哦！在该时间内最少达到一星才可以过关哦！");
		dic.Add ("Gktime_2_1","拖拽第一个小动物到消除摆放区！");
		dic.Add ("Gktime_2_2","拖拽第二个小动物到消除摆放区！");
		dic.Add ("Gktime_2_3","拖拽第三个小动物到消除摆放区！");
		dic.Add ("GKtime_5Title","激情快消");
		dic.Add ("buyIdentify","购买确认");
		dic.Add ("veryGood","非常好，现在由你自己操作哦！");
		dic.Add ("GKtime_5Txt","连消小动物越多分数越高，指定时间内至少达到一星。");
		dic.Add ("starReward","获得{0}颗星可领取:");
		dic.Add ("starDescTxt","当前已累计{0}颗星星");
		dic.Add ("starRewardTitle","星星奖励");
		dic.Add ("coinChanTitle","兑换金币");
		dic.Add ("coinBuyTitle","购买金币");
		dic.Add ("propIntroTitle","道具介绍");
		dic.Add ("coinProp","金币");
		// Takes two placeholders in order: the quoted prop name fills {0} and the count fills {1}.
		// Formatting with a prop name and 5 reports that prop as full at 5.
		dic.Add ("propBuyFailDes","您的'{0}'已满{1}个，无法购买!");
		dic.Add ("gobackProp","回退");
		dic.Add ("timeProp","时间逆流");
		dic.Add ("chanceProp","消除机会");
		dic.Add ("stepProp","加三步");
		dic.Add ("timeFluxProp","时空乱流");
		dic.Add ("hammerProp","小铁锤");
		dic.Add ("bombProp","炸弹");
		dic.Add ("scoreUpProp","得分UP");
		dic.Add ("choiceProp","选择道具");
		dic.Add ("allCount","总花费:");
		dic.Add ("backDesc","游戏中增加1次悔步机会。");
		dic.Add ("timeDesc","游戏中延长游戏时间10秒。");
		dic.Add ("chanceDesc","游戏中增加一次消除机会。");
		dic.Add ("stepDesc","游戏中增加三次移动步数。");
		dic.Add ("timeFluxDesc","游戏中增加1次移除小动物的机会。");
		dic.Add ("hammerDesc","游戏中消除任务障碍物一次。");
		dic.Add ("bombDesc","游戏中炸毁4个小动物或障碍物。");
		dic.Add ("scoreUpDesc","游戏中所有得分增加10%，超越自我必不可少的道具。");
		dic.Add ("buy","购买");
		dic.Add ("reward","奖励");
		dic.Add ("showOff","炫耀");
		dic.Add ("nextTxt","下一关");
		dic.Add ("retryTxt","重玩");
		dic.Add ("showDemo","查看演示");
		dic.Add ("prop","道具");
		dic.Add ("diamondUnable","亲,您的钻石不足，无法购买!");
		dic.Add ("propIntroDesc","以下道具可使用金币在目标界面购买，也可使用钻石在商城和消除界面中购买。");
		dic.Add ("close","关闭");
		dic.Add ("buyCoinTips","亲！您的金币不足，花费钻石可购买金币哦！");
		dic.Add ("pauseGame","游戏已暂停");
		dic.Add ("retryGame","重玩本关");
		dic.Add ("exitGame","退出本关");
		dic.Add("allScore","总分数:{0}");
		dic.Add("getScore","得分:");
		dic.Add ("UseTimeTxt","亲，时间到了哦，是否使用‘时间逆流’道具来增加10秒时间？");
		dic.Add ("UseCleanTxt","亲，消除机会到了哦，是否使用‘消除机会’道具来增加1次消除机会？");
		dic.Add ("UseStepTxt","亲，步数到了哦，是否使用‘加三步’道具来增加3步？");
		dic.Add ("exitOrResetBtn","退出/重开按钮");
		dic.Add ("handleNum","关卡关数");
		dic.Add ("nowPrice","现价");
		dic.Add ("propPanel","道具使用栏");
		dic.Add ("amazingShoes","神奇之靴");
		dic.Add ("startGuideTxt","点击'开始'进入");
		dic.Add ("circleTxt","多个相邻外层颜色相同的小动物可以连环消哦！");
		dic.Add ("propGuideTxt","亲!可以购买道具了哦!\n点击道具即可购买!");
		dic.Add ("scoreUpGuideTxt","点击'得分Up'道具");
		dic.Add ("timeFluxGuideTxt","点击选中'时空乱流'道具");
		dic.Add ("clickAnimaTxt","再次点击'小动物'");
		dic.Add ("rebackGuideTxt","点击'回退'道具");
		dic.Add ("gomainGuideTxt","干的漂亮，点击'关闭'回到主页面!");
		dic.Add ("timeLimitTxt","在指定时间内至少达到1星哦！");
		dic.Add ("hammerGuideTxt","点击选中'铁锤'道具");
		dic.Add ("stepGuideTxt","点击选中'加三步'道具");
		dic.Add ("cleanGuideTxt","点击选中'消除机会'道具");
		dic.Add ("timeGuideTxt","点击选中'时间逆流'道具");
		dic.Add ("bombGuideTxt","点击选中'炸弹'道具");
		dic.Add ("clickHandTxt","再次点击'障碍物'");
		dic.Add ("niceDoneTxt","干的漂亮！");
		dic.Add ("stepLimitTxt","在指定步数内至少达到1星哦！");
		dic.Add ("cleanLimitTxt","在指定消除机会内至少达到1星哦！");
		dic.Add ("endlessLimitTxt","没有任何限制，至少达到1星哦！");
		dic.Add ("clickThing","再次点击'障碍物'或'小动物'");
		dic.Add ("timeUpTxt","现在由你来操作，需要在指定时间内至少达到1星哦！");
		dic.Add ("giftPackTitle","单笔冲值{0}钻石礼包");
		dic.Add ("diamondNotEnough","亲！您的钻石不足，无法购买！");
		dic.Add ("propLimit","亲！您的道具上限了，用完再来领吧！");
		dic.Add ("funGift","畅玩礼包");
		dic.Add ("challengeGift","闯关礼包");
		dic.Add ("starGift","冲星礼包");
		dic.Add ("use","使用");
		dic.Add ("ConfirmUse","使用确认");
		dic.Add ("stepConfirm","亲，步数到了哦，是否使用'加三步'道具来增加3步?");
		dic.Add ("cleanConfirm","亲，消除机会到了哦，是否使用'消除机会'道具来增加1次消除机会?");
		dic.Add ("timeConfirm","亲，时间到了哦，是否使用'时间逆流'道具来增加10秒?");
		dic.Add ("setup","设置");
		dic.Add ("networkError","当前网络不通");
		dic.Add ("doneError","操作失误了吧，可以使用回退道具哟");
		// Carries its own size and color tags, which take precedence over the font size and color
		// set on the displaying text component.
		dic.Add ("sendError","<size=15><color=#0f0f0f>     没有发送成功</color></size>");
		dic.Add ("nameTxt","名称:");
		dic.Add ("rangeTxt","排名:");
		dic.Add ("setupWord","1)第一次改名免费，第二次改名需要消耗钻石哦！\n2)个人信息界面中会显示您当前总分榜中的名次。");
		dic.Add ("tipTxt","请输入你要修改的昵称");
		dic.Add ("inputNameTxt","输入名称");
		dic.Add ("costTxt","更改名称将会花费");
		dic.Add ("skipSuccessTxt","秒过");
		dic.Add ("fullStarTxt","满星过关");
		dic.Add ("diamondNotToBuy","亲，您钻石不足，请充值！");
		dic.Add ("congratuForName","恭喜您，名称修改成功！");
		dic.Add ("nameExits","名称被占用");
		dic.Add ("notEmptyName","名称不能为空");
		dic.Add ("notFormatSymbol","不能使用特殊符号");
		dic.Add ("diamonNotTip","钻石不足，请充值");
		dic.Add ("tooShortName","名字太短了");
		dic.Add ("tooLongName","名字太长了");
		dic.Add ("noRank","暂无排行");
		dic.Add ("Feedback","反馈");
		dic.Add ("feedBackTitle","十二声消在线反馈");
		dic.Add ("detailDes","详细描述:");
		dic.Add ("inputTips","(请在下方输入1-250个字节)");
		dic.Add ("sendTxt","发送");
		dic.Add ("unlockLevelNotEnough","亲，继续努力，通过前面的关卡才能解锁哦！");
		dic.Add ("skipDesTxt","亲!您愿意花费        X{0}\n直接通过此关吗？");
		dic.Add ("kNoLimitEnergy","无限");
		dic.Add ("boxtitle","宝箱");
		// Lower-case 'verygood' is a separate key from the 'veryGood' added earlier and holds
		// different text.
		dic.Add ("verygood","很好");
		dic.Add ("nameNotUse","此名不能使用");
		// {0} and {1} fill the minutes and seconds slots in order. For example, 5 and 30 give five
		// minutes thirty seconds remaining.
		dic.Add ("nomilitEnergyAlert","无限体力还剩{0}分{1}秒");
		dic.Add ("awardtxt","获得");
		dic.Add ("Restrictiontitle", "超值体验");
		dic.Add ("DayCanExperience","每日最多体验三回");
		dic.Add ("ThankYou","谢谢您的支持，请明天再来!");
		dic.Add ("salerOverTxt","已售罄");
		dic.Add ("RestrictionAlertText", "提示:开宝箱,商城购买都可以获得");
		// This is the last entry. New strings can be appended after it as long as each key is not
		// already used above.
		dic.Add ("bargainPrice", "特价");

	}
		//for chinese
		public static string GetString(string key){
			// Runs on every lookup, and after the first call it returns immediately.
			InitDic ();
			// Hashtable rejects null keys, so a null key throws here instead of reaching the null
			// return below.
			if (dic.ContainsKey (key)) {
				// Values are stored as object, so ToString is needed to hand back the string that
				// was added.
				return dic [key].ToString ();
			}
			// A missing key yields null, not the key itself as MyLocalization.Translate returns,
			// so a mistyped key reaches the caller as null.
			return null;
		}

}
