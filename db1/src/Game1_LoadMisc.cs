/*
 * Fills the Game1 lookup tables the rest of the game reads. These cover class names, descriptions,
 * tiles and proc ids, element, equipment-slot and stat labels, per-level mob, fight and gold
 * tables, per-class level_up and level_value curves, and the dblock grid. load_misc writes into
 * arrays that must already exist, and its generic level loop must run before the per-class loops
 * because it zeroes every stat entry first. add_recipe claims the first recipe slot whose
 * component count is 0. add_mob_tiles sizes a mob's tile arrays before create_mob_tile fills
 * entries one at a time and widens the mob's size.
 */
using Microsoft.Xna.Framework;

namespace db1
{
    public partial class Game1 : Game
    {
        /** Adds a crafting recipe.
        @param comps the number of components
        @param c1, c2, c3 the first, second, and third components
        @param res the result, or the item that is produced.
        */
        public int add_recipe(int comps, int c1, int c2, int c3, int res)
        {
            // result stays -1 when every one of the recipes slots already has a non-zero component
            // count, so a return of -1 means nothing was added.
            int a, b, result = -1;

            for (a = 0; a < recipes; a++)
            {
                // A slot counts as free while components is 0; if comps is 0 the slot is written
                // but still looks free, so the next call takes it again and overwrites its result.
                if (recipe[a].components == 0)
                {
                    recipe[a].components = comps;
                    // The array has comps entries while c1, c2 and c3 go to fixed indexes 0, 1 and
                    // 2, so a positive c2 needs comps of at least 2 and a positive c3 at least 3
                    // for the write to land inside the array.
                    recipe[a].component = new int[recipe[a].components];

                    b = 0;
                    // A component of 0 or below is skipped and that entry keeps the int default of
                    // 0; for example add_recipe(2, 5, 0, 0, 9) stores components {5, 0} with
                    // result 9.
                    if (c1 > 0)
                    {
                        recipe[a].component[b] = c1;
                    }

                    b = 1;
                    if (c2 > 0)
                    {
                        recipe[a].component[b] = c2;
                    }

                    b = 2;
                    if (c3 > 0)
                    {
                        recipe[a].component[b] = c3;
                    }

                    recipe[a].result = res;

                    result = a;
                    // Stopping at the first free slot means each call fills at most one recipe.
                    break;
                }
            }
            return result;
        }

        public void load_misc()
        {
            int a, b, c;
            // d is the total buff_near share per class: five classes put all 0.22 on one index,
            // while Templar and Archer split it into two halves of 0.11.
            float d = 0.22f, e, g, i, k, l, m, n, p, q, r;

            // classes
            // Warrior
            a = 0;
            // Class indexes 0 to 6 set here are the same b values the per-class level loops use
            // further down, so a class's name, tiles and curves meet at one cls slot.
            cls[a].name = "Warrior";
            cls[a].description = "A melee 'tank' built to take damage and protect others. " +
                "Warriors wear heavy armor and can sometimes intercept enemy blows intended for their party members.";
            // For every class here tile_head is tile_body + 100.
            cls[a].tile_body = 100;
            cls[a].tile_head = 200;

            cls[a].tile_dragon = 5604;

            cls[a].buff_near[4] = d;

            // Templar
            a = 1;
            cls[a].name = "Templar";
            cls[a].description = "A hybrid class with some spell casting and tanking ability. While Templars are not the best in any one field, they can tank and provide some healing and support.";
            cls[a].tile_body = 150;
            cls[a].tile_head = 250;

            cls[a].tile_dragon = 5605;

            cls[a].buff_near[4] = d / 2;
            cls[a].buff_near[6] = d / 2;

            // Thief
            a = 2;
            cls[a].name = "Thief";
            cls[a].description = "A melee fighter that deals damage using light weapons with multiple attacks. Thieves wear medium armor and may sometimes poison their enemies.";
            cls[a].tile_body = 110;
            cls[a].tile_head = 210;

            cls[a].tile_dragon = 5606;

            // Thief, Juggernaut and Archer set attack_proc and Cleric and Sorcerer set cast_proc;
            // Warrior and Templar set neither here.
            cls[a].attack_proc = 18;

            cls[a].buff_near[3] = d;

            // Juggernaut
            a = 3;
            cls[a].name = "Juggernaut";
            cls[a].description = "A melee fighter that deals damage using heavy, powerful weapons with single attacks. They wear medium armor and may sometimes swing wildy, damaging all of their foes.";
            cls[a].tile_body = 120;
            cls[a].tile_head = 220;

            cls[a].tile_dragon = 5607;

            cls[a].attack_proc = 17;

            cls[a].buff_near[2] = d;

            // Cleric
            a = 4;
            cls[a].name = "Cleric";
            cls[a].description = "A spell caster that uses healing and defensive magic to support party members. Clerics wear light armor and when casting a spell may sometimes channel their power to add additional healing to the entire party.";
            cls[a].tile_body = 130;
            cls[a].tile_head = 230;

            cls[a].tile_dragon = 5610;

            cls[a].cast_proc = 38;

            cls[a].buff_near[6] = d;

            // Sorcerer
            a = 5;
            cls[a].name = "Sorcerer";
            cls[a].description = "A spell caster that specializes in harming enemies. Sorcerers wear light armor and may sometimes channel power to boost their party's mana regeneration.";
            cls[a].tile_body = 140;
            cls[a].tile_head = 240;

            cls[a].tile_dragon = 5609;

            cls[a].cast_proc = 19;

            cls[a].buff_near[5] = d;

            // Archer
            a = 6;
            cls[a].name = "Archer";
            cls[a].description = "Archers specialize in attacking rows of enemies from a distance using bows. Their arrows will damage all enemies in front of and including their target. Archers wear medium armor and may sometimes score a lucky shot, causing additional injury and slowing down their enemies.";
            cls[a].tile_body = 160;
            cls[a].tile_head = 260;

            cls[a].tile_dragon = 5608;

            cls[a].attack_proc = 293;

            cls[a].buff_near[3] = d / 2;
            cls[a].buff_near[2] = d / 2;

            elem_name[ELEM_NONE] = "";

            elem_name[ELEM_FIRE] = "Fire";
            elem_name[ELEM_WATER] = "Water";
            elem_name[ELEM_EARTH] = "Earth";
            elem_name[ELEM_AIR] = "Air";
            elem_name[ELEM_DEATH] = "Death";
            elem_name[ELEM_LIGHTNING] = "Lightning";

            equip_name[0] = "Weapon";
            equip_name[1] = "Secondary";
            equip_name[2] = "Armor";
            equip_name[3] = "Head";
            equip_name[4] = "Ring";
            equip_name[5] = "Accessory";

            // stat_info indexes follow the stat order listed above the class loops (0 dmg through
            // 10 mana); the assignments are out of index order, but each index from 0 to 10 is set
            // once.
            stat_info[0].name = "Damage";
            stat_info[0].abb = "DMG";

            stat_info[1].name = "Defense";
            stat_info[1].abb = "DEF";

            stat_info[2].name = "Strength";
            stat_info[2].abb = "STR";

            stat_info[3].name = "Speed";
            stat_info[3].abb = "SPD";

            stat_info[4].name = "Vitality";
            stat_info[4].abb = "VIT";

            stat_info[6].name = "Spirit";
            stat_info[6].abb = "SPI";

            stat_info[5].name = "Focus";
            stat_info[5].abb = "FOC";

            stat_info[9].name = "HP";
            stat_info[9].abb = "HP";

            stat_info[10].name = "Mana";
            stat_info[10].abb = "Mana";

            stat_info[7].name = "Level";
            stat_info[7].abb = "LV";

            stat_info[8].name = "Experience";
            stat_info[8].abb = "EXP";

            // level_up values
            for (b = 0; b < 8; b++)
            {
                // b covers eight class slots, one more than the seven classes given curves below,
                // so slot 7 keeps only what this loop writes.
                for (a = 0; a < levels; a++)
                {
                    // All 12 stat entries are cleared before the level and exp entries are set,
                    // which is why the per-class loops must come after this loop: run earlier,
                    // their values would be wiped.
                    for (c = 0; c < 12; c++)
                    {
                        level_up[b, a, c] = 0;
                    }

                    // Index 7 holds the level itself, so level_up[b, a, 7] equals a for every slot
                    // and level.
                    level_up[b, a, 7] = a;

                    // Level 0 keeps all zeros apart from entry 7, and the per-level mob, fight and
                    // gold tables are not written for it.
                    if (a > 0)
                    {
                        // These tables have no class term, so they are filled only on the b == 0
                        // pass.
                        if (b == 0)
                        {
                            // mobs_per_fight rises by 0.02 per level from a base picked by level:
                            // 2 at level 1, 3 at levels 2 and 3, 4 above. From level 70 it gains
                            // 1.25, and from 81 it is set flat to 4, replacing that bonus; level
                            // 50 gives 5.0, level 70 about 6.65, level 81 gives 4.
                            mobs_per_fight[a] = 4 + 2 * ((float)a / 100);
                            if (a <= 3)
                            {
                                mobs_per_fight[a] = 3 + 2 * ((float)a / 100);
                            }
                            if (a <= 1)
                            {
                                mobs_per_fight[a] = 2 + 2 * ((float)a / 100);
                            }
                            if (a >= 70)
                            {
                                mobs_per_fight[a] += 1.25f;
                            }
                            if (a >= 81)
                            {
                                mobs_per_fight[a] = 4;
                            }
                            // rounds_per_fight starts near 1.03 at level 1 and climbs 0.03 per
                            // level, plus 4 from level 81 (added further down); level 50 gives
                            // about 2.5 and level 100 gives 8.
                            rounds_per_fight[a] = 1 + 3 * ((float)a / 100);

                            // pc_life_attacks falls 0.04 per level from 6, loses a further 0.05
                            // from level 106, and never goes under 0.2; level 100 gives 2.0, level
                            // 106 about 1.71, and the 0.2 floor takes over from level 144.
                            pc_life_attacks[a] = 6 - 4 * ((float)a / 100);
                            if (a >= 106)
                            {
                                pc_life_attacks[a] -= .05f;
                            }
                            if (pc_life_attacks[a] < .2f)
                            {
                                pc_life_attacks[a] = .2f;
                            }

                            if (a >= 81)
                            {
                                rounds_per_fight[a] += 4;
                            }
                        }

                        // mob stats
                        e = (4 + 60 * ((float)a / 35));
                        // e grows by 60 every 35 levels from 4 and g by 0.04 per level from 3;
                        // their product is the per-level mob value feeding entry 8 (exp in the
                        // index list below) and mobs_per_lv.
                        g = (3 + 4 * ((float)a / 100));

                        // Entry 8 is a * e * g truncated, then reduced by 6a; at level 10, e is
                        // about 21.14 and g about 3.4, so about 718.86 truncates to 718 and 718 -
                        // 60 gives 658. With no class term, all eight slots get the same value.
                        level_up[b, a, 8] = (int)(a * (e * g));

                        // b never exceeds 7 in this loop, so the 6a reduction applies to every
                        // slot.
                        if (b <= 7)
                        {
                            level_up[b, a, 8] -= (a + a) * 3;
                        }

                        if (b == 0)
                        {
                            // mobs_per_lv keeps the untruncated e * g (about 71.89 at level 10),
                            // and gold_per_lv is 10a², e.g. 1000 at level 10.
                            mobs_per_lv[a] = (e * g);
                            gold_per_lv[a] = (a * (10 * a));
                        }
                    }
                }
            }

            // classes
            // class stat mod order
            // cls[].mod[]
            // dmg, def, str, spd, vit, foc, spirit, level, exp, hp, mana, count
            // 0    1    2    3    4    5    6        7      8    9   10    11
            // level_up[class #][level][stat #]
            // 0 dmg, 1 def, 2 str, 3 spd, 4 vit, 5 foc, 6 spir, 7 lv, 8 exp, 9 hp, 10 mana

            // level_value[cls #][level][stat #]
            // 0 weap, 1 armr, 2 tot, 3 offnd, 4 skill, 5 totOff, 6 hp, 7 mana

            // Warrior
            b = 0;
            // Each class loop writes the same mod values on every pass and works from local
            // copies: i vit, m spirit, n focus, k strength, l speed, e and g the factors for
            // level_value entries 0 and 1, p hp and q mana per level. Only level_up entries 2 to
            // 6, 9 and 10 are replaced, so entries 7 and 8 from the loop above survive.
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 5.2f;
                m = cls[b].mod[6] = 0;
                n = cls[b].mod[5] = 0;

                k = cls[b].mod[2] = 2.3f;
                l = cls[b].mod[3] = 1.5f;

                e = cls[b].mod[0] = 1.0f;
                g = cls[b].mod[11] = 1.0f;

                p = cls[b].mod[9] = 11;
                // Level 1 uses a larger hp step than cls[b].mod[9], which stays 11; a Warrior gets
                // 19 hp at level 1, then 22 at level 2 and 11 more per level after.
                if (a == 1)
                {
                    p = 19;
                }

                q = cls[b].mod[10] = 0;

                // The +15 is added at every level including 0, so Warrior vitality starts at 15,
                // is 20 at level 1 and 25 at level 2.
                level_up[b, a, 4] = (int)(a * i) + 15;
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                // The casts truncate, so Warrior strength at level 3 is (int)6.9 = 6, while
                // level_value below uses the untruncated a * k.
                level_up[b, a, 2] = (int)(a * k);
                level_up[b, a, 3] = (int)(a * l);

                level_up[b, a, 9] = (int)(a * p);
                level_up[b, a, 10] = (int)(a * q);

                // level_value entries 0 and 1 grow linearly with the e and g factors, and entry 2
                // is their sum.
                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                // r = 50 sets the scale: entry 3 multiplies the total by 1 + a*k/50, entry 4 is
                // a*l/50, and entry 5 multiplies entry 3 by 1 + entry 4. For a Warrior at level
                // 10: total 20, entry 3 about 20 * 1.46 = 29.2, entry 4 0.3, entry 5 about 29.2 *
                // 1.3 = 37.96.
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                // The hp and mana values take the integer level_up hp and mana and scale them by 1
                // + a*vit/50 and 1 + a*spirit/50; Warrior level 10 gives about 110 * (1 + 52/50) =
                // 224.4 hp, and mana stays 0 since q is 0.
                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));

            }

            // Thief
            b = 2;
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 3.0f;
                m = cls[b].mod[6] = 0;
                n = cls[b].mod[5] = 0;

                k = cls[b].mod[2] = 1.0f;
                l = cls[b].mod[3] = 5.0f;

                e = cls[b].mod[0] = 1.0f;
                g = cls[b].mod[11] = 1.0f;

                p = cls[b].mod[9] = 11;
                if (a == 1)
                {
                    p = 15;
                }

                q = cls[b].mod[10] = 0;

                // Thief adds 5 to vitality and takes 2 from hp at every level, so level 0 holds
                // vitality 5 and hp -2, and level 1 hp is 15 - 2 = 13.
                level_up[b, a, 4] = (int)(a * i) + 5;
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                level_up[b, a, 2] = (int)(a * k);
                // A speed factor of 5 makes level_value entry 4 equal a/10; at level 10, entry 3
                // is 20 * 1.2 = 24 and entry 5 is 24 * 2 = 48.
                level_up[b, a, 3] = (int)(a * l);

                level_up[b, a, 9] = (int)(a * p) - 2;
                level_up[b, a, 10] = (int)(a * q);

                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));

            }

            // Archer
            b = 6;
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 2.7f;
                m = cls[b].mod[6] = 0;
                n = cls[b].mod[5] = 0;

                k = cls[b].mod[2] = 2.0f;
                l = cls[b].mod[3] = 3.8f;

                e = cls[b].mod[0] = 1.0f;
                // g is 0, so the Archer armor entry is 0 and entry 2 is the weapon entry alone; at
                // level 10 that is 10, entry 3 is 10 * 1.4 = 14 and entry 5 about 14 * 1.76 =
                // 24.64.
                g = cls[b].mod[11] = 0.0f;

                p = cls[b].mod[9] = 11;
                if (a == 1)
                {
                    p = 14;
                }

                q = cls[b].mod[10] = 0;

                level_up[b, a, 4] = (int)(a * i) + 5;
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                level_up[b, a, 2] = (int)(a * k);
                level_up[b, a, 3] = (int)(a * l);

                // At level 10 Archer hp is 110 - 2 = 108 and vitality is 27 + 5 = 32.
                level_up[b, a, 9] = (int)(a * p) - 2;
                level_up[b, a, 10] = (int)(a * q);

                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));
            }

            // Juggernaut
            b = 3;
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 3.2f;
                m = cls[b].mod[6] = 0;
                n = cls[b].mod[5] = 0;

                k = cls[b].mod[2] = 5.3f;
                l = cls[b].mod[3] = 1.0f;

                // A weapon factor of 2 with no armor makes entry 2 equal 2a; with strength 5.3,
                // level 10 gives entry 3 about 20 * 2.06 = 41.2 and entry 5 about 41.2 * 1.2 =
                // 49.44.
                e = cls[b].mod[0] = 2.0f;
                g = cls[b].mod[11] = 0.0f;

                p = cls[b].mod[9] = 11;
                if (a == 1)
                {
                    p = 15;
                }

                q = cls[b].mod[10] = 0;

                level_up[b, a, 4] = (int)(a * i) + 5;
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                level_up[b, a, 2] = (int)(a * k);
                level_up[b, a, 3] = (int)(a * l);

                // hp is 1 below a * p, so level 1 gives 14 and level 10 gives 109.
                level_up[b, a, 9] = (int)(a * p) - 1;
                level_up[b, a, 10] = (int)(a * q);

                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));
            }

            // Cleric
            b = 4;
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 2.5f;
                m = cls[b].mod[6] = 3.5f;
                n = cls[b].mod[5] = 3.0f;

                k = cls[b].mod[2] = 0.5f;
                l = cls[b].mod[3] = 0.5f;

                e = cls[b].mod[0] = 2.0f;
                g = cls[b].mod[11] = 0.0f;

                p = cls[b].mod[9] = 11;
                if (a == 1)
                {
                    p = 13;
                }

                // Cleric is the first class in these loops with a mana step, 5 per level, and a
                // spirit factor; level 10 gives mana 50 and level_value entry 7 = 50 * (1 + 35/50)
                // = 85.
                q = cls[b].mod[10] = 5;

                // Cleric vitality has no base offset, so level 0 holds 0; hp is 4 below a * p,
                // giving 9 at level 1 and 106 at level 10.
                level_up[b, a, 4] = (int)(a * i);
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                level_up[b, a, 2] = (int)(a * k);
                level_up[b, a, 3] = (int)(a * l);

                level_up[b, a, 9] = (int)(a * p) - 4;
                level_up[b, a, 10] = (int)(a * q);

                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));
            }

            // Sorcerer
            b = 5;
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 2.25f;
                m = cls[b].mod[6] = 4.25f;
                n = cls[b].mod[5] = 3.0f;

                k = cls[b].mod[2] = 0.25f;
                l = cls[b].mod[3] = 0.5f;

                e = cls[b].mod[0] = 2.0f;
                g = cls[b].mod[11] = 0.0f;

                p = cls[b].mod[9] = 11;
                if (a == 1)
                {
                    // With the -5 below, Sorcerer hp is 7 at level 1 and 105 at level 10.
                    p = 12;
                }

                q = cls[b].mod[10] = 5;

                level_up[b, a, 4] = (int)(a * i);
                // Spirit truncates per level, e.g. (int)42.5 = 42 at level 10, while the mana
                // value uses the exact product: 50 * (1 + 42.5/50) = 92.5.
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                level_up[b, a, 2] = (int)(a * k);
                level_up[b, a, 3] = (int)(a * l);

                level_up[b, a, 9] = (int)(a * p) - 5;
                level_up[b, a, 10] = (int)(a * q);

                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));
            }

            // Templar
            b = 1;
            a = 0;
            for (; a < levels; a++)
            {
                i = cls[b].mod[4] = 4.5f;
                m = cls[b].mod[6] = 2;
                // Templar focus truncates per level: 1 at level 1, 2 at level 2 and 3 at level 3.
                n = cls[b].mod[5] = 1.3f;

                k = cls[b].mod[2] = 1.2f;
                l = cls[b].mod[3] = 1.5f;

                e = cls[b].mod[0] = 1.0f;
                g = cls[b].mod[11] = 1.0f;

                p = cls[b].mod[9] = 11;
                if (a == 1)
                {
                    p = 17;
                }

                q = cls[b].mod[10] = 5;

                level_up[b, a, 4] = (int)(a * i) + 5;
                level_up[b, a, 6] = (int)(a * m);
                level_up[b, a, 5] = (int)(a * n);

                level_up[b, a, 2] = (int)(a * k);
                level_up[b, a, 3] = (int)(a * l);

                level_up[b, a, 9] = (int)(a * p);
                level_up[b, a, 10] = (int)(a * q);

                level_value[b, a, 0] = a * e;
                level_value[b, a, 1] = a * g;

                level_value[b, a, 2] = level_value[b, a, 0] + level_value[b, a, 1];

                r = 50;
                level_value[b, a, 3] = level_value[b, a, 2] + level_value[b, a, 2] * ((a * k) / r);

                level_value[b, a, 4] = ((a * l) / r);
                level_value[b, a, 5] = level_value[b, a, 3] + level_value[b, a, 3] * level_value[b, a, 4];

                level_value[b, a, 6] = level_up[b, a, 9] + (level_up[b, a, 9] * ((a * i) / r));
                level_value[b, a, 7] = level_up[b, a, 10] + (level_up[b, a, 10] * ((a * m) / r));
            }

            // dBlocks
            // #1
            a = 0;
            // Each dblock entry sits on a 20-unit grid at x = 20 * (a % 10) and y = 20 * (a / 10),
            // so groups #1 to #4 are rows 0 to 3; indexes 17 to 19 and 30 are not set here.
            dblock[a].active = 1;
            dblock[a].pass = 15;
            dblock[a].x = 0;
            dblock[a].y = 0;

            a = 1;
            dblock[a].active = 1;
            dblock[a].pass = 15;
            dblock[a].x = 20;
            dblock[a].y = 0;

            a = 2;
            dblock[a].active = 1;
            dblock[a].pass = 12;
            dblock[a].x = 40;
            dblock[a].y = 0;

            a = 3;
            dblock[a].active = 1;
            dblock[a].pass = 9;
            dblock[a].x = 60;
            dblock[a].y = 0;

            a = 4;
            dblock[a].active = 1;
            dblock[a].pass = 6;
            dblock[a].x = 80;
            dblock[a].y = 0;

            a = 5;
            dblock[a].active = 1;
            dblock[a].pass = 3;
            dblock[a].x = 100;
            dblock[a].y = 0;

            a = 6;
            dblock[a].active = 1;
            dblock[a].pass = 14;
            dblock[a].x = 120;
            dblock[a].y = 0;

            a = 7;
            dblock[a].active = 1;
            dblock[a].pass = 11;
            dblock[a].x = 140;
            dblock[a].y = 0;

            a = 8;
            dblock[a].active = 1;
            dblock[a].pass = 13;
            dblock[a].x = 160;
            dblock[a].y = 0;

            a = 9;
            dblock[a].active = 1;
            dblock[a].pass = 7;
            dblock[a].x = 180;
            dblock[a].y = 0;

            // #2
            a = 10;
            dblock[a].active = 1;
            // pass values stay within 0 to 15; rows #1 and #2 together use every value in that
            // range, with 15 used twice.
            dblock[a].pass = 0;
            dblock[a].x = 0;
            dblock[a].y = 20;

            a = 11;
            dblock[a].active = 1;
            dblock[a].pass = 10;
            dblock[a].x = 20;
            dblock[a].y = 20;

            a = 12;
            dblock[a].active = 1;
            dblock[a].pass = 5;
            dblock[a].x = 40;
            dblock[a].y = 20;

            a = 13;
            dblock[a].active = 1;
            dblock[a].pass = 4;
            dblock[a].x = 60;
            dblock[a].y = 20;

            a = 14;
            dblock[a].active = 1;
            dblock[a].pass = 1;
            dblock[a].x = 80;
            dblock[a].y = 20;

            a = 15;
            dblock[a].active = 1;
            dblock[a].pass = 2;
            dblock[a].x = 100;
            dblock[a].y = 20;

            a = 16;
            dblock[a].active = 1;
            dblock[a].pass = 8;
            dblock[a].x = 120;
            dblock[a].y = 20;

            // #3
            a = 20;
            // Row #3 repeats row #1's pass values in the same order, and row #4 repeats row #2's
            // from its second column on.
            dblock[a].active = 1;
            dblock[a].pass = 15;
            dblock[a].x = 0;
            dblock[a].y = 40;

            a = 21;
            dblock[a].active = 1;
            dblock[a].pass = 15;
            dblock[a].x = 20;
            dblock[a].y = 40;

            a = 22;
            dblock[a].active = 1;
            dblock[a].pass = 12;
            dblock[a].x = 40;
            dblock[a].y = 40;

            a = 23;
            dblock[a].active = 1;
            dblock[a].pass = 9;
            dblock[a].x = 60;
            dblock[a].y = 40;

            a = 24;
            dblock[a].active = 1;
            dblock[a].pass = 6;
            dblock[a].x = 80;
            dblock[a].y = 40;

            a = 25;
            dblock[a].active = 1;
            dblock[a].pass = 3;
            dblock[a].x = 100;
            dblock[a].y = 40;

            a = 26;
            dblock[a].active = 1;
            dblock[a].pass = 14;
            dblock[a].x = 120;
            dblock[a].y = 40;

            a = 27;
            dblock[a].active = 1;
            dblock[a].pass = 11;
            dblock[a].x = 140;
            dblock[a].y = 40;

            a = 28;
            dblock[a].active = 1;
            dblock[a].pass = 13;
            dblock[a].x = 160;
            dblock[a].y = 40;

            a = 29;
            dblock[a].active = 1;
            dblock[a].pass = 7;
            dblock[a].x = 180;
            dblock[a].y = 40;

            // #4
            a = 31;
            dblock[a].active = 1;
            dblock[a].pass = 10;
            dblock[a].x = 20;
            dblock[a].y = 60;

            a = 32;
            dblock[a].active = 1;
            dblock[a].pass = 5;
            dblock[a].x = 40;
            dblock[a].y = 60;

            a = 33;
            dblock[a].active = 1;
            dblock[a].pass = 4;
            dblock[a].x = 60;
            dblock[a].y = 60;

            a = 34;
            dblock[a].active = 1;
            dblock[a].pass = 1;
            dblock[a].x = 80;
            dblock[a].y = 60;

            a = 35;
            dblock[a].active = 1;
            dblock[a].pass = 2;
            dblock[a].x = 100;
            dblock[a].y = 60;

            a = 36;
            dblock[a].active = 1;
            dblock[a].pass = 8;
            dblock[a].x = 120;
            dblock[a].y = 60;
        }

        public void create_mob_tile(int i, int t_num, int t, Color col, Vector2 t_loc)
        {
            int a, b, c;
            float e = 1.0f;

            // e is 1.0, so each channel is copied unchanged; only the R, G and B channels of col
            // are read.
            a = (int)(col.R * e);
            b = (int)(col.G * e);
            c = (int)(col.B * e);

            // Tiles after the first store t_loc as an offset from the rect position of tile 0's
            // tile, so tile 0 must be set first; a tile 0 rect at (32, 64) turns a t_loc of (40,
            // 70) into (8, 6). t_loc is a Vector2 struct, so the caller's value is unchanged.
            if (t_num > 0)
            {
                t_loc.X -= tile[mob[i].tile[0]].rect.X;
                t_loc.Y -= tile[mob[i].tile[0]].rect.Y;
            }

            // t_num must be below the count given to add_mob_tiles, which allocated these arrays.
            mob[i].tile[t_num] = t;
            mob[i].tile_col[t_num] = new Color(a, b, c);
            mob[i].tile_loc[t_num] = t_loc;

            // width and height end as the largest tile rect width and height seen, independent of
            // the stored offsets.
            if (mob[i].width < tile[t].rect.Width)
            {
                mob[i].width = tile[t].rect.Width;
            }

            if (mob[i].height < tile[t].rect.Height)
            {
                mob[i].height = tile[t].rect.Height;
            }
        }

        public void add_mob_tiles(int i, int num)
        {
            int a;

            // Must run before create_mob_tile for mob i: it replaces all three arrays, dropping
            // any earlier tile data, and sets tiles to num.
            mob[i].tiles = num;
            mob[i].tile_col = new Color[num];
            mob[i].tile_loc = new Vector2[num];
            mob[i].tile = new int[num];

            // Resetting the size to 0 lets create_mob_tile grow it to the largest tile's rect.
            mob[i].width = mob[i].height = 0;

            // Colours start as white, while tile ids and locations keep the array defaults of 0
            // and (0, 0).
            for (a = 0; a < num; a++)
            {
                mob[i].tile_col[a] = Color.White;
            }
        }
    }
}
