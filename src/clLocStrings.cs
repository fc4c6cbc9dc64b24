/*
 * Holds the game's on-screen and share text as public static arrays, one array per piece of text,
 * with one entry per language slot. Every text array has five entries in the slot order of
 * cLST_COUNTRY, and the fifth slot is an empty string in each of them. Some texts have a companion
 * Vector3 array with the same five slots, holding per-language x and y values beside the string.
 * An entry is read by slot index, so one slot has to be used across all arrays read together, and
 * adding a language means appending an entry to every array so the lengths stay equal.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour with no methods or instance fields, so it works only as a holder for the static
/// tables. Static fields belong to the type, not to a component instance, so Unity does not
/// serialize them or show them in the inspector. Any code that writes to an array element changes
/// the text seen by every later reader.
/// </summary>
public class clLocStrings : MonoBehaviour {

	/// <summary>
	/// Slot codes in index order. A code's position here is the index to use in every other array:
	/// for example "fr" is at index 3, so the French button label is cLST_SUB_OPTIONS_SOUND[3],
	/// "sons". "pt" and "br" are separate slots, so the two Portuguese variants can differ, as in
	/// cLST_SUB_MAIN_TAP_TO where slot 1 reads "toca" and slot 2 reads "toque".
	/// </summary>
	public static string[] cLST_COUNTRY = {

		"en",	//eng
		"pt",	//port
		"br",	
		"fr",	//fr
		"cn"	//china

	};

	/// <summary>
	/// A share-message suffix: each non-empty entry begins with a space and contains no score, so
	/// it reads correctly only after a prefix and a number. It carries the hashtag and store link.
	/// The pt and br entries are identical.
	/// </summary>
	public static string[] cLST_SHARE_ON_GAME_NAME = {
		
		" in #BendyRoad ! Can You Beat Me?! market://details?id=com.telbetor.bendyroad",	//eng
		" Pontos no #BendyRoad ! Fazes Melhor?! market://details?id=com.telbetor.bendyroad", //port
		" Pontos no #BendyRoad ! Fazes Melhor?! market://details?id=com.telbetor.bendyroad", //br
		" dans #BendyRoad ! Pouvez-Vous Me Battre? market://details?id=com.telbetor.bendyroad", //fr		
		""	//china	
	};

	/// <summary>
	/// The prefix matching the suffix above. Each non-empty entry ends with a space, and the
	/// English one ends with two. Followed by a score of 42 and the English suffix, the result
	/// reads "I Just Scored  42 in #BendyRoad ! ...".
	/// </summary>
	public static string[] cLST_SHARE_I_JUST_SCORED = { "I Just Scored  " , "Fiz " , "Fiz " , "J'ai marqué " , ""} ;
	/// <summary>
	/// A complete share message that needs no prefix or number, unlike the score fragments above.
	/// It keeps the store link on a single line with no line breaks.
	/// </summary>
	public static string[] cLST_SHARE_CHECK_MY_UNLOCK = { "Check out what I've unlocked in #BendyRoad market://details?id=com.telbetor.bendyroad" , "Olha o que desbloqueei no #BendyRoad market://details?id=com.telbetor.bendyroad", "Olha o que desbloqueei no #BendyRoad market://details?id=com.telbetor.bendyroad", "Regardez ce que j'ai débloqué dans #BendyRoad market://details?id=com.telbetor.bendyroad", "" };
	/// <summary>
	/// On-screen version of the unlock message: it has no link, and "\n" splits it over two lines.
	/// The pt and br entries differ in one word.
	/// </summary>
	public static string[] cLST_CHAR_SHARE_CHECK_JUST_UNLOCKED = { "Check out\nwhat I've just unlocked" , "Olha o\nque desbloqueei", "Olhe o\nque desbloqueei", "Regardez ce que\nj'ai débloqué", "" };

	public static string[] cLST_SUB_OPTIONS_SETTINGS_TITLE = { "settings" , "definições", "definições", "réglages", ""};
	public static string[] cLST_SUB_OPTIONS_BTN_SOUND = { "sound" , "som" , "som" , "sons" , ""};
	/// <summary>
	/// "\n" puts the label on two lines in the four filled slots.
	/// </summary>
	public static string[] cLST_SUB_OPTIONS_BTN_RESTORE_PURCHASES = { "restore\npurchases" , "recuperar\ncompras" , "recuperar\ncompras" , "restaurer\nachats" , ""};

	/// <summary>
	/// The French text is the longest of the four filled entries, and its companion vector below
	/// has the smallest values.
	/// </summary>
	public static string[] cLST_SUB_OPTIONS_GET_GEMS = { "get gems" , "ganhar gemas" , "ganhe gemas" , "obtenirs des gemmes" , ""};
	/// <summary>
	/// Same slot order as the string above: English uses (0.055, 0.055), French (0.037, 0.045), and
	/// the fifth slot repeats the English values. The x and y values differ in the pt, br and
	/// French slots. The z value is 1.
	/// </summary>
	public static Vector3[] cLVEC_SUB_OPTIONS_GET_GEMS = { new Vector3( 0.055f , 0.055f , 1 ) , new Vector3( 0.047f , 0.048f , 1 ) ,  new Vector3( 0.047f , 0.048f , 1 ) , new Vector3( 0.037f , 0.045f , 1 ) , new Vector3( 0.055f , 0.055f , 1 ) };

	public static string[] cLST_SUB_OPTIONS_FREE = { "free" , "grátis" , "grátis" , "gratuit" , ""};
	/// <summary>
	/// The slots differ here: pt says "sem pub", br "sem ads", French "stop pubs".
	/// </summary>
	public static string[] cLST_SUB_OPTIONS_NO_ADS = { "no ads" , "sem pub" , "sem ads" , "stop pubs" , ""};
	public static string[] cLST_SUB_OPTIONS_DOUBLE_COINS = { "double gems" , "dobro das gemas" , "dobro das gemas" , "double gemmes" , ""};
	/// <summary>
	/// Paired with cLST_SUB_OPTIONS_DOUBLE_COINS. The three non-English slots share (0.045, 0.05),
	/// and the fifth slot repeats English.
	/// </summary>
	public static Vector3[] cLVEC_SUB_OPTIONS_DOUBLE_COINS = { new Vector3( 0.05f , 0.05f , 1 ) , new Vector3( 0.045f , 0.05f , 1 ) ,  new Vector3( 0.045f , 0.05f , 1 ) , new Vector3( 0.045f , 0.05f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) };


	public static string[] cLST_SUB_SHOP_SHARE = { "share" , "partilhar" , "partilhar" , "partager" , ""};
	/// <summary>
	/// The three shop category labels follow the same slot order. Each label is a separate array,
	/// so a category's text can change without touching the others.
	/// </summary>
	public static string[] cLST_SUB_SHOP_CATEGORY_REGULAR = { "regular" , "normal" , "normal" , "normales" , ""};
	public static string[] cLST_SUB_SHOP_CATEGORY_SPECIAL = { "special" , "especial" , "especial" , "speciales" , ""};
	public static string[] cLST_SUB_SHOP_CATEGORY_ULTIMATE = { "ultimate" , "super" , "super" , "ultimes" , ""};

	/// <summary>
	/// The social button labels all use "\n" so the network name sits on a second line.
	/// </summary>
	public static string[] cLST_SUB_SHOP_LIKE_ON_FACEBOOK = { "like\non facebook" , "gostar\nno facebook" , "gostar\nno facebook" , "aime\nsur facebook" , ""};
	public static string[] cLST_SUB_SHOP_FOLLOW_ON_INSTAGRAM = { "follow\non instagram" , "seguir\nno instagram" , "seguir\nno instagram" , "suivre\nsur instagram" , ""};
	public static string[] cLST_SUB_SHOP_FOLLOW_ON_TWITTER = { "follow\non twitter" , "seguir\nno twitter" , "seguir\nno twitter" , "suivre\nsur twitter" , ""};


	public static string[] cLST_CARD_GIFT_FREE_GIFT = { "free gift" , "prenda" , "prenda" , "cadeau gratuit" , ""};
	/// <summary>
	/// Only the French slot differs here, at 0.05 against 0.055 for the rest.
	/// </summary>
	public static Vector3[] cLVEC_LST_CARD_GIFT_FREE_GIFT = { new Vector3( 0.055f , 0.055f , 1 ) , new Vector3( 0.055f , 0.055f , 1 ) ,  new Vector3( 0.055f , 0.055f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) , new Vector3( 0.055f , 0.055f , 1 ) };
	public static string[] cLST_CARD_GIFT_GET_NOW = { "get now" , "obter" , "obter" , "obtenir maintenant" , ""};
	/// <summary>
	/// The French entry "obtenir maintenant" is the longest of the filled slots and has the
	/// smallest values, 0.035.
	/// </summary>
	public static Vector3[] cLVEC_LST_CARD_GIFT_GET_NOW = { new Vector3( 0.04f , 0.04f , 1 ) , new Vector3( 0.04f , 0.04f , 1 ) ,  new Vector3( 0.04f , 0.04f , 1 ) , new Vector3( 0.035f , 0.035f , 1 ) , new Vector3( 0.04f , 0.04f , 1 ) };


	/// <summary>
	/// Has no companion vector array, unlike the special-ball label below.
	/// </summary>
	public static string[] cLST_CARD_UNLOCK_GET_REGULAR_BALL = { "get regular ball" , "bola normal" , "bola normal" , "balle normale" , ""};
	public static string[] cLST_CARD_UNLOCK_GET_SPECIAL_BALL = { "get special ball" , "bola especial" , "bola especial" , "balle spéciale" , ""};
	/// <summary>
	/// Paired with cLST_CARD_UNLOCK_GET_SPECIAL_BALL. Here the fifth slot uses 0.05 rather than
	/// repeating the English 0.045.
	/// </summary>
	public static Vector3[] cLVEC_LST_CARD_UNLOCK_GET_SPECIAL_BALL = { new Vector3( 0.045f , 0.045f , 1 ) , new Vector3( 0.04f , 0.045f , 1 ) ,  new Vector3( 0.04f , 0.045f , 1 ) , new Vector3( 0.04f , 0.044f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) };

	/// <summary>
	/// The night and bright labels are separate arrays, one per mode.
	/// </summary>
	public static string[] cLST_CARD_NIGHT_MODE = { "night mode" , "modo noite" , "modo noite" , "mode nuit" , ""};
	public static string[] cLST_CARD_BRIGHT = { "bright mode" , "modo dia" , "modo dia" , "mode jour" , ""};

	public static string[] cLST_CARD_RATE_PLEASE_RATE = { "please rate!" , "ajuda-nos!" , "ajuda-nos!" , "notez le jeu!" , ""};

	public static string[] cLST_CARD_SHARE_POPUP_SHARE_FAILED = { "share failed" , "falha na partilha" , "falha na partilha" , "partage échoué" , ""};
	/// <summary>
	/// Two-line status text. "\n" separates the processing line from the wait line in every filled
	/// slot.
	/// </summary>
	public static string[] cLST_CARD_SHARE_GIF_UPLOAD_POPUP_PROCESSING_PLEASE_WAIT = { "processing...\nplease wait..." , "a processar...\npor favor aguarde" , "a processar...\npor favor aguarde" , "en traitement...\nmerci de patienter" , ""};
	public static string[] cLST_CARD_SHARE_GIF_SELECT_POPUP_SHARE_AND_EARN = { "share and earn" , "partilha e ganha" , "partilha e ganha" , "partage et obtiens" , ""};
	public static string[] cLST_CARD_SHARE_GIF_SELECT_POPUP_SHARE_ON = { "share on" , "partilha em" , "partilha em" , "partage sur" , ""};
	public static string[] cLST_CARD_SHARE_BTN_SIMPLE_SHARE = { "share" , "partilha" , "partilha" , "partage" , ""};
	/// <summary>
	/// The name is used as it stands, with "EARD".
	/// </summary>
	public static string[] cLST_CARD_SHARE_BTN_SHARE_AND_EARD = { "share & earn" , "partilha & ganha" , "partilha & ganha" , "partage & obtiens" , ""};
	/// <summary>
	/// Paired with cLST_CARD_SHARE_BTN_SHARE_AND_EARD. English and the fifth slot use 0.05, and the
	/// other three use (0.04, 0.045).
	/// </summary>
	public static Vector3[] cLVEC_LST_CARD_SHARE_BTN_SHARE_AND_EARD = { new Vector3( 0.05f , 0.05f , 1 ) , new Vector3( 0.04f , 0.045f , 1 ) ,  new Vector3( 0.04f , 0.045f , 1 ) , new Vector3( 0.04f , 0.045f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) };
	/// <summary>
	/// Same text as cLST_SUB_OPTIONS_FREE and cLST_SUB_GAME_OVER_FREE, but kept as its own array,
	/// so editing one leaves the others unchanged.
	/// </summary>
	public static string[] cLST_CARD_SHARE_BTN_SHARE_FREE = { "free" , "grátis" , "grátis" , "gratuit" , ""};


	/// <summary>
	/// The multiplier is written into each string, with one array per level from x1 to x3, instead
	/// of a number added at runtime.
	/// </summary>
	public static string[] cLST_BALL_POWER_HEADSTART_1 = { "headstart\nx1" , "avanço\nx1" , "avanço\nx1" , "boost de départ\nx1" , ""};
	public static string[] cLST_BALL_POWER_HEADSTART_2 = { "headstart\nx2" , "avanço\nx2" , "avanço\nx2" , "boost de départ\nx2" , ""};
	public static string[] cLST_BALL_POWER_HEADSTART_3 = { "headstart\nx3" , "avanço\nx3" , "avanço\nx3" , "boost de départ\nx3" , ""};

	/// <summary>
	/// Jump-point multipliers follow the same one-array-per-level pattern, here x2 and x3 only.
	/// </summary>
	public static string[] cLST_BALL_POWER_JUMP_POINTS_X2 = { "jump points\nx2" , "pontos de salto\nx2" , "pontos de salto\nx2" , "points de saut\nx2" , ""};
	public static string[] cLST_BALL_POWER_JUMP_POINTS_X3 = { "jump points\nx3" , "pontos de salto\nx3" , "pontos de salto\nx3" , "points de saut\nx3" , ""};

	/// <summary>
	/// The sky colour labels break onto two lines only in English, and every other filled slot is a
	/// single line.
	/// </summary>
	public static string[] cLST_BALL_POWER_CAM_COLOR_RED = { "red\nsky" , "céu vermelho" , "céu vermelho" , "ciel rouge" , ""};
	public static string[] cLST_BALL_POWER_CAM_COLOR_PURPLE = { "purple\nsky" , "céu roxo" , "céu roxo" , "ciel violet" , ""};
	public static string[] cLST_BALL_POWER_CAM_COLOR_GREEN = { "green\nsky" , "céu verde" , "céu verde" , "ciel vert" , ""};
	public static string[] cLST_BALL_POWER_CAM_COLOR_BLUE = { "blue\nsky" , "céu azul" , "céu azul" , "ciel bleu" , ""};
	public static string[] cLST_BALL_POWER_CAM_COLOR_YELLOW = { "yellow\nsky" , "céu amarelo" , "céu amarelo" , "ciel jaune" , ""};
	public static string[] cLST_BALL_POWER_CAM_COLOR_PINK = { "pink\nsky" , "céu rosa" , "céu rosa" , "ciel rose" , ""};
	public static string[] cLST_BALL_POWER_COLOR_CYCLE = { "fast\ncolor cycle" , "ciclo de\ncores rápido" , "ciclo de\ncores rápido" , "cycle\ncouleur rapide" , ""};
	/// <summary>
	/// The French entry uses two "\n" breaks' worth of layout, splitting the phrase across two
	/// lines. The other non-English slots stay on one line.
	/// </summary>
	public static string[] cLST_BALL_POWER_DOUBLE_SPEED_BURST = { "speed\nburst x2" , "turbo  x2" , "turbo x2" , "boost de\nvitesse x2" , ""};

	public static string[] cLST_BALL_POWER_FAST_BALL = { "fast\nball" , "bola rápida" , "bola rápida" , "balle rapide" , ""};
	public static string[] cLST_BALL_POWER_SLOW_BALL = { "slow\nball" , "bola lenta" , "bola lenta" , "balle lente" , ""};
	/// <summary>
	/// All four filled slots put the multiplier on its own line.
	/// </summary>
	public static string[] cLST_BALL_POWER_GEMS_X2 = { "gems\nx2" , "gemas\nx2" , "gemas\nx2" , "gemmes\nx2" , ""};


	/// <summary>
	/// The pt and br slots differ, "pausa" against "pausado".
	/// </summary>
	public static string[] cLST_SUB_PAUSE_TITLE = { "paused" , "pausa" , "pausado" , "pause" , ""};

	/// <summary>
	/// The pt and br slots keep the English "game over".
	/// </summary>
	public static string[] cLST_SUB_GAME_OVER_TITLE = { "game over" , "game over" , "game over" , "fin de la partie" , ""};
	public static string[] cLST_SUB_GAME_OVER_FREE = { "free" , "grátis" , "grátis" , "gratuit" , ""};
	public static string[] cLST_SUB_GAME_OVER_DESC_SCORE = { "score" , "pontuação" , "pontuação" , "score" , ""};
	public static string[] cLST_SUB_GAME_OVER_DESC_BEST = { "best" , "o melhor" , "o melhor" , "meilleur" , ""};
	/// <summary>
	/// Paired with cLST_SUB_GAME_OVER_DESC_BEST. pt and br use (0.038, 0.04), below the English
	/// 0.05 for their longer "o melhor".
	/// </summary>
	public static Vector3[] cLVEC_LST_SUB_GAME_OVER_DESC_BEST = { new Vector3( 0.05f , 0.05f , 1 ) , new Vector3( 0.038f , 0.04f , 1 ) ,  new Vector3( 0.038f , 0.04f , 1 ) , new Vector3( 0.04f , 0.045f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) };
	public static string[] cLST_SUB_GAME_OVER_NEW_BEST = { "new\nbest" , "novo\nmelhor" , "novo\nmelhor" , "nouveau\nmeilleur" , ""};
	/// <summary>
	/// Paired with cLST_SUB_GAME_OVER_NEW_BEST. French has the smallest values, (0.035, 0.038), for
	/// "nouveau\nmeilleur".
	/// </summary>
	public static Vector3[] cLVEC_LST_SUB_GAME_OVER_NEW_BEST = { new Vector3( 0.05f , 0.055f , 1 ) , new Vector3( 0.04f , 0.045f , 1 ) ,  new Vector3( 0.04f , 0.045f , 1 ) , new Vector3( 0.035f , 0.038f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) };

	
	/// <summary>
	/// English stays on one line, while the other filled slots split the phrase with "\n".
	/// </summary>
	public static string[] cLST_SUB_MAIN_TAP_TO = { "tap to" , "toca\npara" , "toque\npara" , "tape\npour" , ""};



	public static string[] cLST_SUB_MAIN_BTN_NO_ADS = { "no\nads" , "sem\npub" , "sem\npub" , "sans\npubs" , ""};
	/// <summary>
	/// All five entries are (0.69, 0.69, 1). The array still has one entry per slot, so it can be
	/// indexed the same way as the others.
	/// </summary>
	public static Vector3[] cLVEC_SUB_MAIN_BTN_NO_ADS_TXT = { new Vector3( 0.69f , 0.69f , 1 ) , new Vector3( 0.69f , 0.69f , 1 ) ,  new Vector3( 0.69f , 0.69f , 1 ) , new Vector3( 0.69f , 0.69f , 1 ) , new Vector3( 0.69f , 0.69f , 1 ) };


	/// <summary>
	/// The remaining count is not part of the string, so this text describes a number shown
	/// elsewhere.
	/// </summary>
	public static string[] cLST_POPUP_MSG_JUMP_POINTS_LEFT_TO_UNLOCK = { "jump points\nleft to unlock!" , "pontos de salto\naté desbloquear" , "pontos de salto\naté desbloquear" , "points de saut\nrestant pour débloquer" , ""};
	/// <summary>
	/// The line count varies by slot: English has three lines, pt and br have four, and French has
	/// four lines.
	/// </summary>
	public static string[] cLST_POPUP_MSG_JUMP_OBSTACLES_TO_EARN_POINTS = { "jump over obstacles\nto earn points and\nunlock special balls!" , "salta obstáculos para\nganhar pontos e\ndesbloquear\nbolas especiais" , "salta obstáculos para\nganhar pontos e\ndesbloquear\nbolas especiais" , "saute au dessus des\nobstacles pour gagner\ndes points et débloquer\ndes balles spéciales !" , ""};

	public static string[] cLST_POPUP_MSG_SHOP_NOT_ENOUGH_GEMS = { "not enough gems!" , "gemas insuficientes!" , "gemas insuficientes!" , "pas assez de gemmes !" , ""};
	/// <summary>
	/// Multi-line hint with three lines in English and in French.
	/// </summary>
	public static string[] cLST_POPUP_MSG_KEEP_PLAYING_TO_GET_GEMS = { "keep playing to\ncollect some more\ngems and try again!" , "continua a jogar\npara ganhar gemas e\ntenta novamente!" , "continua a jogar\npara ganhar gemas e\ntenta novamente!" , "continue à jouer\npour en collecter\net essaye encore !" , ""};

	public static string[] cLST_POPUP_NEW_BALL_UNLOCKED = { "new ball\nunlocked!" , "bola\ndesbloqueada!" , "bola\ndesbloqueada!" , "nouvelle balle\ndébloquée !" , ""};
	/// <summary>
	/// The two Portuguese slots use 0.07, and English, French and the fifth slot use 0.08.
	/// </summary>
	public static Vector3[] cLVEC_LST_POPUP_NEW_BALL_UNLOCKED = { new Vector3( 0.08f , 0.08f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) ,  new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.08f , 0.08f , 1 ) , new Vector3( 0.08f , 0.08f , 1 ) };
	public static string[] cLST_POPUP_NEW_BALL_UNLOCKED_SHARE_BTN = { "share" , "partilhar" , "partilhar" , "partage" , ""};

	/// <summary>
	/// A question prompt. The answer labels follow in cLST_POPUP_TRY_NEW_BALL_YES and
	/// cLST_POPUP_TRY_NEW_BALL_KEEP.
	/// </summary>
	public static string[] cLST_POPUP_TRY_NEW_BALL_ASK = { "try a\nnew ball?" , "experimentar\nesta bola?" , "experimentar\nesta bola?" , "essayer une\nnouvelle balle ?" , ""};
	public static Vector3[] cLVEC_LST_POPUP_TRY_NEW_BALL_ASK = { new Vector3( 0.08f , 0.08f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) ,  new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.08f , 0.08f , 1 ) };
	public static string[] cLST_POPUP_TRY_NEW_BALL_YES = { "yes !" , "sim!" , "sim!" , "oui !" , ""};
	/// <summary>
	/// The name says KEEP, but the text asks whether to unlock the ball now.
	/// </summary>
	public static string[] cLST_POPUP_TRY_NEW_BALL_KEEP = { "unlock this\nball now?" , "desbloquear\nagora?" , "desbloquear\nagora?" , "débloquer\ncette balle ?" , ""};
	public static string[] cLST_POPUP_TRY_NEW_BALL_UNLOCK = { "unlock" , "desbloquear" , "desbloquear" , "débloquer" , ""};
	/// <summary>
	/// Paired with cLST_POPUP_TRY_NEW_BALL_UNLOCK. pt and br use 0.055 for the longer
	/// "desbloquear", against 0.07 for English.
	/// </summary>
	public static Vector3[] cLVEC_LST_POPUP_TRY_NEW_BALL_UNLOCK = { new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.055f , 0.055f , 1 ) ,  new Vector3( 0.055f , 0.055f , 1 ) , new Vector3( 0.06f , 0.06f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) };
	/// <summary>
	/// Its pt and br text says "nova bola", unlike the otherwise similar
	/// cLST_POPUP_NEW_BALL_UNLOCKED, which drops the word "nova".
	/// </summary>
	public static string[] cLST_POPUP_TRY_NEW_BALL_NEW_BALL_UNLOCKED = { "new ball\nunlocked!" , "nova bola\ndesbloqueada!" , "nova bola\ndesbloqueada!" , "nouvelle balle\ndébloquée !" , ""};
	public static Vector3[] cLVEC_LST_POPUP_TRY_NEW_BALL_NEW_BALL_UNLOCKED = { new Vector3( 0.08f , 0.08f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) ,  new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.08f , 0.08f , 1 ) };


	public static string[] cLST_POPUP_TITLE_TUTORIAL = { "tutorial" , "tutorial" , "tutorial" , "tutoriel" , ""};

	/// <summary>
	/// Identical in the four filled slots, yet kept per slot so it is indexed like every other
	/// text.
	/// </summary>
	public static string[] cLST_POPUP_BTN_OK = { "ok" , "ok" , "ok" , "ok" , ""};

	public static string[] cLST_POPUP_TITLE_PLEASE_WAIT = { "please wait" , "espera por favor" , "espere por favor" , "merci de patienter" , ""};
	/// <summary>
	/// The br entry has a space before its "\n", and the pt entry does not.
	/// </summary>
	public static string[] cLST_POPUP_MSG_CONNECTING_TO_THE_STORE = { "connecting to\nthe store..." , "ligando-se\nà loja..." , "ligando-se \nà loja..." , "connection\nau store..." , ""};

	public static string[] cLST_POPUP_TITLE_FREE_STARS = { "free gems" , "gemas grátis" , "gemas grátis" , "gemmes gratuites" , ""};
	public static string[] cLST_POPUP_MSG_PLEASE_WAIT = { "please wait..." , "espera por favor" , "espere por favor" , "merci de patienter" , ""};
	public static string[] cLST_POPUP_TITLE_CONGRATULATIONS = { "congratulations!" , "parabéns" , "parabéns" , "félicitations !" , ""};
	/// <summary>
	/// The pt and br slots use different verb forms, "recebeste" and "recebeu".
	/// </summary>
	public static string[] cLST_POPUP_MSG_YOU_EARNED = { "you got" , "recebeste" , "recebeu" , "vous avez gagné" , ""};
	/// <summary>
	/// French drops to 0.045 from 0.07 for "vous avez gagné", the longest filled entry.
	/// </summary>
	public static Vector3[] cLVEC_LST_POPUP_MSG_YOU_EARNED = { new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) ,  new Vector3( 0.07f , 0.07f , 1 ) , new Vector3( 0.045f , 0.045f , 1 ) , new Vector3( 0.07f , 0.07f , 1 ) };
	public static string[] cLST_POPUP_MSG_BTN_ONE_MORE_GIFT = { "one more\ngift" , "mais uma\nprenda?" , "mais uma\nprenda?" , "un cadeau\nde plus" , ""};
	public static string[] cLST_POPUP_TITLE_OOPS = { "oops!" , "oops!" , "oops!" , "oups !" , ""};
	public static string[] cLST_POPUP_MSG_NO_INTERNET = { "no internet?" , "sem internet?" , "sem internet?" , "pas d'internet ?" , ""};
	/// <summary>
	/// Line breaks differ by slot: English uses two lines, pt and br use three, and French uses
	/// one.
	/// </summary>
	public static string[] cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER = { "please try\nagain later..." , "por favor\ntenta mais\ntarde..." , "por favor\ntente mais\ntarde..." , "essayez plus tard..." , ""};

	public static string[] cLST_POPUP_TITLE_ERROR = { "error" , "erro" , "erro" , "erreur" , ""};
	public static string[] cLST_POPUP_MSG_TRANSACTION_FAILED = { "transaction\nfailed!" , "a compra falhou!" , "a compra falhou!" , "achat\néchouée !" , ""};

	public static string[] cLST_POPUP_TITLE_ALERT = { "alert" , "alerta" , "alerta" , "alerte" , ""};
	/// <summary>
	/// The English entry has a space before "\n".
	/// </summary>
	public static string[] cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED = { "transactions \nrestored!" , "as compras foram\nrecuperadas!" , "as compras foram\nrecuperadas!" , "achat\nrestauré !" , ""};

	public static string[] cLST_POPUP_TITLE_NOT_ENOUGH_STARS = { "not enough orbs!" , "estrelas\ninsuficientes!" , "estrelas\ninsuficientes!" , "pas assez\nd'gemmes !" , ""};
	/// <summary>
	/// The French entry spreads over three lines, and the others use two.
	/// </summary>
	public static string[] cLST_POPUP_MSG_COLLECT_SOME_MORE_START_TRY_AGAIN = { "collect some more gems\nand try again!" , "apanha mais gemas\ne tenta novamente!" , "pegue mais gemas\ne tente novamente!" , "obtiens des\ngemmes et essaye\nencore !" , ""};

	public static string[] cLST_TUTORIAL_TAP_TO_JUMP = { "TAP to JUMP" , "TOCA para SALTAR" , "TOQUE para SALTAR" , "TAPE pour SAUTER" , ""};
	/// <summary>
	/// The pt and br slots differ slightly here, 0.06 against 0.059, although their strings have
	/// the same length.
	/// </summary>
	public static Vector3[] cLVEC_LST_TUTORIAL_TAP_TO_JUMP = { new Vector3( 0.08f , 0.08f , 1 ) , new Vector3( 0.06f , 0.06f , 1 ) ,  new Vector3( 0.059f , 0.059f , 1 ) , new Vector3( 0.06f , 0.06f , 1 ) , new Vector3( 0.08f , 0.08f , 1 ) };

	/// <summary>
	/// Same text as cLST_SUB_GAME_OVER_TITLE, kept as a separate array so the revive screen can be
	/// reworded on its own.
	/// </summary>
	public static string[] cLST_REVIVE_GAME_OVER = { "game over" , "game over" , "game over" , "fin de la partie" , ""};
	public static string[] cLST_KEEP_GOING = { "keep going!" , "continua!" , "continua!" , "continue !" , ""};



	/// <summary>
	/// The French title is the only entry split with "\n", giving it two lines.
	/// </summary>
	public static string[] cLST_DR_TITLE = { "daily reward" , "prenda do dia" , "prenda do dia" , "recompense\njournalière" , ""};
	/// <summary>
	/// French uses 0.045, and the fifth slot uses 0.055 rather than the English 0.05.
	/// </summary>
	public static Vector3[] cLVEC_LST_DR_TITLE = { new Vector3( 0.05f , 0.05f , 1 ) , new Vector3( 0.05f , 0.05f , 1 ) ,  new Vector3( 0.05f , 0.05f , 1 ) , new Vector3( 0.045f , 0.045f , 1 ) , new Vector3( 0.055f , 0.055f , 1 ) };
	/// <summary>
	/// Unlike the other vector arrays, z is 0 here. Only the French slot is non-zero, with y at
	/// 0.2, matching the extra line in its two-line title above.
	/// </summary>
	public static Vector3[] cLVEC_LST_DR_TITLE_OFFSET = { new Vector3( 0.0f , 0.0f , 0 ) , new Vector3( 0.0f , 0.0f , 0 ) ,  new Vector3( 0.0f , 0.0f , 0 ) , new Vector3( 0.0f , 0.2f , 0 ) , new Vector3( 0.0f , 0.0f , 0 ) };
	public static string[] cLST_DR_DESC = { "play everyday\nfor better rewards!" , "joga todos os dias\npara mais prendas!" , "joga todos os dias\npara mais prendas!" , "joue tous les jours\npour de meilleures\nrécompenses !" , ""};
	/// <summary>
	/// French uses 0.029 for its four-line text, against 0.035 in every other slot.
	/// </summary>
	public static Vector3[] cLVEC_LST_DR_DESC = { new Vector3( 0.035f , 0.035f , 1 ) , new Vector3( 0.035f , 0.035f , 1 ) ,  new Vector3( 0.035f , 0.035f , 1 ) , new Vector3( 0.029f , 0.029f , 1 ) , new Vector3( 0.035f , 0.035f , 1 ) };
	public static string[] cLST_DR_NEXT_REWARD_IN = { "next reward in" , "próxima prenda em" , "próxima prenda em" , "prochaine\nrécompense dans" , ""};
	/// <summary>
	/// French uses 0.03, paired with its two-line entry in cLST_DR_NEXT_REWARD_IN.
	/// </summary>
	public static Vector3[] cLVEC_LST_DR_NEXT_REWARD_IN = { new Vector3( 0.04f , 0.04f , 1 ) , new Vector3( 0.04f , 0.04f , 1 ) ,  new Vector3( 0.04f , 0.04f , 1 ) , new Vector3( 0.03f , 0.03f , 1 ) , new Vector3( 0.04f , 0.04f , 1 ) };
	public static string[] cLST_DR_STATUS_COLLECT = { "collect" , "obter" , "obter" , "récuperer" , ""};
	/// <summary>
	/// The collect and done labels are separate arrays, one per reward status.
	/// </summary>
	public static string[] cLST_DR_STATUS_DONE = { "done" , "feito" , "feito" , "terminé" , ""};

	/// <summary>
	/// Holds the same text as cLST_SUB_GAME_OVER_NEW_BEST, but as its own array, so the two can
	/// drift apart if only one is edited.
	/// </summary>
	public static string[] cLST_BEST_SCORE_LOCATOR = { "new\nbest" , "novo\nmelhor" , "novo\nmelhor" , "nouveau\nmeilleur" , "" };

}
