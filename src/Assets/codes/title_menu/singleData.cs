using UnityEngine;
using System.Collections;
using KiiCorp.Cloud.Storage;
using System;

/// <summary>
/// The public UI fields are set in the Unity inspector; the methods named setDefault*,
/// setCurrentLv*, setCurrentStage*, playRace and back* are meant as button handlers that walk the
/// menu forward and back.
/// </summary>
public class singleData : MonoBehaviour
{
	//race data
	public static int _currentSelectRace;
	/// <summary>
	/// Mode chosen by the last setDefault call: 0 Gp, 1 Ur, 2 Tatk, 3 Mod Gp, 4 Mod Ur (QR data), 5
	/// Mod Ra. Each refresh, start and button-layout method branches on this value.
	/// </summary>
	private int _currentMode;
	/// <summary>
	/// One-based level; table lookups subtract 1, so level 1 reads the first row and level 10 reads
	/// the tenth, extra row.
	/// </summary>
	private int _currentSelectLv = 1;
	/// <summary>
	/// Set while refreshGpPic should keep cycling pictures; setDefaultGp checks it so that only one
	/// copy of the coroutine is started.
	/// </summary>
	private bool _runningGpRefPicCoroutine;
	/// <summary>
	/// Character offset into the course-number string of the shown Gp race; it advances by 2 per
	/// picture and wraps to 0. Both picture coroutines share it, and refreshGp and refreshModGp
	/// reset it to 2.
	/// </summary>
	private int _gpRefCurrently;

	/// <summary>
	/// Hidden on every mode switch and on going back; shown only once a stage is picked, so
	/// playRace cannot run before a race is selected.
	/// </summary>
	public GameObject _raceStartBtn;

	/// <summary>
	/// NGUI label that holds the multi-line race summary; the refresh methods rebuild it with "\n"
	/// separators and inline color markup.
	/// </summary>
	public UILabel _raceInformation;
	public UILabel _raceTitle;

	/// <summary>
	/// Two sprites show the course picture and its visual; TrackVisualLoader sets both atlas and
	/// sprite name together so they always match.
	/// </summary>
	public UISprite _coursePic01;
	public UISprite _coursePic02;

	/// <summary>
	/// Alpha tweens that fade the course pictures out and back in while the coroutines swap the
	/// sprite in between.
	/// </summary>
	public TweenAlpha _coursePic01Tw;
	public TweenAlpha _coursePic02Tw;
	public TweenAlpha _raceInfoTw;

	/// <summary>
	/// Panel tweens: PlayForward shows a panel and PlayReverse hides it, so moving between level
	/// select, stage select and race info pairs one forward with one reverse.
	/// </summary>
	public TweenAlpha _stageSelectTw;

	public TweenAlpha _lvSelectTw;

	/// <summary>
	/// Active for the level-based modes and hidden for Tatk, which opens on the stage list with no
	/// level step to go back to.
	/// </summary>
	public GameObject _backBtnSelect;

	/// <summary>
	/// Filled by the second Kii query in getTimeList with the player's own unexpired time, or a
	/// status text.
	/// </summary>
	public UILabel _tatkMyRecord;
	public UILabel _prize1st;
	public UILabel _prize2nd;
	public UILabel _prize3rd;

	public UILabel _tatkGlobalTime;

	/// <summary>
	/// In trial mode playRace plays this tween forward instead of loading a scene;
	/// offlineTatkGotoRace later reads the typed name from _offlineTatkInputValue.
	/// </summary>
	public TweenAlpha _offlineTatkInputName;
	public UILabel _offlineTatkInputValue;

	/// <summary>
	/// Ten level buttons; index 0 to 8 are levels 1 to 9 and index 9 is level 10, which only opens
	/// when an exrace check passes.
	/// </summary>
	public UIButton[] _lvSelectBtns;

	/// <summary>
	/// Stage buttons shared by all modes; showSsBtns activates the first one or four, and
	/// setDefaultTatk activates six, so the scene must hold at least six.
	/// </summary>
	public GameObject[] _stageSelectBtns;
	public UILabel[] _stageSelectBtnLabels;
	/// <summary>
	/// Small per-stage markers tinted by the saved result in showSsBtns; setDefaultTatk null-checks
	/// them, but showSsBtns does not.
	/// </summary>
	public UISprite[] _stageSelectSimpleRecords;

	/// <summary>
	/// Gp and Ur style modes show the prize box, while Tatk shows the record box instead; every
	/// setDefault call sets both.
	/// </summary>
	public GameObject _prizeBox;
	public GameObject _recordBox;

	/// <summary>
	/// Server time text from the Kii server code; the empty string marks "not yet received", and
	/// getServerTime waits on that.
	/// </summary>
	private string _serverTime;
	private bool _dataLoading;
	/// <summary>
	/// Label set picked by config._language in each refresh; values 0 to 4 select one of the five
	/// arrays below, and any other value keeps the previous choice.
	/// </summary>
	private string[] _raceDataChar;
	/// <summary>
	/// Each label set has four entries in a fixed order: difficulty caption, course caption,
	/// reverse-shift allowed text and reverse-shift not allowed text.
	/// </summary>
	private string[] _raceDataJp = new string[]{"[難度]", "[コース]", "[リバースシフト]使用可能", "[リバースシフト]使用不可"};
	private string[] _raceDataEn = new string[]{"[Difficulty]", "[Course]", "[Reverse-Shift]Yes", "[Reverse-Shift]No"};
	private string[] _raceDataCt = new string[]{"[難度]", "[競賽]", "[轉置機甲]可以使用", "[轉置機甲]禁止使用"};
	private string[] _raceDataCs = new string[]{"[难度]", "[竞赛]", "[转置机甲]可以使用", "[转置机甲]禁止使用"};
	private string[] _raceDataKr = new string[]{"[난이도]", "[코스]", "[리버스 시프트] 사용 가능", "[리버스 시프트] 사용 불가능"};

	/// <summary>
	/// Indexed by course number; column 0 is the display name, column 1 the checkpoint count parsed
	/// into _maxChkPoints, and column 2 a check type that this class never reads. Row 0 is empty,
	/// so course numbers start at 1.
	/// </summary>
	public static readonly string [,] _courseData = new string[,]
	{
		{string.Empty, string.Empty, string.Empty},
		{"for RacerV27", "11", "2"},
		{"Fairy Clouds", "7", "3"},
		{"Memoried Ocean", "9", "2"},
		{"A2 - AMBIVALENT ATTITUDE", "9", "2"},
		{"CRYSTAL RIVER", "10", "2"},
		{"BA IN WONDERLAND", "11", "2"},
		{"DISTRICT 72", "9", "3"},
		{"If you are seeing this, tell Rowan you see C08", "7", string.Empty},
		{"If you are seeing this, tell Rowan you see C09", "7", string.Empty},



		{string.Empty, "7", string.Empty}
	}; //circuit,checkposnum,chktype

	/// <summary>
	/// Gp races indexed [level-1, race-1, field], with one race per level. Fields: 0 title, 1
	/// reverse-shift flag "1"/"0", 2 course numbers as two-digit pairs, 3 lap counts as pairs, 4
	/// base prize, 5 CPU levels as pairs, 6 comma-separated three-digit CPU ids, 7 star difficulty,
	/// 8 to 12 descriptions per language, 13 to 16 empty.
	/// </summary>
	public static readonly string[ , , ] _gpData = new string[,,]
	{
			{
			{
			//Stage01
			"GRAND PRIX - Beginner's Summit",
			"0",
			"0301" , 	//12,34,56
			"0102",
			"3500", //prize
			"1014121810", //12345
			"001,013,211,302,313", //機体　6,6,6,6,6
			"3", //星
			"初めて間もないアーティストが参加するグランプリレース。\n著名なアーティストもまずはこのレースを制してきた。\n貴方はそれに倣えるだろうか。", //jp
			"Only fledgling artists can enter this Grand Prix race.\nSeasoned artists have already mastered this race.\nCan you follow in their footsteps?", //en
			"只有首次參賽的新手玩家才能參加格蘭披治大賽。\n老手已經精通這項競賽了。\n您能夠跟上他們的腳步嗎？", //zh-hant
			"只有首次参赛的新手驾驶员才可以进入此格兰披治大赛\n著名的驾驶员均征服了这场比赛\n您能否追随他们的脚步呢？", //zh-hans
			"시작한지 얼마 안된 아티스트만이 참가할 수 있는 그랑프리 레이스. \n저명한 아티스트들도 모두 이 레이스를 제패한 전적이 있다.\n당신은 그들과 동일한 결과를 낼수 있을것인가.", //kr
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage02
			"BH GP",
			"0",
			"0106" ,
			"0202",
			"4500",
			"1114131736",
			"014,020,115,214,033",
			"4",
			"ブレイクアーツ最初期のテストマシンを冠したグランプリ。\n初心者向けのはずなのだが、妙に強いアーティストが混ざっているとか...",
			"The Grand Prix first undertaken by test machines in the early days of Break Arts.\nWhile supposedly for beginners, there are some pretty tough artists in the mix.",
			"在Break Arts早期是由測試用機器人參加格蘭披治大賽。\n對新手來說，應該有一些難應付的機甲設計師混雜在裡頭......",
			"格兰披治大赛首先通过初期的Break Arts测试机器进行。\n对新手来说，应该有强悍的驾驶员混在其中…",
			"브레이크 아츠 극초기의 테스트 머신의 이름을 딴 그랑프리.\n초보자를 위한 레이스일텐데, 묘하게 강해보이는 아티스트들이 참가하는 것 같다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage03
			"GRAND PRIX - Two Sides",
			"1",
			"0504",
			"0202",
			"5500",
			"1721141619",
			"004,017,030,106,222",
			"5",
			"このレースで表彰台に乗れたならば、君はもう初心者から脱却したと言っていいだろう。\nテクニカルコースとストレート偏重コースの組み合わせをどう打破するかが鍵だ。",
			"If you can make it to the winners' podium in this race, it's safe to say that you're no longer a noob.\nThe key lies in how you tackle this complicated course that mixes technical and straight-run elements.",
			"如果你能夠站上頒獎台，就代表你已經脫離菜鳥的身分了。\n突破這場困難的競賽的關鍵在於技術與直線衝刺。",
			"如果您能登上这场比赛的颁奖台，证明你不再是一个菜鸟。\n  结合技术和直线冲刺是取得赢利的关键。",
			"이 레이스에서 시상대에 설 수 있다면, 당신은 초보자를 벗어났다고 말할 수 있다.\n테크니컬 코스와 스트레이트에 편중된 코스 조합을 어떻게 공략할 것인가가 관건이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage04
			"GRAND PRIX - Three Roars",
			"1",
			"020503",
			"020202",
			"9000",
			"2017191924",
			"010,109,202,304,041",
			"6",
			"三連戦となるグランプリ。\n軽量で操作性を重視するコースから始まり、比較的大雑把な操作でも問題のないコースにて収束する。\n攻撃力の高い機体に対してどう対処するかが要となるだろう。",
			"A three-race Grand Prix. Beginning with a course in which light weight and controllability are imperative, it connects into a course for which more laxer handling can be employed.\nThe most important factor is how you take on machines with high attack power.",
			"格蘭披治大賽三連賽。一開始是重視輕量化與駕駛能力的競賽，然後進入看重整體的操控性的競賽。\n最重要的因素是如何駕駛具有高攻擊力的機器人。",
			"一场三连战的格兰披治大赛。\n一开始是重视轻量化与驾驶能力的竞赛，然后进入看重整体的操控性的竞赛。\n最重要的因素是如何驾驶具有高攻击力的机甲。",
			"3번의 레이스를 연속해서 진행하는 그랑프리.\n경량에 조작성능을 중시한 코스로 시작하여, 비교적 대충 조작해도 별 문제없는 코스로 이어진다.\n공격력이 강한 기체를 어떻게 상대할 것인가가 관건이 될 것이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage05
			"BASC GP",
			"1",
			"010206",
			"020202",
			"11000",
			"2224202630",
			"007,028,117,220,303",
			"7",
			"ブレイクアーツ運営企業の一つであるBASCの主催するグランプリ。\n中級者を対象として開催されており、レース後にBASCから契約の話を持ちかけられることもあるらしい。",
			"This Grand Prix is held by BASC, one of the enterprises running Break Arts.\nHeld mainly for mid-level artists, some are approached by BASC for contract negotiations after finishing the race.",
			"這場格蘭披治大賽是由BASC所主辦，是經營Break Arts的其中一間公司。\n主要是為了中階機甲設計師而舉辦，賽後有機會取得BASC的認可獲得簽約機會。",
			"这场格兰披治大赛是由其中一间运营Break Arts的企业BASC所主办。\n参赛选手对象为中级驾驶员，比赛结束之后还有机会可以与BASC签约。",
			"브레이크 아츠 운영 기업의 하나인 BASC가 주최하는 그랑프리.\n중급자를 대상으로 개최하고 있으며, 레이스가 끝나면 BASC에서 계약에 관련한 컨택이 오는 경우도 있다고 한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage06
			"BREAK ARTS FESTIVAL",
			"1",
			"030605",
			"020202",
			"13000",
			"3529202531",
			"022,111,116,218,036",
			"8",
			"本来、グランプリであれば参加者の制限を行うのだが、本レースには参加制限が存在しない。\nそのために初心者から上級者まで様々なアーティストが一堂に会するお祭りのような様相を呈している。",
			"Normally, Grand Prix races have limited participation, but this race has no limit on the number of artists who can participate. \nBecause of this, it's almost like a party in which everyone from beginners to veteran artists mingle.",
			"一般來說格蘭披治大賽都有限制參加人數，但是這場比賽是沒有限制。\n因此，這幾乎就像是所有新手、老鳥一起參與的一場派對!",
			"一般来说，格兰披治大赛有着报名人数上限，但是今场比赛并没有限制参赛人数。\n因此，这是一场有着新手到大师级驾驶员济济一堂的盛会。",
			"본래, 그랑프리라고 하면 참가자를 제한하는 경우가 많지만, 이 그랑프리는 참가제한이 없다.\n따라서, 초보자부터 상급자까지 여러 아티스트가 한자리에 모이는 마치 축제와도 같은 그랑프리이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage07
			"GRAND PRIX - Artist's Meeting",
			"1",
			"06010405",
			"02020202",
			"22000",
			"3126283431",
			"005,027,101,201,037",
			"9",
			"それなりに名の知れた上級アーティストの参加するグランプリ。\n彼らを打倒することで、貴方の名はBA界に知れ渡ることだろう。",
			"This Grand Prix is for high-level artists with a bit of name recognition.\nDefeat them and you'll become famous throughout the world of BA yourself.",
			"這場格蘭披治大賽是讓具有知名度的高階機甲設計師參加的。\n打敗他們你就能成為BA世界的名人了！",
			"这场格兰披治大赛的选手均是具有名气的高级驾驶员。\n打败他们您就会在BA界中闯出一番名气！",
			"어느 정도 이름이 알려진 상급 아티스트가 참가하는 그랑프리.\n참가한 아티스트들을 격파하면, 당신도 BA 업계에 이름을 알릴 수 있을 것이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage08
			"GRAND PRIX - Star Rain",
			"1",
			"04030102",
			"02020202",
			"27500",
			"3133293631",
			"015,330,103,216,307",
			"10",
			"選ばれた一握りのアーティストのみに参加が許されたグランプリ。\nこれを期に引退する者も多いそうだが、貴方には関係のない話のようだ。",
			"Only select artists are allowed to participate in this Grand Prix.\nMany end up retiring after this race, but why should that deter you?",
			"只有被選上的的機甲設計師才能參加格蘭披治大賽。\n很多人在賽後退役，但這應該跟你沒有太大關係。",
			"只有被选中的驾驶员才能参加这场格兰披治大赛。\n虽然似乎有很多人在参加完这场比赛之后引退，但这好像与您无关。",
			"선택받은 소수의 아티스트만이 참가할 수 있는 그랑프리.\n이 그랑프리를 경험한 후 은퇴하는 사람들도 많다고 하나, 당신과는 관계없는 이야기일 것이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage09
			"GRAND PRIX - Final",
			"1",
			"060203040501",
			"020302020202",
			"49000",
			"3435293536",
			"023,113,119,320,226",
			"11",
			"ブレイクアーツ最高峰のグランプリが開催される。\n誰より強く、誰より速く、そして誰より美しい勝利を。",
			"The pinnacle of Break Arts Grand Prix races is here.\nTake victory stronger, faster, and more beautifully than anyone else.",
			"Break Arts最頂尖的格蘭披治大賽開始了。\n設計出最強大、最快速、最華麗的機甲贏得勝利！",
			"Break Arts格兰披治大赛巅峰之战即将开始。\n设计出最强大、最快速、最华丽，谁就能取得胜利果实。",
			"브레이크 아츠의 최고봉을 겨루는 그랑프리가 개최된다.\n누구보다 강하게, 누구보다 빠르게, 그리고 누구보다 아름다운 승리를 위하여.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			},
			{
			{
			//Stage10
			"Mythology of Mercury",
			"1",
			"0503020401",
			"0202030202",
			"130000",
			"4552414947",
			"006,305,010,124,043",
			"15",
			"ここまでプレイしてくれてありがとうございます！\nこのレースはBrasaVoからの挑戦状です。",
			"Thank you for playing all the way up to this point!\nThis race is a sort of challenge directly from BrasaVo.",
			"感謝一路支持至此！\n這場競賽是由BrasaVo提出的挑戰書。",
			"感谢您一直游玩到这里。\n这场竞赛是由BrasaVo提出的挑战书。",
			"지금까지 플레이 해 주셔서 감사합니다.\n이 레이스는 BrasaVo가 보내는 도전장입니다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
			}
	};

	/// <summary>
	/// Ur races indexed [level-1, race-1, field] with four races per level; the fields match
	/// _gpData except field 2 is a single course number and field 3 a single lap count. A level-5
	/// field list has more level pairs than CPUs, but only as many pairs as CPUs are read.
	/// </summary>
	private readonly string[ , , ] _urData = new string[,,]
	{
			{
			{
			"Racing Tutorial",
			"0",
			"1",
			"1" ,
			"500",
			"060606",
			"001,002,003",
			"0",
			"新人アーティスト用の模擬戦。\n操縦の基本を学ぼう。",
			"Fundamentally a mock battle for new artists. \nLearn the basic controls here.",
			"為了新手玩家而設立的模擬競賽。\n可以在這裡學習基礎操控。",
			"新人驾驶员用的模拟战，在这学习基本操作。",
			"신인 아트스트용 모의전. 기본적인 조작법을 익히자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Mt.SCRAP vol.01",
			"0",
			"5" ,
			"2",
			"1000",
			"121011100909",
			"012,211,302,305,306",
			"1",
			"イマイチ戦績の伸びないアーティストによって運営される野良レース。\nそんな自分たちをスクラップと自嘲してのこの名である。\n彼らには悪いが、乗り越えて先へと進もう。",
			"This wild race is run by artists who love racing but don't have any real success racing.\nThese guys call themselves \"Scraps\", hence the name.\nYou're going to leave them in the dust.",
			"這場地下賽事是由熱愛競賽的人所舉辦，但是似乎沒有成績可言。\n這些傢伙自嘲自己是「破銅爛鐵」。\n雖然對他們來說是很不敬，但是超越他們繼續前進吧。",
			"这项比赛是由一群热爱赛车但又没获得什么成就的人举办的。\n他们自嘲地自称为“废物”。\n虽然这对他们不好，但是超越他们继续前进吧。",
			"레이스는 좋아하지만, 영 성적이 좋지 않은 아티스트들이 운영하는 비공식 레이스. \n그러한 자신들을 고철덩어리라고 자조하는 모습을 본따 이 레이스의 이름은 스크랩이라고 지어졌다.\n그들이 나쁜건 아니니, 이 레이스를 넘어 다음 레이스로 나아가자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 Class01",
			"0",
			"6" ,
			"2",
			"1000",
			"1010101212",
			"001,116,104,202,222",
			"1",
			"BA振興を掲げた老舗クラブの開催する入門者向けレース。\n「その１勝のために９９の敗北を重ねよ」とは同クラブの理念であり、名前の由来でもある。",
			"A beginner-level race held by an old-boy BA promotional club.\nThe theme of this Grand Prix is \"99 losses for one victory\", hence the name.",
			"由一個復興BA的資深社團所舉辦的初學者專用競賽。\n格蘭披治大賽的主題為「1場勝利需要99場的失敗」，\n這也是名稱的由來。",
			"BA促进俱乐部所举办的新手向比赛。\n「为了1场胜利需要经历99埸的败北」这是俱乐部的理念与名字的由来。",
			"BA 진흥을 목적으로 전통있는 클럽이 개최하는 입문자용 레이스.\n[한번의 승리를 위해서 99번의 패배를 쌓아라]\n이것이 개최 클럽의 이념이자 클럽명의 유래이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"BH CUP",
			"0",
			"1" ,
			"2",
			"1300",
			"1014121534",
			"019,029,112,201,033",
			"2",
			"ブレイクアーツ最初期のテストマシンを冠した入門レース。\n...なのだが、一部のコアなファンが初心者狩りに出没しているという噂がある。",
			"A Grand Prix first undertaken by BreakArts prototypes.\nHowever... there are rumors that some hardcore fans\nmake appearances to hunt noobs.",
			"在Break Arts早期是由測試用機器人參加格蘭披治大賽。\n不過......有謠言說有些鐵粉會喬裝來狩獵新手。",
			"这格兰披治大赛首先通过初期的Break Arts测试机器进行。\n然而，相传有部分以狙击新手驾驶员为乐的人混在其中。",
			"브레이크 아츠의 극초기에 만들어진 테스트 머신의 이름을 딴 레이스.\n…였지만, 일부 코어한 팬들이 초보자를 사냥하러 나타난다는 소문이 있다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv1
		{
		{
			"Mt.SCRAP vol.02",
			"0",
			"4",
			"2",
			"1300",
			"1615121615",
			"013,031,105,208,301",
			"2",
			"イマイチ戦績の伸びないアーティストによって運営される野良レース。\nそんな自分たちをスクラップと自嘲してのこの名である。\n彼らには悪いが、乗り越えて先へと進もう。",
			"This wild race is run by artists who love racing but don't have any real success racing.\nThese guys call themselves \"Scraps\", hence the name.\nYou're going to leave them in the dust.",
			"這場地下賽事是由熱愛競賽的人所舉辦，但是似乎沒有成績可言。\n這些傢伙自嘲自己是「破銅爛鐵」。\n雖然對他們來說是很不敬，但是超越他們繼續前進吧。",
			"这项比赛是由一群热爱赛车但又没获得什么成就的人举办的。\n他们自嘲地自称为“废物”。\n虽然这对他们不好，但是超越他们继续前进吧。",
			"레이스는 좋아하지만, 영 성적이 좋지 않은 아티스트들이 운영하는 비공식 레이스. \n그러한 자신들을 고철덩어리라고 자조하는 모습을 본따 이 레이스의 이름은 스크랩이라고 지어졌다.\n그들이 나쁜건 아니니, 이 레이스를 넘어 다음 레이스로 나아가자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 Class02",
			"0",
			"2" ,
			"2",
			"1300",
			"1311161413",
			"002,018,030,113,310",
			"2",
			"BA振興を掲げた老舗クラブの開催する入門者向けレース。\n「その１勝のために９９の敗北を重ねよ」とは同クラブの理念であり、名前の由来でもある。",
			"A beginner-level race held by an old-boy BA promotional club.\nThe theme of this Grand Prix is \"99 losses for one victory\", hence the name.",
			"由一個復興BA的資深社團所舉辦的初學者專用競賽。\n格蘭披治大賽的主題為「1場勝利需要99場的失敗」，\n這也是名稱的由來。",
			"BA促进俱乐部所举办的新手向比赛。\n「为了1场胜利需要经历99埸的败北」这是俱乐部的理念与名字的由来。",
			"BA 진흥을 목적으로 전통있는 클럽이 개최하는 입문자용 레이스.\n[한번의 승리를 위해서 99번의 패배를 쌓아라]\n이것이 개최 클럽의 이념이자 클럽명의 유래이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"BOTTOMLESS",
			"0",
			"1" ,
			"2",
			"1300",
			"1516101111",
			"011,012,016,205,306",
			"2",
			"カスタマイズに没頭しすぎた集団の主催するレース。\n本質はレースではなくカスタマイズの自慢であるため、絡まれないように注意のこと。",
			"This race is held by a group of artists who are a bit too into customization.\nThis race is all about bragging about your customization as opposed to racing itself, so be careful not to get roped in.",
			"這場賽事是由一群熱衷改裝的設計師所舉辦。\n競賽幾乎都在自誇改機的部分沒在認真比賽的，小心不要被他們糾纏住。",
			"这比赛由一群热衷于改装的团体主办。\n比赛的本质并不是竞速本身，而是对改装的自我满足，所以注意别被纠缠住。",
			"커스터마이즈에 너무 몰두하는 아티스트 집단이 주최하는 레이스.\n이 레이스의 본질은 이기고 지는게 아니라, 커스터마이즈를 자랑하기 위함이니, 쓸데없는 시비에 휘말리지 않도록 주의할 것.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"TITAN'S MARCH",
			"0",
			"3" ,
			"1",
			"1600",
			"1413161217",
			"115,204,205,212,312",
			"3",
			"重武装大好き集団によって行われるレース。\n攻撃能力こそ驚異的であるが、基本的に撃ちたいだけの集団であるため操縦技術には劣る。",
			"This race is held by a group whose love for heavy artillery knows no bounds.\nWhile they boast amazing attack power, they're mainly just into shooting stuff so their ability to actually control their machines is pretty lacking.",
			"這場賽事是由一組熱愛重裝大砲的愛好者所舉辦。\n雖然他們有吹噓攻擊能力時，但他們只專注在射擊，也就是說對於駕駛機器人的能力相當缺乏。",
			"由重武装爱好者组织举行的比赛。\n虽然有着令人咋舌的攻击能力，但他们只是擅长基本射击，而缺乏了操纵的技术。",
			"중무장을 너무 좋아하는 아티스트 집단이 개최하는 레이스.\n공격능력만큼은 경이롭지만, 기본적으로는 방아쇠만 당길 수 있으면 OK 라는 사람들이라서 조종기술은 뒤떨어진다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv2
		{
		{
			"Mt.SCRAP vol.03",
			"0",
			"5" ,
			"2",
			"1600",
			"1416171314",
			"008,020,108,215,302",
			"3",
			"イマイチ戦績の伸びないアーティストによって運営される野良レース。\nそんな自分たちをスクラップと自嘲してのこの名である。\n彼らには悪いが、乗り越えて先へと進もう。",
			"This wild race is run by artists who love racing but don't have any real success racing.\nThese guys call themselves \"Scraps\", hence the name.\nYou're going to leave them in the dust.",
			"由一個復興BA的資深社團所舉辦的初學者專用競賽。\n格蘭披治大賽的主題為「1場勝利需要99場的失敗」，\n這也是名稱的由來。",
			"这项比赛是由一群热爱赛车但又没获得什么成就的人举办的。\n他们自嘲地自称为“废物”。\n虽然这对他们不好，但是超越他们继续前进吧。",
			"레이스는 좋아하지만, 영 성적이 좋지 않은 아티스트들이 운영하는 비공식 레이스. \n그러한 자신들을 고철덩어리라고 자조하는 모습을 본따 이 레이스의 이름은 스크랩이라고 지어졌다.\n그들이 나쁜건 아니니, 이 레이스를 넘어 다음 레이스로 나아가자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 Class03",
			"0",
			"6" ,
			"2",
			"1600",
			"1213111712",
			"004,017,104,210,321",
			"3",
			"BA振興を掲げた老舗クラブの開催する入門者向けレース。\n「その１勝のために９９の敗北を重ねよ」とは同クラブの理念であり、名前の由来でもある。",
			"A beginner-level race held by an old-boy BA promotional club.\nThe theme of this Grand Prix is \"99 losses for one victory\", hence the name.",
			"由一個復興BA的資深社團所舉辦的初學者專用競賽。\n格蘭披治大賽的主題為「1場勝利需要99場的失敗」，\n這也是名稱的由來。",
			"BA促进俱乐部所举办的新手向比赛。\n「为了1场胜利需要经历99埸的败北」这是俱乐部的理念与名字的由来。",
			"BA 진흥을 목적으로 전통있는 클럽이 개최하는 입문자용 레이스.\n[한번의 승리를 위해서 99번의 패배를 쌓아라]\n이것이 개최 클럽의 이념이자 클럽명의 유래이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"MATEREAL ARC RACE",
			"0",
			"3" ,
			"1",
			"1600",
			"1416162015",
			"031,102,107,201,219",
			"3",
			"オニキス構築モジュールのライセンサーであるMATEREAL社の主催するレース。\n自社モジュールを宣伝し、ライセンス契約に持ち込もうという腹が見え見えである。",
			"This race is held by MATEREAL Inc., licensers of Onyx modules.\nTheir intentions of advertising their modules and scouting for contracts is blatant for all to see.",
			"由MATEREAL Inc.所舉辦的賽事,也就是Onyx機型的認證授權公司。\n他們實際的目的顯而易見的就是宣傳自家機型與挖角人才。",
			"这场比赛是由专利玛瑙模块的MATEREAL社主办。\n他们实际目的是宣传自家机甲和引入授权合约为腹中之物。",
			"Onyx 구축 모듈의 라이센스 소유자인 MATEREAL사에서 주최하는 레이스.\n자사의 모듈을 선전하고, 라이센스 계약을 따내려는 속셈이 뻔히 보인다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"RD-Festival",
			"0",
			"1" ,
			"2",
			"2000",
			"1614201814",
			"003,021,120,214,301",
			"4",
			"ブレイクアーツのシステム一新から３年を祝して開催される参加自由の非公式レース。\n１位になった者はスピーチを強要されるという。",
			"This is an unofficial, free-participation race commemorating the third anniversary of the Break Arts mechanical overhaul. \nApparently the winner is forced to make a speech.",
			"為了慶祝Break Arts系統復興三週年所舉辦的非正式、自由參加的競賽。\n很顯然地，第一名得獎者還要強制發表感言。",
			"这是为了庆祝Break Arts系统复兴3周年而举办，自由参赛的非正式比赛。\n取得第一名的选手会被强制性要求上台演讲。",
			"브레이크 아츠의 시스템 혁신 3주년을 기념하여 개최되는, 누구나 참가할 수 있는 비공식 레이스.\n우승한 사람은 연설을 강요당한다고 한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv3
		{
		{
			"Mt.SCRAP vol.04",
			"1",
			"2",
			"2",
			"2000",
			"2024201621",
			"013,028,114,212,311",
			"4",
			"イマイチ戦績の伸びないアーティストによって運営される野良レース。\nそんな自分たちをスクラップと自嘲してのこの名である。\n彼らには悪いが、乗り越えて先へと進もう。",
			"This wild race is run by artists who love racing but don't have any real success racing.\nThese guys call themselves \"Scraps\", hence the name.\nYou're going to leave them in the dust.",
			"這場地下賽事是由熱愛競賽的人所舉辦，但是似乎沒有成績可言。\n這些傢伙自嘲自己是「破銅爛鐵」。\n雖然對他們來說是很不敬，但是超越他們繼續前進吧。",
			"这项比赛是由一群热爱赛车但又没获得什么成就的人举办的。\n他们自嘲地自称为“废物”。\n虽然这对他们不好，但是超越他们继续前进吧。",
			"레이스는 좋아하지만, 영 성적이 좋지 않은 아티스트들이 운영하는 비공식 레이스. \n그러한 자신들을 고철덩어리라고 자조하는 모습을 본따 이 레이스의 이름은 스크랩이라고 지어졌다.\n그들이 나쁜건 아니니, 이 레이스를 넘어 다음 레이스로 나아가자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Surrealism 1st Phase",
			"1",
			"5" ,
			"2",
			"2000",
			"1716201520",
			"004,025,108,218,304",
			"4",
			"シュルレアリスムとは昨今勢力を拡大するブレイクアーツの非公式レースグループである。\n勝ち負けよりもレースそれ自体にアート性を見出しており、勝ち負けを超えた美しさの追求を至上とする。",
			"Surrealism is an unofficial Break Arts group that has been expanding considerably recently.\nMore interested in the artistry of the race itself rather than winning and losing, beauty surpassing victory is what people come to see here.",
			"超現實主義者是最近勢力逐漸龐大的Break Arts非官方小組。\n相比勝負、更專注於競賽自身的美感，來這裡的人都是為了追求超越勝敗至高無上的華麗。",
			"超现实主义是一群势力日渐壮大的非正式Break Arts团体。\n相比起胜负，更着重于比赛的艺术性，追求超越胜败至高无上的华丽。",
			"슈르-리얼리즘은 최근 그 세력이 커지고 있는 브레이크 아츠의 비공식 레이싱 그룹이다.\n숭패를 겨루기 보다는 레이스 그 자체에 예술성을 찾아내려 하며, 승패를 넘어선 아름다움을 추구함을 이상으로 한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"BLACKCAT RACING",
			"1",
			"6" ,
			"2",
			"2000",
			"1518201722",
			"007,026,220,331,223",
			"4",
			"アーティストの育成支援を目的とした参加しやすい非公式レース。\n名称はブレイクアーツに伝わる古い噂に由来するそうだが、名付けた本人も詳しくは知らないそうだ。",
			"An easy-to-join unofficial race run for the purpose of fostering and supporting artists.\nThe name is rooted in hearsay passed down through Break Arts' muddied history. \nEven the person who coined the term doesn't know if the old tales have any truth to them.",
			"為了栽培與支持機甲設計師的輕鬆參賽非官方競賽。\n名稱來自於Break Arts流傳已久的傳言，但這名字連主辦人都不太清楚詳情。",
			"以培养和支援驾驶员为宗旨轻松參與的非正式赛。\n这名字好像是取自Break Arts的老传闻，但似乎连主办人都不是很清楚详情。",
			"아티스트의 육성 지원을 목적으로 한 참가하기 쉬운 비공식 레이스.\n레이스의 이름은 브레이크 아츠에 옛날부터 전해져 오는 소문을 바탕으로 한것 같으나, 이름을 붙인 본인도 자세한 유래는 알지 못하는 것 같다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 THE WALL",
			"1",
			"1" ,
			"2",
			"2500",
			"2417212019",
			"010,024,120,203,217",
			"5",
			"CLUB 99の主催する脱・初心者企画。\nある程度のアーティストが適度に手加減しつつお相手する。\nこの壁を壊すのは君だ。",
			"This is a \"noob graduation\" project put on by CLUB 99.\nSomewhat seasoned artists will take you on while being at least somewhat gentle.\nIt's up to you to break down the barriers between you and them.",
			"CLUB 99舉辦的「新手畢業」計畫。\n老鳥玩家下手會輕一點，而您的出現會打破這平衡。",
			"CLUB 99主办了“新手毕业”计划。\n经验丰富的驾驶员会适当地放水。\n而您的出现打破了这个平衡。",
			"CLUB 99가 주회하는 초보자 탈출을 위한 기획 레이스.\n어느 정도 실력 있는 아티스트가 적당히 봐주면서 상대해준다.\n이 벽을 부수는 것은 바로 당신.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv4
		{
		{
			"Mt.SCRAP FINAL",
			"1",
			"1" ,
			"2",
			"2500",
			"2117221923",
			"014,105,208,121,330",
			"5",
			"お馴染みマウントスクラップもこれが最後のレース。\nこの山嶺を超えることができるか。",
			"The last race for Mount Scrap.\nCan you overcome this mountain?",
			"Mount Scrap的最後一場競賽。\n你能夠爬過這座山頭嗎？",
			"Mount Scrap是最后一场比赛。\n您能攀越这座山吗？",
			"이제는 익숙해진 마운트 스크랩도 이 레이가 마지막이다.\n이 산봉우리를 넘어설 수 있을 것인가.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Surrealism 2nd Phase",
			"1",
			"2" ,
			"2",
			"2500",
			"2224202219",
			"009,042,213,308,314",
			"5",
			"シュルレアリスムとは昨今勢力を拡大するブレイクアーツの非公式レースグループである。\n勝ち負けよりもレースそれ自体にアート性を見出しており、勝ち負けを超えた美しさの追求を至上とする。",
			"Surrealism is an unofficial Break Arts group that has been expanding considerably recently.\nMore interested in the artistry of the race itself rather than winning and losing, beauty surpassing victory is what people come to see here.",
			"超現實主義者是最近勢力逐漸龐大的Break Arts非官方小組。\n相比勝負、更專注於競賽自身的美感，來這裡的人都是為了追求超越勝敗至高無上的華麗。",
			"超现实主义是一群势力日渐壮大的非正式Break Arts团体。\n相比起胜负，更着重于比赛的艺术性，追求超越胜败至高无上的华丽。",
			"슈르-리얼리즘은 최근 그 세력이 커지고 있는 브레이크 아츠의 비공식 레이싱 그룹이다.\n숭패를 겨루기 보다는 레이스 그 자체에 예술성을 찾아내려 하며, 승패를 넘어선 아름다움을 추구함을 이상으로 한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"POISON EATER",
			"1",
			"3" ,
			"2",
			"2500",
			"1622202218",
			"304,307,309,320,321",
			"5",
			"状態異常を駆使して戦う嫌らしい集まり。\n演算速度をキッチリ高めた機体で迎え撃とう。",
			"A dirty get-together in which participants abuse system vulnerabilities to screw each other over in battle with system errors. \nTake them on with an adequately fast machine.",
			"在這場大亂鬥中，大家都會不擇手段使出全力戰到最後。\n備好高速機器人來迎戰吧!",
			"集合了众多导致状态异常肮脏手段的战斗。\n备好高速机体来迎战吧。",
			"상태이상을 구사하며 싸우는 치사한 집단.\n연산속도를 충분히 끌어올린 기체로 맞서 싸우자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"&K Party",
			"1",
			"4" ,
			"2",
			"3300",
			"2534242328",
			"014,101,114,215,303",
			"6",
			"ヴァレンタイン構築モジュールのライセンサーである&K社の主催するレース。\n同社はある程度の実力のあるアーティストのみに自社商品を貸与したいと考えている。",
			"This race is held by &K Inc., licensers of Valentine modules.\nThey only provide their products to artists who can prove their talents.",
			"這場賽事由&K Inc.所舉辦，是Valentine機體的認證授權公司。\n他們只提供產品給證明自己實力的機甲設計師。",
			"这场比赛是由专利制造Valentine機甲的&K社主办。\n只会将公司产品提供给拥有一定实力的驾驶员",
			"발렌타인 구축 모듈의 라이센스 보유사인 &K사가 주최하는 레이스.\n&K사 에서는 일정 이상의 실력을 갖춘 아티스트에게만 자신들의 상품을 렌탈하려고 하는 것 같다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv5
		{
		{
			"Surrealism 3rd Phase",
			"1",
			"3" ,
			"2",
			"3300",
			"2223202223",
			"018,025,118,218,315",
			"6",
			"シュルレアリスムとは昨今勢力を拡大するブレイクアーツの非公式レースグループである。\n勝ち負けよりもレースそれ自体にアート性を見出しており、勝ち負けを超えた美しさの追求を至上とする。",
			"Surrealism is an unofficial Break Arts group that has been expanding considerably recently.\nMore interested in the artistry of the race itself rather than winning and losing, beauty surpassing victory is what people come to see here.",
			"超現實主義者是最近勢力逐漸龐大的Break Arts非官方小組。\n相比勝負、更專注於競賽自身的美感，來這裡的人都是為了追求超越勝敗至高無上的華麗。",
			"超现实主义是一群势力日渐壮大的非正式Break Arts团体。\n相比起胜负，更着重于比赛的艺术性，追求超越胜败至高无上的华丽。",
			"슈르-리얼리즘은 최근 그 세력이 커지고 있는 브레이크 아츠의 비공식 레이싱 그룹이다.\n숭패를 겨루기 보다는 레이스 그 자체에 예술성을 찾아내려 하며, 승패를 넘어선 아름다움을 추구함을 이상으로 한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Bar SOLDIER",
			"1",
			"1" ,
			"2",
			"3300",
			"2425221919",
			"019,020,204,207,217",
			"6",
			"旧ブレイクアーツにおいて、当時運営の全権を握っていたのはBASCであるが、かつて仕えていた傭兵たちが当時を懐かしんで集う会合である。\nもちろん、一般の方の参加も歓迎だ。",
			"BASC previously held all management rights for the old Break Arts, \nand this is a meet-up in which old veterans get together to reminisce about the good old days.\nOf course artists with no such affiliations are welcome as well.",
			"Break Arts舊時代當時BASC幾乎握有所有管理權力,\n參加這場比賽的目的就是聚在一起懷念過去的美好時光。\n當然也歡迎廣大玩家的加入。",
			"BASC以往全权管理旧的Break Arts，这是一个让老手一起回忆过去美好时光的聚会。\n当然同样欢迎广大驾驶员参与。",
			"구 브레이크 아츠 시절, 운영권 전반을 틀어쥐고 있던 BASC에 근무하던 용병들이 그때 그 시절을 그리워하면 만든 모임이다.\n물론 일반인의 참가도 환영한다는 모양이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CRITERIA No.1",
			"1",
			"4" ,
			"2",
			"3300",
			"2223232525",
			"001,002,003,032,035",
			"6",
			"初期機体であるクライテリアこそ最強の機体だとするメンバーの集まり。\nこちらもクライテリアで参戦すべきかと思いきや、クライテリアの優秀さを披露するために、むしろ別の機体で参加することを推奨している。",
			"This is a group of artists who consider basic machines to be ideal racing criteria.\nWhile one might imagine spartan loadouts to be a must, it's actually recommended to flaunt the criteria in order to see how standard-specced machines perform by contrast.",
			"這是一群認為擁有基礎的機體才是最棒的機甲設計師。\n由於要符合準則才能參賽，因此建議使用其他不同的機體參賽來展示自己的優秀之處。",
			"这是一群坚信初代机体才是最强的驾驶员。\n由于需要符合表面上的准则才能参赛，所以建议使用其他不同机体参赛以更好展示所需条件。",
			"초기 기체인 클라이테리어야 말로 최강의 기체라고 하는 사람들의 모임이다.\n참가자들도 클라이테리어로 참가해야 한다고 생각하기 쉽지만, 오히려 클라이테리어의 우수함을 과시하기 위해서, \n클라이테리어가 아닌 기체로 참가할 것을 권장하고 있다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"SUPER RIGHT CARNIVAL",
			"1",
			"2" ,
			"2",
			"4100",
			"2022272222",
			"106,111,112,317,121",
			"7",
			"スピードを追求した軽量機の祭典。\n重装型で参加してもよいのだが、周囲から白い目で見られることは留意しておこう。",
			"This is where lightweight machines go to show off their speed.\nWhile it would be possible to participate with a more heavy-duty machine, you're going to get some funny looks from the other artists.",
			"這裡是給輕型機甲追求速度的盛典。\n當然也可以使用稍微重型的機甲參賽，不過你可能會被其他設計師覺得你是來亂的。",
			"这是追求速度的轻量机的盛典。\n虽然使用重装机也可以参赛，但您会受到周围嘲笑的目光注目。",
			"스피드를 추구한 경량형 기체들의 축제.\n중장형 기체도 참가할 수있지만, 주변 아티스트들이 미심쩍은 눈빛으로 쳐다볼 수 있다는 사실을 명심하자.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv6
		{
		{
			"Surrealism Break Phase",
			"1",
			"1" ,
			"2",
			"4100",
			"2425242624",
			"004,117,213,303,316",
			"7",
			"「一般に芸術とは創作活動によって生み出されるが、創作とは曖昧な概念だ。\n結局、我々は自身の人為的活動を分類して自画自賛しているに過ぎない。\n人為の到達点たる電脳空間は最初から完成されていたのだ。」だそうだ。",
			"An artist was once quoted as saying:\n\"Art is born from creativity, but 'creativity' is an ambiguous concept.At the end of the day, we define our own anthropogenic activities and simply sing our own praises. The artificial arrival point of neo-cerebral VR has actually been complete since it's inception.\" ...We'll take his word for it.",
			"有句話是這麼說的：\n「一般來說，藝術源於創造力，但創作是一個曖昧模糊的概念，每個人對創造力的定義不同。\n到最後，我們定義自身的行為，並自我滿足。\n當人類能到達的頂點，電腦空間早就已經完成了。」你們覺得嗎？",
			"有人曾经这样说：\n「一般来说，艺术是由创作而生的，但创作是一个暧昧模糊的概念。\n是我们作为人类自身活动，并且自我满足的行为。\n当人类能到达的顶点，电脑空间早就已经完成了。 」",
			"[일반적으로 예술이란 창작활동에 의해 태어나지만, 창작이란 애매모호한 개념이다.\n결국, 우리는 자기 자신의 인위적인 활동을 분류하여 자화자찬하고 있을 뿐이다.\n인위의 도달점인 전뇌공간은 처음부터 완성되어 있었던 것이다] 라는 것 같다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 # F3",
			"1",
			"5" ,
			"2",
			"4100",
			"2329302528",
			"007,030,123,118,307",
			"7",
			"CLUB 99屈指のアーティストが集う上級レース。\n参加者の格毎にF3~1までのランク分けがなされている。",
			"A high-level race joined by artists specifically designated by CLUB 99.\nEach participant is separated into a ranking between F3~1.",
			"CLUB 99是集中最頂尖機甲的高階競賽。\n每位參賽者會被分組到F3~1排行中。",
			"CLUB 99是聚集一众最顶尖的驾驶员的高级赛事。\n参加者被分为F3~1届别排名。",
			"CLUB 99 굴지의 아티스트들이 모이는 상급 레이스.\n참가자는 그 격에 맞춰 F3부터 F1까지 랭크가 나뉘게 된다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"The Strange",
			"1",
			"3" ,
			"2",
			"4100",
			"2725262825",
			"005,027,209,318,319",
			"7",
			"尖った性能を持っていたり、変わった戦法をとるアーキテクチャのためのレース。\n驚天動地の様相を呈するこのレースは意外と制覇するのが難しいかもしれない。",
			"This is a race specifically for those with awesome abilities and unorthodox battle methods.\nThis somewhat strange race is actually pretty difficult to beat.",
			"這場賽事是專門開放給那些技能超群及使用非正統戰鬥方式的機甲。\n雖然是場詭異多變的競賽，但是其實不好應付。",
			"专门为俱备尖端性能和多变的战法的驾驶员设计的比赛。\n要在这场诡异多变的比赛中取得胜利或许意外地艰难。",
			"극단적인 성능을 보이거나, 특이한 전술을 사용하는 아키텍쳐를 위한 레이스. \n예측 불가능한 이 레이스를 제패하는 것은 의외로 어려울지도 모른다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Soul Reapers",
			"1",
			"4" ,
			"2",
			"4900",
			"3126292728",
			"009,008,011,015,221",
			"8",
			"いわゆる”こじらせた方々”の集い。\n皆が死神や悪魔を連想させるデザインにカスタマイズしており、一見外見重視かと思いきや妙に強い。",
			"This is a gathering of, well... \"weirdos\".\nThe designs conjure images of Grim Reapers and demons and whatnot, and while it may look as though it's style over substance, it's actually a pretty tough race.",
			"這裡聚集了一群，嗯......「怪咖」。\n充滿了死神、惡魔等類似的圖像。\n以為只重視外觀的他們，實際上是一場硬戰。",
			"这是“怪人”狂欢的场合。\n大家都用着让人联想到死神和恶魔形象的设计，虽然看起来更重视外观，\n但实际上这是一场相当困难的比赛。",
			"\"중O병에 걸린 분들\" 의 모임.\n모든 참가 기체는 사신이나 악마를 떠올리게 되는 커스터마이즈 기체이며, 얼핏 보기에는 디자인에만 신경썼다 생각할 수도 있지만, 묘하게 강하다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv7
		{
		{
			"AfternoonTea",
			"1",
			"2" ,
			"2",
			"4900",
			"2927302828",
			"022,101,106,219,320",
			"8",
			"本来はお茶会のようにゆるりと交流戦をしましょう、というレースだったのだが、いつしかいかに涼しい顔をして本気で戦えるかという強烈なイベントとなってしまった。",
			"Originally conceived as a sort of friendly, tea party-like gathering of friends, this race eventually turned into a hardcore event where everyone is consumed with winning.",
			"一開始大家以為這只是朋友間下午茶聚會的交流戰，\n沒想到最後變成每個人都併盡全力爭取勝利的一場賽事。",
			"一开始大家以为这是一场像茶会一样轻松休闲的交流战。\n但最终因参赛者们的胜负心而演变成激烈的竞赛。",
			"원래는 티타임 모임처럼 여유있는 교류전이 목적이었으나,\n언제부터인가 포커 페이스를 유지하면서 얼마나 전력으로 싸울수 있는가를 겨루는 강렬한 이벤트로 변했다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 # F2",
			"1",
			"5" ,
			"2",
			"4900",
			"2527293228",
			"015,103,203,101,201",
			"8",
			"CLUB 99屈指のアーティストが集う上級レース。\n参加者の格毎にF3~1までのランク分けがなされている。",
			"A high-level race joined by artists specifically designated by CLUB 99.\nEach participant is separated into a ranking between F3~1.",
			"CLUB 99是集中最頂尖機甲的高階競賽。\n每位參賽者會被分組到F3~1排行中。",
			"CLUB 99是聚集一众最顶尖的驾驶员的高级赛事。\n参加者被分为F3~1届别排名。",
			"CLUB 99 굴지의 아티스트들이 모이는 상급 레이스.\n참가자는 그 격에 맞춰 F3부터 F1까지 랭크가 나뉘게 된다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Under the Moonlight",
			"1",
			"3" ,
			"2",
			"4900",
			"2730252730",
			"017,109,308,310,035",
			"8",
			"近接攻撃使いのための会合。\n例によって射撃での参加も可能であるが、真に制覇したと心から言いたいのであれば自らも近接武器にて参戦するべきだろう。",
			"Somewhat of a close-range attack-specialized event.\nWhile it's technically possible to participate using ranged weapons, if you really want to achieve victory in its purest form, you'd better load up on close-range weapons yourself.",
			"專門為近距離攻擊所設立的賽事。\n雖然技術上能使用遠距離武器，不過如果你真的想要取得道地的勝利，還是帶上近距離武器吧。",
			"为了使用近距离攻击的场合。\n理论上是可以使用远距离武器参赛，\n但倘若您想无愧地说出达成全制霸，就应该使用近战武器参赛。",
			"근접공격 특화 기체를 위한 모임.\n사격 무기를 탑재해도 참가는 가능하지만,\n진심으로 이 레이스를 제패하였다 말하고자 한다면, 참가자 자신도 근접무기만으로 참가해야 할 것이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"PRE-GP RACING",
			"1",
			"6" ,
			"2",
			"5700",
			"3231293632",
			"010,023,124,201,320",
			"9",
			"貴重な公式単発レース。\nといっても、いわゆる上級グランプリレースの練習用に提供しているのだが...",
			"An important and officially-held single-match race.\nIt's also used as a sort of practice run for the higher-level Grand Prix races…",
			"一場官方舉辦的珍貴單人競速重要賽事。\n也可以說是用來訓練機甲以參加更高階格蘭披治大賽......",
			"珍贵的官方单项赛事。\n也可以说是用来训练机甲以参加更高阶格兰披治练竞赛…",
			"귀중한 공식 단발 레이스.\n이긴 하나, 상급 그랑프리 레이스를 위한 연습용으로 제공하고 있다고 봐도......",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv8
		{
		{
			"WORLD BREAKARTS SHOW",
			"1",
			"6" ,
			"2",
			"5700",
			"3437353229",
			"022,103,021,220,037",
			"9",
			"全世界でリアルタイム配信される非公式ながら知名度の高いイベント。\n各地のアーティストが一堂に会するだけあって相応のハイレベルなレースが行われる。\n余談だが映りを気にして妙にカッコつけた試合をするアーティストも多いのだとか。",
			"This is an unofficial yet famous event broadcast throughout the world in realtime.\nWith artists converging from all corners of the globe, this race is not to be taken lightly.\nOn an unrelated note, there are many artists who try especially hard to look cool during this race.",
			"在現實中的全世界知名度高的非官方賽事。\n這場世界各地的機甲師在此齊聚一堂的競賽，可想而知是相當高的水平。\n更不用說很多機甲設計師在競賽中使出渾身解數。",
			"这场有着高知名度的非正式赛事，将会进行全世界的实时直播。\n来自世界各地的驾驶员在此聚首一堂，可想而知会呈现相对高水平的比赛。\n有许多驾驶员努力在这场比赛中展示他们的魅力。",
			"전세계에 생방송으로 중계되는 비공식이나 지명도가 높은 이벤트.\n각지의 아티스트가 한데 모이는 이벤트라 상당히 레벨이 높은 레이스가 펼쳐진다.\n여담이지만, 카메라 각도를 신경쓰면서, 최대한 멋있어 보이는 시합을 펼치려 하는 아티스트도 많다고 한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 # F1",
			"1",
			"2" ,
			"3",
			"5700",
			"3031273228",
			"024,116,119,216,329",
			"9",
			"CLUB 99屈指のアーティストが集う上級レース。\n参加者の格毎にF3~1までのランク分けがなされている。",
			"A high-level race joined by artists specifically designated by CLUB 99.\nEach participant is separated into a ranking between F3~1.",
			"CLUB 99是集中最頂尖機甲的高階競賽。\n每位參賽者會被分組到F3~1排行中。",
			"CLUB 99是聚集一众最顶尖的驾驶员的高级赛事。\n参加者被分为F3~1届别排名。",
			"CLUB 99 굴지의 아티스트들이 모이는 상급 레이스.\n참가자는 그 격에 맞춰 F3부터 F1까지 랭크가 나뉘게 된다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"Rabbit's Carrot",
			"1",
			"1" ,
			"2",
			"5700",
			"3133313830",
			"005,107,226,034,001",
			"9",
			"仮装参加OK、つまりは参加者の素性を隠して参加できる非公式レースである。\n毎度毎度、黒い機体が１位を獲得するのも特徴であり、きっとその中身は著名なトップアーティストであろうと囁かれている。",
			"This is an unofficial race in which artists generally wear costumes, either to have fun or to hide who they really are. \nIt's known for the mysterious black machine that takes first place every single time, and it's said that the artist inside must be someone really renowned.",
			"這是一場每個機甲都穿上奇裝異服的非官方賽事，不管是為了好玩或是隱藏身分。\n最知名的是每次都領先第一的神秘黑機甲，據說真實身分是一位著名顯赫的設計師。",
			"这场非正式赛允许参赛者变妆打扮，甚至可以隐瞒身份参赛。\n每次都由一个神秘的黑色机体获得第1名，\n大家都说坐在驾驶舱内的那位一定是个名声显赫的驾驶员。",
			"가장무도회, 즉 참가자의 정보를 숨기고 참가할 수 있는 비공식 레이스이다.\n매번, 검정색 기체가 1위를 차지한다는 특징이 있으며,\n그자의 정체는 저명한 아티트스임이 분명하다는 소문도 있다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"JAC CHALLENGE",
			"1",
			"4" ,
			"2",
			"6500",
			"5167724964",
			"324,210,319,328,325",
			"10",
			"日本アーティスト集合体、通称JACの主催する非公式レース。\nロボットゲームに興じる日本人は異様に強い者が生まれやすい。\nそのため特に常軌を逸したアーティストを隔離するために本レースが存在する。",
			"An unofficial race held by a group of Japanese artists known as JAC.\nBeing steeped in robot-oriented game culture, there are a lot of formidable Japanese artists.\nThis race exists mainly for the purpose of singling out those artists who do their own thing.",
			"由一群名為JAC的日本機甲設計師所舉辦的非官方賽事。\n日本社會充滿了機甲遊戲文化，裡頭有許多令人敬畏的日本機甲設計師。\n這場競賽存在的主要目的是為了選拔出異於常人的優秀設計師。",
			"一场由日本驾驶员组织，通称JAC的团体主办的非正式比赛。\n对机械游戏异常热衷的日本人很容易孕育出强者。\n这场竞赛存在的主要目的是为了选拔出异于常人的优秀设计师。",
			"일본의 아티스트 연합체, 통칭 JAC에서 주최하는 비공식 레이스. \n로봇 게임에 열광하는 일본인 중에서는 이상할 정도로 강한 아티스트가 태어나기 쉽다.\n그에 따라, 상식을 벗어난 강자(아티스트)들을 격리하기 위해서 이 레이스가 존재한다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		},//Lv9
		{
		{
			"The Key of BREAK ARTS",
			"0",
			"3" ,
			"2",
			"20000",
			"4542414240",
			"040,039,122,224,225",
			"13",
			"珍しくブレイクアーツ公式が主催する単発レース。\n現運営の最高責任者は異例の若さで就任しただけでなく、元アーティストであることが知られている。\nそんな彼が息抜きがてらに主催している...との噂だ。",
			"This is a single-match race, rare in that it is held officially by Break Arts.\nThe current head of the company is exceptionally young, and is known for not only reaching his current post but also for originally being an artist himself.\nIt's rumored that he himself holds this race specifically for a change of pace once in awhile...",
			"由Break Arts主辦的罕見單人競賽。\n目前Break Arts公司營運長極其年輕，他為人所知的不僅是因為年紀輕就坐上這個位置， 更因為他自己就是一位機甲設計師。\n據說他偶爾會舉辦一次競賽來換換心1情......",
			"由Break Arts官方举办的珍贵单项赛事。\n目前Break Arts的首席执行官极其年轻，他为人所知的不单止是年纪轻轻坐到这个位置，更因为他本身就是一名驾驶员。\n传闻他举办这场比赛是为了转换一下心情。",
			"브레이크 아츠 공식 운영사가 주관하는 단발 레이스.\n현 운영사의 최고책임자는 젊은 나이에 이례적으로 지금의 자리에 올라섰으며, 전직 아티스트라는 것도 잘 알려져 있다.\n그런 최고책임자가 스트레스 해소를 목적으로 이 레이스에 참가하고 있다는......소문도 있다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"CLUB 99 EXHIBITION",
			"0",
			"4" ,
			"2",
			"20000",
			"4745474045",
			"029,110,331,323,202",
			"13",
			"CLUB 99に所属する最強のアーティストが集結。\n彼らは１の敗北と９９の勝利を納めた猛者たちだ。",
			"This is a gathering of the toughest artists in CLUB 99.\nThese are some real hardcore artists who live and die by the creed \"one loss for 99 victories\".",
			"這裡聚集了CLUB 99最難纏的機甲設計師。\n這些機甲設計師全是99場的勝利與1場失敗的強者。",
			"集合了CLUB 99所属的最强驾驶员们。\n他们全是1败99胜的强者。",
			"CLUB99 에 소속된 최강의 아티스트들이 한자리에 모였다.\n그들은 1번의 패배와 99번의 승리를 거둔 강자들이다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"The Wings of Icarus",
			"1",
			"5" ,
			"2",
			"20000",
			"51838859",
			"006,326,327,322",
			"13",
			"最高速度だけに心血を注いたバカ野郎達の戦い。\n400超えは当たり前！太陽に翼を焼かれても心の翼で羽撃いてみせるのさ。",
			"This is a battle populated by psychos who care only for the highest speeds physically possible.\nSpeeds of 400+ are par for the course, and if you get too close to the sun and your wings get burned, you'll be expected to keep flapping the hell away with the wings of your heart.",
			"這場戰役是給那些只在乎機體最快速度的熱血者參加的。\n速度沒有超過400就別參加了！如果太靠近太陽翅膀就會灼傷，所以憑藉著心靈的羽翼飛出自己的一片天吧。",
			"热血笨蛋为最高速度倾注全副心血之战。\n速度毫无疑问当然会超过400！即使翅膀在猛烈的太阳光下燃烧殆尽，亦会用心灵化作翅膀继续拍翼飞翔。",
			"최고속도에만 심형을 기울인 멍청하지만 멋진 놈들의 싸움.\n400 오버는 당연한 말! 태양빛에 날개가 다 타버릴 지언정, 마음속 날개로 날아오르겠어!",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			},
			{
			"OVERTURE_v2.0",
			"1",
			"1" ,
			"3",
			"0",
			"50",
			"038",
			"?",
			"[ff0000]ERR:レース情報が不十分です。\nERR:データに誤りがあります。\nERR:提供元が不明です。[-]",
			"[ff0000]ERR:Incomplete race data.\nERR:Data contains errors.\nERR:Unknown source[-]",
			"ERR：競賽資料不完整\nERR：資料有誤\nERR：不明來源",
			"ERR：比赛情报不完整。\nERR：资料错误。\nERR：不明来源。",
			"ERR:레이스 정보가 불충분합니다.\nERR:데이터가 잘못되었습니다.\nERR:데이터 출처가 불명입니다.",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
			}
		}//exrace
	};

	/// <summary>
	/// Tatk courses, one row per stage button: 0 course number, 1 laps, 2 CPU levels as pairs, 3
	/// CPU ids as unseparated three-digit groups, 4 reverse-shift flag, 5 base prize, 6 a string
	/// passed on unchanged as commonVariables._defaultPositions.
	/// </summary>
	private readonly string[,] _tatkData = new string[,]
	{
			{
				"1",
				"2",
				"131314",
				"001003002",
				"0",
				"1000",
				"153555"
			},
			{
				"2",
				"3",
				"14141414",
				"101102106110",
				"0",
				"1000",
				"10203040"
			},
			{
				"3",
				"2",
				"14141414",
				"201205208203",
				"0",
				"1100",
				"15355575"
			},
			{
				"4",
				"2",
				"141414",
				"303104320",
				"0",
				"1100",
				"153555"
			},
			{
				"5",
				"2",
				"18181818",
				"329322326327",
				"0",
				"1100",
				"15355575"
			},
			{
				"6",
				"2",
				"26262620",
				"305306313033",
				"0",
				"1100",
				"15355575"
			}
	};

	/// <summary>
	/// Atlas of the built-in course pictures, taken in Start from an existing UI sprite;
	/// TrackVisualLoader switches to it for course numbers below 7.
	/// </summary>
	UIAtlas _vanillaAtlas;
	/// <summary>
	/// Same role as _runningGpRefPicCoroutine but for refreshModGpPic; exitSingleMode clears both.
	/// </summary>
	private bool _runningModGpRefPicCoroutine;

	/// <summary>
	/// Local-record reset: only when the game is not saving online (or in trial mode) does holding
	/// Left Shift and pressing D erase the five local Tatk slots of the selected course.
	/// </summary>
	private void Update()
	{
		// Limits the reset to the offline path, because online records live in Kii buckets and are
		// not stored in these PlayerPrefs keys.
		if (config._trialMode || !config._isGameSaving)
		{
			if (Input.GetKey(KeyCode.LeftShift))
			{
				UnityEngine.Debug.Log("###");
				if (Input.GetKeyDown(KeyCode.D))
				{
					UnityEngine.Debug.Log("###2");
					// Slots are numbered 1 to 5, matching the keys that offlineTatkTimeRefresh
					// reads.
					for (int i = 1; i <= 5; i++)
					{
						PlayerPrefs.DeleteKey("otak_name_" + _currentSelectRace + "_" + i);
						PlayerPrefs.DeleteKey("otak_time_" + _currentSelectRace + "_" + i);
					}
					// Redraws the record list right away; with the keys gone, every slot shows "no
					// record".
					refreshTatk();
				}
			}
		}
	}

	/// <summary>
	/// Fills the race panel for the selected Gp event: prize labels, title with saved-result text,
	/// first course picture, and the info text listing difficulty, every course, reverse-shift rule
	/// and the description in the current language. It also sets commonVariables._useReverseshift.
	/// </summary>
	public void refreshGp()
	{
		// Field 4 is the base prize that the three podium labels are scaled from.
		int nowRaceBase = int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
		// Podium prizes are 3x, 2.5x and 2x base; for base 3500 that is $10500, $8750 and $7000,
		// with the rounding only mattering when 2.5x is fractional.
		_prize1st.text = "$" + (nowRaceBase * 3);
		_prize2nd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.5f);
		_prize3rd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.0f);

		// The key passed to loadSingleDataText is "level_race", for example "3_1" for level 3.
		_raceTitle.text = _gpData[_currentSelectLv - 1, _currentSelectRace - 1, 0] + " " + playerParameter.loadSingleDataText(true, _currentSelectLv + "_" + _currentSelectRace);

		// Only the first two-digit course is shown here; for "0301" it loads course 3.
		TrackVisualLoader(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2));
		// Starts the picture coroutine at the second course pair, so the next picture it shows
		// follows the one just loaded.
		_gpRefCurrently = 2;

		// The language chain must come before _raceInformation is built, since the next lines
		// index _raceDataChar.
		if (config._language == 0)
			_raceDataChar = _raceDataJp;
		else if (config._language == 1)
			_raceDataChar = _raceDataEn;
		else if (config._language == 2)
			_raceDataChar = _raceDataCt;
		else if (config._language == 3)
			_raceDataChar = _raceDataCs;
		else if (config._language == 4)
			_raceDataChar = _raceDataKr;

		// NGUI color markup draws the star in [ffcc00], and [-] ends the color before the star
		// count from field 7.
		_raceInformation.text = _raceDataChar[0] + " [ffcc00]★[-]" + _gpData[_currentSelectLv - 1 , _currentSelectRace - 1 , 7];
		// Course names are built by reading field 2 two characters at a time; "0301" yields
		// "Memoried Ocean, for RacerV27".
		string courseName = _courseData[int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2)), 0];
		// The loop starts at offset 2 because the first course already opened courseName, and it
		// steps by pairs until the string ends.
		for (int saki = 2; saki < _gpData [_currentSelectLv - 1, _currentSelectRace - 1, 2].Length; saki += 2)
		{
            courseName = courseName + ", " + _courseData[int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(saki, 2)), 0];
		}
		_raceInformation.text += "\n" + _raceDataChar[1] + " " + courseName;
		// The reverse-shift rule is written both to the text and to commonVariables, so the race
		// picks up the flag even before startGp sets it again.
		if (_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1")
		{
			_raceInformation.text += "\n" + _raceDataChar [2];
			commonVariables._useReverseshift = true;
		}
		else
		{
            _raceInformation.text += "\n" + _raceDataChar[3];
            commonVariables._useReverseshift = false;
		}
		// Descriptions sit at fields 8 to 12, so field 8 + config._language picks the text
		// matching the labels chosen above.
		_raceInformation.text += "\n" + _gpData[_currentSelectLv - 1, _currentSelectRace - 1, 8 + config._language];
	}

    /// <summary>
    /// Loops while _runningGpRefPicCoroutine is set: every 2.5 seconds it fades the course pictures
    /// out, swaps to the next course of the selected Gp race and fades them back in. It reads the
    /// current level and race on each pass, so a new selection is followed without a restart.
    /// </summary>
    private IEnumerator refreshGpPic()
    {
        do 
        {
            // The 2 second wait is how long each picture stays fully shown.
            yield return new WaitForSeconds(2.0f);
            // Fades out first so the sprite swap below happens while the pictures are hidden.
            _coursePic01Tw.PlayForward();
            _coursePic02Tw.PlayForward();
            yield return new WaitForSeconds(0.5f);

            // Rechecked after the waits because exitSingleMode may clear the flag during them;
            // then it only fades back in and exits.
            if (_runningGpRefPicCoroutine)
            {
                // Loads the course pair at _gpRefCurrently; for "060203040501" offsets 0, 2 ... 10
                // show courses 6, 2, 3, 4, 5, 1.
                TrackVisualLoader(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(_gpRefCurrently, 2));
                // After the last pair the offset reaches the string length and wraps to 0; for
                // "0301" the offset goes 2, 4 (reset to 0), 2, so courses 1 and 3 alternate.
                _gpRefCurrently += 2;
                if (_gpData [_currentSelectLv - 1, _currentSelectRace - 1, 2].Length <= _gpRefCurrently)
                    _gpRefCurrently = 0;

                _coursePic01Tw.PlayReverse();
                _coursePic02Tw.PlayReverse();
            }
            else
            {
                // Fades the pictures back in before ending so they are not left hidden.
                _coursePic01Tw.PlayReverse();
                _coursePic02Tw.PlayReverse();
                yield break;
            }
        } while (_runningGpRefPicCoroutine);
    }

	/// <summary>
	/// Ur counterpart of refreshGp for a single-course race: the same prize scaling and info
	/// layout, but field 2 is one course number so there is no course list and no picture cycling.
	/// </summary>
	public void refreshUr()
	{
		int nowRaceBase = int.Parse(_urData [_currentSelectLv - 1, _currentSelectRace - 1, 4]);
		_prize1st.text = "$" + (nowRaceBase * 3);
		_prize2nd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.5f);
		_prize3rd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.0f);

		_raceTitle.text = _urData [_currentSelectLv - 1, _currentSelectRace - 1, 0]
			+ " " + playerParameter.loadSingleDataText(false, _currentSelectLv + "_" + _currentSelectRace);
		
		// Field 2 may be a single digit such as "5"; TrackVisualLoader parses it, so "5" and "05"
		// give the same picture.
		TrackVisualLoader (_urData [_currentSelectLv - 1, _currentSelectRace - 1, 2]);

		if (config._language == 0)
			_raceDataChar = _raceDataJp;
		else if (config._language == 1)
			_raceDataChar = _raceDataEn;
		else if (config._language == 2)
			_raceDataChar = _raceDataCt;
		else if (config._language == 3)
			_raceDataChar = _raceDataCs;
		else if (config._language == 4)
			_raceDataChar = _raceDataKr;

		_raceInformation.text = _raceDataChar[0] + " [ffcc00]★[-]" + _urData [_currentSelectLv - 1, _currentSelectRace - 1, 7];
		// Only one course name is shown, looked up by the parsed number in _courseData column 0.
		_raceInformation.text += "\n" + _raceDataChar[1] + " " + _courseData [int.Parse (_urData [_currentSelectLv - 1, _currentSelectRace - 1, 2]), 0];
		if (_urData [_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1") {
			_raceInformation.text += "\n" + _raceDataChar[2];
			commonVariables._useReverseshift = true;
		} else {
			_raceInformation.text += "\n" + _raceDataChar[3];
            commonVariables._useReverseshift = false;
		}
		_raceInformation.text += "\n" + _urData [_currentSelectLv - 1, _currentSelectRace - 1, 8 + config._language];
	}

	/// <summary>
	/// Fills the Tatk panel for the selected course: lap count, number of bonus targets, reward,
	/// title and picture. It then starts the online record fetch, or draws the local records when
	/// not saving online or in trial mode.
	/// </summary>
	public void refreshTatk()
	{
		// Targets are counted from field 3 in three-digit groups; "001003002" gives 3.
		int cpuNum = _tatkData[_currentSelectRace - 1, 3].Length / 3;
		// Reward scales with the player's grade; base 1000 at grade 3 shows "$3000".
		int nowRaceBase = int.Parse(_tatkData[_currentSelectRace - 1, 5]) * playerParameter._currentGrade;

        _raceInformation.text = "Lap: " + _tatkData[_currentSelectRace - 1, 1] + "\nBonus Targets: " + cpuNum + "\nResult: $" + nowRaceBase;

		// The Tatk title is the course name itself; field 0 is used both as the _courseData index
		// and as the picture number.
		_raceTitle.text = _courseData[int.Parse(_tatkData[_currentSelectRace - 1, 0]), 0];

		// Tatk rows hold one course, so no picture cycling happens here.
		TrackVisualLoader(_tatkData[_currentSelectRace - 1, 0]);

		if (_tatkData[_currentSelectRace - 1, 4] == "1")
		{
			commonVariables._useReverseshift = true;
		}
		else
		{
            commonVariables._useReverseshift = false;
		}

		// Same condition as startup in setDefaultTatk: the online list needs saving on and trial
		// mode off.
		if (!config._trialMode && config._isGameSaving)
		{
			StartCoroutine(getServerTime());
		}
		else
		{
			offlineTatkTimeRefresh();
		}
	}

	/// <summary>
	/// Enters Gp mode: resets the race to 1, shows the level panel with buttons locked per
	/// progress, switches to the prize box and starts the picture coroutine if it is not already
	/// running.
	/// </summary>
	public void setDefaultGp()
	{
		_currentMode = 0;
		_currentSelectRace = 1;
		_backBtnSelect.SetActive(true);

		// Forward plays the level-select panel in; the stage panel follows only after a level
		// handler runs _setLvMainProcess.
		_lvSelectTw.PlayForward();

		//cls defaultobj
		setDefaultLvBtns();

		_prizeBox.SetActive(true);
		_recordBox.SetActive(false);

		_raceStartBtn.SetActive(false);
		_tatkGlobalTime.text = string.Empty;

         // The flag guard keeps a second copy from running when the menu is reopened; both copies
         // would share _gpRefCurrently.
         if(!_runningGpRefPicCoroutine)
         {
             _runningGpRefPicCoroutine = true;

             StartCoroutine(refreshGpPic());
         }
	}

	/// <summary>
	/// Enters Ur mode with the same panel setup as setDefaultGp; Ur races show one course, so no
	/// picture coroutine is started.
	/// </summary>
	public void setDefaultUr()
	{
		_currentMode = 1;
		_currentSelectRace = 1;
		_backBtnSelect.SetActive(true);

		_lvSelectTw.PlayForward();

		//cls defaultobj
		setDefaultLvBtns();

		_prizeBox.SetActive(true);
		_recordBox.SetActive(false);

		_raceStartBtn.SetActive(false);
		_tatkGlobalTime.text = string.Empty;
	}

	/// <summary>
	/// Enters Tatk mode, which has no level step: it opens the stage panel directly, labels six
	/// buttons with the Tatk course names, hides their record markers, and in non-trial play signs
	/// in to Kii.
	/// </summary>
	public void setDefaultTatk()
	{
		_currentMode = 2;
		_currentSelectRace = 1;
		// The back button belongs to the level step, which Tatk skips.
		_backBtnSelect.SetActive(false);

		_stageSelectTw.PlayForward();

		_prizeBox.SetActive(false);
		_recordBox.SetActive(true);

		_raceStartBtn.SetActive(false);
		_tatkGlobalTime.text = string.Empty;

		// The loop count of 6 matches the six rows of _tatkData and needs at least six stage
		// buttons and labels.
		for (int i = 0; i < 6; i++)
		{
			_stageSelectBtns[i].SetActive(true);
			_stageSelectBtnLabels[i].text = _courseData[int.Parse(_tatkData[i, 0]), 0];
			// The null check allows a stage slot to have no marker sprite.
			if (_stageSelectSimpleRecords[i] != null)
				_stageSelectSimpleRecords[i].enabled = false;
		}

		// A stored "id" means an account was registered before; otherwise registUser creates one
		// and then logs in, and a successful login starts getServerTime.
		if(!config._trialMode)
		{
			if (PlayerPrefs.HasKey("id"))
			{
				loginUser();
			}
			else
			{
				registUser();
			}
		}
	}

	/// <summary>
	/// Locks level buttons to the player's progress unless all single races are open. Levels 1 to 9
	/// are opened and then closed from the top down to a limit derived from the class count, and
	/// level 10 opens only when the matching exrace check passes.
	/// </summary>
	private void setDefaultLvBtns()
	{
		// When all races are open nothing is changed, so the buttons keep whatever enabled state
		// they already had.
		if (!config._allSingleRaceOpen)
		{
			// Every call starts by enabling 0 to 8 so that locks from an earlier mode do not carry
			// over.
			for (int i = 0; i < 9; i++)
			{
				_lvSelectBtns[i].isEnabled = true;
			}
			_lvSelectBtns[9].isEnabled = false;

			// Index of the highest open button: the class count is divided by 2 for Gp-style modes
			// (0, 3, 5) and by 6 for Ur-style modes (1, 4), since the latter have four races per
			// level.
			int tmpLimitLvZero;
			if (_currentMode == 0)
			{
				int tmpPackage = playerParameter.checkPlayableClass(true);
				// For example 7 Gp classes gives 7 / 2 = 3, leaving buttons 0 to 3 (levels 1 to 4)
				// open.
				tmpLimitLvZero = tmpPackage / 2;
				Debug.Log("#R-CLS(gp): " + tmpLimitLvZero + "_" + tmpPackage);
			}
			else if (_currentMode == 3)
			{
				int tmpPackage = ModPlayerParameter.checkPlayableClass(0);
				tmpLimitLvZero = tmpPackage / 2;
				Debug.Log("#R-CLS(gp): " + tmpLimitLvZero + "_" + tmpPackage);
			}
			else if (_currentMode == 4)
			{
				int tmpPackage = ModPlayerParameter.checkPlayableClass(1);
				// For example 13 classes gives 13 / 6 = 2 in integer division, leaving levels 1 to
				// 3 open.
				tmpLimitLvZero = tmpPackage / 6;
				Debug.Log("#R-CLS(q): " + tmpLimitLvZero + "_" + tmpPackage);
			}
			else if (_currentMode == 5)
			{
				int tmpPackage = ModPlayerParameter.checkPlayableClass(2);
				tmpLimitLvZero = tmpPackage / 2;
				Debug.Log("#R-CLS(gp): " + tmpLimitLvZero + "_" + tmpPackage);
			}
			else//q
			{
				int tmpPackage = playerParameter.checkPlayableClass(false);
				tmpLimitLvZero = tmpPackage / 6;
				Debug.Log("#R-CLS(q): " + tmpLimitLvZero + "_" + tmpPackage);
			}
			// Disables from index 8 down to one above the limit; a limit of 8 or more disables
			// nothing.
			for (int i = 8; i > tmpLimitLvZero; i--)
			{
				_lvSelectBtns[i].isEnabled = false;
			}
			// Level 1 is re-enabled in case the limit came out below zero and the loop reached
			// index 0.
			_lvSelectBtns[0].isEnabled = true;

			// The Mod modes use the Mod exrace check; modes 0, 1 and 2 use the player one.
			if (_currentMode == 3 || _currentMode == 4 || _currentMode == 5)
			{
				if (ModPlayerParameter.checkModExrace())
				{
					_lvSelectBtns[9].isEnabled = true;
				}
			}
			else
			{
				if (playerParameter.checkExrace())
				{
					_lvSelectBtns[9].isEnabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Each level handler stores its one-based level before _setLvMainProcess, which reads it
	/// through showSsBtns.
	/// </summary>
	public void setCurrentLv01()	{	_currentSelectLv = 1;	_setLvMainProcess();				}

	public void setCurrentLv02()	{	_currentSelectLv = 2;	_setLvMainProcess();				}

	public void setCurrentLv03()	{	_currentSelectLv = 3;	_setLvMainProcess();				}

	public void setCurrentLv04()	{	_currentSelectLv = 4;	_setLvMainProcess();				}

	public void setCurrentLv05()	{	_currentSelectLv = 5;	_setLvMainProcess();				}

	public void setCurrentLv06()	{	_currentSelectLv = 6;	_setLvMainProcess();				}
	
	public void setCurrentLv07()	{	_currentSelectLv = 7;	_setLvMainProcess();				}
	
	public void setCurrentLv08()	{	_currentSelectLv = 8;	_setLvMainProcess();				}
	
	public void setCurrentLv09()	{	_currentSelectLv = 9;	_setLvMainProcess();				}
	
	/// <summary>
	/// Level 10 is button index 9 and the tenth row of each table.
	/// </summary>
	public void setCurrentLv10()	{	_currentSelectLv = 10;	_setLvMainProcess();				}
	/// <summary>
	/// Moves from level select to stage select, showing one stage button for Gp-style modes and
	/// four for Ur-style modes, then plays a click sound.
	/// </summary>
	private void _setLvMainProcess()
	{
		_lvSelectTw.PlayReverse();
		_stageSelectTw.PlayForward();
		// Modes 0, 3 and 5 share one race per level, so they all show a single button.
		if (_currentMode == 0)
		{
			showSsBtns(1);
		}
		else if(_currentMode == 3)
		{
			showSsBtns(1);
		}
		else if (_currentMode == 4)
		{
			showSsBtns(4);
		}
		else if (_currentMode == 5)
		{
			showSsBtns(1);
		}
		else
		{
			showSsBtns(4);
		}
		SoundManager.Instance.PlaySE(3);
	}

	/// <summary>
	/// Shows the first num stage buttons for the current mode and level, labels them with race
	/// titles from the matching table, and tints each result marker from the saved data.
	/// </summary>
	private void showSsBtns(int num)
	{
		// Hides every button first, so buttons left over from Tatk's six or another mode's four do
		// not stay visible.
		for (int i = 0; i < _stageSelectBtns.Length; i++)
		{
			_stageSelectBtns[i].SetActive(false);
		}
		for (int i = 0; i < num; i++)
		{
			_stageSelectBtns[i].SetActive(true);
			// Starts at 0 so that a mode with no branch below (Tatk) hides the marker.
			int tmpLoadData = 0;
			if (_currentMode == 0)
			{
				_stageSelectBtnLabels[i].text = _gpData[_currentSelectLv - 1, i, 0];
				tmpLoadData = playerParameter.loadSingleData(true, _currentSelectLv + "_" + (i + 1));
			}
			else if (_currentMode == 1)
			{
				_stageSelectBtnLabels[i].text = _urData[_currentSelectLv - 1, i, 0];
				tmpLoadData = playerParameter.loadSingleData(false, _currentSelectLv + "_" + (i + 1));
			}
			else if (_currentMode == 3)
			{
				_stageSelectBtnLabels[i].text = ModSingleData._modGPData[_currentSelectLv - 1, i, 0];
				tmpLoadData = ModPlayerParameter.loadSingleData(0, _currentSelectLv + "_" + (i + 1));
			}
			else if (_currentMode == 4)
			{
				_stageSelectBtnLabels[i].text = ModSingleData._modQRData[_currentSelectLv - 1, i, 0];
				tmpLoadData = ModPlayerParameter.loadSingleData(1, _currentSelectLv + "_" + (i + 1));
			}
			else if (_currentMode == 5)
			{
				_stageSelectBtnLabels[i].text = ModSingleData._modRAData[_currentSelectLv - 1, i, 0];
				tmpLoadData = ModPlayerParameter.loadSingleData(2, _currentSelectLv + "_" + (i + 1));
			}

			// Saved values 1, 2 and 3 each get a distinct tint (gold-like, grey and copper-like);
			// any other value hides the marker.
			if (tmpLoadData == 1)
			{
				_stageSelectSimpleRecords[i].color = new Color(1, 0.76f, 0);
				_stageSelectSimpleRecords[i].enabled = true;
			}
			else if (tmpLoadData == 2)
			{
				_stageSelectSimpleRecords[i].color = new Color(0.8f, 0.8f, 0.8f);
				_stageSelectSimpleRecords[i].enabled = true;
			}
			else if (tmpLoadData == 3)
			{
				_stageSelectSimpleRecords[i].color = new Color(0.82f, 0.44f, 0.23f);
				_stageSelectSimpleRecords[i].enabled = true;
			}
			else
			{
				_stageSelectSimpleRecords[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Each stage handler stores its one-based race before _setStageMainProcess refreshes the panel
	/// from it.
	/// </summary>
	public void setCurrentStage01()	{	_currentSelectRace = 1;     _setStageMainProcess();		}

	public void setCurrentStage02()	{	_currentSelectRace = 2;     _setStageMainProcess();		}

	public void setCurrentStage03()	{	_currentSelectRace = 3;     _setStageMainProcess();		}

	public void setCurrentStage04()	{	_currentSelectRace = 4;     _setStageMainProcess();	    }

	public void setCurrentStage05()	{	_currentSelectRace = 5;     _setStageMainProcess();		}

	public void setCurrentStage06()	{	_currentSelectRace = 6;     _setStageMainProcess();		}

	/// <summary>
	/// Refreshes the race panel for the current mode, swaps the stage panel for the info panel,
	/// shows the start button when allowed, and plays the click sound.
	/// </summary>
	private void _setStageMainProcess()
	{
		//refresh race
		if (_currentMode == 0) refreshGp();
		else if (_currentMode == 1) refreshUr();
		else if (_currentMode == 2) refreshTatk();
		else if (_currentMode == 3) refreshModGp();
		else if (_currentMode == 4) refreshModUr();
        else if (_currentMode == 5) refreshModRa();

		// The refresh runs before the panel is shown, so the info panel never appears with the
		// previous race's text.
		_stageSelectTw.PlayReverse();
		_raceInfoTw.PlayForward();

		//show race data

		if (_currentMode != 2 || ModEngine._runningMod)
		{
			// Only Tatk with no mod running leaves the start button hidden; every other mode shows
			// it here.
			_raceStartBtn.SetActive(true);
		}
		SoundManager.Instance.PlaySE(3);
	}

	/// <summary>
	/// Starts the selected race offline: it puts Photon into offline mode, resets shared race
	/// state, lets the mode's start method fill commonVariables, then loads the race scene through
	/// the "loading" scene. In trial mode it opens the name prompt instead.
	/// </summary>
	public void playRace()
	{
		// Single races use Photon's offline mode so that networked race code runs without a
		// server.
		PhotonNetwork.offlineMode = true;
        commonVariables._isOnline = false;
		commonVariables._singleSelectNum = _currentSelectRace;
        commonVariables._singleSelectLv = _currentSelectLv;
        commonVariables._fleezeControl = 0;
        commonVariables._buildRefreshing = 0;
		commonVariables._alwaysRepaintMode = false;
		// A fresh 6 x 5 array clears any building data left by an earlier online race.
		commonVariables._onlinePlayerBuildingData = new string[6, 5];

        if (_currentMode == 0) startGp();
        else if (_currentMode == 1) startUr();
        else if (_currentMode == 2)
        {
            startTatk();
            // Starting a Tatk run also unlocks this Steam achievement.
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_03");
        }
        else if (_currentMode == 3) startModGp();
        else if (_currentMode == 4) startModUr();
        else if (_currentMode == 5) startModRa();

        // The start method must run first, because the scene name below uses the
        // _currentCourseNumber it sets.
        if (!config._trialMode)
        {
            // Course 1 in Ur level 10 race 4 (the OVERTURE_v2.0 entry) loads its own scene; all
            // others load "raceC0" plus the course number, so course 3 gives "raceC03".
            if (commonVariables._currentCourseNumber == 1 && _currentMode == 1 && _currentSelectLv == 10 && _currentSelectRace == 4)
                commonVariables._loadSceneName = "raceC01xxx";
            else
                commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;

            // Loads through the "loading" scene, which reads commonVariables._loadSceneName set
            // above.
            Application.LoadLevel("loading");
        }
        else
        {
            // In trial mode the name prompt appears first, and offlineTatkGotoRace loads the scene
            // after a name is entered.
            _offlineTatkInputName.PlayForward();
        }
	}

	/// <summary>
	/// Copies the selected Gp event into commonVariables: CPU ids and levels, prize, reverse-shift
	/// rule, checkpoints and laps of the first course, and the full course list with its race
	/// count.
	/// </summary>
	public void startGp()
	{
        commonVariables._raceMode = 2;
        // Slot 0 is not filled here; CPUs go into slots 1 to 5, which caps a race at five CPUs.
        commonVariables._cpuUsing = new string[6];
        // Commas are removed so ids can be read as fixed three-character groups;
        // "001,013,211,302,313" becomes 15 characters, or 5 CPUs.
        string tmpCpuData = _gpData[_currentSelectLv - 1, _currentSelectRace - 1, 6].Replace(",", string.Empty);
        // The CPU count also decides how many level pairs are read, so field 5 needs at least two
        // digits per CPU.
        int tmpCpuNum = tmpCpuData.Length / 3;
        for (int i = 0; i < tmpCpuNum; i++)
        {
            // CPU ids are offset by one slot, while the levels on the next line start at index 0.
            commonVariables._cpuUsing[i + 1] = tmpCpuData.Substring(i * 3, 3);
            // Writes into the existing _cpuLevel array, which is not reallocated here;
            // "1014121810" gives levels 10, 14, 12, 18, 10.
            commonVariables._cpuLevel[i] = int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 5].Substring(i * 2, 2));
        }
        // One more than the CPU count; for five CPUs this is 6.
        commonVariables._currentRacingPlayerNumbers = tmpCpuNum + 1;
        commonVariables._basePrize = int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
        if (_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1") commonVariables._useReverseshift = true;
        else commonVariables._useReverseshift = false;

        // Checkpoints come from the first course only; later courses in the event are read
        // elsewhere from _courseNumbers.
        commonVariables._maxChkPoints = int.Parse(_courseData[int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2)), 1]);
        // Only the first two-digit lap value is read here, so this is the lap count of the first
        // race.
        commonVariables._maxLap = int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 3].Substring(0, 2));
        commonVariables._currentCourseNumber = int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2));
        commonVariables._playerGpPoints = new int[6];
        commonVariables._raceCurrentProgress = 0;

        // Room for up to 9 courses; the longest Gp list holds six pairs.
        commonVariables._courseNumbers = new int[9];
        int dataNum = _gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Length / 2;
        for (int i = 0; i < dataNum; i++)
        {
            commonVariables._courseNumbers[i] = int.Parse(_gpData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(i * 2, 2));
        }
        // The race count equals the number of course pairs; "060203040501" yields 6 races.
        commonVariables._maxRaceCount = dataNum;
        commonVariables._gpPlayerRanks = new int[3];
        commonVariables._otherPlayers = new GameObject[6];
	}

	/// <summary>
	/// Copies the selected Ur race into commonVariables as a single race; unlike startGp it writes
	/// course 0 into the existing _courseNumbers array instead of allocating a new one.
	/// </summary>
	public void startUr()
	{
		commonVariables._raceMode = 2;
		commonVariables._maxRaceCount = 1;
		// Field 2 is a whole course number here, so it is parsed as is instead of being cut into
		// pairs.
		commonVariables._maxChkPoints = int.Parse(_courseData[int.Parse(_urData[_currentSelectLv - 1, _currentSelectRace - 1, 2]), 1]);
		commonVariables._maxLap = int.Parse(_urData[_currentSelectLv - 1, _currentSelectRace - 1, 3]);
		commonVariables._cpuUsing = new string[6];
		string tmpCpuData = _urData[_currentSelectLv - 1, _currentSelectRace - 1, 6].Replace(",", string.Empty);
		int tmpCpuNum = tmpCpuData.Length / 3;
		for (int i = 0; i < tmpCpuNum; i++)
		{
			commonVariables._cpuUsing[i + 1] = tmpCpuData.Substring(i * 3, 3);
			commonVariables._cpuLevel[i] = int.Parse(_urData[_currentSelectLv - 1, _currentSelectRace - 1, 5].Substring(i * 2, 2));
		}
		commonVariables._currentRacingPlayerNumbers = tmpCpuNum + 1;
		commonVariables._basePrize = int.Parse(_urData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
		if (_urData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1") commonVariables._useReverseshift = true;
		else commonVariables._useReverseshift = false;
		commonVariables._currentCourseNumber = int.Parse(_urData[_currentSelectLv - 1, _currentSelectRace - 1, 2]);
		// Only slot 0 is written; later slots keep values from any earlier Gp start.
		commonVariables._courseNumbers[0] = commonVariables._currentCourseNumber;
		commonVariables._raceCurrentProgress = 0;
		commonVariables._otherPlayers = new GameObject[6];
		// Level 1 race 1 is the tutorial entry; this only ever sets the flag to true and never
		// clears it.
		if (_currentSelectLv == 1 && _currentSelectRace == 1)
		{
			commonVariables._showRacingTutorial = true;
		}
	}

	/// <summary>
	/// Copies the selected Tatk course into commonVariables with race mode 3; CPU ids are read
	/// straight from field 3 in three-character groups, since that field has no commas.
	/// </summary>
	public void startTatk()
	{
		commonVariables._raceMode = 3;
		commonVariables._maxRaceCount = 1;
		commonVariables._maxChkPoints = int.Parse(_courseData[int.Parse(_tatkData[_currentSelectRace - 1, 0]), 1]);
		commonVariables._maxLap = int.Parse(_tatkData[_currentSelectRace - 1, 1]);
		commonVariables._cpuUsing = new string[6];
		// "303104320" gives 3 CPUs with ids 303, 104, 320 and levels 14, 14, 14 from field 2.
		int tmpCpuNum = _tatkData[_currentSelectRace - 1, 3].Length / 3;
		for (int i = 0; i < tmpCpuNum; i++)
		{
			commonVariables._cpuUsing[i + 1] = _tatkData[_currentSelectRace - 1, 3].Substring(i * 3, 3);
			commonVariables._cpuLevel[i] = int.Parse(_tatkData[_currentSelectRace - 1, 2].Substring(i * 2, 2));
		}
		commonVariables._currentRacingPlayerNumbers = tmpCpuNum + 1;
		// Field 6 is passed on unchanged as a string.
		commonVariables._defaultPositions = _tatkData[_currentSelectRace - 1, 6];
		commonVariables._basePrize = int.Parse(_tatkData[_currentSelectRace - 1, 5]);
		if (_tatkData[_currentSelectRace - 1, 4] == "1") commonVariables._useReverseshift = true;
		else commonVariables._useReverseshift = false;
		commonVariables._currentCourseNumber = int.Parse(_tatkData[_currentSelectRace - 1, 0]);
		// Stores which of the six Tatk rows was picked, a stage index distinct from the course
		// number.
		commonVariables._offlineTatkSelectNum = _currentSelectRace;
		commonVariables._otherPlayers = new GameObject[6];
	}

	/// <summary>
	/// Finishes the trial-mode path of playRace: stores the typed name for the local record list
	/// and loads the race scene for the course that startTatk set.
	/// </summary>
	public void offlineTatkGotoRace()
	{
		commonVariables._offlineTatkPlayerName = _offlineTatkInputValue.text;
		commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;
		Application.LoadLevel("loading");
	}

	/// <summary>
	/// Steps back from race info to stage select and hides the start button, so playRace cannot run
	/// again until a stage is picked.
	/// </summary>
	public void backRaceInfo()
	{
		_stageSelectTw.PlayForward();
		_raceInfoTw.PlayReverse();
		_raceStartBtn.SetActive(false);
	}
	/// <summary>
	/// Steps back from stage select to level select; the current level stays set until another
	/// level handler replaces it.
	/// </summary>
	public void backStageSelect()
	{
		_lvSelectTw.PlayForward();
		_stageSelectTw.PlayReverse();
	}
	/// <summary>
	/// Leaves the single-player menu by clearing both picture-loop flags and hiding all three
	/// panels.
	/// </summary>
	public void exitSingleMode()
	{
        // The flags are what end the picture loops: each coroutine checks its flag after its 0.5
        // second wait and then fades the pictures back in and exits.
        _runningGpRefPicCoroutine = false;
        _runningModGpRefPicCoroutine = false;
        // These calls pass new enumerator objects, so the running loops are ended by the cleared
        // flags above.
        StopCoroutine(refreshGpPic());
        StopCoroutine(refreshModGpPic());
		_lvSelectTw.PlayReverse();
		_stageSelectTw.PlayReverse();
		_raceInfoTw.PlayReverse();
	}

	//online
	private void registUser()
	{
		// Registers a Kii user whose name and pass are each 8 random characters from
		// randomCodeGenerate.
		var user_name = randomCodeGenerate(8);
		var pass = randomCodeGenerate(8);

		// Registration is asynchronous; the callback runs later with e set on failure.
		KiiUser.Builder builder = KiiUser.BuilderWithName(user_name);
		KiiUser user = builder.Build();
		user.Register(pass, (registeredUser, e) =>
		              {
			// On failure nothing is stored, so the next setDefaultTatk call finds no "id" and
			// tries to register again.
			if (e != null)
			{
				Debug.Log("Regist user error");
				return;
			}
			Debug.Log("Regist user complete");
			// Name and pass are stored only after registration succeeds, so loginUser never reads
			// a pair the server rejected.
			PlayerPrefs.SetString("id", user_name);
			PlayerPrefs.SetString("ps", pass);
			// Logs in right away so the first Tatk visit also fetches records.
			loginUser();
		});
	}

	/// <summary>
	/// Logs in with the stored name and pass; success starts getServerTime, which then loads the
	/// record list for the current stage.
	/// </summary>
	private void loginUser()
	{
		// Reads the keys that registUser wrote, "ps" for the pass and "id" for the name.
		var pass = PlayerPrefs.GetString("ps");
		var user_name = PlayerPrefs.GetString("id");
		KiiUser.LogIn(user_name, pass, (user, e) =>
		              {
			if (e != null)
			{
				Debug.Log("Login error");
				return;
			}
			Debug.Log("Login complete ID: " + user_name);
			   // Runs only after login succeeds, so the bucket queries in getTimeList run as a
			   // logged-in user.
			   StartCoroutine(getServerTime());
		});
	}

	/// <summary>
	/// Fills the global top-five list and the player's own best time for a Tatk course from the Kii
	/// bucket "course" + num. The first query sorts recent entries by time; a second query, sent
	/// after a fixed 1 second wait, finds the player's own entries by network name.
	/// </summary>
	private IEnumerator getTimeList(int num)
	{
		int dataCount = 0;
		// num is the stage number plus 30, as passed by getServerTime, so stage 1 reads
		// "course31".
		KiiBucket bucket = Kii.Bucket("course" + num);
		// Entries count as recent when their date is greater than server time minus 2592000000;
		// _serverTime must already be a numeric string, which getServerTime ensures before
		// starting this.
		long time = long.Parse(_serverTime) - 2592000000;
		Debug.Log(time);
		KiiClause clause1 = KiiClause.GreaterThan("date", time);
		KiiQuery query1 = new KiiQuery(clause1);
		// The limit of 5 matches the five numbered lines shown.
		query1.Limit = 5;
		query1.SortByAsc("time");
		bucket.Query(query1, (result, e) =>
		{
			// On error both labels show a connection message and the list stays unfilled.
			if(e != null)
			{
				_tatkGlobalTime.text = "[global time]\nConnection Error\nCheck your network and restart game.";
				_tatkMyRecord.text = "Best Record: Connection Error";
				Debug.Log(e.ToString());
				dataCount = 99;
				return;
			}
			_tatkGlobalTime.text = "[global time]";
			// Numbers each entry in order; the "0" prefix pads one-digit numbers, so entries show
			// as 01 to 05.
			foreach(KiiObject obj in result)
			{
				dataCount++;
				double yourTime = obj.GetDouble("time");
				if(dataCount < 10)
				{
					_tatkGlobalTime.text += "\n0" + dataCount + " " + obj["name"] + " - " + yourTime.ToString("f2") + "s";
				}
				else
				{
					_tatkGlobalTime.text += "\n" + dataCount + " " + obj["name"] + " - " + yourTime.ToString("f2") + "s";
				}
			}
			for(int i = dataCount + 1; i <= 5; i++)
			{
				if(i < 10)
				{
					_tatkGlobalTime.text += "\n0" + i + " - No Record";
				}
				else
				{
					_tatkGlobalTime.text += "\n" + i + " - No Record";
				}
			}
			_dataLoading = false;
		});
		// The second query is sent after this wait whether or not the first callback has arrived.
		yield return new WaitForSeconds(1.0f);
		double myTime = 0;
		KiiBucket bucket2 = Kii.Bucket("course" + num);
		// Matches entries by playerParameter._networkName, so a name change makes older entries
		// unmatched.
		KiiClause clause2 = KiiClause.Equals("name",playerParameter._networkName);
		KiiQuery query2 = new KiiQuery(clause2);
		bucket2.Query(query2, (result, e) =>
		              {
			if(e != null)
			{
				_tatkMyRecord.text = "Best Record: Connection Error";
				Debug.Log("Error: Cant get my time data\n" + e.ToString());
				return;
			}
			foreach(KiiObject obj in result)
			{
				// Keeps an entry only while its date is within the same 2592000000 window; the
				// last such entry in result order sets myTime.
				if(obj.GetLong("date") + 2592000000 > long.Parse(_serverTime))
				{
					myTime = obj.GetDouble("time");
				}
				else
				{
					_tatkMyRecord.text = "Best Record: Expired";
				}
				Debug.Log(myTime);
			}
			// This runs after the loop and overwrites any "Expired" text, so a result with only
			// expired entries ends up showing "No Record".
			if(myTime == 0)
			{
				_tatkMyRecord.text = "Best Record: No Record";
			}
			else
			{
				_tatkMyRecord.text = "Best Record: " + myTime.ToString("f2") + "s";
			}
		});
	}
	
	/// <summary>
	/// Fetches the server clock by running the Kii server code "server_time", waits each frame
	/// until the callback stores a non-empty value, copies it to commonVariables and then starts
	/// getTimeList for the current stage.
	/// </summary>
	private IEnumerator getServerTime()
	{
		// Clearing first makes the wait below depend on this call's answer, not an older one.
		_serverTime = string.Empty;
		var serverCode = Kii.ServerCodeEntry("server_time");
		var args = new JsonOrg.JsonObject();
		// The server code is called with a placeholder argument; only its returned value is used.
		args.Put("tmp", "0");
		KiiServerCodeEntryArgument arg = KiiServerCodeEntryArgument.NewArgument(args);
		serverCode.Execute(arg,
		                   (retEntry, args2, result, e) =>
		                   {
			if (e != null)
			{
				Debug.Log("error server code\n" + e.ToString());
				return;
			}
			// The time is read from the "returnedValue" key of the returned JSON object as a
			// string.
			JsonOrg.JsonObject ret = result.ReturnedValue;
			_serverTime = ret.GetString("returnedValue");
		});
		
		// Yields one frame per pass; if the callback fails it only logs, _serverTime stays empty
		// and this loop keeps waiting.
		do
		{
			yield return null;
		} while(_serverTime == string.Empty);
		// Shared through commonVariables so other parts of the game can read the same server time.
		commonVariables._serverTime = _serverTime;
		Debug.Log("server time: " + _serverTime);
		// Adds 30 to the one-based stage to get the bucket suffix read by getTimeList.
		StartCoroutine(getTimeList(_currentSelectRace + 30));
	}
	
	/// <summary>
	/// Builds a random string of codeLength characters, each picked by a cryptographic random
	/// number modulo the alphabet size.
	/// </summary>
	private string randomCodeGenerate(int codeLength)
	{
		// 56 characters: 10 digits, 22 lowercase and 24 uppercase letters, with lowercase l, o, y,
		// z and uppercase I, O left out.
		const string chars = "0123456789abcdefghijkmnpqrstuvwxABCDEFGHJKLMNPQRSTUVWXYZ";
		string tmpRes = string.Empty;
		byte[] randomBytes = new byte[4];
		
		using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
		{
			for(int i = 0; i < codeLength; i++)
			{
				// Draws 4 fresh bytes per character from the random generator.
				rng.GetBytes(randomBytes);
				// The bytes are read as an unsigned 32-bit value and reduced modulo 56; a value of
				// 100 gives index 44, which is "N".
				int rand = (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)chars.Length);
				tmpRes += chars.Substring(rand, 1);
			}
		}
		
		return tmpRes;
	}
	
	/// <summary>
	/// Shows the five local Tatk records of the selected stage from PlayerPrefs and loads them into
	/// commonVariables._offlineTatkData, whose unused slots keep an empty name and time "9999".
	/// </summary>
	private void offlineTatkTimeRefresh()
	{
		_tatkGlobalTime.text = "[global time]";
		// Reset on every call so slots from a previously viewed stage do not remain.
		commonVariables._offlineTatkData = new string[,] {{string.Empty, "9999"}, 
			{string.Empty, "9999"}, 
			{string.Empty, "9999"}, 
			{string.Empty, "9999"},
			{string.Empty, "9999"}};
		for(int i = 1; i <= 5; i++)
		{
			// Keys are "otak_time_" / "otak_name_" plus stage and slot; Update deletes the same
			// keys.
			if(PlayerPrefs.HasKey("otak_time_" + _currentSelectRace + "_" + i))
			{
				commonVariables._offlineTatkData[i - 1, 0] = PlayerPrefs.GetString("otak_name_" + _currentSelectRace + "_" + i);
				// Times are stored as floats and kept as text with two decimals, so 12.345 becomes
				// "12.35" in the data and the list.
				commonVariables._offlineTatkData[i - 1, 1] = PlayerPrefs.GetFloat("otak_time_" + _currentSelectRace + "_" + i).ToString("f2");
				// A slot with a stored time but an empty name is shown as "no record", while its
				// time stays in the data array.
				if(commonVariables._offlineTatkData[i - 1, 0] != string.Empty)
				{
					_tatkGlobalTime.text += "\n0" + i + " " + commonVariables._offlineTatkData[i - 1, 0] + " - " + commonVariables._offlineTatkData[i - 1, 1] + "s";
				}
				else
				{
					_tatkGlobalTime.text += "\n0" + i + " - no record";
				}
			}
			else
			{
				_tatkGlobalTime.text += "\n0" + i + " - no record";
			}
		}
	}
    
    
    /// <summary>
    /// Mod counterpart of startGp: it reads the same field positions from ModSingleData._modGPData
    /// with race mode 4, while checkpoint counts still come from this class's _courseData.
    /// </summary>
    public void startModGp()
    {
        commonVariables._raceMode = 4;
        commonVariables._cpuUsing = new string[6];
        string tmpCpuData = ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 6].Replace(",", string.Empty);
        int tmpCpuNum = tmpCpuData.Length / 3;
        for (int i = 0; i < tmpCpuNum; i++)
        {
            commonVariables._cpuUsing[i + 1] = tmpCpuData.Substring(i * 3, 3);
            commonVariables._cpuLevel[i] = int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 5].Substring(i * 2, 2));
        }
        commonVariables._currentRacingPlayerNumbers = tmpCpuNum + 1;
        commonVariables._basePrize = int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);

        if (ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1") commonVariables._useReverseshift = true;
        else commonVariables._useReverseshift = false;

        // Mod courses are looked up in the same _courseData table, so their course numbers must
        // fall within its rows.
        commonVariables._maxChkPoints = int.Parse(_courseData[int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2)), 1]);
        commonVariables._maxLap = int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 3].Substring(0, 2));
        commonVariables._currentCourseNumber = int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2));
        commonVariables._playerGpPoints = new int[6];
        commonVariables._raceCurrentProgress = 0;

        commonVariables._courseNumbers = new int[9];
        int dataNum = ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Length / 2;
        for (int i = 0; i < dataNum; i++)
        {
            commonVariables._courseNumbers[i] = int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(i * 2, 2));
        }
        commonVariables._maxRaceCount = dataNum;
        commonVariables._gpPlayerRanks = new int[3];
        commonVariables._otherPlayers = new GameObject[6];
    }

    /// <summary>
    /// Mod counterpart of refreshGp, reading ModSingleData._modGPData and Mod saved-result text
    /// (table 0) with the same prize scaling and info layout.
    /// </summary>
    public void refreshModGp()
    {
        int nowRaceBase = int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
        _prize1st.text = "$" + (nowRaceBase * 3);
        _prize2nd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.5f);
        _prize3rd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.0f);

        _raceTitle.text = ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 0] + " " + ModPlayerParameter.loadSingleDataText(0, _currentSelectLv + "_" + _currentSelectRace);

        TrackVisualLoader(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2));
        // Shares _gpRefCurrently with refreshGpPic, and resetting it to 2 puts the Mod picture
        // loop on the second course.
        _gpRefCurrently = 2;

        if (config._language == 0)
            _raceDataChar = _raceDataJp;
        else if (config._language == 1)
            _raceDataChar = _raceDataEn;
        else if (config._language == 2)
            _raceDataChar = _raceDataCt;
        else if (config._language == 3)
            _raceDataChar = _raceDataCs;
        else if (config._language == 4)
            _raceDataChar = _raceDataKr;

        _raceInformation.text = _raceDataChar[0] + " [ffcc00]★[-]" + ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 7];
        string courseName = _courseData[int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(0, 2)), 0];
        for (int saki = 2; saki < ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Length; saki += 2)
        {
            courseName = courseName + ", " + _courseData[int.Parse(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(saki, 2)), 0];
        }
        _raceInformation.text += "\n" + _raceDataChar[1] + " " + courseName;
        if (ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1")
        {
            _raceInformation.text += "\n" + _raceDataChar[2];
            commonVariables._useReverseshift = true;
        }
        else
        {
            _raceInformation.text += "\n" + _raceDataChar[3];
            commonVariables._useReverseshift = false;
        }
        _raceInformation.text += "\n" + ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 8 + config._language];
    }

    /// <summary>
    /// Enters Mod Gp mode (3) with the same panel setup as setDefaultGp and starts refreshModGpPic
    /// if its flag is not set.
    /// </summary>
    public void setDefaultModGp()
    {
        _currentMode = 3;
        _currentSelectRace = 1;
        _backBtnSelect.SetActive(true);

        _lvSelectTw.PlayForward();

        //cls defaultobj
        setDefaultLvBtns();

        _prizeBox.SetActive(true);
        _recordBox.SetActive(false);

        _raceStartBtn.SetActive(false);
        _tatkGlobalTime.text = string.Empty;

        // Guarded by its own flag, separate from the one for the normal Gp loop.
        if (!_runningModGpRefPicCoroutine)
        {
            _runningModGpRefPicCoroutine = true;

            StartCoroutine(refreshModGpPic());
        }
    }

    /// <summary>
    /// Mod counterpart of startUr reading ModSingleData._modQRData; it sets the tutorial flag on
    /// level 1 race 1 the same way.
    /// </summary>
    public void startModUr()
    {
        commonVariables._raceMode = 4;
        commonVariables._maxRaceCount = 1;
        commonVariables._maxChkPoints = int.Parse(_courseData[int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 2]), 1]);
        commonVariables._maxLap = int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 3]);
        commonVariables._cpuUsing = new string[6];
        string tmpCpuData = ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 6].Replace(",", string.Empty);
        int tmpCpuNum = tmpCpuData.Length / 3;
        for (int i = 0; i < tmpCpuNum; i++)
        {
            commonVariables._cpuUsing[i + 1] = tmpCpuData.Substring(i * 3, 3);
            commonVariables._cpuLevel[i] = int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 5].Substring(i * 2, 2));
        }
        commonVariables._currentRacingPlayerNumbers = tmpCpuNum + 1;
        commonVariables._basePrize = int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
        if (ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1") commonVariables._useReverseshift = true;
        else commonVariables._useReverseshift = false;
        commonVariables._currentCourseNumber = int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 2]);
        commonVariables._courseNumbers[0] = commonVariables._currentCourseNumber;
        commonVariables._raceCurrentProgress = 0;
        commonVariables._otherPlayers = new GameObject[6];
        if (_currentSelectLv == 1 && _currentSelectRace == 1)
        {
            commonVariables._showRacingTutorial = true;
        }
    }

    /// <summary>
    /// Mod counterpart of refreshUr, reading ModSingleData._modQRData and saved-result text from
    /// Mod table 1.
    /// </summary>
    public void refreshModUr()
    {
        int nowRaceBase = int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
        _prize1st.text = "$" + (nowRaceBase * 3);
        _prize2nd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.5f);
        _prize3rd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.0f);

        _raceTitle.text = ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 0] + " " + ModPlayerParameter.loadSingleDataText(1, _currentSelectLv + "_" + _currentSelectRace);

        TrackVisualLoader(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 2]);

        if (config._language == 0)
            _raceDataChar = _raceDataJp;
        else if (config._language == 1)
            _raceDataChar = _raceDataEn;
        else if (config._language == 2)
            _raceDataChar = _raceDataCt;
        else if (config._language == 3)
            _raceDataChar = _raceDataCs;
        else if (config._language == 4)
            _raceDataChar = _raceDataKr;

        _raceInformation.text = _raceDataChar[0] + " [ffcc00]★[-]" + ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 7];
        _raceInformation.text += "\n" + _raceDataChar[1] + " " + _courseData[int.Parse(ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 2]), 0];
        if (ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1")
        {
            _raceInformation.text += "\n" + _raceDataChar[2];
            commonVariables._useReverseshift = true;
        }
        else
        {
            _raceInformation.text += "\n" + _raceDataChar[3];
            commonVariables._useReverseshift = false;
        }
        _raceInformation.text += "\n" + ModSingleData._modQRData[_currentSelectLv - 1, _currentSelectRace - 1, 8 + config._language];
    }

    /// <summary>
    /// Enters Mod mode 4, which uses four stage buttons and the class divisor of 6 like Ur; no
    /// picture loop is started.
    /// </summary>
    public void setDefaultModUr()
    {
        _currentMode = 4;
        _currentSelectRace = 1;
        _backBtnSelect.SetActive(true);

        _lvSelectTw.PlayForward();

        //cls defaultobj
        setDefaultLvBtns();

        _prizeBox.SetActive(true);
        _recordBox.SetActive(false);

        _raceStartBtn.SetActive(false);
        _tatkGlobalTime.text = string.Empty;
    }

    /// <summary>
    /// Enters Mod mode 5, laid out like Gp with one stage button and a class divisor of 2, but
    /// showing a single course with no picture loop.
    /// </summary>
    public void setDefaultModRa()
    {
        _currentMode = 5;
        _currentSelectRace = 1;
        _backBtnSelect.SetActive(true);

        _lvSelectTw.PlayForward();

        //cls defaultobj
        setDefaultLvBtns();

        _prizeBox.SetActive(true);
        _recordBox.SetActive(false);

        _raceStartBtn.SetActive(false);
        _tatkGlobalTime.text = string.Empty;
    }

    /// <summary>
    /// Fills the panel from ModSingleData._modRAData in the Ur layout: one course number in field 2
    /// and saved-result text from Mod table 2.
    /// </summary>
    public void refreshModRa()
    {
        int nowRaceBase = int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
        _prize1st.text = "$" + (nowRaceBase * 3);
        _prize2nd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.5f);
        _prize3rd.text = "$" + Mathf.RoundToInt(nowRaceBase * 2.0f);

        _raceTitle.text = ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 0] + " " + ModPlayerParameter.loadSingleDataText(2, _currentSelectLv + "_" + _currentSelectRace);

        TrackVisualLoader(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 2]);

        if (config._language == 0)
            _raceDataChar = _raceDataJp;
        else if (config._language == 1)
            _raceDataChar = _raceDataEn;
        else if (config._language == 2)
            _raceDataChar = _raceDataCt;
        else if (config._language == 3)
            _raceDataChar = _raceDataCs;
        else if (config._language == 4)
            _raceDataChar = _raceDataKr;

        _raceInformation.text = _raceDataChar[0] + " [ffcc00]★[-]" + ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 7];
        _raceInformation.text += "\n" + _raceDataChar[1] + " " + _courseData[int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 2]), 0];
        if (ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1")
        {
            _raceInformation.text += "\n" + _raceDataChar[2];
            commonVariables._useReverseshift = true;
        }
        else
        {
            _raceInformation.text += "\n" + _raceDataChar[3];
            commonVariables._useReverseshift = false;
        }
        _raceInformation.text += "\n" + ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 8 + config._language];
    }

    /// <summary>
    /// Copies the selected Mod Ra race into commonVariables as a single race with race mode 4;
    /// unlike startModUr it never sets the tutorial flag.
    /// </summary>
    public void startModRa()
    {
        commonVariables._raceMode = 4;
        commonVariables._maxRaceCount = 1;
        commonVariables._maxChkPoints = int.Parse(_courseData[int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 2]), 1]);
        commonVariables._maxLap = int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 3]);
        commonVariables._cpuUsing = new string[6];
        string tmpCpuData = ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 6].Replace(",", string.Empty);
        int tmpCpuNum = tmpCpuData.Length / 3;
        for (int i = 0; i < tmpCpuNum; i++)
        {
            commonVariables._cpuUsing[i + 1] = tmpCpuData.Substring(i * 3, 3);
            commonVariables._cpuLevel[i] = int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 5].Substring(i * 2, 2));
        }
        commonVariables._currentRacingPlayerNumbers = tmpCpuNum + 1;
        commonVariables._basePrize = int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 4]);
        if (ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 1] == "1") commonVariables._useReverseshift = true;
        else commonVariables._useReverseshift = false;
        commonVariables._currentCourseNumber = int.Parse(ModSingleData._modRAData[_currentSelectLv - 1, _currentSelectRace - 1, 2]);
        commonVariables._courseNumbers[0] = commonVariables._currentCourseNumber;
        commonVariables._raceCurrentProgress = 0;
        commonVariables._otherPlayers = new GameObject[6];
    }


	/// <summary>
	/// Points both course sprites at the picture for a course number string, choosing the Mod atlas
	/// for numbers 7 and up and the built-in atlas below that.
	/// </summary>
	public void TrackVisualLoader(string coursenum)
	{
		int tmpCourseNum = int.Parse(coursenum);
		// Numbers 7 and above come from ModPartManagment._ModAtlas, which must hold sprites with
		// these names.
		if(tmpCourseNum >= 7)
		{
			_coursePic01.atlas = ModPartManagment._ModAtlas;
			_coursePic02.atlas = ModPartManagment._ModAtlas;
		}
		else
		{
			_coursePic01.atlas = _vanillaAtlas;
			_coursePic02.atlas = _vanillaAtlas;
		}
		// Names are "c0" plus the parsed number, so "03" and "3" both give "c03" and "c03_visual",
		// while course 10 gives "c010".
		_coursePic01.spriteName = "c0" + tmpCourseNum;
		_coursePic02.spriteName = "c0" + tmpCourseNum + "_visual";
	}

    /// <summary>
    /// Same picture loop as refreshGpPic, but it reads course pairs from ModSingleData._modGPData
    /// and stops on _runningModGpRefPicCoroutine.
    /// </summary>
    private IEnumerator refreshModGpPic()
    {
        do
        {
            yield return new WaitForSeconds(2.0f);
            _coursePic01Tw.PlayForward();
            _coursePic02Tw.PlayForward();
            yield return new WaitForSeconds(0.5f);

            if (_runningModGpRefPicCoroutine)
            {
                // Uses the shared _gpRefCurrently, so the wrap to 0 depends on the Mod course
                // string length.
                TrackVisualLoader(ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Substring(_gpRefCurrently, 2));
                _gpRefCurrently += 2;
                if (ModSingleData._modGPData[_currentSelectLv - 1, _currentSelectRace - 1, 2].Length <= _gpRefCurrently)
                    _gpRefCurrently = 0;

                _coursePic01Tw.PlayReverse();
                _coursePic02Tw.PlayReverse();
            }
            else
            {
                _coursePic01Tw.PlayReverse();
                _coursePic02Tw.PlayReverse();
                yield break;
            }
        } while (_runningModGpRefPicCoroutine);
    }

    /// <summary>
    /// Caches the built-in atlas from an existing menu sprite so TrackVisualLoader can switch back
    /// from the Mod atlas.
    /// </summary>
    public void Start()
    {
        // Needs the object "UI Root/1stUI/btn00" with a UISprite in the scene; if either is
        // missing this line throws and the field stays null.
        _vanillaAtlas = GameObject.Find("UI Root/1stUI/btn00").GetComponent<UISprite>().atlas;
    }
}
