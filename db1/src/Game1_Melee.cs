/*
 * Turns combat data into player-facing results: spell description text, entries in a scrolling
 * message history, a random loot pick, melee hit and damage rolls, a character restore, and the
 * clickable fight-screen layout. Combatant indices below 8 refer to enemy slots, and indices of 8
 * and up refer to pc[index - 8]; the melee routines follow this convention. melee_dmg resets
 * fight_melee and then records in it whether the swing was a critical, dodge, block or no-damage
 * hit, so callers read that field after the call. All random rolls draw on the shared random
 * instance. fight_buttons only does anything while mode is 11, and it rebuilds the fight buttons
 * from the current enemy, pc and fpc state each time it runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Linq;

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        /// <summary>
        /// Builds readable text for effect[i] and appends it to the existing description, so
        /// calling it twice for one effect repeats the text. Instant effects come first, then stat
        /// changes, drains, damage shield, duration, fade chance and target, with cure last.
        /// </summary>
        public void gen_spell_desc(int i)
        {
            string s, ss;
            string elem;
            elem = "";
            // An elem_type of 0 adds no element word; any other value inserts its elem_name entry
            // before "damage", e.g. "Inflicts 3 to 8 <elem> damage instantly."
            if (effect[i].elem_type > 0)
            {
                elem = " " + elem_name[effect[i].elem_type];
            }
            s = ss = "";
            int e;
            // Stat changes are gathered separately in ss so they can be placed after the per-round
            // effects. Index 7 is skipped, and elsewhere stat 7 is compared against levels.
            for (e = 0; e < 12; e++)
            {
                if (e != 7)
                {
                    // A positive dur means a temporary change, and dur 0 means a permanent one.
                    // With a negative dur, a non-zero stat produces no text.
                    if (effect[i].stat[e] != 0 && effect[i].dur > 0)
                    {
                        if (effect[i].stat[e] > 0)
                        {
                            ss = ss + "Increases " + stat_info[e].name + " by " + effect[i].stat[e] + ". ";
                        }
                        else if (effect[i].stat[e] < 0)
                        {
                            ss = ss + "Lowers " + stat_info[e].name + " by " + (-effect[i].stat[e]) + ". ";
                        }
                    }
                    else if (effect[i].stat[e] != 0 && effect[i].dur == 0)
                    {
                        if (effect[i].stat[e] > 0)
                        {
                            ss = ss + "Increases " + stat_info[e].name + " by " + effect[i].stat[e] + " permanently. ";
                        }
                        else if (effect[i].stat[e] < 0)
                        {
                            ss = ss + "Lowers " + stat_info[e].name + " by " + (-effect[i].stat[e]) + " permanently. ";
                        }
                    }
                }
            }
            s = "";
            if (effect[i].sleep == 1)
            {
                s += "Induces a magical slumber, preventing all action. This spell will be broken if any damage is caused. ";
            }
            if (effect[i].sleep == 2)
            {
                s += "Induces a magical paralyzation, preventing all action. This spell will not be broken until it has run its course, even if damage is caused. ";
            }
            if (effect[i].rez > 0)
            {
                s += "Revives the dead. ";
            }
            // A low bound above 0 gives a range, e.g. low 3 and high 8 gives "3 to 8". Otherwise
            // only the high value is shown, with no "instantly".
            if (effect[i].dmg_high > 0)
            {
                if (effect[i].dmg_low > 0)
                {
                    s += "Inflicts " + effect[i].dmg_low + " to " + effect[i].dmg_high + elem + " damage instantly. ";
                }
                else
                {
                    s += "Inflicts " + effect[i].dmg_high + elem + " damage. ";
                }
            }
            if (effect[i].hp_high > 0)
            {
                if (effect[i].hp_low > 0)
                {
                    s += "Restores " + effect[i].hp_low + " to " + effect[i].hp_high + " health. ";
                }
                else
                {
                    s += "Restores " + effect[i].hp_high + " HP. ";
                }
            }
            if (effect[i].mp_high > 0)
            {
                if (effect[i].mp_low > 0)
                {
                    s += "Restores " + effect[i].mp_low + " to " + effect[i].mp_high + " mana. ";
                }
                else
                {
                    s += "Restores " + effect[i].mp_high + " Mana. ";
                }
            }
            // Per-round lines appear only when the effect has a positive duration, so a non-zero
            // dur_dmg with dur 0 is not described.
            if (effect[i].dur_dmg > 0 && effect[i].dur > 0)
            {
                s += "Causes " + effect[i].dur_dmg + elem + " damage per round. ";
            }
            if (effect[i].dur_hp > 0 && effect[i].dur > 0)
            {
                s += "Restores " + effect[i].dur_hp + " HP per round. ";
            }
            if (effect[i].dur_mp > 0 && effect[i].dur > 0)
            {
                s += "Restores " + effect[i].dur_mp + " Mana per round. ";
            }
            if (ss.Length > 1)
            {
                s += ss;
            }
            if (effect[i].drain > 0)
            {
                s += "Steals " + effect[i].drain + " HP from your target. ";
            }
            if (effect[i].drain_all > 0)
            {
                s += "Steals " + effect[i].drain_all + " HP from all enemies. ";
            }
            if (effect[i].ds > 0 && effect[i].dur > 0)
            {
                s += "Causes " + effect[i].ds + elem + " damage to your attacker. ";
            }
            if (effect[i].dur > 0)
            {
                s += "Lasts " + effect[i].dur + " rounds. ";
            }
            if (effect[i].break_chance > 0)
            {
                s += "This spell has a " + effect[i].break_chance + "% chance to fade at any time. ";
            }
            // Target and revive-only notes are added only when some text has already been
            // produced, so an effect that only cures gets no target line.
            if (s.Length > 1)
            {
                if (effect[i].target == -2)
                    s += "Targets a Party Member. ";
                if (effect[i].target == 3)
                    s += "Targets Your Party. ";
                if (effect[i].target == 1)
                    s += "Targets One Enemy. ";
                if (effect[i].target == 2)
                    s += "Targets All Enemies. ";
                if (effect[i].rez > 0)
                    s += "(can only be used on the dead) ";
            }
            if (effect[i].cure > 0)
            {
                s += "Cures some negative effects. ";
            }
            // Appends rather than overwrites, so any text placed in description beforehand is kept
            // ahead of the generated part.
            effect[i].description = effect[i].description + s;
        }

        /// <summary>
        /// Pushes a message to the front of show_msg. Older entries shift down one slot, and the
        /// one in slot 99 is dropped, so the history holds 100 entries with the newest at index 0.
        /// </summary>
        public void add_show_msg(string msg, int who, int primary, int icon, Color col)
        {
            int e;
            // Copies from the back toward the front so that no entry is overwritten before it has
            // been moved.
            for (e = 98; e > -1; e--)
            {
                show_msg[e + 1] = show_msg[e];
            }
            show_msg[0].text = msg;
            show_msg[0].active = 1;
            show_msg[0].who = who;
            show_msg[0].tile = icon;
            show_msg[0].col = col;
            show_msg[0].primary = primary;
        }

        /// <summary>
        /// Returns the index of a randomly chosen item that fits level ci_lv, rarity ci_rarity (-1
        /// means any rarity) and type ci_type, or -1 if nothing fits. The result is an item index
        /// and never 0, so callers must check for -1.
        /// </summary>
        private int choose_item(int ci_lv, int ci_rarity, int ci_type)
        {
            int b, e, i;
            // Holds at most 100 candidates. The scan stops once it is full, so items with higher
            // indices can then never be picked.
            int[] val = new int[100];
            for (e = 0; e < 100; e++)
            {
                val[e] = 0;
            }
            i = 0;
            // Item 0 is skipped, and only items whose stat[7] is above 0 are considered. stat[7]
            // is compared against ci_lv as the item's level.
            for (e = 1; e < items; e++)
            {
                if (item[e].stat[7] > 0)
                {
                    if (item[e].rarity == ci_rarity || ci_rarity == -1)
                    {
                        // b starts as the item index, and each rule below may clear it to 0 or set
                        // it back to a non-zero value. Later rules override earlier ones, so the
                        // order of the checks decides the result.
                        b = e;
                        if (item[e].slot >= 0)
                        {
                            // Level windows for ci_lv 10: gear (slot >= 0) fits at levels 4 to 13,
                            // items with an effect at 1 to 12, and spells (effect_type -2) at 7 to
                            // 13. An item that is both gear and has an effect must pass both
                            // windows.
                            if (item[e].stat[7] < ci_lv - 6 || item[e].stat[7] > ci_lv + 3)
                                b = 0;
                        }
                        if (item[e].effect > 0)
                        {
                            if (item[e].stat[7] < ci_lv - 10 || item[e].stat[7] > ci_lv + 2)
                                b = 0;
                        }
                        if (item[e].effect_type == -2)
                        {
                            if (item[e].stat[7] < ci_lv - 3 || item[e].stat[7] > ci_lv + 3)
                                b = 0;
                        }
                        if (item[e].effect_type == -2 && item[e].stat[7] > 10 && item[e].stat[7] < 101 && item[e].rarity == 0)
                            b = 0;
                        if (item[e].slot >= 0 && item[e].rarity == 2 && item[e].stat[7] > ci_lv + 1)
                            b = 0;
                        if (item[e].slot >= 0 && item[e].rarity == 6 && item[e].stat[7] > ci_lv + 1)
                            b = 0;
                        if (item[e].effect_type == -2 && item[e].rarity == 2 && item[e].stat[7] == 1 && ci_lv > 4)
                            b = 0;
                        if (item[e].rarity == 3)
                            b = 0;
                        // && binds tighter than ||, so this drops rarity-0 items named "Orb of
                        // ..." and any item whose name contains "Orb of Solace" at any rarity.
                        if (item[e].name.Contains("Orb of ") && item[e].rarity == 0 || item[e].name.Contains("Orb of Solace"))
                            b = 0;
                        if (ci_rarity != 4 && item[e].rarity == 4)
                            b = 0;
                        if (ci_rarity != 5 && item[e].rarity == 5)
                            b = 0;
                        if (item[e].slot < 0 && item[e].effect < 1)
                            b = 0;
                        // Setting b to 1 only marks the item as acceptable again, since the list
                        // stores e and not b. A rarity-6 item within 5 below to 2 above ci_lv
                        // comes back even after the earlier exclusions.
                        if (item[e].rarity == 6 && item[e].stat[7] > ci_lv - 6 && item[e].stat[7] < ci_lv + 3)
                            b = 1;
                        // These checks come after the re-enabling rules, so unique items and items
                        // with negative value stay excluded by them.
                        if (item[e].unique == 1)
                            b = 0;
                        if (item[e].value < 0)
                            b = 0;
                        if (item[e].stat[7] == 1)
                        {
                            if ((ci_lv < 7 && item[e].effect_type == -2) || item[e].effect_type != -2)
                            {
                                if (item[e].rarity == 2 || item[e].rarity == 6)
                                    b = 1;
                            }
                        }
                        // ITEM_GEAR excludes spells and ITEM_SPELL keeps only spells. Other
                        // ci_type values apply no type filter.
                        if (ci_type == ITEM_GEAR && item[e].effect_type == -2)
                            b = 0;
                        if (ci_type == ITEM_SPELL && item[e].effect_type != -2)
                            b = 0;
                        // When rarity 4 or 5 is asked for, items of that rarity are re-enabled
                        // after every filter above, including level, unique, value and type.
                        if (ci_rarity == 5 && item[e].rarity == 5)
                            b = e;
                        if (ci_rarity == 4 && item[e].rarity == 4)
                            b = e;
                        if (b > 0)
                        {
                            val[i] = e;
                            i++;
                            if (i >= 100)
                                break;
                        }
                    }
                }
            }
            if (i == 0)
            {
                return -1;
            }
            // Each candidate has an equal chance, because random.Next's upper bound is exclusive.
            b = val[random.Next(0, i)];
            return b;
        }

        /// <summary>
        /// Returns an expected hit value for an attacker's swing, summed over its number of hits. A
        /// negative md_target means no target, and each hit then counts exactly p1 with no random
        /// spread.
        /// </summary>
        private float melee_hits(long md_attacker, long md_target)
        {
            int e, hits;
            float p1, result;
            int[] a_stat = new int[12];
            int[] t_stat = new int[12];
            result = 0;
            for (e = 0; e < 12; e++)
            {
                if (md_attacker < 8)
                {
                    a_stat[e] = enemy[md_attacker].stat_cur[e];
                }
                if (md_attacker >= 8)
                {
                    a_stat[e] = pc[md_attacker - 8].stat_cur[e];
                }
                if (md_target < 8 && md_target >= 0)
                {
                    t_stat[e] = enemy[md_target].stat_cur[e];
                }
                if (md_target >= 8)
                {
                    t_stat[e] = pc[md_target - 8].stat_cur[e];
                }
            }
            hits = 1;
            // Only pcs add extra hits, from the ehits of the item equipped in slot 0. Enemies
            // always swing once.
            if (md_attacker >= 8)
            {
                if (pc[md_attacker - 8].equip[0] > 0)
                    hits += item[pc[md_attacker - 8].equip[0]].ehits;
            }
            // p1 is stat 3 divided by 50, e.g. 25 gives 0.5. Against a target, each hit adds p1 -
            // 0.2 plus 0 to 0.40 in steps of 0.01, so each hit lands within ±0.2 of p1.
            p1 = a_stat[3] / 5f / 10f;
            for (e = 0; e < hits; e++)
            {
                if (md_target >= 0)
                    result = result + (p1 - 0.2f + (random.Next(0, 41) / 100f));
                else
                    result = result + (p1 - 0.2f + 0.2f);
            }
            return result;
        }

        /// <summary>
        /// Rolls one melee hit and returns its damage. Outcomes are stored in fight_melee: 0 for a
        /// normal hit, or MELEE_CRIT, MELEE_DODGE, MELEE_BLOCK or MELEE_NODMG. Only the first
        /// special outcome that fires is kept, because each later check needs fight_melee to still
        /// be 0.
        /// </summary>
        public int melee_dmg(int md_attacker, int md_target)
        {
            int result = 0, e, level;
            float mod, lo, hi, base_, variable, var_div, p1, ac;
            int[] a_stat = new int[12];
            int[] t_stat = new int[12];
            ac = 0;
            for (e = 0; e < 12; e++)
            {
                if (md_attacker < 8)
                {
                    a_stat[e] = enemy[md_attacker].stat_cur[e];
                    // For an enemy attacker, ac comes from the level_value table at its stat-7
                    // level. For a pc it is weapon-based: stat 0 times (1 + ehits) when slot 0
                    // holds an item, otherwise 0. ac is then floored at 1 so the later divisions
                    // by ac stay defined.
                    ac = level_value[0, a_stat[7], 2];
                }
                if (md_attacker >= 8)
                {
                    a_stat[e] = pc[md_attacker - 8].stat_cur[e];
                    ac = 0;
                    if (pc[md_attacker - 8].equip[0] > 0)
                    {
                        ac = pc[md_attacker - 8].stat_cur[0] + pc[md_attacker - 8].stat_cur[0] * item[pc[md_attacker - 8].equip[0]].ehits;
                    }
                }
                if (md_target < 8)
                {
                    t_stat[e] = enemy[md_target].stat_cur[e];
                }
                if (md_target >= 8)
                {
                    t_stat[e] = pc[md_target - 8].stat_cur[e];
                }
            }
            if (ac < 1f)
                ac = 1f;
            fight_melee = 0;
            // Each level of difference is worth 0.02 in mod.
            mod = (a_stat[7] - t_stat[7]) * 0.02f;
            if (md_attacker < 8)
            {
                level = enemy[md_attacker].stat_cur[7];
                p1 = 0;
                // If the enemy's level falls outside the level_up table, p1 stays 0 and base is
                // just stat 0, floored at 1.
                if (level >= 0 && level < levels)
                    p1 = a_stat[2] / (float) level_up[enemy[md_attacker].mob.cls, level, 2];
                base_ = (float) (a_stat[0] + a_stat[0] * p1);
                if (base_ < 1)
                    base_ = 1;
            }
            else
                base_ = a_stat[0] + a_stat[0] * (a_stat[2] / 50f);
            if (md_attacker < 8)
                var_div = 0.5f;
            else
                var_div = 0.25f;
            variable = base_ * var_div;
            lo = base_ - variable;
            hi = base_ + variable;
            // p1 compares ac with the target's stat 1. When it is positive, lo moves up, capped at
            // base + variable/2, and is then capped at base - 1. When it is negative, hi moves
            // down, but not below base - variable/2, and lo moves down half as much.
            p1 = ac - t_stat[1];
            if (p1 > 0)
            {
                lo = lo + (variable * (p1 / ac));
                if (lo >= base_ + variable * 0.5f)
                    lo = base_ + variable * 0.5f;
            }
            if (lo >= base_ - 1)
                lo = base_ - 1;
            if (p1 < 0)
            {
                hi = hi + (variable * (p1 / ac));
                lo = lo + (variable * (p1 / ac) * 0.5f);
                if (hi <= base_ - variable * 0.5f)
                    hi = base_ - variable * 0.5f;
            }
            // A lo below 1 becomes 0, and a hi below 2 becomes 2, so the roll always spans at
            // least 0 to 2.
            if (lo < 1)
                lo = 0;
            if (hi < 2)
                hi = 2;
            // Rolls in tenths from lo up to about hi + 0.9. With ac 20 and target stat 1 at 10 in
            // the example above, lo becomes 13.125, Next(0, 66) adds 0 to 6.5, and the roll lands
            // in 13.125 to 19.625.
            base_ = lo + random.Next(0, (int) ((hi - lo + 1) * 10)) / 10f;
            if (md_attacker >= 8)
                if (md_attacker < 8 + md_attacker)
                {
                    // A pc with something in slot 0 gains +1 on 74 of 100 rolls (26 to 99), and
                    // class 3 always gains +1.
                    if (pc[md_attacker - 8].equip[0] > 0 && random.Next(0, 100) > 25)
                    {
                        base_++;
                    }
                    if (pc[md_attacker - 8].cls == 3)
                    {
                        base_++;
                    }
                }
            // Rounds half up to an integer. A negative value is set to 0.
            result = (int) (base_ + 0.5f);
            if (result < 1)
                result = 0;
            var var_max = 3f;
            float cur = mod;
            if (a_stat[2] + t_stat[1] != 0)
                cur += (a_stat[2] - t_stat[1]) / (float) (a_stat[2] + t_stat[1]);
            var_max = (cur * var_max) + var_max;
            // A flat 2% chance doubles the damage, with a minimum of 2, and marks a critical.
            if (random.Next(0, 100) + 1 <= 2 && fight_melee == 0)
            {
                result += result;
                if (result < 2)
                    result = 2;
                fight_melee = MELEE_CRIT;
            }
            if (fight_melee != MELEE_CRIT && fight_melee == 0)
            {
                if (md_attacker >= 8)
                {
                    {
                        // crit_chance is treated as a percentage with two decimals: 5.0 becomes
                        // 500 out of 10000, a 5% chance. This second roll applies only to pcs and
                        // only if the first critical roll missed.
                        e = (int) (crit_chance(md_attacker - 8) * 100f);
                        if (random.Next(0, 10000) + 1 <= e)
                        {
                            result += result;
                            if (result < 2)
                                result = 2;
                            fight_melee = MELEE_CRIT;
                        }
                    }
                }
            }
            var_max = 3f;
            cur = mod;
            if (t_stat[3] + a_stat[3] != 0)
                cur += (t_stat[3] - a_stat[3]) / (float) (t_stat[3] + a_stat[3]);
            var_max = (cur * var_max) + var_max;
            // A flat 2% dodge zeroes the damage, and only when no critical has already fired.
            if (random.Next(0, 100) + 1 <= 2 && fight_melee == 0)
            {
                result = 0;
                fight_melee = MELEE_DODGE;
            }
            var_max = 3f;
            cur = mod;
            if (t_stat[1] + a_stat[2] != 0)
                cur += (t_stat[1] - a_stat[2]) / (float) (t_stat[1] + a_stat[2]);
            var_max = (cur * var_max) + var_max;
            // The block chance is 2 in 1000 (0.2%), again only when no earlier outcome fired.
            if (random.Next(0, 1000) + 1 <= 2 && fight_melee == 0)
            {
                result = 0;
                fight_melee = MELEE_BLOCK;
            }
            // A normal hit that rolled 0 stays at 0 one time in four and is marked MELEE_NODMG.
            // Otherwise it is raised to 1.
            if (result < 1 && fight_melee == 0)
            {
                if (random.Next(0, 4) == 3)
                    fight_melee = MELEE_NODMG;
                else
                    result = 1;
            }
            // A pc whose fpc entry has dragon set to 1 deals double damage on hits above 1.
            if (md_attacker >= 8)
                if (result > 1 && fpc[md_attacker - 8].dragon == 1)
                {
                    result = result * 2;
                }
            return result;
        }

        /// <summary>
        /// Clears the pc's potion cooldown and removes every active buff whose effect is flagged
        /// bad. Stats 9 and 10 are then refilled to their maximums.
        /// </summary>
        public void restore(int res_pc)
        {
            int e;
            int i = res_pc;
            potion_cooldown[i] = 0;
            for (e = 0; e < 8; e++)
            {
                if (pc[i].buff[e].dur > 0)
                {
                    if (effect[pc[i].buff[e].effect].bad > 0)
                    {
                        pc[i].buff[e].dur = 0;
                    }
                }
            }
            // Stats are recomputed before the refill, so the maximums copied next already reflect
            // the removed debuffs.
            update_stats();
            pc[i].stat_cur[9] = pc[i].stat_max[9];
            pc[i].stat_cur[10] = pc[i].stat_max[10];
        }

        /// <summary>
        /// Rebuilds the fight-screen buttons: one per living enemy, with its buff icons above it,
        /// and one per party slot.
        /// </summary>
        public void fight_buttons()
        {
            if (mode != 11)
                return;
            int e;
            for (e = 0; e < buttons; e++)
            {
                // Old fight buttons are released by zeroing both active and type. Other buttons
                // are left alone.
                if (button[e].type == BTN_FIGHT_BUFF || button[e].type == 60 || button[e].type == BTN_FIGHT_ENEMY ||
                    button[e].type == BTN_FIGHT_BAR)
                {
                    button[e].active = button[e].type = 0;
                }
            }
            int l = 0;
            int m = 0;
            int t;
            for (e = 0; e < 8; e++)
            {
                enemy[e].btn = 0;
                // Only active enemies with killed equal to -1 get a button. enemy[e].btn stays 0
                // when the enemy is skipped or add_button returns 0 or less.
                if (enemy[e].active > 0 && enemy[e].killed == -1)
                {
                    l = enemy[e].x;
                    m = enemy[e].y;
                    Color cc;
                    cc = Color.White;
                    if ((t = add_button(BTN_FIGHT_ENEMY, e, 0, null, l, m, cc, enemy[e].tile, 0, 3, 1f, null, null, 0, 0)) >
                        0)
                    {
                        button[t].tile[0] = 0;
                        enemy[e].btn = t;
                    }
                    int i, b;
                    i = 0;
                    b = 0;
                    for (i = 0; i < 8; i++)
                    {
                        // Only buffs with 1 to 98 rounds left are shown. The icons start at the
                        // enemy's x, 18 pixels above it, and move 15 pixels right for each buff,
                        // with the remaining rounds as a small label.
                        if (enemy[e].buff[i].dur > 0 && enemy[e].buff[i].dur < 99)
                        {
                            b++;
                            int buff_tile = effect[enemy[e].buff[i].effect].tile;
                            if ((t = add_button(BTN_FIGHT_BUFF, 0, 0, null, l, m - 18,
                                new Color(207, 178, 145),
                                buff_tile, 0, 1, 1f, enemy[e].buff[i].dur + " ", null, 0, 0)) > 0)
                            {
                                button[t].rect.Height = 32;
                                button[t].locked = 1;
                                button[t].align_label = 7;
                                button[t].text_label_scale = 0.25f;
                            }
                            l += 15;
                        }
                    }
                }
            }
            for (e = 0; e < 4; e++)
            {
                fpc[e].btn = 0;
                l = fpc[e].x;
                m = fpc[e].y;

                // A pc whose stat 9 is below 1 is drawn with the single tile 1684. Otherwise body
                // and head tiles, offset by 2 plus the current action, are drawn at AVATAR_SCALE.
                if (pc[e].stat_cur[9] < 1)
                {
                    if ((t = add_button(60, e, 0, null, l, m, Color.White, 1684, 0, 1, 1f, null, null, 0, 0)) > 0)
                    {
                        fpc[e].btn = t;
                    }
                }
                else
                {
                    if ((t = add_button(60, e, 0, null, l, m, Color.White,
                        cls[pc[e].cls].tile_body + 2 + fpc[e].action,
                        cls[pc[e].cls].tile_head + 2 + fpc[e].action, 2, AVATAR_SCALE, null, null, 0, 0)) > 0)
                    {
                        button[t].tile[0] = 0;
                        button[t].tile[1] = 0;
                        fpc[e].btn = t;
                    }
                }
            }
        }
    }
}
