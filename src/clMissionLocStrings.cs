/*
 * Holds the mission-screen text as static lookup tables, one array per phrase and no methods, so
 * callers pick a phrase by field and a language by index. Each array has five slots in the order
 * given by the trailing comments: EN, PT, BR, FR, then a fifth slot. That order is the only link
 * between tables, so index n selects the same language in every one of them. The fifth slot is
 * string.Empty in every string table, while the single Vector3 table fills its fifth slot with a
 * value marked FALLBACK. The interface phrases are followed by one table per mission description
 * under numbered banners, and the file ends with a table whose five slots are all string.Empty.
 */
using UnityEngine;

/// <summary>
/// A plain class whose members are all public static fields, so no instance is needed and every
/// reader shares the same arrays. None of the fields is readonly and arrays are mutable, so
/// assigning a field or an element anywhere changes what every later reader sees. To add a
/// language, insert a slot at the same position in every array, the Vector3 table included;
/// otherwise the shared index picks mismatched rows. Any index outside 0 to 4 throws
/// IndexOutOfRangeException. The PT and BR rows hold identical text in every table here, and they
/// stay identical only if both rows are edited together.
/// </summary>
public class clMissionLocStrings
{
	//======================================= MISSION INTERFACE ======================================


	public static string[] cMSTR_MISSION_COMPLETED = new string[]
	{
		"mission completed!", 																// EN
		"missão cumprida!",																	// PT
		"missão cumprida!",																	// BR
		"mission accomplie !",																// FR
		string.Empty
	}; // do not use char '&' 

	/// <summary>
	/// The text is already written in capitals for every language, including the accented Õ in the
	/// PT and BR rows. Nothing in this class converts case, so a new row must also be typed in
	/// capitals to match. The EN and FR rows are the same word, but they are still separate slots.
	/// If one of them is edited, the other stays as it is.
	/// </summary>
	public static string[] cMSTR_UPPERCASE_MISSIONS = new string[]
	{
		"MISSIONS", 																// EN
		"MISSÕES",																	// PT
		"MISSÕES",																	// BR
		"MISSIONS",																// FR
		string.Empty
	}; // do not use char '&' 


	/// <summary>
	/// A single word kept apart from the combined phrase in cMSTR_MISSION_COMPLETED. Editing one of
	/// the two tables does not change the other, so wording that should match must be edited in
	/// both. As in the other tables, the EN and FR rows share the same text but are separate slots,
	/// and the PT and BR rows both read missão.
	/// </summary>
	public static string[] cMSTR_MISSION = new string[]
	{
		"mission", 																// EN
		"missão",																	// PT
		"missão",																	// BR
		"mission",															// FR
		string.Empty
	};

	/// <summary>
	/// The second word of the split pair with cMSTR_MISSION. In French, accomplie takes the
	/// feminine form, which agrees with mission in cMSTR_MISSION and also matches the ending of
	/// cMSTR_MISSION_COMPLETED. If a language's mission word is changed to a noun of another
	/// gender, this row may need to change with it. Nothing in the code links the two tables, so
	/// the match must be kept by hand.
	/// </summary>
	public static string[] cMSTR_COMPLETED = new string[]
	{
		"completed", 																// EN
		"cumprida",																	// PT
		"cumprida",																	// BR
		"accomplie",															// FR
		string.Empty
	};
	
	/// <summary>
	/// A standalone verb. The mission tables below do not build on it: they spell out their own
	/// verbs, such as apanha, ganha or Récupère, instead of obter or obtenir. Changing this row
	/// therefore leaves every mission description unchanged. The reverse also holds, so consistent
	/// wording across the screen has to be edited table by table.
	/// </summary>
	public static string[] cMSTR_COLLECT = new string[]
	{
		"collect", 																// EN
		"obter",																	// PT
		"obter",																	// BR
		"obtenir",															// FR
		string.Empty
	};	

	/// <summary>
	/// Each language is fixed to one word form: the PT and BR rows are masculine singular and the
	/// FR row is feminine singular. No code here inflects the word, so the same form is used
	/// whatever it labels. If a different form is needed, it must be written directly into the row.
	/// </summary>
	public static string[] cMSTR_LOCKED = new string[]
	{
		"locked", 																// EN
		"bloqueado",																	// PT
		"bloqueado",																// BR
		"bloquée",															// FR
		string.Empty
	};	

	/// <summary>
	/// Paired index by index with cLVEC_MSTR_UNLOCK. The word length in each row lines up with the
	/// vector chosen for the same language: unlock has 6 letters and gets 0.08, débloquer has 9 and
	/// gets 0.07, and desbloquear has 11 and gets 0.06. Changing a word here without looking at the
	/// vector for the same slot breaks that pairing.
	/// </summary>
	public static string[] cMSTR_UNLOCK = new string[]
	{
		"unlock", 																// EN
		"desbloquear",															// PT
		"desbloquear",																// BR
		"débloquer",													// FR
		string.Empty
	};	

	/// <summary>
	/// The only non-string table, and the only one whose fifth slot holds a real value, marked
	/// FALLBACK and equal to the EN entry. In every row x and y are equal and z is 1. The values
	/// shrink as the matching cMSTR_UNLOCK word grows longer: EN 0.08, FR 0.07, PT and BR 0.06. A
	/// new language needs both a slot here and an x and y value chosen to suit its word length.
	/// </summary>
	public static Vector3[] cLVEC_MSTR_UNLOCK = new Vector3[]
	{
		new Vector3( 0.08f, 0.08f, 1f ), 																// EN
		new Vector3( 0.06f, 0.06f, 1f ),															// PT
		new Vector3( 0.06f, 0.06f, 1f ),															// BR
		new Vector3( 0.07f, 0.07f, 1f ),														// FR
		new Vector3( 0.08f, 0.08f, 1f ),														// FALLBACK
	};

	/// <summary>
	/// Every row ends on a preposition (in, em, dans) and has no placeholder or format token. This
	/// table supplies no value to follow it, so whatever comes after the phrase must be joined on
	/// outside this table. Text that needs the value placed inside the sentence cannot be written
	/// in this shape.
	/// </summary>
	public static string[] cMSTR_NEXT_MISSION_IN = new string[]
	{
		"next mission in", 																			// EN
		"próxima missão em",																		// PT
		"próxima missão em",																		// BR
		"prochaine mission dans",															// FR
		string.Empty
	};	

	/// <summary>
	/// The PT and BR rows both read saltar and the FR row reads passer. Each row is a single word
	/// like the other short interface labels, with no punctuation or placeholder. The fifth slot
	/// holds string.Empty, as in every other string table.
	/// </summary>
	public static string[] cMSTR_SKIP = new string[]
	{
		"skip", 																// EN
		"saltar",																	// PT
		"saltar",																	// BR
		"passer",															// FR
		string.Empty
	};



	//======================================= MISSION #1 ==============================================

	public static string[] cMSTR_COLLECT_20_CURRENCY = new string[]
	{
		"collect 20 gems", 																			// EN
		"apanha 20 gemas",																		// PT
		"apanha 20 gemas",																		// BR
		"obtiens 20 gemmes",															// FR
		string.Empty
	};

	//======================================= MISSION #2 ==============================================

	public static string[] cMSTR_COLLECT_8_GEMS_1_RUN = new string[]
	{
		"collect 8 gems in one run", 																			// EN
		"apanha 8 gemas numa jogada",																		// PT
		"apanha 8 gemas numa jogada",																		// BR
		"obtiens 8 gemmes en une course",															// FR
		string.Empty
	};	

	//======================================= MISSION #3 ==============================================

	public static string[] cMSTR_COLLECT_50_CURRENCY = new string[]
	{
		"collect 50 gems", 																			// EN
		"apanha 50 gemas",																		// PT
		"apanha 50 gemas",																		// BR
		"obtiens 50 gemmes",															// FR
		string.Empty
	};	

	//======================================= MISSION #4 ==============================================

	public static string[] cMSTR_SCORE_BEAT_BEST = new string[]
	{
		"beat your best score", 																			// EN
		"ultrapassa a tua melhor pontuação",																		// PT
		"ultrapassa a tua melhor pontuação",																		// BR
		"bats ton meilleur score",															// FR
		string.Empty
	};	

	//======================================= MISSION #5 ==============================================

	public static string[] cMSTR_SCORE_OVER_30_POINTS = new string[]
	{
		"score over 30 points", 																			// EN
		"pontua acima de 30 pontos",																		// PT
		"pontua acima de 30 pontos",																		// BR
		"fais plus de 30 points",															// FR
		string.Empty
	};	

	//======================================= MISSION #6 ==============================================

	public static string[] cMSTR_SCORE_OVER_50_POINTS = new string[]
	{
		"score over 50 points", 																			// EN
		"pontua acima de 50 pontos",																		// PT
		"pontua acima de 50 pontos",																		// BR
		"fais plus de 50 points",															// FR
		string.Empty
	};		

	//======================================= MISSION #7 ==============================================

	public static string[] cMSTR_SCORE_OVER_80_POINTS = new string[]
	{
		"score over 80 points", 																			// EN
		"pontua acima de 80 pontos",																		// PT
		"pontua acima de 80 pontos",																		// BR
		"fais plus de 80 points",															// FR
		string.Empty
	};	

	//======================================= MISSION #8 ==============================================

	public static string[] cMSTR_SCORE_BETWEEN_30_40 = new string[]
	{
		"score between 30 and 40 points", 																			// EN
		"pontua entre 30 e 40 pontos",																		// PT
		"pontua entre 30 e 40 pontos",																		// BR
		"fais entre 30 et 40 points",															// FR
		string.Empty
	};	

	//======================================= MISSION #9 ==============================================

	public static string[] cMSTR_SCORE_BETWEEN_60_70 = new string[]
	{
		"score between 60 and 70 points", 																			// EN
		"pontua entre 60 e 70 pontos",																		// PT
		"pontua entre 60 e 70 pontos",																		// BR
		"fais entre 60 et 70 points",															// FR
		string.Empty
	};	

	//======================================= MISSION #10 ==============================================

	public static string[] cMSTR_SCORE_25_POINTS_NIGHT_MODE = new string[]
	{
		"score 25 points in night mode", 																			// EN
		"faz 25 pontos em modo noite",																		// PT
		"faz 25 pontos em modo noite",																		// BR
		"fais 25 points en mode nuit",															// FR
		string.Empty
	};

	//======================================= MISSION #11 ==============================================

	public static string[] cMSTR_SCORE_8_POINTS_5_TIMES = new string[]
	{
		"score 8 points 5 times", 																			// EN
		"faz 8 pontos 5 vezes",																		// PT
		"faz 8 pontos 5 vezes",																		// BR
		"fais 8 points 5 fois",															// FR
		string.Empty
	};

	//======================================= MISSION #12 ==============================================

	public static string[] cMSTR_UNLOCK_1_CHAR = new string[]
	{
		"unlock 1 new ball", 																			// EN
		"desbloqueia 1 bola",																		// PT
		"desbloqueia 1 bola",																		// BR
		"débloque 1 nouvelle balle",															// FR
		string.Empty
	};

	//======================================= MISSION #13 ==============================================

	public static string[] cMSTR_UNLOCK_2_CHAR = new string[]
	{
		"unlock 2 new balls", 																			// EN
		"desbloqueia 2 bolas",																		// PT
		"desbloqueia 2 bolas",																		// BR
		"débloque 2 nouvelles balles",															// FR
		string.Empty
	};

	//======================================= MISSION #14 ==============================================

	public static string[] cMSTR_UNLOCK_3_CHAR = new string[]
	{
		"unlock 3 new balls", 																			// EN
		"desbloqueia 3 bolas",																		// PT
		"desbloqueia 3 bolas",																		// BR
		"débloque 3 nouvelles balles",															// FR
		string.Empty
	};

	//======================================= MISSION #15 ==============================================

	public static string[] cMSTR_PLAY_WITH_8_BALL = new string[]
	{
		"play with the 8 ball", 																			// EN
		"joga com a bola 8",																		// PT
		"joga com a bola 8",																		// BR
		"joue avec la balle 8",															// FR
		string.Empty
	};

	//======================================= MISSION #16 ==============================================

	public static string[] cMSTR_PLAY_WITH_RADIOACTIVE_BALL = new string[]
	{
		"play with the radioactive ball", 																			// EN
		"joga com a bola radio-activa",																		// PT
		"joga com a bola radio-activa",																		// BR
		"joue avec la balle radioactive",															// FR
		string.Empty
	};
	
	//======================================= MISSION #17 ==============================================

	public static string[] cMSTR_PLAY_WITH_HEART_BALL = new string[]
	{
		"play with the heart ball", 																			// EN
		"joga com a bola coração",																		// PT
		"joga com a bola coração",																		// BR
		"joue avec la balle coeur",															// FR
		string.Empty
	};		

	//======================================= MISSION #18 ==============================================

	public static string[] cMSTR_PLAY_SPECIAL_BALL_4_TIMES = new string[]
	{
		"play 4 times with a special ball", 																			// EN
		"joga 4 vezes com uma bola especial",																		// PT
		"joga 4 vezes com uma bola especial",																		// BR
		"joue 4 fois avec une balle spéciale",															// FR
		string.Empty
	};	

	//======================================= MISSION #19 ==============================================

	public static string[] cMSTR_PLAY_SPECIAL_BALL_NIGHT_MODE = new string[]
	{
		"play with a special ball in night mode", 																			// EN
		"joga com uma bola especial à noite",																		// PT
		"joga com uma bola especial à noite",																		// BR
		"joue avec une balle spéciale en mode nuit",															// FR
		string.Empty
	};

	//======================================= MISSION #20 ==============================================


	public static string[] cMSTR_JUMP_15_TIMES_ONE_RUN = new string[]
	{
		"15 jumps in one run", 																			// EN
		"15 saltos numa jogada",																		// PT
		"15 saltos numa jogada",																		// BR
		"fais 15 sauts en une course",															// FR
		string.Empty
	};


	//======================================= MISSION #21 ==============================================


	public static string[] cMSTR_JUMP_50_TIMES_ONE_RUN = new string[]
	{
		"50 jumps in one run", 																			// EN
		"50 saltos numa jogada",																		// PT
		"50 saltos numa jogada",																		// BR
		"fais 50 sauts en une course",															// FR
		string.Empty
	};	


	//======================================= MISSION #22 ==============================================


	public static string[] cMSTR_JUMP_100_TIMES = new string[]
	{
		"100 jumps", 																			// EN
		"100 saltos",																		// PT
		"100 saltos",																		// BR
		"fais 100 sauts",															// FR
		string.Empty
	};

	//======================================= MISSION #23 ==============================================

	public static string[] cMSTR_BREAK_15_OBSTACLES = new string[]
	{
		"break 15 obstacles", 																			// EN
		"quebra 15 obstáculos",																		// PT
		"quebra 15 obstáculos",																		// BR
		"casse 15 obstacles",															// FR
		string.Empty
	};

	//======================================= MISSION #24 ==============================================

	public static string[] cMSTR_BREAK_5_OBSTACLES_NIGHT_MODE = new string[]
	{
		"break 5 obstacles in night mode", 																			// EN
		"quebra 5 obstáculos à noite",																		// PT
		"quebra 5 obstáculos à noite",																		// BR
		"casse 5 obstacles en mode nuit",															// FR
		string.Empty
	};	

	//======================================= MISSION #25 ==============================================

	public static string[] cMSTR_BREAK_5_OBSTACLES_ONE_RUN = new string[]
	{
		"break 5 obstacles in one run", 																			// EN
		"quebra 5 obstaculos numa jogada",																		// PT
		"quebra 5 obstaculos numa jogada",																		// BR
		"casse 5 obstacles en une course",															// FR
		string.Empty
	};	

	//======================================= MISSION #26 ==============================================

	public static string[] cMSTR_HEADSTART = new string[]
	{
		"headstart", 																			// EN
		"avanço",															// PT
		"avanço",															// BR
		"boost de départ",															// FR
		string.Empty
	};	

	//======================================= MISSION #27 ==============================================

	public static string[] cMSTR_HEADSTART_5_TIMES = new string[]
	{
		"headstart 5 times", 																			// EN
		"avanço 5 vezes",															// PT
		"avanço 5 vezes",														// BR
		"fais 5 boosts de départ",														// FR
		string.Empty
	};	

	//======================================= MISSION #28 ==============================================

	public static string[] cMSTR_SHARE_SCORE = new string[]
	{
		"share your score", 																			// EN
		"partilha a tua pontuação",															// PT
		"partilha a tua pontuação",															// BR
		"partage ton score",														// FR
		string.Empty
	};

	//======================================= MISSION #29 ==============================================

	public static string[] cMSTR_SHARE_CHARACTER = new string[]
	{
		"share an unlocked ball", 																			// EN
		"partilha uma bola desbloqueada",															// PT
		"partilha uma bola desbloqueada",															// BR
		"partage une balle débloquée",														// FR
		string.Empty
	};

	//======================================= MISSION #30 ==============================================

	public static string[] cMSTR_PLAY_5_TIMES = new string[]
	{
		"play 5 times", 																			// EN
		"joga 5 vezes",															// PT
		"joga 5 vezes",														// BR
		"joue 5 fois",														// FR
		string.Empty
	};

	//======================================= MISSION #31 ==============================================

	public static string[] cMSTR_PLAY_10_TIMES = new string[]
	{
		"play 10 times", 																			// EN
		"joga 10 vezes",									// PT
		"joga 10 vezes",									// BR
		"joue 10 fois",							// FR
		string.Empty
	};

	//======================================= MISSION #32 ==============================================

	public static string[] cMSTR_PLAY_15_TIMES = new string[]
	{
		"play 15 times", 																			// EN
		"joga 15 vezes",									// PT
		"joga 15 vezes",									// BR
		"joue 15 fois",						// FR
		string.Empty
	};


	//======================================= MISSION #33 ==============================================

	public static string[] cMSTR_PLAY_5_TIMES_NIGHT_MODE = new string[]
	{
		"play 5 times in night mode", 																			// EN
		"joga 5 vezes à noite",									// PT
		"joga 5 vezes à noite",									// BR
		"joue 5 fois en mode nuit",						// FR
		string.Empty
	};


	//======================================= MISSION #34 ==============================================

	public static string[] cMSTR_COLLECT_3_GIFTS = new string[]
	{
		"collect 3 gifts", 																			// EN
		"ganha 3 prendas", 																			// PT
		"ganha 3 prendas", 																			// BR
		"Récupère 3 cadeaux", 																			// FR
		string.Empty
	};


	//======================================= MISSION #35 ==============================================

	public static string[] cMSTR_COLLECT_4_GIFTS = new string[]
	{
		"collect 4 gifts", 																			// EN
		"ganha 4 prendas", 																			// PT
		"ganha 4 prendas", 																			// BR
		"Récupère 4 cadeaux", 																			// FR
		string.Empty
	};


	//======================================= MISSION #36 ==============================================

	public static string[] cMSTR_COLLECT_5_GIFTS = new string[]
	{
		"collect 5 gifts", 																			// EN
		"ganha 5 prendas", 																			// PT
		"ganha 5 prendas", 																			// BR
		"Récupère 5 cadeaux", 																			// FR
		string.Empty
	};


	//======================================= MISSION #37 ==============================================

	public static string[] cMSTR_COLLECT_1_SPEED_BURST = new string[]
	{
		"collect 1 speed burst", 																			// EN
		"apanha 1 turbo", 																			// PT
		"apanha 1 turbo", 																			// BR
		"Récupère 1 boost de vitesse", 																			// FR
		string.Empty
	};


	//======================================= MISSION #38 ==============================================

	public static string[] cMSTR_COLLECT_2_SPEED_BURST = new string[]
	{
		"collect 2 speed bursts", 																			// EN
		"apanha 2 turbos", 																			// PT
		"apanha 2 turbos", 																			// BR
		"Récupère 2 boosts de vitesse", 																			// FR
		string.Empty
	};


	//======================================= MISSION #39 ==============================================

	public static string[] cMSTR_COLLECT_4_SPEED_BURST = new string[]
	{
		"collect 4 speed bursts", 																			// EN
		"apanha 4 turbos", 																			// PT
		"apanha 4 turbos", 																			// BR
		"Récupère 4 boosts de vitesse", 																			// FR
		string.Empty
	};

	//======================================= MISSION #40 ==============================================

	public static string[] cMSTR_REVIVE_1_TIME = new string[]
	{
		"revive one time", 																			// EN
		"revive 1 vez", 																			// PT
		"revive 1 vez", 																			// BR
		"Revis une fois", 																			// FR
		string.Empty
	};


	//======================================= MISSION #41 ==============================================

	public static string[] cMSTR_REVIVE_2_TIMES = new string[]
	{
		"revive 2 times", 																			// EN
		"revive 2 vezes", 																			// PT
		"revive 2 vezes", 																			// BR
		"Revis 2 fois", 																			// FR
		string.Empty
	};


	//======================================= MISSION #42 ==============================================

	public static string[] cMSTR_PLAY_ONE_SPINNER_ROUND = new string[]
	{
		"play one spinner game", 																			// EN
		"joga uma roleta", 																			// PT
		"joga uma roleta", 																			// BR
		"Tourne une roue", 																			// FR
		string.Empty
	};


	//======================================= MISSION #43 ==============================================

	public static string[] cMSTR_PLAY_2_SPINNER_ROUND = new string[]
	{
		"play 2 spinner games", 																			// EN
		"joga 2 roletas", 																			// PT
		"joga 2 roletas", 																			// BR
		"Tourne 2 roues", 																			// FR
		string.Empty
	};


	//======================================= MISSION #44 ==============================================

	public static string[] cMSTR_PLAY_3_SPINNER_ROUND = new string[]
	{
		"play 3 spinner games", 																			// EN
		"joga 3 roletas", 																			// PT
		"joga 3 roletas", 																			// BR
		"Tourne 3 roues", 																			// FR
		string.Empty
	};

	//======================================= MISSION #XX ==============================================

	public static string[] cMSTR_XXX = new string[]
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

}
