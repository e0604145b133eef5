/*
 * Resolves one spell effect against enemies, party members or the world, and returns its text
 * together with a status value. The target code picks the set: 0–7 is one enemy slot and 12 is all
 * eight, both handled only in mode 11; 8–11 is one party member and 13 is all four; the effect's
 * special code runs afterwards whatever the target. In mode 11, HP, mana, damage and revival
 * amounts travel in fight_res on new fight messages inserted after the current one, while buffs,
 * dispels and cures are written straight into the buff slots. Out of mode 11, party stats are
 * changed directly and the text is gathered for the result. The status t is shared by all steps
 * and each step that sets it overwrites it, so the last one decides what res.val holds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace db1
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /*     cast_spell(): Returns a string and value. If the returned value < 0,  */
        /*     then nothing was done. If 0, then the spell was cast, but no effect   */
        /*     was unleashed. 1 = a successful spell.                                */

        result_struct cast_spell(int target, int spell_id, float spell_mod)
        {
            /* Casts a specific spell on a target and returns a string containing the results along */
            /* with the status of the result. ie -1 = none, 0 = cast, 1 = cast + effect */
            int i, j, k, n, cur_drain_msg, m, t, u, v, w, x, y, z, a, b, c, g, h, first, last;
            string the_text, bx;
            float f;

            result_struct res = new result_struct();

            j = 0;
            // A spell_mod of -1 counts as scale 1 and sets j to 1. j is only read again in the
            // party branch, and that branch never runs in the same call as the enemy branch that
            // reuses j, because their target ranges do not overlap.
            if (spell_mod == -1) { spell_mod = 1; j = 1; }
            the_text = "";
            bx = "";
            t = 0;
            // x is never changed, so a buff placed out of combat records source x + 8, which is 8,
            // the first party slot.
            x = 0;
            h = 0;
            // Raising f to 1 means a spell_mod such as 0.5 or 0 still scales by 1, so the modifier
            // can only strengthen an effect. f is also stored as the spell_mod of every buff
            // placed or refreshed below.
            f = spell_mod;
            if (f < 1) { f = 1; }
            
            c = spell_id;
            // Counts the messages this cast inserts. Each one asks ins_fight_msg for fight_cur_msg
            // plus the new count, one position past the previous request.
            cur_drain_msg = 0;

            // Enemies are handled only in mode 11, which the comments below treat as combat. Out
            // of combat an enemy target reaches nothing here except the special effects.
            if (mode == 11)
            {
                /* Target foes? */

                if (target < 8 || target == 12)
                {

                    /* Foe */

                    first = -1;
                    last = -2;

                    // first..last is the range of enemy slots to visit: the slot itself for
                    // targets 0–7, and slots 0 through 7 for target 12.
                    if (target < 8) { first = last = target; } else { first = 0; last = 7; }
                    // Runs once per cast, outside the per-enemy loop and whether or not any enemy
                    // is active. Every one of the four party members, living or dead, gets a
                    // message that they recover drain_all * f HP.
                    if (effect[c].drain_all > 0) // drain enemy mp/hp to all players
                    {
                        // The int cast truncates the amount: drain_all 10 with f 1.25 gives 12 to
                        // each member.
                        w = (int)(effect[c].drain_all * f);

                        t = 1;

                        for (i = 0; i < 4; i++)
                        {
                            bx = pc[i].name + " recovers " + w + " HP from " + effect[c].name + ".";
                            // Every combat message here follows one order: reset fight_res, fill
                            // it, insert a slot after the current message, add the message, set
                            // wait to -1 on fight_last_msg, then attach particles to that same
                            // message index.
                            clear_results();
                            // Party members are addressed as 8 plus their index in
                            // fight_res.target and in particle targets. Enemies are addressed by
                            // their slot number 0–7.
                            fight_res.target = i + 8;
                            fight_res.hp = w;
                            // who of the current fight message is used throughout this method as
                            // the caster.
                            fight_res.source = fight_msg[fight_cur_msg].who;
                            cur_drain_msg++;
                            ins_fight_msg(fight_cur_msg + cur_drain_msg);
                            add_fight_msg(-1, -1, -1, -1, -1, bx);
                            fight_msg[fight_last_msg].wait = -1;
                            // j is reused here only as the particle target, 8 + i.
                            j = 8 + i;
                            // An effect with both particle_tile and particle_type set uses its own
                            // particles. Otherwise PART_COL_MIX with type 0 is used.
                            if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                create_particles(effect[c].particle_tile, effect[c].particle_type, j, fight_last_msg);
                            else
                                create_particles(PART_COL_MIX, 0, j, fight_last_msg);
                        }
                    }

                    // Only slots with active above 0 are touched, so target 12 skips empty or
                    // inactive slots.
                    for (i = first; i <= last; i++)
                    {
                        /* Active Foes */

                        if (enemy[i].active > 0)
                        {

                            bx = "";
                            a = 0;
                            v = 0;

                            // Only effects with bad == 1 can be resisted. A resist_chance above 0
                            // is a percentage, 0 stands for the default of 5, and a negative value
                            // leaves a at 0, so the effect is never resisted.
                            if (effect[c].bad == 1)
                            {
                                // if resist_chance is zero, chance of resisting bad effect is set to 5

                                if (effect[c].resist_chance > 0)
                                    a = effect[c].resist_chance;
                                else if (effect[c].resist_chance == 0)
                                    a = 5;

                                // An enemy whose mob.mod is 2.5 or more resists at 95, but only
                                // when the chance is already above 5. resist_chance 20 on a mod
                                // 3.0 enemy becomes 95, while an effect on the default 5 stays at
                                // 5 even for such an enemy.
                                if (enemy[i].mob.mod >= 2.5f && a > 5)
                                    a = 95;  // greater resist chance for bosses

                                // random.Next(0, 100) + 1 gives 1..100, so a chance of a succeeds
                                // exactly a percent of the time. With a of 5, rolls 1 to 5 resist.
                                if (random.Next(0, 100) + 1 <= a)
                                {
                                    // v blocks only the buff step. Drain, damage and heal below
                                    // still apply to an enemy that resisted.
                                    v = 1;

                                    // resist text (above the enemy) code below

                                    float_text(enemy[i].x + enemy[i].mob.width / 2, enemy[i].y + enemy[i].mob.height / 2, "Resist!", Color.Orange, 0);
                                }
                            }

                            /* Buff */
                            if (effect[c].dur > 0 && v == 0)
                            {
                                y = 0;
                                // This first loop refreshes a live copy of the same effect.
                                // Duration and counters can only rise to the effect's values and
                                // never drop, while spell_mod and source are replaced. A copy with
                                // 2 left and a dur of 3 ends at 3; a copy with 5 left keeps 5.
                                for (j = 0; j < 8; j++)
                                {
                                    if (enemy[i].buff[j].effect == c && enemy[i].buff[j].dur > 0)
                                    {
                                        t = 1;
                                        if (effect[c].dur >= enemy[i].buff[j].dur)
                                            enemy[i].buff[j].dur = effect[c].dur;
                                        if (effect[c].counters >= enemy[i].buff[j].counters)
                                            enemy[i].buff[j].counters = effect[c].counters;
                                        enemy[i].buff[j].spell_mod = f;
                                        // The refreshed buff now belongs to the current caster.
                                        enemy[i].buff[j].source = fight_msg[fight_cur_msg].who;
                                        y = 1;
                                        break;
                                    }
                                }
                                // If no copy was refreshed, the first slot with dur below 1 takes
                                // the new buff. With all eight slots busy, the buff is not placed.
                                for (j = 0; j < 8; j++)
                                {
                                    if (y == 0 && enemy[i].buff[j].dur < 1)
                                    {
                                        t = 1;
                                        enemy[i].buff[j].dur = effect[c].dur;
                                        enemy[i].buff[j].counters = effect[c].counters;
                                        enemy[i].buff[j].effect = c;
                                        enemy[i].buff[j].spell_mod = f;
                                        enemy[i].buff[j].source = fight_msg[fight_cur_msg].who;
                                        break;
                                    }
                                }

                                // t still at 0 means neither loop placed the buff, and it becomes
                                // -1. If drain_all or an earlier enemy already set t to 1, it
                                // stays 1.
                                if (t == 0) t = -1;

                                if (t == 1)
                                {
                                    // When no custom particles are set, the fallback here is the
                                    // effect's own tile with type 1, not PART_COL_MIX.
                                    bx = enemy[i].mob.name + " is affected by " + effect[c].name + ".";
                                    clear_results();
                                    fight_res.target = i;
                                    fight_res.shake = 1;
                                    cur_drain_msg++;
                                    ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                    add_fight_msg(-1, -1, -1, -1, -1, bx);
                                    fight_msg[fight_last_msg].wait = -1;
                                    if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                        create_particles(effect[c].particle_tile, effect[c].particle_type, i, fight_last_msg);
                                    else
                                        create_particles(effect[c].tile, 1, i, fight_last_msg);
                                }
                            }

                            /* Drain */
                            if (effect[c].drain > 0)
                            {
                                // Drain runs once for each active enemy in range, so target 12
                                // heals the caster once per enemy. Drain 8 with f 2 against three
                                // enemies gives three messages of 16 HP. The HP goes to the
                                // caster, and the particles play on the enemy.
                                w = (int)(effect[c].drain * f);

                                t = 1;

                                // The caster is read as a party member through pc[who - 8].
                                bx = pc[fight_msg[fight_cur_msg].who - 8].name + " recovers " + w + " HP from " + effect[c].name + ".";
                                clear_results();
                                fight_res.target = fight_msg[fight_cur_msg].who;
                                fight_res.hp = w;
                                fight_res.source = fight_msg[fight_cur_msg].who;
                                cur_drain_msg++;
                                ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                add_fight_msg(-1, -1, -1, -1, -1, bx);
                                fight_msg[fight_last_msg].wait = -1;
                                if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                    create_particles(effect[c].particle_tile, effect[c].particle_type, i, fight_last_msg);
                                else
                                    create_particles(PART_COL_MIX, 0, i, fight_last_msg);

                            }


                            /* Damage */
                            if (effect[c].dmg_high > 0)
                            {
                                /* Damage */
                                z = a = effect[c].dmg_high;

                                // Without a dmg_low the range shrinks to dmg_high alone. Both
                                // bounds are scaled by f before the roll.
                                if (effect[c].dmg_low > 0)
                                    z = effect[c].dmg_low;

                                // For example, dmg_low 10, dmg_high 20 and f 1.5 give bounds 15
                                // and 30.
                                z = (int)(z * f);
                                a = (int)(a * f);

                                // The upper bound of random.Next is exclusive, so adding 1 makes
                                // the roll inclusive. w is uniform over z..a, which is 15..30 in
                                // the example.
                                w = z + random.Next(0, a - z + 1);

                                // The mob's elem_resist for the effect's element is a fraction
                                // added to the damage. 0.25 turns 20 into 25, -0.5 turns 20 into
                                // 10, and -1 or lower removes it all, which the next line raises
                                // back to 1.
                                w += (int)(w * mob[enemy[i].mob_id].elem_resist[effect[c].elem_type]);

                                // The floor of 1 comes before the critical roll, so a critical on
                                // a floored hit deals 2.
                                if (w < 1) w = 1;

                                t = 1;
                                clear_results();

                                // A flat 3 percent roll (1..100 <= 3) doubles damage for any
                                // caster. Only when it fails does a party caster in mode 11 get a
                                // second roll from crit_chance. msg_icon marks the message as a
                                // critical.
                                if (random.Next(0, 100) + 1 <= 3)
                                {
                                    w *= 2;
                                    fight_res.msg_icon = 1688;
                                }
                                else if (mode == 11 && fight_msg[fight_cur_msg].who >= 8 && fight_msg[fight_cur_msg].who < 12)
                                {
                                    // m is crit_chance times 100 compared with a roll of 1..10000,
                                    // so crit_chance is read as a percent: 5.5 gives m 550, which
                                    // is a 5.5 percent chance. Any part below 0.01 percent is lost
                                    // to the int cast.
                                    m = (int)(crit_chance(fight_msg[fight_cur_msg].who - 8) * 100);  // crit_chance returns a float, so we convert to int

                                    if (random.Next(0, 10000) + 1 <= m)
                                    {
                                        w *= 2;
                                        fight_res.msg_icon = 1688;
                                    }
                                }

                                bx = enemy[i].mob.name + " takes " + w + " damage from " + effect[c].name + ".";
                                fight_res.target = i;
                                // The damage travels in fight_res.dmg; the enemy's stats are not
                                // changed in this method.
                                fight_res.dmg = w;
                                fight_res.shake = 1;
                                fight_res.sound = 15;
                                fight_res.source = fight_msg[fight_cur_msg].who;
                                cur_drain_msg++;
                                ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                add_fight_msg(-1, -1, -1, -1, -1, bx);
                                fight_msg[fight_last_msg].wait = -1;
                                if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                    create_particles(effect[c].particle_tile, effect[c].particle_type, i, fight_last_msg);
                                else
                                    create_particles(PART_COL_MIX, 0, i, fight_last_msg);
                            }

                            /* Heal */
                            if (effect[c].hp_high > 0)
                            {
                                // Enemy healing uses the same scaled-bounds roll as damage, with
                                // no critical and no elemental resistance.
                                z = a = effect[c].hp_high;

                                if (effect[c].hp_low > 0)
                                    z = effect[c].hp_low;

                                z = (int)(z * f);
                                a = (int)(a * f);

                                // With hp_low 10, hp_high 20 and f 2, the bounds are 20 and 40,
                                // and the heal is any value from 20 to 40.
                                w = z + random.Next(0, a - z + 1);


                                bx = enemy[i].mob.name + " recovers " + w + " HP.";
                                clear_results();
                                fight_res.target = i;
                                fight_res.hp = w;
                                cur_drain_msg++;
                                ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                add_fight_msg(-1, -1, -1, -1, -1, bx);
                                fight_msg[fight_last_msg].wait = -1;
                                create_particles(1692, 1, i, fight_last_msg);
                            }

                        }
                    }


                }
            }
            /* Target players? */
            if (target >= 8 && target < 12 || target == 13)
            {
                /* Party Member */

                first = -1;
                last = -2;

                // Targets 8–11 pick one member, index target - 8. Target 13 gives 5, which is not
                // below 4, so all four members are visited. Unlike the enemy branch, this branch
                // runs both in and out of combat.
                if (target - 8 < 4) { first = last = target - 8; } else { first = 0; last = 3; }

                for (h = first; h <= last; h++)
                {

                    // u set to 1 stops the rest of this member's processing: buff placement and
                    // every step in the u != 1 block are skipped. A rez effect sets it, and so
                    // does a stronger buff of the same stacking category that is already present.
                    u = 0;

                    if (effect[c].dispell > 0)
                    {
                        // Dispel clears up to dispell active buffs, good or bad, scanning from
                        // slot 0 upward. With dispell 2 and buffs in slots 1, 4 and 6, slots 1 and
                        // 4 are cleared.
                        a = effect[c].dispell;
                        // The floating text appears even when nothing is cleared, and a dead
                        // member is dispelled as well.
                        float_text(fpc[h].x + 24, fpc[h].y + 24, "Dispelled!", Color.Pink, 0);
                        for (i = 0; i < 8; i++)
                        {
                            if (pc[h].buff[i].dur > 0)
                            {
                                pc[h].buff[i].dur = 0;
                                a--;
                                if (a < 1)
                                    break;
                            }
                        }
                    }


                    if (effect[c].rez > 0)
                    {
                        // u is set by any rez effect, whether or not the target is dead, so a rez
                        // spell never also buffs, cures, heals, damages or changes stats through
                        // this method.
                        u = 1;

                        // Only a member whose stat 9, the value these messages report as HP, is
                        // below 1 is revived. Stat 10 is the one reported as mana.
                        if (pc[h].stat_cur[9] < 1)
                        {
                            t = 1;
                            // w, which is rez scaled by f and at least 1, goes into fight_res.rez.
                            // The HP and mana given back are chosen by the rez value itself.
                            w = (int)(effect[c].rez * f);

                            if (w < 1) w = 1;

                            // the_text collects this line in both modes.
                            the_text += pc[h].name + " returns to life! ";

                            if (mode == 11)  /* do combat mode rez */
                            {
                                bx = pc[h].name + " returns to life! ";
                                clear_results();
                                fight_res.target = h + 8;
                                fight_res.rez = w;
                                // Rez 2 restores full HP and sets no mana. Rez 3 scales by the
                                // caster's own HP and mana fractions, rez 4 and rez 5 give fixed
                                // fractions, and any other value uses hp_high and mp_high without
                                // f.
                                if (effect[c].rez == 2)
                                {
                                    fight_res.hp = pc[h].stat_max[9];
                                }
                                else if (effect[c].rez == 3)
                                {
                                    // With a target max HP of 200 and a caster at 50 of 100 HP,
                                    // the result is 100. A target max mana of 81 is halved by
                                    // integer division to 40, and a caster at 30 of 60 mana makes
                                    // that 20. The float cast keeps each fraction from truncating
                                    // to 0.
                                    fight_res.hp = (int)(pc[h].stat_max[9] * (pc[fight_msg[fight_cur_msg].who - 8].stat_cur[9] / (float)pc[fight_msg[fight_cur_msg].who - 8].stat_max[9]));
                                    fight_res.mp = (int)((pc[h].stat_max[10] / 2) * (pc[fight_msg[fight_cur_msg].who - 8].stat_cur[10] / (float)pc[fight_msg[fight_cur_msg].who - 8].stat_max[10]));
                                }
                                else if (effect[c].rez == 4)
                                {
                                    // With max HP 150 and max mana 60, this gives 90 HP and 9
                                    // mana.
                                    fight_res.hp = (int)(pc[h].stat_max[9] * .6f);
                                    fight_res.mp = (int)(pc[h].stat_max[10] * .15f);
                                }
                                else if (effect[c].rez == 5)
                                {
                                    // With max HP 150 and max mana 60, this gives 112 HP (112.5
                                    // truncated) and 15 mana.
                                    fight_res.hp = (int)(pc[h].stat_max[9] * .75f);
                                    fight_res.mp = (int)(pc[h].stat_max[10] * .25f);
                                }
                                else
                                {
                                    fight_res.hp = effect[c].hp_high;
                                    fight_res.mp = effect[c].mp_high;
                                }
                                fight_res.source = fight_msg[fight_cur_msg].who;
                                cur_drain_msg++;
                                ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                add_fight_msg(-1, -1, -1, -1, 15, bx);
                                fight_msg[fight_last_msg].wait = -1;
                                // In combat the member's HP is still below 1 after this, so the
                                // alive check below skips them during this call.
                                create_particles(PART_COL_MIX, 1, h + 8, fight_last_msg);
                            }
                            else  // do out of combat rez
                            {
                                // Out of combat the same rules write stat_cur directly. Rez 2
                                // leaves mana unchanged.
                                if (effect[c].rez == 2)
                                {
                                    pc[h].stat_cur[9] = pc[h].stat_max[9];
                                }
                                else if (effect[c].rez == 3)
                                {
                                    // Out of combat, rez 3 reads last_caster for the caster's
                                    // fractions instead of the current fight message's actor.
                                    pc[h].stat_cur[9] = (int)(pc[h].stat_max[9] * (pc[last_caster].stat_cur[9] / (float)pc[last_caster].stat_max[9]));
                                    pc[h].stat_cur[10] = (int)((pc[h].stat_max[10] / 2) * (pc[last_caster].stat_cur[10] / (float)pc[last_caster].stat_max[10]));
                                }
                                else if (effect[c].rez == 4)
                                {
                                    pc[h].stat_cur[9] = (int)(pc[h].stat_max[9] * .6f);
                                    pc[h].stat_cur[10] = (int)(pc[h].stat_max[10] * .15f);
                                }
                                else if (effect[c].rez == 5)
                                {
                                    pc[h].stat_cur[9] = (int)(pc[h].stat_max[9] * .75f);
                                    pc[h].stat_cur[10] = (int)(pc[h].stat_max[10] * .25f);
                                }
                                else
                                {
                                    pc[h].stat_cur[9] = effect[c].hp_high;
                                    pc[h].stat_cur[10] = effect[c].mp_high;
                                }
                            }
                        }
                    }

                    // A member revived out of combat passes this check, but u is already 1 for
                    // them, so only the resist roll and the stacking check run.
                    if (pc[h].stat_cur[9] > 0)
                    {

                        /* Party member is alive, can be affected */

                        a = v = 0;

                        // This uses the same resist rule as for enemies, without the 2.5 mob.mod
                        // override: a positive resist_chance is the percent, 0 means 5, and a
                        // negative value means the effect is never resisted.
                        if (effect[c].bad == 1)
                        {
                            if (effect[c].resist_chance > 0)
                                a = effect[c].resist_chance;
                            else if (effect[c].resist_chance == 0)
                                a = 5;

                            if (random.Next(0, 100) + 1 <= a)
                            {
                                // v blocks only the buff. Cure, heal, mana, damage and permanent
                                // stat changes still apply to a member who resisted.
                                v = 1;

                                // resist text (above the hero) code below

                                float_text(fpc[h].x + 24, fpc[h].y + 24, "Resist!", Color.Orange, 0);

                            }
                        }


                        /* Buff */
                        if (effect[c].dur > 0 && v == 0)
                        {
                            y = 0;

                            a = 0;
                            // Buffs that share a stacking category above 0 compete. The new effect
                            // wins if its dur_hp is higher, or on a tie if its stat[7] is at least
                            // the old one's, and the rival slot is cleared. Old dur_hp 20 against
                            // new 30 clears the old buff; with both at 20, old stat[7] 3 against
                            // new 2 keeps the old buff. Category 0 never competes.
                            for (i = 0; i < 8; i++)
                            {
                                if (pc[h].buff[i].dur > 0 && effect[c].stacking == effect[pc[h].buff[i].effect].stacking && effect[pc[h].buff[i].effect].stacking > 0)
                                {
                                    /* If buff effect is on me and buff effect's category matches the new buff effect's category then... */

                                    a = 0;
                                    /* Simple, check effect levels. If the new buff isn't better than the old buff, do nothing. */
                                    if (effect[c].dur_hp < effect[pc[h].buff[i].effect].dur_hp)
                                    {
                                        a = 0;
                                    }
                                    else if (effect[c].dur_hp > effect[pc[h].buff[i].effect].dur_hp)
                                    {
                                        // Clearing the rival frees its slot for the placement loop
                                        // below.
                                        pc[h].buff[i].dur = 0;
                                        a = 1;
                                    }
                                    else if (effect[c].stat[7] >= effect[pc[h].buff[i].effect].stat[7])
                                    {
                                        pc[h].buff[i].dur = 0;
                                        a = 1;
                                    }

                                    // a is reset for each competing slot, so this check judges
                                    // only the slot just compared.
                                    if (a == 0)
                                    {
                                        if (mode == 11)
                                        {
                                            bx = pc[h].name + " already has a more powerful effect. ";
                                            clear_results();
                                            cur_drain_msg++;
                                            ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                            add_fight_msg(-1, -1, -1, -1, -1, bx);
                                            fight_msg[fight_last_msg].wait = -1;
                                        }
                                        // A stronger rival makes the cast fail for this member: t
                                        // becomes -2 and u stops everything else for them.
                                        // Recasting the same effect in a category ties on both
                                        // values, so its old slot is cleared and the effect is
                                        // placed again with full duration and counters.
                                        t = -2;
                                        u = 1;
                                    }
                                }
                            }

                            if (u != 1)
                            {
                                // This is max HP before the buff. It is compared with max HP after
                                // update_stats() to find any rise the buff caused.
                                n = pc[h].stat_max[9];

                                // Same refresh rule as for enemies. In combat the source is the
                                // caster, and out of combat it is 8.
                                for (i = 0; i < 8; i++)
                                {
                                    if (pc[h].buff[i].effect == c && pc[h].buff[i].dur > 0)
                                    {
                                        t = 1;
                                        if (effect[c].dur >= pc[h].buff[i].dur)
                                            pc[h].buff[i].dur = effect[c].dur;
                                        if (effect[c].counters >= pc[h].buff[i].counters)
                                            pc[h].buff[i].counters = effect[c].counters;
                                        pc[h].buff[i].spell_mod = f;
                                        if (mode == 11)
                                            pc[h].buff[i].source = fight_msg[fight_cur_msg].who;
                                        else
                                            pc[h].buff[i].source = x + 8;
                                        y = 1;
                                        break;
                                    }
                                }

                                // k ends as the last scanned slot that holds an active buff whose
                                // effect is not bad. It is used only when no slot was free, and in
                                // that case all eight slots were scanned.
                                k = -1;

                                for (i = 0; i < 8; i++)
                                {
                                    // The first free slot takes the buff, but only if nothing was
                                    // refreshed above.
                                    if (y == 0 && pc[h].buff[i].dur < 1)
                                    {
                                        t = 1;
                                        pc[h].buff[i].dur = effect[c].dur;
                                        pc[h].buff[i].counters = effect[c].counters;
                                        pc[h].buff[i].effect = c;
                                        pc[h].buff[i].spell_mod = f;
                                        if (mode == 11)
                                            pc[h].buff[i].source = fight_msg[fight_cur_msg].who;
                                        else
                                            pc[h].buff[i].source = x + 8;
                                        y = 1;
                                        break;
                                    }
                                    if (effect[pc[h].buff[i].effect].bad < 1 && pc[h].buff[i].dur > 0)
                                        k = i;
                                }
                                // With no free slot, the new buff overwrites slot k. If slots 2
                                // and 5 hold good buffs and the rest hold bad ones, slot 5 is
                                // replaced. If all eight hold bad effects, nothing is placed.
                                if (y == 0 && k >= 0)
                                {
                                    t = 1;
                                    pc[h].buff[k].dur = effect[c].dur;
                                    pc[h].buff[k].counters = effect[c].counters;
                                    pc[h].buff[k].effect = c;
                                    pc[h].buff[k].spell_mod = f;
                                    if (mode == 11)
                                        pc[h].buff[k].source = fight_msg[fight_cur_msg].who;
                                    else
                                        pc[h].buff[k].source = x + 8;
                                    y = 1;
                                }

                                // t == 0 here means no slot was refreshed, filled or overwritten.
                                if (t == 0) t = -1;

                                // Effects that deal damage skip this message, because the damage
                                // step reports them. The text goes into the_text in both modes.
                                if (t == 1 && effect[c].dmg_high <= 0)
                                {
                                    if (effect[c].bad > 0)
                                        bx = effect[c].name + " afflicts " + pc[h].name + ". ";
                                    else
                                        bx = pc[h].name + " feels the " + effect[c].name + " effects. ";
                                    the_text += bx;
                                    if (mode == 11)  /* no combat messages with spells */
                                    {
                                        clear_results();
                                        // fight_res.text carries the effect's name on this
                                        // message.
                                        fight_res.text = effect[c].name;
                                        fight_res.target = h + 8;
                                        cur_drain_msg++;
                                        ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                        add_fight_msg(-1, -1, -1, -1, -1, bx);
                                        fight_msg[fight_last_msg].wait = -1;
                                        // When the effect has its own particles, both those and
                                        // the tile particles with type 1 are created. Otherwise
                                        // only the tile particles are.
                                        if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                            create_particles(effect[c].particle_tile, effect[c].particle_type, h + 8, fight_last_msg);
                                        create_particles(effect[c].tile, 1, h + 8, fight_last_msg);
                                    }
                                }

                                /* Check Stamina Change */
                                update_stats();
                                // The rise in max HP across update_stats() is added to current HP,
                                // so a buff that lifts max HP from 100 to 120 brings a member at
                                // 80 up to 100. A -1 spell_mod (j == 1) skips this top-up, and a
                                // fall in max HP never lowers current HP here.
                                n = pc[h].stat_max[9] - n;

                                if (n > 0 && j != 1)
                                    pc[h].stat_cur[9] += (n);

                            }
                        }

                        // Everything below runs only when neither a rez nor a stronger stacking
                        // buff has stopped this member.
                        if (u != 1)
                        {
                            /* Cure */
                            if (effect[c].cure > 0)
                            {

                                // Cure takes effect[c].cure counters off every active bad buff. t
                                // is 1 even when there was nothing to cure.
                                t = 1;
                                y = 0;
                                z = 0;
                                for (g = 0; g < 8; g++)
                                {
                                    if (pc[h].buff[g].dur > 0 && effect[pc[h].buff[g].effect].bad == 1)
                                    {
                                        y = 1;

                                        // A bad buff with 3 counters and cure 2 keeps 1 counter
                                        // ("a little better"). With cure 3 it is cleared ("much
                                        // better").
                                        pc[h].buff[g].counters -= effect[c].cure;

                                        if (pc[h].buff[g].counters < 1)
                                        {
                                            pc[h].buff[g].dur = 0;
                                            z = 1;
                                        }
                                    }

                                }

                                // z is only set together with y, so these three branches cover
                                // every case and bx is always set here.
                                if (y == 0 && z == 0)
                                {
                                    bx = "There was nothing to cure. ";
                                }
                                else if (y == 1 && z == 0)
                                {
                                    bx = pc[h].name + " feels a little better. ";
                                }
                                else if (y == 1 && z == 1)
                                {
                                    bx = pc[h].name + " feels much better. ";
                                }
                                // Cure text goes to the_text in both modes.
                                the_text += bx;

                                if (mode == 11)
                                {
                                    clear_results();
                                    cur_drain_msg++;
                                    ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                    add_fight_msg(-1, -1, -1, -1, -1, bx);
                                    fight_msg[fight_last_msg].wait = -1;
                                    create_particles(PART_COL_MIX, 1, h + 8, fight_last_msg);
                                }

                            }


                            /* Heal */
                            if (effect[c].hp_high > 0)
                            {
                                if (effect[c].rez < 1 || (effect[c].rez > 0 && t == 1))
                                {
                                    /* Heal */
                                    z = a = effect[c].hp_high;

                                    if (effect[c].hp_low > 0)
                                        z = effect[c].hp_low;

                                    // Unlike enemy healing, the range is rolled first and then
                                    // scaled by f. hp_low 10, hp_high 20 and f 1.5 with a roll of
                                    // 14 give 21.
                                    w = z + random.Next(0, a - z + 1);

                                    w = (int)(w * f);

                                    t = 1;
                                    // fight_res is reset before the critical roll because a
                                    // critical sets msg_icon on it. The rest of its fields are
                                    // filled afterwards.
                                    if (mode == 11)
                                        clear_results();

                                    // 101 is used as the roll's range, and <= 3
                                    // accepts 0..3, so this chance is not the 3% used on the
                                    // damage roll.
                                    if (random.Next(0, 101) <= 3)
                                    {
                                        // Out of combat a critical still doubles the heal, but no
                                        // icon is set.
                                        w *= 2;
                                        if (mode == 11)
                                            fight_res.msg_icon = 1686;
                                    }
                                    else if (mode == 11 && fight_msg[fight_cur_msg].who >= 8 && fight_msg[fight_cur_msg].who < 12)
                                    {
                                        // Same percent reading of crit_chance as on the damage
                                        // roll: 5.5 gives a 5.5 percent chance.
                                        m = (int)(crit_chance(fight_msg[fight_cur_msg].who - 8) * 100);  // crit_chance returns a float, so we convert to int

                                        if (random.Next(0, 10000) + 1 <= m)
                                        {
                                            w *= 2;
                                            fight_res.msg_icon = 1686;
                                        }
                                    }

                                    bx = w + " hit points restored to " + pc[h].name + ". ";
                                    the_text += bx;

                                    if (mode == 11)
                                    {
                                        fight_res.target = h + 8;
                                        fight_res.hp = w;
                                        fight_res.source = fight_msg[fight_cur_msg].who;
                                        cur_drain_msg++;
                                        ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                        add_fight_msg(-1, -1, -1, -1, -1, bx);
                                        fight_msg[fight_last_msg].wait = -1;
                                        create_particles(1691, 1, h + 8, fight_last_msg);
                                    }
                                    else
                                    {
                                        // Out of combat HP is added at once and capped at max HP.
                                        // In combat it travels in fight_res.hp instead.
                                        pc[h].stat_cur[9] += w;
                                        if (pc[h].stat_cur[9] > pc[h].stat_max[9])
                                            pc[h].stat_cur[9] = pc[h].stat_max[9];
                                    }
                                }
                            }

                            /* Restore Mana */
                            if (effect[c].mp_high > 0)
                            {


                                // Mana uses the same roll-then-scale order as healing but has no
                                // critical.
                                if (effect[c].rez < 1 || (effect[c].rez > 0 && t == 1))
                                {
                                    /* Restore */
                                    z = a = effect[c].mp_high;

                                    if (effect[c].mp_low > 0)
                                        z = effect[c].mp_low;

                                    w = z + random.Next(0, a - z + 1);

                                    w = (int)(w * f);

                                    t = 1;

                                    bx = w + " mana restored to " + pc[h].name + ". ";
                                    the_text += bx;

                                    if (mode == 11)
                                    {
                                        clear_results();
                                        fight_res.target = h + 8;
                                        fight_res.mp = w;
                                        cur_drain_msg++;
                                        ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                        add_fight_msg(-1, -1, -1, -1, -1, bx);
                                        fight_msg[fight_last_msg].wait = -1;
                                        create_particles(1691, 1, h + 8, fight_last_msg);
                                    }
                                    else
                                    {
                                        // Out of combat mana is capped at max mana (stat_max[10]).
                                        pc[h].stat_cur[10] += w;
                                        t = 1;
                                        if (pc[h].stat_cur[10] > pc[h].stat_max[10])
                                            pc[h].stat_cur[10] = pc[h].stat_max[10];
                                    }
                                }
                            }

                            /* Damage to PC */
                            if (effect[c].dmg_high > 0)
                            {
                                /* Damage */
                                z = a = effect[c].dmg_high;

                                // Damage to a member is rolled, then scaled by f, with no
                                // elemental resistance, no floor of 1 and no critical.
                                if (effect[c].dmg_low > 0)
                                    z = effect[c].dmg_low;

                                w = z + random.Next(0, a - z + 1);

                                w = (int)(w * f);

                                t = 1;

                                bx = pc[h].name + " takes " + w + " damage from " + effect[c].name + ". ";
                                the_text += bx;

                                if (mode == 11)
                                {

                                    clear_results();
                                    fight_res.target = h + 8;
                                    fight_res.dmg = w;
                                    fight_res.sound = 18;
                                    cur_drain_msg++;
                                    ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                    add_fight_msg(-1, -1, -1, -1, -1, bx);
                                    fight_msg[fight_last_msg].wait = -1;
                                    if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                        create_particles(effect[c].particle_tile, effect[c].particle_type, h + 8, fight_last_msg);
                                    else
                                        create_particles(PART_COL_MIX, 0, h + 8, fight_last_msg);
                                }
                                else
                                {
                                    // Out of combat the damage is subtracted at once with no lower
                                    // bound, so HP can end below 0. In combat it travels in
                                    // fight_res.dmg with sound 18.
                                    pc[h].stat_cur[9] -= w;
                                }
                            }

                            // Instant effects (dur 0) change base stats 0–11 permanently. Index 7
                            // is excluded; it is the value these messages print as the level.
                            for (g = 0; g < 12; g++)
                            {
                                if (effect[c].stat[g] != 0 && effect[c].dur == 0 && g != 7)
                                {
                                    // The cap is the class's mod for this stat times ten per
                                    // level, raised to diminish_stats if lower. Mod 1.5 at level 4
                                    // gives 60; with a diminish_stats of 50 the cap stays 60.
                                    b = (int)(cls[pc[h].cls].mod[g] * ((float)pc[h].stat_base[7] * 10));
                                    if (b < diminish_stats)
                                        b = diminish_stats;

                                    // The cap is checked before the change. A stat at 58 raised by
                                    // 5 ends at 63, above a cap of 60, while a stat already at 60
                                    // cannot change in either direction, because lowering is
                                    // blocked by the same check.
                                    if (pc[h].stat_base[g] >= b)
                                    {
                                        bx = "This particular stat can only be raised further with equipment, spell effects, or by gaining levels.\n\nAs a Lv. " + pc[h].stat_base[7] + " " + cls[pc[h].cls].name + ", " + b + " is the base limit for " + stat_info[g].name + ".";
                                        the_text += bx;
                                        // Setting t to 0 on a capped stat overwrites any earlier
                                        // success. In combat the message is still sent, but
                                        // without particles.
                                        t = 0;
                                    }
                                    else
                                    {
                                        t = 1;
                                        /* Stat increase code */
                                        if (effect[c].stat[g] > 0)
                                            bx = "The " + stat_info[g].name + " of " + pc[h].name + " is permanently increased by " + effect[c].stat[g] + ", reaching a total of " + (pc[h].stat_base[g] + effect[c].stat[g]) + "!\n\nAs a Lv. " + pc[h].stat_base[7] + " " + cls[pc[h].cls].name + ", your base " + stat_info[g].name + " can be raised up to " + b + " using items like this.";
                                        if (effect[c].stat[g] < 0)
                                            bx = stat_info[g].name + " of " + pc[h].name + " permanently lowered by " + (-effect[c].stat[g]) + "! ";

                                        // The signed amount is added as is, so a negative stat[g]
                                        // lowers the base stat.
                                        pc[h].stat_base[g] += effect[c].stat[g];
                                        the_text += bx;

                                    }
                                    if (mode == 11)
                                    {
                                        clear_results();
                                        fight_res.target = h + 8;
                                        cur_drain_msg++;
                                        ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                        add_fight_msg(-1, -1, -1, -1, -1, bx);
                                        fight_msg[fight_last_msg].wait = -1;

                                        // Particles play only when the stat actually changed.
                                        if (t == 1)
                                            create_particles(effect[c].tile, 1, h + 8, fight_last_msg);
                                    }
                                }
                            }

                        } // u != 1
                    }

                }
            }

            // Specials run after the target branches, whatever the target or mode. Each one puts
            // its text in bx, which is added to the_text once at the end of this block.
            if (effect[c].special > 0)
            {
                /* Night vision. */
                if (effect[c].special == 1 && zone.dark > 0)
                {
                    // Night vision acts only in a zone with dark above 0. Setting torch_dur to 1
                    // is all it changes here.
                    t = 1;
                    bx = "A magical light fills the area. ";
                    torch_dur = 1;
                }
                /* Teleport back to the last town. */
                if (effect[c].special == 2)
                {
                    if (pc[0].last_town < 1)
                    {
                        // A party with no recorded last town is sent to zone 2 at (3, 32).
                        pc[0].last_town = 2;
                        pc[0].last_town_x = 3;
                        pc[0].last_town_y = 32;
                    }
                    t = 1;
                    // This teleport loads the zone at once, so the message built next reads the
                    // new zone's name. The fixed-destination teleports below only set hold values.
                    load_zone(pc[0].last_town, pc[0].last_town_x, pc[0].last_town_y);
                    bx = "You are teleported back to " + zone.name + "! ";
                }
                /* Sacrifice the caster for a full party recovery */
                if (effect[c].special == 3)
                {
                    t = 1;
                    h = 8 - target;
                    // In combat the caster is sacrificed, with fight_res.res 0 on their message
                    // and 1 on each other member's message.
                    if (mode == 11)
                    {
                        bx = pc[fight_msg[fight_cur_msg].who - 8].name + " is sacrificed ! ";
                        clear_results();
                        fight_res.target = fight_msg[fight_cur_msg].who;
                        fight_res.res = 0;
                        fight_res.source = fight_msg[fight_cur_msg].who;
                        cur_drain_msg++;
                        ins_fight_msg(fight_cur_msg + cur_drain_msg);
                        add_fight_msg(-1, -1, -1, -1, 16, bx);
                        fight_msg[fight_last_msg].wait = -1;
                        create_particles(1691, 0, fight_msg[fight_cur_msg].who, fight_last_msg);
                        for (h = 0; h < 4; h++)
                        {
                            // Dead members other than the caster are set to 1 HP, with fpc.killed
                            // set to -1, before their recovery message.
                            if (fight_msg[fight_cur_msg].who != h + 8 && pc[h].stat_cur[9] < 1)
                            {
                                pc[h].stat_cur[9] = 1;
                                fpc[h].killed = -1;
                            }
                            if (fight_msg[fight_cur_msg].who != h + 8)
                            {
                                bx = pc[h].name + " recovers fully! ";
                                clear_results();
                                fight_res.target = h + 8;
                                fight_res.res = 1;
                                fight_res.source = fight_msg[fight_cur_msg].who;
                                cur_drain_msg++;
                                ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                add_fight_msg(-1, -1, -1, -1, 16, bx);
                                fight_msg[fight_last_msg].wait = -1;
                                create_particles(1693, 1, h + 8, fight_last_msg);
                            }
                        }
                    }
                    else
                    {
                        /* out of combat */
                        h = target - 8;

                        // Out of combat the target, not the caster, is sacrificed. rest(0) runs
                        // first, and only then are that member's HP and mana set to 0, so whatever
                        // rest restores, this order leaves the member at 0.
                        bx = pc[h].name + " is sacrificed and the party recovers fully! ";
                        rest(0);
                        pc[h].stat_cur[9] = 0;
                        pc[h].stat_cur[10] = 0;
                    }
                }

                /* Go Home */
                if (effect[c].special == 4)
                {
                    // This teleport and the other fixed-destination ones only queue the move: hold
                    // 45 with hold_mode 1, a fade out, and hold_zone with its x and y as the
                    // destination. The zone is not loaded in this method.
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 2;
                    hold_zone_x = 24;
                    hold_zone_y = 43;
                    bx = "You are teleported to Larkwood!";
                }

                /* Last town code */
                if (effect[c].special == 5)
                {
                    // Same queued teleport, to zone 4 at (15, 13).
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 4;
                    hold_zone_x = 15;
                    hold_zone_y = 13;
                    bx = "You are teleported to Flinton!";
                }

                /* Cave of the wisp code */
                if (effect[c].special == 6)
                {
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 5;
                    hold_zone_x = 7;
                    hold_zone_y = 7;
                    bx = "You are teleported to the Cave of the Wisp!";
                }

                /* Kanticle code */
                if (effect[c].special == 7)
                {
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 7;
                    hold_zone_x = 18;
                    hold_zone_y = 24;
                    bx = "You are teleported to Kanticle!";
                }

                /* Breckerton code. */
                if (effect[c].special == 11)
                {
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 14;
                    hold_zone_x = 25;
                    hold_zone_y = 20;
                    bx = "You are teleported to Breckerton!";
                }

                /* Build site code. */
                if (effect[c].special == 12)
                {
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 21;
                    hold_zone_x = 8;
                    hold_zone_y = 7;
                    bx = "You are teleported to the Build Site!";
                }

                /* Quick save. */
                if (effect[c].special == 13)
                {
                    t = 1;
                    // No saving happens here; only the text is set. It shows target + 1, so target
                    // 0 reads as slot 1.
                    bx = "Game Saved to Slot " + (target + 1) + "!";
                }

                /* Narwhal egg destroy enemies */
                if (effect[c].special == 14)
                {
                    /* Kill a monster... */
                    for (i = 0; i < 8; i++)
                    {
                        // Every active enemy whose mob.mod is below 2.1 takes damage one above its
                        // current stat 9; enemies at 2.1 or more are left untouched. source is 0
                        // here instead of the current actor.
                        if (enemy[i].active > 0 && enemy[i].mob.mod < 2.1f)
                        {
                            t = 1;
                            clear_results();
                            bx = enemy[i].mob.name + " is devoured!";
                            fight_res.target = i;
                            fight_res.dmg = enemy[i].stat_cur[9] + 1;
                            fight_res.shake = 1;
                            fight_res.sound = 15;
                            fight_res.source = 0;
                            cur_drain_msg++;
                            ins_fight_msg(fight_cur_msg + cur_drain_msg);
                            add_fight_msg(-1, -1, -1, -1, -1, bx);
                            fight_msg[fight_last_msg].wait = -1;
                            if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                create_particles(effect[c].particle_tile, effect[c].particle_type, i, fight_last_msg);
                            else
                                create_particles(PART_COL_MIX, 0, i, fight_last_msg);
                        }
                    }
                }

                /* Dragon Horn code */
                if (effect[c].special == 15)
                {
                    t = 1;
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 22;
                    hold_zone_x = 24;
                    hold_zone_y = 45;
                    bx = "You are teleported to Clarrow!";
                }

                /* Call of Eternus */
                if (effect[c].special == 16)
                {
                    t = 1; // go to norwind code
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 23;
                    hold_zone_x = 22;
                    hold_zone_y = 12;

                    bx = "You are teleported to Norwind!";
                }

                // Portal to solace code
                if (effect[c].special == 17)
                {
                    t = 1; // go to Solace

                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 34;  // Solace's areaID
                    hold_zone_x = 17;
                    hold_zone_y = 12;

                    bx = "You are teleported to Solace!";
                }

                // Embrace of the Divine
                if (effect[c].special == 18)
                {
                    // Here spell_mod is the damage itself, truncated to an int, not a multiplier.
                    // A -1 spell_mod was already turned into 1 at the top, so it passes this check
                    // and deals 1 to each active enemy.
                    if ((int)spell_mod > 0) // only execute special if spell_mod is greater than 0
                    {
                        for (i = 0; i < 8; i++)
                        {
                            if (enemy[i].active > 0)
                            {
                                t = 1;
                                clear_results();
                                bx = enemy[i].mob.name + " is blasted with retribution! ";
                                fight_res.target = i;
                                fight_res.dmg = (int)(spell_mod);  // (int)spell_mod is the sum of the damage taken by the party
                                fight_res.shake = 1;
                                fight_res.sound = 15;
                                fight_res.source = fight_msg[fight_cur_msg].who;
                                cur_drain_msg++;
                                ins_fight_msg(fight_cur_msg + cur_drain_msg);
                                add_fight_msg(-1, -1, -1, -1, -1, bx);
                                fight_msg[fight_last_msg].wait = -1;
                                if (effect[c].particle_tile >= 0 && effect[c].particle_type >= 0)
                                    create_particles(effect[c].particle_tile, effect[c].particle_type, i, fight_last_msg);
                                else
                                    create_particles(PART_COL_MIX, 0, i, fight_last_msg);
                            }
                        }
                    }
                }

                // Blessing
                if (effect[c].special == 19)
                {
                    // Each living member other than the caster gains (int)spell_mod HP straight
                    // into stat_cur, even in combat. The gain is not capped at max, no fight
                    // message is made, and only bounce_text shows it.
                    if ((int)spell_mod > 0) // only execute special if spell_mod is greater than 0 (which it should when cast by an enemy)
                        for (h = 0; h < 4; h++)
                        {
                            if (pc[h].stat_cur[9] > 0)
                            {
                                if (fight_msg[fight_cur_msg].who != h + 8) // caster MP was already reduced for double effect
                                {
                                    pc[h].stat_cur[9] += (int)(spell_mod);
                                    bounce_text((int)(spell_mod) + "", h + 8, Color.LimeGreen, 0);
                                }
                            }
                        }
                }
                // Blessing of Life (MP)
                if (effect[c].special == 20)
                {
                    // Mana version of the above, limited to living members whose base mana
                    // (stat_base[10]) is above 0. It is also uncapped.
                    if ((int)spell_mod > 0) // only execute special if spell_mod is greater than 0 (which it should when cast by an enemy)
                        for (h = 0; h < 4; h++)
                        {
                            if (pc[h].stat_cur[9] > 0 && pc[h].stat_base[10] > 0)
                                if (fight_msg[fight_cur_msg].who != h + 8) // caster MP was already reduced for double effect
                                {
                                    pc[h].stat_cur[10] += (int)(spell_mod);
                                    bounce_text((int)(spell_mod) + "", h + 8, Color.LightBlue, 0);
                                }
                        }
                }
                //Cave Map Creation
                if (effect[c].special == 21)
                {
                    // Outside zone 16 only the message is set and t keeps its value. Inside zone
                    // 16, one of item 4097 is added to the inventory.
                    if (zone.id != 16)
                    {
                        bx = "This map can only be used in the Larkwood Mines.";
                    }
                    else
                    {
                        t = 1;
                        add_inv(4097, 1); //Cave Map Created
                        bx = "A magical map of the mines is divined before your eyes!";
                    }
                }
                //Cratos
                if (effect[c].special == 22)
                {
                    t = 1; // go to Cratos
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 44;  //Cratos' areaID
                    hold_zone_x = 10;
                    hold_zone_y = 21;

                    bx = "You are teleported to Cratos!";
                }

                //Thundraka
                if (effect[c].special == 23)
                {
                    t = 1; // go to Thundraka
                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 47;  //Thundraka's areaID
                    hold_zone_x = 11;
                    hold_zone_y = 12;

                    bx = "You are teleported to Thundraka!";
                }

                //Rest Until Dawn
                if (effect[c].special == 24)
                {
                    t = 1; // pause the game while the fade happens
                    // Only hold_rest and hold_mode are set here; no mode_fade and no message of
                    // its own.
                    hold_rest = 150; // controls the length of the brief pause
                    hold_mode = 0; // tells the game it will be remaining in the same screen (fade to black)
                }

                // Portal to Dragonreach code
                if (effect[c].special == 25)
                {
                    t = 1; // go to Dragonreach

                    hold = 45;
                    hold_mode = 1;
                    mode_fade = FADE_OUT;
                    hold_zone = 101;  // Dragonreach's areaID
                    hold_zone_x = 24;
                    hold_zone_y = 24;

                    bx = "You are teleported to Dragonreach!";
                }

                // Added once for the whole special block. Messages from the target branches were
                // already queued separately and added to the_text along the way.
                the_text += bx;
            }
            res.text = the_text;
            // The last step to write t decides the status. 1 means success; 0 means nothing set it
            // or a stat was capped; -1 means a buff found no slot; -2 means a stronger buff was
            // already present.
            res.val = t;

            // Sound 3 plays only for a success, and only while fight_mode is not 0.
            if (t == 1 && fight_mode != 0)
                play_sound(3);

            return res;
        }
    }
}
