/*
 * The ball shop (menu index 5) and its product table. cProductMetaData holds one entry per ball
 * (clGameDefs.cNUMBER_PRODUCTS): ball 0 is the default ball, owned from the start; 1 and 2 are
 * social balls (Facebook, Instagram); from 3 to 101 every third ball is special (jump points, with
 * a power) and the others are regular (tokens); 102 to 105 are the ultimate balls sold in-app.
 * Within a category the costs rise along the list. The screen shows one clSWBStoreProduct block
 * per ball in a clSwipeControl carousel; tapping the centred block selects, buys or unlocks its
 * ball, tapping another block brings it to the centre.
 */
using UnityEngine;

/// <summary>
/// Product categories; the numbers are the metaCategory of the clProfileManager shop helpers.
/// </summary>
public static class eSubShopCategory
{
	/// <summary>
	/// These values are matched against stProductMetaData.category by the switches in
	/// NTF_SHOP_PRODUCT_PRESSED, BuyProduct and VerifyPlayerCanPurchaseProduct. A value outside
	/// these four matches no case there, so such a product is never reported as affordable.
	/// </summary>
	public const int REGULAR	= 0;	// bought with tokens
	/// <summary>
	/// For SOCIAL rows the cost field holds a platform number, not a price. GetSocialProductID
	/// searches on it and the social branch of NTF_SHOP_PRODUCT_PRESSED switches on it.
	/// </summary>
	public const int SOCIAL		= 1;	// free by a social action; cost is the platform
	public const int SPECIAL	= 2;	// bought with jump points
	/// <summary>
	/// BuyProduct has no deduction case for this category, and VerifyPlayerCanPurchaseProduct
	/// returns false for it; these balls go through their sku instead.
	/// </summary>
	public const int ULTIMATE	= 3;	// in-app purchase by sku
}

/// <summary>
/// Ball powers, as clEngine applies them at the start of a run.
/// </summary>
public static class eBallPower
{
	/// <summary>
	/// Stored in stProductMetaData.power. In the table, every regular and social ball carries NONE,
	/// and the powers appear only on special and ultimate balls.
	/// </summary>
	public const int NONE				= 0;
	public const int HOPS_X2			= 1;
	public const int HOPS_X3			= 2;
	/// <summary>
	/// In the table the three HEADSTART powers are paired with paramInt 10, 20 and 30 respectively.
	/// Every other power carries paramInt 0.
	/// </summary>
	public const int HEADSTART_1000		= 3;
	public const int HEADSTART_2000		= 4;
	public const int HEADSTART_3000		= 5;
	public const int CAM_COLOR_RED		= 10;
	public const int CAM_COLOR_PURPLE	= 11;
	public const int CAM_COLOR_GREEN	= 12;
	public const int CAM_COLOR_BLUE		= 13;
	public const int CAM_COLOR_YELLOW	= 14;
	public const int CAM_COLOR_PINK		= 15;
	public const int COLOR_CYCLE		= 20;
	public const int DOUBLE_SPEED_BURST	= 25;
	public const int SPEED_FAST			= 30;
	public const int SPEED_SLOW			= 31;
	public const int GEMS_X2			= 40;
}

public class clSubShop : clSubMenu
{
	/// <summary>
	/// One row of the product table. As a value type, reading cProductMetaData[i] into a local
	/// gives a copy, so changing the local leaves the table untouched.
	/// </summary>
	public struct stProductMetaData
	{
		public int productID;
		public int category;
		public int cost;		// tokens (REGULAR), jump points (SPECIAL), platform (SOCIAL: 0 Facebook, 1 Twitter, 2 Instagram)
		public int power;
		public int paramInt;	// head-start steps of the HEADSTART powers
		public string sku;		// in-app product (ULTIMATE)

		/// <summary>
		/// Arguments come in the same order as every table row below: id, category, cost, power,
		/// paramInt, sku.
		/// </summary>
		public stProductMetaData(int productID, int category, int cost, int power, int paramInt, string sku)
		{
			this.productID = productID;
			this.category = category;
			this.cost = cost;
			this.power = power;
			this.paramInt = paramInt;
			this.sku = sku;
		}
	}

	// Suffixes: c social, s special, u ultimate; none regular.
	public static readonly stProductMetaData Ball_000  = new stProductMetaData(  0, eSubShopCategory.REGULAR,       0, eBallPower.NONE,                  0, string.Empty);
	/// <summary>
	/// The two social balls use cost values 0 and 2 as platform numbers. Ball 1 therefore belongs
	/// to platform 0 and ball 2 to platform 2, and no row carries platform 1.
	/// </summary>
	public static readonly stProductMetaData Ball_001c = new stProductMetaData(  1, eSubShopCategory.SOCIAL,        0, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_002c = new stProductMetaData(  2, eSubShopCategory.SOCIAL,        2, eBallPower.NONE,                  0, string.Empty);
	/// <summary>
	/// Special balls sit at every third id from 3 to 99. Their jump-point cost climbs by 250 per
	/// entry: 500 at ball 3, 750 at ball 6, up to 500 + 32 × 250 = 8500 at ball 3 + 32 × 3 = 99.
	/// </summary>
	public static readonly stProductMetaData Ball_003s = new stProductMetaData(  3, eSubShopCategory.SPECIAL,     500, eBallPower.CAM_COLOR_RED,         0, string.Empty);
	/// <summary>
	/// Regular balls cost tokens that climb by 25 per entry in id order, skipping the special ids:
	/// 100 at ball 4, 125 at ball 5, 150 at ball 7, up to 1725 at ball 101. That makes 66 regular
	/// balls in all.
	/// </summary>
	public static readonly stProductMetaData Ball_004  = new stProductMetaData(  4, eSubShopCategory.REGULAR,     100, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_005  = new stProductMetaData(  5, eSubShopCategory.REGULAR,     125, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_006s = new stProductMetaData(  6, eSubShopCategory.SPECIAL,     750, eBallPower.CAM_COLOR_PURPLE,      0, string.Empty);
	public static readonly stProductMetaData Ball_007  = new stProductMetaData(  7, eSubShopCategory.REGULAR,     150, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_008  = new stProductMetaData(  8, eSubShopCategory.REGULAR,     175, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_009s = new stProductMetaData(  9, eSubShopCategory.SPECIAL,    1000, eBallPower.SPEED_SLOW,            0, string.Empty);
	public static readonly stProductMetaData Ball_010  = new stProductMetaData( 10, eSubShopCategory.REGULAR,     200, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_011  = new stProductMetaData( 11, eSubShopCategory.REGULAR,     225, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_012s = new stProductMetaData( 12, eSubShopCategory.SPECIAL,    1250, eBallPower.HOPS_X2,               0, string.Empty);
	public static readonly stProductMetaData Ball_013  = new stProductMetaData( 13, eSubShopCategory.REGULAR,     250, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_014  = new stProductMetaData( 14, eSubShopCategory.REGULAR,     275, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_015s = new stProductMetaData( 15, eSubShopCategory.SPECIAL,    1500, eBallPower.CAM_COLOR_GREEN,       0, string.Empty);
	public static readonly stProductMetaData Ball_016  = new stProductMetaData( 16, eSubShopCategory.REGULAR,     300, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_017  = new stProductMetaData( 17, eSubShopCategory.REGULAR,     325, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_018s = new stProductMetaData( 18, eSubShopCategory.SPECIAL,    1750, eBallPower.HEADSTART_1000,       10, string.Empty);
	public static readonly stProductMetaData Ball_019  = new stProductMetaData( 19, eSubShopCategory.REGULAR,     350, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_020  = new stProductMetaData( 20, eSubShopCategory.REGULAR,     375, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_021s = new stProductMetaData( 21, eSubShopCategory.SPECIAL,    2000, eBallPower.CAM_COLOR_BLUE,        0, string.Empty);
	public static readonly stProductMetaData Ball_022  = new stProductMetaData( 22, eSubShopCategory.REGULAR,     400, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_023  = new stProductMetaData( 23, eSubShopCategory.REGULAR,     425, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_024s = new stProductMetaData( 24, eSubShopCategory.SPECIAL,    2250, eBallPower.COLOR_CYCLE,           0, string.Empty);
	public static readonly stProductMetaData Ball_025  = new stProductMetaData( 25, eSubShopCategory.REGULAR,     450, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_026  = new stProductMetaData( 26, eSubShopCategory.REGULAR,     475, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_027s = new stProductMetaData( 27, eSubShopCategory.SPECIAL,    2500, eBallPower.CAM_COLOR_YELLOW,      0, string.Empty);
	public static readonly stProductMetaData Ball_028  = new stProductMetaData( 28, eSubShopCategory.REGULAR,     500, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_029  = new stProductMetaData( 29, eSubShopCategory.REGULAR,     525, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_030s = new stProductMetaData( 30, eSubShopCategory.SPECIAL,    2750, eBallPower.SPEED_FAST,            0, string.Empty);
	public static readonly stProductMetaData Ball_031  = new stProductMetaData( 31, eSubShopCategory.REGULAR,     550, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_032  = new stProductMetaData( 32, eSubShopCategory.REGULAR,     575, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_033s = new stProductMetaData( 33, eSubShopCategory.SPECIAL,    3000, eBallPower.CAM_COLOR_PINK,        0, string.Empty);
	public static readonly stProductMetaData Ball_034  = new stProductMetaData( 34, eSubShopCategory.REGULAR,     600, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_035  = new stProductMetaData( 35, eSubShopCategory.REGULAR,     625, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_036s = new stProductMetaData( 36, eSubShopCategory.SPECIAL,    3250, eBallPower.HEADSTART_2000,       20, string.Empty);
	public static readonly stProductMetaData Ball_037  = new stProductMetaData( 37, eSubShopCategory.REGULAR,     650, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_038  = new stProductMetaData( 38, eSubShopCategory.REGULAR,     675, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_039s = new stProductMetaData( 39, eSubShopCategory.SPECIAL,    3500, eBallPower.DOUBLE_SPEED_BURST,    0, string.Empty);
	public static readonly stProductMetaData Ball_040  = new stProductMetaData( 40, eSubShopCategory.REGULAR,     700, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_041  = new stProductMetaData( 41, eSubShopCategory.REGULAR,     725, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_042s = new stProductMetaData( 42, eSubShopCategory.SPECIAL,    3750, eBallPower.HOPS_X3,               0, string.Empty);
	public static readonly stProductMetaData Ball_043  = new stProductMetaData( 43, eSubShopCategory.REGULAR,     750, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_044  = new stProductMetaData( 44, eSubShopCategory.REGULAR,     775, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_045s = new stProductMetaData( 45, eSubShopCategory.SPECIAL,    4000, eBallPower.HEADSTART_3000,       30, string.Empty);
	public static readonly stProductMetaData Ball_046  = new stProductMetaData( 46, eSubShopCategory.REGULAR,     800, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_047  = new stProductMetaData( 47, eSubShopCategory.REGULAR,     825, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_048s = new stProductMetaData( 48, eSubShopCategory.SPECIAL,    4250, eBallPower.GEMS_X2,               0, string.Empty);
	public static readonly stProductMetaData Ball_049  = new stProductMetaData( 49, eSubShopCategory.REGULAR,     850, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_050  = new stProductMetaData( 50, eSubShopCategory.REGULAR,     875, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_051s = new stProductMetaData( 51, eSubShopCategory.SPECIAL,    4500, eBallPower.CAM_COLOR_RED,         0, string.Empty);
	public static readonly stProductMetaData Ball_052  = new stProductMetaData( 52, eSubShopCategory.REGULAR,     900, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_053  = new stProductMetaData( 53, eSubShopCategory.REGULAR,     925, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_054s = new stProductMetaData( 54, eSubShopCategory.SPECIAL,    4750, eBallPower.CAM_COLOR_PURPLE,      0, string.Empty);
	public static readonly stProductMetaData Ball_055  = new stProductMetaData( 55, eSubShopCategory.REGULAR,     950, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_056  = new stProductMetaData( 56, eSubShopCategory.REGULAR,     975, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_057s = new stProductMetaData( 57, eSubShopCategory.SPECIAL,    5000, eBallPower.SPEED_SLOW,            0, string.Empty);
	public static readonly stProductMetaData Ball_058  = new stProductMetaData( 58, eSubShopCategory.REGULAR,    1000, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_059  = new stProductMetaData( 59, eSubShopCategory.REGULAR,    1025, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_060s = new stProductMetaData( 60, eSubShopCategory.SPECIAL,    5250, eBallPower.HOPS_X2,               0, string.Empty);
	public static readonly stProductMetaData Ball_061  = new stProductMetaData( 61, eSubShopCategory.REGULAR,    1050, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_062  = new stProductMetaData( 62, eSubShopCategory.REGULAR,    1075, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_063s = new stProductMetaData( 63, eSubShopCategory.SPECIAL,    5500, eBallPower.CAM_COLOR_GREEN,       0, string.Empty);
	public static readonly stProductMetaData Ball_064  = new stProductMetaData( 64, eSubShopCategory.REGULAR,    1100, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_065  = new stProductMetaData( 65, eSubShopCategory.REGULAR,    1125, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_066s = new stProductMetaData( 66, eSubShopCategory.SPECIAL,    5750, eBallPower.HEADSTART_1000,       10, string.Empty);
	public static readonly stProductMetaData Ball_067  = new stProductMetaData( 67, eSubShopCategory.REGULAR,    1150, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_068  = new stProductMetaData( 68, eSubShopCategory.REGULAR,    1175, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_069s = new stProductMetaData( 69, eSubShopCategory.SPECIAL,    6000, eBallPower.CAM_COLOR_BLUE,        0, string.Empty);
	public static readonly stProductMetaData Ball_070  = new stProductMetaData( 70, eSubShopCategory.REGULAR,    1200, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_071  = new stProductMetaData( 71, eSubShopCategory.REGULAR,    1225, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_072s = new stProductMetaData( 72, eSubShopCategory.SPECIAL,    6250, eBallPower.COLOR_CYCLE,           0, string.Empty);
	public static readonly stProductMetaData Ball_073  = new stProductMetaData( 73, eSubShopCategory.REGULAR,    1250, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_074  = new stProductMetaData( 74, eSubShopCategory.REGULAR,    1275, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_075s = new stProductMetaData( 75, eSubShopCategory.SPECIAL,    6500, eBallPower.CAM_COLOR_YELLOW,      0, string.Empty);
	public static readonly stProductMetaData Ball_076  = new stProductMetaData( 76, eSubShopCategory.REGULAR,    1300, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_077  = new stProductMetaData( 77, eSubShopCategory.REGULAR,    1325, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_078s = new stProductMetaData( 78, eSubShopCategory.SPECIAL,    6750, eBallPower.SPEED_FAST,            0, string.Empty);
	public static readonly stProductMetaData Ball_079  = new stProductMetaData( 79, eSubShopCategory.REGULAR,    1350, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_080  = new stProductMetaData( 80, eSubShopCategory.REGULAR,    1375, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_081s = new stProductMetaData( 81, eSubShopCategory.SPECIAL,    7000, eBallPower.CAM_COLOR_PINK,        0, string.Empty);
	public static readonly stProductMetaData Ball_082  = new stProductMetaData( 82, eSubShopCategory.REGULAR,    1400, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_083  = new stProductMetaData( 83, eSubShopCategory.REGULAR,    1425, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_084s = new stProductMetaData( 84, eSubShopCategory.SPECIAL,    7250, eBallPower.HEADSTART_2000,       20, string.Empty);
	public static readonly stProductMetaData Ball_085  = new stProductMetaData( 85, eSubShopCategory.REGULAR,    1450, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_086  = new stProductMetaData( 86, eSubShopCategory.REGULAR,    1475, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_087s = new stProductMetaData( 87, eSubShopCategory.SPECIAL,    7500, eBallPower.DOUBLE_SPEED_BURST,    0, string.Empty);
	public static readonly stProductMetaData Ball_088  = new stProductMetaData( 88, eSubShopCategory.REGULAR,    1500, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_089  = new stProductMetaData( 89, eSubShopCategory.REGULAR,    1525, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_090s = new stProductMetaData( 90, eSubShopCategory.SPECIAL,    7750, eBallPower.HOPS_X3,               0, string.Empty);
	public static readonly stProductMetaData Ball_091  = new stProductMetaData( 91, eSubShopCategory.REGULAR,    1550, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_092  = new stProductMetaData( 92, eSubShopCategory.REGULAR,    1575, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_093s = new stProductMetaData( 93, eSubShopCategory.SPECIAL,    8000, eBallPower.HEADSTART_3000,       30, string.Empty);
	public static readonly stProductMetaData Ball_094  = new stProductMetaData( 94, eSubShopCategory.REGULAR,    1600, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_095  = new stProductMetaData( 95, eSubShopCategory.REGULAR,    1625, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_096s = new stProductMetaData( 96, eSubShopCategory.SPECIAL,    8250, eBallPower.GEMS_X2,               0, string.Empty);
	public static readonly stProductMetaData Ball_097  = new stProductMetaData( 97, eSubShopCategory.REGULAR,    1650, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_098  = new stProductMetaData( 98, eSubShopCategory.REGULAR,    1675, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_099s = new stProductMetaData( 99, eSubShopCategory.SPECIAL,    8500, eBallPower.CAM_COLOR_RED,         0, string.Empty);
	public static readonly stProductMetaData Ball_100  = new stProductMetaData(100, eSubShopCategory.REGULAR,    1700, eBallPower.NONE,                  0, string.Empty);
	public static readonly stProductMetaData Ball_101  = new stProductMetaData(101, eSubShopCategory.REGULAR,    1725, eBallPower.NONE,                  0, string.Empty);
	/// <summary>
	/// Ultimate rows keep cost 0 because neither BuyProduct nor VerifyPlayerCanPurchaseProduct
	/// reads cost for this category. Their sku is what NTF_SHOP_PRODUCT_PRESSED passes to
	/// mPurchaseProduct and what mBuyUltimateCallback compares with the returned product string.
	/// </summary>
	public static readonly stProductMetaData Ball_102u = new stProductMetaData(102, eSubShopCategory.ULTIMATE,      0, eBallPower.HOPS_X3,               0, clIAPManager.cPRODUCT_ULTIMATE_1);
	public static readonly stProductMetaData Ball_103u = new stProductMetaData(103, eSubShopCategory.ULTIMATE,      0, eBallPower.HEADSTART_3000,       30, clIAPManager.cPRODUCT_ULTIMATE_2);
	public static readonly stProductMetaData Ball_104u = new stProductMetaData(104, eSubShopCategory.ULTIMATE,      0, eBallPower.DOUBLE_SPEED_BURST,    0, clIAPManager.cPRODUCT_ULTIMATE_3);
	public static readonly stProductMetaData Ball_105u = new stProductMetaData(105, eSubShopCategory.ULTIMATE,      0, eBallPower.GEMS_X2,               0, clIAPManager.cPRODUCT_ULTIMATE_4);

	/// <summary>
	/// Entry i holds the ball whose productID is i, and every lookup by cProductMetaData[productID]
	/// depends on that. With an explicit size and an initializer, C# requires
	/// clGameDefs.cNUMBER_PRODUCTS to be a constant equal to the 106 entries listed. Adding a ball
	/// therefore means a new field, appending it here and raising that constant together.
	/// </summary>
	public static readonly stProductMetaData[] cProductMetaData = new stProductMetaData[clGameDefs.cNUMBER_PRODUCTS] {
		Ball_000, Ball_001c, Ball_002c, Ball_003s, Ball_004, Ball_005, Ball_006s, Ball_007,
		Ball_008, Ball_009s, Ball_010, Ball_011, Ball_012s, Ball_013, Ball_014, Ball_015s,
		Ball_016, Ball_017, Ball_018s, Ball_019, Ball_020, Ball_021s, Ball_022, Ball_023,
		Ball_024s, Ball_025, Ball_026, Ball_027s, Ball_028, Ball_029, Ball_030s, Ball_031,
		Ball_032, Ball_033s, Ball_034, Ball_035, Ball_036s, Ball_037, Ball_038, Ball_039s,
		Ball_040, Ball_041, Ball_042s, Ball_043, Ball_044, Ball_045s, Ball_046, Ball_047,
		Ball_048s, Ball_049, Ball_050, Ball_051s, Ball_052, Ball_053, Ball_054s, Ball_055,
		Ball_056, Ball_057s, Ball_058, Ball_059, Ball_060s, Ball_061, Ball_062, Ball_063s,
		Ball_064, Ball_065, Ball_066s, Ball_067, Ball_068, Ball_069s, Ball_070, Ball_071,
		Ball_072s, Ball_073, Ball_074, Ball_075s, Ball_076, Ball_077, Ball_078s, Ball_079,
		Ball_080, Ball_081s, Ball_082, Ball_083, Ball_084s, Ball_085, Ball_086, Ball_087s,
		Ball_088, Ball_089, Ball_090s, Ball_091, Ball_092, Ball_093s, Ball_094, Ball_095,
		Ball_096s, Ball_097, Ball_098, Ball_099s, Ball_100, Ball_101, Ball_102u, Ball_103u,
		Ball_104u, Ball_105u
	};

	/// <summary>
	/// A one-shot request read by Start. Being static, it survives between shop instances until a
	/// Start consumes and clears it.
	/// </summary>
	public static bool seekBallToUnlock = false;

	/// <summary>
	/// The pivots spring in with staggered delays (bottom at 0, top at 0.1, centre at 0.2) and
	/// spring out together with no delay.
	/// </summary>
	[Header("Pivots")]
	public clMenuPositionComponent pPivotTop;
	public clMenuPositionComponent pPivotCenter;
	public clMenuPositionComponent pPivotBottom;

	[Header("Carousel")]
	public clSwipeControl pSwipeControl;
	/// <summary>
	/// Cloned once per product in Start. Its clone must carry a clSWBStoreProduct component,
	/// because GetComponent's result is used without a check.
	/// </summary>
	public clSWBStoreProduct pProductBlockPrefab;

	[Header("Texts")]
	public TextMesh txtTokens;
	/// <summary>
	/// Both balance texts are rewritten by UpdateCurrencyTexts after a purchase, after a video
	/// reward and once in Start.
	/// </summary>
	public TextMesh txtJumpPoints;

	[Header("Colors")]
	public Color colorSelectedCover;
	public Color colorDefaultCover;

	/// <summary>
	/// Indexed by product id and filled in Start. RefreshBlock, SelectProduct and BuyProduct index
	/// into it, so they depend on Start having run.
	/// </summary>
	private clSWBStoreProduct[] pProductBlocks;
	/// <summary>
	/// Product id of the ball in play, mirrored to the profile by SelectProduct.
	/// </summary>
	private int pSelectedIndex;
	/// <summary>
	/// Id of the please-wait popup opened by NTF_SHOP_NOT_ENOUGH_GEMS_RESULT, kept so the later
	/// video callbacks can dismiss it.
	/// </summary>
	private int videoRewardWaitPopup_ID;

	// Singleton pattern ///////////
	private static clSubShop instance = null;

	/// <summary>
	/// Returns the shop whose Awake ran last, or null before any has run.
	/// </summary>
	public static clSubShop GetInstance()
	{
		return instance;
	}
	////////////////////////////////

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// Read before the blocks are built, so RefreshBlock can already mark the selected ball as
		// each block is created.
		pSelectedIndex = clGameRefs.pProfileManager.mGetShopIndex();

		pProductBlocks = new clSWBStoreProduct[clGameDefs.cNUMBER_PRODUCTS];
		// Blocks are created and appended in product-id order, which makes each block's carousel
		// index equal to its product id.
		for (int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++) {
			GameObject blockObj = Instantiate<GameObject>(pProductBlockPrefab.gameObject);
			blockObj.name = "Product_" + i;

			clSWBStoreProduct block = blockObj.GetComponent<clSWBStoreProduct>();
			block.parentSwipeControl = pSwipeControl;
			pSwipeControl.AppendCustomBlock(blockObj);
			pProductBlocks[i] = block;

			RefreshBlock(i);
		}

		// A snap rather than a travel, so the shop opens already centred on the ball in play.
		pSwipeControl.SnapToBlockIndex(pSelectedIndex);

		if (seekBallToUnlock) {
			seekBallToUnlock = false;

			int ballToUnlock = GetCheapestAffordableProduct();
			// A pick of 0 is used as "nothing affordable", since ball 0 is the default ball. In
			// that case the carousel stays on the selected ball.
			if (ballToUnlock != 0) {
				// Travel rather than snap, so the carousel visibly scrolls from the selected ball
				// to the affordable one.
				pSwipeControl.TravelToBlockIndex(ballToUnlock);
			}
		}

		UpdateCurrencyTexts();
	}

	#region Springs

	public override void SpringInComponents()
	{
		pPivotTop.SpringToShowingPosition(0.1f);
		pPivotCenter.SpringToShowingPosition(0.2f);
		pPivotBottom.SpringToShowingPosition(0f);
	}

	public override void SpringOutComponents()
	{
		pPivotTop.SpringToHiddenPosition(0f);
		pPivotCenter.SpringToHiddenPosition(0f);
		pPivotBottom.SpringToHiddenPosition(0f);
	}

	#endregion

	public override void RegisterObservers()
	{
		// The base class registers its own notifications first. Each name below must equal a
		// method name of this class, because clNotificationCenter calls the method named like the
		// notification.
		base.RegisterObservers();

		// AddObserver ignores repeats, so calling RegisterObservers twice does not cause double
		// delivery.
		clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_PRODUCT_PRESSED");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_NOT_ENOUGH_GEMS_RESULT");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_REEVALUATE_VIDEO_REWARD");
	}

	public override void UnRegisterObservers()
	{
		// Mirrors the registration one for one. Once this has run, presses and video callbacks
		// posted while the shop is closed no longer reach it.
		base.UnRegisterObservers();

		clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_PRODUCT_PRESSED");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_NOT_ENOUGH_GEMS_RESULT");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_REEVALUATE_VIDEO_REWARD");
	}

	public void NTF_BACK_BTN_PRESSED()
	{
		clMenuManager.GetInstance().RequestMenuIndex(clMenuManager.SUB_IDX_MAIN_MENU);
	}

	// Posted by a block's touch component: dataStr is the product id, dataStr2 the block index.
	public void NTF_SHOP_PRODUCT_PRESSED(clNotification n)
	{
		// Convert.ToInt32 accepts the stored value whether it is a string or a number. A missing
		// key yields null, which converts to 0.
		int productID = System.Convert.ToInt32(n.pData[clMenuTouchComponent.HASHTABLE_STR]);
		int blockIndex = System.Convert.ToInt32(n.pData[clMenuTouchComponent.HASHTABLE_STR2]);

		// A tap on an off-centre block only scrolls it to the centre. The player must tap it again
		// once it is active to select or buy it.
		if (blockIndex != pSwipeControl.GetActiveIndex()) {
			pSwipeControl.TravelToBlockIndex(blockIndex);
			return;
		}

		// An owned ball of any category is just selected. The category switch below is reached
		// only for balls not owned yet.
		if (clGameRefs.pProfileManager.mGetShopPurchaseState(productID)) {
			SelectProduct(productID);
			return;
		}

		switch (cProductMetaData[productID].category) {
		case eSubShopCategory.REGULAR:
			// Example: ball 4 costs 100 tokens. With 120 tokens it is bought; with 90 the
			// not-enough-coins popup opens, and its answer comes back as
			// NTF_SHOP_NOT_ENOUGH_GEMS_RESULT.
			if (VerifyPlayerCanPurchaseProduct(productID)) {
				BuyProduct(productID);
			} else {
				clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupYesNo(clPopupManager.POPUP_ID_NOT_ENOUGH_COINS, string.Empty, string.Empty, string.Empty, string.Empty, "NTF_SHOP_NOT_ENOUGH_GEMS_RESULT", true);
			}
			break;

		case eSubShopCategory.SPECIAL:
			if (VerifyPlayerCanPurchaseProduct(productID)) {
				BuyProduct(productID);
			} else {
				// The wanted ball goes into a static field before the popup is requested, so it is
				// already set when that popup exists.
				clPopupJumpPoints.targetProductID = productID;
				clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_JUMP_POINTS, string.Empty, string.Empty, string.Empty, string.Empty, true);
			}
			break;

		case eSubShopCategory.ULTIMATE:
			// When the check returns false the press ends here and nothing is bought.
			if (!clSubMain.VerifyInternetWithFeedbackPopup()) {
				return;
			}
			// For an ultimate ball, ownership refresh and selection happen in
			// mBuyUltimateCallback, not in this method.
			clGameRefs.pIAPManager.mPurchaseProduct(cProductMetaData[productID].sku, mBuyUltimateCallback);
			break;

		case eSubShopCategory.SOCIAL:
			if (!clSubMain.VerifyInternetWithFeedbackPopup()) {
				return;
			}
			// The ball is owned and saved, and its block refreshed, before any platform call, so
			// the unlock stands whatever happens afterwards. Platform 0 calls Facebook and
			// platform 2 Instagram; any other cost value unlocks the ball without a call.
			SilentUnlockProductByID(productID);
			RefreshBlock(productID);
			switch (cProductMetaData[productID].cost) {
			case 0:
				clAndroidTools.mCallFacebook();
				break;
			case 2:
				clAndroidTools.mCallInstagram();
				break;
			}
			break;
		}
	}

	#region Video Reward Methods

	// Popup 18's result: its button B is Get gems, a rewarded video that ends on the prize spinner.
	public void NTF_SHOP_NOT_ENOUGH_GEMS_RESULT(clNotification n)
	{
		// Goes on only for button B. Because || short-circuits, the internet check runs only when
		// B was pressed. The cast unboxes, so the stored result must be a boxed int.
		if ((int)n.pData[clPopupManager.HASH_RESULT] != clPopupManager.RESULT_BTN_B || !clSubMain.VerifyInternetWithFeedbackPopup()) {
			return;
		}
		// The id is kept so that either video callback can dismiss this wait popup.
		videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, clLocStrings.cLST_POPUP_TITLE_FREE_STARS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx], string.Empty, false, 0f, true);
		// The three names come back through clNotificationCenter and reach the handlers below only
		// while RegisterObservers is in effect.
		clGameRefs.pAdManager.mRequestVideo("NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE", "NTF_SHOP_INCENTIVISED_REWARD_COMPLETE", "NTF_SHOP_INCENTIVISED_VIDEO_FAILED");
	}

	public void NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE()
	{
		// A video reported available but not loaded takes the failure path. That path dismisses
		// the wait popup and shows the try-again popup.
		if (!clGameRefs.pAdManager.mIsVideoLoaded()) {
			NTF_SHOP_INCENTIVISED_VIDEO_FAILED();
			return;
		}
		// The wait popup is dismissed before the video is shown.
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(videoRewardWaitPopup_ID, false);
		clGameRefs.pAdManager.mShowVideo();
	}

	public void NTF_SHOP_INCENTIVISED_VIDEO_FAILED()
	{
		// Dismisses by the stored id even when reached from NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE,
		// which relies on this to close the same popup.
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(videoRewardWaitPopup_ID, false);
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
	}

	public void NTF_SHOP_INCENTIVISED_REWARD_COMPLETE()
	{
		// The follow-up name goes into a static before the spinner popup is requested, so it is in
		// place when that popup closes and leads to NTF_SHOP_REEVALUATE_VIDEO_REWARD.
		clPopupSpinner.notificationAfterPopupClose = "NTF_SHOP_REEVALUATE_VIDEO_REWARD";
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_REWARD_SPINNER, string.Empty, string.Empty, string.Empty, false, 0f, true);
	}

	// After the spinner has paid: the next video in a minute, and the shop shows the new balance.
	public void NTF_SHOP_REEVALUATE_VIDEO_REWARD()
	{
		// The target becomes one minute after the moment the reward is reevaluated. The profile is
		// saved at once so the target is kept.
		clGameRefs.pProfileManager.mSetVideoRewardTargetTime(System.DateTime.Now.AddMinutes(1));
		clGameRefs.pProfileManager.mSaveData();
		UpdateCurrencyTexts();
	}

	#endregion

	private void BuyProduct(int productID)
	{
		// Only REGULAR (tokens) and SPECIAL (jump points) have a deduction. Any other category
		// reaching here would be owned without a charge.
		switch (cProductMetaData[productID].category) {
		case eSubShopCategory.REGULAR:
			clGameRefs.pProfileManager.mDecShopTokens(cProductMetaData[productID].cost);
			break;
		case eSubShopCategory.SPECIAL:
			clGameRefs.pProfileManager.mDecShopJumpPoints(cProductMetaData[productID].cost);
			break;
		}

		// Ownership is set before SelectProduct, whose save writes the deduction, the ownership
		// and the new selection together.
		clGameRefs.pProfileManager.mSetShopPurchaseState(productID, true);
		SelectProduct(productID);

		// Every block refreshes its cost, not just the bought one, because the balance has changed
		// for all of them.
		for (int i = 0; i < pProductBlocks.Length; i++) {
			pProductBlocks[i].RefreshCost();
		}
		UpdateCurrencyTexts();

		// The bought ball goes into a static field before the unlock popup is requested.
		clPopupFunnyUnlock.BallToBeUnlockedIndex = productID;
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_UNLOCK_CHAR, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], string.Empty, clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, false);

		// Counts one character unlock for the mission system. Only purchases through BuyProduct
		// report it; SilentUnlockProductByID and mBuyUltimateCallback do not.
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_CHAR_UNLOCK, 1, null);
	}

	private void mBuyUltimateCallback(int aResult, string aProduct)
	{
		switch (aResult) {
		case clIAPManager.cRESULT_OK:
			// Unity's overloaded equality makes this true once the shop object is destroyed. A
			// late purchase result then touches no blocks.
			if (this == null) {
				return;
			}
			for (int i = 0; i < pProductBlocks.Length; i++) {
				pProductBlocks[i].RefreshIAPstate();
				// Each block refreshes its in-app state. A product is selected only if its sku
				// equals the returned product exactly (ordinal) and the profile reports it owned.
				// Non-ultimate rows have an empty sku, so any non-empty product string never
				// matches them.
				if (string.CompareOrdinal(cProductMetaData[i].sku, aProduct) == 0 && clGameRefs.pProfileManager.mGetShopPurchaseState(i)) {
					SelectProduct(i);
				}
			}
			break;
		// Any result other than OK or FAILED falls through both cases and does nothing.
		case clIAPManager.cRESULT_FAILED:
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
			break;
		}
	}

	// Makes an owned ball the one played with and saves.
	private void SelectProduct(int productID)
	{
		// The previous block is refreshed too so it loses its selected mark. Selecting the ball
		// already in play refreshes the same block twice, with the same result.
		int previousIndex = pSelectedIndex;
		pSelectedIndex = productID;

		clGameRefs.pProfileManager.mSetShopIndex(productID);
		clGameRefs.pProfileManager.mSaveData();

		RefreshBlock(previousIndex);
		RefreshBlock(productID);
	}

	// Blocks are laid out in product order, so a product's block index is its id.
	private void RefreshBlock(int productID)
	{
		pProductBlocks[productID].SetParameters(productID, productID);
		// Compares against pSelectedIndex, which must therefore be updated before this call, as
		// SelectProduct does.
		pProductBlocks[productID].SetSelected(productID == pSelectedIndex);
	}

	private void UpdateCurrencyTexts()
	{
		// Both balances are read fresh from the profile on each call, so it reflects any change
		// made since the last refresh.
		txtTokens.text = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopTokens());
		txtJumpPoints.text = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopJumpPoints());
	}

	// The first ball along the carousel that the player can buy now, regular or special; 0 if none.
	private int GetCheapestAffordableProduct()
	{
		// A result of 0 from either call is treated as no candidate in that category.
		int cheapestRegular = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(eSubShopCategory.REGULAR, false);
		int cheapestSpecial = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(eSubShopCategory.SPECIAL, false);

		if (cheapestRegular == 0) {
			return cheapestSpecial;
		}
		if (cheapestSpecial == 0) {
			return cheapestRegular;
		}
		// With both found, the smaller product id wins, which is the one nearer the start of the
		// carousel. Example: regular 7 and special 3 give 3.
		return Mathf.Min(cheapestRegular, cheapestSpecial);
	}

	#region Static API

	// The social ball of a platform (0 Facebook, 1 Twitter, 2 Instagram); 0 (the default ball) if there is none.
	public static int GetSocialProductID(int platform)
	{
		// A linear scan in id order returns the first social row whose cost matches. With the
		// table above, platform 0 gives 1, platform 2 gives 2 and platform 1 gives 0.
		for (int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++) {
			if (cProductMetaData[i].category == eSubShopCategory.SOCIAL && cProductMetaData[i].cost == platform) {
				return i;
			}
		}
		return 0;
	}

	// Owns the ball without any cost and saves.
	public static void SilentUnlockProductByID(int productID)
	{
		// Does no block refresh; a shop caller refreshes the block itself, as the social branch
		// does with RefreshBlock.
		clGameRefs.pProfileManager.mSetShopPurchaseState(productID, true);
		clGameRefs.pProfileManager.mSaveData();
	}

	// True if the ball is not owned yet and the balance of its category's currency covers its cost.
	public static bool VerifyPlayerCanPurchaseProduct(int productID)
	{
		// An owned ball is never purchasable, whatever the balance.
		if (clGameRefs.pProfileManager.mGetShopPurchaseState(productID)) {
			return false;
		}

		switch (cProductMetaData[productID].category) {
		case eSubShopCategory.REGULAR:
			// The comparison is >=, so an exact balance is enough: ball 4 at 100 tokens is
			// purchasable with 100 tokens but not with 99.
			return clGameRefs.pProfileManager.mGetShopTokens() >= cProductMetaData[productID].cost;
		case eSubShopCategory.SPECIAL:
			return clGameRefs.pProfileManager.mGetShopJumpPoints() >= cProductMetaData[productID].cost;
		}
		// SOCIAL and ULTIMATE rows always end here with false, so NTF_SHOP_PRODUCT_PRESSED never
		// sends them to BuyProduct.
		return false;
	}

	#endregion
}
