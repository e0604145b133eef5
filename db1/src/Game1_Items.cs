/*
 * Builds the whole item table in one call. load_items resets every slot of item, writes hand-set
 * entries at fixed indices, and generates scrolls, tomes and gear sets in loops, often through
 * gen_weapon, gen_armor, gen_item and create_tomes, whose results are then partly overwritten. It
 * reads effect and gold_per_lv, adds recipes through add_recipe and records dragon_item, so
 * init_vars must already have allocated item, effect and gold_per_lv, and the effect table must
 * already hold names, costs and levels. The running index n is the only cursor. A tile remap and a
 * rarity and price clean-up run last over every slot.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Android.App;
using Android.Util;
using Android.Net.Http;
using Android.Graphics;
using Android.Text.Format;
using Android.Content;
using Android.OS;
using Android.Content.Res;
using System.Security.Cryptography;
using Android.Widget;
using Android.Preferences;
using Android.Support.V4.View;
using System.Net.NetworkInformation;
using Com.Valnolor.Android;
using Android.Media;
using Android.Hardware;
using Microsoft.Xna.Framework.Media;

namespace db1
{
public partial class Game1 : Microsoft.Xna.Framework.Game
{
	/// <summary>
	/// Fills the item table at startup. Every slot is reset first, then specific indices are
	/// overwritten. Derived groups (scrolls, tomes, generated sets) are placed at fixed index
	/// ranges. The tile remap and the rarity and unique clean-up run last because they read the
	/// values set above.
	/// </summary>
	public void load_items()
	{
		// n is the single write cursor for the whole method. Most blocks assign it a fixed index
		// before writing. The generated sets and the Ythrium pieces instead step it with n++ after
		// each piece, so inserting a piece inside such a run shifts every later index in that run.
		int n = 0;

		// Reset pass. Every slot gets fresh stat and cls arrays, so later code can index
		// stat[0..11] and cls[0..6] without null checks.
		for (n = 0;n < items;n++)
		{
			// Slot 0 keeps an empty name and is never given a placeholder, so it can act as "no
			// item".
			if (n > 0)
			{
				// A slot that no block below writes keeps this name and the 5177 tile. For
				// example, slot 12 stays "Item 12", so gaps such as 9..13 are easy to spot by
				// name. Slots 6000..6998 are renamed again near the end.
				item[n].name = "Item " + n;
				// Placeholder tile for unnamed slots. The final pass may still remap it if it
				// falls in a remapped tile band.
				item[n].tile = 5177;
			}
			else item[n].name = "";

			// Only these fields and the two arrays are reset. value, stack, unique, effect,
			// effect_type, the gem costs, evolve and the rest keep what the slot already held. On
			// a freshly allocated array that is 0, or null for strings such as description.
			item[n].equips = "";
			// -1 in collect, rarity and slot means "not set". The final pass reads rarity == -1
			// and slot >= 0 to fill in defaults.
			item[n].collect = -1;
			item[n].rarity = -1;
			item[n].slot = -1;
			// Twelve stat entries. stat[7] is used throughout as the level the item belongs to;
			// the scroll value and rarity rules key off it.
			item[n].stat = new int[12];
			// Seven class flags; 1 allows that class. Items that never set cls stay usable by no
			// class.
			item[n].cls = new int[7];

			// The arrays come from new and are already all zero, so these two loops only restate
			// that default. stat[7] = 0 leaves the item at level 0 until a block sets it.
			for (int i = 0;i < 12;i++) item[n].stat[i] = 0;

			for (int i = 0;i < 7;i++) item[n].cls[i] = 0;
		}

		// Basic rings use slot 4 and are open to all seven classes. stat[7] is the level and one
		// other stat gets the bonus.
		n = 1;
		// The three gem rings share value 100, level 1 and a +3 bonus, and differ only in tile and
		// stat index: emerald raises stat[3], sapphire stat[5] and ruby stat[2]. The later ring
		// families keep this pairing of gem and stat.
		item[n].name = "Emerald Ring";
		item[n].tile = 173;
		item[n].value = 100;
		item[n].stat[7] = 1;
		item[n].stat[3] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 2;
		item[n].name = "Sapphire Ring";
		item[n].tile = 172;
		item[n].value = 100;
		item[n].stat[7] = 1;
		item[n].stat[5] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 3;
		item[n].name = "Ruby Ring";
		item[n].tile = 174;
		item[n].value = 100;
		item[n].stat[7] = 1;
		item[n].stat[2] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		// The "Bright" rings raise both the level and the bonus: 5 and 8 against 1 and 3.
		n = 4;
		item[n].name = "Bright Emerald Ring";
		item[n].tile = 176;
		item[n].value = 350;
		item[n].stat[7] = 5;
		item[n].stat[3] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5;
		item[n].name = "Bright Sapphire Ring";
		item[n].tile = 175;
		item[n].value = 350;
		item[n].stat[7] = 5;
		item[n].stat[5] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 6;
		item[n].name = "Bright Ruby Ring";
		item[n].tile = 177;
		item[n].value = 350;
		item[n].stat[7] = 5;
		item[n].stat[2] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 7;
		// Silver and Gold put their bonus in stat[4] and follow the same split as the gem rings:
		// level 1 with +3 at value 100, and level 5 with +8 at value 350.
		item[n].name = "Silver Ring";
		item[n].tile = 144;
		item[n].value = 100;
		item[n].stat[7] = 1;
		item[n].stat[4] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 8;
		item[n].name = "Gold Ring";
		item[n].tile = 145;
		item[n].value = 350;
		item[n].stat[7] = 5;
		item[n].stat[4] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;


		n = 14;
		// Only name, tile and value are written, so slot stays -1, stat[7] stays 0 and cls stays
		// all zero. In the final pass rarity -1 is not filled, because slot is negative and
		// effect_type is still 0. Because unique is 0, the last check then turns rarity into 0.
		item[n].name = "Old Bracelet";
		item[n].tile = 146;
		// value -1 marks an item with no shop price; plot items and keys use it throughout.
		item[n].value = -1;

		n = 27;
		// Effect 502 is also used by Herb of Regrowth at 3104, which calls gen_item with level 1
		// and -1 as the last argument. This stackable version passes level 5 and 1.
		item[n].name = "Medical Herb";
		// gen_item fills in the consumable's stats from its level and the two factors. The name is
		// set before the call and the stack and tile after it, so those stay as written here.
		gen_item(n, 5, 0.07f, 0.5f, 502, 1);
		item[n].stack = 100;
		item[n].tile = 155;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 28;
		// Effect 13 is shared in the same way with Everburning Torch at 3105. The torch passes 0.2
		// where the herb passes 0.5 as the second factor.
		item[n].name = "Torch";
		gen_item(n, 5, 0.08f, 0.2f, 13, 1);
		item[n].stack = 100;
		item[n].tile = 4779;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 31;
		// Keys, plot items and quest objects set value -1 and no stack, so stack keeps its
		// starting value. The final pass changes stack only for collect values above 1, and this
		// key has collect -1.
		item[n].name = "Elder's Cellar Key";
		item[n].tile = 134;
		item[n].value = -1;

		n = 32;
		// No stat[7] is set, so the bomb keeps level 0. The gem-price rule in the final pass tests
		// stat[7] < 70, but the bomb has no gem cost, so its value of 15 survives.
		item[n].name = "Small Bomb";
		item[n].value = 15;
		item[n].tile = 158;
		// This item is set up by hand instead of through gen_item: a fixed price plus an effect
		// with effect_type 1, the same type the generated scrolls use.
		item[n].effect = 703;
		item[n].effect_type = 1;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		// Weapons are defined by gen_weapon from level, hands, effect, scale factor and class
		// group. Fields set after the call override what it derived.
		n = 36;
		// In the weapon calls the second argument is 0 on axes, lances, clubs, claymores and
		// spears, and 1 on the rest. The last argument stays the same within a kind of weapon: 3
		// for this axe and lance line, 0 and 4 for swords, 6 for daggers and whips, 1 for staves,
		// 5 and 7 for orbs and books, 8 for the evolving axes, and 10 for bows.
		item[n].name = "Knotted Branch";
		item[n].tile = 159;
		gen_weapon(n, 1, 0, 0, 0, 3);

		n = 37;
		item[n].name = "Stone Club";
		item[n].tile = 169;
		gen_weapon(n, 3, 0, 0, 0, 3);

		// Some indices are written as named constants. They only supply the number here; the
		// item's role comes from the fields set below.
		n = 38;
		item[n].name = "Woodsman's Axe";
		item[n].tile = 160;
		gen_weapon(n, 5, 0, 0, 0, 3);

		n = 39;
		item[n].name = "Iron Lance";
		item[n].tile = 161;
		gen_weapon(n, 7, 0, 0, 0, 3);

		n = 40;
		item[n].name = "Battle Axe";
		item[n].tile = 162;
		gen_weapon(n, 9, 0, 0, 0, 3);

		n = 41;
		item[n].name = "Krazeiee's Lance";
		item[n].tile = 163;
		// A non-zero effect with factor 1 gives the weapon a built-in effect. Plain weapons pass 0
		// and 0.
		gen_weapon(n, 11, 0, 23, 1, 3);

		n = 45;
		item[n].name = "Sharpened Stick";
		item[n].tile = 128;
		// Group 2 in a gen_weapon call appears on this stick only. Every other weapon in the
		// method uses 0, 1, 3, 4, 5, 6, 7, 8 or 10.
		gen_weapon(n, 1, 1, 0, 0, 2);

		n = 46;
		item[n].name = "Dagger";
		item[n].tile = 130;
		gen_weapon(n, 3, 1, 0, 0, 0);

		n = 47;
		item[n].name = "Short Sword";
		item[n].tile = 131;
		gen_weapon(n, 5, 1, 0, 0, 0);

		n = 48;
		item[n].name = "Iron Hammer";
		item[n].tile = 129;
		gen_weapon(n, 6, 1, 0, 0, 4);

		n = 49;
		item[n].name = "Long Sword";
		item[n].tile = 132;
		gen_weapon(n, 7, 1, 0, 0, 0);

		n = 50;
		item[n].name = "Rapier";
		item[n].tile = 168;
		gen_weapon(n, 8, 1, 0, 0, 6);

		n = 51;
		item[n].name = "Falchion";
		item[n].tile = 167;
		gen_weapon(n, 9, 1, 0, 0, 0);

		n = 54;
		item[n].name = "Defender's Blade";
		item[n].tile = 165;
		// The level-11 weapons at 41, 54, 55, 60 and 61 each name a built-in effect (23, 21, 22,
		// 42, 40) with factor 1, each in a different group (3, 4, 6, 7, 5). The weapons below
		// level 11 in this early block pass effect 0.
		gen_weapon(n, 11, 1, 21, 1, 4);

		n = 55;
		item[n].name = "Twisted Dagger";
		item[n].tile = 166;
		gen_weapon(n, 11, 1, 22, 1, 6);

		n = 58;
		item[n].name = "Novice's Staff";
		item[n].tile = 170;
		gen_weapon(n, 4, 1, 0, 0, 1);

		n = 59;
		item[n].name = "Mystic's Staff";
		item[n].tile = 171;
		gen_weapon(n, 7, 1, 0, 0, 1);

		n = 60;
		item[n].name = "Sparkling Rod";
		item[n].tile = 147;
		gen_weapon(n, 11, 1, 42, 1, 7);

		n = 61;
		item[n].name = "Staff of Life";
		item[n].tile = 164;
		gen_weapon(n, 11, 1, 40, 1, 5);

		// Armor comes from gen_armor(level, slot part, class group, factor). The tunic then opens
		// extra classes by hand and gets a fixed price after the call.
		n = 70;
		item[n].name = "Cloth Tunic";
		item[n].tile = 150;
		gen_armor(n, 1, 2, 1, 0);
		item[n].cls[4] = 1;
		item[n].cls[5] = 1;
		item[n].cls[0] = 1;
		item[n].cls[6] = 1;
		item[n].value = 4;

		n = 72;
		item[n].name = "Chain Coif";
		item[n].tile = 154;
		// Armor is not written in index order: 72 comes before 71, and 75 before 74. The second
		// gem_armor argument picks the piece: 3 on helms, coifs, caps and hoods; 1 on shields,
		// bucklers, bracers and wristwraps; 2 on body armor and robes. No entry reads a
		// neighbouring slot, so the order is free.
		gen_armor(n, 3, 3, 0, 0);

		n = 71;
		item[n].name = "Bark Shield";
		item[n].tile = 138;
		gen_armor(n, 2, 1, 0, 0);

		n = 73;
		item[n].name = "Chain Mail";
		item[n].tile = 152;
		gen_armor(n, 4, 2, 0, 0);

		n = 75;
		item[n].name = "Iron Helm";
		item[n].tile = 178;
		gen_armor(n, 7, 3, 0, 0);

		n = 74;
		item[n].name = "Iron Shield";
		item[n].tile = 149;
		gen_armor(n, 8, 1, 0, 0);

		n = 76;
		item[n].name = "Iron Half Plate";
		item[n].tile = 179;
		gen_armor(n, 9, 2, 0, 0);

		n = 77;
		item[n].name = "Heartwood Shield";
		item[n].tile = 157;
		// This is the only early armor with a non-zero factor. The other pieces from 70 to 89 pass
		// 0.
		gen_armor(n, 11, 1, 0, 1);
		// unique = 1 keeps the final pass from resetting this item's rarity.
		item[n].unique = 1;

		n = 78;
		item[n].name = "Hide Cap";
		item[n].tile = 180;
		// Class group 1 marks the tunic and the hide pieces 78..83, group 0 the iron and chain
		// pieces, and group 2 the Novice and Mystic caster gear. Later leather lines switch to
		// group 3 and chain lines to group 4, while group 8 is used for berets, wristwraps and
		// vests.
		gen_armor(n, 2, 3, 1, 0);

		n = 79;
		item[n].name = "Hide Buckler";
		item[n].tile = 181;
		gen_armor(n, 3, 1, 1, 0);

		n = 80;
		item[n].name = "Hide Armor";
		item[n].tile = 182;
		gen_armor(n, 5, 2, 1, 0);

		n = 81;
		item[n].name = "Leather Cap";
		item[n].tile = 153;
		gen_armor(n, 6, 3, 1, 0);

		n = 82;
		item[n].name = "Leather Buckler";
		item[n].tile = 148;
		gen_armor(n, 7, 1, 1, 0);

		n = 83;
		item[n].name = "Leather Armor";
		item[n].tile = 151;
		gen_armor(n, 9, 2, 1, 0);

		n = 84;
		item[n].name = "Novice's Hood";
		item[n].tile = 183;
		// Caster gear adds small stat bonuses after gen_armor, so those lines must stay after the
		// call or they would be overwritten.
		gen_armor(n, 1, 3, 2, 0);
		item[n].stat[5] = 1;

		n = 85;
		item[n].name = "Novice's Shield";
		item[n].tile = 184;
		gen_armor(n, 3, 1, 2, 0);
		item[n].stat[6] = 1;

		n = 86;
		item[n].name = "Novice's Robe";
		item[n].tile = 185;
		gen_armor(n, 4, 2, 2, 0);
		item[n].stat[6] = 1;
		item[n].stat[5] = 1;

		n = 87;
		item[n].name = "Mystic's Hood";
		item[n].tile = 186;
		gen_armor(n, 5, 3, 2, 0);
		item[n].stat[5] = 2;

		n = 88;
		item[n].name = "Mystic's Shield";
		item[n].tile = 187;
		gen_armor(n, 7, 1, 2, 0);
		item[n].stat[6] = 2;

		n = 89;
		item[n].name = "Mystic's Robe";
		item[n].tile = 188;
		gen_armor(n, 9, 2, 2, 0);
		item[n].stat[6] = 2;
		item[n].stat[5] = 2;

		n = 122;
		item[n].name = "Symbol of Resurrection";
		// The price is set after gen_item so the generated one is replaced. rarity 1 is fixed here
		// because the final pass only fills in rarities still at -1.
		gen_item(n, 11, 1, 1, 510, 1);
		item[n].value = 500;
		item[n].stack = 100;
		item[n].tile = 189;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].rarity = 1;

		n = 125;
		item[n].name = "Silver Long Sword";
		item[n].tile = 192;
		// Indices 125..134 form one sword line of group 4 at levels 10, 13, 15, 20, 25, 30, 35,
		// 40, 45 and 50. Every second step names an effect, 200 to 204, with factor 1, and the
		// level-50 top uses 1.5. The plain steps pass 0 for both effect and factor.
		gen_weapon(n, 10, 1, 0, 0, 4);

		n = 126;
		item[n].name = "Golem's Hammer";
		item[n].tile = 193;
		gen_weapon(n, 13, 1, 200, 1, 4);

		n = 127;
		item[n].name = "Steel Broadsword";
		item[n].tile = 194;
		gen_weapon(n, 15, 1, 0, 0, 4);

		n = 128;
		item[n].name = "Sword of the Guardian";
		item[n].tile = 195;
		gen_weapon(n, 20, 1, 201, 1, 4);

		n = 129;
		item[n].name = "Etched Knight's Sword";
		item[n].tile = 196;
		gen_weapon(n, 25, 1, 0, 0, 4);

		n = 130;
		item[n].name = "Falchion of the Sky";
		item[n].tile = 197;
		gen_weapon(n, 30, 1, 202, 1, 4);

		n = 131;
		item[n].name = "Dwarven Hammer";
		item[n].tile = 198;
		gen_weapon(n, 35, 1, 0, 0, 4);

		n = 132;
		item[n].name = "Protector's Claymore";
		item[n].tile = 199;
		gen_weapon(n, 40, 1, 203, 1, 4);

		n = 133;
		item[n].name = "Black Steel Broadsword";
		item[n].tile = 200;
		gen_weapon(n, 45, 1, 0, 0, 4);

		n = 134;
		item[n].name = "Vindication";
		item[n].tile = 201;
		// Factor 1.5 on a level-50 weapon gives the top piece of each line its stronger roll.
		gen_weapon(n, 50, 1, 204, 1.5f, 4);

		n = 136;
		item[n].name = "Silver War Axe";
		item[n].tile = 203;
		// The axe and lance line at 136..145 repeats those levels with hands 0, group 3 and
		// effects 206..210. Two of its effect steps, 139 and 141, pass AVATAR_SCALE as the factor
		// instead of 1.
		gen_weapon(n, 10, 0, 0, 0, 3);

		n = 137;
		item[n].name = "Fiery Crusher";
		item[n].tile = 204;
		gen_weapon(n, 13, 0, 206, 1, 3);

		n = 138;
		item[n].name = "Steel Lance";
		item[n].tile = 205;
		gen_weapon(n, 15, 0, 0, 0, 3);

		n = 139;
		item[n].name = "Edge of Frenzy";
		item[n].tile = 206;
		gen_weapon(n, 20, 0, 207, AVATAR_SCALE, 3);

		n = 140;
		item[n].name = "Etched Bastard Sword";
		item[n].tile = 207;
		gen_weapon(n, 25, 0, 0, 0, 3);

		n = 141;
		item[n].name = "Warhammer of Wrath";
		item[n].tile = 208;
		gen_weapon(n, 30, 0, 208, AVATAR_SCALE, 3);

		n = 142;
		item[n].name = "Dwarven Battle Axe";
		item[n].tile = 209;
		gen_weapon(n, 35, 0, 0, 0, 3);

		n = 143;
		item[n].name = "Strength of Ice";
		item[n].tile = 210;
		gen_weapon(n, 40, 0, 209, 1, 3);

		n = 144;
		item[n].name = "Black Steel Lance";
		item[n].tile = 211;
		gen_weapon(n, 45, 0, 0, 0, 3);

		n = 145;
		item[n].name = "Massacre";
		item[n].tile = 212;
		gen_weapon(n, 50, 0, 210, 1.5f, 3);

		n = 146;
		item[n].name = "Silver Dagger";
		item[n].tile = 213;
		// The dagger and whip line at 146..155 repeats the same ten levels with group 6 and
		// effects 211..215. It ends with Malice at level 50 and factor 1.5.
		gen_weapon(n, 10, 1, 0, 0, 6);

		n = 147;
		item[n].name = "Rapier of Speed";
		item[n].tile = 214;
		gen_weapon(n, 13, 1, 211, 1, 6);

		n = 148;
		item[n].name = "Steel Spiked Whip";
		item[n].tile = 215;
		gen_weapon(n, 15, 1, 0, 0, 6);

		n = 149;
		item[n].name = "Fiend's Bite";
		item[n].tile = 216;
		gen_weapon(n, 20, 1, 212, 1, 6);

		n = 150;
		item[n].name = "Etched Dagger";
		item[n].tile = 217;
		gen_weapon(n, 25, 1, 0, 0, 6);

		n = 151;
		item[n].name = "Soulstealer";
		item[n].tile = 218;
		gen_weapon(n, 30, 1, 213, 1, 6);

		n = 152;
		item[n].name = "Dwarven Cutlass";
		item[n].tile = 219;
		gen_weapon(n, 35, 1, 0, 0, 6);

		n = 153;
		item[n].name = "Assassin's Stiletto";
		item[n].tile = 220;
		gen_weapon(n, 40, 1, 214, 1, 6);

		n = 154;
		item[n].name = "Black Steel Dagger";
		item[n].tile = 221;
		gen_weapon(n, 45, 1, 0, 0, 6);

		n = 155;
		item[n].name = "Malice";
		item[n].tile = 222;
		gen_weapon(n, 50, 1, 215, 1.5f, 6);

		n = 156;
		item[n].name = "Gemmed Staff";
		item[n].tile = 223;
		// Staves take a small factor (0.25) instead of 0 or 1; this is how this weapon group is
		// scaled.
		gen_weapon(n, 12, 1, 0, 0.25f, 1);

		n = 157;
		// The staff line climbs 11 levels per step (12, 23, 34, 45) with no effect. 160..167
		// follow as two lines of orbs and books: group 5 with effects 509, 517, 528, 545, and
		// group 7 with 708, 715, 723, 734, at levels 18, 27, 38 and 50.
		item[n].name = "Birchwood Rod";
		item[n].tile = 224;
		gen_weapon(n, 23, 1, 0, 0.25f, 1);

		n = 158;
		item[n].name = "Maple Rod";
		item[n].tile = 225;
		gen_weapon(n, 34, 1, 0, 0.25f, 1);

		n = 159;
		item[n].name = "Heartwood Staff";
		item[n].tile = 226;
		gen_weapon(n, 45, 1, 0, 0.25f, 1);

		n = 160;
		item[n].name = "Orb of Blue Light";
		item[n].tile = 227;
		gen_weapon(n, 18, 1, 509, AVATAR_SCALE, 5);

		n = 161;
		item[n].name = "Lifegiver";
		item[n].tile = 228;
		gen_weapon(n, 27, 1, 517, AVATAR_SCALE, 5);

		n = 162;
		item[n].name = "Priest's Compendium";
		item[n].tile = 229;
		gen_weapon(n, 38, 1, 528, AVATAR_SCALE, 5);

		n = 163;
		item[n].name = "Gift of Life";
		item[n].tile = 230;
		gen_weapon(n, 50, 1, 545, 1.5f, 5);

		n = 164;
		item[n].name = "Orb of Darkness";
		item[n].tile = 231;
		gen_weapon(n, 18, 1, 708, AVATAR_SCALE, 7);

		n = 165;
		item[n].name = "Rod of the Earth";
		item[n].tile = 232;
		gen_weapon(n, 27, 1, 715, AVATAR_SCALE, 7);

		n = 166;
		item[n].name = "Wizard's Lexicon";
		item[n].tile = 233;
		gen_weapon(n, 38, 1, 723, AVATAR_SCALE, 7);

		n = 167;
		item[n].name = "Firestorm";
		item[n].tile = 234;
		gen_weapon(n, 50, 1, 734, 1.5f, 7);

		// Tomes are made in blocks: create_tomes(start index, first effect, last effect, class,
		// tier suffix). The index ranges chosen here must not overlap the scroll and set ranges
		// used below.
		n = 650;
		// For each of classes 1, 4 and 5, the first tier starts at the same number as its first
		// effect (650, 500, 700). The two higher tiers start at fixed blocks from 1500 to 2000,
		// spaced by 100. Only the effect range and the suffix change between the three calls of a
		// class.
		create_tomes(n, 650, 699, 1, 0);

		n = 1500;
		create_tomes(n, 750, 799, 1, 1);

		n = 1600;
		create_tomes(n, 1050, 1100, 1, 2);

		n = 500;
		create_tomes(n, 500, 549, 4, 0);

		n = 1700;
		create_tomes(n, 1500, 1600, 4, 1);

		n = 1800;
		create_tomes(n, 1600, 1699, 4, 2);

		n = 700;
		create_tomes(n, 700, 749, 5, 0);

		n = 1900;
		create_tomes(n, 1700, 1800, 5, 1);

		n = 2000;
		create_tomes(n, 1800, 1900, 5, 2);

		// Builds one scroll per castable effect, starting at 1001 and moving up one slot at
		// a time.
		n = 1001;
		// The loop walks the effect table in index order, so each scroll's item index depends on
		// how many castable effects come before its spell. Adding or removing one castable effect
		// moves every later scroll by one slot. It also moves anything that finds scrolls by
		// index, such as the recipe search below.
		for (int i = 0;i < effects;i++)
		{
			// Only effects with an MP cost become scrolls. Effects 520, 305 and 306 are skipped;
			// 305 and 306 back the boxed and bottled items defined further down. Names containing
			// "II" are skipped too, so each spell yields one scroll for its base rank.
			if (effect[i].mp_cost > 0)
			if (i != 520 && i != 305 && i != 306)
			if (effect[i].name.Contains("II") == false)
			{
				// effect is stored first because the name, level and price that follow all read
				// back through effect[item[n].effect].
				item[n].effect = i;
				item[n].stack = 100;
				item[n].rarity = 0;
				item[n].name = "Scroll: " + effect[item[n].effect].name;
				item[n].effect_type = 1;
				item[n].tile = 133;
				// The spell's level becomes the scroll's level. The price formula and the rare
				// test read this copy, while the class and unique test below reads
				// effect[i].stat[7] directly.
				item[n].stat[7] = effect[item[n].effect].stat[7];
				// Price scales with the spell's level. For example, gold_per_lv 1000 gives 1000 *
				// 0.3 / 3 + 2 = 102.
				item[n].value = (int)(gold_per_lv[item[n].stat[7]] * 0.3 / 3) + 2;

				for (int j = 0;j < 7;j++) item[n].cls[j] = 1;

				// High-level spells give rare scrolls.
				if (item[n].stat[7] >= 71) item[n].rarity = 1;

				// Effects above level 100 copy the spell's own class limits and are marked unique,
				// so they are not open to every class.
				if (effect[i].stat[7] > 100)
				{
					for (int j = 0;j < 7;j++) item[n].cls[j] = effect[i].cls[j];

					item[n].unique = 1;
				}

				// n moves only for effects that passed every filter, so scrolls sit back to back
				// with no empty slots. After the jump, later scrolls fill 2500, 2501 and onward.
				n++;

				// At 1100 the scroll run jumps to 2500 so it does not write over the fixed items
				// that start there.
				if (n == 1100) n = 2500;
			}
		}

		// High tier tomes start at 3500, one per castable effect above level 50, in effect order.
		n = 3500;
		// Unlike the scroll loop, this loop keeps rank II and III spells and has no skip list.
		// Every castable effect above level 50 gets a tome, in effect order from 3500.
		for (int i = 0;i < effects;i++)
		{
			if (effect[i].mp_cost > 0)
			{
				if (effect[i].stat[7] > 50)
				{
					// The class defaults to 5. If several flags are set, the first match in the
					// order 4, 5, 1 wins.
					int ccls = 5;

					if (effect[i].cls[4] == 1) ccls = 4;
					else if (effect[i].cls[5] == 1) ccls = 5;
					else if (effect[i].cls[1] == 1) ccls = 1;

					// suffix selects the tome tier passed to create_tomes: 0 for a base spell, 1
					// for rank II and 2 for rank III.
					int suffix = 0;

					// " III" is tested before " II" because every " III" name also contains " II".
					if (effect[i].name.Contains(" III")) suffix = 2;
					else if (effect[i].name.Contains(" II")) suffix = 1;

					// A rank II spell at a high enough level is promoted to the top tome tier.
					if (suffix == 1 && effect[i].stat[7] >= 71) suffix = 2;

					// Passing i as both the first and the last effect limits this call to the
					// current effect, unlike the range calls earlier.
					create_tomes(n, i, i, ccls, suffix);

					// add_recipe's first argument matches the number of ingredients it uses. Here
					// it is 2, for the scroll j and a parchment, with 0 in the third place; the
					// set recipes below pass 3 with three ingredients. In every call the last
					// argument is the item produced, n.
					if (effect[i].stat[7] > 100)
					{
						item[n].unique = 1;

						// The rank suffix is stripped so the spell's scroll can be found by its
						// base name.
						string item_name = effect[i].name.Replace(" III", "").Replace(" II", "");

						// Looks for matching scrolls in 2636..2659 only; scrolls outside that
						// window get no recipe. The parchment grade (5775, 5776, 5777) follows the
						// spell's rank.
						for (int j = 2636;j < 2660;j++)
						{
							// Contains matches any name holding "Scroll: " plus the base name. A
							// base name that begins another spell's name therefore matches both
							// scrolls, and each match adds its own recipe for the same tome.
							if (item[j].name.Contains("Scroll: " + item_name))
							{
								if (effect[i].name.Contains(" III")) add_recipe(2, j, 5777, 0, n);
								else if (effect[i].name.Contains(" II")) add_recipe(2, j, 5776, 0, n);
								else add_recipe(2, j, 5775, 0, n);
							}
						}
					}

					// Advances only when a tome was made, so the tomes stay contiguous.
					n++;
				}
			}
		}

		n = 200;
		// Plate tiers from 200 come in threes: helm, shield, body. Each factor-1 trio sits two
		// levels above the factor-0 trio before it, with the body at 1.5. For example, 12/14/18 is
		// followed by 14/16/20, and 22/24/28 by 24/26/30.
		item[n].name = "Iron Reinforced Helm";
		item[n].tile = 256;
		gen_armor(n, 12, 3, 0, 0);

		n = 201;
		item[n].name = "Iron Reinforced Shield";
		item[n].tile = 257;
		gen_armor(n, 14, 1, 0, 0);

		n = 202;
		item[n].name = "Iron Full Plate";
		item[n].tile = 258;
		gen_armor(n, 18, 2, 0, 0);

		n = 203;
		item[n].name = "Blue Iron Helm";
		item[n].tile = 259;
		gen_armor(n, 14, 3, 0, 1);

		n = 204;
		item[n].name = "Blue Iron Shield";
		item[n].tile = 260;
		gen_armor(n, 16, 1, 0, 1);

		n = 205;
		item[n].name = "Blue Iron Breastplate";
		item[n].tile = 261;
		gen_armor(n, 20, 2, 0, 1.5f);

		n = 206;
		item[n].name = "Steel Helm";
		item[n].tile = 262;
		gen_armor(n, 22, 3, 0, 0);

		n = 207;
		item[n].name = "Steel Shield";
		item[n].tile = 263;
		gen_armor(n, 24, 1, 0, 0);

		n = 208;
		item[n].name = "Steel Full Plate";
		item[n].tile = 264;
		gen_armor(n, 28, 2, 0, 0);

		n = 209;
		item[n].name = "Drakescale Helm";
		item[n].tile = 265;
		gen_armor(n, 24, 3, 0, 1);

		n = 210;
		item[n].name = "Drakescale Shield";
		item[n].tile = 266;
		gen_armor(n, 26, 1, 0, 1);

		n = 211;
		item[n].name = "Drakescale Breastplate";
		item[n].tile = 267;
		gen_armor(n, 30, 2, 0, 1.5f);

		n = 218;
		// Drops tied to a collection set value 0 and quest 1. Plot items and keys instead set
		// value -1 and leave quest alone.
		item[n].name = "Werewolf Paw";
		// collect links a drop to a collection target. The final pass forces stack 100 for every
		// collect value above 1.
		item[n].collect = 17;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 4598;

		n = 219;
		item[n].name = "Venemous Fiend Tail";
		item[n].collect = 16;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 4600;

		n = 220;
		item[n].name = "Bugoon Eye";
		item[n].collect = 13;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 4665;

		n = 221;
		item[n].name = "Grey Wolf Paw";
		item[n].collect = 5;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 4599;

		n = 222;
		item[n].name = "Demon Bat Tail";
		item[n].collect = 7;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 4597;

		n = 224;
		item[n].name = "Hardened Leather Cap";
		item[n].tile = 320;
		// Leather tiers 224..235 use class group 3 with the same level pattern as the plate tiers
		// from 200. That is 12/14/18, then 14/16/20 with 1.5 on the body, then 22/24/28 and
		// 24/26/30.
		gen_armor(n, 12, 3, 3, 0);

		n = 225;
		item[n].name = "Hardened Leather Bracers";
		item[n].tile = 321;
		gen_armor(n, 14, 1, 3, 0);

		n = 226;
		item[n].name = "Hardened Leather Armor";
		item[n].tile = 322;
		gen_armor(n, 18, 2, 3, 0);

		n = 227;
		item[n].name = "Imbued Leather Cap";
		item[n].tile = 323;
		gen_armor(n, 14, 3, 3, 1);

		n = 228;
		item[n].name = "Imbued Leather Bracers";
		item[n].tile = 324;
		gen_armor(n, 16, 1, 3, 1);

		n = 229;
		item[n].name = "Imbued Leather Armor";
		item[n].tile = 325;
		gen_armor(n, 20, 2, 3, 1.5f);

		n = 230;
		item[n].name = "Lion Hide Helm";
		item[n].tile = 326;
		gen_armor(n, 22, 3, 3, 0);

		n = 231;
		item[n].name = "Lion Hide Bracers";
		item[n].tile = 327;
		gen_armor(n, 24, 1, 3, 0);

		n = 232;
		item[n].name = "Lion Hide Armor";
		item[n].tile = 328;
		gen_armor(n, 28, 2, 3, 0);

		n = 233;
		item[n].name = "Fiendish Helm";
		item[n].tile = 329;
		gen_armor(n, 24, 3, 3, 1);

		n = 234;
		item[n].name = "Fiendish Bracers";
		item[n].tile = 330;
		gen_armor(n, 26, 1, 3, 1);

		n = 235;
		item[n].name = "Fiendish Armor";
		item[n].tile = 331;
		gen_armor(n, 30, 2, 3, 1.5f);

		n = 236;
		item[n].name = "Silver Chain Coif";
		item[n].tile = 384;
		// Chain tiers 236..247 repeat that pattern with group 4. The caster tiers 248..259 repeat
		// it with group 2, where two pieces of the last trio pass AVATAR_SCALE instead of 1.
		gen_armor(n, 12, 3, 4, 0);

		n = 237;
		item[n].name = "Silver Chain Bracers";
		item[n].tile = 385;
		gen_armor(n, 14, 1, 4, 0);

		n = 238;
		item[n].name = "Silver Chain Mail";
		item[n].tile = 386;
		gen_armor(n, 18, 2, 4, 0);

		n = 239;
		item[n].name = "Imbued Chain Coif";
		item[n].tile = 387;
		gen_armor(n, 14, 3, 4, 1);

		n = 240;
		item[n].name = "Imbued Chain Bracers";
		item[n].tile = 388;
		gen_armor(n, 16, 1, 4, 1);

		n = 241;
		item[n].name = "Imbued Chain Armor";
		item[n].tile = 389;
		gen_armor(n, 20, 2, 4, 1.5f);

		n = 242;
		item[n].name = "Mammoth Linked Helm";
		item[n].tile = 390;
		gen_armor(n, 22, 3, 4, 0);

		n = 243;
		item[n].name = "Mammoth Linked Bracers";
		item[n].tile = 391;
		gen_armor(n, 24, 1, 4, 0);

		n = 244;
		item[n].name = "Mammoth Linked Armor";
		item[n].tile = 392;
		gen_armor(n, 28, 2, 4, 0);

		n = 245;
		item[n].name = "Hydra Linked Helm";
		item[n].tile = 393;
		gen_armor(n, 24, 3, 4, 1);

		n = 246;
		item[n].name = "Hydra Linked Bracers";
		item[n].tile = 394;
		gen_armor(n, 26, 1, 4, 1);

		n = 247;
		item[n].name = "Hydra Bone Armor";
		item[n].tile = 395;
		gen_armor(n, 30, 2, 4, 1.5f);

		n = 248;
		item[n].name = "Silk Woven Hood";
		item[n].tile = 448;
		gen_armor(n, 12, 3, 2, 0);

		n = 249;
		item[n].name = "Silk Lined Shield";
		item[n].tile = 449;
		gen_armor(n, 14, 1, 2, 0);

		n = 250;
		item[n].name = "Silk Woven Robe";
		item[n].tile = 450;
		gen_armor(n, 18, 2, 2, 0);

		n = 251;
		item[n].name = "Elven Hood";
		item[n].tile = 451;
		gen_armor(n, 14, 3, 2, 1);

		n = 252;
		item[n].name = "Elven Shield";
		item[n].tile = 452;
		gen_armor(n, 16, 1, 2, 1);

		n = 253;
		item[n].name = "Elven Robe";
		item[n].tile = 453;
		gen_armor(n, 20, 2, 2, 1.5f);

		n = 254;
		item[n].name = "Netherstitch Hood";
		item[n].tile = 454;
		gen_armor(n, 22, 3, 2, 0);

		n = 255;
		item[n].name = "Nethercast Shield";
		item[n].tile = 455;
		gen_armor(n, 24, 1, 2, 0);

		n = 256;
		item[n].name = "Netherstitch Robe";
		item[n].tile = 456;
		gen_armor(n, 28, 2, 2, 0);

		n = 257;
		item[n].name = "Spellbinder's Hood";
		item[n].tile = 457;
		gen_armor(n, 24, 3, 2, AVATAR_SCALE);

		n = 258;
		item[n].name = "Spellbinder's Shield";
		item[n].tile = 458;
		gen_armor(n, 26, 1, 2, AVATAR_SCALE);

		n = 259;
		item[n].name = "Spellbinder's Robe";
		item[n].tile = 459;
		gen_armor(n, 30, 2, 2, 1.5f);

		n = 260;
		item[n].name = "Goblinoid Foot";
		item[n].collect = 11;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 251;

		n = 261;
		item[n].name = "Toxic Jelly's Eyepatch";
		item[n].collect = 4;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 250;

		n = 262;
		item[n].name = "Glob of Yellow Slime";
		item[n].quest = 1;
		item[n].collect = 2;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 249;

		n = 263;
		item[n].name = "Frozen Wisp Tooth";
		item[n].quest = 1;
		item[n].collect = 21;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 248;

		n = 264;
		item[n].name = "Wizard's Gem";
		item[n].quest = 1;
		item[n].collect = 19;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 247;

		n = 265;
		item[n].name = "Green Snake Head";
		item[n].collect = 23;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 246;

		n = 266;
		item[n].name = "Deadly Serpent Head";
		item[n].collect = 27;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 245;

		n = 267;
		item[n].name = "River Snake Head";
		item[n].collect = 24;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 244;

		n = 268;
		item[n].name = "Sun Snake Head";
		item[n].collect = 25;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 243;

		n = 269;
		item[n].name = "Nether Serpent Head";
		item[n].collect = 28;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 242;

		n = 270;
		item[n].name = "Red Scale Snake Head";
		item[n].collect = 26;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 241;

		n = 271;
		item[n].name = "Bright Serpent Head";
		item[n].collect = 29;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 240;

		n = 272;
		// Megazerker's head sets quest but no collect value and no stack. collect stays -1, so the
		// final pass does not give it stack 100.
		item[n].name = "Head of Megazerker";
		item[n].quest = 1;
		item[n].value = 0;
		item[n].tile = 239;

		n = 273;
		item[n].name = "Potion of Light Healing";
		// Healing potions share tile 142 and cooldown 1; mana potions share
		// tile 141 and cooldown 2. The cooldown value tells the two kinds apart.
		gen_item(n, 5, 0.3f, 1f, 80, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 274;
		item[n].name = "Potion of Light Mana";
		gen_item(n, 5, 0.35f, 0.5f, 81, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 275;
		item[n].name = "Potion of Healing";
		gen_item(n, 15, 0.3f, 1f, 82, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 276;
		item[n].name = "Potion of Mana";
		gen_item(n, 15, 0.35f, 0.5f, 83, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 277;
		item[n].name = "Potion of Greater Healing";
		gen_item(n, 26, 0.3f, 1f, 84, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 278;
		item[n].name = "Potion of Greater Mana";
		gen_item(n, 26, 0.35f, 0.5f, 85, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 279;
		item[n].name = "Potion of Celestial Healing";
		gen_item(n, 36, 0.3f, 1f, 76, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 280;
		item[n].name = "Potion of Celestial Mana";
		gen_item(n, 36, 0.35f, 0.5f, 77, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 281;
		item[n].name = "Potion of Righteous Healing";
		gen_item(n, 46, 0.3f, 1f, 78, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 282;
		item[n].name = "Potion of Righteous Mana";
		gen_item(n, 46, 0.35f, 0.5f, 79, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 283;
		item[n].name = "Potion of Superior Healing";
		gen_item(n, 56, 0.3f, 1f, 253, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 284;
		item[n].name = "Potion of Superior Mana";
		gen_item(n, 56, 0.35f, 0.5f, 254, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 285;
		item[n].name = "Potion of Planar Healing";
		gen_item(n, 66, 0.3f, 1f, 309, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 286;
		item[n].name = "Potion of Planar Mana";
		gen_item(n, 66, 0.35f, 0.5f, 313, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 295;
		item[n].name = "Light Elixir";
		// The elixirs set rarity directly, 1 for Light Elixir and Elixir and 2 for Greater Elixir,
		// so the final pass never fills it. Each also carries a gem price: 30 and 60 in the first
		// gem kind, and 1 in the second.
		gen_item(n, 20, 0.3f, 1f, 88, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		// gem_cost_1, 2 and 3 are prices in the three gem kinds. Any gem cost below the level
		// threshold makes the final pass set the item unique with value 0.
		item[n].gem_cost_1 = 30;
		item[n].rarity = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 296;
		item[n].name = "Elixir";
		gen_item(n, 40, 0.3f, 1f, 89, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_1 = 60;
		item[n].rarity = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 297;
		item[n].name = "Greater Elixir";
		gen_item(n, 60, 0.3f, 1f, 90, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_2 = 1;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 300;
		item[n].name = "White Steel Helm";
		item[n].tile = 268;
		// The White Steel, Glowing, Dwarven and Dragonscale trios at 300..311 continue the plate
		// pattern twenty levels higher: 32/34/38, 34/36/40, 42/44/48 and 44/46/50.
		gen_armor(n, 32, 3, 0, 0);

		n = 301;
		item[n].name = "White Steel Shield";
		item[n].tile = 269;
		gen_armor(n, 34, 1, 0, 0);

		n = 302;
		item[n].name = "White Steel Plate";
		item[n].tile = 270;
		gen_armor(n, 38, 2, 0, 0);

		n = 303;
		item[n].name = "Glowing Helm";
		item[n].tile = 271;
		gen_armor(n, 34, 3, 0, 1);

		n = 304;
		item[n].name = "Glowing Shield";
		item[n].tile = 272;
		gen_armor(n, 36, 1, 0, 1);

		n = 305;
		item[n].name = "Glowing Breastplate";
		item[n].tile = 273;
		gen_armor(n, 40, 2, 0, 1.5f);

		n = 306;
		item[n].name = "Dwarven Crafted Helm";
		item[n].tile = 274;
		gen_armor(n, 42, 3, 0, 0);

		n = 307;
		item[n].name = "Dwarven Crafted Shield";
		item[n].tile = 275;
		gen_armor(n, 44, 1, 0, 0);

		n = 308;
		item[n].name = "Dwarven Crafted Plate";
		item[n].tile = 276;
		gen_armor(n, 48, 2, 0, 0);

		n = 309;
		item[n].name = "Dragonscale Helm";
		item[n].tile = 277;
		gen_armor(n, 44, 3, 0, 1);

		n = 310;
		item[n].name = "Dragonscale Shield";
		item[n].tile = 278;
		gen_armor(n, 46, 1, 0, 1);

		n = 311;
		item[n].name = "Dragonscale Breastplate";
		item[n].tile = 279;
		gen_armor(n, 50, 2, 0, 1.5f);

		n = 350;
		item[n].name = "White Leather Cap";
		item[n].tile = 332;
		// The leather trios at 350..361 use the same levels as the plate trios at 300..311, with
		// class group 3.
		gen_armor(n, 32, 3, 3, 0);

		n = 351;
		item[n].name = "White Leather Bracers";
		item[n].tile = 333;
		gen_armor(n, 34, 1, 3, 0);

		n = 352;
		item[n].name = "White Leather Armor";
		item[n].tile = 334;
		gen_armor(n, 38, 2, 3, 0);

		n = 353;
		item[n].name = "Impskin Leather Cap";
		item[n].tile = 335;
		gen_armor(n, 34, 3, 3, 1);

		n = 354;
		item[n].name = "Impskin Leather Bracers";
		item[n].tile = 336;
		gen_armor(n, 36, 1, 3, 1);

		n = 355;
		item[n].name = "Impskin Leather Armor";
		item[n].tile = 337;
		gen_armor(n, 40, 2, 3, 1.5f);

		n = 356;
		item[n].name = "Rhino Hide Helm";
		item[n].tile = 338;
		gen_armor(n, 42, 3, 3, 0);

		n = 357;
		item[n].name = "Rhino Hide Bracers";
		item[n].tile = 339;
		gen_armor(n, 44, 1, 3, 0);

		n = 358;
		item[n].name = "Rhino Hide Armor";
		item[n].tile = 340;
		gen_armor(n, 48, 2, 3, 0);

		n = 359;
		item[n].name = "Demonskin Helm";
		item[n].tile = 341;
		gen_armor(n, 44, 3, 3, 1);

		n = 360;
		item[n].name = "Demonskin Bracers";
		item[n].tile = 342;
		gen_armor(n, 46, 1, 3, 1);

		n = 361;
		item[n].name = "Demonskin Armor";
		item[n].tile = 343;
		gen_armor(n, 50, 2, 3, 1.5f);

		// `levels` is used here only as a number, for both the index and, further down, a tile.
		n = levels;
		item[n].name = "Linked Steel Coif";
		item[n].tile = 396;
		gen_armor(n, 32, 3, 4, 0);

		n = 401;
		item[n].name = "Linked Steel Bracers";
		item[n].tile = 397;
		gen_armor(n, 34, 1, 4, 0);

		n = 402;
		item[n].name = "Linked Steel Mail";
		item[n].tile = 398;
		gen_armor(n, 38, 2, 4, 0);

		n = 403;
		item[n].name = "Ogre's Chain Coif";
		item[n].tile = 399;
		gen_armor(n, 34, 3, 4, 1);

		n = 404;
		item[n].name = "Ogre's Chain Bracers";
		item[n].tile = levels;
		gen_armor(n, 36, 1, 4, 1);

		n = 405;
		item[n].name = "Ogre's Chain Mail";
		item[n].tile = 401;
		gen_armor(n, 40, 2, 4, 1.5f);

		n = 406;
		item[n].name = "Dwarven Chain Helm";
		item[n].tile = 402;
		gen_armor(n, 42, 3, 4, 0);

		n = 407;
		item[n].name = "Dwarven Chain Bracers";
		item[n].tile = 403;
		gen_armor(n, 44, 1, 4, 0);

		n = 408;
		item[n].name = "Dwarven Chain Armor";
		item[n].tile = 404;
		gen_armor(n, 48, 2, 4, 0);

		n = 409;
		item[n].name = "Blood Linked Helm";
		item[n].tile = 405;
		gen_armor(n, 44, 3, 4, 1);

		n = 410;
		item[n].name = "Blood Linked Bracers";
		item[n].tile = 406;
		gen_armor(n, 46, 1, 4, 1);

		n = 411;
		item[n].name = "Blood Linked Mail";
		item[n].tile = 407;
		gen_armor(n, 50, 2, 4, 1.5f);

		n = 450;
		item[n].name = "Black Silk Hood";
		item[n].tile = 460;
		// The caster trios at 450..461 use the same levels again with group 2. Two of their factor
		// steps pass AVATAR_SCALE instead of 1.
		gen_armor(n, 32, 3, 2, 0);

		n = 451;
		item[n].name = "Blackened Shield";
		item[n].tile = 461;
		gen_armor(n, 34, 1, 2, 0);

		n = 452;
		item[n].name = "Black Silk Robe";
		item[n].tile = 462;
		gen_armor(n, 38, 2, 2, 0);

		n = 453;
		item[n].name = "Hood of the Sky";
		item[n].tile = 463;
		gen_armor(n, 34, 3, 2, 1);

		n = 454;
		item[n].name = "Shield of the Sky";
		item[n].tile = 464;
		gen_armor(n, 36, 1, 2, 1);

		n = 455;
		item[n].name = "Robe of the Sky";
		item[n].tile = 465;
		gen_armor(n, 40, 2, 2, 1.5f);

		n = 456;
		item[n].name = "Steelthreaded Hood";
		item[n].tile = 466;
		gen_armor(n, 42, 3, 2, 0);

		n = 457;
		item[n].name = "Steelthreaded Shield";
		item[n].tile = 467;
		gen_armor(n, 44, 1, 2, 0);

		n = 458;
		item[n].name = "Steelthreaded Robe";
		item[n].tile = 468;
		gen_armor(n, 48, 2, 2, 0);

		n = 459;
		item[n].name = "Hood of the Archmage";
		item[n].tile = 469;
		gen_armor(n, 44, 3, 2, AVATAR_SCALE);

		n = 460;
		item[n].name = "Shield of the Archmage";
		item[n].tile = 470;
		gen_armor(n, 46, 1, 2, AVATAR_SCALE);

		n = 461;
		item[n].name = "Robe of the Archmage";
		item[n].tile = 471;
		gen_armor(n, 50, 2, 2, 1.5f);

		n = 462;
		item[n].name = "Fiendling's Tail";
		// The drops from 462 to 478 follow the same collect pattern. Index 472 is not written, so
		// it keeps its reset name.
		item[n].collect = 3;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 306;

		n = 463;
		item[n].name = "Supernatural Wisp's Tooth";
		item[n].collect = 47;
		item[n].tile = 307;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 464;
		item[n].name = "Hell Bat's Tail";
		item[n].collect = 39;
		item[n].tile = 308;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 465;
		item[n].name = "Mutated Cocoon Eye";
		item[n].collect = 38;
		item[n].tile = 309;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 466;
		item[n].name = "Fiery Slime Eye";
		item[n].collect = 37;
		item[n].tile = 310;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 467;
		item[n].name = "Red Drake Tail";
		item[n].collect = 32;
		item[n].tile = 311;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 468;
		item[n].name = "Blue Drake Tail";
		item[n].collect = 31;
		item[n].tile = 312;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 469;
		item[n].name = "Green Drake Tail";
		item[n].collect = 30;
		item[n].tile = 313;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 470;
		item[n].name = "Feral Goblin Foot";
		item[n].collect = 43;
		item[n].tile = 314;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 471;
		item[n].name = "Deep Goblin Foot";
		item[n].collect = 46;
		item[n].tile = 315;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 473;
		item[n].name = "War Hound Paw";
		item[n].collect = 41;
		item[n].tile = 316;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 474;
		item[n].name = "Demon Hound Paw";
		item[n].collect = 42;
		item[n].tile = 317;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 475;
		item[n].name = "Deformed Gremlin Hand";
		item[n].collect = 40;
		item[n].tile = 4601;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 476;
		item[n].name = "Wraith Bone";
		item[n].collect = 33;
		item[n].tile = 319;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 477;
		item[n].name = "Undead Wizard Bone";
		item[n].collect = 34;
		// These three bone drops share tile 319 with Skeletal Hand, Arch Wizard Bones, Nightmarish
		// Spirit Bones and the Crest of the Scrapper. They differ only in name and collect value.
		item[n].tile = 319;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 478;
		item[n].name = "Phantasm Bone";
		item[n].collect = 36;
		item[n].tile = 319;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 479;
		item[n].name = "Copper Amulet";
		item[n].tile = 512;
		// Neck pieces use slot 5 and raise the five stats 2 to 6 by one amount. Level, bonus and
		// value rise together: 14/+3/500, 25/+6/2000, 35/+8/2000 and 45/+10/3000 for Copper,
		// Skeletal Hand, Tide Swept and Stars.
		item[n].value = 500;
		item[n].stat[7] = 14;
		item[n].stat[2] = 3;
		item[n].stat[3] = 3;
		item[n].stat[4] = 3;
		item[n].stat[5] = 3;
		item[n].stat[6] = 3;
		item[n].slot = 5;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].rarity = 2;

		n = 480;
		item[n].name = "Skeletal Hand";
		item[n].tile = 319;
		item[n].value = 2000;
		item[n].stat[7] = 25;
		item[n].stat[2] = 6;
		item[n].stat[3] = 6;
		item[n].stat[4] = 6;
		item[n].stat[5] = 6;
		item[n].stat[6] = 6;
		item[n].slot = 5;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].rarity = 2;

		n = 481;
		item[n].name = "Amulet of Stars";
		item[n].tile = 513;
		item[n].value = 3000;
		item[n].stat[7] = 45;
		item[n].stat[2] = 10;
		item[n].stat[3] = 10;
		item[n].stat[4] = 10;
		item[n].stat[5] = 10;
		item[n].stat[6] = 10;
		item[n].slot = 5;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].rarity = 2;

		n = 482;
		item[n].name = "Tide Swept Amulet";
		item[n].tile = 513;
		item[n].value = 2000;
		item[n].stat[7] = 35;
		item[n].stat[2] = 8;
		item[n].stat[3] = 8;
		item[n].stat[4] = 8;
		item[n].stat[5] = 8;
		item[n].stat[6] = 8;
		item[n].slot = 5;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].rarity = 2;

		n = 1125;
		item[n].name = "Golden Long Sword";
		item[n].tile = 576;
		// The sword line at 1125..1133 is group 4 throughout. Its plain steps pass AVATAR_SCALE as
		// the factor, while the two effect steps pass 1 and 1.2. Items 1126 and 1127 overwrite the
		// derived price with 1500 and 3000 after the call.
		gen_weapon(n, 11, 1, 0, AVATAR_SCALE, 4);

		n = 1126;
		item[n].name = "Elven Blessed Hammer";
		item[n].tile = 577;
		gen_weapon(n, 14, 1, 0, AVATAR_SCALE, 4);
		item[n].value = 1500;

		n = 1127;
		item[n].name = "Golden Broadsword";
		item[n].tile = 578;
		gen_weapon(n, 18, 1, 0, AVATAR_SCALE, 4);
		item[n].value = 3000;

		n = 1128;
		item[n].name = "Crystal Imbued Sword";
		item[n].tile = 579;
		gen_weapon(n, 22, 1, 0, AVATAR_SCALE, 4);

		n = 1129;
		item[n].name = "Sword of the Elves";
		item[n].tile = 580;
		gen_weapon(n, 26, 1, 0, AVATAR_SCALE, 4);

		n = 1130;
		item[n].name = "Burning Scimitar";
		item[n].tile = 581;
		gen_weapon(n, 29, 1, 217, 1, 4);

		n = 1131;
		item[n].name = "Paragon's Hammer";
		item[n].tile = 582;
		gen_weapon(n, 33, 1, 0, AVATAR_SCALE, 4);

		n = 1132;
		item[n].name = "Claymore of Darkness";
		item[n].tile = 583;
		gen_weapon(n, 38, 1, 0, AVATAR_SCALE, 4);

		n = 1133;
		item[n].name = "Broadsword of the Drake";
		item[n].tile = 584;
		gen_weapon(n, 43, 1, 218, 1.2f, 4);

		n = 1134;
		item[n].name = "Smoldering Longsword";
		item[n].tile = 585;
		// evolve names the index this item turns into. The chains run 1134 -> 1409 -> 1410 ->
		// 1449, and the Meteoric items end a chain with 0.
		item[n].evolve = 1409;
		// Four evolving chains start on effect 216: this sword in group 4, the dagger at 1403 in
		// group 6, the axe at 1404 in group 8 with hands 0, and the staff at 1405 in group 1.
		// Their next steps use effects 223 and 224 at levels 20 and 35. The Meteoric ends at level
		// 47 use effect 247. In these weapon chains evolve is written before gen_weapon, while the
		// armor chains from 1484 write it after gen_armor.
		gen_weapon(n, 5, 1, 216, 1, 4);

		n = 1400;
		item[n].name = "Orb of Larkwood";
		// Orbs are gen_item entries with both factors at 0.2 and stack 100. Most are also marked
		// unique, but Larkwood is not. Two orbs share the name Orb of Kanticle (1415 and 1431),
		// with different levels, effects and tiles.
		gen_item(n, 5, 0.2f, 0.2f, 219, 1);
		item[n].stack = 100;
		item[n].tile = 4773;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1401;
		item[n].name = "Orb of Flinton";
		gen_item(n, 8, 0.2f, 0.2f, 220, 1);
		item[n].stack = 100;
		item[n].tile = 4768;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 1402;
		item[n].name = "Orb of the Wisp";
		gen_item(n, 10, 0.2f, 0.1f, 221, 1);
		item[n].stack = 100;
		item[n].tile = 4772;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 1403;
		item[n].name = "Flickering Dagger";
		item[n].tile = 606;
		item[n].evolve = 1407;
		gen_weapon(n, 6, 1, 216, 1, 6);

		n = 1404;
		item[n].name = "Red Iron Battle Axe";
		item[n].tile = 596;
		item[n].evolve = 1411;
		gen_weapon(n, 7, 0, 216, 1, 8);

		n = 1405;
		item[n].name = "Staff of the Hermit";
		item[n].tile = 619;
		item[n].evolve = 1413;
		gen_weapon(n, 4, 1, 216, 1, 1);

		n = 1406;
		item[n].name = "Potion of Invisibility";
		gen_item(n, 10, 0.2f, 0.2f, 222, 1);
		item[n].stack = 100;
		item[n].tile = 235;
		// The fixed value 50 replaces the price gen_item derived. The reusable Globe of
		// Invisibility at 5298 uses the same effect 222 with -1 as the last argument.
		item[n].value = 50;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1407;
		item[n].name = "Edge of Night";
		item[n].tile = 620;
		item[n].evolve = 1408;
		gen_weapon(n, 20, 1, 223, AVATAR_SCALE, 6);
		// Rarity 3 is written after gen_weapon on every evolved step and on every Meteoric end.
		// The four chain starts do not set rarity here.
		item[n].rarity = 3;

		n = 1408;
		item[n].name = "Stiletto of the Sun";
		item[n].tile = 621;
		item[n].evolve = 1448;
		gen_weapon(n, 35, 1, 224, 1.35f, 6);
		item[n].rarity = 3;

		n = 1409;
		item[n].name = "Sword of Night";
		item[n].tile = 622;
		item[n].evolve = 1410;
		gen_weapon(n, 20, 1, 223, AVATAR_SCALE, 4);
		item[n].rarity = 3;

		n = 1410;
		item[n].name = "Broadsword of the Sun";
		item[n].tile = 623;
		item[n].evolve = 1449;
		gen_weapon(n, 35, 1, 224, 1.35f, 4);
		item[n].rarity = 3;

		n = 1411;
		item[n].name = "Battle Axe of Night";
		item[n].tile = 624;
		item[n].evolve = 1412;
		gen_weapon(n, 20, 0, 223, AVATAR_SCALE, 8);
		item[n].rarity = 3;

		n = 1412;
		item[n].name = "Battle Axe of the Sun";
		item[n].tile = 625;
		item[n].evolve = 1450;
		gen_weapon(n, 35, 0, 224, 1.35f, 8);
		item[n].rarity = 3;

		n = 1413;
		item[n].name = "Staff of Night";
		item[n].tile = 626;
		item[n].evolve = 1414;
		gen_weapon(n, 20, 1, 223, AVATAR_SCALE, 1);
		item[n].rarity = 3;

		n = 1414;
		item[n].name = "Rod of the Sun";
		item[n].tile = 627;
		item[n].evolve = 1451;
		gen_weapon(n, 35, 1, 224, 1.35f, 1);
		item[n].rarity = 3;

		n = 1415;
		item[n].name = "Orb of Kanticle";
		gen_item(n, 15, 0.2f, 0.2f, 225, 1);
		item[n].stack = 100;
		item[n].tile = 4769;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 1416;
		// The Glowing, Enchanted and Frosted rings at 1416..1440 keep the gem pairings: emerald
		// stat[3] with some stat[4], sapphire stat[5] with stat[6], ruby stat[2] with stat[4], and
		// gold stat[4] alone. Their levels are 15, 20 and 30, with values 1250, 3000 and 6000.
		item[n].name = "Glowing Emerald Ring";
		item[n].tile = 176;
		item[n].value = 1250;
		item[n].stat[7] = 15;
		item[n].stat[3] = 12;
		item[n].stat[4] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1417;
		item[n].name = "Glowing Sapphire Ring";
		item[n].tile = 175;
		item[n].value = 1250;
		item[n].stat[7] = 15;
		item[n].stat[5] = 10;
		item[n].stat[6] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1418;
		item[n].name = "Glowing Ruby Ring";
		item[n].tile = 177;
		item[n].value = 1250;
		item[n].stat[7] = 15;
		item[n].stat[2] = 10;
		item[n].stat[4] = 3;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1419;
		item[n].name = "Glowing Gold Ring";
		item[n].tile = 145;
		item[n].value = 1250;
		item[n].stat[7] = 15;
		item[n].stat[4] = 12;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1420;
		item[n].name = "Stolen Necklace";
		item[n].tile = 146;
		item[n].value = -1;

		n = 1421;
		item[n].name = "Copper Skeleton Key";
		item[n].tile = 134;
		// stat[7] 0 is written directly. With no gem cost, the final pass leaves value 2500 as
		// set, and it keeps rarity 2 because that is not -1.
		item[n].rarity = 2;
		item[n].stack = 100;
		item[n].stat[7] = 0;
		item[n].value = 2500;

		n = 1422;
		item[n].name = "Seed of Vitality";
		gen_item(n, 1, 0.07f, 0.5f, 226, 1);
		item[n].tile = 4778;
		item[n].value = 0;
		item[n].stack = 100;
		// Seeds pay 100 in the first gem kind and set value 0 themselves. If stat[7] is below 70
		// when the final pass runs, that pass also marks them unique and writes value 0 again.
		item[n].gem_cost_1 = 100;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1423;
		item[n].name = "Seed of Speed";
		gen_item(n, 1, 0.07f, 0.5f, 227, 1);
		item[n].tile = 4775;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 2;
		item[n].gem_cost_1 = 100;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1424;
		item[n].name = "Seed of Strength";
		gen_item(n, 1, 0.07f, 0.5f, 228, 1);
		item[n].tile = 4777;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 2;
		item[n].gem_cost_1 = 100;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1425;
		item[n].name = "Seed of Spirit";
		gen_item(n, 1, 0.07f, 0.5f, 230, 1);
		item[n].tile = 4776;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].gem_cost_1 = 100;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1426;
		item[n].name = "Seed of Focus";
		gen_item(n, 1, 0.07f, 0.5f, 229, 1);
		item[n].tile = 4774;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 2;
		item[n].gem_cost_1 = 100;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1427;
		// The map sets unique, value 0 and stack 100 without any gem cost or effect. slot stays
		// -1, so its rarity stays -1 in the final pass, and because it is unique the last check
		// leaves the -1 in place.
		item[n].name = "Faded Worthless Map";
		item[n].stack = 100;
		item[n].tile = 133;
		item[n].unique = 1;
		item[n].value = 0;

		n = 1428;
		item[n].name = "Orb of the West";
		item[n].tile = 236;
		item[n].value = -1;

		n = 1429;
		item[n].name = "Orb of the East";
		item[n].tile = 237;
		item[n].value = -1;

		n = 1431;
		item[n].name = "Orb of Kanticle";
		gen_item(n, 30, 0.2f, 0.2f, 237, 1);
		item[n].stack = 100;
		item[n].tile = 156;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 1432;
		item[n].name = "Enchanted Emerald Ring";
		item[n].tile = 176;
		item[n].value = 3000;
		item[n].stat[7] = 20;
		item[n].stat[3] = 15;
		item[n].stat[4] = 5;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1433;
		item[n].name = "Enchanted Sapphire Ring";
		item[n].tile = 175;
		item[n].value = 3000;
		item[n].stat[7] = 20;
		item[n].stat[5] = 15;
		item[n].stat[6] = 5;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1434;
		item[n].name = "Enchanted Ruby Ring";
		item[n].tile = 177;
		item[n].value = 3000;
		item[n].stat[7] = 20;
		item[n].stat[2] = 15;
		item[n].stat[4] = 5;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1435;
		item[n].name = "Enchanted Gold Ring";
		item[n].tile = 145;
		item[n].value = 3000;
		item[n].stat[7] = 20;
		item[n].stat[4] = 20;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1437;
		item[n].name = "Frosted Emerald Ring";
		item[n].tile = 176;
		item[n].value = 6000;
		item[n].stat[7] = 30;
		item[n].stat[3] = 20;
		item[n].stat[4] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1438;
		item[n].name = "Frosted Sapphire Ring";
		item[n].tile = 175;
		item[n].value = 6000;
		item[n].stat[7] = 30;
		item[n].stat[5] = 20;
		item[n].stat[6] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1439;
		item[n].name = "Frosted Ruby Ring";
		item[n].tile = 177;
		item[n].value = 6000;
		item[n].stat[7] = 30;
		item[n].stat[2] = 20;
		item[n].stat[4] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1440;
		item[n].name = "Frosted Gold Ring";
		item[n].tile = 145;
		item[n].value = 6000;
		item[n].stat[7] = 30;
		item[n].stat[4] = 28;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1441;
		// Sky Dragon Egg and Spine Key are plot items with value -1 and nothing set beyond name
		// and tile.
		item[n].name = "Sky Dragon Egg";
		item[n].tile = 238;
		item[n].value = -1;

		n = 1442;
		item[n].name = "Spine Key";
		item[n].tile = 4605;
		item[n].value = -1;

		n = 1443;
		item[n].name = "Ruby Ring of Stars";
		// The Rings of Stars at level 30 spread their bonus over three stats at value 3000, half
		// the price of the Frosted rings at the same level.
		item[n].tile = 177;
		item[n].value = 3000;
		item[n].stat[7] = 30;
		item[n].stat[2] = 12;
		item[n].stat[4] = 10;
		item[n].stat[3] = 8;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1444;
		item[n].name = "Gold Ring of Stars";
		item[n].tile = 145;
		item[n].value = 3000;
		item[n].stat[7] = 30;
		item[n].stat[2] = 7;
		item[n].stat[4] = 15;
		item[n].stat[3] = 7;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1445;
		item[n].name = "Sapphire Ring of Stars";
		item[n].tile = 175;
		item[n].value = 3000;
		item[n].stat[7] = 30;
		item[n].stat[5] = 15;
		item[n].stat[6] = 7;
		item[n].stat[4] = 7;
		item[n].slot = 4;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1446;
		item[n].name = "Icy Emerald Ring";
		item[n].tile = 176;
		item[n].value = 8000;
		item[n].stat[7] = 50;
		item[n].stat[3] = 25;
		item[n].stat[4] = 10;
		item[n].slot = 4;
		// The Icy rings at level 50 fix rarity 2 and value 8000. The earlier ring tiers leave
		// rarity unset, so the final pass gives them 1 because their slot is 4.
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 1447;
		item[n].name = "Icy Sapphire Ring";
		item[n].tile = 175;
		item[n].value = 8000;
		item[n].stat[7] = 50;
		item[n].stat[5] = 20;
		item[n].stat[6] = 20;
		item[n].slot = 4;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;


		n = 1448;
		item[n].name = "Meteoric Dagger";
		item[n].tile = 630;
		// evolve 0 ends a chain.
		item[n].evolve = 0;
		gen_weapon(n, 47, 1, 247, 1.35f, 6);
		item[n].rarity = 3;

		n = 1449;
		item[n].name = "Meteoric Broadsword";
		item[n].tile = 628;
		item[n].evolve = 0;
		gen_weapon(n, 47, 1, 247, 1.35f, 4);
		item[n].rarity = 3;

		n = 1450;
		item[n].name = "Meteoric Claymore";
		item[n].tile = 629;
		item[n].evolve = 0;
		gen_weapon(n, 47, 0, 247, 1.35f, 8);
		item[n].rarity = 3;

		n = 1451;
		item[n].name = "Meteoric Rod";
		item[n].tile = 631;
		item[n].evolve = 0;
		gen_weapon(n, 47, 1, 247, 1.35f, 1);
		item[n].rarity = 3;

		n = 1452;
		item[n].name = "Axe of Cleaving";
		item[n].tile = 587;
		// Nine group-3 weapons at 1452..1460 all pass factor 1.5 and no effect, at levels 7 to 44.
		// Index 1461 is not written, and the dagger line at 1462..1470 does the same with group 6.
		gen_weapon(n, 7, 0, 0, 1.5f, 3);

		n = 1453;
		item[n].name = "Cold Iron Warhammer";
		item[n].tile = 588;
		gen_weapon(n, 10, 0, 0, 1.5f, 3);

		n = 1454;
		item[n].name = "Elvish Lance";
		item[n].tile = 589;
		gen_weapon(n, 14, 0, 0, 1.5f, 3);

		n = 1455;
		item[n].name = "Sword of Destruction";
		item[n].tile = 590;
		gen_weapon(n, 17, 0, 0, 1.5f, 3);

		n = 1456;
		item[n].name = "Crystalline Claymore";
		item[n].tile = 591;
		gen_weapon(n, 24, 0, 0, 1.5f, 3);

		n = 1457;
		item[n].name = "Phylite Crusher";
		item[n].tile = 592;
		gen_weapon(n, 27, 0, 0, 1.5f, 3);

		n = 1458;
		item[n].name = "Edge of Light";
		item[n].tile = 593;
		gen_weapon(n, 34, 0, 0, 1.5f, 3);

		n = 1459;
		item[n].name = "Pimok's Destroyer";
		item[n].tile = 594;
		gen_weapon(n, 37, 0, 0, 1.5f, 3);

		n = 1460;
		item[n].name = "Earthen Lance";
		item[n].tile = 595;
		gen_weapon(n, 44, 0, 0, 1.5f, 3);

		n = 1462;
		item[n].name = "Phylite Dagger";
		item[n].tile = 597;
		gen_weapon(n, 8, 1, 0, 1.5f, 6);

		n = 1463;
		item[n].name = "Phylite Rapier";
		item[n].tile = 598;
		gen_weapon(n, 11, 1, 0, 1.5f, 6);

		n = 1464;
		item[n].name = "Razor Edged Whip";
		item[n].tile = 599;
		gen_weapon(n, 13, 1, 0, 1.5f, 6);

		n = 1465;
		item[n].name = "Wretched Dagger";
		item[n].tile = 600;
		gen_weapon(n, 18, 1, 0, 1.5f, 6);

		n = 1466;
		item[n].name = "Knife of Energy";
		item[n].tile = 601;
		gen_weapon(n, 23, 1, 0, 1.5f, 6);

		n = 1467;
		item[n].name = "Jagged Death";
		item[n].tile = 602;
		gen_weapon(n, 28, 1, 0, 1.5f, 6);

		n = 1468;
		item[n].name = "Phylite Cutlass";
		item[n].tile = 603;
		gen_weapon(n, 33, 1, 0, 1.5f, 6);

		n = 1469;
		item[n].name = "Stiletto of Light";
		item[n].tile = 604;
		gen_weapon(n, 38, 1, 0, 1.5f, 6);

		n = 1470;
		item[n].name = "Dagger of Darkness";
		item[n].tile = 605;
		gen_weapon(n, 43, 1, 0, 1.5f, 6);

		n = 1472;
		item[n].name = "Prism Staff";
		item[n].tile = 607;
		// The group-1 staves here use factor 0.35, while the group-5 and group-7 items at
		// 1476..1483 use 1.75. No staff in this run names an effect.
		gen_weapon(n, 16, 1, 0, 0.35f, 1);

		n = 1473;
		item[n].name = "Earthen Staff";
		item[n].tile = 608;
		gen_weapon(n, 25, 1, 0, 0.35f, 1);

		n = 1474;
		item[n].name = "Autumn's Blessing";
		item[n].tile = 609;
		gen_weapon(n, 36, 1, 0, 0.35f, 1);

		n = 1475;
		item[n].name = "Staff of Water";
		item[n].tile = 610;
		gen_weapon(n, 46, 1, 0, 0.35f, 1);

		n = 1476;
		item[n].name = "Priest's Orb";
		item[n].tile = 611;
		gen_weapon(n, 12, 1, 0, 1.75f, 5);

		n = 1477;
		item[n].name = "Staff of the Divine";
		item[n].tile = 612;
		gen_weapon(n, 21, 1, 0, 1.75f, 5);

		n = 1478;
		item[n].name = "Book of Prayers";
		item[n].tile = 613;
		gen_weapon(n, 32, 1, 0, 1.75f, 5);

		n = 1479;
		item[n].name = "Vicar's Cudgel";
		item[n].tile = 614;
		gen_weapon(n, 42, 1, 0, 1.75f, 5);

		n = 1480;
		item[n].name = "Orb of Wizardry";
		item[n].tile = 615;
		gen_weapon(n, 14, 1, 0, 1.75f, 7);

		n = 1481;
		item[n].name = "Phylite Staff";
		item[n].tile = 616;
		gen_weapon(n, 23, 1, 0, 1.75f, 7);

		n = 1482;
		item[n].name = "Knagrit's Spellbook";
		item[n].tile = 617;
		gen_weapon(n, 34, 1, 0, 1.75f, 7);

		n = 1483;
		item[n].name = "Fire Forged Truncheon";
		item[n].tile = 618;
		gen_weapon(n, 44, 1, 0, 1.75f, 7);

		n = 1484;
		item[n].name = "Smoldering Half Plate";
		item[n].tile = 377;
		gen_armor(n, 12, 2, 0, AVATAR_SCALE);
		// Armor effects use effect_type -1 while weapon effects in the sets use -3, so the two can
		// be told apart.
		item[n].evolve = 1485;
		item[n].rarity = 3;

		n = 1485;
		item[n].name = "Solar Full Plate";
		item[n].tile = 378;
		// The armor chains run 1484 to 1485 to 1486, 1487 to 1489, 1490 to 1492 and 1493 to 1495.
		// Their levels are 12, 30 and 48 with factors AVATAR_SCALE, 1.3 and 1.35, one chain each
		// for class groups 0, 3, 4 and 2.
		gen_armor(n, 30, 2, 0, 1.3f);
		item[n].evolve = 1486;
		item[n].rarity = 3;

		n = 1486;
		item[n].name = "Meteoric Full Plate";
		item[n].tile = 379;
		gen_armor(n, 48, 2, 0, 1.35f);
		item[n].evolve = 0;
		item[n].rarity = 3;

		n = 1487;
		item[n].name = "Smoldering Leather Armor";
		item[n].tile = 441;
		gen_armor(n, 12, 2, 3, AVATAR_SCALE);
		item[n].evolve = 1488;
		item[n].rarity = 3;

		n = 1488;
		item[n].name = "Solar Leather Armor";
		item[n].tile = 442;
		gen_armor(n, 30, 2, 3, 1.3f);
		item[n].evolve = 1489;
		item[n].rarity = 3;

		n = 1489;
		item[n].name = "Meteoric Leather Armor";
		item[n].tile = 443;
		gen_armor(n, 48, 2, 3, 1.35f);
		item[n].evolve = 0;
		item[n].rarity = 3;

		n = 1490;
		item[n].name = "Smoldering Chain Mail";
		item[n].tile = 505;
		gen_armor(n, 12, 2, 4, AVATAR_SCALE);
		item[n].evolve = 1491;
		item[n].rarity = 3;

		n = 1491;
		item[n].name = "Solar Linked Armor";
		item[n].tile = 506;
		gen_armor(n, 30, 2, 4, 1.3f);
		item[n].evolve = 1492;
		item[n].rarity = 3;

		n = 1492;
		item[n].name = "Meteoric Linked Armor";
		item[n].tile = 507;
		gen_armor(n, 48, 2, 4, 1.35f);
		item[n].evolve = 0;
		item[n].rarity = 3;

		n = 1493;
		item[n].name = "Smoldering Robe";
		item[n].tile = 569;
		gen_armor(n, 12, 2, 2, AVATAR_SCALE);
		item[n].evolve = 1494;
		item[n].rarity = 3;

		n = 1494;
		item[n].name = "Solar Silk Robe";
		item[n].tile = 570;
		gen_armor(n, 30, 2, 2, 1.3f);
		item[n].evolve = 1495;
		item[n].rarity = 3;

		n = 1495;
		item[n].name = "Meteoric Infused Robe";
		item[n].tile = 571;
		gen_armor(n, 48, 2, 2, 1.35f);
		item[n].evolve = 0;
		item[n].rarity = 3;

		n = 2200;
		item[n].name = "Dull Iron Helm";
		item[n].tile = 640;
		// A second plate line starts at 2200, with factor 1 on every piece and 1.5 on the second
		// and fourth bodies. Its levels are 5/6/9, 12/15/18, 21/23/25 and 26/27/29. The lines at
		// 2224, 2236 and 2248 repeat it for groups 3, 4 and 2.
		gen_armor(n, 5, 3, 0, 1);

		n = 2201;
		item[n].name = "Dull Iron Shield";
		item[n].tile = 641;
		gen_armor(n, 6, 1, 0, 1);

		n = 2202;
		item[n].name = "Dull Iron Plate";
		item[n].tile = 642;
		gen_armor(n, 9, 2, 0, 1);

		n = 2203;
		item[n].name = "Lusterous Iron Helm";
		item[n].tile = 643;
		gen_armor(n, 12, 3, 0, 1);

		n = 2204;
		item[n].name = "Lusterous Iron Shield";
		item[n].tile = 644;
		gen_armor(n, 15, 1, 0, 1);

		n = 2205;
		item[n].name = "Lusterous Iron Breastplate";
		item[n].tile = 645;
		gen_armor(n, 18, 2, 0, 1.5f);

		n = 2206;
		item[n].name = "Icy Iron Helm";
		item[n].tile = 646;
		gen_armor(n, 21, 3, 0, 1);

		n = 2207;
		item[n].name = "Icy Iron Shield";
		item[n].tile = 647;
		gen_armor(n, 23, 1, 0, 1);

		n = 2208;
		item[n].name = "Icy Iron Breastplate";
		item[n].tile = 648;
		gen_armor(n, 25, 2, 0, 1);

		n = 2209;
		item[n].name = "Lizardscale Helm";
		item[n].tile = 649;
		gen_armor(n, 26, 3, 0, 1);

		n = 2210;
		item[n].name = "Lizardscale Shield";
		item[n].tile = 650;
		gen_armor(n, 27, 1, 0, 1);

		n = 2211;
		item[n].name = "Lizardscale Breastplate";
		item[n].tile = 651;
		gen_armor(n, 29, 2, 0, 1.5f);

		n = 2224;
		item[n].name = "Cured Leather Cap";
		item[n].tile = 704;
		gen_armor(n, 5, 3, 3, 1);

		n = 2225;
		item[n].name = "Cured Leather Bracers";
		item[n].tile = 705;
		gen_armor(n, 6, 1, 3, 1);

		n = 2226;
		item[n].name = "Cured Leather Armor";
		item[n].tile = 706;
		gen_armor(n, 9, 2, 3, 1);

		n = 2227;
		item[n].name = "Turtleskin Cap";
		item[n].tile = 707;
		gen_armor(n, 12, 3, 3, 1);

		n = 2228;
		item[n].name = "Turtleskin Bracers";
		item[n].tile = 708;
		gen_armor(n, 15, 1, 3, 1);

		n = 2229;
		item[n].name = "Turtleskin Armor";
		item[n].tile = 709;
		gen_armor(n, 18, 2, 3, 1.5f);

		n = 2230;
		item[n].name = "Tiger Hide Helm";
		item[n].tile = 710;
		gen_armor(n, 21, 3, 3, 1);

		n = 2231;
		item[n].name = "Tiger Hide Bracers";
		item[n].tile = 711;
		gen_armor(n, 23, 1, 3, 1);

		n = 2232;
		item[n].name = "Tiger Hide Armor";
		item[n].tile = 712;
		gen_armor(n, 25, 2, 3, 1);

		n = 2233;
		item[n].name = "Shadow Helm";
		item[n].tile = 713;
		gen_armor(n, 26, 3, 3, 1);

		n = 2234;
		item[n].name = "Shadow Bracers";
		item[n].tile = 714;
		gen_armor(n, 27, 1, 3, 1);

		n = 2235;
		item[n].name = "Shadow Armor";
		item[n].tile = 715;
		gen_armor(n, 29, 2, 3, 1.5f);

		n = 2236;
		item[n].name = "Copper Chain Coif";
		item[n].tile = 768;
		gen_armor(n, 5, 3, 4, 1);

		n = 2237;
		item[n].name = "Copper Chain Bracers";
		item[n].tile = 769;
		gen_armor(n, 6, 1, 4, 1);

		n = 2238;
		item[n].name = "Copper Chain Mail";
		item[n].tile = 770;
		gen_armor(n, 9, 2, 4, 1);

		n = 2239;
		item[n].name = "Blued Chain Coif";
		item[n].tile = 771;
		gen_armor(n, 12, 3, 4, 1);

		n = 2240;
		item[n].name = "Blued Chain Bracers";
		item[n].tile = 772;
		gen_armor(n, 15, 1, 4, 1);

		n = 2241;
		item[n].name = "Blued Chain Armor";
		item[n].tile = 773;
		gen_armor(n, 18, 2, 4, 1.5f);

		n = 2242;
		item[n].name = "Brute's Linked Helm";
		item[n].tile = 774;
		gen_armor(n, 21, 3, 4, 1);

		n = 2243;
		item[n].name = "Brute's Linked Bracers";
		item[n].tile = 775;
		gen_armor(n, 23, 1, 4, 1);

		n = 2244;
		item[n].name = "Brute's Linked Armor";
		item[n].tile = 776;
		gen_armor(n, 25, 2, 4, 1);

		n = 2245;
		item[n].name = "Gorilla Linked Helm";
		item[n].tile = 777;
		gen_armor(n, 26, 3, 4, 1);

		n = 2246;
		item[n].name = "Gorilla Linked Bracers";
		item[n].tile = 778;
		gen_armor(n, 27, 1, 4, 1);

		n = 2247;
		item[n].name = "Gorilla Bone Armor";
		item[n].tile = 779;
		gen_armor(n, 29, 2, 4, 1.5f);

		n = 2248;
		item[n].name = "Redstitch Hood";
		item[n].tile = 832;
		gen_armor(n, 5, 3, 2, 1);

		n = 2249;
		item[n].name = "Redstitch Lined Shield";
		item[n].tile = 833;
		gen_armor(n, 6, 1, 2, 1);

		n = 2250;
		item[n].name = "Redstitch Robe";
		item[n].tile = 834;
		gen_armor(n, 9, 2, 2, 1);

		n = 2251;
		item[n].name = "Sprite's Hood";
		item[n].tile = 835;
		gen_armor(n, 12, 3, 2, 1);

		n = 2252;
		item[n].name = "Sprite's Shield";
		item[n].tile = 836;
		gen_armor(n, 15, 1, 2, 1);

		n = 2253;
		item[n].name = "Sprite's Robe";
		item[n].tile = 837;
		gen_armor(n, 18, 2, 2, 1.5f);

		n = 2254;
		item[n].name = "Siren's Hood";
		item[n].tile = 838;
		gen_armor(n, 21, 3, 2, 1);

		n = 2255;
		item[n].name = "Siren's Shield";
		item[n].tile = 839;
		gen_armor(n, 23, 1, 2, 1);

		n = 2256;
		item[n].name = "Siren's Robe";
		item[n].tile = 840;
		gen_armor(n, 25, 2, 2, 1);

		n = 2257;
		item[n].name = "Ghoulish Hood";
		item[n].tile = 841;
		gen_armor(n, 26, 3, 2, AVATAR_SCALE);

		n = 2258;
		item[n].name = "Ghoulish Shield";
		item[n].tile = 842;
		gen_armor(n, 27, 1, 2, AVATAR_SCALE);

		n = 2259;
		item[n].name = "Ghoulish Robe";
		item[n].tile = 843;
		gen_armor(n, 29, 2, 2, 1.5f);

		n = 2300;
		item[n].name = "Phylite Plate Helm";
		item[n].tile = 652;
		gen_armor(n, 31, 3, 0, 1);

		n = 2301;
		item[n].name = "Phylite Plate Shield";
		item[n].tile = 653;
		gen_armor(n, 33, 1, 0, 1);

		n = 2302;
		item[n].name = "Phylite Breastplate";
		item[n].tile = 654;
		gen_armor(n, 35, 2, 0, 1);
		// Each chest piece in these tiers carries its own effect; the helm and shield of the same
		// tier do not.
		item[n].effect_type = -1;
		// Body-piece effects are numbered by line: plate 279, 256, 257, 258; leather 261 to 264;
		// chain 267 to 270; robes 273 to 276. The level 52 to 60 bodies use 259, 260, 265, 266,
		// 271, 272, 277 and 278, and the vests use 296 to 299.
		item[n].effect = 279;

		n = 2303;
		item[n].name = "Earthen Plate Helm";
		item[n].tile = 655;
		gen_armor(n, 36, 3, 0, 1);

		n = 2304;
		item[n].name = "Earthen Plate Shield";
		item[n].tile = 656;
		gen_armor(n, 37, 1, 0, 1);

		n = 2305;
		item[n].name = "Earthen Breastplate";
		item[n].tile = 657;
		gen_armor(n, 39, 2, 0, 1);
		item[n].effect_type = -1;
		item[n].effect = 256;

		n = 2306;
		item[n].name = "Helm of the Deep";
		item[n].tile = 658;
		gen_armor(n, 41, 3, 0, 1);

		n = 2307;
		item[n].name = "Shield of the Deep";
		item[n].tile = 659;
		gen_armor(n, 43, 1, 0, 1);

		n = 2308;
		item[n].name = "Breastplate of the Deep";
		item[n].tile = 660;
		gen_armor(n, 45, 2, 0, 1);
		item[n].effect_type = -1;
		item[n].effect = 257;

		n = 2309;
		item[n].name = "Adamantine Helm";
		item[n].tile = 661;
		gen_armor(n, 46, 3, 0, 1);

		n = 2310;
		item[n].name = "Adamantine Shield";
		item[n].tile = 662;
		gen_armor(n, 47, 1, 0, 1);

		n = 2311;
		item[n].name = "Adamantine Breastplate";
		item[n].tile = 663;
		gen_armor(n, 49, 2, 0, 1);
		item[n].effect_type = -1;
		item[n].effect = 258;

		n = 2350;
		item[n].name = "Phylite Leather Cap";
		item[n].tile = 716;
		gen_armor(n, 31, 3, 3, 1);

		n = 2351;
		item[n].name = "Phylite Leather Bracers";
		item[n].tile = 717;
		gen_armor(n, 33, 1, 3, 1);

		n = 2352;
		item[n].name = "Phylite Leather Armor";
		item[n].tile = 718;
		gen_armor(n, 35, 2, 3, 1);
		item[n].effect_type = -1;
		item[n].effect = 261;

		n = 2353;
		item[n].name = "Serpentskin Cap";
		item[n].tile = 719;
		gen_armor(n, 36, 3, 3, 1);

		n = 2354;
		item[n].name = "Serpentskin Bracers";
		item[n].tile = 720;
		gen_armor(n, 37, 1, 3, 1);

		n = 2355;
		item[n].name = "Serpentskin Armor";
		item[n].tile = 721;
		gen_armor(n, 39, 2, 3, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 262;

		n = 2356;
		item[n].name = "Raptor Hide Helm";
		item[n].tile = 722;
		gen_armor(n, 41, 3, 3, 1);

		n = 2357;
		item[n].name = "Raptor Hide Bracers";
		item[n].tile = 723;
		gen_armor(n, 43, 1, 3, 1);

		n = 2358;
		item[n].name = "Raptor Hide Armor";
		item[n].tile = 724;
		gen_armor(n, 45, 2, 3, 1);
		item[n].effect_type = -1;
		item[n].effect = 263;

		n = 2359;
		item[n].name = "Leviathan Helm";
		item[n].tile = 725;
		gen_armor(n, 46, 3, 3, 1);

		n = 2360;
		item[n].name = "Leviathan Bracers";
		item[n].tile = 726;
		gen_armor(n, 47, 1, 3, 1);

		n = 2361;
		item[n].name = "Leviathan Armor";
		item[n].tile = 727;
		gen_armor(n, 49, 2, 3, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 264;

		n = 2400;
		item[n].name = "Phylite Linked Coif";
		item[n].tile = 780;
		gen_armor(n, 31, 3, 4, 1);

		n = 2401;
		item[n].name = "Phylite Linked Bracers";
		item[n].tile = 781;
		gen_armor(n, 33, 1, 4, 1);

		n = 2402;
		item[n].name = "Phylite Linked Mail";
		item[n].tile = 782;
		gen_armor(n, 35, 2, 4, 1);
		item[n].effect_type = -1;
		item[n].effect = 267;

		n = 2403;
		item[n].name = "Crystal Chain Coif";
		item[n].tile = 783;
		gen_armor(n, 36, 3, 4, 1);

		n = 2404;
		item[n].name = "Crystal Chain Bracers";
		item[n].tile = 784;
		gen_armor(n, 37, 1, 4, 1);

		n = 2405;
		item[n].name = "Crystal Chain Mail";
		item[n].tile = 785;
		gen_armor(n, 39, 2, 4, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 268;

		n = 2406;
		item[n].name = "Cyclops Bone Helm";
		item[n].tile = 786;
		gen_armor(n, 41, 3, 4, 1);

		n = 2407;
		item[n].name = "Cyclops Bone Bracers";
		item[n].tile = 787;
		gen_armor(n, 43, 1, 4, 1);

		n = 2408;
		item[n].name = "Cyclops Bone Armor";
		item[n].tile = 788;
		gen_armor(n, 45, 2, 4, 1);
		item[n].effect_type = -1;
		item[n].effect = 269;

		n = 2409;
		item[n].name = "Titan Bone Helm";
		item[n].tile = 789;
		gen_armor(n, 46, 3, 4, 1);

		n = 2410;
		item[n].name = "Titan Bone Bracers";
		item[n].tile = 790;
		gen_armor(n, 47, 1, 4, 1);

		n = 2411;
		item[n].name = "Titan Bone Mail";
		item[n].tile = 791;
		gen_armor(n, 49, 2, 4, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 270;

		n = 2450;
		item[n].name = "Nymph's Hood";
		item[n].tile = 844;
		gen_armor(n, 31, 3, 2, 1);

		n = 2451;
		item[n].name = "Nymph's Shield";
		item[n].tile = 845;
		gen_armor(n, 33, 1, 2, 1);

		n = 2452;
		item[n].name = "Nymph's Robe";
		item[n].tile = 846;
		gen_armor(n, 35, 2, 2, 1);
		item[n].effect_type = -1;
		item[n].effect = 273;

		n = 2453;
		item[n].name = "Hood of the Gremlin";
		item[n].tile = 847;
		gen_armor(n, 36, 3, 2, 1);

		n = 2454;
		item[n].name = "Shield of the Gremlin";
		item[n].tile = 848;
		gen_armor(n, 37, 1, 2, 1);

		n = 2455;
		item[n].name = "Robe of the Gremlin";
		item[n].tile = 849;
		gen_armor(n, 39, 2, 2, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 274;

		n = 2456;
		item[n].name = "Phantasm's Hood";
		item[n].tile = 850;
		gen_armor(n, 41, 3, 2, 1);

		n = 2457;
		item[n].name = "Phantasm's Shield";
		item[n].tile = 851;
		gen_armor(n, 43, 1, 2, 1);

		n = 2458;
		item[n].name = "Phantasm's Robe";
		item[n].tile = 852;
		gen_armor(n, 45, 2, 2, 1);
		item[n].effect_type = -1;
		item[n].effect = 275;

		n = 2459;
		item[n].name = "Hood of the Banshee";
		item[n].tile = 853;
		gen_armor(n, 46, 3, 2, AVATAR_SCALE);

		n = 2460;
		item[n].name = "Shield of the Banshee";
		item[n].tile = 854;
		gen_armor(n, 47, 1, 2, AVATAR_SCALE);

		n = 2461;
		item[n].name = "Robe of the Banshee";
		item[n].tile = 855;
		gen_armor(n, 49, 2, 2, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 276;

		// The Sea and haze trios at 3000..3024 cover levels 52 to 60 for groups 0, 3, 4 and 2.
		// Index 3009 is not written, so the leather trios run 3006..3008 and then 3010..3012.
		n = 3000;
		item[n].name = "Helm of the Sea";
		item[n].tile = 280;
		gen_armor(n, 52, 3, 0, 1);

		n = 3001;
		item[n].name = "Shield of the Sea";
		item[n].tile = 281;
		gen_armor(n, 53, 1, 0, 1);

		n = 3002;
		item[n].name = "Breastplate of the Sea";
		item[n].tile = 282;
		gen_armor(n, 55, 2, 0, 1);
		item[n].effect_type = -1;
		item[n].effect = 259;

		n = 3003;
		item[n].name = "Hazescale Helm";
		item[n].tile = 283;
		gen_armor(n, 57, 3, 0, 1);

		n = 3004;
		item[n].name = "Hazescale Shield";
		item[n].tile = 284;
		gen_armor(n, 58, 1, 0, 1);

		n = 3005;
		item[n].name = "Hazescale Breastplate";
		item[n].tile = 285;
		gen_armor(n, 60, 2, 0, 1);
		item[n].effect_type = -1;
		item[n].effect = 260;

		n = 3006;
		item[n].name = "Ethereal Serpent Helm";
		item[n].tile = 344;
		gen_armor(n, 52, 3, 3, 1);

		n = 3007;
		item[n].name = "Ethereal Serpent Bracers";
		item[n].tile = 345;
		gen_armor(n, 53, 1, 3, 1);

		n = 3008;
		item[n].name = "Ethereal Serpent Armor";
		item[n].tile = 346;
		gen_armor(n, 55, 2, 3, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 265;

		n = 3010;
		item[n].name = "Hazeskin Helm";
		item[n].tile = 347;
		gen_armor(n, 57, 3, 3, 1);

		n = 3011;
		item[n].name = "Hazeskin Bracers";
		item[n].tile = 348;
		gen_armor(n, 58, 1, 3, 1);

		n = 3012;
		item[n].name = "Hazeskin Armor";
		item[n].tile = 349;
		gen_armor(n, 60, 2, 3, 1);
		item[n].effect_type = -1;
		item[n].effect = 266;

		n = 3013;
		item[n].name = "Cloud Linked Coif";
		item[n].tile = 408;
		gen_armor(n, 52, 3, 4, 1);

		n = 3014;
		item[n].name = "Cloud Linked Bracers";
		item[n].tile = 409;
		gen_armor(n, 53, 1, 4, 1);

		n = 3015;
		item[n].name = "Cloud Linked Mail";
		item[n].tile = 410;
		gen_armor(n, 55, 2, 4, 1);
		item[n].effect_type = -1;
		item[n].effect = 271;

		n = 3016;
		item[n].name = "Hazebone Coif";
		item[n].tile = 411;
		gen_armor(n, 57, 3, 4, 1);

		n = 3017;
		item[n].name = "Hazebone Bracers";
		item[n].tile = 412;
		gen_armor(n, 58, 1, 4, 1);

		n = 3018;
		item[n].name = "Hazebone Mail";
		item[n].tile = 413;
		gen_armor(n, 60, 2, 4, 1);
		item[n].effect_type = -1;
		item[n].effect = 272;

		n = 3019;
		item[n].name = "Stonecast Hood";
		item[n].tile = 472;
		gen_armor(n, 52, 3, 2, 1);

		n = 3020;
		item[n].name = "Stonecast Shield";
		item[n].tile = 473;
		gen_armor(n, 53, 1, 2, 1);

		n = 3021;
		item[n].name = "Stonecast Robe";
		item[n].tile = 474;
		gen_armor(n, 55, 2, 2, 1);
		item[n].effect_type = -1;
		item[n].effect = 277;

		n = 3022;
		item[n].name = "Hazefire Hood";
		item[n].tile = 475;
		gen_armor(n, 57, 3, 2, 1);

		n = 3023;
		item[n].name = "Hazefire Shield";
		item[n].tile = 476;
		gen_armor(n, 58, 1, 2, 1);

		n = 3024;
		item[n].name = "Hazefire Robe";
		item[n].tile = 477;
		gen_armor(n, 60, 2, 2, 1.1f);
		item[n].effect_type = -1;
		item[n].effect = 278;

		// SUNFORGED ARSENAL
		n = 2900;
		// Indices 2900..2909 are written a second time after the Orb of Norwind block. That later
		// block runs after this one, so its levels (54 instead of 53) and its factors (1.5 for the
		// staff and rod) are the ones that remain.
		item[n].name = "Sunforged Dagger";
		item[n].tile = 536;
		gen_weapon(n, 53, 1, 533, 1, 6);

		n = 2901;
		item[n].name = "Sun Crystal Whip";
		item[n].tile = 537;
		gen_weapon(n, 59, 1, 736, 1, 6);

		n = 2902;
		item[n].name = "Molten Smasher";
		item[n].tile = 538;
		gen_weapon(n, 53, 0, 732, 1, 3);

		n = 2903;
		item[n].name = "Prismatic Battle Axe";
		item[n].tile = 539;
		gen_weapon(n, 59, 0, 534, 1, 3);

		n = 2904;
		item[n].name = "Grundle's Warhammer";
		item[n].tile = 540;
		gen_weapon(n, 53, 1, 248, 1, 4);

		n = 2905;
		item[n].name = "Red Champion's Sword";
		item[n].tile = 541;
		gen_weapon(n, 59, 1, 249, 1, 4);

		n = 2906;
		item[n].name = "Rod of Sanctuary";
		item[n].tile = 542;
		gen_weapon(n, 53, 1, 0, 1, 5);

		n = 2907;
		item[n].name = "Divining Orb of Power";
		item[n].tile = 543;
		gen_weapon(n, 59, 1, 252, 1, 5);

		n = 2908;
		item[n].name = "Phantasmic Staff";
		item[n].tile = 544;
		gen_weapon(n, 53, 1, 0, 1, 7);

		n = 2909;
		item[n].name = "Orb of Resurgence";
		item[n].tile = 545;
		gen_weapon(n, 59, 1, 251, 1, 7);

		n = 2910;
		item[n].name = "Orb of Breckerton";
		// Orb of Breckerton's effect 255 is reused by the Breckerton Transporter at 5061. That
		// item sets the effect directly with effect_type -1 instead of calling gen_item.
		gen_item(n, 32, 0.2f, 0.2f, 255, 1);
		item[n].stack = 100;
		item[n].tile = 4770;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 2911;
		item[n].name = "Earring of Hope";
		// The earring uses slot 5 like the amulets, at level 50 with stat[4] as its main bonus.
		item[n].tile = 145;
		item[n].value = 10000;
		item[n].stat[7] = 50;
		item[n].stat[2] = 12;
		item[n].stat[4] = 30;
		item[n].stat[3] = 12;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 2912;
		item[n].name = "Wabashu Foot";
		// These drops set no stack. collect is above 1, so the final pass sets stack 100 for every
		// entry in 2912..2921 and for 2923.
		item[n].collect = 56;
		item[n].tile = 304;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2913;
		item[n].name = "Deformity's Eye";
		item[n].collect = 57;
		item[n].tile = 300;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2914;
		item[n].name = "Blood Wisp Tooth";
		item[n].collect = 58;
		item[n].tile = 299;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2915;
		item[n].name = "Nether Slime Eye";
		item[n].collect = 59;
		item[n].tile = 298;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2916;
		item[n].name = "Arch Wizard Bones";
		item[n].collect = 60;
		item[n].tile = 319;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2917;
		item[n].name = "Goblin Chieftan Foot";
		item[n].collect = 61;
		item[n].tile = 297;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2918;
		item[n].name = "Gremlin Headhunter Hand";
		item[n].collect = 62;
		item[n].tile = 296;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2919;
		item[n].name = "Demonling Tail";
		item[n].collect = 63;
		item[n].tile = 301;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2920;
		item[n].name = "Nightmarish Spirit Bones";
		item[n].collect = 64;
		item[n].tile = 319;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2921;
		item[n].name = "Haze Drake Tail";
		item[n].collect = 65;
		item[n].tile = 302;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2922;
		item[n].name = "Sand Gem";
		item[n].tile = 294;
		item[n].value = -1;

		n = 2923;
		item[n].name = "Giant Beetle Leg";
		item[n].collect = 69;
		item[n].tile = 1996;
		item[n].quest = 1;
		item[n].value = 0;

		n = 2924;
		item[n].name = "Orb of the Build Site";
		gen_item(n, 50, 0.2f, 0.2f, 280, 1);
		item[n].stack = 100;
		item[n].tile = 4771;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 2925;
		item[n].name = "Blood-red Pommel Jewel";
		item[n].tile = 4611;
		item[n].value = -1;

		n = 2926;
		// The parchment sets value 0 and a price of 20 in the second gem kind. If its stat[7] is
		// under 70 when the final pass runs, that pass writes unique 1, which this block also
		// sets.
		item[n].name = "Scryer's Parchment";
		gen_item(n, 1, 0.07f, 0.5f, 281, 1);
		item[n].value = 0;
		item[n].stack = 100;
		item[n].tile = 4612;
		item[n].gem_cost_2 = 20;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		item[n].unique = 1;

		n = 2927;
		item[n].name = "Short Crude Bow";
		item[n].tile = 4639;
		// Bows are group 10. In 2927..2940 the plain bows pass factor 0 and effect 0, and the
		// effect bows pass 1, 1.2 or 1.5; 2930 uses factor 1 with no effect. The bows at
		// 2942..2950 pass AVATAR_SCALE, 1.2 or 1.15 with no effect.
		gen_weapon(n, 2, 1, 0, 0, 10);

		n = 2928;
		item[n].name = "Oaken Short Bow";
		item[n].tile = 4642;
		gen_weapon(n, 5, 1, 0, 0, 10);

		n = 2929;
		item[n].name = "Oak Longbow";
		item[n].tile = 4638;
		gen_weapon(n, 8, 1, 0, 0, 10);

		n = 2930;
		item[n].name = "Golden Short Bow";
		item[n].tile = 4640;
		gen_weapon(n, 4, 1, 0, 1, 10);

		n = 2931;
		item[n].name = "Heartwood Bow";
		item[n].tile = 4641;
		gen_weapon(n, 11, 1, 294, 1, 10);

		n = 2932;
		item[n].name = "Silvered Bow";
		item[n].tile = 4643;
		gen_weapon(n, 10, 1, 0, 0, 10);

		n = 2933;
		item[n].name = "Crossbow of the Depths";
		item[n].tile = 4644;
		gen_weapon(n, 13, 1, 300, 1.2f, 10);

		n = 2934;
		item[n].name = "Glimmering Longbow";
		item[n].tile = 4645;
		gen_weapon(n, 15, 1, 0, 0, 10);

		n = 2935;
		item[n].name = "Sunkissed Bow";
		item[n].tile = 4646;
		gen_weapon(n, 20, 1, 301, 1.2f, 10);

		n = 2936;
		item[n].name = "Etched Bow";
		item[n].tile = 4647;
		gen_weapon(n, 25, 1, 0, 0, 10);

		n = 2937;
		item[n].name = "Bow of the Reaver";
		item[n].tile = 4648;
		gen_weapon(n, 30, 1, 302, 1.2f, 10);

		n = 2938;
		item[n].name = "Dwarven Forged Crossbow";
		item[n].tile = 4649;
		gen_weapon(n, 35, 1, 0, 0, 10);

		n = 2939;
		item[n].name = "Tserrina's Longbow";
		item[n].tile = 4650;
		gen_weapon(n, 40, 1, 303, 1.2f, 10);

		n = 2940;
		item[n].name = "Blackened Bow";
		item[n].tile = 4651;
		gen_weapon(n, 45, 1, 0, 0, 10);

		n = 2941;
		item[n].name = "Apollo's Judgement";
		item[n].tile = 4652;
		gen_weapon(n, 50, 1, 304, 1.5f, 10);

		n = 2942;
		item[n].name = "Phylite Short Bow";
		item[n].tile = 4668;
		gen_weapon(n, 8, 1, 0, AVATAR_SCALE, 10);

		n = 2943;
		item[n].name = "Phylite Longbow";
		item[n].tile = 4669;
		gen_weapon(n, 11, 1, 0, AVATAR_SCALE, 10);

		n = 2944;
		item[n].name = "Wind of the West";
		item[n].tile = 4670;
		gen_weapon(n, 13, 1, 0, AVATAR_SCALE, 10);

		n = 2945;
		item[n].name = "Moonwood Bow";
		item[n].tile = 4671;
		gen_weapon(n, 18, 1, 0, AVATAR_SCALE, 10);

		n = 2946;
		item[n].name = "Longbow of the Elves";
		item[n].tile = 4672;
		gen_weapon(n, 23, 1, 0, 1.2f, 10);

		n = 2947;
		item[n].name = "Lava Hardened Bow";
		item[n].tile = 4673;
		gen_weapon(n, 28, 1, 0, 1.15f, 10);

		n = 2948;
		item[n].name = "Bloodwood Longbow";
		item[n].tile = 4674;
		gen_weapon(n, 33, 1, 0, 1.15f, 10);

		n = 2949;
		item[n].name = "Starstreak";
		item[n].tile = 4675;
		gen_weapon(n, 38, 1, 0, 1.15f, 10);

		n = 2950;
		item[n].name = "Death's Reach";
		item[n].tile = 4676;
		gen_weapon(n, 43, 1, 0, 1.15f, 10);

		n = 2951;
		item[n].name = "Copper Laced Wristbands";
		item[n].tile = 4681;
		// Berets, wristwraps and vests use class group 8 and follow the leather level pattern,
		// from 14/18 up to 44/46/50. 2974..2997 repeat the factor-1 line with effects on four
		// vests, and 2998 adds a level-12 beret after the rest.
		gen_armor(n, 14, 1, 8, 0);

		n = 2952;
		item[n].name = "Copper Laced Tunic";
		item[n].tile = 4682;
		gen_armor(n, 18, 2, 8, 0);

		n = 2953;
		item[n].name = "Tracium Beret";
		item[n].tile = 4683;
		gen_armor(n, 14, 3, 8, 1);

		n = 2954;
		item[n].name = "Tracium Wristwraps";
		item[n].tile = 4684;
		gen_armor(n, 16, 1, 8, 1);

		n = 2955;
		item[n].name = "Tracium Vest";
		item[n].tile = 4685;
		gen_armor(n, 20, 2, 8, 1.5f);

		n = 2956;
		item[n].name = "Amber Infused Helm";
		item[n].tile = 4686;
		gen_armor(n, 22, 3, 8, 0);

		n = 2957;
		item[n].name = "Amber Infused Wristwraps";
		item[n].tile = 4687;
		gen_armor(n, 24, 1, 8, 0);

		n = 2958;
		item[n].name = "Amber Infused Vest";
		item[n].tile = 4688;
		gen_armor(n, 28, 2, 8, 0);

		n = 2959;
		item[n].name = "Royal Beret";
		item[n].tile = 4689;
		gen_armor(n, 24, 3, 8, 1);

		n = 2960;
		item[n].name = "Royal Wristwraps";
		item[n].tile = 4690;
		gen_armor(n, 26, 1, 8, 1);

		n = 2961;
		item[n].name = "Royal Vest";
		item[n].tile = 4691;
		gen_armor(n, 30, 2, 8, 1.5f);

		n = 2962;
		item[n].name = "Albinium Beret";
		item[n].tile = 4692;
		gen_armor(n, 32, 3, 8, 0);

		n = 2963;
		item[n].name = "Albinium Wristwraps";
		item[n].tile = 4693;
		gen_armor(n, 34, 1, 8, 0);

		n = 2964;
		item[n].name = "Albinium Vest";
		item[n].tile = 4694;
		gen_armor(n, 38, 2, 8, 0);

		n = 2965;
		item[n].name = "Scorched Beret";
		item[n].tile = 4695;
		gen_armor(n, 34, 3, 8, 1);

		n = 2966;
		item[n].name = "Scorched Wristwraps";
		item[n].tile = 4696;
		gen_armor(n, 36, 1, 8, 1);

		n = 2967;
		item[n].name = "Scorched Vest";
		item[n].tile = 4697;
		gen_armor(n, 40, 2, 8, 1.5f);

		n = 2968;
		item[n].name = "Emerald Infused Beret";
		item[n].tile = 4698;
		gen_armor(n, 42, 3, 8, 0);

		n = 2969;
		item[n].name = "Emerald Infused Wristwraps";
		item[n].tile = 4699;
		gen_armor(n, 44, 1, 8, 0);

		n = 2970;
		item[n].name = "Emerald Infused Vest";
		item[n].tile = 4700;
		gen_armor(n, 48, 2, 8, 0);

		n = 2971;
		item[n].name = "Lava Touched Beret";
		item[n].tile = 4701;
		gen_armor(n, 44, 3, 8, 1);

		n = 2972;
		item[n].name = "Lava Touched Wristwraps";
		item[n].tile = 4702;
		gen_armor(n, 46, 1, 8, 1);

		n = 2973;
		item[n].name = "Lava Touched Vest";
		item[n].tile = 4703;
		gen_armor(n, 50, 2, 8, 1.5f);

		n = 2974;
		item[n].name = "Placium Beret";
		item[n].tile = 4720;
		gen_armor(n, 5, 3, 8, 1);

		n = 2975;
		item[n].name = "Placium Wristwraps";
		item[n].tile = 4721;
		gen_armor(n, 6, 1, 8, 1);

		n = 2976;
		item[n].name = "Placium Vest";
		item[n].tile = 4722;
		gen_armor(n, 9, 2, 8, 1);

		n = 2977;
		item[n].name = "Ocean Swept Beret";
		item[n].tile = 4723;
		gen_armor(n, 12, 3, 8, 1);

		n = 2978;
		item[n].name = "Ocean Swept Wristwraps";
		item[n].tile = 4724;
		gen_armor(n, 15, 1, 8, 1);

		n = 2979;
		item[n].name = "Ocean Swept Vest";
		item[n].tile = 4725;
		gen_armor(n, 18, 2, 8, 1.5f);

		n = 2980;
		item[n].name = "Phylite Laced Helm";
		item[n].tile = 4726;
		gen_armor(n, 21, 3, 8, 1);

		n = 2981;
		item[n].name = "Phylite Laced Wristwraps";
		item[n].tile = 4727;
		gen_armor(n, 23, 1, 8, 1);

		n = 2982;
		item[n].name = "Phylite Laced Vest";
		item[n].tile = 4728;
		gen_armor(n, 25, 2, 8, 1);

		n = 2983;
		item[n].name = "Palladium Infused Beret";
		item[n].tile = 4729;
		gen_armor(n, 26, 3, 8, 1);

		n = 2984;
		item[n].name = "Palladium Infused Wristwraps";
		item[n].tile = 4730;
		gen_armor(n, 27, 1, 8, 1);

		n = 2985;
		item[n].name = "Palladium Infused Vest";
		item[n].tile = 4731;
		gen_armor(n, 29, 2, 8, 1.5f);

		n = 2986;
		item[n].name = "Stardust Beret";
		item[n].tile = 4732;
		gen_armor(n, 31, 3, 8, 1);

		n = 2987;
		item[n].name = "Stardust Wristwraps";
		item[n].tile = 4733;
		gen_armor(n, 33, 1, 8, 1);

		n = 2988;
		item[n].name = "Stardust Vest";
		item[n].tile = 4734;
		gen_armor(n, 35, 2, 8, 1);
		item[n].effect_type = -1;
		item[n].effect = 296;

		n = 2989;
		item[n].name = "Titanium Threaded Beret";
		item[n].tile = 4735;
		gen_armor(n, 36, 3, 8, 1);

		n = 2990;
		item[n].name = "Titanium Threaded Wristwraps";
		item[n].tile = 4736;
		gen_armor(n, 37, 1, 8, 1);

		n = 2991;
		item[n].name = "Titanium Threaded Vest";
		item[n].tile = 4737;
		gen_armor(n, 39, 2, 8, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 297;

		n = 2992;
		item[n].name = "Illuminated Beret";
		item[n].tile = 4738;
		gen_armor(n, 41, 3, 8, 1);

		n = 2993;
		item[n].name = "Illuminated Wristwraps";
		item[n].tile = 4739;
		gen_armor(n, 43, 1, 8, 1);

		n = 2994;
		item[n].name = "Illuminated Vest";
		item[n].tile = 4740;
		gen_armor(n, 45, 2, 8, 1);
		item[n].effect_type = -1;
		item[n].effect = 298;

		n = 2995;
		item[n].name = "Abyssal Beret";
		item[n].tile = 4741;
		gen_armor(n, 46, 3, 8, 1);

		n = 2996;
		item[n].name = "Abyssal Wristwraps";
		item[n].tile = 4742;
		gen_armor(n, 47, 1, 8, 1);

		n = 2997;
		item[n].name = "Abyssal Vest";
		item[n].tile = 4743;
		gen_armor(n, 49, 2, 8, 1.5f);
		item[n].effect_type = -1;
		item[n].effect = 299;


		n = 2998;
		item[n].name = "Copper Laced Beret";
		item[n].tile = 4680;
		gen_armor(n, 12, 3, 8, 0);

		n = 2999;
		item[n].name = "Chewed Engraved Wristband";
		item[n].tile = 4765;
		item[n].value = -1;

		n = 3100;
		item[n].name = "Cannon Fuse";
		item[n].description = "This looks like it could be used to fire a cannon...";
		item[n].tile = 4781;
		item[n].value = -1;

		n = 3101;
		item[n].name = "Black Hole in a Box";
		// A consumable with a fixed effect: effect_type 1, stack 100, and rarity set directly.
		item[n].stack = 100;
		// Effect 305 is left out of the scroll loop, so this box is the only item built on it
		// here. In the final pass stat[7] is 1 and gem_cost_2 is 7, so unique becomes 1 and the
		// value of 1000 is replaced by 0.
		item[n].effect = 305;
		item[n].effect_type = 1;
		item[n].tile = 4892;
		item[n].value = 1000;
		item[n].gem_cost_2 = 7;
		item[n].rarity = 4;
		item[n].stat[7] = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 3102;
		item[n].name = "Life in a Bottle";
		item[n].stack = 100;
		// The final pass treats this the same way as the box: level 1 with gem_cost_2 12 leaves
		// value 0 and unique 1. Effect 306 is also skipped by the scroll loop.
		item[n].effect = 306;
		item[n].effect_type = 1;
		item[n].tile = 4891;
		item[n].value = 1000;
		item[n].gem_cost_2 = 12;
		item[n].rarity = 4;
		item[n].stat[7] = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 3103;
		item[n].name = "Larkwood Transporter";
		item[n].effect = 219;
		// The transporter reuses effect 219 from Orb of Larkwood but sets it with effect_type -1
		// instead of calling gen_item. At level 1 with gem_cost_3 10, the final pass marks it
		// unique, and its rarity 5 is kept.
		item[n].effect_type = -1;
		item[n].tile = 4893;
		item[n].value = 0;
		item[n].gem_cost_3 = 10;
		item[n].rarity = 5;
		item[n].stat[7] = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 3104;
		item[n].name = "Herb of Regrowth";
		// The last argument -1 to gen_item is used for these gem-bought reusable versions of the
		// herb and torch; the normal ones pass 1.
		gen_item(n, 1, 0.07f, 0.5f, 502, -1);
		item[n].tile = 4894;
		item[n].value = 0;
		item[n].gem_cost_3 = 20;
		item[n].rarity = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 3105;
		item[n].name = "Everburning Torch";
		gen_item(n, 1, 0.08f, 0.2f, 13, -1);
		item[n].tile = 4895;
		item[n].value = 0;
		item[n].gem_cost_3 = 20;
		item[n].rarity = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 3106;
		item[n].name = "Orb of Clarrow";
		// Clarrow and Norwind are orbs at levels 57 and 62 with effects 307 and 308.
		gen_item(n, 57, 0.2f, 0.2f, 307, 1);
		item[n].stack = 100;
		item[n].tile = 4922;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 3107;
		item[n].name = "Orb of Norwind";
		gen_item(n, 62, 0.2f, 0.2f, 308, 1);
		item[n].stack = 100;
		item[n].tile = 4923;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		// SUNFORGED ARSENAL
		n = 2900;
		// This is the second write of 2900..2909. Names and tiles match the first write. Levels 53
		// become 54, and the staff and rod at 2906 and 2908 move from factor 1 to 1.5.
		item[n].name = "Sunforged Dagger";
		item[n].tile = 536;
		gen_weapon(n, 54, 1, 533, 1, 6);

		n = 2901;
		item[n].name = "Sun Crystal Whip";
		item[n].tile = 537;
		gen_weapon(n, 59, 1, 736, 1, 6);

		n = 2902;
		item[n].name = "Molten Smasher";
		item[n].tile = 538;
		gen_weapon(n, 54, 0, 732, 1, 3);

		n = 2903;
		item[n].name = "Prismatic Battle Axe";
		item[n].tile = 539;
		gen_weapon(n, 59, 0, 534, 1, 3);

		n = 2904;
		item[n].name = "Grundle's Warhammer";
		item[n].tile = 540;
		gen_weapon(n, 54, 1, 248, 1, 4);

		n = 2905;
		item[n].name = "Red Champion's Sword";
		item[n].tile = 541;
		gen_weapon(n, 59, 1, 249, 1, 4);

		n = 2906;
		item[n].name = "Rod of Sanctuary";
		item[n].tile = 542;
		gen_weapon(n, 54, 1, 0, 1.5f, 5);

		n = 2907;
		item[n].name = "Divining Orb of Power";
		item[n].tile = 543;
		gen_weapon(n, 59, 1, 252, 1, 5);

		n = 2908;
		item[n].name = "Phantasmic Staff";
		item[n].tile = 544;
		gen_weapon(n, 54, 1, 0, 1.5f, 7);

		n = 2909;
		item[n].name = "Orb of Resurgence";
		item[n].tile = 545;
		gen_weapon(n, 59, 1, 251, 1, 7);

		n = 4001;
		// Twelve single-effect tome calls follow. Class 4 gets effects 2456..2461 at 4001..4006,
		// and class 5 gets 2450..2455 at 4007..4012. The suffix cycles 0, 1, 2, so each class gets
		// two runs of three tiers.
		create_tomes(n, 2456, 2456, 4, 0);

		n = 4002;
		create_tomes(n, 2457, 2457, 4, 1);

		n = 4003;
		create_tomes(n, 2458, 2458, 4, 2);

		n = 4004;
		create_tomes(n, 2459, 2459, 4, 0);

		n = 4005;
		create_tomes(n, 2460, 2460, 4, 1);

		n = 4006;
		create_tomes(n, 2461, 2461, 4, 2);

		n = 4007;
		create_tomes(n, 2450, 2450, 5, 0);

		n = 4008;
		create_tomes(n, 2451, 2451, 5, 1);

		n = 4009;
		create_tomes(n, 2452, 2452, 5, 2);

		n = 4010;
		create_tomes(n, 2453, 2453, 5, 0);

		n = 4011;
		create_tomes(n, 2454, 2454, 5, 1);

		n = 4012;
		create_tomes(n, 2455, 2455, 5, 2);

		n = 4020;
		// The cold armor at 4020..4049 fills only some slots: 4022, 4028, 4034, 4040 and 4046 are
		// not set here and keep the reset name. These pieces pass factor 0 at level 48 or 58,
		// except the caster pieces at 46, 48 and 56.
		item[n].name = "Ice Threaded Beret";
		item[n].tile = 4924;
		gen_armor(n, 48, 3, 8, 0);

		n = 4021;
		item[n].name = "Ice Threaded Wristwraps";
		item[n].tile = 4925;
		gen_armor(n, 48, 1, 8, 0);

		n = 4023;
		item[n].name = "Tundra Woven Beret";
		item[n].tile = 4927;
		gen_armor(n, 58, 3, 8, 0);

		n = 4024;
		item[n].name = "Tundra Woven Wristwraps";
		item[n].tile = 4928;
		gen_armor(n, 58, 1, 8, 0);

		n = 4025;
		item[n].name = "Tundra Woven Vest";
		item[n].tile = 4929;
		gen_armor(n, 58, 2, 8, 0);

		n = 4026;
		item[n].name = "Ice Hardened Cap";
		item[n].tile = 4954;
		gen_armor(n, 48, 3, 3, 0);

		n = 4027;
		item[n].name = "Ice Hardened Bracers";
		item[n].tile = 4955;
		gen_armor(n, 48, 1, 3, 0);

		n = 4029;
		item[n].name = "Cold Leather Cap";
		item[n].tile = 4957;
		gen_armor(n, 58, 3, 3, 0);

		n = 4030;
		item[n].name = "Cold Leather Bracers";
		item[n].tile = 4958;
		gen_armor(n, 58, 1, 3, 0);

		n = 4031;
		item[n].name = "Cold Leather Tunic";
		item[n].tile = 4959;
		gen_armor(n, 58, 2, 3, 0);

		n = 4032;
		item[n].name = "Frozen Chain Coif";
		item[n].tile = 4969;
		gen_armor(n, 48, 3, 4, 0);

		n = 4033;
		item[n].name = "Frozen Chain Bracers";
		item[n].tile = 4970;
		gen_armor(n, 48, 1, 4, 0);

		n = 4035;
		item[n].name = "Icy Chain Coif";
		item[n].tile = 4972;
		gen_armor(n, 58, 3, 4, 0);

		n = 4036;
		item[n].name = "Icy Chain Bracers";
		item[n].tile = 4973;
		gen_armor(n, 58, 1, 4, 0);

		n = 4037;
		item[n].name = "Icy Chain Tunic";
		item[n].tile = 4974;
		gen_armor(n, 58, 2, 4, 0);

		n = 4038;
		item[n].name = "Cold Steel Helm";
		item[n].tile = 4939;
		gen_armor(n, 48, 3, 0, 0);

		n = 4039;
		item[n].name = "Cold Steel Shield";
		item[n].tile = 4940;
		gen_armor(n, 48, 1, 0, 0);

		n = 4041;
		item[n].name = "Ice Forged Helm";
		item[n].tile = 4942;
		gen_armor(n, 58, 3, 0, 0);

		n = 4042;
		item[n].name = "Ice Forged Shield";
		item[n].tile = 4943;
		gen_armor(n, 58, 1, 0, 0);

		n = 4043;
		item[n].name = "Ice Forged Breastplate";
		item[n].tile = 4944;
		gen_armor(n, 58, 2, 0, 0);

		n = 4044;
		item[n].name = "Snow Weave Mask";
		item[n].tile = 4984;
		gen_armor(n, 48, 3, 2, 0);

		n = 4045;
		item[n].name = "Snow Weave Shield";
		item[n].tile = 4985;
		gen_armor(n, 46, 1, 2, 0);

		n = 4047;
		item[n].name = "Blizzard Born Mask ";
		item[n].tile = 4987;
		gen_armor(n, 56, 3, 2, 0);

		n = 4048;
		item[n].name = "Blizzard Born Shield";
		item[n].tile = 4988;
		gen_armor(n, 56, 1, 2, 0);

		n = 4049;
		item[n].name = "Blizzard Born Robe";
		item[n].tile = 4989;
		gen_armor(n, 56, 2, 2, 0);

		n = 4050;
		item[n].name = "Skypierce Beret";
		item[n].tile = 4930;
		// Skypierce and the matching trios up to 4064 use levels 61/63/65 with factor 1, for
		// groups 8, 0, 3, 4 and 2.
		gen_armor(n, 61, 3, 8, 1);

		n = 4051;
		item[n].name = "Skypierce Wristwraps";
		item[n].tile = 4931;
		gen_armor(n, 63, 1, 8, 1);

		n = 4052;
		item[n].name = "Skypierce Vest";
		item[n].tile = 4932;
		gen_armor(n, 65, 2, 8, 1);

		n = 4053;
		item[n].name = "Paladium Helm";
		item[n].tile = 4945;
		gen_armor(n, 61, 3, 0, 1);

		n = 4054;
		item[n].name = "Paladium Shield";
		item[n].tile = 4946;
		gen_armor(n, 63, 1, 0, 1);

		n = 4055;
		item[n].name = "Paladium Breastplate";
		item[n].tile = 4947;
		gen_armor(n, 65, 2, 0, 1);

		n = 4056;
		item[n].name = "Deathsting Mask";
		item[n].tile = 4960;
		gen_armor(n, 61, 3, 3, 1);

		n = 4057;
		item[n].name = "Deathsting Bracers";
		item[n].tile = 4961;
		gen_armor(n, 63, 1, 3, 1);

		n = 4058;
		item[n].name = "Deathsting Tunic";
		item[n].tile = 4962;
		gen_armor(n, 65, 2, 3, 1);

		n = 4059;
		item[n].name = "Crusher's Helm";
		item[n].tile = 4975;
		gen_armor(n, 61, 3, 4, 1);

		n = 4060;
		item[n].name = "Crusher's Bracers";
		item[n].tile = 4976;
		gen_armor(n, 63, 1, 4, 1);

		n = 4061;
		item[n].name = "Crusher's Tunic";
		item[n].tile = 4977;
		gen_armor(n, 65, 2, 4, 1);

		n = 4062;
		item[n].name = "Xegony's Hood";
		item[n].tile = 4990;
		gen_armor(n, 61, 3, 2, 1);

		n = 4063;
		item[n].name = "Xegony's Shield";
		item[n].tile = 4991;
		gen_armor(n, 63, 1, 2, 1);

		n = 4064;
		item[n].name = "Xegony's Robe";
		item[n].tile = 4992;
		gen_armor(n, 65, 2, 2, 1);

		n = 4065;
		item[n].name = "Rapier of Lunar Ice";
		item[n].tile = 4999;
		// The weapons at 4065..4078 pass factor 1.05, except the two staves at 4072 and 4073,
		// which pass 1; 4069 is not written. The Ironice and Tundra Etched pieces at 4079..4088
		// pass 0, at levels 48 and 58.
		gen_weapon(n, 56, 1, 0, 1.05f, 6);

		n = 4066;
		item[n].name = "Spikes of Lunacy";
		item[n].tile = 5000;
		gen_weapon(n, 62, 1, 0, 1.05f, 6);

		n = 4067;
		item[n].name = "Massive Iceblade";
		item[n].tile = 5001;
		gen_weapon(n, 56, 0, 0, 1.05f, 3);

		n = 4068;
		item[n].name = "Lunar Blade";
		item[n].tile = 5002;
		gen_weapon(n, 62, 0, 0, 1.05f, 3);

		n = 4070;
		item[n].name = "Sword of the Commander";
		item[n].tile = 5003;
		gen_weapon(n, 56, 1, 0, 1.05f, 4);

		n = 4071;
		item[n].name = "King's Blade";
		item[n].tile = 5004;
		gen_weapon(n, 62, 1, 0, 1.05f, 4);

		n = 4072;
		item[n].name = "Serpent's Staff";
		item[n].tile = 5005;
		gen_weapon(n, 56, 1, 0, 1, 1);

		n = 4073;
		item[n].name = "Writhing Staff of Nether";
		item[n].tile = 5006;
		gen_weapon(n, 62, 1, 0, 1, 1);

		n = 4074;
		item[n].name = "Nether Infused Crowssbow";
		item[n].tile = 5007;
		gen_weapon(n, 48, 1, 0, 1.05f, 10);

		n = 4075;
		item[n].name = "Emerald Leaf Bow";
		item[n].tile = 5008;
		gen_weapon(n, 52, 1, 0, 1.05f, 10);

		n = 4076;
		item[n].name = "Bow of Madness";
		item[n].tile = 5009;
		gen_weapon(n, 56, 1, 0, 1.05f, 10);

		n = 4077;
		item[n].name = "Bow of Winter";
		item[n].tile = 5010;
		gen_weapon(n, 59, 1, 0, 1.05f, 10);

		n = 4078;
		item[n].name = "Trinium Edged Bow";
		item[n].tile = 5011;
		gen_weapon(n, 62, 1, 0, 1.05f, 10);

		n = 4079;
		item[n].name = "Ironice Bow";
		item[n].tile = 5014;
		gen_weapon(n, 48, 1, 0, 0, 10);

		n = 4080;
		item[n].name = "Tundra Etched Bow";
		item[n].tile = 5015;
		gen_weapon(n, 58, 1, 0, 0, 10);

		n = 4081;
		item[n].name = "Ironice Dagger";
		item[n].tile = 5016;
		gen_weapon(n, 48, 1, 0, 0, 6);

		n = 4082;
		item[n].name = "Tundra Etched Blade";
		item[n].tile = 5017;
		gen_weapon(n, 58, 1, 0, 0, 6);

		n = 4083;
		item[n].name = "Ironice Cleaver";
		item[n].tile = 5018;
		gen_weapon(n, 48, 0, 0, 0, 3);

		n = 4084;
		item[n].name = "Tundra Etched Hammer";
		item[n].tile = 5019;
		gen_weapon(n, 58, 0, 0, 0, 3);

		n = 4085;
		item[n].name = "Ironice Rod";
		item[n].tile = 5020;
		gen_weapon(n, 48, 1, 0, 0, 1);

		n = 4086;
		item[n].name = "Tundra Etched Staff";
		item[n].tile = 5021;
		gen_weapon(n, 58, 1, 0, 0, 1);

		n = 4087;
		item[n].name = "Ironice Sword";
		item[n].tile = 5022;
		gen_weapon(n, 48, 1, 0, 0, 4);

		n = 4088;
		item[n].name = "Tundra Etched Warsword";
		item[n].tile = 5023;
		gen_weapon(n, 58, 1, 0, 0, 4);

		n = 4089;
		item[n].name = "Frost-bound Goblin Foot";
		// The frost drops use collect values from 88 to 105. Abominable Snowman Chunk sits at
		// 4100, written after 4094 in the code and outside the 4089..4096 run.
		item[n].collect = 100;
		item[n].tile = 5031;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4090;
		item[n].name = "Frosted Gremling Hand";
		item[n].collect = 92;
		item[n].tile = 5032;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4091;
		item[n].name = "Wintry Imp Tail";
		item[n].collect = 98;
		item[n].tile = 5033;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4092;
		item[n].name = "Frozen Slime Eye";
		item[n].collect = 88;
		item[n].tile = 5034;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4093;
		item[n].name = "Frostbitten Wabashu Foot";
		item[n].collect = 95;
		item[n].tile = 5035;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4094;
		item[n].name = "Frigid Serpent Head";
		item[n].collect = 94;
		item[n].tile = 5036;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4100;
		item[n].name = "Abominable Snowman Chunk";
		item[n].collect = 89;
		item[n].tile = 5037;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4095;
		item[n].name = "Frozen Giant Chunk";
		item[n].collect = 97;
		item[n].tile = 5038;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4096;
		item[n].name = "Gargantuan Chunk";
		item[n].collect = 105;
		item[n].tile = 5039;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 4097;
		item[n].name = "Map";
		item[n].tile = 5153;
		item[n].value = -1;

		n = 4098;
		item[n].name = "Orb of Solace";
		gen_item(n, 80, 0.2f, 0.2f, 316, 1);
		item[n].stack = 100;
		item[n].tile = 5169;
		item[n].gem_cost_1 = 12;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 4099;
		// There are three gem currencies, each with value -1: green at 4099 with rarity 0, blue at
		// 5000 with rarity 1, and red at 5001 with rarity 2.
		item[n].name = "Sparkling Green Gem";
		item[n].tile = 5170;
		item[n].value = -1;
		// Gem currencies stack to 99999 instead of 100.
		item[n].stack = 99999; item[n].rarity = 0;
		item[n].description = "This gem will certainly be of value to somebody.";

		n = 5000;
		item[n].name = "Glimmering Blue Gem";
		item[n].tile = 5171;
		item[n].value = -1;
		item[n].stack = 99999; item[n].rarity = 1;
		item[n].description = "This rare gem will certainly be of value to somebody.";

		n = 5001;
		item[n].name = "Lustrous Red Gem";
		item[n].tile = 5172;
		item[n].stack = 99999;
		item[n].value = -1;
		item[n].rarity = 2;
		item[n].description = "This prized gem will certainly be of value to somebody.";

		n = 5047;
		item[n].name = "Guardian's Tail";
		// Several of these drops reuse collect values given earlier (63, 56, 62, 37, 46), so two
		// item slots point at each of those targets. Unlike the earlier Wabashu Foot at 2912,
		// these set stack 100 themselves.
		item[n].collect = 106;
		item[n].tile = 5198;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5048;
		item[n].name = "Tail of Nightshade";
		item[n].collect = 63;
		item[n].tile = 5197;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5049;
		item[n].name = "Flamecaller Bones";
		item[n].collect = 108;
		item[n].tile = 5196;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5050;
		item[n].name = "Wabashu Foot";
		item[n].collect = 56;
		item[n].tile = 5195;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5051;
		item[n].name = "Headhunter's Hand";
		item[n].collect = 62;
		item[n].tile = 5194;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5052;
		item[n].name = "Fiery Slime Eye";
		item[n].collect = 37;
		item[n].tile = 5193;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5053;
		item[n].name = "Charred Goblin's Foot";
		item[n].collect = 46;
		item[n].tile = 5192;
		item[n].quest = 1;
		item[n].value = 0;
		item[n].stack = 100;

		n = 5054;
		item[n].name = "Captured Red Flame";
		item[n].tile = 5210;
		item[n].value = -1;
		// The captured flames are unique plot items with value -1 and no stack, on tiles 5210 to
		// 5215.
		item[n].unique = 1;

		n = 5055;
		item[n].name = "Captured Yellow Flame";
		item[n].tile = 5211;
		item[n].value = -1;
		item[n].unique = 1;

		n = 5056;
		item[n].name = "Captured Blue Flame";
		item[n].tile = 5212;
		item[n].value = -1;
		item[n].unique = 1;

		n = 5057;
		item[n].name = "Captured Orange Flame";
		item[n].tile = 5213;
		item[n].value = -1;
		item[n].unique = 1;

		n = 5058;
		item[n].name = "Captured Purple Flame";
		item[n].tile = 5214;
		item[n].value = -1;
		item[n].unique = 1;

		n = 5059;
		item[n].name = "Captured Green Flame";
		item[n].tile = 5215;
		item[n].value = -1;
		item[n].unique = 1;

		n = 5060;
		item[n].name = "Exquisite Etched Hilt";
		item[n].tile = 5222;
		item[n].value = -1;

		n = 5061;
		item[n].name = "Breckerton Transporter";
		// The transporter is marked unique directly. At level 1 with gem_cost_3 10, the final pass
		// would mark it unique anyway and keep its value at 0.
		item[n].effect = 255;
		item[n].effect_type = -1;
		item[n].tile = 5223;
		item[n].value = 0;
		item[n].gem_cost_3 = 10;
		item[n].unique = 1;
		item[n].stat[7] = 1;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5062;
		item[n].name = "Crest of the Gladiator";
		item[n].tile = 513;
		// Level 65 is under 70 and gem_cost_3 is 25, so the final pass writes value 0 and unique
		// 1, matching this block. The Champion, Contender and Scrapper crests at 5293..5295 fall
		// under the same rule.
		item[n].stat[7] = 65;
		item[n].stat[2] = 50;
		item[n].stat[3] = 50;
		item[n].stat[4] = 50;
		item[n].stat[5] = 50;
		item[n].stat[6] = 50;
		item[n].slot = 5;
		item[n].gem_cost_3 = 25;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		// Shared working variables for the generated sets below. Each set loop assigns them before
		// use.
		int level = 0, armor_spec = 0, hands = 0, spec = 0, unique = 0;
		float asp = 0;
		string str = "", sac = "", scu = "";

		n = 5163;
		// sct is the running tile index. Every generated piece takes the next tile, so the tile
		// sheet must hold the pieces in the same order.
		int sct = 5237;

		// Five class groups (t) times four tiers (i) times four pieces (weapon, arms, tunic, helm)
		// is 80 consecutive items from 5163 to 5242.
		for (int t = 0;t < 5;t++)
		{
			// The five piece names start empty and are filled by the group branch. Inside the tier
			// loop, name is then reused as the tier prefix.
			string name = "";
			string tunic = name;
			string arms = name;
			string helm = name;
			string weapon = name;

			if (t == 0)
			{
				// level is not an item level here. It goes to gen_weapon as the last argument, the
				// same group numbers the hand-written weapons use: 4 swords, 6 daggers, 8
				// greatswords, 1 staves, 10 bows. The item level is spec, and armor_spec is the
				// class group for gen_armor.
				level = 4;
				armor_spec = 0;
				hands = 1;
				weapon = "Longsword";
				helm = "Helm";
				arms = "Shield";
				tunic = "Breastplate";
			}
			else if (t == 1)
			{
				level = 6;
				armor_spec = 3;
				hands = 1;
				weapon = "Dagger";
				helm = "Cap";
				arms = "Gauntlets";
				tunic = "Breastplate";
			}
			else if (t == 2)
			{
				level = 8;
				armor_spec = 4;
				// Only the greatsword group passes hands 0, like the axes and lances above.
				hands = 0;
				weapon = "Greatsword";
				helm = "Coif";
				arms = "Bracers";
				tunic = "Mail";
			}
			else if (t == 3)
			{
				level = 1;
				armor_spec = 2;
				hands = 1;
				weapon = "Staff";
				helm = "Hood";
				arms = "Protector";
				tunic = "Robe";
			}
			else
			{
				level = 10;
				armor_spec = 8;
				hands = 1;
				weapon = "Longbow";
				helm = "Beret";
				arms = "Wristwraps";
				tunic = "Tunic";
			}

			// spec is the item level fed to the generators; it rises by 3 per tier.
			spec = 70;
			// asp is passed as the factor to both generators, so every piece of a tier shares it.
			asp = 1.05f;
			unique = 0;

			for (int i = 0;i < 4;i++)
			{
				if (i == 0) name = "Emberglow";
				else if (i == 1) name = "Flamelicked";
				else if (i == 2) name = "Pyrellium";
				else if (i == 3) name = "Ragefire";

				unique = 0;
				// Weapons of tiers 0, 2 and 3 are unique and tier 1 is not. The first test sets 1
				// for tier 0, and the second adds tiers 2 and 3.
				if (i == 0) unique = 1;
				if ((i == 3) || (i == 2)) unique = 1;

				// Piece 1 is the weapon. Tiers 1 and 3 get an effect chosen by group and tier.
				item[n].name = name + " " + weapon;
				item[n].tile = sct;
				sct++;
				// gen_weapon gets effect 0, and the effect for tiers 1 and 3 is written after the
				// call. From the table below, that is 349 + 2t for tier 1 and 350 + 2t for tier 3;
				// for example, group 2 tier 3 gets 354.
				gen_weapon(n, spec, hands, 0, asp, level);

				if (i == 1 && t == 0) item[n].effect = 349;
				if (i == 3 && t == 0) item[n].effect = 350;
				if (i == 1 && t == 1) item[n].effect = 351;
				if (i == 3 && t == 1) item[n].effect = 352;
				if (i == 1 && t == 2) item[n].effect = 353;
				if (i == 3 && t == 2) item[n].effect = 354;
				if (i == 1 && t == 3) item[n].effect = 355;
				if (i == 3 && t == 3) item[n].effect = 356;
				if (i == 1 && t == 4) item[n].effect = 357;
				if (i == 3 && t == 4) item[n].effect = 358;
				// Only pieces given an effect get effect_type -3; the rest keep what gen_weapon
				// set.
				if (item[n].effect > 0) item[n].effect_type = -3;

				// Weapon gem price by tier: 1, 3, 5, 7.
				item[n].gem_cost_3 = i * 2 + 1;

				item[n].unique = unique;

				n++;

				// Armor pieces are unique only in tier 0. The weapon's uniqueness above is set on
				// its own terms.
				unique = 0;
				if (i == 0) unique = 1;

				item[n].unique = unique;
				item[n].name = name + " " + arms;
				item[n].tile = sct;
				sct++;
				// Second argument 1, 2, 3 picks arms, tunic or helm.
				gen_armor(n, spec, 1, armor_spec, asp);
				// The arms and helm cost 7 in the second gem kind, or 16 at tier 3. The tunic
				// instead costs i + 1 in the third kind, from 1 to 4.
				item[n].gem_cost_2 = 7;
				if (i == 3) item[n].gem_cost_2 = 16;

				n++;

				item[n].unique = unique;
				item[n].name = name + " " + tunic;
				item[n].tile = sct;
				sct++;
				gen_armor(n, spec, 2, armor_spec, asp);
				// Tunic effects follow the weapon pattern ten lower: 339 + 2t for tier 1 and 340 +
				// 2t for tier 3. For example, group 4 tier 1 gets 347.
				if (i == 1 && t == 0) item[n].effect = 339;
				if (i == 3 && t == 0) item[n].effect = 340;
				if (i == 1 && t == 1) item[n].effect = 341;
				if (i == 3 && t == 1) item[n].effect = 342;
				if (i == 1 && t == 2) item[n].effect = 343;
				if (i == 3 && t == 2) item[n].effect = 344;
				if (i == 1 && t == 3) item[n].effect = 345;
				if (i == 3 && t == 3) item[n].effect = 346;
				if (i == 1 && t == 4) item[n].effect = 347;
				if (i == 3 && t == 4) item[n].effect = 348;
				if (item[n].effect > 0) item[n].effect_type = -1;

				item[n].gem_cost_3 = i + 1;

				n++;

				item[n].unique = unique;
				item[n].name = name + " " + helm;
				item[n].tile = sct;
				sct++;
				gen_armor(n, spec, 3, armor_spec, asp);
				item[n].gem_cost_2 = 7;
				if (i == 3) item[n].gem_cost_2 = 16;

				n++;

				// Sets the unique flag on the next slot before the next tier overwrites its
				// fields. After the last tier this touches the slot after the block.
				item[n].unique = unique;
				// spec runs 70, 73, 76, 79 over the four tiers and restarts at 70 for each group.
				spec += 3;
				// asp grows faster each tier. Starting at 1.05 it becomes 1.25, then 2.45, then
				// 4.65.
				asp += 0.1f + (float)(i + 0.1f);
			}
		}

		n = 5260;
		item[n].name = "Ethereal Elixir";
		// Ethereal Elixir at level 81 pays 4 in the second gem kind. The Ethereal and Nether
		// potions after it pay in the first kind and keep the healing and mana tile and cooldown
		// pairs.
		gen_item(n, 81, 0.3f, 1f, 329, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_2 = 4;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5261;
		item[n].name = "Potion of Ethereal Healing";
		gen_item(n, 75, 0.3f, 1f, 330, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].gem_cost_1 = 4;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5262;
		item[n].name = "Potion of Ethereal Mana";
		gen_item(n, 75, 0.35f, 0.5f, 331, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].gem_cost_1 = 3;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5263;
		item[n].name = "Potion of Nether Healing";
		gen_item(n, 80, 0.3f, 1f, 332, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].gem_cost_1 = 9;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5264;
		item[n].name = "Potion of Nether Mana";
		gen_item(n, 80, 0.35f, 0.5f, 333, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].gem_cost_1 = 7;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5265;
		int tmp_tile = 5320;
		string rname = "Fireforged Ring of ";
		// Five rings, one per stat, at n..n+4. The index into stat picks which stat the ring
		// raises.
		for (int i = 0;i < 5;i++)
		{
			string stat = "";

			// The ring loops map stat names to indices: Vitality stat[4], Speed stat[3], Focus
			// stat[5], Spirit stat[6], Strength stat[2]. This fits the early rings, where emerald
			// rings raise stat[3] and gold rings stat[4].
			if (i == 0)
			{
				stat = "Vitality";
				item[n + i].stat[4] = 60;
				item[n + i].tile = 5320;
			}
			else if (i == 1)
			{
				stat = "Speed";
				item[n + i].stat[3] = 60;
				item[n + i].tile = 5321;
			}
			else if (i == 2)
			{
				stat = "Focus";
				item[n + i].stat[5] = 60;
				item[n + i].tile = 5322;
			}
			else if (i == 3)
			{
				stat = "Spirit";
				item[n + i].stat[6] = 60;
				item[n + i].tile = 5323;
			}
			else if (i == 4)
			{
				stat = "Strength";
				item[n + i].stat[2] = 60;
				item[n + i].tile = 5324;
			}

			// Every Fireforged ring is level 74, unique, priced 2 in the third gem kind, with
			// value 0. At level 74 the gem rule in the final pass, which needs stat[7] below 70,
			// leaves them as written.
			item[n + i].stat[7] = 74;
			item[n + i].unique = 1;
			item[n + i].name = rname + stat;
			item[n + i].gem_cost_3 = 2;
			item[n + i].value = 0;
			item[n + i].slot = 4;

			for (int j = 0;j < 7;j++) item[n + i].cls[j] = 1;
		}


		n = 5270;
		tmp_tile = 5325;
		rname = "Dragonborn Ring of ";
		for (int i = 0;i < 5;i++)
		{
			string stat = "";

			if (i == 0)
			{
				stat = "Vitality";
				item[n + i].stat[4] = 100;
			}
			else if (i == 1)
			{
				stat = "Speed";
				item[n + i].stat[3] = 100;
			}
			else if (i == 2)
			{
				stat = "Focus";
				item[n + i].stat[5] = 100;
			}
			else if (i == 3)
			{
				stat = "Spirit";
				item[n + i].stat[6] = 100;
			}
			else if (i == 4)
			{
				stat = "Strength";
				item[n + i].stat[2] = 100;
			}

			// The Dragonborn rings are level 78 with rarity 2 instead of unique, and take tiles
			// 5325 to 5329 from tmp_tile + i.
			item[n + i].stat[7] = 78;
			item[n + i].rarity = 2;
			item[n + i].name = rname + stat;
			// Tiles here run on from tmp_tile, one per ring.
			item[n + i].tile = tmp_tile + i;
			item[n + i].slot = 4;
			item[n + i].gem_cost_3 = 6;
			item[n + i].value = 0;

			for (int j = 0;j < 7;j++) item[n + i].cls[j] = 1;
		}

		n = 5290;
		item[n].name = "Mythic Elven Chain";
		item[n].tile = 5332;
		// The three necklaces at 5290..5292 sell for gold (15000, 20000, 25000), at levels 72, 76
		// and 80, with bonuses of 30, 50 and 75 on each of stats 2 to 6.
		item[n].value = 15000;
		item[n].stat[7] = 72;
		item[n].stat[2] = 30;
		item[n].stat[4] = 30;
		item[n].stat[3] = 30;
		item[n].stat[5] = 30;
		item[n].stat[6] = 30;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5291;
		item[n].name = "Amulet of Blue Fire";
		item[n].tile = 5333;
		item[n].value = 20000;
		item[n].stat[7] = 76;
		item[n].stat[2] = 50;
		item[n].stat[4] = 50;
		item[n].stat[3] = 50;
		item[n].stat[5] = 50;
		item[n].stat[6] = 50;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5292;
		item[n].name = "Dragon Fire Necklace";
		item[n].tile = 5334;
		item[n].value = 25000;
		item[n].stat[7] = 80;
		item[n].stat[2] = 75;
		item[n].stat[4] = 75;
		item[n].stat[3] = 75;
		item[n].stat[5] = 75;
		item[n].stat[6] = 75;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5293;
		item[n].name = "Crest of the Champion";
		item[n].tile = 5333;
		item[n].stat[7] = 65;
		item[n].stat[2] = 25;
		item[n].stat[3] = 25;
		item[n].stat[4] = 25;
		item[n].stat[5] = 25;
		item[n].stat[6] = 25;
		item[n].slot = 5;
		item[n].gem_cost_3 = 12;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 5294;
		item[n].name = "Crest of the Contender";
		item[n].tile = 513;
		item[n].stat[7] = 45;
		item[n].stat[2] = 13;
		item[n].stat[3] = 13;
		item[n].stat[4] = 13;
		item[n].stat[5] = 13;
		item[n].stat[6] = 13;
		item[n].slot = 5;
		item[n].gem_cost_3 = 5;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 5295;
		item[n].name = "Crest of the Scrapper";
		item[n].tile = 319;
		item[n].stat[7] = 25;
		item[n].stat[2] = 7;
		item[n].stat[3] = 7;
		item[n].stat[4] = 7;
		item[n].stat[5] = 7;
		item[n].stat[6] = 7;
		item[n].slot = 5;
		item[n].gem_cost_3 = 2;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 5296;
		item[n].name = "Broken Blade Fragments";
		item[n].tile = 5338;
		item[n].value = -1;
		item[n].unique = 1;
		item[n].description = "These shattered blade fragments look different from any weapon you have seen before.. The strange material does not seem to be metal at all. Perhaps a scholar might know something about this?";

		n = 5297;
		item[n].name = "Map of Divining";
		item[n].tile = 5153;
		// The Map of Divining is a consumable like the box at 3101: effect 380 with effect_type 1
		// at level 1. With gem_cost_3 5 below level 70, the final pass marks it unique. Rarity 6
		// is written directly.
		item[n].stack = 100;
		item[n].gem_cost_3 = 5;
		item[n].value = 0;
		item[n].effect = 380;
		item[n].effect_type = 1;
		item[n].rarity = 6;
		item[n].stat[7] = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5298;
		item[n].name = "Globe of Invisibility";
		// The reusable globe repeats the potion's call from 1406 with -1 as the last argument,
		// then forces level 1 and a price of 50 in the second gem kind. The final pass therefore
		// marks it unique.
		gen_item(n, 10, 0.2f, 0.2f, 222, -1);
		item[n].tile = 5339;
		item[n].gem_cost_2 = 50;
		item[n].rarity = 5;
		item[n].value = 0;
		item[n].stat[7] = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5299;
		item[n].name = "Gem Inlaid Copper Key";
		item[n].tile = 5362;
		item[n].unique = 1;
		item[n].stack = 100;
		item[n].stat[7] = 0;
		item[n].value = 5000;
		// This key sells for gold: value 5000, stack 100 and unique, with stat[7] 0 and no gem
		// cost, so the final pass keeps the value.
		item[n].description = "This odd looking key must be able to open something...";

		// Second generated set: five groups, nine tiers, four pieces each, 180 items from 5350 to
		// 5529, with tiles from 5364 on.
		n = 5350;
		sct = 5364;

		for (int t = 0;t < 5;t++)
		{
			string name = "";
			string tunic = name;
			string arms = name;
			string helm = name;
			string weapon = name;
			string weapon2 = name;

			if (t == 0)
			{
				// The group branches match the first set's level, armor_spec and hands values, and
				// add a second weapon name for tiers 4 and up.
				level = 4;
				armor_spec = 0;
				hands = 1;
				weapon = "Edge";
				weapon2 = "Broadsword";
				// str, sac and scu hold the piece names used from tier 4 onward; they are the same
				// as helm, arms and tunic here.
				helm = str = "Helm";
				arms = sac = "Shield";
				tunic = scu = "Breastplate";
			}
			else if (t == 1)
			{
				level = 6;
				armor_spec = 3;
				hands = 1;
				weapon = "Dirk";
				weapon2 = "Ripper";
				helm = str = "Cap";
				arms = sac = "Gauntlets";
				tunic = scu = "Leather Armor";
			}
			else if (t == 2)
			{
				level = 8;
				armor_spec = 4;
				hands = 0;
				weapon = "Brand";
				weapon2 = "Edge";
				helm = str = "Coif";
				arms = sac = "Bracers";
				tunic = scu = "Mail";
			}
			else if (t == 3)
			{
				level = 1;
				armor_spec = 2;
				hands = 1;
				weapon = "Wand";
				weapon2 = "Etched Rod";
				helm = str = "Infused Hood";
				arms = sac = "Protector";
				tunic = scu = "Infused Robe";
			}
			else
			{
				level = 10;
				armor_spec = 8;
				hands = 1;
				weapon = "Lightbow";
				weapon2 = "Greatbow";
				helm = str = "Beret";
				arms = sac = "Wristwraps";
				tunic = scu = "Tunic";
			}

			spec = 80;
			asp = 2.75f;
			unique = 0;

			for (int i = 0;i < 9;i++)
			{
				// asp is recomputed each tier, so the 2.75 above never reaches a generator. Tier 0
				// gives 4.25 - 1 = 3.25, tier 1 gives 4.62, tier 3 gives 4.25 + 1.11 - 1 = 4.36,
				// tier 7 gives 6.84, and tier 8 is fixed at 9.5.
				if (i == 8) asp = 9.5f;
				else asp = 4.25f + i * 0.37f;

				if (i == 0 || i == 3) asp -= 1;

				if (i == 0) name = "Barbaric";
				else if (i == 1) name = "Mythril";
				else if (i == 2) name = "Kellorium";
				else if (i == 3) name = "Gladiator";
				else if (i == 4) name = "Stormburst";
				else if (i == 5) name = "Aspenglow";
				else if (i == 6) name = "Dreamflare";
				else if (i == 7) name = "Thundercore";
				else if (i == 8) name = "Ghostfire";

				// These fixed levels, 83, 84, 87, 88, 91, 94, 97, 100, 100, replace whatever spec
				// += 3 at the end of the previous pass left, so only this table sets the tier
				// level.
				if (i == 0) spec = 83;
				if (i == 1) spec = 84;
				if (i == 2) spec = 87;
				if (i == 3) spec = 88;
				if (i == 4) spec = 91;
				if (i == 5) spec = 94;
				if (i == 6) spec = 97;
				if (i == 7) spec = 100;
				if (i == 8) spec = 100;

				unique = 0;

				// Before the parity rule below, the weapons of tiers 0, 3 and 8 are unique.
				if (i == 0) unique = 1;
				if (i == 3) unique = 1;
				if (i == 8) unique = 1;

				item[n].name = name + " " + weapon;

				// Tiers 4 and up use the second weapon name.
				if (i >= 4) item[n].name = name + " " + weapon2;

				item[n].tile = sct;
				sct++;
				gen_weapon(n, spec, hands, 0, asp, level);

				// Weapon effects appear on tiers 3, 5, 7 and 8. They are 391 + 2t and 392 + 2t for
				// tiers 3 and 5, and 411 + 2t and 412 + 2t for tiers 7 and 8; for example, group 1
				// tier 7 gets 413.
				if (i == 3 && t == 0) item[n].effect = 391;
				if (i == 5 && t == 0) item[n].effect = 392;
				if (i == 7 && t == 0) item[n].effect = 411;
				if (i == 8 && t == 0) item[n].effect = 412;
				if (i == 3 && t == 1) item[n].effect = 393;
				if (i == 5 && t == 1) item[n].effect = 394;
				if (i == 7 && t == 1) item[n].effect = 413;
				if (i == 8 && t == 1) item[n].effect = 414;
				if (i == 3 && t == 2) item[n].effect = 395;
				if (i == 5 && t == 2) item[n].effect = 396;
				if (i == 7 && t == 2) item[n].effect = 415;
				if (i == 8 && t == 2) item[n].effect = 416;
				if (i == 3 && t == 3) item[n].effect = 397;
				if (i == 5 && t == 3) item[n].effect = 398;
				if (i == 7 && t == 3) item[n].effect = 417;
				if (i == 8 && t == 3) item[n].effect = 418;
				if (i == 3 && t == 4) item[n].effect = 399;
				if (i == 5 && t == 4) item[n].effect = levels;
				if (i == 7 && t == 4) item[n].effect = 419;
				if (i == 8 && t == 4) item[n].effect = 420;

				if (item[n].effect > 0) item[n].effect_type = -3;

				item[n].value = 0;
				// Weapons cost 18 + i in the third gem kind, from 18 to 26, and set value 0
				// directly.
				item[n].gem_cost_3 = 18 + i;
				// Each tier adds 4 to n and the block starts at the even index 5350. So n + i has
				// the parity of i for the weapon and tunic, and the opposite parity for arms and
				// helm. Weapons and tunics on even tiers, and arms and helms on odd tiers,
				// therefore end up unique on top of the tier rules.
				item[n].unique = unique;
				// Parity of n + i also marks some pieces unique. The tier 8 weapon is always
				// unique, while tier 8 armor is always left non-unique.
				if ((n + i) % 2 == 0) item[n].unique = 1;
				if (i == 8) item[n].unique = 1;

				n++;

				unique = 0;
				if (i == 0 || i == 3) unique = 1;

				item[n].name = name + " " + arms;

				if (i >= 4) item[n].name = name + " " + sac;

				item[n].tile = sct;
				sct++;
				gen_armor(n, spec, 1, armor_spec, asp);
				item[n].value = 0;
				// Arms cost 45 + 2i in the second gem kind, from 45 to 61. At tier 8 the arms,
				// tunic and helm each get rarity 6 and have unique cleared.
				item[n].gem_cost_2 = 45 + i * 2;
				if (i == 8) item[n].rarity = 6;

				item[n].unique = unique;
				if ((n + i) % 2 == 0) item[n].unique = 1;
				if (i == 8) item[n].unique = 0;

				n++;
				item[n].name = name + " " + tunic;

				if (i >= 4) item[n].name = name + " " + scu;

				item[n].tile = sct;
				sct++;
				gen_armor(n, spec, 2, armor_spec, asp);
				// Tunic effects mirror the weapon ones ten lower: 381 + 2t and 382 + 2t for tiers
				// 3 and 5, and 401 + 2t and 402 + 2t for tiers 7 and 8. For example, group 3 tier
				// 8 gets 408.
				if (i == 3 && t == 0) item[n].effect = 381;
				if (i == 5 && t == 0) item[n].effect = 382;
				if (i == 7 && t == 0) item[n].effect = 401;
				if (i == 8 && t == 0) item[n].effect = 402;
				if (i == 3 && t == 1) item[n].effect = 383;
				if (i == 5 && t == 1) item[n].effect = 384;
				if (i == 7 && t == 1) item[n].effect = 403;
				if (i == 8 && t == 1) item[n].effect = 404;
				if (i == 3 && t == 2) item[n].effect = 385;
				if (i == 5 && t == 2) item[n].effect = 386;
				if (i == 7 && t == 2) item[n].effect = 405;
				if (i == 8 && t == 2) item[n].effect = 406;
				if (i == 3 && t == 3) item[n].effect = 387;
				if (i == 5 && t == 3) item[n].effect = 388;
				if (i == 7 && t == 3) item[n].effect = 407;
				if (i == 8 && t == 3) item[n].effect = 408;
				if (i == 3 && t == 4) item[n].effect = 389;
				if (i == 5 && t == 4) item[n].effect = 390;
				if (i == 7 && t == 4) item[n].effect = 409;
				if (i == 8 && t == 4) item[n].effect = 410;

				if (item[n].effect > 0) item[n].effect_type = -1;

				item[n].value = 0;
				// Tunics cost 12 + i in the third gem kind, from 12 to 20.
				item[n].gem_cost_3 = 12 + i;
				if (i == 8) item[n].rarity = 6;

				item[n].unique = unique;
				if ((n + i) % 2 == 0) item[n].unique = 1;
				if (i == 8) item[n].unique = 0;

				n++;

				item[n].name = name + " " + helm;

				if (i >= 4) item[n].name = name + " " + str;

				item[n].tile = sct;
				sct++;
				gen_armor(n, spec, 3, armor_spec, asp);
				item[n].value = 0;
				// Helms cost 30 + 2i in the second gem kind, except tier 3, which is set back to
				// 16.
				item[n].gem_cost_2 = 30 + i * 2;
				if (i == 3) item[n].gem_cost_2 = 16;
				if (i == 8) item[n].rarity = 6;

				item[n].unique = unique;
				if ((n + i) % 2 == 0) item[n].unique = 1;
				if (i == 8) item[n].unique = 0;

				n++;

				spec += 3;
			}
		}

		n = 5531;
		item[n].name = "Ghostly Essence";
		item[n].tile = 5550;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 6;
		// Ghostly Essence is level 100 with rarity 6 and stack 100, and has no price of any kind.
		item[n].stat[7] = 100;
		item[n].description = "A supernatural life force has been trapped inside. This could possibly be used to infuse otherworldy weapons with great power..";

		n = 5532;
		item[n].name = "Unforged Exquisite Sword";
		item[n].tile = 5555;
		item[n].value = -1;
		item[n].unique = 1;
		item[n].description = "The pieces of this weapon fit together but the blade remains lifeless. It would take a magical forge to restore this weapon's power..";

		// Thirty bags, 5533..5562. Level = offset * 5 with a floor of 1, so the labels read 1, 5,
		// 10, ... 145.
		for (int i = 5533;i < 5563;i++)
		{
			int mlv = (i - 5533) * 5;

			if (mlv < 1) mlv = 1;

			item[i].name = "Bag of Stolen Goods (Lv. " + mlv + ")";
			item[i].tile = 5566;
			item[i].value = -1;
			item[i].unique = 1;
			item[i].description = "This bag contains miscellaneous items that must have been stolen. There must be somebody who would like to know this thief has been stopped...";
		}

		n = 5567;
		item[n].name = "Blockade Key";
		item[n].tile = 4605;
		item[n].value = -1;
		item[n].unique = 1;

		n = 5568;
		item[n].name = "Elixir of Myrith";
		// The Elixir of Myrith and the Ancient Elixir, at levels 89 and 100, pay 7 and 10 in the
		// second gem kind. The Blessed and Godly potions after them set no gem price and no fixed
		// value.
		gen_item(n, 89, 0.3f, 1f, 432, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_2 = 7;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5569;
		item[n].name = "Ancient Elixir";
		gen_item(n, 100, 0.3f, 1f, 433, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_2 = 10;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5570;
		item[n].name = "Potion of Blessed Healing";
		gen_item(n, 89, 0.3f, 1f, 434, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5571;
		item[n].name = "Potion of Blessed Mana";
		gen_item(n, 89, 0.35f, 0.5f, 435, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5572;
		item[n].name = "Potion of Godly Healing";
		gen_item(n, 100, 0.3f, 1f, 436, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5573;
		item[n].name = "Potion of Godly Mana";
		gen_item(n, 100, 0.35f, 0.5f, 437, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;


		n = 5574;
		tmp_tile = 5320;
		rname = "Terracore Ring of ";
		for (int i = 0;i < 5;i++)
		{
			string stat = "";

			if (i == 0)
			{
				stat = "Vitality";
				// The Terracore rings raise one stat by 125 at level 85, with rarity 2 and a price
				// of 8 in the third gem kind. They use the same tiles, 5320..5324, as the
				// Fireforged rings.
				item[n + i].stat[4] = 125;
				item[n + i].tile = 5320;
			}
			else if (i == 1)
			{
				stat = "Speed";
				item[n + i].stat[3] = 125;
				item[n + i].tile = 5321;
			}
			else if (i == 2)
			{
				stat = "Focus";
				item[n + i].stat[5] = 125;
				item[n + i].tile = 5322;
			}
			else if (i == 3)
			{
				stat = "Spirit";
				item[n + i].stat[6] = 125;
				item[n + i].tile = 5323;
			}
			else if (i == 4)
			{
				stat = "Strength";
				item[n + i].stat[2] = 125;
				item[n + i].tile = 5324;
			}

			item[n + i].stat[7] = 85;
			item[n + i].name = rname + stat;
			item[n + i].rarity = 2;
			item[n + i].gem_cost_3 = 8;
			item[n + i].value = 0;
			item[n + i].slot = 4;

			for (int j = 0;j < 7;j++) item[n + i].cls[j] = 1;
		}


		n = 5579;
		tmp_tile = 5325;
		rname = "Ancient Ring of ";
		for (int i = 0;i < 5;i++)
		{
			string stat = "";

			if (i == 0)
			{
				stat = "Vitality";
				// The Ancient rings raise one stat by 150 at level 97 and take tiles 5325..5329,
				// the same as the Dragonborn rings.
				item[n + i].stat[4] = 150;
			}
			else if (i == 1)
			{
				stat = "Speed";
				item[n + i].stat[3] = 150;
			}
			else if (i == 2)
			{
				stat = "Focus";
				item[n + i].stat[5] = 150;
			}
			else if (i == 3)
			{
				stat = "Spirit";
				item[n + i].stat[6] = 150;
			}
			else if (i == 4)
			{
				stat = "Strength";
				item[n + i].stat[2] = 150;
			}

			item[n + i].stat[7] = 97;
			item[n + i].rarity = 2;
			item[n + i].name = rname + stat;
			item[n + i].tile = tmp_tile + i;
			item[n + i].slot = 4;
			item[n + i].gem_cost_3 = 10;
			item[n + i].value = 0;

			for (int j = 0;j < 7;j++) item[n + i].cls[j] = 1;
		}

		n = 5584;
		item[n].name = "Kalgorian Chain";
		item[n].tile = 5332;
		// The chain pays 6 in the third gem kind. unique is not set here, and at level 87 the gem
		// rule in the final pass does not apply, so the item stays non-unique with rarity 2.
		item[n].gem_cost_3 = 6;
		item[n].value = 0;
		item[n].stat[7] = 87;
		item[n].stat[2] = 90;
		item[n].stat[4] = 90;
		item[n].stat[3] = 90;
		item[n].stat[5] = 90;
		item[n].stat[6] = 90;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5585;
		item[n].name = "Thunderstrike Amulet";
		item[n].tile = 5333;
		item[n].gem_cost_3 = 9;
		item[n].value = 0;
		item[n].stat[7] = 94;
		item[n].stat[2] = 110;
		item[n].stat[4] = 110;
		item[n].stat[3] = 110;
		item[n].stat[5] = 110;
		item[n].stat[6] = 110;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5586;
		item[n].name = "Adornment of the Ancients";
		item[n].tile = 5334;
		item[n].gem_cost_3 = 12;
		item[n].value = 0;
		item[n].stat[7] = 102;
		item[n].stat[2] = 150;
		item[n].stat[4] = 150;
		item[n].stat[3] = 150;
		item[n].stat[5] = 150;
		item[n].stat[6] = 150;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5587;
		item[n].name = "Orb of Cratos";
		gen_item(n, 87, 0.2f, 0.2f, 438, 1);
		item[n].stack = 100;
		item[n].tile = 5567;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 5588;
		item[n].name = "Orb of Thundraka";
		gen_item(n, 96, 0.2f, 0.2f, 439, 1);
		item[n].stack = 100;
		item[n].tile = 5568;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].unique = 1;

		n = 5589;
		item[n].name = "Bedroll";
		item[n].stack = 100;
		// The bedroll is a unique level-1 consumable on effect 440 with effect_type 1, priced 9 in
		// the second gem kind. The final pass writes its value 0, because it is under level 70 and
		// has a gem price.
		item[n].effect = 440;
		item[n].effect_type = 1;
		item[n].tile = 5570;
		item[n].unique = 1;
		item[n].stat[7] = 1;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		item[n].gem_cost_2 = 9;

		n = 5590;
		item[n].name = "Quarter of an Ancient Gem";
		item[n].tile = 5571;
		item[n].value = -1;
		item[n].unique = 1;
		item[n].stack = 100;
		item[n].description = "This fragment seems to be part of a larger gemstone.";

		n = 5591;
		item[n].name = "Dwarven Gemstone";
		item[n].tile = 5572;
		item[n].value = -1;
		item[n].unique = 1;
		item[n].description = "This magnificent stone pulses with power.";

		n = 5592;
		item[n].name = "Blackwing Tail";
		// The Ythrium Bar is a unique crafting material priced 25 in the second gem kind, with
		// value 0.
		item[n].collect = 230;
		item[n].tile = 5574;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5593;
		item[n].name = "Keeper's Shield";
		item[n].collect = 222;
		item[n].tile = 5575;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5594;
		item[n].name = "Redskin Orc Leg";
		item[n].collect = 216;
		item[n].tile = 5576;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5595;
		item[n].name = "Haze Drake Claw";
		item[n].collect = 215;
		item[n].tile = 5577;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5596;
		item[n].name = "Slug Tail";
		item[n].collect = 211;
		item[n].tile = 5578;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5597;
		item[n].name = "Griffon Head";
		item[n].collect = 207;
		item[n].tile = 5579;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5598;
		item[n].name = "Sentinel's Arm";
		item[n].collect = 206;
		item[n].tile = 5580;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5599;
		item[n].name = "Rabbion Ears";
		item[n].collect = 202;
		item[n].tile = 5581;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5600;
		item[n].name = "Savage Eyeball";
		item[n].collect = 200;
		item[n].tile = 5582;
		item[n].quest = 1;
		item[n].value = 0;

		n = 5601;
		item[n].name = "Spore of Vitality";
		gen_item(n, 1, 0.07f, 0.5f, 441, 1);
		item[n].tile = 5588;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].gem_cost_2 = 30;
		item[n].unique = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5602;
		item[n].name = "Spore of Speed";
		gen_item(n, 1, 0.07f, 0.5f, 442, 1);
		item[n].tile = 5585;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].unique = 1;
		item[n].gem_cost_2 = 30;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5603;
		item[n].name = "Spore of Strength";
		gen_item(n, 1, 0.07f, 0.5f, 443, 1);
		item[n].tile = 5587;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].unique = 1;
		item[n].gem_cost_3 = 12;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5604;
		item[n].name = "Spore of Spirit";
		gen_item(n, 1, 0.07f, 0.5f, 445, 1);
		item[n].tile = 5586;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].gem_cost_3 = 30;
		item[n].unique = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5605;
		item[n].name = "Spore of Focus";
		gen_item(n, 1, 0.07f, 0.5f, 444, 1);
		item[n].tile = 5584;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].unique = 1;
		item[n].gem_cost_3 = 12;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5606;
		item[n].name = "Heart of Vitality";
		gen_item(n, 1, 0.07f, 0.5f, 446, 1);
		item[n].tile = 5593;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 6;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5607;
		item[n].name = "Heart of Speed";
		gen_item(n, 1, 0.07f, 0.5f, 447, 1);
		item[n].tile = 5590;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 6;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5608;
		item[n].name = "Heart of Strength";
		gen_item(n, 1, 0.07f, 0.5f, 448, 1);
		item[n].tile = 5592;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 6;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5609;
		item[n].name = "Heart of Spirit";
		gen_item(n, 1, 0.07f, 0.5f, 450, 1);
		item[n].tile = 5591;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 6;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5610;
		item[n].name = "Heart of Focus";
		gen_item(n, 1, 0.07f, 0.5f, 449, 1);
		item[n].tile = 5589;
		item[n].value = 0;
		item[n].stack = 100;
		item[n].rarity = 6;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5611;
		item[n].name = "Ythrium Bar";
		item[n].tile = 5595;
		item[n].value = 0;
		item[n].gem_cost_2 = 25;
		item[n].unique = 1;
		item[n].stack = 100;
		item[n].description = "This strange piece of metal looks like it could be used to craft something...";

		n = 5612;
		// The five Ythrium pieces all pass level 101, piece 1 and factor 8, and differ only in
		// class group (8, 0, 3, 4, 2). Here the name and tile are written after the generator
		// call.
		gen_armor(n, 101, 1, 8, 8);
		item[n].name = "Ythrium Wristwraps";
		item[n].tile = 5596;
		item[n].value = 0;
		item[n].gem_cost_3 = 15;
		item[n].unique = 1;

		// From here n is stepped with n++ instead of set, so the pieces fill 5612..5616 in call
		// order.
		n++;
		gen_armor(n, 101, 1, 0, 8);
		item[n].name = "Ythrium Shield";
		item[n].tile = 5597;
		item[n].value = 0;
		item[n].gem_cost_3 = 15;
		item[n].unique = 1;

		n++;
		gen_armor(n, 101, 1, 3, 8);
		item[n].name = "Ythrium Armwraps";
		item[n].tile = 5598;
		item[n].value = 0;
		item[n].gem_cost_3 = 15;
		item[n].unique = 1;

		n++;
		gen_armor(n, 101, 1, 4, 8);
		item[n].name = "Ythrium Bracers";
		item[n].tile = 5599;
		item[n].value = 0;
		item[n].gem_cost_3 = 15;
		item[n].unique = 1;

		n++;
		gen_armor(n, 101, 1, 2, 8);
		item[n].name = "Ythrium Protector";
		item[n].tile = 5600;
		item[n].value = 0;
		item[n].gem_cost_3 = 15;
		item[n].unique = 1;

		n = 5618;
		item[n].name = "Dragon's Blade";
		item[n].description = "\n\nThis strange blade seems to exist in another dimension, shifting in and out of focus. While it has no physical properties, the blade seems to call to you, offering its power...\n\nSPECIAL: After equipping this, the bearer of this blade will be transformed into a dragon when threatened, greatly amplifying their melee damage, spell power, and defenses. This transformation will only take place in battle.";
		// The blade sits in slot 5 at level 103 with value -1. Its effect 2828 uses effect_type
		// -1, the same type as the armor effects.
		item[n].unique = 1;
		item[n].tile = 5603;
		item[n].value = -1;
		item[n].slot = 5;
		item[n].stat[7] = 103;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;
		// dragon_item records where this item sits so other code can find it by index.
		dragon_item = n;
		item[n].effect = 2828;
		item[n].effect_type = -1;

		n = 5619;
		item[n].name = "Nightmarish Spine Key";
		item[n].tile = 4605;
		item[n].value = -1;

		n = 5620;
		item[n].name = "Memory of the Wisp";
		item[n].tile = 6305;
		item[n].value = -1;

		n = 5621;
		item[n].name = "Memory of Sunrise";
		item[n].tile = 6306;
		item[n].value = -1;

		n = 5622;
		item[n].name = "Memory of Sunset";
		item[n].tile = 6307;
		item[n].value = -1;

		n = 5623;
		item[n].name = "Memory of Spinebreak";
		item[n].tile = 6308;
		item[n].value = -1;

		n = 5624;
		item[n].name = "Prismatic Gem of the Dragon";
		item[n].tile = 6309;
		item[n].value = -1;

		n = 5625;
		item[n].name = "Prismatic Dragon Egg";
		item[n].tile = 6519;
		item[n].value = -1;
		item[n].stack = 100;
		item[n].description = "Although this egg is small and not likely to hatch anytime soon, it's unbreakable shell pulsates with magic.";

		n = 5626;
		item[n].name = "Crystalline Key";
		item[n].tile = 6523;
		// The crystalline key stacks to 999, like the crafting materials below, instead of 100.
		item[n].stack = 999;
		item[n].value = 0;

		n = 5728;
		item[n].name = "Elixir of Kolus";
		// The late elixirs and potions at 5728..5735 follow the earlier pattern at levels 107 to
		// 128. The two elixirs pay in the second gem kind, and the potions keep the healing and
		// mana tile and cooldown pairs.
		gen_item(n, 117, 0.3f, 1f, 482, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_2 = 7;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5729;
		item[n].name = "Dragonspirit Elixir";
		gen_item(n, 128, 0.3f, 1f, 483, 1);
		item[n].stack = 100;
		item[n].tile = 4604;
		item[n].gem_cost_2 = 10;
		item[n].rarity = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5730;
		item[n].name = "Potion of Heroic Healing";
		gen_item(n, 107, 0.3f, 1f, 484, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5731;
		item[n].name = "Potion of Heroic Mana";
		gen_item(n, 113, 0.35f, 0.5f, 485, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5732;
		item[n].name = "Potion of Convicted Healing";
		gen_item(n, 117, 0.3f, 1f, 486, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5733;
		item[n].name = "Potion of Convicted Mana";
		gen_item(n, 123, 0.35f, 0.5f, 487, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5734;
		item[n].name = "Potion of Draconic Healing";
		gen_item(n, 127, 0.3f, 1f, 488, 1);
		item[n].stack = 100;
		item[n].tile = 142;
		item[n].cooldown = 1;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5735;
		item[n].name = "Potion of Draconic Mana";
		gen_item(n, 127, 0.35f, 0.5f, 489, 1);
		item[n].stack = 100;
		item[n].tile = 141;
		item[n].cooldown = 2;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;


		n = 5736;
		tmp_tile = 5320;
		rname = "Nightmarish Ring of ";
		for (int i = 0;i < 5;i++)
		{
			string stat = "";

			if (i == 0)
			{
				stat = "Vitality";
				item[n + i].stat[4] = levels;
				item[n + i].tile = 5320;
			}
			else if (i == 1)
			{
				stat = "Speed";
				item[n + i].stat[3] = levels;
				item[n + i].tile = 5321;
			}
			else if (i == 2)
			{
				stat = "Focus";
				item[n + i].stat[5] = levels;
				item[n + i].tile = 5322;
			}
			else if (i == 3)
			{
				stat = "Spirit";
				item[n + i].stat[6] = levels;
				item[n + i].tile = 5323;
			}
			else if (i == 4)
			{
				stat = "Strength";
				item[n + i].stat[2] = levels;
				item[n + i].tile = 5324;
			}

			// The Nightmarish rings take levels 110 to 114, one higher per ring in loop order,
			// with rarity 2 and a price of 10 in the third gem kind.
			item[n + i].stat[7] = 110 + i;
			item[n + i].name = rname + stat;
			item[n + i].rarity = 2;
			item[n + i].gem_cost_3 = 10;
			item[n + i].value = 0;
			item[n + i].slot = 4;

			for (int j = 0;j < 7;j++) item[n + i].cls[j] = 1;
		}


		n = 5741;
		tmp_tile = 5325;
		rname = "Legendary Ring of ";
		for (int i = 0;i < 5;i++)
		{
			string stat = "";

			if (i == 0)
			{
				stat = "Vitality";
				item[n + i].stat[4] = 750;
			}
			else if (i == 1)
			{
				stat = "Speed";
				item[n + i].stat[3] = 750;
			}
			else if (i == 2)
			{
				stat = "Focus";
				item[n + i].stat[5] = 750;
			}
			else if (i == 3)
			{
				stat = "Spirit";
				item[n + i].stat[6] = 750;
			}
			else if (i == 4)
			{
				stat = "Strength";
				item[n + i].stat[2] = 750;
			}

			// The Legendary rings raise one stat by 750 at levels 120 to 124, priced 15 in the
			// third gem kind, on tiles 5325..5329.
			item[n + i].stat[7] = 120 + i;
			item[n + i].rarity = 2;
			item[n + i].name = rname + stat;
			item[n + i].tile = tmp_tile + i;
			item[n + i].slot = 4;
			item[n + i].gem_cost_3 = 15;
			item[n + i].value = 0;

			for (int j = 0;j < 7;j++) item[n + i].cls[j] = 1;
		}

		n = 5746;
		item[n].name = "Chain of Dreams";
		item[n].tile = 5332;
		item[n].gem_cost_3 = 6;
		item[n].value = 0;
		item[n].stat[7] = 107;
		// The three late necklaces at 5746..5748 pay in the third gem kind (6, 9, 12), at levels
		// 107, 117 and 128 with bonuses of 300, 425 and 600. None is marked unique.
		item[n].stat[2] = 300;
		item[n].stat[4] = 300;
		item[n].stat[3] = 300;
		item[n].stat[5] = 300;
		item[n].stat[6] = 300;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5747;
		item[n].name = "Jewel of Night";
		item[n].tile = 5333;
		item[n].gem_cost_3 = 9;
		item[n].value = 0;
		item[n].stat[7] = 117;
		item[n].stat[2] = 425;
		item[n].stat[4] = 425;
		item[n].stat[3] = 425;
		item[n].stat[5] = 425;
		item[n].stat[6] = 425;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5748;
		item[n].name = "Adornment of the Dragon King";
		item[n].tile = 5334;
		item[n].gem_cost_3 = 12;
		item[n].value = 0;
		item[n].stat[7] = 128;
		item[n].stat[2] = 600;
		item[n].stat[4] = 600;
		item[n].stat[3] = 600;
		item[n].stat[5] = 600;
		item[n].stat[6] = 600;
		item[n].rarity = 2;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5749;
		item[n].name = "Primal Draconic Material";
		item[n].tile = 6574;
		// 5749 is the material in every recipe of the third generated set, and there the tier
		// picks one of the essences 5750..5754. The hilts 5755..5759 and phased pieces 5760..5774
		// supply the first ingredient. The parchments 5775..5777 feed the tome recipes above,
		// which name these slots by index before this block writes them.
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This raw material could be used to forge powerful weapons and armor...";

		n = 5750;
		item[n].name = "Essence of the Wisp";
		item[n].tile = 6564;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This powerful essence could be used to infuse weapons and armor..";

		n = 5751;
		item[n].name = "Essence of the Cloud Catcher";
		item[n].tile = 6565;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This powerful essence could be used to infuse weapons and armor..";

		n = 5752;
		item[n].name = "Essence of the Stormcaller";
		item[n].tile = 6566;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This powerful essence could be used to infuse weapons and armor..";

		n = 5753;
		item[n].name = "Essence of the Ogre";
		item[n].tile = 6567;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This powerful essence could be used to infuse weapons and armor..";

		n = 5754;
		item[n].name = "Essence of the Dragon";
		item[n].tile = 6568;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This powerful essence could be used to infuse weapons and armor..";

		n = 5755;
		item[n].name = "Unforged Hilt of Battle";
		item[n].tile = 6569;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5756;
		item[n].name = "Unforged Hilt of Rage";
		item[n].tile = 6570;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5757;
		item[n].name = "Unforged Hilt of Deception";
		item[n].tile = 6571;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5758;
		item[n].name = "Draconic Bow String";
		item[n].tile = 6572;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5759;
		item[n].name = "Unforged Hilt of Magic";
		item[n].tile = 6573;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5760;
		item[n].name = "Archer's Phased Helm";
		item[n].tile = 6578;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5761;
		item[n].name = "Archer's Phased Bracers";
		item[n].tile = 6579;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5762;
		item[n].name = "Archer's Phased Armor";
		item[n].tile = 6580;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5763;
		item[n].name = "Warrior's Phased Helm";
		item[n].tile = 6576;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5764;
		item[n].name = "Warrior's Phased Bracers";
		item[n].tile = 6578;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5765;
		item[n].name = "Warrior's Phased Armor";
		item[n].tile = 6577;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5766;
		item[n].name = "Thief's Phased Helm";
		item[n].tile = 6581;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5767;
		item[n].name = "Thief's Phased Bracers";
		item[n].tile = 6582;
		item[n].stack = 999;
		item[n].value = 0;

		n = 5768;
		item[n].name = "Thief's Phased Armor";
		item[n].tile = 6583;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5769;
		item[n].name = "Juggernaut's Phased Helm";
		item[n].tile = 6584;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5770;
		item[n].name = "Juggernaut's Phased Bracers";
		item[n].tile = 6585;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5771;
		item[n].name = "Juggernaut's Phased Armor";
		item[n].tile = 6586;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5772;
		item[n].name = "Channeler's Phased Helm";
		item[n].tile = 6587;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5773;
		item[n].name = "Channeler's Phased Bracers";
		item[n].tile = 6588;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5774;
		item[n].name = "Channeler's Phased Armor";
		item[n].tile = 6589;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This unforged equipment is missing a power source and raw materials...";

		n = 5775;
		item[n].name = "Crude Prismatic Parchment";
		item[n].tile = 6590;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This parchment must be combined with a source of magic...";

		n = 5776;
		item[n].name = "Bright Prismatic Parchment";
		item[n].tile = 6591;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This parchment must be combined with a source of magic...";

		n = 5777;
		item[n].name = "Exquisite Prismatic Parchment";
		item[n].tile = 6592;
		item[n].stack = 999;
		item[n].value = 0;
		item[n].description = "This parchment must be combined with a source of magic...";

		n = 5778;
		tmp_tile = 6593;
		int sct2 = 0;
		int sct3 = 0;

		// Third set: five groups, five tiers, four pieces each, 100 items from 5778 to 5877, each
		// with a crafting recipe.
		for (int t = 0;t < 5;t++)
		{
			string name = "";
			string tunic = name;
			string arms = name;
			string helm = name;
			string weapon = name;
			string weapon2 = name;

			// sct2 is the unforged hilt for the group's weapon and sct3 its phased helm. sct3 + 1
			// and sct3 + 2 are the bracers and armor, matching the order of those items above.
			sct2 = 0;

			if (t == 0)
			{
				level = 4;
				armor_spec = 0;
				hands = 1;
				weapon = "Blade";
				weapon2 = "Longsword";

				helm = str = "Helm";
				arms = sac = "Shield";
				tunic = scu = "Breastplate";
				// Group 0 pairs the Battle hilt with the Warrior pieces 5763..5765, and group 1
				// the Deception hilt with Thief 5766..5768. Group 2 pairs the Rage hilt with
				// Juggernaut 5769..5771, group 3 the Magic hilt with Channeler 5772..5774, and
				// group 4 the bow string with Archer 5760..5762.
				sct2 = 5755;
				sct3 = 5763;
			}
			else if (t == 1)
			{
				level = 6;
				armor_spec = 3;
				hands = 1;
				weapon = "Knife";
				weapon2 = "Dagger";
				helm = str = "Cap";
				arms = sac = "Gauntlets";
				tunic = scu = "Leather Armor";
				sct2 = 5757;
				sct3 = 5766;
			}
			else if (t == 2)
			{
				level = 8;
				armor_spec = 4;
				hands = 0;
				weapon = "Cleaver";
				weapon2 = "Zweihander";
				helm = str = "Coif";
				arms = sac = "Bracers";
				tunic = scu = "Mail";
				sct2 = 5756;
				sct3 = 5769;
			}
			else if (t == 3)
			{
				level = 1;
				armor_spec = 2;
				hands = 1;
				weapon = "Cudgel";
				weapon2 = "Truncheon";
				helm = str = "Infused Hood";
				arms = sac = "Protector";
				tunic = scu = "Infused Robe";
				sct2 = 5759;
				sct3 = 5772;
			}
			else
			{
				level = 10;
				armor_spec = 8;
				hands = 1;
				weapon = "Recurve";
				weapon2 = "Crescent";
				helm = str = "Beret";
				arms = sac = "Wristwraps";
				tunic = scu = "Tunic";
				sct2 = 5758;
				sct3 = 5760;
			}


			// The spec and asp set here are replaced at the top of each tier, so they never reach
			// a generator.
			spec = 80;
			asp = 2.75f;
			unique = 0;

			for (int i = 0;i < 5;i++)
			{
				// On the else branch asp is 12 + i * 5, giving 12, 17, 22, 27, 32, far above the
				// factors of the earlier sets.
				if (n == 4) asp = 24;
				else asp = 12 + i * 5;

				if (i == 0) name = "Dreamforged";
				else if (i == 1) name = "Crystalwind";
				else if (i == 2) name = "Stormstrike";
				else if (i == 3) name = "Prismatic";
				else if (i == 4) name = "Dragonspire";

				// The tier levels are 102, 104, 107, 110 and 111.
				if (i == 0) spec = 102;
				if (i == 1) spec = 104;
				if (i == 2) spec = 107;
				if (i == 3) spec = 110;
				if (i == 4) spec = 111;

				// Every piece in this set is unique, with no parity or tier exception.
				unique = 1;

				item[n].name = name + " " + weapon;

				if (i >= 2) item[n].name = name + " " + weapon2;

				// Tiles run from 6593 in piece order, one per item, 100 in all, ending at 6692.
				item[n].tile = tmp_tile;
				tmp_tile++;
				gen_weapon(n, spec, hands, 0, asp, level);
				// Effect ids 2910 + tier * 10 + slot, where slot 5..9 is the weapon for groups
				// 0..4 and 0..4 is the chest for the same groups. For example, group 2, tier 1
				// weapon = 2927.
				if (t == 0) item[n].effect = 2910 + (i * 10) + 5;
				if (t == 1) item[n].effect = 2910 + (i * 10) + 6;
				if (t == 2) item[n].effect = 2910 + (i * 10) + 7;
				if (t == 3) item[n].effect = 2910 + (i * 10) + 8;
				if (t == 4) item[n].effect = 2910 + (i * 10) + 9;
				if (item[n].effect > 0) item[n].effect_type = -3;
				item[n].value = 0;
				item[n].gem_cost_3 = 18 + i;
				item[n].unique = unique;

				// Recipe: base piece plus material 5749 plus essence 5750 + tier gives this item.
				// The essence index assumes the five essences stay at 5750..5754.
				add_recipe(3, sct2, 5749, 5750 + (i), n);

				n++;

				item[n].name = name + " " + arms;

				if (i >= 2) item[n].name = name + " " + sac;

				item[n].tile = tmp_tile;
				tmp_tile++;
				gen_armor(n, spec, 1, armor_spec, asp);
				item[n].value = 0;
				item[n].gem_cost_2 = 45 + i * 2;

				item[n].unique = unique;

				// Each armor recipe uses the group's phased piece: the bracers at sct3 + 1 for
				// arms, the armor at sct3 + 2 for the tunic, and the helm at sct3 for the helm.
				// For group 0 tier 2, the tunic's recipe is add_recipe(3, 5765, 5749, 5752, n).
				add_recipe(3, sct3 + 1, 5749, 5750 + i, n);

				n++;

				item[n].name = name + " " + tunic;

				if (i >= 2) item[n].name = name + " " + scu;

				item[n].tile = tmp_tile;
				tmp_tile++;
				gen_armor(n, spec, 2, armor_spec, asp);
				// Tunic effects are 2910 + 10i + t; for example, group 4 tier 3 gets 2944. The
				// weapon of the same group and tier uses that id plus 5.
				if (t == 0) item[n].effect = 2910 + (i * 10) + 0;
				if (t == 1) item[n].effect = 2910 + (i * 10) + 1;
				if (t == 2) item[n].effect = 2910 + (i * 10) + 2;
				if (t == 3) item[n].effect = 2910 + (i * 10) + 3;
				if (t == 4) item[n].effect = 2910 + (i * 10) + 4;
				if (item[n].effect > 0) item[n].effect_type = -1;
				item[n].value = 0;
				item[n].gem_cost_3 = 12 + i;
				item[n].unique = unique;

				add_recipe(3, sct3 + 2, 5749, 5750 + (i), n);

				n++;

				item[n].name = name + " " + helm;

				if (i >= 2) item[n].name = name + " " + str;

				item[n].tile = tmp_tile;
				tmp_tile++;
				gen_armor(n, spec, 3, armor_spec, asp);
				item[n].value = 0;
				item[n].gem_cost_2 = 30 + i * 2;

				item[n].unique = unique;

				add_recipe(3, sct3, 5749, 5750 + (i), n);

				n++;
				spec += 3;
			}
		}

		n = 5878;
		item[n].name = "Tower Key";
		item[n].tile = 4605;
		item[n].value = -1;
		// Tower Key is the only entry in this method that sets temporary.
		item[n].temporary = 1;

		n = 5879;
		tmp_tile = 6697;

		// Four tiers of ten pieces, 40 items from 5879. Pieces 8 and 9 are shields; the rest are
		// weapons.
		for (int i = 0;i < 4;i++)
		{
			string istr = "";

			if (i == 0) istr = "Gold Etched";
			else if (i == 1) istr = "Skytouched";
			else if (i == 2) istr = "Darksting";
			else if (i == 3) istr = "Dragonblood";

			unique = 1;
			// asp is 33, 35, 37 and 39 by tier, and every piece of that tier receives it.
			asp = 33 + i * 2;

			for (int j = 0;j < 10;j++)
			{
				str = "";
				// -1 marks "not set". Weapons set level, shields set armor_spec, and that decides
				// which generator is called.
				armor_spec = level = -1;

				// spec is 112 + 2i, one lower for the staff, shortsword and spear. For example,
				// the tier-1 spear gets 114 - 1 = 113.
				spec = i * 2 + 112;
				hands = 1;

				if (j == 0) { level = 1; str = "Staff"; spec -= 1; }
				else if (j == 1) { level = 1; str = "Infused Rod"; }
				else if (j == 2) { level = 4; str = "Longsword"; }
				else if (j == 3) { level = 6; str = "Shortsword"; spec -= 1; }
				else if (j == 4) { level = 8; hands = 0; str = "Spear"; spec -= 1; }
				else if (j == 5) { level = 8; str = "Battle Axe"; hands = 0; }
				else if (j == 6) { level = 6; str = "Dagger"; }
				else if (j == 7) { level = 10; str = "Bow"; }
				else if (j == 8) { armor_spec = 2; str = "Protector"; }
				else if (j == 9) { armor_spec = 0; str = "Targe"; }

				item[n].name = istr + " " + str;
				item[n].tile = tmp_tile;
				tmp_tile++;

				// Class group 0 is a valid value here (the Targe), so only armor_spec 2 or 0 sends
				// a piece to gen_armor, always as piece 1. Every weapon reaches gen_weapon with
				// effect 0 and gets its effect after the call.
				if (armor_spec == 2 || armor_spec == 0) gen_armor(n, spec, 1, armor_spec, asp);
				else
				{
					gen_weapon(n, spec, hands, 0, asp, level);

					// Weapon effect = 3100 + tier * 5 + a per-level offset. Both level-1 pieces
					// share one effect, and so do the two level-6 and the two level-8 pieces.
					if (level == 4) item[n].effect = 3100 + i * 5;
					if (level == 6) item[n].effect = 3100 + i * 5 + 1;
					if (level == 8) item[n].effect = 3100 + i * 5 + 2;
					if (level == 1) item[n].effect = 3100 + i * 5 + 3;
					if (level == 10) item[n].effect = 3100 + i * 5 + 4;

					if (item[n].effect > 0) item[n].effect_type = -3;
				}

				item[n].value = 0;
				// Every piece costs 20 + i in the third gem kind, with value 0 and unique 1.
				item[n].gem_cost_3 = 20 + i;
				item[n].unique = unique;

				n++;
			}
		}

		n = 5919;
		// The four late necklaces at 5919..5922 are unique with rarity 6, at levels 129 to 132,
		// priced 13 to 16 in the third gem kind.
		item[n].name = "Pendant of Ascension";
		item[n].tile = 5332;
		item[n].gem_cost_3 = 13;
		item[n].value = 0;
		item[n].stat[7] = 129;
		item[n].stat[2] = 620;
		item[n].stat[4] = 620;
		item[n].stat[3] = 620;
		item[n].stat[5] = 620;
		item[n].stat[6] = 620;
		item[n].rarity = 6;
		item[n].unique = 1;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5920;
		item[n].name = "Lavalliere of the Azure Sky";
		item[n].tile = 5333;
		item[n].gem_cost_3 = 14;
		item[n].value = 0;
		item[n].stat[7] = 130;
		item[n].stat[2] = 670;
		item[n].stat[4] = 670;
		item[n].stat[3] = 670;
		item[n].stat[5] = 670;
		item[n].stat[6] = 670;
		item[n].rarity = 6;
		item[n].unique = 1;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5921;
		item[n].name = "Choker of Blazing Life";
		item[n].tile = 5334;
		item[n].gem_cost_3 = 15;
		item[n].value = 0;
		item[n].stat[7] = 131;
		item[n].stat[2] = 730;
		item[n].stat[4] = 730;
		item[n].stat[3] = 730;
		item[n].stat[5] = 730;
		item[n].stat[6] = 730;
		item[n].rarity = 6;
		item[n].unique = 1;
		item[n].slot = 5;

		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;

		n = 5922;
		item[n].name = "Carcanet of Icy Death";
		item[n].tile = 513;
		item[n].gem_cost_3 = 16;
		item[n].value = 0;
		item[n].stat[7] = 132;
		item[n].stat[2] = 800;
		item[n].stat[4] = 800;
		item[n].stat[3] = 800;
		item[n].stat[5] = 800;
		item[n].stat[6] = 800;
		item[n].unique = 1;
		item[n].rarity = 6;
		item[n].slot = 5;
		for (int i = 0;i < 7;i++) item[n].cls[i] = 1;


		n = 6000;
		// Fills 6000..6998 with placeholders named after their index, so entries the content
		// update did not supply still show text and a tile.
		while (n < 6999)
		{
			// Each placeholder carries its own index; for example, 6123 becomes "Unknown Item
			// 6123". The loop stops before 6999, so slot 6999 keeps the "Item 6999" name from the
			// reset pass.
			item[n].name = "Unknown Item " + n;
			item[n].description = "(!) Item data not found. To restore this item, restart the game with an internet connection and DO NOT skip the content update.";
			item[n].tile = 5178;
			n++;
		}

		// Tile Checking

		for (n = 0;n < items;n++)
		{
			// In the source numbering, item art sits in 12 bands of 62 tiles starting at 128, each
			// band 64 apart. Each band is moved to a packed run at TS_ITEMS + band * 62. Tiles
			// outside the bands, such as 5177 or 4779, are left alone.
			int loc = item[n].tile;

			for (int i = 0;i < 12;i++)
			{
				// For example, tile 173 is in band 0 (128..189) and becomes TS_ITEMS + 45. Tile
				// 448 starts band 5 (448..509) and becomes TS_ITEMS + 310. A tile of 190 or 191
				// falls between bands and is not moved.
				int chk = 128 + i * 64;

				if (loc >= chk && loc < chk + 62)
				{
					// The test uses loc, the tile read before the loop, so a value already
					// remapped is never checked against a later band.
					item[n].tile = TS_ITEMS + i * 62 + (loc - chk);
				}
			}
		}

		for (n = 0;n < items;n++)
		{
			// Low-level items sold for gems become unique and have no gold value.
			if (item[n].stat[7] < 70)
			{
				// Take Black Hole in a Box: stat[7] 1 is under 70 and gem_cost_2 is 7, so unique
				// becomes 1 and its value of 1000 becomes 0. Kalgorian Chain at level 87 is
				// skipped and keeps unique 0.
				if (item[n].gem_cost_1 > 0 || item[n].gem_cost_2 > 0 || item[n].gem_cost_3 > 0)
				{
					item[n].unique = 1;
					item[n].value = 0;
				}
			}

			// Rings and neck pieces without a tile fall back to the default tiles.
			if (item[n].slot == 4 && item[n].tile < 1) item[n].tile = 5177;
			if (item[n].slot == 5 && item[n].tile < 1) item[n].tile = 5178;
			// Wabashu Foot at 2912 never sets stack, and with collect 56 it gets 100 here.
			if (item[n].collect > 1) item[n].stack = 100;

			// Unset rarity becomes 1 for equipment, or for effect type -2.
			if (item[n].rarity == -1)
			{
				// Both branches write 1, so an item with effect_type -2, or with a slot of 0 or
				// more such as the level-1 Emerald Ring in slot 4, ends at rarity 1. Items that
				// match neither keep -1 for the last check.
				if (item[n].effect_type == -2) item[n].rarity = 1;

				if (item[n].slot >= 0) item[n].rarity = 1;
			}

			// Any non-unique item whose rarity is outside 0..6 (including a -1 left over) is set
			// to 0. Unique items keep their value as it is.
			if (item[n].unique != 1)
			if (item[n].rarity != 0)
			if (item[n].rarity != 1)
			if (item[n].rarity != 2)
			if (item[n].rarity != 3)
			if (item[n].rarity != 4)
			if (item[n].rarity != 6)
			if (item[n].rarity != 5) item[n].rarity = 0;
		}
	}
}
}
