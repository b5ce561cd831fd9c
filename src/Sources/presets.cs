using UnityEngine;

public partial class presets : MonoBehaviour
{
	// attribute, abil1, abil2, abil3, abil4, base, BoostA, max1, attrrequired, attrrequired
	public static readonly string [,] firstMachinePlus = {
		{"Heat", "Dark Fire", "Flame Wave", "Wild Flam", "Raging Inferno", "0", "0", "0", "0", "0"}, 
		{"Water", "Poisened Well", "Bubble Barrier", "Water Tempest", "Leviathan Assault", "1", "0", "0", "0", "0"}, 
		{"Smart", "Emp Shock", "shocs on Floor", "Conduvtive Net", "Megavolte Strike", "2", "0", "0", "0", "0"}, 
		{"Cool", "Blizzard Tempt", "Snow Storm", "Spin Ice", "Typhoon Zero", "3", "0", "0", "0", "0"}, 
		{"Strong", "Acid Spiral", "Blast Hole", "Nova Quake", "Blaze Rampart", "4", "0", "0", "0", "0"}, 
		{"Tough", "Eye of storm", "Wind Tunnel", "Wind Cutter", "Winday Day", "5", "0", "0", "0", "0"}, 
		{"Cute", "Cyclon Bind", "Acid Carpet", "Thunder Storm", "Absolute Zero", "6", "0", "0", "0", "0"}, 
		{"Shiny", "Dazzling Gleam", "Centivance", "Shine Ray", "Hell Light", "7", "0", "0", "0", "0"}, 
		{"Lucky", "Earth Smash", "Tsunami", "Clay Golem", "Black Eclipse", "8", "0", "0", "0", "0"}, 
		{"Fear", "Nightmare", "Death Lance", "Gastro Acid", "Grim Reaper", "9", "0", "0", "0", "0"}};

	public static readonly string[,] presetN = {
		//N, Miyaga Arena
		{"Heat", "Tail Flame", "E·von", "Pathfire", "Fireish", "0", "0.3", "37", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Water", "Boom of Water", "Aqua Gun", "Freeze of Waves", "Ripple", "1", "0.2", "56", "", "Bashful"},
		{"Smart", "Imortal Heal", "Second Rigor", "Accuracy Rear", "", "2", "0", "100", "", "Impatient"},
		{"Cool", "Current", "Storm", "Ice Field", "Frostil", "3", "0.3", "84", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Strong", "Crash Fang", "Tank", "heavy", "Wide Tone", "4", "0.2", "30", "", "Bashful"},
		{"Tough", "Water Force", "Cava Saw", "Struggle", "", "5", "0", "28", "", "Impatient"},
		{"Cute", "Ray", "– Caress", "Future", "Physical", "6", "0.3", "95", "Earth|Straght|Glad|Tough|Calm|Brave", ""}, 
		{"Shiny", "Extinction", "beat", "Cradle", "Waterfboll", "7", "0.2", "41", "", "Bashful"}, 
		{"Lucky", "Star", "Line", "Harmony", "Power", "8", "0", "81", "", "Impatient"},
		{"Fear", "Twist Swing", "Nerve shot", "Knight", "light", "9", "0.3", "62", "Earth|Straght|Glad|Tough|Calm|Brave", ""}};

	public static readonly string [,] presetS = {
		//S, HEAT VALENCiA
		{"Heat", "Blazing Buster", "Thank Heaven", "Face of Flame", "", "0", "0.3", "55", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Water", "Hyper Air", "Dionysus", "Coldfoot", "", "1", "0", "56", "Earth|Straght|Glad|Tough|Calm|Brave", "Bashful"},
		{"Smart", "Soul Opera", "Sic Mental", "Perfect Master", "", "2", "0.2", "50", "", "Bashful|Impatient"},
		{"Cool", "Valkyrie Syringe", "Washaple Bless", "Ceasless Thunder", "", "3", "0.3", "74", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Strong", "Hurricane", "Monsoon", "Technique", "", "4", "0.2", "30", "", "Bashful|Impatient"},
		{"Tough", "Spiral Break", "Moral Core", "Mental", "", "5", "0.3", "30", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Cute", "R-goo Me to Homes", "The voice2", "Doc PKing Style", "", "6", "0.1", "55", "", "Bashful|Impatient"}, 
		{"Shiny", "Lunar Winter", "Glittering Black", "Radiant Edge", "", "7", "0.2", "48", "", "Bashful|Impatient"},
		{"Lucky", "Far east", "Swing", "Tortoise", "", "8", "0.3", "78", "Earth|Straght|Glad|Tough|Calm|Brave", ""}, 
		{"Fear", "I graveyard", "Little Q Wap", "Running With A Knife", "", "9", "0", "40", "", "Bashful|Impatient"},
		};
	
	public static readonly string[,] presetB = {
		//B, SHEAD GUNNER 
		{"Heat", "Burn Harmer", "Chakra of flame", "Geist Halo", "Moment of Death", "0", "0.2", "54", "", "Impatient"},
		{"Water", "Riptide rider", "Turbocharged Alacrity", "Aquatic Warfare", "Torrent Guillotine", "1", "0.3", "59", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Smart", "Holy Orders", "Absolution Zero", "Benediction", "Purification", "2", "0", "30", "", "Impatient"},
		{"Cool", "Solar Flare", "Arctic Cruiser", "Polar Vortex", "Frozen Tusk-Maker", "3", "0.2", "58", "", "Bashful"},
		{"Strong", "Warhammer 30", "Charge!", "Anger Management", "No Holds Barred", "4", "0.3", "49", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Tough", "Chi of harmony", "Enlightenment", "Force of Will", "Golden Halo", "5", "0.2", "60", "", "Bashful"},
		{"Cute", "Lucky clover", "Love Tyrant", "Thunderous Titty", "Buken to Bifoke", "6", "0", "23", "", "Impatient"},
		{"Shiny", "Sun belt", "Anime call", "Starfish Cruise", "Stunning Blow", "7", "0.3", "64", "Earth|Straght|Glad|Tough|Calm|Brave", ""}, 
		{"Lucky", "Hazard zone", "Great War", "Skirmish Bunker", "Scatter Shot", "8", "0.2", "43", "", "Bashful"},
		{"Fear", "Child of the dark", "Shadowmancer", "Dark Arbitration", "Gospel of Darkness", "9", "0", "22", "", "Impatient"}
		};
	
	public static readonly string[,] presetT = {
		//T, TEALL CONDUIT 
		{"Heat", "Shackle of flame", "Jet Mode", "Emanation Calamity", "Illusion Sword", "0", "0", "40", "", "Impatient"},
		{"Water", "Recoil of the water", "dual", "Profound Physics", "Geofrequency Marker", "1", "0.3", "22", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Smart", "Accessories of control", "Portable.System", "Dynamic Relocation", "Culmination Sequence", "2", "0.2", "40", "", "Bashful"},
		{"Cool", "Rationing of attack", "Restless mode", "Executive Sanction", "Lujo-nek", "3", "0.3", "50", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Strong", "Recoil", "Vanguard Vanish", "Gluttonous God", "Echoes from heaven", "4", "0.2", "50", "", "Impatient"},
		{"Tough", "Accessories of the tiger", "fugu 2016", "Dimensional Stability", "Mirror image Mirage", "5", "0.3", "50", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Cute", "Lucky luck", "Love Structure", "Together With...", "Field of Warping", "6", "0", "30", "", "Bashful"},
		{"Shiny", "Accessories of wind", "Cosmic Cutter", "Immeasurable Measure", "Take a Bow!", "7", "0.3", "40", "", "Bashful"}, 
		{"Lucky", "Biased superiority", "Black Spatial", "Actively Aggressive", "Supreme Master", "8", "0", "45", "", "Impatient"},
		{"Fear", "Trick of shadow", "False Idol", "Mountain's Breath", "Grave Concern", "9", "0.2", "23", "", "Bashful"}};
	public static readonly string[,] presetW = {
		//W, WOLH BODY
		{"Heat",  "barrac gamers", "rocket blast", "bridge of death", "fling back", "0", "0.2", "40", "", "Impatient"}, 
		{"Water", "living mind", "double flame", "mental breakdown", "Strength of Heart", "1", "00.3", "40", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Smart", "double hearing", "nice debugging", "error 404 not found", "collectoveractions", "2", "0.3", "35", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Cool", "host of hope", "Cross-path", "Wish of the Wall", "dream up", "3", "0.2", "40", "", "Bashful"},
		{"Strong", "RPGameOver", "TAra", "anticipation guerrilla", "Pointer to Toad", "4", "0.3", "55", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Tough", "living sword", "double code", "Power Iha stback", "", "5", "0.2", "55", "", "Bashful"},
		{"Cute", "RIP ALL DAY", "Klmn Style", "No Pink Noise", "mind crime", "6", "00.3", "40", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Shiny", "Speed of light", "high jump", "Knight in shiiny armor", "illusion", "7", "0.2", "30", "", "Bashful"}, 
		{"Lucky", "This wisdom!", "distance health", "nodding help", "eye dropper", "8", "0.3", "40", "Earth|Straght|Glad|Tough|Calm|Brave", ""},
		{"Fear", "Black soul", "Deadworld", "Night of Terror", "last breath", "9", "0", "22", "", "Impatient"}};
}
