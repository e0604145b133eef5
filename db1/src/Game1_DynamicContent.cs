/*
 * Reads the text in dynamic_content_data as a series of sections and writes their values into the
 * game's mob, mobgroup, npc, zoneinfo, item and effect tables. Each section opens with a marker
 * line such as "------MOB" or "------ITEM" and holds "key=value" lines. load_dynamic_content walks
 * the lines once, keeping the open section's code and the entry's index in locals. Zone, item,
 * effect and most NPC keys go straight into their table entry, while mob and mob-group keys are
 * buffered and applied when the next marker line arrives. Generators such as gen_mob, gen_group,
 * gen_armor, gen_weapon and gen_spell run either as a key is read or when a section is committed,
 * and any exception sets dynamic_content to 0.
 */
using System;

namespace db1

{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// A section is committed only when the marker line after it is read, so the last section
        /// in the data is applied only if a marker, normally "------END", follows it. When the
        /// handler at the end catches an exception, entries written before it stay in the tables
        /// and the rest of the data is skipped.
        /// </summary>
        public void load_dynamic_content()
        {

            // Low-memory mode clears the flag itself, not just for this call, so the next check
            // returns now and later calls also return early while the flag stays 0.
            if (low_mem == 1) { dynamic_content = 0; }
            if (dynamic_content == 0) { return; }
            // Data shorter than 9 characters is treated as empty and leaves every table as it is.
            if (dynamic_content_data.Length < 9) { return; }
            var i = 0;
            // These locals are shared across sections: type through m hold section codes, p is the
            // code of a marker just read and q the open section. w, x and q1 to t1 buffer
            // mob-group values, y and z buffer an NPC's item id and count, and x also serves as
            // scratch for item, zone and effect keys.
            int type, section, j, k, l, m, n, o, p, q, q1, r1, s1, t1, w, x, y, z;
            int clsx = i;
            int level = i;
            int class_index = i;

            float mod, hp_mod;
            // mod and hp_mod take the values of mod_10 and hp_mod_10 in a MOB section; an hp_mod
            // of 0 means no separate hit-point modifier was given.
            mod = hp_mod = i;

            // These eight-slot arrays buffer a MOB section's buffs and drops and a MOB_GROUP
            // section's mob slots until that section is committed.
            int[] buff;
            buff = new int[8];
            int[] buff_when;
            buff_when = new int[8];
            int[] drop;
            drop = new int[8];
            int[] drop_chance;
            drop_chance = new int[8];
            int[] mob_active;
            mob_active = new int[8];
            int[] mob_chance;
            mob_chance = new int[8];


             w = i;
            x = i;
             t1 = i;
             s1 = i;
             r1 = i;
             q1 = i;
            z = y = 0;
            float weapon_mod = 0;
            // Section codes compared against p and q: MOB is 1, MOB_GROUP 2, NPC 3, ZONE 4, ITEM 5
            // and EFFECT 7, while "------END" uses -1.
            type = 1;
            section = 2;
            j = 3;
            k = 4;
            l = 5;
            m = 7;
            String text, test1;
            String[] lines;
            String[] values;
            text = dynamic_content_data;
            // Lines are split only on "\r\n". Data with bare "\n" line endings stays a single
            // line, so the sections in it are not read.
            String[] splitter = new String[] { "\r\n" };
            // Splitting on "=" keeps every piece, so only the text between the first and second
            // equals signs becomes the value. For "dialogue=a=b" the value is "a".
            String[] splitter1 = new String[] { "=" };

            // mob1 collects the name, clip, size and rise values of the MOB section being read; a
            // fresh one is made at each MOB marker.
            mob_struct mob1;
            mob1 = new mob_struct();
            // A FormatException or OverflowException from Convert.ToInt32, or an index past the
            // end of a table, ends the load in the catch below.
            try
            {
                test1 = text;
                int admin2 = admin;

                if (test1.Length < 6)
                {
                    if (admin2 > 0)
                    {
                    }
                }
                else
                {
                    // RemoveEmptyEntries drops blank lines, so they neither end a section nor
                    // count as keys.
                    lines = test1.Split(splitter, StringSplitOptions.RemoveEmptyEntries);


                    n = 0;
                    q = p = 0;
                    foreach (String c in lines)
                    {
                         {
                             // Markers are matched with Equals on the whole line. This keeps
                             // "------MOB" apart from "------MOB_GROUP", but leading or trailing
                             // spaces turn a marker into an ordinary line, and lines that are
                             // neither markers nor contain "=" are ignored.
                             if (c.Equals("------END"))
                             {
                                 // END gets a nonzero code so it still commits the open section,
                                 // but as -1 it opens nothing. Afterwards q is -1 and key lines
                                 // match no section until another marker appears.
                                 p = -1;
                             }
                             else if (c.Equals("------MOB"))
                             {
                                 p = type;
                             }
                             else if (c.Equals("------MOB_GROUP"))
                             {
                                 p = section;
                             }
                             else if (c.Equals("------NPC"))
                             {
                                 p = j;
                             }
                             else if (c.Equals("------ZONE"))
                             {
                                 p = k;
                             }
                             else if (c.Equals("------ITEM"))
                             {
                                 p = l;
                             }
                             else if (c.Equals("------EFFECT"))
                             {
                                 p = m;
                             }
                            // A marker first commits the section in q if it received a positive
                            // index, then makes its own section current and resets that section's
                            // buffers. Example: "------MOB", "index=4", "level=3", "------END"
                            // opens section 1, sets class_index to 4 and level to 3, and at END
                            // builds mob[4] at level 3 before q becomes -1.
                            if (p != 0)
                            {
                                 // A MOB section is applied only when its index key gave a
                                 // positive number; without one, every buffered value is dropped
                                 // at the next marker.
                                 if (q == type && class_index > 0)
                                {
                                    i = class_index;
                                    // The name is assigned before gen_mob runs, and the size, clip
                                    // and rise values are assigned after it.
                                    mob[i].name = mob1.name;

                                    // When hp_mod_10 is absent, hp_mod stays 0 and this single
                                    // call with mod is the whole build.
                                    gen_mob(i, level, clsx, hp_mod > 0 ? hp_mod : mod, 0);
                                    // With an hp modifier, the mob is first generated with it and
                                    // only its stat_base[9] is kept after generating with mod.
                                    var hp_base = mob[i].stat_base[9];
                                    if (hp_mod > 0)
                                    {
                                        gen_mob(i, level, clsx, mod, 0);
                                        mob[i].stat_base[9] = hp_base;
                                    }
                                    // active is set after generation, so a mob defined here is
                                    // switched on whatever gen_mob leaves in that field.
                                    mob[i].active = 1;
                                    mob[i].width = mob1.width;
                                    mob[i].height = mob1.height;
                                    mob[i].clip_x = mob1.clip_x;
                                    mob[i].clip_y = mob1.clip_y;
                                    mob[i].rise = mob1.rise;

                                    // A slot with a positive buff id copies the id and its when
                                    // value, and every other slot is cleared. A mob redefined here
                                    // therefore replaces its earlier buffs instead of merging with
                                    // them.
                                    for (o = 0; o < 8; o++)
                                    {
                                        if (buff[o] > 0)
                                        { mob[i].buff[o] = buff[o]; mob[i].buff_when[o] = buff_when[o]; }
                                        else
                                        { mob[i].buff[o] = mob[i].buff_when[o] = 0; }
                                    }
                                    // Drops follow the same rule. The parser only has keys for
                                    // drop_0 to drop_3, so slots 4 to 7 are always cleared here.
                                    for (o = 0; o < 8; o++)
                                    {
                                        if (drop[o] > 0)
                                        { mob[i].drop[o] = drop[o]; mob[i].drop_chance[o] = drop_chance[o];  }
                                        else
                                        { mob[i].drop[o] = mob[i].drop_chance[o] = 0; }
                                    }

                                }
                                else if (q == section && class_index > 0)
                                {
                                    // The group's zone and rectangle are always copied from the
                                    // buffers, which hold 0 for any key the section omitted.
                                    i = class_index ;
                                    mobgroup[i].zone = x;
                                    mobgroup[i].x1 = q1;
                                    mobgroup[i].y1 = r1;
                                    mobgroup[i].x2 = s1;
                                    mobgroup[i].y2 = t1;
                                    // A positive level hands the group to gen_group with that
                                    // level; otherwise the group's mob list comes from the mob_N
                                    // keys.
                                    if (w > 0)
                                    {
                                        gen_group(i, w);
                                    }
                                    else
                                    {
                                        // A mob_num below 1, whether it came from the key or was
                                        // left in the entry, becomes 5. Example: mob_num=0 gives a
                                        // group of 5.
                                        if (mobgroup[i].mob_num < 1) { mobgroup[i].mob_num = 5; }
                                        for (o = 0; o < 8; o++)
                                        {
                                            // As with mob buffs, slots without a positive mob id
                                            // are cleared together with their chance.
                                            if (mob_active[o] > 0)
                                            {
                                                mobgroup[i].mob_active[o] = mob_active[o];
                                                mobgroup[i].mob_chance[o] = mob_chance[o];
                                            }
                                            else { mobgroup[i].mob_active[o] = mobgroup[i].mob_chance[o] = 0; }
                                        }
                                    }
                                    i++;
                                }
                                else if (q == j && class_index > 0)
                                {
                                    i = class_index;
                                    // Most NPC keys were already written during parsing; here the
                                    // type decides how the NPC is built and whether the buffered
                                    // item is used.
                                    npc[i].state = 0;
                                    if (npc[i].type == 1)
                                    {
                                        // Type 1 NPCs go through the long set_npc overload with
                                        // the parsed zone, first waypoint and dialogue, plus three
                                        // values derived from the index. For index 7 those are 1,
                                        // 7 and 14.
                                        set_npc(i, npc[i].zone, npc[i].way[0].x, npc[i].way[0].y, npc[i].way[0].r, npc[i].dialogue, i % 2, i, i * 2);
                                        // Shop NPCs are skipped here because their item_id lines
                                        // were already appended to the inventory while parsing.
                                        if (y > 0&&npc[i].shop!=1)
                                        {
                                            // Fresh 88-slot arrays replace any earlier inventory,
                                            // so the NPC ends up holding only item y with count z.
                                            npc[i].inv_item = new int[88];
                                            npc[i].inv_num = new int[88];
                                            npc[i].inv_item[0] = y;
                                            npc[i].inv_num[0] = z;
                                        }
                                    }
                                    else if (npc[i].type == 3 || npc[i].type == 4)
                                    {
                                        // Types 3 and 4 are passed to npc_chest with the buffered
                                        // item id in y, the gold key and the type itself.
                                        npc_chest(i, npc[i].zone, npc[i].way[0].x, npc[i].way[0].y, y, npc[i].gold, npc[i].type);
                                        // Only a count above 1 overrides the first slot's count;
                                        // item_num of 0 or 1 leaves whatever npc_chest set.
                                        if (z > 1) { npc[i].inv_num[0] = z; }
                                    }
                                    else if (npc[i].type == 5)
                                    {
                                        // Type 5 gets a waypoint radius of -1, replacing any dist
                                        // key.
                                        npc[i].way[0].r = -1;
                                        if (y > 0)
                                        {
                                            npc[i].inv_item = new int[88];
                                            npc[i].inv_num = new int[88];
                                            npc[i].inv_item[0] = y;
                                            npc[i].inv_num[0] = z;
                                        }
                                    }
                                    else if (npc[i].type != 2)
                                    {
                                        // An NPC whose type is still 0 is switched to 1 here, but
                                        // only after the type-1 branch was passed over, so it does
                                        // not get the long set_npc call. Type 2 skips all of this
                                        // and gets only the shared settings below.
                                        if (npc[i].type == 0) { npc[i].type = 1; }
                                        if (y > 0)
                                        {
                                            npc[i].inv_item = new int[88];
                                            npc[i].inv_num = new int[88];
                                            npc[i].inv_item[0] = y;
                                            npc[i].inv_num[0] = z;
                                        }
                                    }
                                    // Every committed NPC, whatever its type, gets a state
                                    // duration of 60, speed 1, active and dont_save set, and is
                                    // then placed at its first waypoint through the three-argument
                                    // set_npc.
                                    npc[i].state_dur = 60;
                                    npc[i].active = 1;
                                    npc[i].loc.speed = 1f;
                                    npc[i].dont_save = 1;
                                    set_npc(i, npc[i].way[0].x, npc[i].way[0].y);

                                }
                                else if (q == k && class_index > 0)
                                {
                                    // Zone keys were written straight into the entry while
                                    // parsing, so committing a zone needs no further step.
                                    i = class_index;

                                }
                                else if (q == l && class_index > 0)
                                {
                                    // Item keys, including the armor and weapon generators, were
                                    // applied while parsing, so committing needs no further step.
                                    i = class_index;

                                }

                                else if (q == m && class_index > 0)
                                {
                                    // Effect keys and gen_spell were applied while parsing;
                                    // gen_spell_desc runs once every key of the section has been
                                    // read.
                                    i = class_index;
                                    gen_spell_desc(i);

                                }


                                // The marker's code becomes the open section. For END this is -1,
                                // and the resets below are skipped.
                                q = p;
                                if (q > 0)
                                {
                                    if (q == type)
                                    {
                                        // A new mob1 and new buffer arrays keep values of the
                                        // previous MOB section from carrying into this one; class,
                                        // level, index, mod and hp_mod restart at 0.
                                        mob1 = new mob_struct();
                                        int clsp = 0;
                                        clsx = level = class_index = clsp;
                                        mod = hp_mod = clsp;
                                        buff = new int[8];
                                        buff_when = new int[8];
                                        drop = new int[8];
                                        drop_chance = new int[8];
                                    }
                                    else if (q == section)
                                    {
                                        // MOB_GROUP resets its index, slot buffers, level, zone
                                        // and rectangle, so keys the section omits read as 0 at
                                        // commit.
                                        class_index = 0;
                                        mob_active = new int[8];
                                        mob_chance = new int[8];
                                        int j1 = 0;
                                        w = j1;
                                        x = j1;
                                        t1 = j1;
                                        s1 = j1;
                                        r1 = j1;
                                        q1 = j1;
                                    }
                                    else if (q == j)
                                    {
                                        // NPC resets its index and the item buffers y and z. An
                                        // NPC without an item_id key therefore gets no new
                                        // inventory at commit, since y stays 0.
                                        class_index = 0;
                                        int j1 = 0;
                                        r1 = j1;
                                        q1 = j1;
                                        z = j1;
                                        y = j1;

                                    }
                                    else if (q == k)
                                    {
                                        // ZONE only resets the index; the zone's item array is
                                        // allocated by its index key.
                                        class_index = 0;
                                    }
                                    else if (q == l)
                                    {
                                        class_index = 0;
                                        // weapon_mod restarts at 0 so an item without mod_10 does
                                        // not inherit the previous item's modifier.
                                        weapon_mod = 0;
                                    }
                                    else if (q == m)
                                    {
                                    }

                                }

                                // Clearing p makes the next line count as a key line unless it is
                                // a marker itself.
                                p = 0;
                            }
                            else if (c.Contains("=") && !c.Contains("//"))
                            {
                                // Only lines with "=" and no "//" anywhere reach this point, so a
                                // value containing "//" drops the whole line. Because the line
                                // holds "=", values always has at least two entries.
                                values = c.Split(splitter1, StringSplitOptions.None);
                                string name, value;
                                // Name and value are used untrimmed and compared case-sensitively,
                                // so "level = 3" gives the name "level " and matches no key.
                                // Unknown keys are ignored.
                                name = values[0];
                                value = values[1];
                                // Mob keys only fill buffers; mob[] is untouched until the section
                                // is committed at the next marker.
                                if (q == type)
                                {
                                    if (name.Equals("index")) { class_index = Convert.ToInt32(value); }

                                    if (name.Equals("name")) { mob1.name = value; }

                                    if (name.Equals("clip_x")) { mob1.clip_x = Convert.ToInt32(value); }

                                    if (name.Equals("clip_y")) { mob1.clip_y = Convert.ToInt32(value); }

                                    if (name.Equals("width")) { mob1.width = Convert.ToInt32(value); }

                                    if (name.Equals("height")) { mob1.height = Convert.ToInt32(value); }

                                    if (name.Equals("rise")) { mob1.rise = Convert.ToInt32(value); }

                                    if (name.Equals("class")) { clsx = Convert.ToInt32(value); }

                                    if (name.Equals("level")) { level = Convert.ToInt32(value); }

                                    // mod_10 and hp_mod_10 are read as integers and passed with 10
                                    // to div_float. A value such as "1.5" makes Convert.ToInt32
                                    // throw and ends the load.
                                    if (name.Equals("mod_10")) { mod = div_float(Convert.ToInt32(value), 10); }

                                    if (name.Equals("hp_mod_10")) { hp_mod = div_float(Convert.ToInt32(value), 10); }

                                    // buff_N and buff_N_when fill slot N. A when value without a
                                    // positive buff in the same slot is discarded at commit.
                                    if (name.Equals("buff_0")) { buff[0] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_0_when")) { buff_when[0] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_1")) { buff[1] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_1_when")) { buff_when[1] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_2")) { buff[2] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_2_when")) { buff_when[2] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_3")) { buff[3] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_3_when")) { buff_when[3] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_4")) { buff[4] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_4_when")) { buff_when[4] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_5")) { buff[5] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_5_when")) { buff_when[5] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_6")) { buff[6] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_6_when")) { buff_when[6] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_7")) { buff[7] = Convert.ToInt32(value); }

                                    if (name.Equals("buff_7_when")) { buff_when[7] = Convert.ToInt32(value); }

                                    // Only drop slots 0 to 3 have keys.
                                    if (name.Equals("drop_0")) { drop[0] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_0_chance")) { drop_chance[0] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_1")) { drop[1] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_1_chance")) { drop_chance[1] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_2")) { drop[2] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_2_chance")) { drop_chance[2] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_3")) { drop[3] = Convert.ToInt32(value); }

                                    if (name.Equals("drop_3_chance")) { drop_chance[3] = Convert.ToInt32(value); }
                                }
                                else if (q == section)
                                {
                                    if (name.Equals("index")) { class_index = Convert.ToInt32(value);}

                                    // The group's level goes to w and decides at commit between
                                    // gen_group and the mob_N list.
                                    if (name.Equals("level")) { w = Convert.ToInt32(value); }

                                    if (name.Equals("zone")) { x = Convert.ToInt32(value); }

                                    if (name.Equals("x1")) { q1 = Convert.ToInt32(value); }

                                    if (name.Equals("y1")) { r1 = Convert.ToInt32(value); }

                                    if (name.Equals("x2")) { s1 = Convert.ToInt32(value); }

                                    if (name.Equals("y2")) { t1 = Convert.ToInt32(value); }

                                    // mob_num is written straight into mobgroup at the current
                                    // class_index instead of being buffered, so it must come after
                                    // the index key. Before that key, class_index is still 0 and
                                    // the value lands in mobgroup[0].
                                    if (name.Equals("mob_num")) { mobgroup[class_index].mob_num = Convert.ToInt32(value); }

                                    if (name.Equals("mob_0")) { mob_active[0] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_0_chance")) { mob_chance[0] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_1")) { mob_active[1] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_1_chance")) { mob_chance[1] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_2")) { mob_active[2] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_2_chance")) { mob_chance[2] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_3")) { mob_active[3] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_3_chance")) { mob_chance[3] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_4")) { mob_active[4] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_4_chance")) { mob_chance[4] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_5")) { mob_active[5] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_5_chance")) { mob_chance[5] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_6")) { mob_active[6] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_6_chance")) { mob_chance[6] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_7")) { mob_active[7] = Convert.ToInt32(value); }

                                    if (name.Equals("mob_7_chance")) { mob_chance[7] = Convert.ToInt32(value); }
                                }
                                else if (q == j)
                                {
                                    if (name.Equals("index")) { class_index = Convert.ToInt32(value); }

                                    // NPC keys read before a positive index are ignored.
                                    if (class_index > 0)
                                    {
                                        if (name.Equals("tile_monster")) { npc[class_index].tile_monster = Convert.ToInt32(value); }

                                        if (name.Equals("shop")) { npc[class_index].shop = Convert.ToInt32(value); }

                                        if (name.Equals("type")) { npc[class_index].type = Convert.ToInt32(value); }

                                        if (name.Equals("zone")) { npc[class_index].zone = Convert.ToInt32(value); }

                                        if (name.Equals("gold")) { npc[class_index].gold = Convert.ToInt32(value); }

                                        if (name.Equals("cast")) { npc[class_index].cast = Convert.ToInt32(value); }

                                        if (name.Equals("t1")) { npc[class_index].t1 = Convert.ToInt32(value); }

                                        if (name.Equals("t2")) { npc[class_index].t2 = Convert.ToInt32(value); }

                                        if (name.Equals("tn")) { npc[class_index].tn = Convert.ToInt32(value); }

                                        if (name.Equals("fight")) { npc[class_index].start_fight = Convert.ToInt32(value); }

                                        if (name.Equals("dialogue")) { npc[class_index].dialogue = value; }

                                        if (name.Equals("to_zone")) { npc[class_index].to_zone = Convert.ToInt32(value); }

                                        if (name.Equals("to_x")) { npc[class_index].to_zone_x = Convert.ToInt32(value); }

                                        if (name.Equals("to_y")) { npc[class_index].to_zone_y = Convert.ToInt32(value); }

                                        // x, y and dist set the first waypoint, which commit uses
                                        // to place the NPC and, for type 1, to pass to set_npc.
                                        if (name.Equals("x")) { npc[class_index].way[0].x = Convert.ToInt32(value); }

                                        if (name.Equals("y")) { npc[class_index].way[0].y = Convert.ToInt32(value); }

                                        if (name.Equals("locked")) { npc[class_index].locked = Convert.ToInt32(value); }

                                        if (name.Equals("dist")) { npc[class_index].way[0].r = Convert.ToInt32(value); }

                                        if (name.Equals("solid")) { npc[class_index].solid = Convert.ToInt32(value); }

                                        if (name.Equals("gem_shop")) { npc[class_index].gem_shop = Convert.ToInt32(value); }

                                        // item_id is buffered in y for commit. For a shop NPC it
                                        // is also appended at once, which works only if shop=1
                                        // appears earlier in the section.
                                        if (name.Equals("item_id"))
                                        {
                                            y = Convert.ToInt32(value);

                                            if (npc[class_index].shop == 1)
                                            {
                                                // The inventory arrays are created on the first shop
                                                // item if the NPC has none yet.
                                                if (npc[class_index].inv_item == null) { npc[class_index].inv_item = new int[88]; npc[class_index].inv_num = new int[88]; }

                                                // Each item_id goes into the first slot whose id is
                                                // below 1, with count 1, and is dropped when all 88
                                                // slots are used. Example: item_id=10 then
                                                // item_id=11 puts 10 in slot 0 and 11 in slot 1.
                                                for (i = 0; i < 88; i++)
                                                {
                                                    if (npc[class_index].inv_item[i] < 1)
                                                    {
                                                        npc[class_index].inv_item[i] = y;
                                                        npc[class_index].inv_num[i] = 1;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // item_num sets the count used at commit; shop items added
                                        // above always get count 1.
                                        if (name.Equals("item_num")) { z = Convert.ToInt32(value); }
                                    }
                                }
                                else if (q == k)
                                {
                                    if (name.Equals("index"))
                                    {
                                        class_index = Convert.ToInt32(value);

                                        // Each index key replaces the zone's item array with a
                                        // zero-filled one of zone_items slots and marks the zone
                                        // dont_save and dynamic. The dont_save and dynamic keys
                                        // later in the section can override these two marks.
                                        zoneinfo[class_index].item = new int[zone_items];
                                        zoneinfo[class_index].dont_save = 1;
                                        zoneinfo[class_index].dynamic = 1;
                                    }

                                    // Zone keys before a positive index are ignored.
                                    if (class_index > 0)
                                    {
                                        if (name.Equals("name")) { zoneinfo[class_index].name = value; }

                                        if (name.Equals("w")) { zoneinfo[class_index].w = Convert.ToInt32(value); }

                                        if (name.Equals("h")) { zoneinfo[class_index].h = Convert.ToInt32(value); }

                                        if (name.Equals("safe")) { zoneinfo[class_index].safe = Convert.ToInt32(value); }

                                        if (name.Equals("bg_tile")) { zoneinfo[class_index].bg_tile = Convert.ToInt32(value); }

                                        if (name.Equals("out_zone")) { zoneinfo[class_index].out_zone = Convert.ToInt32(value); }

                                        if (name.Equals("out_x")) { zoneinfo[class_index].out_x = Convert.ToInt32(value); }

                                        if (name.Equals("out_y")) { zoneinfo[class_index].out_y = Convert.ToInt32(value); }

                                        if (name.Equals("autosave")) { zoneinfo[class_index].autosave = Convert.ToInt32(value); }

                                        if (name.Equals("map")) { zoneinfo[class_index].map = Convert.ToInt32(value); }

                                        if (name.Equals("music")) { zoneinfo[class_index].music = value; }

                                        if (name.Equals("message")) { zoneinfo[class_index].message = value; }

                                        if (name.Equals("dark")) { zoneinfo[class_index].dark = Convert.ToInt32(value); }

                                        if (name.Equals("env")) { zoneinfo[class_index].env_source = Convert.ToInt32(value); }

                                        if (name.Equals("fight_bg")) { zoneinfo[class_index].fight_bg = Convert.ToInt32(value); }

                                        if (name.Equals("dont_save")) { zoneinfo[class_index].dont_save = Convert.ToInt32(value); }

                                        if (name.Equals("dynamic")) { zoneinfo[class_index].dynamic = Convert.ToInt32(value); }

                                        if (name.Equals("end_mob")) { zoneinfo[class_index].end_mob = Convert.ToInt32(value); }

                                        if (name.Equals("level")) { zoneinfo[class_index].level = Convert.ToInt32(value); }

                                        if (name.Equals("item"))
                                        {
                                            x = Convert.ToInt32(value);

                                            // Each item key takes the first slot still holding 0,
                                            // so items keep their file order; once every slot is
                                            // used, further items are dropped.
                                            for (i = 0; i < zone_items; i++)
                                            {
                                                if (zoneinfo[class_index].item[i] == 0)
                                                {
                                                    zoneinfo[class_index].item[i] = x;
                                                    break;
                                                }

                                            }
                                        }
                                    }

                                }
                                else if (q == l)
                                {
                                    if (name.Equals("index"))
                                    {
                                        class_index = Convert.ToInt32(value);
                                        // Clearing the description means an item redefined without
                                        // a desc key does not keep its old text.
                                        item[class_index].description = "";
                                    }

                                    if (class_index > 0)
                                    {
                                        if (name.Equals("name")) { item[class_index].name = value; }

                                        if (name.Equals("tile")) { item[class_index].tile = Convert.ToInt32(value); }

                                        if (name.Equals("unique")) { item[class_index].unique = Convert.ToInt32(value); }

                                        if (name.Equals("value")) { item[class_index].value = Convert.ToInt32(value); }

                                        if (name.Equals("gem_1")) { item[class_index].gem_cost_1 = Convert.ToInt32(value); }

                                        if (name.Equals("gem_2")) { item[class_index].gem_cost_2 = Convert.ToInt32(value); }

                                        if (name.Equals("gem_3")) { item[class_index].gem_cost_3 = Convert.ToInt32(value); }

                                        // mod_10 goes to the local weapon_mod, which only the
                                        // armor and weapon keys later in this section read.
                                        if (name.Equals("mod_10")) { weapon_mod = div_float(Convert.ToInt32(value), 10); }

                                        // lv is stored in stat[7] and passed as the level to
                                        // gen_armor and gen_weapon.
                                        if (name.Equals("lv")) { item[class_index].stat[7] = Convert.ToInt32(value); }

                                        if (name.Equals("stack")) { item[class_index].stack = Convert.ToInt32(value); }

                                        if (name.Equals("rarity")) { item[class_index].rarity = Convert.ToInt32(value); }

                                        if (name.Equals("slot")) { item[class_index].slot = Convert.ToInt32(value); }

                                        if (name.Equals("ehits")) { item[class_index].ehits = Convert.ToInt32(value); }

                                        if (name.Equals("eff")) { item[class_index].effect = Convert.ToInt32(value); }

                                        if (name.Equals("eff_type")) { item[class_index].effect_type = Convert.ToInt32(value); }

                                        if (name.Equals("cooldown")) { item[class_index].cooldown = Convert.ToInt32(value); }

                                        if (name.Equals("temp")) { item[class_index].temporary = Convert.ToInt32(value); }

                                        // cls_all fills all seven class slots. The specific keys
                                        // map war to 0, tem 1, thf 2, jug 3, clr 4, sor 5 and arc
                                        // 6, and later keys win: cls_war=1 followed by cls_all=0
                                        // leaves slot 0 at 0.
                                        if (name.Equals("cls_all"))
                                        {
                                            x = Convert.ToInt32(value);

                                            for (i = 0; i < 7; i++)
                                            {
                                                item[class_index].cls[i] = x;
                                            }
                                        }
                                        if (name.Equals("cls_clr")) { item[class_index].cls[4] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_arc")) { item[class_index].cls[6] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_war")) { item[class_index].cls[0] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_thf")) { item[class_index].cls[2] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_jug")) { item[class_index].cls[3] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_sor")) { item[class_index].cls[5] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_tem")) { item[class_index].cls[1] = Convert.ToInt32(value); }

                                        // Stat keys map str to 2, spd 3, vit 4, foc 5 and spi 6;
                                        // slot 7 holds lv.
                                        if (name.Equals("stat_str")) { item[class_index].stat[2] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_spd")) { item[class_index].stat[3] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_vit")) { item[class_index].stat[4] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_foc")) { item[class_index].stat[5] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_spi")) { item[class_index].stat[6] = Convert.ToInt32(value); }

                                        if (name.Equals("desc")) { item[class_index].description = value; }

                                        // armor and weapon call their generators the moment the
                                        // line is read, using lv, slot, ehits, eff and weapon_mod
                                        // as they stand, so those keys must appear earlier. Keys
                                        // after this line are written after the call.
                                        if (name.Equals("armor"))
                                        {
                                            x = Convert.ToInt32(value);
                                            gen_armor(class_index, item[class_index].stat[7], item[class_index].slot, x, weapon_mod);

                                        }
                                        else if (name.Equals("weapon"))
                                        {
                                            x = Convert.ToInt32(value);
                                            // gen_weapon takes the weapon value last, after
                                            // weapon_mod, while gen_armor takes it before
                                            // weapon_mod.
                                            gen_weapon(class_index, item[class_index].stat[7], item[class_index].ehits, item[class_index].effect, weapon_mod, x);

                                        }
                                    }
                                }
                                else if (q == m)
                                {
                                    // The EFFECT marker resets nothing, so class_index keeps the
                                    // previous section's value until this key is read. index
                                    // therefore needs to be the first key of an effect section.
                                    if (name.Equals("index"))
                                    {
                                        class_index = Convert.ToInt32(value);
                                        // Clearing the description means an effect redefined
                                        // without a desc key does not keep its old text.
                                        effect[class_index].description = "";
                                    }

                                    // Effect keys are applied only after a positive index, subject
                                    // to the carried-over index noted above.
                                    if (class_index > 0)
                                    {
                                        if (name.Equals("name")) { effect[class_index].name = value; }

                                        if (name.Equals("tile")) { effect[class_index].tile = Convert.ToInt32(value); }

                                        // lv is stored in stat[7] and passed as the level to
                                        // gen_spell when the type key is read.
                                        if (name.Equals("lv")) { effect[class_index].stat[7] = Convert.ToInt32(value); }

                                        if (name.Equals("hp_high")) { effect[class_index].hp_high = Convert.ToInt32(value); }

                                        if (name.Equals("hp_low")) { effect[class_index].hp_low = Convert.ToInt32(value); }

                                        if (name.Equals("stat_str")) { effect[class_index].stat[2] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_spd")) { effect[class_index].stat[3] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_vit")) { effect[class_index].stat[4] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_foc")) { effect[class_index].stat[5] = Convert.ToInt32(value); }

                                        if (name.Equals("stat_spi")) { effect[class_index].stat[6] = Convert.ToInt32(value); }
   if (name.Equals("bad")) { effect[class_index].bad = Convert.ToInt32(value); }

                                        if (name.Equals("break_chance")) { effect[class_index].break_chance = Convert.ToInt32(value); }
                                        // cls_all and the specific class keys use the same slot
                                        // mapping and last-key-wins order as items.
                                        if (name.Equals("cls_all"))
                                        {
                                            x = Convert.ToInt32(value);

                                            for (i = 0; i < 7; i++)
                                            {
                                                effect[class_index].cls[i] = x;
                                            }
                                        }
                                        if (name.Equals("cls_clr")) { effect[class_index].cls[4] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_arc")) { effect[class_index].cls[6] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_war")) { effect[class_index].cls[0] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_thf")) { effect[class_index].cls[2] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_jug")) { effect[class_index].cls[3] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_sor")) { effect[class_index].cls[5] = Convert.ToInt32(value); }

                                        if (name.Equals("cls_tem")) { effect[class_index].cls[1] = Convert.ToInt32(value); }

                                        if (name.Equals("cure")) { effect[class_index].cure = Convert.ToInt32(value); }

                                        if (name.Equals("desc")) { effect[class_index].description = value; }

                                        if (name.Equals("dispell")) { effect[class_index].dispell = Convert.ToInt32(value); }

                                        if (name.Equals("dmg_high")) { effect[class_index].dmg_high = Convert.ToInt32(value); }

                                        if (name.Equals("dmg_low")) { effect[class_index].dmg_low = Convert.ToInt32(value); }

                                        if (name.Equals("drain")) { effect[class_index].drain = Convert.ToInt32(value); }

                                        if (name.Equals("drain_all")) { effect[class_index].drain_all = Convert.ToInt32(value); }

                                        if (name.Equals("ds")) { effect[class_index].ds = Convert.ToInt32(value); }

                                        if (name.Equals("dur")) { effect[class_index].dur = Convert.ToInt32(value); }

                                        if (name.Equals("dur_dmg")) { effect[class_index].dur_dmg = Convert.ToInt32(value); }

                                        if (name.Equals("dur_hp")) { effect[class_index].dur_hp = Convert.ToInt32(value); }

                                        if (name.Equals("dur_mp")) { effect[class_index].dur_mp = Convert.ToInt32(value); }

                                        if (name.Equals("elem_type")) { effect[class_index].elem_type = Convert.ToInt32(value); }

                                        if (name.Equals("mp_cost")) { effect[class_index].mp_cost = Convert.ToInt32(value); }

                                        if (name.Equals("mp_high")) { effect[class_index].mp_high = Convert.ToInt32(value); }

                                        if (name.Equals("mp_low")) { effect[class_index].mp_low = Convert.ToInt32(value); }

                                        if (name.Equals("particle_tile")) { effect[class_index].particle_tile = Convert.ToInt32(value); }

                                        if (name.Equals("particle_type")) { effect[class_index].particle_type = Convert.ToInt32(value); }

                                        if (name.Equals("resist_chance")) { effect[class_index].resist_chance = Convert.ToInt32(value); }

                                        if (name.Equals("rez")) { effect[class_index].rez = Convert.ToInt32(value); }

                                        if (name.Equals("sleep")) { effect[class_index].sleep = Convert.ToInt32(value); }

                                        if (name.Equals("special")) { effect[class_index].special = Convert.ToInt32(value); }

                                        if (name.Equals("stacking")) { effect[class_index].stacking = Convert.ToInt32(value); }

                                        if (name.Equals("target")) { effect[class_index].target = Convert.ToInt32(value); }

                                        if (name.Equals("when")) { effect[class_index].when = Convert.ToInt32(value); }

                                        // type calls gen_spell immediately with the lv and target
                                        // values already read, so both must come before type in
                                        // the section.
                                        if (name.Equals("type"))
                                        {
                                            x = Convert.ToInt32(value);

                                            gen_spell(class_index, effect[class_index].stat[7], x, effect[class_index].target);
                                        }
                                    }
                                }
                            }
                        }
                        n++;
                    }
                    i = 1;
                }
            }
            catch
            {
                // Dynamic content is switched off, but entries written before the failing line
                // keep their new values.
                dynamic_content = 0;
            }

        }

    }
}
