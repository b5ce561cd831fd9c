/// <summary>
/// Holds static race tables as three public static three-dimensional string arrays, with no
/// methods, so all reading and parsing happens outside this class. Each innermost row has 17
/// fields, in the order the row comments label: name, NG+ lock flag ("0" or "1"), assigned machine,
/// assigned core, required building rank, point limits, comma-separated three-digit allowed parts,
/// difficulty, then Japanese, English, two Chinese and Korean descriptions, and four empty strings.
/// The arrays are rectangular, so every row in an array must have exactly 17 entries, and in
/// _modQRData every group must hold exactly four rows; otherwise the initializer does not compile.
/// A row is reached as array[group, slot, field]. For example, _modGPData[2,0,4] is "5500" and
/// _modQRData[9,3,0] is "OVERTURE_v2.0". Numeric-looking fields are stored as strings. The
/// difficulty field is not always a number: it can be "?" or carry colour tags like
/// "[ff0000]...[-]", which the description texts also use.
/// </summary>
public class ModSingleData 
{
    //Story data1 : Regular G-Prix
    public static string[,,] 
    _modGPData = 
    new string[
               ,,
               ] { 
                   {
                       {
                           "RGN_GP01" , // Mod Name
                           "0", // NG+ Lock?
                           "0703", // Assigned Machine
                           "0101", // Assigned Core
                           "7000", // Required Building Rank
                           "1014121810", // Point Limits
                           "001,013,211,302,313", // Allowed Parts
                           "[ff0000]?[-]", // Difficulty Level                           
                           "JP_1",
                           "Description goes here! I can even add [ff0000]co[00ff00]lo[0000ff]rs[-]!",
                           "CN_1",
                           "CN_2",
                           "KR_1",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {
                           "GP 2!", // Mod Name
                           "0", // NG+ Lock?
                           "0106", // Assigned Machine
                           "0202", // Assigned Core
                           "4500", // Required Building Rank
                           "1114131736", // Point Limits
                           "014,020,115,214,033", // Allowed Parts
                           "4", // Difficulty Level
                           "JP", // JP Description
                           "Test 2",
                           "CN", 
                           "CN",
                           "KR", 
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {
                           "GRAND PRIX - Two Sides", // Mod Name
                           "1", // NG+ Lock?
                           "0504", // Assigned Machine
                           "0202", // Assigned Core
                           "5500", // Required Building Rank
                           "1721141619", // Point Limits
                           "004,017,030,106,222", // Allowed Parts
                           "5", // Difficulty Level
                           "このレースで表彰台に乗れたならば、君はもう初心者から脱却したと言っていいだろう。\nテクニカルコースとストレート偏重コースの組み合わせをどう打破するかが鍵だ。", // JP Description
                           "If you can make it to the winners' podium in this race, it's safe to say that you're no longer a noob.\nThe key lies in how you tackle this complicated course that mixes technical and straight-run elements.",
                           "如果你能夠站上頒獎台，就代表你已經脫離菜鳥的身分了。\n突破這場困難的競賽的關鍵在於技術與直線衝刺。",
                           "如果您能登上这场比赛的颁奖台，证明你不再是一个菜鸟。\n  结合技术和直线冲刺是取得赢利的关键。",
                           "이 레이스에서 시상대에 설 수 있다면, 당신은 초보자를 벗어났다고 말할 수 있다.\n테크니컬 코스와 스트레이트에 편중된 코스 조합을 어떻게 공략할 것인가가 관건이다.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
{
                       {
                           "GRAND PRIX - Three Roars", // Mod Name
                           "1", // NG+ Lock?
                           "020503", // Assigned Machine
                           "020202", // Assigned Core
                           "9000",  // Required Building Rank
                           "2017191924", // Point Limits
                           "010,109,202,304,041", // Allowed Parts
                           "6", // Difficulty Level
                           "三連戦となるグランプリ。\n軽量で操作性を重視するコースから始まり、比較的大雑把な操作でも問題のないコースにて収束する。\n攻撃力の高い機体に対してどう対処するかが要となるだろう。", // JP Description
                           "A three-race Grand Prix. Beginning with a course in which light weight and controllability are imperative, it connects into a course for which more laxer handling can be employed.\nThe most important factor is how you take on machines with high attack power.",
                           "格蘭披治大賽三連賽。一開始是重視輕量化與駕駛能力的競賽，然後進入看重整體的操控性的競賽。\n最重要的因素是如何駕駛具有高攻擊力的機器人。",
                           "一场三连战的格兰披治大赛。\n一开始是重视轻量化与驾驶能力的竞赛，然后进入看重整体的操控性的竞赛。\n最重要的因素是如何驾驶具有高攻击力的机甲。",
                           "3번의 레이스를 연속해서 진행하는 그랑프리.\n경량에 조작성능을 중시한 코스로 시작하여, 비교적 대충 조작해도 별 문제없는 코스로 이어진다.\n공격력이 강한 기체를 어떻게 상대할 것인가가 관건이 될 것이다.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {
                           "BASC GP", // Mod Name
                           "1", // NG+ Lock?
                           "010206", // Assigned Machine
                           "020202", // Assigned Core
                           "11000",  // Required Building Rank
                           "2224202630", // Point Limits
                           "007,028,117,220,303", // Allowed Parts
                           "7", // Difficulty Level
                           "ブレイクアーツ運営企業の一つであるBASCの主催するグランプリ。\n中級者を対象として開催されており、レース後にBASCから契約の話を持ちかけられることもあるらしい。", // JP Description
                           "This Grand Prix is held by BASC, one of the enterprises running Break Arts.\nHeld mainly for mid-level artists, some are approached by BASC for contract negotiations after finishing the race.",
                           "這場格蘭披治大賽是由BASC所主辦，是經營Break Arts的其中一間公司。\n主要是為了中階機甲設計師而舉辦，賽後有機會取得BASC的認可獲得簽約機會。",
                           "这场格兰披治大赛是由其中一间运营Break Arts的企业BASC所主办。\n参赛选手对象为中级驾驶员，比赛结束之后还有机会可以与BASC签约。",
                           "브레이크 아츠 운영 기업의 하나인 BASC가 주최하는 그랑프리.\n중급자를 대상으로 개최하고 있으며, 레이스가 끝나면 BASC에서 계약에 관련한 컨택이 오는 경우도 있다고 한다.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {

                           "BREAK ARTS FESTIVAL", // Mod Name
                           "1", // NG+ Lock?
                           "030605", // Assigned Machine
                           "020202", // Assigned Core
                           "13000",  // Required Building Rank
                           "3529202531", // Point Limits
                           "022,111,116,218,036", // Allowed Parts
                           "8", // Difficulty Level
                           "本来、グランプリであれば参加者の制限を行うのだが、本レースには参加制限が存在しない。\nそのために初心者から上級者まで様々なアーティストが一堂に会するお祭りのような様相を呈している。", // JP Description
                           "Normally, Grand Prix races have limited participation, but this race has no limit on the number of artists who can participate. \nBecause of this, it's almost like a party in which everyone from beginners to veteran artists mingle.",
                           "一般來說格蘭披治大賽都有限制參加人數，但是這場比賽是沒有限制。\n因此，這幾乎就像是所有新手、老鳥一起參與的一場派對!",
                           "一般来说，格兰披治大赛有着报名人数上限，但是今场比赛并没有限制参赛人数。\n因此，这是一场有着新手到大师级驾驶员济济一堂的盛会。",
                           "본래, 그랑프리라고 하면 참가자를 제한하는 경우가 많지만, 이 그랑프리는 참가제한이 없다.\n따라서, 초보자부터 상급자까지 여러 아티스트가 한자리에 모이는 마치 축제와도 같은 그랑프리이다.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {
                           "GRAND PRIX - Artist's Meeting", // Mod Name
                           "1", // NG+ Lock?
                           "06010405", // Assigned Machine
                           "02020202", // Assigned Core
                           "22000",  // Required Building Rank
                           "3126283431", // Point Limits
                           "005,027,101,201,037", // Allowed Parts
                           "9", // Difficulty Level
                           "それなりに名の知れた上級アーティストの参加するグランプリ。\n彼らを打倒することで、貴方の名はBA界に知れ渡ることだろう。", // JP Description
                           "This Grand Prix is for high-level artists with a bit of name recognition.\nDefeat them and you'll become famous throughout the world of BA yourself.",
                           "這場格蘭披治大賽是讓具有知名度的高階機甲設計師參加的。\n打敗他們你就能成為BA世界的名人了！",
                           "这场格兰披治大赛的选手均是具有名气的高级驾驶员。\n打败他们您就会在BA界中闯出一番名气！",
                           "어느 정도 이름이 알려진 상급 아티스트가 참가하는 그랑프리.\n참가한 아티스트들을 격파하면, 당신도 BA 업계에 이름을 알릴 수 있을 것이다.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {
                           "GRAND PRIX - Star Rain", // Mod Name
                           "1", // NG+ Lock?
                           "04030102", // Assigned Machine
                           "02020202", // Assigned Core
                           "27500",  // Required Building Rank
                           "3133293631", // Point Limits
                           "015,330,103,216,307", // Allowed Parts
                           "10", // Difficulty Level
                           "選ばれた一握りのアーティストのみに参加が許されたグランプリ。\nこれを期に引退する者も多いそうだが、貴方には関係のない話のようだ。", // JP Description
                           "Only select artists are allowed to participate in this Grand Prix.\nMany end up retiring after this race, but why should that deter you?",
                           "只有被選上的的機甲設計師才能參加格蘭披治大賽。\n很多人在賽後退役，但這應該跟你沒有太大關係。",
                           "只有被选中的驾驶员才能参加这场格兰披治大赛。\n虽然似乎有很多人在参加完这场比赛之后引退，但这好像与您无关。",
                           "선택받은 소수의 아티스트만이 참가할 수 있는 그랑프리.\n이 그랑프리를 경험한 후 은퇴하는 사람들도 많다고 하나, 당신과는 관계없는 이야기일 것이다.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
                   {
                       {
                           "GRAND PRIX - Final", // Mod Name
                           "1", // NG+ Lock?
                           "060203040501", // Assigned Machine
                           "020302020202", // Assigned Core
                           "49000",  // Required Building Rank
                           "3435293536", // Point Limits
                           "023,113,119,320,226", // Allowed Parts
                           "11", // Difficulty Level
                           "ブレイクアーツ最高峰のグランプリが開催される。\n誰より強く、誰より速く、そして誰より美しい勝利を。", // JP Description
                           "The pinnacle of Break Arts Grand Prix races is here.\nTake victory stronger, faster, and more beautifully than anyone else.",
                           "Break Arts最頂尖的格蘭披治大賽開始了。\n設計出最強大、最快速、最華麗的機甲贏得勝利！",
                           "Break Arts格兰披治大赛巅峰之战即将开始。\n设计出最强大、最快速、最华丽，谁就能取得胜利果实。",
                           "브레이크 아츠의 최고봉을 겨루는 그랑프리가 개최된다.\n누구보다 강하게, 누구보다 빠르게, 그리고 누구보다 아름다운 승리를 위하여.",
                           "",
                           "",
                           "",
                           "",
                       }
                   },
        {
            {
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
                    "",
                    "",
                    "",
                    "",
            }
        },
    };

    /// <summary>
    /// Has 10 groups of one row each, the same shape as _modGPData. From index 1 on, each row
    /// repeats the matching _modGPData row's rank, point limits, parts, difficulty and
    /// descriptions, often with a shorter name ("Two Sides" instead of "GRAND PRIX - Two Sides").
    /// The machine and core fields here are single digits, such as "4" and "2", where _modGPData
    /// has multi-digit strings such as "0504". Index 0 is an exception: it does not match
    /// _modGPData[0], since it has rank "5000", point limits "060606", three allowed parts, and a
    /// placeholder English description.
    /// </summary>
    public static string[,,]
    _modRAData =
    new string[
               ,,
               ]
    {
        {
            {
                "RGN_RTASSAULT01",
                    "0",
                    "7",
                    "1",
                    "5000",
                    "060606",
                    "001,002,003",
                    "[ff0000]???[-]",
                    "JP",
                    "RGN_Description_RTA01_01",
                    "CN",
                    "CN",
                    "KR",
                    "",
                    "",
                    "",
                    "",
            }
        },
        {
            {
                "GP 2!", // Mod Name
                    "0", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "4500", // Required Building Rank
                    "1114131736", // Point Limits
                    "014,020,115,214,033", // Allowed Parts
                    "4", // Difficulty Level
                    "JP", // JP Description
                    "Test 2",
                    "CN",
                    "CN",
                    "KR",
                    "",
                    "",
                    "",
                    "",
            }
        },
{
                    {
                        "Two Sides", // Mod Name
                            "1", // NG+ Lock?
                            "4", // Assigned Machine
                            "2", // Assigned Core
                            "5500", // Required Building Rank
                            "1721141619", // Point Limits
                            "004,017,030,106,222", // Allowed Parts
                            "5", // Difficulty Level
                            "このレースで表彰台に乗れたならば、君はもう初心者から脱却したと言っていいだろう。\nテクニカルコースとストレート偏重コースの組み合わせをどう打破するかが鍵だ。", // JP Description
                            "If you can make it to the winners' podium in this race, it's safe to say that you're no longer a noob.\nThe key lies in how you tackle this complicated course that mixes technical and straight-run elements.",
                            "如果你能夠站上頒獎台，就代表你已經脫離菜鳥的身分了。\n突破這場困難的競賽的關鍵在於技術與直線衝刺。",
                            "如果您能登上这场比赛的颁奖台，证明你不再是一个菜鸟。\n  结合技术和直线冲刺是取得赢利的关键。",
                            "이 레이스에서 시상대에 설 수 있다면, 당신은 초보자를 벗어났다고 말할 수 있다.\n테크니컬 코스와 스트레이트에 편중된 코스 조합을 어떻게 공략할 것인가가 관건이다.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
                    {
                        "Three Roars", // Mod Name
                            "1", // NG+ Lock?
                            "3", // Assigned Machine
                            "2", // Assigned Core
                            "9000",  // Required Building Rank
                            "2017191924", // Point Limits
                            "010,109,202,304,041", // Allowed Parts
                            "6", // Difficulty Level
                            "三連戦となるグランプリ。\n軽量で操作性を重視するコースから始まり、比較的大雑把な操作でも問題のないコースにて収束する。\n攻撃力の高い機体に対してどう対処するかが要となるだろう。", // JP Description
                            "A three-race Grand Prix. Beginning with a course in which light weight and controllability are imperative, it connects into a course for which more laxer handling can be employed.\nThe most important factor is how you take on machines with high attack power.",
                            "格蘭披治大賽三連賽。一開始是重視輕量化與駕駛能力的競賽，然後進入看重整體的操控性的競賽。\n最重要的因素是如何駕駛具有高攻擊力的機器人。",
                            "一场三连战的格兰披治大赛。\n一开始是重视轻量化与驾驶能力的竞赛，然后进入看重整体的操控性的竞赛。\n最重要的因素是如何驾驶具有高攻击力的机甲。",
                            "3번의 레이스를 연속해서 진행하는 그랑프리.\n경량에 조작성능을 중시한 코스로 시작하여, 비교적 대충 조작해도 별 문제없는 코스로 이어진다.\n공격력이 강한 기체를 어떻게 상대할 것인가가 관건이 될 것이다.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
                    {
                        "BASC GP", // Mod Name
                            "1", // NG+ Lock?
                            "6", // Assigned Machine
                            "2", // Assigned Core
                            "11000",  // Required Building Rank
                            "2224202630", // Point Limits
                            "007,028,117,220,303", // Allowed Parts
                            "7", // Difficulty Level
                            "ブレイクアーツ運営企業の一つであるBASCの主催するグランプリ。\n中級者を対象として開催されており、レース後にBASCから契約の話を持ちかけられることもあるらしい。", // JP Description
                            "This Grand Prix is held by BASC, one of the enterprises running Break Arts.\nHeld mainly for mid-level artists, some are approached by BASC for contract negotiations after finishing the race.",
                            "這場格蘭披治大賽是由BASC所主辦，是經營Break Arts的其中一間公司。\n主要是為了中階機甲設計師而舉辦，賽後有機會取得BASC的認可獲得簽約機會。",
                            "这场格兰披治大赛是由其中一间运营Break Arts的企业BASC所主办。\n参赛选手对象为中级驾驶员，比赛结束之后还有机会可以与BASC签约。",
                            "브레이크 아츠 운영 기업의 하나인 BASC가 주최하는 그랑프리.\n중급자를 대상으로 개최하고 있으며, 레이스가 끝나면 BASC에서 계약에 관련한 컨택이 오는 경우도 있다고 한다.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
                    {

                        "BREAK ARTS FESTIVAL", // Mod Name
                            "1", // NG+ Lock?
                            "5", // Assigned Machine
                            "2", // Assigned Core
                            "13000",  // Required Building Rank
                            "3529202531", // Point Limits
                            "022,111,116,218,036", // Allowed Parts
                            "8", // Difficulty Level
                            "本来、グランプリであれば参加者の制限を行うのだが、本レースには参加制限が存在しない。\nそのために初心者から上級者まで様々なアーティストが一堂に会するお祭りのような様相を呈している。", // JP Description
                            "Normally, Grand Prix races have limited participation, but this race has no limit on the number of artists who can participate. \nBecause of this, it's almost like a party in which everyone from beginners to veteran artists mingle.",
                            "一般來說格蘭披治大賽都有限制參加人數，但是這場比賽是沒有限制。\n因此，這幾乎就像是所有新手、老鳥一起參與的一場派對!",
                            "一般来说，格兰披治大赛有着报名人数上限，但是今场比赛并没有限制参赛人数。\n因此，这是一场有着新手到大师级驾驶员济济一堂的盛会。",
                            "본래, 그랑프리라고 하면 참가자를 제한하는 경우가 많지만, 이 그랑프리는 참가제한이 없다.\n따라서, 초보자부터 상급자까지 여러 아티스트가 한자리에 모이는 마치 축제와도 같은 그랑프리이다.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
                    {
                        "Artist's Meeting", // Mod Name
                            "1", // NG+ Lock?
                            "5", // Assigned Machine
                            "2", // Assigned Core
                            "22000",  // Required Building Rank
                            "3126283431", // Point Limits
                            "005,027,101,201,037", // Allowed Parts
                            "9", // Difficulty Level
                            "それなりに名の知れた上級アーティストの参加するグランプリ。\n彼らを打倒することで、貴方の名はBA界に知れ渡ることだろう。", // JP Description
                            "This Grand Prix is for high-level artists with a bit of name recognition.\nDefeat them and you'll become famous throughout the world of BA yourself.",
                            "這場格蘭披治大賽是讓具有知名度的高階機甲設計師參加的。\n打敗他們你就能成為BA世界的名人了！",
                            "这场格兰披治大赛的选手均是具有名气的高级驾驶员。\n打败他们您就会在BA界中闯出一番名气！",
                            "어느 정도 이름이 알려진 상급 아티스트가 참가하는 그랑프리.\n참가한 아티스트들을 격파하면, 당신도 BA 업계에 이름을 알릴 수 있을 것이다.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
                    {
                        "Star Rain", // Mod Name
                            "1", // NG+ Lock?
                            "2", // Assigned Machine
                            "2", // Assigned Core
                            "27500",  // Required Building Rank
                            "3133293631", // Point Limits
                            "015,330,103,216,307", // Allowed Parts
                            "10", // Difficulty Level
                            "選ばれた一握りのアーティストのみに参加が許されたグランプリ。\nこれを期に引退する者も多いそうだが、貴方には関係のない話のようだ。", // JP Description
                            "Only select artists are allowed to participate in this Grand Prix.\nMany end up retiring after this race, but why should that deter you?",
                            "只有被選上的的機甲設計師才能參加格蘭披治大賽。\n很多人在賽後退役，但這應該跟你沒有太大關係。",
                            "只有被选中的驾驶员才能参加这场格兰披治大赛。\n虽然似乎有很多人在参加完这场比赛之后引退，但这好像与您无关。",
                            "선택받은 소수의 아티스트만이 참가할 수 있는 그랑프리.\n이 그랑프리를 경험한 후 은퇴하는 사람들도 많다고 하나, 당신과는 관계없는 이야기일 것이다.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
                    {
                        "Final", // Mod Name
                            "1", // NG+ Lock?
                            "1", // Assigned Machine
                            "2", // Assigned Core
                            "49000",  // Required Building Rank
                            "3435293536", // Point Limits
                            "023,113,119,320,226", // Allowed Parts
                            "11", // Difficulty Level
                            "ブレイクアーツ最高峰のグランプリが開催される。\n誰より強く、誰より速く、そして誰より美しい勝利を。", // JP Description
                            "The pinnacle of Break Arts Grand Prix races is here.\nTake victory stronger, faster, and more beautifully than anyone else.",
                            "Break Arts最頂尖的格蘭披治大賽開始了。\n設計出最強大、最快速、最華麗的機甲贏得勝利！",
                            "Break Arts格兰披治大赛巅峰之战即将开始。\n设计出最强大、最快速、最华丽，谁就能取得胜利果实。",
                            "브레이크 아츠의 최고봉을 겨루는 그랑프리가 개최된다.\n누구보다 강하게, 누구보다 빠르게, 그리고 누구보다 아름다운 승리를 위하여.",
                            "",
                            "",
                            "",
                            "",
                    }
                },
        {
            {
                "Mythology of Mercury",
                    "1",
                    "1",
                    "2",
                    "130000",
                    "4552414947",
                    "006,305,010,124,043",
                    "15",
                    "ここまでプレイしてくれてありがとうございます！\nこのレースはBrasaVoからの挑戦状です。",
                    "Thank you for playing all the way up to this point!\nThis race is a sort of challenge directly from BrasaVo.",
                    "感謝一路支持至此！\n這場競賽是由BrasaVo提出的挑戰書。",
                    "感谢您一直游玩到这里。\n这场竞赛是由BrasaVo提出的挑战书。",
                    "지금까지 플레이 해 주셔서 감사합니다.\n이 레이스는 BrasaVo가 보내는 도전장입니다.",
                    "",
                    "",
                    "",
                    "",
            }
        },
    };

    //Story data3 : Quick Race
    public static string[,,]
    _modQRData =
    new string[
               ,,
               ]
    {
        {
            {
                "BALC - Testing Grounds #1",
                    "0",
                    "1",
                    "2",
                    "10000",
                    "060606",
                    "001,002,003",
                    "10",
                    "JP",
                    "Welcome to the Break Arts Live Cup! This race holds no significant value, as its only purpose is to shakedown new machines and test their base functions. Pilots rarely push their limits here, since their goal is to understand their new machines and get used to controlling them in a competitive environment, so it's a great opportunity to ease your way into the big leagues.",
                    "CN",
                    "CN",
                    "KR",   
                    "",
                    "",
                    "",
                    "",
            },
            {
                "BALC - JP Megafloat", // Mod Name
                    "0", // NG+ Lock?
                    "5", // Assigned Machine
                    "2", // Assigned Core
                    "1000", // Required Building Rank
                    "121011100909", // Point Limits
                    "012,211,302,305,306", // Allowed Parts
                    "1", // Difficulty Level
                    "JP", // JP Description
                    "A test race to prepare the Japanese Megafloat ring for the official BALC events. There will be no audience, but you can tweak your machine and practice your piloting. You will encounter mostly low-performance stock machines here, since this event is nothing more than a mock battle filling up the track for the staff to conduct their tests and maintenance.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "FRIENDSHIPS", // Mod Name
                    "0", // NG+ Lock?
                    "6", // Assigned Machine
                    "2", // Assigned Core
                    "1000", // Required Building Rank
                    "1010101212", // Point Limits
                    "001,116,104,202,222", // Allowed Parts
                    "1", // Difficulty Level
                    "JP", // JP Description
                    "Organized amongst companies, this is more of a funny race between friends than an actual contest. Some of the machines participating are nothing short of memes, barely even functional as inside jokes between the hosts. Nothing's stopping you from going in guns blazing and leaving everyone in the dust, but you're sure to raise some eyebrows.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "BreakArts Live Cup # OPENING", // Mod Name
                    "0", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "1300", // Required Building Rank
                    "1014121534", // Point Limits
                    "019,029,112,201,033", // Allowed Parts
                    "2", // Difficulty Level
                    "JP", // JP Description
                    "The real thing. 18m tall x4ACU-equipped machines facing off to be the fastest, strongest, and most beautiful. You'll need to dust off your Neo-Cerebral skills and apply them to your new machine in order to defeat the various sponsored Artists participating. While you won't encounter any of the pros in this league, winning  will definitely put you on their radar.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
        },
        {
            {
                "x4ACU # Showdown", // Mod Name
                    "0", // NG+ Lock?
                    "4", // Assigned Machine
                    "2", // Assigned Core
                    "1300", // Required Building Rank
                    "1615121615", // Point Limits
                    "013,031,105,208,301", // Allowed Parts
                    "2", // Difficulty Level
                    "JP", // JP Description
                    "The Advanced Artist Accomodation And Control Unit (x4ACU), built by CCI, serves as the base for most frames competing in BALC. Its unparalleled responsiveness and power output are what make this spectacular sport possible. It's not everyday that you get to see building-sized machines race at near supersonic speeds, but this is exactly what you'll be doing in this race.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "CONFIDENTIALITY", // Mod Name
                    "0", // NG+ Lock?
                    "2", // Assigned Machine
                    "2", // Assigned Core
                    "1300", // Required Building Rank
                    "1311161413", // Point Limits
                    "002,018,030,113,310", // Allowed Parts
                    "2", // Difficulty Level
                    "JP", // JP Description
                    "Nobody outside CCI understands exactly how x4ACUs work, as they have vowed to keep the technology confidential in order to prevent militarization and other dangerous uses. There are failsafes in place that work against reverse engineering, outright disabling the frame and instantly informing BALC officials and CCI reps about tampering attempts. So don't worry about the missing teams in this race, and focus on getting the win.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "03/ANTI-COUNTERFEIT", // Mod Name
                    "0", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "1300", // Required Building Rank
                    "1516101111", // Point Limits
                    "011,012,016,205,306", // Allowed Parts
                    "2", // Difficulty Level
                    "JP", // JP Description
                    "There are no working examples of anything able to replicate what the x4ACU tech can accomplish. Large constructs like BALC mechs are mostly confined to external power, slower response times, and less precise movements without it. In other words, anything of that size not running x4ACU is impractical and slow, and you'll probably notice it in this race.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "BALC - Encounters", // Mod Name
                    "0", // NG+ Lock?
                    "3", // Assigned Machine
                    "1", // Assigned Core
                    "1600", // Required Building Rank
                    "1413161217", // Point Limits
                    "115,204,205,212,312", // Allowed Parts
                    "3", // Difficulty Level
                    "JP", // JP Description
                    "This is usually a mid-season BALC expedition with small teams testing out early experimental designs, but a machine registered with Ground Zero has recently been obliterating everyone. What they're testing isn't exactly clear, but stay the hell away from it and you'll be fine.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
        },
        {
            {
                "Expedition G-00", // Mod Name
                    "0", // NG+ Lock?
                    "5", // Assigned Machine
                    "2", // Assigned Core
                    "1600", // Required Building Rank
                    "1416171314", // Point Limits
                    "008,020,108,215,302", // Allowed Parts
                    "3", // Difficulty Level
                    "JP", // JP Description
                    "Ground Zero's scouting grounds. They're known for producing some of the most advanced weapon technologies to date and exploring several unorthodox racing styles. \"Dream, Innovate, Dominate\" is their motto, and you can be damn sure that the rookies in this race are ready to follow it religiously.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "ART-Illery", // Mod Name
                    "0", // NG+ Lock?
                    "6", // Assigned Machine
                    "2", // Assigned Core
                    "1600", // Required Building Rank
                    "1213111712", // Point Limits
                    "004,017,104,210,321", // Allowed Parts
                    "3", // Difficulty Level
                    "JP", // JP Description
                    "The machines participating in this race are all equipped with several types of cannons and long range weaponry. Be smart with your takedowns, follow the safest paths, and remember to stay out of the fire.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "OBLITERATE # 2022", // Mod Name
                    "0", // NG+ Lock?
                    "3", // Assigned Machine
                    "1", // Assigned Core
                    "1600", // Required Building Rank
                    "1416162015", // Point Limits
                    "031,102,107,201,219", // Allowed Parts
                    "3", // Difficulty Level
                    "JP", // JP Description
                    "An event organized by Ground Zero aimed at those who love the combat aspect of BALC. You'll encounter many types of weapons here, but most of the machines wielding them are severely lacking in speed. There have been sightings of a mysterious machine that participates sometimes, said to be some GZ executive looking to have some fun. You can either sit back and let loose fighting the pack, or hunt down the mystery mech. Victory will get you noticed regardless.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
             {
                "GROUND ZERO", // Mod Name
                    "0", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "2000", // Required Building Rank
                    "1614201814", // Point Limits
                    "003,021,120,214,301", // Allowed Parts
                    "4", // Difficulty Level
                    "JP", // JP Description
                    "An official BALC event organized by GZ. You'll encounter artillery shells flying everywhere, blades clashing all around you, machineguns and snipers shredding everything in sight, and explosive traps clogging your field of view. These are GZ's highest ranking Artists, dominating the competition in style, and you'll be the one taking them down.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
        },
        {
            {
                "The Swordboosters", // Mod Name
                    "1", // NG+ Lock?
                    "2", // Assigned Machine
                    "2", // Assigned Core
                    "2000", // Required Building Rank
                    "2024201621", // Point Limits
                    "013,028,114,212,311", // Allowed Parts
                    "4", // Difficulty Level
                    "JP", // JP Description
                    "This wild race is organized anually by enthusiasts of Swordboosting, a racing technique involving blades. In it, machines use a blade's forward momentum to offset their boost downtime, allowing their energy to refill while their speed slowly decays. The tech behind it used to be illegal, but it was reinstated after Artists and fans of the sport formed groups that voiced their opinions towards CCI and the BALC leadership.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "VARIA - Hailstorm", // Mod Name
                    "1", // NG+ Lock?
                    "5", // Assigned Machine
                    "2", // Assigned Core
                    "2000", // Required Building Rank
                    "1716201520", // Point Limits
                    "004,025,108,218,304", // Allowed Parts
                    "4", // Difficulty Level
                    "JP", // JP Description
                    "Varia Battle Rifle, or VBR, is a type of weapon widely known for its extremely high rate of fire, speed, and impact. Its primary function is to disrupt an opponent's pathing by bombarding them with a hail of bullets, but it can also chip at armor reliably by utilizing its high-speed semi-homing projectiles. It gets the name from the first weapon of this type invented by GLC, and it remains one of the most reliable weapon platforms to date. This event is dedicated to machines wielding these weapons, so prepare your defenses accordingly.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "SURREALISTS", // Mod Name
                    "1", // NG+ Lock?
                    "6", // Assigned Machine
                    "2", // Assigned Core
                    "2000", // Required Building Rank
                    "1518201722", // Point Limits
                    "007,026,220,331,223", // Allowed Parts
                    "4", // Difficulty Level
                    "JP", // JP Description
                    "An unofficial race that's mostly about showing off the newest trends in machine designs. You'll still encounter competent Artists, but the majority of the contestants are more concerned with making themselves look good than actually taking the win.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
            {
                "HARBINGER # Showdown", // Mod Name
                    "1", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "2500", // Required Building Rank
                    "2417212019", // Point Limits
                    "010,024,120,203,217", // Allowed Parts
                    "5", // Difficulty Level
                    "JP", // JP Description
                    "An Yggdrasil Experimental Element Testbed (YEET) event held specifically as a test for their newest artillery weapon, the Harbinger. The YEET machine wielding it should be the primary target, but there are bound to be several Artists outright ignoring it and going for the prize. Beware of the blue flames.",
                    "CN", 
                    "CN",
                    "KR", 
                    "",
                    "",
                    "",
                    "",
            },
        },
        {
            {
                "Mt.SCRAP FINAL", // Mod Name
                    "1", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "2500", // Required Building Rank
                    "2117221923", // Point Limits
                    "014,105,208,121,330", // Allowed Parts
                    "5", // Difficulty Level
                    "お馴染みマウントスクラップもこれが最後のレース。\nこの山嶺を超えることができるか。", // JP Description
                    "The last race for Mount Scrap.\nCan you overcome this mountain?",
                    "Mount Scrap的最後一場競賽。\n你能夠爬過這座山頭嗎？",
                    "Mount Scrap是最后一场比赛。\n您能攀越这座山吗？",
                    "이제는 익숙해진 마운트 스크랩도 이 레이가 마지막이다.\n이 산봉우리를 넘어설 수 있을 것인가.",
                    "",
                    "",
                    "",
                    "",
            }, 
            {
                "Surrealism 2nd Phase", // Mod Name
                    "1", // NG+ Lock?
                    "2", // Assigned Machine
                    "2", // Assigned Core
                    "2500", // Required Building Rank
                    "2224202219", // Point Limits
                    "009,042,213,308,314", // Allowed Parts
                    "5", // Difficulty Level
                    "シュルレアリスムとは昨今勢力を拡大するブレイクアーツの非公式レースグループである。\n勝ち負けよりもレースそれ自体にアート性を見出しており、勝ち負けを超えた美しさの追求を至上とする。", // JP Description
                    "Surrealism is an unofficial Break Arts group that has been expanding considerably recently.\nMore interested in the artistry of the race itself rather than winning and losing, beauty surpassing victory is what people come to see here.",
                    "超現實主義者是最近勢力逐漸龐大的Break Arts非官方小組。\n相比勝負、更專注於競賽自身的美感，來這裡的人都是為了追求超越勝敗至高無上的華麗。",
                    "超现实主义是一群势力日渐壮大的非正式Break Arts团体。\n相比起胜负，更着重于比赛的艺术性，追求超越胜败至高无上的华丽。",
                    "슈르-리얼리즘은 최근 그 세력이 커지고 있는 브레이크 아츠의 비공식 레이싱 그룹이다.\n숭패를 겨루기 보다는 레이스 그 자체에 예술성을 찾아내려 하며, 승패를 넘어선 아름다움을 추구함을 이상으로 한다.",
                    "",
                    "",
                    "",
                    "",
            },
            {
                "POISON EATER", // Mod Name
                    "1", // NG+ Lock?
                    "3", // Assigned Machine
                    "2", // Assigned Core
                    "2500", // Required Building Rank
                    "1622202218", // Point Limits
                    "304,307,309,320,321", // Allowed Parts
                    "5", // Difficulty Level
                    "状態異常を駆使して戦う嫌らしい集まり。\n演算速度をキッチリ高めた機体で迎え撃とう。", // JP Description
                    "A dirty get-together in which participants abuse system vulnerabilities to screw each other over in battle with system errors. \nTake them on with an adequately fast machine.",
                    "在這場大亂鬥中，大家都會不擇手段使出全力戰到最後。\n備好高速機器人來迎戰吧!",
                    "集合了众多导致状态异常肮脏手段的战斗。\n备好高速机体来迎战吧。",
                    "상태이상을 구사하며 싸우는 치사한 집단.\n연산속도를 충분히 끌어올린 기체로 맞서 싸우자.",
                    "",
                    "",
                    "",
                    "",
            }, 
            {
                "&K Party", // Mod Name
                    "1", // NG+ Lock?
                    "4", // Assigned Machine
                    "2", // Assigned Core
                    "3300", // Required Building Rank
                    "2534242328", // Point Limits
                    "014,101,114,215,303", // Allowed Parts
                    "6", // Difficulty Level
                    "ヴァレンタイン構築モジュールのライセンサーである&K社の主催するレース。\n同社はある程度の実力のあるアーティストのみに自社商品を貸与したいと考えている。", // JP Description
                    "This race is held by &K Inc., licensers of Valentine modules.\nThey only provide their products to artists who can prove their talents.",
                    "這場賽事由&K Inc.所舉辦，是Valentine機體的認證授權公司。\n他們只提供產品給證明自己實力的機甲設計師。",
                    "这场比赛是由专利制造Valentine機甲的&K社主办。\n只会将公司产品提供给拥有一定实力的驾驶员",
                    "발렌타인 구축 모듈의 라이센스 보유사인 &K사가 주최하는 레이스.\n&K사 에서는 일정 이상의 실력을 갖춘 아티스트에게만 자신들의 상품을 렌탈하려고 하는 것 같다.",
                    "",
                    "",
                    "",
                    "",
            }, 
        },
        {
            {
                "Surrealism 3rd Phase", // Mod Name
                    "1", // NG+ Lock?
                    "3", // Assigned Machine
                    "2", // Assigned Core
                    "3300", // Required Building Rank
                    "2223202223", // Point Limits
                    "018,025,118,218,315", // Allowed Parts
                    "6", // Difficulty Level
                    "シュルレアリスムとは昨今勢力を拡大するブレイクアーツの非公式レースグループである。\n勝ち負けよりもレースそれ自体にアート性を見出しており、勝ち負けを超えた美しさの追求を至上とする。", // JP Description
                    "Surrealism is an unofficial Break Arts group that has been expanding considerably recently.\nMore interested in the artistry of the race itself rather than winning and losing, beauty surpassing victory is what people come to see here.",
                    "超現實主義者是最近勢力逐漸龐大的Break Arts非官方小組。\n相比勝負、更專注於競賽自身的美感，來這裡的人都是為了追求超越勝敗至高無上的華麗。",
                    "超现实主义是一群势力日渐壮大的非正式Break Arts团体。\n相比起胜负，更着重于比赛的艺术性，追求超越胜败至高无上的华丽。",
                    "슈르-리얼리즘은 최근 그 세력이 커지고 있는 브레이크 아츠의 비공식 레이싱 그룹이다.\n숭패를 겨루기 보다는 레이스 그 자체에 예술성을 찾아내려 하며, 승패를 넘어선 아름다움을 추구함을 이상으로 한다.",
                    "",
                    "",
                    "",
                    "",
            },                     
            {
                "Bar SOLDIER", // Mod Name
                    "1", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "3300", // Required Building Rank
                    "2425221919", // Point Limits
                    "019,020,204,207,217", // Allowed Parts
                    "6", // Difficulty Level
                    "旧ブレイクアーツにおいて、当時運営の全権を握っていたのはBASCであるが、かつて仕えていた傭兵たちが当時を懐かしんで集う会合である。\nもちろん、一般の方の参加も歓迎だ。", // JP Description
                    "BASC previously held all management rights for the old Break Arts, \nand this is a meet-up in which old veterans get together to reminisce about the good old days.\nOf course artists with no such affiliations are welcome as well.",
                    "Break Arts舊時代當時BASC幾乎握有所有管理權力,\n參加這場比賽的目的就是聚在一起懷念過去的美好時光。\n當然也歡迎廣大玩家的加入。",
                    "BASC以往全权管理旧的Break Arts，这是一个让老手一起回忆过去美好时光的聚会。\n当然同样欢迎广大驾驶员参与。",
                    "구 브레이크 아츠 시절, 운영권 전반을 틀어쥐고 있던 BASC에 근무하던 용병들이 그때 그 시절을 그리워하면 만든 모임이다.\n물론 일반인의 참가도 환영한다는 모양이다.",
                    "",
                    "",
                    "",
                    "",
            },                                                         
            {
                "CRITERIA No.1", // Mod Name
                    "1", // NG+ Lock?
                    "4", // Assigned Machine
                    "2", // Assigned Core
                    "3300", // Required Building Rank
                    "2223232525", // Point Limits
                    "001,002,003,032,035", // Allowed Parts
                    "6", // Difficulty Level
                    "初期機体であるクライテリアこそ最強の機体だとするメンバーの集まり。\nこちらもクライテリアで参戦すべきかと思いきや、クライテリアの優秀さを披露するために、むしろ別の機体で参加することを推奨している。", // JP Description
                    "This is a group of artists who consider basic machines to be ideal racing criteria.\nWhile one might imagine spartan loadouts to be a must, it's actually recommended to flaunt the criteria in order to see how standard-specced machines perform by contrast.",
                    "這是一群認為擁有基礎的機體才是最棒的機甲設計師。\n由於要符合準則才能參賽，因此建議使用其他不同的機體參賽來展示自己的優秀之處。",
                    "这是一群坚信初代机体才是最强的驾驶员。\n由于需要符合表面上的准则才能参赛，所以建议使用其他不同机体参赛以更好展示所需条件。",
                    "초기 기체인 클라이테리어야 말로 최강의 기체라고 하는 사람들의 모임이다.\n참가자들도 클라이테리어로 참가해야 한다고 생각하기 쉽지만, 오히려 클라이테리어의 우수함을 과시하기 위해서, \n클라이테리어가 아닌 기체로 참가할 것을 권장하고 있다.",
                    "",
                    "",
                    "",
                    "",
            },
            {
                "SUPER RIGHT CARNIVAL", // Mod Name
                    "1", // NG+ Lock?
                    "2", // Assigned Machine
                    "2", // Assigned Core
                    "4100", // Required Building Rank
                    "2022272222", // Point Limits
                    "106,111,112,317,121", // Allowed Parts
                    "7", // Difficulty Level
                    "スピードを追求した軽量機の祭典。\n重装型で参加してもよいのだが、周囲から白い目で見られることは留意しておこう。", // JP Description
                    "This is where lightweight machines go to show off their speed.\nWhile it would be possible to participate with a more heavy-duty machine, you're going to get some funny looks from the other artists.",
                    "這裡是給輕型機甲追求速度的盛典。\n當然也可以使用稍微重型的機甲參賽，不過你可能會被其他設計師覺得你是來亂的。",
                    "这是追求速度的轻量机的盛典。\n虽然使用重装机也可以参赛，但您会受到周围嘲笑的目光注目。",
                    "스피드를 추구한 경량형 기체들의 축제.\n중장형 기체도 참가할 수있지만, 주변 아티스트들이 미심쩍은 눈빛으로 쳐다볼 수 있다는 사실을 명심하자.",
                    "",
                    "",
                    "",
                    "",
            },
        },
        {
            {
                "Surrealism Break Phase", // Mod Name
                    "1", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "4100", // Required Building Rank
                    "2425242624", // Point Limits
                    "004,117,213,303,316", // Allowed Parts
                    "7", // Difficulty Level
                    "「一般に芸術とは創作活動によって生み出されるが、創作とは曖昧な概念だ。\n結局、我々は自身の人為的活動を分類して自画自賛しているに過ぎない。\n人為の到達点たる電脳空間は最初から完成されていたのだ。」だそうだ。", // JP Description
                    "An artist was once quoted as saying:\n\"Art is born from creativity, but 'creativity' is an ambiguous concept.At the end of the day, we define our own anthropogenic activities and simply sing our own praises. The artificial arrival point of neo-cerebral VR has actually been complete since it's inception.\" ...We'll take his word for it.",
                    "有句話是這麼說的：\n「一般來說，藝術源於創造力，但創作是一個曖昧模糊的概念，每個人對創造力的定義不同。\n到最後，我們定義自身的行為，並自我滿足。\n當人類能到達的頂點，電腦空間早就已經完成了。」你們覺得嗎？",
                    "有人曾经这样说：\n「一般来说，艺术是由创作而生的，但创作是一个暧昧模糊的概念。\n是我们作为人类自身活动，并且自我满足的行为。\n当人类能到达的顶点，电脑空间早就已经完成了。 」",
                    "[일반적으로 예술이란 창작활동에 의해 태어나지만, 창작이란 애매모호한 개념이다.\n결국, 우리는 자기 자신의 인위적인 활동을 분류하여 자화자찬하고 있을 뿐이다.\n인위의 도달점인 전뇌공간은 처음부터 완성되어 있었던 것이다] 라는 것 같다.",
                    "",
                    "",
                    "",
                    "",
            },   
            {
                "CLUB 99 # F3", // Mod Name
                    "1", // NG+ Lock?
                    "5", // Assigned Machine
                    "2", // Assigned Core
                    "4100", // Required Building Rank
                    "2329302528", // Point Limits
                    "007,030,123,118,307", // Allowed Parts
                    "7", // Difficulty Level
                    "CLUB 99屈指のアーティストが集う上級レース。\n参加者の格毎にF3~1までのランク分けがなされている。", // JP Description
                    "A high-level race joined by artists specifically designated by CLUB 99.\nEach participant is separated into a ranking between F3~1.",
                    "CLUB 99是集中最頂尖機甲的高階競賽。\n每位參賽者會被分組到F3~1排行中。",
                    "CLUB 99是聚集一众最顶尖的驾驶员的高级赛事。\n参加者被分为F3~1届别排名。",
                    "CLUB 99 굴지의 아티스트들이 모이는 상급 레이스.\n참가자는 그 격에 맞춰 F3부터 F1까지 랭크가 나뉘게 된다.",
                    "",
                    "",
                    "",
                    "",
            },
            {
                "The Strange", // Mod Name
                    "1", // NG+ Lock?
                    "3", // Assigned Machine
                    "2", // Assigned Core
                    "4100", // Required Building Rank
                    "2725262825", // Point Limits
                    "005,027,209,318,319", // Allowed Parts
                    "7", // Difficulty Level
                    "尖った性能を持っていたり、変わった戦法をとるアーキテクチャのためのレース。\n驚天動地の様相を呈するこのレースは意外と制覇するのが難しいかもしれない。", // JP Description
                    "This is a race specifically for those with awesome abilities and unorthodox battle methods.\nThis somewhat strange race is actually pretty difficult to beat.",
                    "這場賽事是專門開放給那些技能超群及使用非正統戰鬥方式的機甲。\n雖然是場詭異多變的競賽，但是其實不好應付。",
                    "专门为俱备尖端性能和多变的战法的驾驶员设计的比赛。\n要在这场诡异多变的比赛中取得胜利或许意外地艰难。",
                    "극단적인 성능을 보이거나, 특이한 전술을 사용하는 아키텍쳐를 위한 레이스. \n예측 불가능한 이 레이스를 제패하는 것은 의외로 어려울지도 모른다.",
                    "",
                    "",
                    "",
                    "",
            },
            {
                "Soul Reapers", // Mod Name
                    "1", // NG+ Lock?
                    "4", // Assigned Machine
                    "2", // Assigned Core
                    "4900", // Required Building Rank
                    "3126292728", // Point Limits
                    "009,008,011,015,221", // Allowed Parts
                    "8", // Difficulty Level
                    "いわゆる”こじらせた方々”の集い。\n皆が死神や悪魔を連想させるデザインにカスタマイズしており、一見外見重視かと思いきや妙に強い。", // JP Description
                    "This is a gathering of, well... \"weirdos\".\nThe designs conjure images of Grim Reapers and demons and whatnot, and while it may look as though it's style over substance, it's actually a pretty tough race.",
                    "這裡聚集了一群，嗯......「怪咖」。\n充滿了死神、惡魔等類似的圖像。\n以為只重視外觀的他們，實際上是一場硬戰。",
                    "这是“怪人”狂欢的场合。\n大家都用着让人联想到死神和恶魔形象的设计，虽然看起来更重视外观，\n但实际上这是一场相当困难的比赛。",
                    "\"중O병에 걸린 분들\" 의 모임.\n모든 참가 기체는 사신이나 악마를 떠올리게 되는 커스터마이즈 기체이며, 얼핏 보기에는 디자인에만 신경썼다 생각할 수도 있지만, 묘하게 강하다.",
                    "",
                    "",
                    "",
                    "",
            },                              
        },
        {
            {
                "AfternoonTea", // Mod Name
                    "1", // NG+ Lock?
                    "2", // Assigned Machine
                    "2", // Assigned Core
                    "4900", // Required Building Rank
                    "2927302828", // Point Limits
                    "022,101,106,219,320", // Allowed Parts
                    "8", // Difficulty Level
                    "本来はお茶会のようにゆるりと交流戦をしましょう、というレースだったのだが、いつしかいかに涼しい顔をして本気で戦えるかという強烈なイベントとなってしまった。", // JP Description
                    "Originally conceived as a sort of friendly, tea party-like gathering of friends, this race eventually turned into a hardcore event where everyone is consumed with winning.",
                    "一開始大家以為這只是朋友間下午茶聚會的交流戰，\n沒想到最後變成每個人都併盡全力爭取勝利的一場賽事。",
                    "一开始大家以为这是一场像茶会一样轻松休闲的交流战。\n但最终因参赛者们的胜负心而演变成激烈的竞赛。",
                    "원래는 티타임 모임처럼 여유있는 교류전이 목적이었으나,\n언제부터인가 포커 페이스를 유지하면서 얼마나 전력으로 싸울수 있는가를 겨루는 강렬한 이벤트로 변했다.",
                    "",
                    "",
                    "",
                    "",
            }, 
            {
                "CLUB 99 # F2", // Mod Name
                    "1", // NG+ Lock?
                    "5", // Assigned Machine
                    "2", // Assigned Core
                    "4900", // Required Building Rank
                    "2527293228", // Point Limits
                    "015,103,203,101,201", // Allowed Parts
                    "8", // Difficulty Level
                    "CLUB 99屈指のアーティストが集う上級レース。\n参加者の格毎にF3~1までのランク分けがなされている。", // JP Description
                    "A high-level race joined by artists specifically designated by CLUB 99.\nEach participant is separated into a ranking between F3~1.",
                    "CLUB 99是集中最頂尖機甲的高階競賽。\n每位參賽者會被分組到F3~1排行中。",
                    "CLUB 99是聚集一众最顶尖的驾驶员的高级赛事。\n参加者被分为F3~1届别排名。",
                    "CLUB 99 굴지의 아티스트들이 모이는 상급 레이스.\n참가자는 그 격에 맞춰 F3부터 F1까지 랭크가 나뉘게 된다.",
                    "",
                    "",
                    "",
                    "",
            }, 
            {
                "Under the Moonlight", // Mod Name
                    "1", // NG+ Lock?
                    "3", // Assigned Machine
                    "2", // Assigned Core
                    "4900", // Required Building Rank
                    "2730252730", // Point Limits
                    "017,109,308,310,035", // Allowed Parts
                    "8", // Difficulty Level
                    "近接攻撃使いのための会合。\n例によって射撃での参加も可能であるが、真に制覇したと心から言いたいのであれば自らも近接武器にて参戦するべきだろう。", // JP Description
                    "Somewhat of a close-range attack-specialized event.\nWhile it's technically possible to participate using ranged weapons, if you really want to achieve victory in its purest form, you'd better load up on close-range weapons yourself.",
                    "專門為近距離攻擊所設立的賽事。\n雖然技術上能使用遠距離武器，不過如果你真的想要取得道地的勝利，還是帶上近距離武器吧。",
                    "为了使用近距离攻击的场合。\n理论上是可以使用远距离武器参赛，\n但倘若您想无愧地说出达成全制霸，就应该使用近战武器参赛。",
                    "근접공격 특화 기체를 위한 모임.\n사격 무기를 탑재해도 참가는 가능하지만,\n진심으로 이 레이스를 제패하였다 말하고자 한다면, 참가자 자신도 근접무기만으로 참가해야 할 것이다.",
                    "",
                    "",
                    "",
                    "",
            }, 
            {
                "PRE-GP RACING", // Mod Name
                    "1", // NG+ Lock?
                    "6", // Assigned Machine
                    "2", // Assigned Core
                    "5700", // Required Building Rank
                    "3231293632", // Point Limits
                    "010,023,124,201,320", // Allowed Parts
                    "9", // Difficulty Level
                    "貴重な公式単発レース。\nといっても、いわゆる上級グランプリレースの練習用に提供しているのだが...", // JP Description
                    "An important and officially-held single-match race.\nIt's also used as a sort of practice run for the higher-level Grand Prix races…",
                    "一場官方舉辦的珍貴單人競速重要賽事。\n也可以說是用來訓練機甲以參加更高階格蘭披治大賽......",
                    "珍贵的官方单项赛事。\n也可以说是用来训练机甲以参加更高阶格兰披治练竞赛…",
                    "귀중한 공식 단발 레이스.\n이긴 하나, 상급 그랑프리 레이스를 위한 연습용으로 제공하고 있다고 봐도......",
                    "",
                    "",
                    "",
                    "",
            },                                                                          
        },
        {
                    {
                "WORLD BREAKARTS SHOW", // Mod Name
                    "1", // NG+ Lock?
                    "6", // Assigned Machine
                    "2", // Assigned Core
                    "5700", // Required Building Rank
                    "3437353229", // Point Limits
                    "022,103,021,220,037", // Allowed Parts
                    "9", // Difficulty Level
                    "全世界でリアルタイム配信される非公式ながら知名度の高いイベント。\n各地のアーティストが一堂に会するだけあって相応のハイレベルなレースが行われる。\n余談だが映りを気にして妙にカッコつけた試合をするアーティストも多いのだとか。", // JP Description
                    "This is an unofficial yet famous event broadcast throughout the world in realtime.\nWith artists converging from all corners of the globe, this race is not to be taken lightly.\nOn an unrelated note, there are many artists who try especially hard to look cool during this race.",
                    "在現實中的全世界知名度高的非官方賽事。\n這場世界各地的機甲師在此齊聚一堂的競賽，可想而知是相當高的水平。\n更不用說很多機甲設計師在競賽中使出渾身解數。",
                    "这场有着高知名度的非正式赛事，将会进行全世界的实时直播。\n来自世界各地的驾驶员在此聚首一堂，可想而知会呈现相对高水平的比赛。\n有许多驾驶员努力在这场比赛中展示他们的魅力。",
                    "전세계에 생방송으로 중계되는 비공식이나 지명도가 높은 이벤트.\n각지의 아티스트가 한데 모이는 이벤트라 상당히 레벨이 높은 레이스가 펼쳐진다.\n여담이지만, 카메라 각도를 신경쓰면서, 최대한 멋있어 보이는 시합을 펼치려 하는 아티스트도 많다고 한다.",
                    "",
                    "",
                    "",
                    "",
            },                                                                        
             {
                "CLUB 99 # F1", // Mod Name
                    "1", // NG+ Lock?
                    "2", // Assigned Machine
                    "3", // Assigned Core
                    "5700", // Required Building Rank
                    "3031273228", // Point Limits
                    "024,116,119,216,329", // Allowed Parts
                    "9", // Difficulty Level
                    "CLUB 99屈指のアーティストが集う上級レース。\n参加者の格毎にF3~1までのランク分けがなされている。", // JP Description
                    "A high-level race joined by artists specifically designated by CLUB 99.\nEach participant is separated into a ranking between F3~1.",
                    "CLUB 99是集中最頂尖機甲的高階競賽。\n每位參賽者會被分組到F3~1排行中。",
                    "CLUB 99是聚集一众最顶尖的驾驶员的高级赛事。\n参加者被分为F3~1届别排名。",
                    "CLUB 99 굴지의 아티스트들이 모이는 상급 레이스.\n참가자는 그 격에 맞춰 F3부터 F1까지 랭크가 나뉘게 된다.",
                    "",
                    "",
                    "",
                    "",
            },              
            {
                "Rabbit's Carrot", // Mod Name
                    "1", // NG+ Lock?
                    "1", // Assigned Machine
                    "2", // Assigned Core
                    "5700", // Required Building Rank
                    "3133313830", // Point Limits
                    "005,107,226,034,001", // Allowed Parts
                    "9", // Difficulty Level
                    "仮装参加OK、つまりは参加者の素性を隠して参加できる非公式レースである。\n毎度毎度、黒い機体が１位を獲得するのも特徴であり、きっとその中身は著名なトップアーティストであろうと囁かれている。", // JP Description
                    "This is an unofficial race in which artists generally wear costumes, either to have fun or to hide who they really are. \nIt's known for the mysterious black machine that takes first place every single time, and it's said that the artist inside must be someone really renowned.",
                    "這是一場每個機甲都穿上奇裝異服的非官方賽事，不管是為了好玩或是隱藏身分。\n最知名的是每次都領先第一的神秘黑機甲，據說真實身分是一位著名顯赫的設計師。",
                    "这场非正式赛允许参赛者变妆打扮，甚至可以隐瞒身份参赛。\n每次都由一个神秘的黑色机体获得第1名，\n大家都说坐在驾驶舱内的那位一定是个名声显赫的驾驶员。",
                    "가장무도회, 즉 참가자의 정보를 숨기고 참가할 수 있는 비공식 레이스이다.\n매번, 검정색 기체가 1위를 차지한다는 특징이 있으며,\n그자의 정체는 저명한 아티트스임이 분명하다는 소문도 있다.",
                    "",
                    "",
                    "",
                    "",
            },                
             {
                "JAC CHALLENGE", // Mod Name
                    "1", // NG+ Lock?
                    "4", // Assigned Machine
                    "2", // Assigned Core
                    "6500", // Required Building Rank
                    "5167724964", // Point Limits
                    "324,210,319,328,325", // Allowed Parts
                    "10", // Difficulty Level
                    "日本アーティスト集合体、通称JACの主催する非公式レース。\nロボットゲームに興じる日本人は異様に強い者が生まれやすい。\nそのため特に常軌を逸したアーティストを隔離するために本レースが存在する。", // JP Description
                    "An unofficial race held by a group of Japanese artists known as JAC.\nBeing steeped in robot-oriented game culture, there are a lot of formidable Japanese artists.\nThis race exists mainly for the purpose of singling out those artists who do their own thing.",
                    "由一群名為JAC的日本機甲設計師所舉辦的非官方賽事。\n日本社會充滿了機甲遊戲文化，裡頭有許多令人敬畏的日本機甲設計師。\n這場競賽存在的主要目的是為了選拔出異於常人的優秀設計師。",
                    "一场由日本驾驶员组织，通称JAC的团体主办的非正式比赛。\n对机械游戏异常热衷的日本人很容易孕育出强者。\n这场竞赛存在的主要目的是为了选拔出异于常人的优秀设计师。",
                    "일본의 아티스트 연합체, 통칭 JAC에서 주최하는 비공식 레이스. \n로봇 게임에 열광하는 일본인 중에서는 이상할 정도로 강한 아티스트가 태어나기 쉽다.\n그에 따라, 상식을 벗어난 강자(아티스트)들을 격리하기 위해서 이 레이스가 존재한다.",
                    "",
                    "",
                    "",
                    "",
            },            
        },
        {
            {
                "The Key of BREAK ARTS", // Mod Name
                    "0", // NG+ Lock?
                    "3", // Assigned Machine
                    "2", // Assigned Core
                    "20000", // Required Building Rank
                    "4542414240", // Point Limits
                    "040,039,122,224,225", // Allowed Parts
                    "13", // Difficulty Level
                    "珍しくブレイクアーツ公式が主催する単発レース。\n現運営の最高責任者は異例の若さで就任しただけでなく、元アーティストであることが知られている。\nそんな彼が息抜きがてらに主催している...との噂だ。", // JP Description
                    "This is a single-match race, rare in that it is held officially by Break Arts.\nThe current head of the company is exceptionally young, and is known for not only reaching his current post but also for originally being an artist himself.\nIt's rumored that he himself holds this race specifically for a change of pace once in awhile...",
                    "由Break Arts主辦的罕見單人競賽。\n目前Break Arts公司營運長極其年輕，他為人所知的不僅是因為年紀輕就坐上這個位置， 更因為他自己就是一位機甲設計師。\n據說他偶爾會舉辦一次競賽來換換心1情......",
                    "由Break Arts官方举办的珍贵单项赛事。\n目前Break Arts的首席执行官极其年轻，他为人所知的不单止是年纪轻轻坐到这个位置，更因为他本身就是一名驾驶员。\n传闻他举办这场比赛是为了转换一下心情。",
                    "브레이크 아츠 공식 운영사가 주관하는 단발 레이스.\n현 운영사의 최고책임자는 젊은 나이에 이례적으로 지금의 자리에 올라섰으며, 전직 아티스트라는 것도 잘 알려져 있다.\n그런 최고책임자가 스트레스 해소를 목적으로 이 레이스에 참가하고 있다는......소문도 있다.",
                    "",
                    "",
                    "",
                    "",
            },
             {
                "CLUB 99 EXHIBITION", // Mod Name
                    "0", // NG+ Lock?
                    "4", // Assigned Machine
                    "2", // Assigned Core
                    "20000", // Required Building Rank
                    "4745474045", // Point Limits
                    "029,110,331,323,202", // Allowed Parts
                    "13", // Difficulty Level
                    "CLUB 99に所属する最強のアーティストが集結。\n彼らは１の敗北と９９の勝利を納めた猛者たちだ。", // JP Description
                    "This is a gathering of the toughest artists in CLUB 99.\nThese are some real hardcore artists who live and die by the creed \"one loss for 99 victories\".",
                    "這裡聚集了CLUB 99最難纏的機甲設計師。\n這些機甲設計師全是99場的勝利與1場失敗的強者。",
                    "集合了CLUB 99所属的最强驾驶员们。\n他们全是1败99胜的强者。",
                    "CLUB99 에 소속된 최강의 아티스트들이 한자리에 모였다.\n그들은 1번의 패배와 99번의 승리를 거둔 강자들이다.",
                    "",
                    "",
                    "",
                    "",
            }, 
            {
                "The Wings of Icarus", // Mod Name
                    "1", // NG+ Lock?
                    "5", // Assigned Machine
                    "2", // Assigned Core
                    "20000", // Required Building Rank
                    "51838859", // Point Limits
                    "006,326,327,322", // Allowed Parts
                    "13", // Difficulty Level
                    "最高速度だけに心血を注いたバカ野郎達の戦い。\n400超えは当たり前！太陽に翼を焼かれても心の翼で羽撃いてみせるのさ。", // JP Description
                    "This is a battle populated by psychos who care only for the highest speeds physically possible.\nSpeeds of 400+ are par for the course, and if you get too close to the sun and your wings get burned, you'll be expected to keep flapping the hell away with the wings of your heart.",
                    "這場戰役是給那些只在乎機體最快速度的熱血者參加的。\n速度沒有超過400就別參加了！如果太靠近太陽翅膀就會灼傷，所以憑藉著心靈的羽翼飛出自己的一片天吧。",
                    "热血笨蛋为最高速度倾注全副心血之战。\n速度毫无疑问当然会超过400！即使翅膀在猛烈的太阳光下燃烧殆尽，亦会用心灵化作翅膀继续拍翼飞翔。",
                    "최고속도에만 심형을 기울인 멍청하지만 멋진 놈들의 싸움.\n400 오버는 당연한 말! 태양빛에 날개가 다 타버릴 지언정, 마음속 날개로 날아오르겠어!",
                    "",
                    "",
                    "",
                    "",
            },
            {
                "OVERTURE_v2.0", // Mod Name
                    "1", // NG+ Lock?
                    "1", // Assigned Machine
                    "3", // Assigned Core
                    "0", // Required Building Rank
                    "50", // Point Limits
                    "038", // Allowed Parts
                    "?", // Difficulty Level
                    "[ff0000]ERR:レース情報が不十分です。\nERR:データに誤りがあります。\nERR:提供元が不明です。[-]", // JP Description
                    "[ff0000]ERR:Incomplete race data.\nERR:Data contains errors.\nERR:Unknown source[-]",
                    "ERR：競賽資料不完整\nERR：資料有誤\nERR：不明來源",
                    "ERR：比赛情报不完整。\nERR：资料错误。\nERR：不明来源。",
                    "ERR:레이스 정보가 불충분합니다.\nERR:데이터가 잘못되었습니다.\nERR:데이터 출처가 불명입니다.",
                    "",
                    "",
                    "",
                    "",
            }
        },
    };
}
