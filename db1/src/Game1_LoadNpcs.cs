using Microsoft.Xna.Framework;

namespace db1
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Gives every npc its waypoint array, then places the npcs; load_npcs_2 holds 2601 on.
        /// Below 2601 only what a new game needs: two overworld entrances, the services of
        /// Larkwood (zone 2), its cellar (zone 3) and one quest. Every placed npc (zone above 0)
        /// is then made active at its first waypoint.
        /// </summary>
        public void load_npcs()
        {
            for (int i = 0; i < npcs; i++)
            {
                npc[i].way = new way_struct[1];
            }
            int n;
            // Overworld entrances, one step north of the point the town's edge exit leads to.
            n = 400;
            npc[n].zone = 1;
            npc[n].way[0].x = 54;
            npc[n].way[0].y = 46;
            npc[n].type = 5;
            npc[n].t1 = 1670;
            npc[n].to_zone = 2;
            npc[n].to_zone_x = 24;
            npc[n].to_zone_y = 43;
            n = 401;
            npc[n].zone = 1;
            npc[n].way[0].x = 118;
            npc[n].way[0].y = 258;
            npc[n].type = 5;
            npc[n].t1 = 1670;
            npc[n].to_zone = 47;
            npc[n].to_zone_x = 11;
            npc[n].to_zone_y = 12;
            // Larkwood: inn, general store, armory, gem merchant, book merchant.
            n = 402;
            set_npc(n, 2, 20, 38, 0, "Welcome to the Larkwood Inn! Rest here, save your journey or change your party.", 1, 2, 2);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc[n].shop = 2;
            npc[n].gold = 10;
            n = 403;
            set_npc(n, 2, 22, 38, 0, "Potions, herbs and trinkets for the road!", 0, 3, 3);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc_stock(n, 3, 1, 5);
            n = 404;
            set_npc(n, 2, 26, 38, 0, "Weapons and armor for any adventurer.", 1, 4, 4);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc_stock(n, 8, 1, 5);
            n = 405;
            set_npc(n, 2, 28, 38, 0, "I trade only for gems, friend. The sparkling green ones will do.", 0, 5, 5);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc[n].shop = 1;
            npc[n].gem_shop = 1;
            npc[n].inv_item = new int[88];
            npc[n].inv_num = new int[88];
            npc[n].inv_item[0] = 5261;
            npc[n].inv_num[0] = 1;
            npc[n].inv_item[1] = 5262;
            npc[n].inv_num[1] = 1;
            npc[n].inv_item[2] = 295;
            npc[n].inv_num[2] = 1;
            n = 416;
            set_npc(n, 2, 18, 38, 0, "Tomes, creeds and writs: the spells of every calling, bound for study.", 1, 10, 5);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc_stock(n, 7, 1, 5);
            // The arena keeper has to be 1830: check_trigger reopens open_shop(1830) after a round.
            n = 1830;
            set_npc(n, 2, 20, 34, 0, "Welcome to the arena! Beat round after round of challengers for a prize.", 1, 6, 6);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc[n].shop = 4;
            n = 406;
            set_npc(n, 2, 28, 34, 0, "Close your eyes, and I will let you relive the battles you remember.", 0, 7, 2);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc[n].shop = 5;
            // The Elder gives quest 1; his wife gives the key to the cellar door, and the stairs
            // behind it lead down to zone 3.
            n = 407;
            set_npc(n, 2, 24, 34, 0, "I dropped my old bracelet somewhere in my cellar, and my knees won't take those stairs any more.|My wife keeps the cellar key. Would you bring the bracelet back to me?", 1, 8, 3);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc[n].dialogue_used = "Thank you again for finding my bracelet!";
            n = 408;
            set_npc(n, 2, 22, 34, 0, "The cellar key? Here, take it. Mind the dust down there!", 0, 9, 4);
            npc[n].type = 1;
            npc[n].solid = 1;
            npc[n].dialogue_used = "Did you find his bracelet yet?";
            npc[n].inv_item = new int[88];
            npc[n].inv_num = new int[88];
            npc[n].inv_item[0] = 31;
            npc[n].inv_num[0] = 1;
            n = 409;
            npc[n].zone = 2;
            npc[n].way[0].x = 24;
            npc[n].way[0].y = 30;
            npc[n].type = 2;
            npc[n].solid = 1;
            npc[n].t1 = 4606;
            npc[n].t2 = 4607;
            npc[n].locked = 31;
            n = 410;
            npc[n].zone = 2;
            npc[n].way[0].x = 24;
            npc[n].way[0].y = 29;
            npc[n].type = 5;
            npc[n].t1 = 1668;
            npc[n].to_zone = 3;
            npc[n].to_zone_x = 24;
            npc[n].to_zone_y = 25;
            // A crate to break and a chest of gems and gold.
            n = 411;
            npc_chest(n, 2, 18, 30, 27, 0, 4);
            npc[n].inv_num[0] = 2;
            npc[n].solid = 1;
            n = 412;
            npc_chest(n, 2, 30, 30, 4099, 50, 3);
            npc[n].inv_num[0] = 5;
            npc[n].solid = 1;
            // The portal to Dragonreach (101), whose own npcs lead on to Thundraka, the forge, the
            // dreams and back to the overworld.
            n = 413;
            npc[n].zone = 2;
            npc[n].way[0].x = 30;
            npc[n].way[0].y = 26;
            npc[n].type = 5;
            npc[n].t1 = 1672;
            npc[n].to_zone = 101;
            npc[n].to_zone_x = 24;
            npc[n].to_zone_y = 23;
            // Larkwood Basement: the stairs back up and the chest with the bracelet.
            n = 414;
            npc[n].zone = 3;
            npc[n].way[0].x = 24;
            npc[n].way[0].y = 24;
            npc[n].type = 5;
            npc[n].t1 = 1667;
            npc[n].to_zone = 2;
            npc[n].to_zone_x = 25;
            npc[n].to_zone_y = 29;
            n = 415;
            npc_chest(n, 3, 24, 20, 14, 0, 3);
            npc[n].solid = 1;
            // Quest 1: bring the Elder (407) the bracelet (item 14) from the cellar chest (415).
            n = 1;
            quest[n].active = 1;
            quest[n].npc = 407;
            quest[n].name = "The Elder's Bracelet";
            quest[n].complete = "My bracelet! Thank you, friends. Please take these for your trouble.";
            quest[n].level = 2;
            quest[n].exp = 40;
            quest[n].coins = 100;
            quest[n].reward_item = new int[10];
            quest[n].reward_num = new int[10];
            quest[n].collect_item = new int[10];
            quest[n].collect_num = new int[10];
            quest[n].reward_item[0] = 27;
            quest[n].reward_num[0] = 3;
            quest[n].collect_item[0] = 14;
            quest[n].collect_num[0] = 1;
            load_npcs_2();
            // A new game starts every npc unused; placed ones show day and night, can be talked
            // to from all four sides unless dir says otherwise, and stand at their first waypoint.
            for (n = 0; n < npcs; n++)
            {
                npc[n].state = 0;
                if (npc[n].zone > 0)
                {
                    npc[n].active = 1;
                    npc[n].day_on = 1;
                    npc[n].night_on = 1;
                    if (npc[n].dir == 0) npc[n].dir = 15;
                    // An unset type is a person, as the npc file reader makes it.
                    if (npc[n].type == 0) npc[n].type = 1;
                    set_npc(n, npc[n].way[0].x, npc[n].way[0].y);
                }
            }
            // The lit twins of the scarecrow lanterns show only once check_trigger lights them.
            for (n = 1846; n <= 1856; n += 2) npc[n].state = NPC_STATE_OFF;
        }

        /// <summary>
        /// Gives every mob group its spawn lists, makes the monsters (gen_mob, then the display
        /// fields, buffs and drops), and the groups: areas for random encounters, and fixed
        /// groups for the fights started by number.
        /// </summary>
        public void load_mobs()
        {
            int i;
            for (i = 0; i < mobgroup.Length; i++)
            {
                mobgroup[i].mob_active = new int[10];
                mobgroup[i].mob_chance = new int[10];
            }

            // Slots prepare_arena rebuilds for the arena (111-115) and the tower (116-118); it
            // writes their buffs before it regenerates them.
            for (i = 111; i <= 118; i++) gen_mob(i, 1, 0, 1, 0);

            // Monsters: gen_mob(id, level, class, mod, 0); mod above 2 keeps a boss out of
            // gen_group and makes it a boss for prepare_arena. buff_when: 0 cast at the start,
            // -6 on itself, -7 heals an injured ally, above 0 a percent chance each round.
            i = 2; mob[i].name = "Yellow Slime"; mob[i].type_name = "Slime"; gen_mob(i, 1, 0, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6380, Color.Yellow, new Vector2(0, 0));
            mob[i].drop[0] = 273; mob[i].drop_chance[0] = 25;
            i = 5; mob[i].name = "Grey Wolf"; mob[i].type_name = "Wolf"; gen_mob(i, 1, 2, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6399, Color.Gray, new Vector2(0, 0));
            mob[i].buff[0] = 24; mob[i].buff_when[0] = -6;
            i = 3; mob[i].name = "Fiendling"; mob[i].type_name = "Fiend"; gen_mob(i, 2, 1, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6436, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 700; mob[i].buff_when[0] = 25;
            i = 4; mob[i].name = "Toxic Jelly"; mob[i].type_name = "Jelly"; gen_mob(i, 2, 3, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6358, Color.LimeGreen, new Vector2(0, 0));
            mob[i].proc = 18;
            i = 7; mob[i].name = "Demon Bat"; mob[i].type_name = "Bat"; gen_mob(i, 3, 2, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6401, Color.White, new Vector2(0, 0));
            mob[i].rise = 24;
            i = 11; mob[i].name = "Goblinoid"; mob[i].type_name = "Goblin"; gen_mob(i, 4, 0, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6389, Color.White, new Vector2(0, 0));
            mob[i].drop[0] = 274; mob[i].drop_chance[0] = 15;
            i = 13; mob[i].name = "Bugoon"; mob[i].type_name = "Bugoon"; gen_mob(i, 5, 3, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6365, Color.White, new Vector2(0, 0));
            i = 16; mob[i].name = "Venomous Fiend"; mob[i].type_name = "Fiend"; gen_mob(i, 6, 1, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6455, Color.White, new Vector2(0, 0));
            mob[i].proc = 18;
            i = 17; mob[i].name = "Werewolf"; mob[i].type_name = "Wolf"; gen_mob(i, 8, 0, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6467, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 24; mob[i].buff_when[0] = -6;
            i = 19; mob[i].name = "Wizard"; mob[i].type_name = "Wizard"; gen_mob(i, 10, 5, 1, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6463, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 701; mob[i].buff_when[0] = 30;
            // Bosses. 10 is the wisp of the Cave of the Wisp, 22 the mines guardian (auto_zone
            // regenerates it for each mine), 238 Virulen, 247-251 the bosses of the dream zones
            // (npc tile_monster 247-251; their deaths are triggers in Game1_Triggers.cs). Only a member
            // wearing dragon_item can bring 251 below 1 hp.
            i = 10; mob[i].name = "Wisp"; mob[i].type_name = "Wisp"; gen_mob(i, 5, 1, 3, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6428, Color.LightBlue, new Vector2(0, 0));
            mob[i].buff[0] = 25; mob[i].buff[1] = 702; mob[i].buff_when[1] = 20;
            mob[i].drop[0] = 275; mob[i].drop_chance[0] = 100;
            i = 22; mob[i].name = "Mine Guardian"; mob[i].type_name = "Guardian"; gen_mob(i, 1, 3, 3, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6471, Color.White, new Vector2(0, 0));
            i = 238; mob[i].name = "Virulen"; mob[i].type_name = "Demon"; gen_mob(i, 95, 5, 8, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6485, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 31; mob[i].buff_when[0] = 30;
            i = 247; mob[i].name = "Wisp of Larkwood"; mob[i].type_name = "Wisp"; gen_mob(i, 102, 1, 8, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6429, Color.LightBlue, new Vector2(0, 0));
            mob[i].buff[0] = 25; mob[i].buff[1] = 702; mob[i].buff_when[1] = 20;
            i = 248; mob[i].name = "Lyx"; mob[i].type_name = "Wizard"; gen_mob(i, 104, 5, 8, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6482, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 29; mob[i].buff_when[0] = 30;
            i = 249; mob[i].name = "Zul"; mob[i].type_name = "Seer"; gen_mob(i, 107, 4, 8, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6474, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 30; mob[i].buff_when[0] = 30; mob[i].buff[1] = 2459; mob[i].buff_when[1] = -7;
            i = 250; mob[i].name = "Ogrish"; mob[i].type_name = "Ogre"; gen_mob(i, 110, 3, 9, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6466, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 28; mob[i].buff_when[0] = 30;
            i = 251; mob[i].name = "Bazul"; mob[i].type_name = "Dragonlord"; gen_mob(i, 112, 0, 10, 0);
            add_mob_tiles(i, 1); create_mob_tile(i, 0, 6517, Color.White, new Vector2(0, 0));
            mob[i].buff[0] = 27; mob[i].buff[1] = 26; mob[i].buff_when[1] = 30;
            // Every named monster is a template for the arena and gen_group.
            for (i = 0; i < 300; i++)
            {
                if (mob[i].name != null) mob[i].active = 1;
            }

            // Random encounters: get_mob_group takes the highest group whose box holds the
            // step, so the smaller boxes come later. Zone 1 is the overworld; the party starts
            // at 53,53 next to Larkwood (54,47) and Flinton (6,42). Dungeons 52-77 copy the
            // zone 1 group at their exit into 128 (create_zone_group).
            i = 1; mobgroup[i].zone = 1; mobgroup[i].x1 = 0; mobgroup[i].y1 = 0; mobgroup[i].x2 = 299; mobgroup[i].y2 = 299; gen_group(i, 7);
            i = 2; mobgroup[i].zone = 1; mobgroup[i].x1 = 0; mobgroup[i].y1 = 0; mobgroup[i].x2 = 99; mobgroup[i].y2 = 99; gen_group(i, 2);
            i = 3; mobgroup[i].zone = 1; mobgroup[i].x1 = 35; mobgroup[i].y1 = 35; mobgroup[i].x2 = 70; mobgroup[i].y2 = 70; gen_group(i, 1);
            i = 4; mobgroup[i].zone = 5; mobgroup[i].x1 = 0; mobgroup[i].y1 = 0; mobgroup[i].x2 = 99; mobgroup[i].y2 = 99; gen_group(i, 4);
            // Larkwood Mines: auto_zone fills group 100 and load_zone sets its far corner.
            i = 100; mobgroup[i].zone = 16; mobgroup[i].x1 = 0; mobgroup[i].y1 = 0;

            // Fixed groups for fights started by number (npc start_fight, and 134 for npc
            // 2444). A chance of 101 always appears; 102 always appears and is the boss.
            i = 101; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 22; mobgroup[i].mob_chance[0] = 102;
            i = 102; mobgroup[i].mob_num = 3; mobgroup[i].mob_active[0] = 7; mobgroup[i].mob_chance[0] = 101; mobgroup[i].mob_active[1] = 10; mobgroup[i].mob_chance[1] = 102; mobgroup[i].mob_active[2] = 7; mobgroup[i].mob_chance[2] = 101;
            i = 134; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 238; mobgroup[i].mob_chance[0] = 102;
            // 161-165: the dream bosses of npcs 2712, 2635, 2660, 2683 and 2741 (the last boss).
            i = 161; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 247; mobgroup[i].mob_chance[0] = 102;
            i = 162; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 248; mobgroup[i].mob_chance[0] = 102;
            i = 163; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 249; mobgroup[i].mob_chance[0] = 102;
            i = 164; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 250; mobgroup[i].mob_chance[0] = 102;
            i = 165; mobgroup[i].mob_num = 1; mobgroup[i].mob_active[0] = 251; mobgroup[i].mob_chance[0] = 102;
            // 84 (arena, tower floors) and 166 (tower boss) are filled by prepare_arena, 100 by
            // auto_zone and 128 by create_zone_group.
        }

        /// <summary>
        /// Gives every effect its stat and class arrays, then makes the effects the game names:
        /// class spells for the book ranges of create_tomes, item effects, class and weapon procs,
        /// resting, and the effects monsters, the arena and the mines guardian use.
        /// </summary>
        public void load_effects()
        {
            int i, e, k, s;
            for (i = 0; i < effects; i++)
            {
                effect[i].stat = new int[12];
                effect[i].cls = new int[7];
                // A running buff tints its bearer with col; white leaves the sprite as drawn.
                effect[i].col = Color.White;
            }

            // Class spells. cls marks the class whose books teach it; gen_spell sets level, type,
            // target, power and mana cost. Types: 1 hit, 2 heal, 3 heal over time, 7 damage
            // shield, 8 armor, 10 hit and wound, 11 strength, 13 spirit and mana, 14 focus,
            // 15 sleep, 16 hit all. Targets: 1 one enemy, 2 all enemies, 3 the party, -1 self,
            // -2 one party member.
            // Cleric (Writ: books, 500-549, 1500-1600, 1600-1699, 2456-2461).
            e = 500; effect[e].name = "Heal"; effect[e].cls[4] = 1; gen_spell(e, 1, 2, -2);
            e = 501; effect[e].name = "Renew"; effect[e].cls[4] = 1; gen_spell(e, 2, 3, -2);
            e = 502; effect[e].name = "Cure Wounds"; effect[e].cls[4] = 1; gen_spell(e, 3, 2, -2); effect[e].cure = 1;
            e = 503; effect[e].name = "Prayer of Healing"; effect[e].cls[4] = 1; gen_spell(e, 1, 2, 3);
            e = 504; effect[e].name = "Shield of Faith"; effect[e].cls[4] = 1; gen_spell(e, 5, 8, -2);
            e = 509; effect[e].name = "Blessed Light"; effect[e].cls[4] = 1; gen_spell(e, 16, 3, -2);
            e = 510; effect[e].name = "Resurrection"; effect[e].cls[4] = 1; gen_spell(e, 10, 0, -2); effect[e].rez = 4; effect[e].tile = TS_SPELLS + 11;
            e = 517; effect[e].name = "Greater Heal"; effect[e].cls[4] = 1; gen_spell(e, 25, 2, -2);
            e = 528; effect[e].name = "Sanctuary"; effect[e].cls[4] = 1; gen_spell(e, 36, 8, 3);
            e = 533; effect[e].name = "Holy Fire"; effect[e].cls[4] = 1; gen_spell(e, 52, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 534; effect[e].name = "Prismatic Ward"; effect[e].cls[4] = 1; gen_spell(e, 57, 7, -2);
            e = 545; effect[e].name = "Divine Light"; effect[e].cls[4] = 1; gen_spell(e, 48, 2, 3);
            e = 1500; effect[e].name = "Heal II"; effect[e].cls[4] = 1; gen_spell(e, 20, 2, -2);
            e = 1601; effect[e].name = "Heal III"; effect[e].cls[4] = 1; gen_spell(e, 45, 2, -2);
            e = 2456; effect[e].name = "Ruin"; effect[e].cls[4] = 1; gen_spell(e, 101, 1, 1);
            e = 2457; effect[e].name = "Ruin II"; effect[e].cls[4] = 1; gen_spell(e, 106, 1, 1);
            e = 2458; effect[e].name = "Ruin III"; effect[e].cls[4] = 1; gen_spell(e, 111, 1, 1);
            e = 2459; effect[e].name = "Salvation"; effect[e].cls[4] = 1; gen_spell(e, 103, 2, 3);
            e = 2460; effect[e].name = "Salvation II"; effect[e].cls[4] = 1; gen_spell(e, 108, 2, 3);
            e = 2461; effect[e].name = "Salvation III"; effect[e].cls[4] = 1; gen_spell(e, 113, 2, 3);
            // Sorcerer (Tome: books, 700-749, 1700-1800, 1800-1900, 2450-2455).
            e = 700; effect[e].name = "Firebolt"; effect[e].cls[5] = 1; gen_spell(e, 1, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 701; effect[e].name = "Ice Shard"; effect[e].cls[5] = 1; gen_spell(e, 3, 1, 1); effect[e].elem_type = ELEM_WATER;
            e = 702; effect[e].name = "Slumber"; effect[e].cls[5] = 1; gen_spell(e, 3, 15, 1);
            e = 703; effect[e].name = "Fire Burst"; effect[e].cls[5] = 1; gen_spell(e, 3, 16, 2); effect[e].elem_type = ELEM_FIRE;
            e = 704; effect[e].name = "Arcane Focus"; effect[e].cls[5] = 1; gen_spell(e, 4, 14, -1);
            e = 705; effect[e].name = "Mana Spring"; effect[e].cls[5] = 1; gen_spell(e, 5, 13, 3);
            e = 708; effect[e].name = "Shadow Bolt"; effect[e].cls[5] = 1; gen_spell(e, 16, 1, 1); effect[e].elem_type = ELEM_DEATH;
            e = 715; effect[e].name = "Earthquake"; effect[e].cls[5] = 1; gen_spell(e, 25, 16, 2); effect[e].elem_type = ELEM_EARTH;
            e = 723; effect[e].name = "Chain Lightning"; effect[e].cls[5] = 1; gen_spell(e, 36, 16, 2); effect[e].elem_type = ELEM_LIGHTNING;
            e = 732; effect[e].name = "Magma Blast"; effect[e].cls[5] = 1; gen_spell(e, 52, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 734; effect[e].name = "Firestorm"; effect[e].cls[5] = 1; gen_spell(e, 48, 16, 2); effect[e].elem_type = ELEM_FIRE;
            e = 736; effect[e].name = "Solar Flare"; effect[e].cls[5] = 1; gen_spell(e, 57, 10, 1); effect[e].elem_type = ELEM_FIRE;
            e = 1700; effect[e].name = "Firebolt II"; effect[e].cls[5] = 1; gen_spell(e, 20, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 1801; effect[e].name = "Firebolt III"; effect[e].cls[5] = 1; gen_spell(e, 45, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 2450; effect[e].name = "Progenitor"; effect[e].cls[5] = 1; gen_spell(e, 101, 16, 2);
            e = 2451; effect[e].name = "Progenitor II"; effect[e].cls[5] = 1; gen_spell(e, 106, 16, 2);
            e = 2452; effect[e].name = "Progenitor III"; effect[e].cls[5] = 1; gen_spell(e, 111, 16, 2);
            e = 2453; effect[e].name = "Cataclysm"; effect[e].cls[5] = 1; gen_spell(e, 103, 1, 1);
            e = 2454; effect[e].name = "Cataclysm II"; effect[e].cls[5] = 1; gen_spell(e, 108, 1, 1);
            e = 2455; effect[e].name = "Cataclysm III"; effect[e].cls[5] = 1; gen_spell(e, 113, 1, 1);
            // Templar (Creed: books, 650-699, 750-799, 1050-1100).
            e = 650; effect[e].name = "Mend"; effect[e].cls[1] = 1; gen_spell(e, 1, 2, -2);
            e = 651; effect[e].name = "Holy Strike"; effect[e].cls[1] = 1; gen_spell(e, 2, 1, 1);
            e = 652; effect[e].name = "Blessing of Might"; effect[e].cls[1] = 1; gen_spell(e, 4, 11, 3);
            e = 750; effect[e].name = "Mend II"; effect[e].cls[1] = 1; gen_spell(e, 20, 2, -2);
            e = 1050; effect[e].name = "Mend III"; effect[e].cls[1] = 1; gen_spell(e, 45, 2, -2);

            // Class procs (cls attack_proc and cast_proc). The fight casts them at a power that
            // grows with the member's level, so the base values are small.
            e = 17; effect[e].name = "Wild Swing"; effect[e].target = 2; effect[e].bad = 1; effect[e].when = 1; effect[e].dmg_low = 1; effect[e].dmg_high = 2;
            e = 18; effect[e].name = "Poison"; effect[e].target = 1; effect[e].bad = 1; effect[e].when = 1; effect[e].dur = 3; effect[e].dur_dmg = 1; effect[e].col = Color.LimeGreen;
            e = 19; effect[e].name = "Mana Surge"; effect[e].target = 3; effect[e].dur = 3; effect[e].dur_mp = 1;
            e = 38; effect[e].name = "Healing Channel"; effect[e].target = 3; effect[e].hp_low = 1; effect[e].hp_high = 2;
            e = 293; effect[e].name = "Lucky Shot"; effect[e].target = 1; effect[e].bad = 1; effect[e].when = 1; effect[e].dmg_low = 1; effect[e].dmg_high = 3; effect[e].dur = 2; effect[e].stat[3] = -1;
            effect[17].tile = TS_SPELLS + 2;
            effect[18].tile = TS_SPELLS + 3;
            effect[19].tile = TS_SPELLS + 31;
            effect[38].tile = TS_SPELLS + 16;
            effect[293].tile = TS_SPELLS + 2;

            // Resting: game_loop casts 15 on the party at a power of the regen per round.
            e = 15; effect[e].name = "Well Rested"; effect[e].tile = TS_SPELLS; effect[e].stat[7] = 1; effect[e].target = 3; effect[e].dur = 10; effect[e].dur_hp = 1;

            // Effects monsters use: their buffs and procs, the arena boss kit (326-328, named and
            // sized by prepare_arena), the variant procs (328 at night, 423 by day), the tower
            // procs, and auto_zone's guardian proc (named and sized there). Boss spells hit a
            // share of a member's hp at the boss's level, as prepare_arena sizes its blasts.
            e = 24; effect[e].name = "Howl"; gen_spell(e, 10, 11, 3);
            e = 25; effect[e].name = "Ethereal Veil"; gen_spell(e, 5, 7, -1);
            e = 27; effect[e].name = "Dragon Scales"; gen_spell(e, 112, 8, -1); effect[e].ds = 0;
            e = 26; effect[e].name = "Dragonfire"; effect[e].stat[7] = 112; effect[e].target = 2; effect[e].elem_type = ELEM_FIRE;
            e = 28; effect[e].name = "Crushing Blow"; effect[e].stat[7] = 110; effect[e].target = 1;
            e = 29; effect[e].name = "Arcane Storm"; effect[e].stat[7] = 104; effect[e].target = 2;
            e = 30; effect[e].name = "Doom"; effect[e].stat[7] = 107; effect[e].target = 1; effect[e].elem_type = ELEM_DEATH;
            e = 31; effect[e].name = "Plague"; effect[e].stat[7] = 95; effect[e].target = 2; effect[e].elem_type = ELEM_DEATH;
            for (e = 26; e <= 31; e++)
            {
                if (e == 27) continue;
                effect[e].bad = 1;
                effect[e].when = 1;
                effect[e].tile = TS_SPELLS + 15;
                effect[e].dmg_low = (int)(level_value[2, effect[e].stat[7], 6] * 0.2f);
                effect[e].dmg_high = (int)(level_value[2, effect[e].stat[7], 6] * 0.4f);
                if (effect[e].target == 1)
                {
                    effect[e].dmg_low = (int)(level_value[2, effect[e].stat[7], 6] * 0.5f);
                    effect[e].dmg_high = (int)(level_value[2, effect[e].stat[7], 6] * 0.8f);
                }
            }
            e = 67; effect[e].name = "Guardian's Wrath"; effect[e].target = 2; effect[e].bad = 1; effect[e].when = 1; effect[e].tile = TS_SPELLS + 15;
            e = 326; effect[e].name = "Infusion"; effect[e].target = -1; effect[e].tile = TS_SPELLS + 6;
            e = 327; effect[e].name = "Blast"; effect[e].target = 1; effect[e].bad = 1; effect[e].when = 1; effect[e].tile = TS_SPELLS + 15;
            e = 328; effect[e].name = "Night Terror"; gen_spell(e, 2, 10, 1); effect[e].elem_type = ELEM_DEATH;
            e = 423; effect[e].name = "Eclipse"; gen_spell(e, 3, 15, 1);
            e = 2962; effect[e].name = "Saga of Life"; gen_spell(e, 105, 2, 3);

            // Weapon procs (items of effect_type -3): a 20% chance on a hit, cast at the weapon's
            // level; target 1 hits the struck enemy, 2 all enemies, anything else the wielder.
            e = 21; effect[e].name = "Defender's Ward"; gen_spell(e, 11, 8, -1);
            e = 22; effect[e].name = "Twisted Venom"; gen_spell(e, 11, 10, 1); effect[e].col = Color.LimeGreen;
            e = 23; effect[e].name = "Piercing Thrust"; gen_spell(e, 11, 1, 1);
            e = 40; effect[e].name = "Life Surge"; gen_spell(e, 11, 3, -1);
            e = 42; effect[e].name = "Spark"; gen_spell(e, 11, 1, 1); effect[e].elem_type = ELEM_LIGHTNING;
            e = 200; effect[e].name = "Stone Skin"; gen_spell(e, 13, 8, -1);
            e = 201; effect[e].name = "Guardian's Ward"; gen_spell(e, 20, 8, -1);
            e = 202; effect[e].name = "Sky Shield"; gen_spell(e, 30, 8, -1);
            e = 203; effect[e].name = "Protector's Aegis"; gen_spell(e, 40, 8, -1);
            e = 204; effect[e].name = "Vindicator's Ward"; gen_spell(e, 50, 8, -1);
            e = 206; effect[e].name = "Fiery Crush"; gen_spell(e, 13, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 207; effect[e].name = "Frenzy"; gen_spell(e, 20, 16, 2);
            e = 208; effect[e].name = "Wrath"; gen_spell(e, 30, 1, 1);
            e = 209; effect[e].name = "Ice Shatter"; gen_spell(e, 40, 1, 1); effect[e].elem_type = ELEM_WATER;
            e = 210; effect[e].name = "Massacre"; gen_spell(e, 50, 16, 2);
            e = 211; effect[e].name = "Quickening"; gen_spell(e, 13, 12, -1);
            e = 212; effect[e].name = "Fiend's Venom"; gen_spell(e, 20, 10, 1); effect[e].col = Color.LimeGreen;
            e = 213; effect[e].name = "Soul Drain"; gen_spell(e, 30, 5, 1); effect[e].elem_type = ELEM_DEATH;
            e = 214; effect[e].name = "Assassinate"; gen_spell(e, 40, 1, 1);
            e = 215; effect[e].name = "Malice"; gen_spell(e, 50, 10, 1); effect[e].elem_type = ELEM_DEATH;
            e = 216; effect[e].name = "Smolder"; gen_spell(e, 5, 10, 1); effect[e].elem_type = ELEM_FIRE;
            e = 217; effect[e].name = "Burning Slash"; gen_spell(e, 29, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 218; effect[e].name = "Drake Fire"; gen_spell(e, 43, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 223; effect[e].name = "Nightfall"; gen_spell(e, 20, 10, 1); effect[e].elem_type = ELEM_DEATH;
            e = 224; effect[e].name = "Sunfire"; gen_spell(e, 35, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 247; effect[e].name = "Meteor"; gen_spell(e, 47, 16, 2); effect[e].elem_type = ELEM_FIRE;
            e = 248; effect[e].name = "Earthshaker"; gen_spell(e, 54, 16, 2); effect[e].elem_type = ELEM_EARTH;
            e = 249; effect[e].name = "Champion's Strike"; gen_spell(e, 59, 1, 1);
            e = 251; effect[e].name = "Resurgence"; gen_spell(e, 59, 13, -1);
            e = 252; effect[e].name = "Divine Power"; gen_spell(e, 59, 3, -1);
            e = 294; effect[e].name = "Heartwood Arrow"; gen_spell(e, 11, 1, 1);
            e = 300; effect[e].name = "Deep Shot"; gen_spell(e, 13, 1, 1); effect[e].elem_type = ELEM_WATER;
            e = 301; effect[e].name = "Sunkissed Arrow"; gen_spell(e, 20, 1, 1); effect[e].elem_type = ELEM_FIRE;
            e = 302; effect[e].name = "Reaver's Arrow"; gen_spell(e, 30, 10, 1);
            e = 303; effect[e].name = "Volley"; gen_spell(e, 40, 16, 2);
            e = 304; effect[e].name = "Judgement"; gen_spell(e, 50, 1, 1); effect[e].elem_type = ELEM_AIR;
            // Weapon sets: one proc per set and weapon kind (sword, dagger, great weapon, staff,
            // bow), numbered as load_items names them.
            string[] w_kind = { " Strike", " Bleed", " Cleave", " Surge", " Shot" };
            int[] w_type = { 1, 10, 16, 13, 1 };
            int[] w_target = { 1, 1, 2, -1, 1 };
            string[] w_set = { "Flamelicked", "Ragefire", "Gladiator", "Aspenglow", "Thundercore", "Ghostfire" };
            int[] w_lv = { 73, 79, 88, 94, 100, 100 };
            int[] w_first = { 349, 349, 391, 391, 411, 411 };
            int[] w_elem = { ELEM_FIRE, ELEM_FIRE, ELEM_NONE, ELEM_AIR, ELEM_LIGHTNING, ELEM_DEATH };
            for (s = 0; s < 6; s++)
            {
                for (k = 0; k < 5; k++)
                {
                    // Each pair of sets alternates: the first set takes the odd numbers.
                    e = w_first[s] + k * 2 + s % 2;
                    effect[e].name = w_set[s] + w_kind[k];
                    gen_spell(e, w_lv[s], w_type[k], w_target[k]);
                    effect[e].elem_type = w_elem[s];
                }
            }
            string[] d_set = { "Dreamforged", "Crystalwind", "Stormstrike", "Prismatic", "Dragonspire" };
            int[] d_lv = { 102, 104, 107, 110, 111 };
            int[] d_elem = { ELEM_NONE, ELEM_WATER, ELEM_LIGHTNING, ELEM_AIR, ELEM_FIRE };
            for (s = 0; s < 5; s++)
            {
                for (k = 0; k < 5; k++)
                {
                    e = 2915 + s * 10 + k;
                    effect[e].name = d_set[s] + w_kind[k];
                    gen_spell(e, d_lv[s], w_type[k], w_target[k]);
                    effect[e].elem_type = d_elem[s];
                }
            }
            string[] g_set = { "Gold Etched", "Skytouched", "Darksting", "Dragonblood" };
            int[] g_lv = { 111, 113, 115, 117 };
            int[] g_elem = { ELEM_NONE, ELEM_AIR, ELEM_DEATH, ELEM_FIRE };
            // Here the kinds run sword, dagger, spear or axe, staff or rod, bow.
            for (s = 0; s < 4; s++)
            {
                for (k = 0; k < 5; k++)
                {
                    e = 3100 + s * 5 + k;
                    effect[e].name = g_set[s] + w_kind[k];
                    gen_spell(e, g_lv[s], w_type[k], w_target[k]);
                    effect[e].elem_type = g_elem[s];
                }
            }

            // Armor effects (items of effect_type -1): the wearer can use them without limit,
            // on themself. One per armor kind: plate, leather, mail, robe, tunic.
            string[] a_kind = { " Ward", " Haste", " Might", " Clarity", " Thorns" };
            int[] a_type = { 8, 12, 11, 13, 7 };
            int[] a_lv = { 35, 39, 45, 49, 55, 60 };
            string[] a_set = { "Phylite", "Earthen", "Deep", "Adamantine", "Sea", "Haze" };
            int[] a_plate = { 279, 256, 257, 258, 259, 260 };
            for (s = 0; s < 6; s++)
            {
                for (k = 0; k < 4; k++)
                {
                    // Plate is listed by hand; leather, mail and robe run 261-266, 267-272 and
                    // 273-278.
                    e = a_plate[s];
                    if (k > 0) e = 261 + (k - 1) * 6 + s;
                    effect[e].name = a_set[s] + a_kind[k];
                    gen_spell(e, a_lv[s], a_type[k], -1);
                }
                // The vests 296-299 are the tunics of the first four.
                if (s < 4)
                {
                    e = 296 + s;
                    effect[e].name = a_set[s] + a_kind[4];
                    gen_spell(e, a_lv[s], a_type[4], -1);
                }
            }
            int[] b_first = { 339, 339, 381, 381, 401, 401 };
            for (s = 0; s < 6; s++)
            {
                for (k = 0; k < 5; k++)
                {
                    e = b_first[s] + k * 2 + s % 2;
                    effect[e].name = w_set[s] + a_kind[k];
                    gen_spell(e, w_lv[s], a_type[k], -1);
                }
            }
            for (s = 0; s < 5; s++)
            {
                for (k = 0; k < 5; k++)
                {
                    e = 2910 + s * 10 + k;
                    effect[e].name = d_set[s] + a_kind[k];
                    gen_spell(e, d_lv[s], a_type[k], -1);
                }
            }
            e = 2828; effect[e].name = "Dragon's Might"; gen_spell(e, 103, 11, -1);

            // Potions and elixirs, sized by the level of the item that names them; one party
            // member drinks.
            string[] p_name = { "Light ", "", "Greater ", "Celestial ", "Righteous ", "Superior ", "Planar ", "Ethereal ", "Nether ", "Blessed ", "Godly ", "Heroic ", "Convicted ", "Draconic " };
            int[] p_hp = { 80, 82, 84, 76, 78, 253, 309, 330, 332, 434, 436, 484, 486, 488 };
            int[] p_hp_lv = { 5, 15, 26, 36, 46, 56, 66, 75, 80, 89, 100, 107, 117, 127 };
            int[] p_mp = { 81, 83, 85, 77, 79, 254, 313, 331, 333, 435, 437, 485, 487, 489 };
            int[] p_mp_lv = { 5, 15, 26, 36, 46, 56, 66, 75, 80, 89, 100, 113, 123, 127 };
            for (k = 0; k < 14; k++)
            {
                e = p_hp[k];
                effect[e].name = p_name[k] + "Healing";
                effect[e].tile = TS_SPELLS + 6;
                effect[e].stat[7] = p_hp_lv[k];
                effect[e].target = -2;
                effect[e].hp_low = (int)(level_value[2, p_hp_lv[k], 6] * 0.4f);
                effect[e].hp_high = (int)(level_value[2, p_hp_lv[k], 6] * 0.5f);
                e = p_mp[k];
                effect[e].name = p_name[k] + "Mana";
                effect[e].tile = TS_SPELLS + 31;
                effect[e].stat[7] = p_mp_lv[k];
                effect[e].target = -2;
                effect[e].mp_low = (int)(level_value[5, p_mp_lv[k], 7] * 0.4f);
                effect[e].mp_high = (int)(level_value[5, p_mp_lv[k], 7] * 0.5f);
            }
            string[] x_name = { "Light Elixir", "Elixir", "Greater Elixir", "Ethereal Elixir", "Elixir of Myrith", "Ancient Elixir", "Elixir of Kolus", "Dragonspirit Elixir" };
            int[] x_id = { 88, 89, 90, 329, 432, 433, 482, 483 };
            int[] x_lv = { 20, 40, 60, 81, 89, 100, 117, 128 };
            for (k = 0; k < 8; k++)
            {
                e = x_id[k];
                effect[e].name = x_name[k];
                effect[e].tile = TS_SPELLS + 16;
                effect[e].stat[7] = x_lv[k];
                effect[e].target = -2;
                effect[e].hp_high = (int)(level_value[2, x_lv[k], 6] * 0.5f);
                effect[e].mp_high = (int)(level_value[5, x_lv[k], 7] * 0.5f);
            }

            // Seeds, spores and hearts raise one base stat for good (dur 0): vitality, speed,
            // strength, focus, spirit.
            int[] t_stat = { 4, 3, 2, 5, 6 };
            string[] t_name = { "Vitality", "Speed", "Strength", "Focus", "Spirit" };
            for (k = 0; k < 5; k++)
            {
                for (s = 0; s < 3; s++)
                {
                    e = 226 + k;
                    if (s == 1) e = 441 + k;
                    if (s == 2) e = 446 + k;
                    effect[e].name = t_name[k];
                    effect[e].tile = TS_SPELLS + 38 + k;
                    effect[e].stat[7] = 1;
                    effect[e].target = -2;
                    effect[e].when = 2;
                    effect[e].stat[t_stat[k]] = 1 + s * 2;
                }
            }

            // Orbs and transporters: special 2-25 in cast_spell move the party (4 Larkwood, 5
            // Flinton, 6 Cave of the Wisp, 7 Kanticle, 11 Breckerton, 12 Build Site, 15 Clarrow,
            // 16 Norwind, 17 Solace, 22 Cratos, 23 Thundraka).
            int[] o_id = { 219, 220, 221, 225, 237, 255, 280, 307, 308, 316, 438, 439 };
            int[] o_special = { 4, 5, 6, 7, 7, 11, 12, 15, 16, 17, 22, 23 };
            string[] o_name = { "Larkwood", "Flinton", "the Wisp", "Kanticle", "Kanticle", "Breckerton", "the Build Site", "Clarrow", "Norwind", "Solace", "Cratos", "Thundraka" };
            for (k = 0; k < 12; k++)
            {
                e = o_id[k];
                effect[e].name = "Teleport to " + o_name[k];
                effect[e].description = "Teleports the party to " + o_name[k] + ". ";
                effect[e].tile = TS_SPELLS + 45;
                effect[e].stat[7] = 1;
                effect[e].target = -1;
                effect[e].when = 2;
                effect[e].special = o_special[k];
            }
            // Other usable items: light, save, mines map, rest until dawn, devour, revive, conceal.
            e = 13; effect[e].name = "Torchlight"; effect[e].tile = TS_SPELLS + 20; effect[e].stat[7] = 1; effect[e].target = -1; effect[e].when = 2; effect[e].special = 1;
            effect[e].description = "Lights up a dark place. ";
            e = 281; effect[e].name = "Scrying"; effect[e].tile = TS_SPELLS + 46; effect[e].stat[7] = 1; effect[e].target = -1; effect[e].when = 2; effect[e].special = 13;
            effect[e].description = "Saves your journey. ";
            e = 380; effect[e].name = "Divining"; effect[e].tile = TS_SPELLS + 46; effect[e].stat[7] = 1; effect[e].target = -1; effect[e].when = 2; effect[e].special = 21;
            effect[e].description = "Divines a map of the Larkwood Mines. ";
            e = 440; effect[e].name = "Rest Until Dawn"; effect[e].tile = TS_SPELLS; effect[e].stat[7] = 1; effect[e].target = -1; effect[e].when = 2; effect[e].special = 24;
            effect[e].description = "The party rests until morning. ";
            e = 305; effect[e].name = "Black Hole"; effect[e].tile = TS_SPELLS + 15; effect[e].stat[7] = 1; effect[e].target = 2; effect[e].when = 1; effect[e].special = 14;
            effect[e].description = "Devours every enemy but the mightiest. ";
            e = 306; effect[e].name = "Second Life"; effect[e].tile = TS_SPELLS + 11; effect[e].stat[7] = 1; effect[e].target = -2; effect[e].rez = 2;
            // Conceal: start_fight skips fights with weaker enemies while a member has 222.
            e = 222; effect[e].name = "Invisibility"; effect[e].tile = TS_SPELLS + 47; effect[e].stat[7] = 1; effect[e].target = 3; effect[e].when = 2; effect[e].dur = 30;
            effect[e].description = "Weaker monsters pass the party by. ";

            // Only class spells cost mana. The rest are cast by items, procs and monsters, so
            // they make no scrolls or books.
            for (i = 0; i < effects; i++)
            {
                k = 0;
                for (s = 0; s < 7; s++) k += effect[i].cls[s];
                if (k == 0) effect[i].mp_cost = 0;
                // gen_spell leaves plain hits without an icon.
                if (effect[i].name != null && effect[i].tile == 0) effect[i].tile = TS_SPELLS + 2;
                if (effect[i].name != null) gen_spell_desc(i);
            }
        }
    }
}
