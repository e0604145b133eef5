using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input.Touch;

using System.Collections.Concurrent;

using Android.App;

#if IOS
using CoreGraphics;
using UIKit;
#endif

#if NETFX_CORE
using Windows.System.Threading;
using Windows.Networking.Sockets;
using Windows.Networking;
using Windows.Storage.Streams;
#endif

#if ANDROID
using Android.App;
using Android.Content;
using System.Net.Sockets;
#endif

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        public void setup_tower()
        {
            int id = 2847;
            int indexOffset;
            int gift;
            Vector2 VPos = choose_tower_place(2);

            npc[id].state = 0;
            npc[id].way[0].x = (int)VPos.X;
            npc[id].way[0].y = (int)VPos.Y;
            npc[id].cur_way = 0;
            set_npc(id, npc[id].way[0].x, npc[id].way[0].y);

            id = 2842;
            npc[id].state = 0;
            npc[id].way[0].x = (int)VPos.X;
            npc[id].way[0].y = (int)VPos.Y - 3;
            npc[id].cur_way = 0;
            set_npc(id, npc[id].way[0].x, npc[id].way[0].y);

            indexOffset = sub_zone;
            if (indexOffset > 13) indexOffset = 13;

            if (random.Next() % 100 < 20 + indexOffset && sub_zone >= 8)
            {
                if (sub_zone < 13) indexOffset = 0;
                else if (sub_zone < 18) indexOffset = 1;
                else if (sub_zone < 23) indexOffset = 2;
                else indexOffset = 3;

                gift = 5879 + indexOffset * 10 + random.Next() % 10;

                npc[id].inv_item[0] = gift;
                npc[id].inv_num[0] = 1;
            }
            else
            {
                if (indexOffset > 5) indexOffset = 5;

                int ran = random.Next() % 100 + 1;
                if (ran < indexOffset)
                    gift = 5606 + random.Next() % 5;
                else if (ran < indexOffset + 20)
                    gift = 5601 + random.Next() % 5;
                else gift = 1422 + random.Next() % 5;

                npc[id].inv_item[0] = gift;
                npc[id].inv_num[0] = 1;
            }

            // rest monster
            id = 2841;
            VPos = choose_tower_place(2);
            npc[id].state = 0;
            npc[id].way[0].x = (int)VPos.X;
            npc[id].way[0].y = (int)VPos.Y - 2;
            npc[id].cur_way = 0;
            set_npc(id, npc[id].way[0].x, npc[id].way[0].y);

            id = 2846;
            npc[id].state = 0;
            npc[id].way[0].x = (int)VPos.X;
            npc[id].way[0].y = (int)VPos.Y + 1;
            npc[id].cur_way = 0;
            set_npc(id, npc[id].way[0].x, npc[id].way[0].y);

            for (int c = 0; c < 3; c++)
            {
                id = 2843 + c;
                do
                {
                    VPos = choose_tower_place(1);
                    gift = (int)(Math.Abs(VPos.X - npc[2847].way[0].x) + Math.Abs(VPos.Y - npc[2847].way[0].y));

                    if (gift >= 12)
                    {
                        gift = (int)(Math.Abs(VPos.X - npc[2841].way[0].x) + Math.Abs(VPos.Y - npc[2841].way[0].y));
                        if (gift >= 10)
                            break;
                    }
                }
                while (true);

                npc[id].way[0].x = (int)VPos.X;
                npc[id].way[0].y = (int)VPos.Y;
                npc[id].cur_way = 0;
                set_npc(id, npc[id].way[0].x, npc[id].way[0].y);
                npc[id].state = 0;
                if (c > 0)
                {
                    indexOffset = sub_zone;
                    if (indexOffset > 5) indexOffset = 5;

                    int ran = random.Next() % 100 + 1;
                    if (ran == 1 && sub_zone > 8)
                    {
                        if (sub_zone < 13) indexOffset = 0;
                        else if (sub_zone < 18) indexOffset = 1;
                        else if (sub_zone < 23) indexOffset = 2;
                        else indexOffset = 3;

                        gift = 5879 + indexOffset * 10 + random.Next() % 10;

                    }
                    else if (ran < indexOffset)
                        gift = 5601 + random.Next() % 5;
                    else gift = 1422 + random.Next() % 5;

                    if (sub_zone == 1) npc[id].state = -2;
                    else if (sub_zone == 2 && c == 1) npc[id].state = -2;
                }
                else gift = 5878;


                npc[id].inv_item[0] = gift;
                npc[id].inv_num[0] = 1;
            }

            id = 2848;
            do
            {
                VPos = choose_tower_place(1);
                gift = (int)(Math.Abs(VPos.X - npc[2847].way[0].x) + Math.Abs(VPos.Y - npc[2847].way[0].y));

            }
            while (gift < 7);

            npc[id].way[0].x = (int)VPos.X;
            npc[id].way[0].y = (int)VPos.Y;
            npc[id].cur_way = 0;
            set_npc(id, npc[id].way[0].x, npc[id].way[0].y);
            npc[id].inv_item[0] = 4097;
            npc[id].inv_num[0] = 1;
            npc[id].state = 0;

            do
            {
                VPos = choose_tower_place(3);

                gift = (int)(Math.Abs(VPos.X - npc[2847].way[0].x) + Math.Abs(VPos.Y - npc[2847].way[0].y));

            }
            while (gift < 20);

            set_party((int)VPos.X, (int)VPos.Y);
            if (admin > 0) set_party(npc[2847].way[0].x, npc[2847].way[0].y);

            prepare_arena(113 + sub_zone - 1, 0);
            prepare_arena(113 + sub_zone - 1, -1);

            npc[2847].tile_monster = mobgroup[166].mob_active[1];
        }

        public void gen_weapon(int gw_id, int gw_lv, int gw_ehits, int gw_proc, float stat_mod, int gw_equip)
        {
            const float melee_max = 0.3f;
            const float melee_min = 1.7f;
            const float melee_lo_min = 0.594f;
            const float melee_lo = 0.3f;

            int id = gw_id;
            int s;
            float power, drop, min;
            int weapon_cls;

            if (gw_lv < 1) gw_lv = 1;
            item[id].slot = 0;
            if (item[id].tile < 1) item[id].tile = 5173;

            if (gw_lv <= 5)
            {
                min = melee_min;
                drop = melee_max;
            }
            else
            {
                min = melee_lo_min;
                drop = melee_lo;
            }
            item[id].value = (int)((gold_per_lv[gw_lv] * drop) / min);
            if (item[id].value < 1) item[id].value = 1;

            if (stat_mod >= 1.0)
                item[id].rarity = 2;

            weapon_cls = -1;
            if (gw_equip == 3 || gw_equip == 8) weapon_cls = 3;
            if (gw_equip == 4) weapon_cls = 0;
            if (gw_equip == 9) weapon_cls = 0;
            if (gw_equip == 6) weapon_cls = 2;
            if (gw_equip == 10) weapon_cls = 6;
            if (gw_equip == 5) weapon_cls = 4;
            if (gw_equip == 7) weapon_cls = 5;
            if (gw_equip == 1) weapon_cls = 5;

            if (weapon_cls >= 0)
            {
                if (stat_mod > 0f)
                {
                    for (s = 0; s < 12; s++)
                    {
                        if (s != 0 && s != 1 && s != 9 && s != 10 && s != 8)
                        {
                            float proc = 0.3f;
                            
                            if (cls[weapon_cls].mod[s] > 0)
                                item[id].stat[s] = (int)(0.5f + gw_lv * cls[weapon_cls].mod[s] * 0.35f * stat_mod * proc);
                        }
                    }
                }
            }
            
            for (s = 0; s < 12; s++)
            {
                item[id].value += item[id].stat[s] * 10;
            }

            if (item[id].effect > 0)
                item[id].value += (int)(item[id].value * 0.25f);

            item[id].value += 5 - item[id].value % 5;

            power = gw_lv * 2;
            if (stat_mod >= 1)
                power += ((stat_mod - 1) * power * 0.1f + 2);
            item[id].ehits = gw_ehits;
            if (gw_ehits > 0)
                item[id].stat[0] = (int)(power / 2 + 0.5f);
            else
                item[id].stat[0] = (int)(power + 0.5f);

            if (gw_proc > 0)
            {
                item[id].effect = gw_proc;
                item[id].effect_type = -3;
            }

            item[id].stat[7] = gw_lv;

            if (gw_equip == 0)
            {
                item[id].cls[2] = 1;
                item[id].cls[0] = 1;
                item[id].cls[1] = 1;
            }
            if (gw_equip == 1)
            {
                item[id].cls[4] = 1;
                item[id].cls[5] = 1;
            }
            if (gw_equip == 4)
            {
                item[id].cls[0] = 1;
                item[id].cls[1] = 1;
            }
            if (gw_equip == 5)
            {
                item[id].cls[4] = 1;
                item[id].cls[1] = 1;
            }
            if (gw_equip == 10)
            {
                item[id].cls[6] = 1;
            }
            if (gw_equip == 9)
            {
                item[id].cls[1] = 1;
            }
            if (gw_equip == 6)
            {
                item[id].cls[2] = 1;
            }
            if (gw_equip == 7)
            {
                item[id].cls[5] = 1;
            }
            if (gw_equip == 8)
            {
                item[id].cls[3] = 1;
            }
            if (gw_equip == 2)
            {
                item[id].cls[2] = 1;
                item[id].cls[0] = 1;
                item[id].cls[4] = 1;
                item[id].cls[5] = 1;
                item[id].cls[1] = 1;
            }
            if (gw_equip == 3)
            {
                item[id].cls[3] = 1;
            }
        }

        void gen_item(int gi_id, int gi_lv, float gi_value_pct, float gi_use_num, int gi_effect, int gi_eff_type)
        {
            int id = gi_id;
            float value;
            float use_num = gi_use_num;
            float value_pct = gi_value_pct;
            float cost = 0.1f;

            item[id].stat[7] = gi_lv;
            item[id].effect = gi_effect;
            item[id].effect_type = gi_eff_type;

            value = gold_per_lv[gi_lv] * cost * (value_pct / use_num);

            item[id].value = (int)value;
            if (item[id].value < 1) item[id].value = 1;
        }

        void gen_armor(int ga_id, int ga_lv, int ga_slot, int ga_type, float stat_mod)
        {
            const float armor_cost_max = 1.75f;
            const float armor_cost_min = 3.0f;
            const float armor_cost_lo_max = 0.3f;
            const float armor_cost_lo_min = 0.79200006f;

            const float percent = 0.333f;

            int id = ga_id;
            int s;
            int armor_cls = -1;

            item[id].slot = ga_slot;
            item[id].stat[7] = ga_lv;

            if (item[id].tile < 1)
            {
                if (ga_slot == 1) item[id].tile = 5174;
                if (ga_slot == 2) item[id].tile = 5175;
                if (ga_slot == 3) item[id].tile = 5176;
            }

            float power = ga_lv * 2;
            float pct = 0;
            if (ga_type == 0 || ga_type == 7)
            {
                if (ga_slot == 1) pct = 0.4f;
                if (ga_slot == 2) pct = 0.7f;
                if (ga_slot == 3) pct = 0.3f;
                item[id].cls[0] = 1;
                armor_cls = 0;
                item[id].cls[1] = 1;
            }
            else if (ga_type == 1)
            {
                if (ga_slot == 1) pct = 0.25f;
                if (ga_slot == 2) pct = 0.5f;
                if (ga_slot == 3) pct = 0.25f;
                item[id].cls[3] = 1;
                item[id].cls[2] = 1;
                item[id].cls[6] = 1;
            }
            else if (ga_type == 2)
            {

                if (ga_slot == 1) pct = 0.2f;
                if (ga_slot == 2) pct = 0.4f;
                if (ga_slot == 3) pct = 0.15f;
                item[id].cls[4] = 1;
                item[id].cls[5] = 1;
                item[id].cls[1] = 1;
                armor_cls = 5;
            }
            else if (ga_type == 3)
            {

                if (ga_slot == 1) pct = 0.25f;
                if (ga_slot == 2) pct = 0.5f;
                if (ga_slot == 3) pct = 0.25f;
                item[id].cls[2] = 1;
                armor_cls = 2;
            }
            else if (ga_type == 8)
            {

                if (ga_slot == 1) pct = 0.3f;
                if (ga_slot == 2) pct = 0.4f;
                if (ga_slot == 3) pct = 0.3f;
                item[id].cls[6] = 1;
                armor_cls = 6;
            }
            else if (ga_type == 4)
            {

                if (ga_slot == 1) pct = 0.25f;
                if (ga_slot == 2) pct = 0.55f;
                if (ga_slot == 3) pct = 0.2f;
                item[id].cls[3] = 1;
                armor_cls = 3;
            }
            else if (ga_type == 5)
            {
                if (ga_slot == 1) pct = 0.25f;
                if (ga_slot == 2) pct = 0.5f;
                if (ga_slot == 3) pct = 0.25f;
                item[id].cls[5] = 1;
                armor_cls = 5;
            }
            else if (ga_type == 6)
            {

                if (ga_slot == 1) pct = 0.1f;
                if (ga_slot == 2) pct = 0.6f;
                if (ga_slot == 3) pct = 0.3f;
                item[id].cls[4] = 1;
                item[id].cls[1] = 1;
                armor_cls = 4;
            }

            power = power * pct + 0.5f + 2;
            if (stat_mod >= 1)
                power += ((stat_mod - 1) * power * 0.2f + 2);

            if (power < 1) power = 1;

            if (stat_mod >= 1)
                item[id].rarity = 2;

            if (stat_mod > 0f && armor_cls > -1)
            {
                for (s = 0; s < 12; s++)
                {
                    if (s != 0 && s != 1 && s != 9 && s != 10 && s != 8)
                    {
                        float proc = 0;
                        if (ga_slot == 1) proc = 0.2f;
                        if (ga_slot == 2) proc = 0.4f;
                        if (ga_slot == 3) proc = 0.1f;
                        
                        if (cls[armor_cls].mod[s] > 0)
                            item[id].stat[s] = (int)(0.5f + ga_lv * cls[armor_cls].mod[s] * 0.35f * stat_mod * proc);
                        
                    }
                }
            }

            float min;
            float drop;
            if (ga_lv <= 5)
            {
                min = armor_cost_min;
                drop = armor_cost_max;
            }
            else
            {
                min = armor_cost_lo_min;
                drop = armor_cost_lo_max;
            }
            float percent_multi = pct / percent;
            item[id].value = (int)((gold_per_lv[ga_lv] * drop) / min * percent_multi);
            if (item[id].value < 1) item[id].value = 1;

            for (s = 0; s < 12; s++)
            {
                item[id].value += item[id].stat[s] * 10;
            }

            item[id].stat[1] = (int)power;
        }

        float spell_power(int sp_effect, int sp_pc)
        {
            const float pow_max = 2.5f;
            int lv = effect[sp_effect].stat[7];

            float pct = pc[sp_pc].stat_cur[5] / (float)level_up[pc[sp_pc].cls, lv, 5];
            if (pct <= 1) pct = 1;

            float pow = pow_max;
            if (effect[sp_effect].dmg_high > 0) pow = 100;
            if (pct > pow && pow > 0) pct = pow;

            return pct;
        }
        

        void gen_spell(int mc_id, int mc_lv, int mc_type, int mc_target)
        {
            effect[mc_id].stat[7] = mc_lv;
            int id = mc_id;
            int id_lv = mc_lv;
            effect[mc_id].type = mc_type;
            float pct = 1;
            float div;
            float power;
            int party = 0;
            float cost;

            if (id_lv <= 5)
                div = 5 + id_lv;
            else
                div = 10 + (10 * (id_lv / 100.00f));
            cost = level_value[4, id_lv, 7];
            cost += level_value[5, id_lv, 7];
            cost /= 2;
            cost = cost / div;

            effect[mc_id].target = mc_target;

            if (mc_target == 2 || mc_target == 3)
                party = 1;

            if (mc_type > 0)
            {
                float level_mult;
                float heal_mult = 1;
                if (id_lv > 100)
                {
                    level_mult = (19 + (id_lv - 100));
                    heal_mult = (5 + (id_lv - 100) / 2);
                }
                else if (id_lv > 95)
                {
                    level_mult = 5.75f;
                    heal_mult = 5.75f;
                }
                else if (id_lv > 90)
                {
                    level_mult = 4.25f;
                    heal_mult = 4.25f;
                }
                else if (id_lv > 80)
                {
                    level_mult = 2.75f;
                    heal_mult = 2.75f;
                }
                else if (id_lv > 75)
                {
                    level_mult = 2.25f;
                    heal_mult = 2.25f;
                }
                else if (id_lv > 70)
                {
                    level_mult = 1.75f;
                    heal_mult = 1.75f;
                }
                else
                    level_mult = 1.0f;

                if (mc_type == 2)
                {
                    effect[id].tile = 1356;
                    effect[id].hp_high = (int)(level_value[2, id_lv, 6] * 0.75f * level_mult);
                    pct = 0.75f * heal_mult;
                    if (party > 0)
                    {
                        pct *= 1.5f * 1.5f;
                        effect[id].tile = 1366;
                        effect[id].hp_high = (int)(level_value[2, id_lv, 6] * 0.45f * level_mult);
                    }
                }
                else if (mc_type == 13)
                {
                    effect[id].tile = 1381;
                    effect[id].stat[6] = (int)((float)((level_up[5, id_lv, 6] + level_up[4, id_lv, 6]) / 2.0f) * 0.25f);
                    effect[id].dur_mp = (int)(level_value[5, id_lv, 7] / 90 * level_mult);
                    if (effect[id].dur_mp < 1) effect[id].dur_mp = 1;
                    effect[id].dur = 13;
                    pct = AVATAR_SCALE * heal_mult;
                    effect[id].stacking = 6;
                    if (party > 0)
                    {
                        effect[id].tile = TS_SPELLS + 32;
                        pct *= 2.5f;
                    }
                }
                else if (mc_type == 15)
                {
                    effect[id].when = 1;
                    effect[id].tile = 4678;
                    effect[id].sleep = 1;
                    effect[id].break_chance = 25;
                    effect[id].resist_chance = 20;
                    effect[id].dur = 4;
                    effect[id].bad = 1;
                    effect[id].col = Color.Blue;

                    pct = 0.65f;
                    if (party > 0)
                    {
                        effect[id].dur = 3;
                        effect[id].tile = 4679;
                        pct *= 1.5f;
                        effect[id].resist_chance = 25;
                    }
                }
                else if (mc_type == 14)
                {
                    effect[id].tile = 1385;
                    effect[id].stat[5] = (int)((float)((level_up[5, id_lv, 5] + level_up[4, id_lv, 5]) / 2.0f) * 0.25f);
                    effect[id].dur = 13;

                    pct = 0.66f;
                    effect[id].stacking = 9;
                    if (party > 0) pct *= 2.5f;
                }
                else if (mc_type == 11)
                {
                    effect[id].tile = 1383;
                    effect[id].stat[2] = (int)(level_up[3, id_lv, 2] * 0.1f);
                    effect[id].dur = 13;

                    pct = 0.66f;
                    effect[id].stacking = 7;
                    if (party > 0) pct *= 2.5f;
                }
                else if (mc_type == 12)
                {
                    effect[id].tile = 1384;
                    effect[id].stat[3] = (int)(level_up[2, id_lv, 3] * 0.1f);
                    effect[id].dur = 13;

                    pct = 0.66f;
                    effect[id].stacking = 8;
                    if (party > 0) pct *= 2.5f;
                }
                else if (mc_type == 8)
                {
                    effect[id].tile = 1364;
                    effect[id].stat[1] = (int)(level_value[2, id_lv, 8] * 0.25f * (level_mult / 2.0f));
                    effect[id].stat[4] = (int)(level_up[0, id_lv, 4] * 0.25f * (level_mult / 2.0f));
                    effect[id].ds = (int)(level_value[2, id_lv, 5] / 10 * (level_mult / 2.0f));
                    effect[id].dur = 10;
                    effect[id].particle_tile = 1692;
                    effect[id].particle_type = 1;

                    pct = 0.85f * heal_mult;
                    effect[id].stacking = 4;
                    if (party > 0) pct *= 2.75f;
                }
                else if (mc_type == 10)
                {
                    effect[id].tile = 1353;
                    effect[id].when = 1;
                    effect[id].bad = 1;
                    effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.75f * level_mult);
                    effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 1.25f * level_mult);
                    effect[id].dur_dmg = (int)(level_value[2, id_lv, 5] * 0.66f * level_mult);
                    effect[id].stat[2] = -(int)((float)((level_up[3, id_lv, 2] + level_up[2, id_lv, 2]) / 2.0f) * 0.1);
                    effect[id].dur = 4;
                    effect[id].counters = 1;
                    effect[id].particle_tile = 1693;
                    effect[id].particle_type = 1;

                    pct = 1f * heal_mult;
                    if (party > 0)
                    {
                        effect[id].tile = 5363;
                        pct *= 2.5f;
                        effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.5f * level_mult);
                        effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 1d * level_mult);
                        effect[id].dur_dmg = (int)(level_value[2, id_lv, 5] * 0.45f * level_mult);
                        effect[id].stat[2] = -(int)((float)((level_up[3, id_lv, 2] + level_up[2, id_lv, 2]) / 2.0f) * 0.15);
                    }
                }
                else if (mc_type == 5)
                {
                    effect[id].when = 1;
                    effect[id].bad = 1;
                    effect[id].tile = 1362;
                    effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.9f * level_mult);
                    effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 1.1f * level_mult);
                    effect[id].drain = (int)(level_value[2, id_lv, 5] * 0.4f * level_mult);
                    effect[id].drain_all = 0;

                    pct = 0.8f * heal_mult;
                    if (party > 0)
                    {
                        effect[id].tile = 1367;
                        effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.6f * level_mult);
                        effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 0.9f * level_mult);
                        effect[id].drain_all = (int)(level_value[2, id_lv, 5] * 0.25f * level_mult);
                        effect[id].drain = 0;
                        effect[id].particle_tile = 1695;
                        effect[id].particle_type = 0;
                        pct *= 1.7f * 2.0f;
                    }
                }
                else if (mc_type == 9)
                {
                    effect[id].tile = TS_SPELLS;
                    effect[id].dur_hp = (int)(level_value[2, id_lv, 6] * 0.75f * 0.1 * level_mult);
                    effect[id].dur = 15;
                    pct = 0.75f * heal_mult;
                    effect[id].stacking = 1;
                    if (party > 0)
                    {
                        effect[id].tile = 1373;
                        pct *= 2.5f;
                        effect[id].dur_hp = (int)(level_value[2, id_lv, 6] * 0.6f * 0.1 * level_mult);
                    }
                }
                else if (mc_type == 3)
                {
                    effect[id].tile = 1350;
                    effect[id].dur_hp = (int)(level_value[2, id_lv, 6] * 0.3f * level_mult);
                    effect[id].dur = 4;
                    effect[id].tile = 1373;
                    pct = 0.9f * heal_mult;
                    effect[id].stacking = 5;
                    if (party > 0)
                    {
                        pct *= 2.5f;
                        effect[id].tile = 1350;
                        effect[id].dur_hp = (int)(level_value[2, id_lv, 6] * 0.19f * level_mult);
                    }
                }
                else if (mc_type == 7)
                {
                    effect[id].tile = 1365;
                    effect[id].ds = (int)(level_value[2, id_lv, 5] / 6f * level_mult);
                    effect[id].particle_tile = 1694;
                    effect[id].particle_type = 1;
                    effect[id].dur = 8;

                    pct = 0.4f * heal_mult;
                    effect[id].stacking = 3;
                    effect[id].particle_tile = 1694;
                    effect[id].particle_type = 1;
                    if (party > 0)
                    {
                        pct *= 2.5f;
                        effect[id].ds = (int)(level_value[2, id_lv, 5] / 4.5f * level_mult);
                    }
                }
                else if (mc_type == 1)
                {
                    effect[id].when = 1;
                    effect[id].bad = 1;
                    effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 1.35f * level_mult);
                    effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 1.85f * level_mult);

                    pct = 0.66f * heal_mult;
                    if (party > 0)
                    {
                        pct *= 3.25f;
                        effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.65f * level_mult);
                        effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 0.95f * level_mult);
                    }
                }
                else if (mc_type == 16)
                {
                    effect[id].when = 1;
                    effect[id].bad = 1;
                    effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.65f * level_mult);
                    effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 1.05f * level_mult);

                    pct = AVATAR_SCALE * heal_mult;
                    if (party > 0)
                    {
                        pct *= 3.75f;
                        effect[id].dmg_low = (int)(level_value[2, id_lv, 5] * 0.3f * level_mult);
                        effect[id].dmg_high = (int)(level_value[2, id_lv, 5] * 0.5f * level_mult);
                    }
                }
            }

            power = cost * pct;
            int mp_cost = (int)(power + 0.5f);
            if (mp_cost < 2) mp_cost = 2;
            effect[id].mp_cost = mp_cost;
        }
        public void gen_group(int gg_id, int gg_lv)
        {
            int m, l, s, m2, r, mg_max, mg_lv, proc, range;
            int has_mob = 0;
            int gg_m, gg_mrand;
            int mrand = 1;

            gg_m = 0;
            for (m = 0; m < 298; m++)
                if (mob[m].active == 1 && gg_m < mob[m].stat_base[7])
                {
                    gg_m = mob[m].stat_base[7];
                    if (gg_m <= gg_lv + 1 && mob[m].mod < 2)
                        mrand = m;
                }
            gg_mrand = mrand;

            mg_max = 0;
            mg_lv = 0;
            range = 2;
            if (gg_lv <= 10)
                range = 1;
            if (arena_fight > 0 && (mg_lv >= 52 && mg_lv <= 62))
                range = 1;
            if (gg_lv > 80)
                range = 1;
            if (gg_lv - range > gg_m)
                gg_lv = gg_m + range;
            mg_lv = gg_lv;

            mg_max = gg_id;
            for (m = 0; m < 10; m++) mobgroup[mg_max].mob_active[m] = 0;
            for (m = 0; m < 10; m++) mobgroup[mg_max].mob_chance[m] = 0;

            mobgroup[mg_max].mob_num = mobs_per_fight[mg_lv];
            if (arena_fight > 0) mobgroup[mg_max].mob_num = 8;

            m2 = 0;
            has_mob = 0;
            r = 0;

            // Get Number of Mobs to pick from
            for (m = 0; m < 298; m++)
                if (mob[m].arena != 1 && m != 55 && mob[m].mod <= 2 && mob[m].active > 0 &&
                    mob[m].stat_base[7] >= mg_lv - range &&
                    mob[m].stat_base[7] <= mg_lv + range)
                    m2++;

            l = (int)(100f / m2);
            s = l;

            for (m = 0; m < 298; m++)
                if (mob[m].arena != 1 && m != 55 && mob[m].mod <= 2 && mob[m].active > 0 &&
                    mob[m].stat_base[7] >= mg_lv - range && mob[m].stat_base[7] <= mg_lv + range)
                {
                    has_mob = 1;
                    mobgroup[mg_max].mob_active[r] = m;
                    mobgroup[mg_max].mob_chance[r] = s;
                    r++;
                    s += l;

                    if (r >= 9)
                        break;
                }

            if (m2 > 0)
                mobgroup[mg_max].mob_chance[r - 1] = 100;

            if (has_mob == 0)
            {
                mobgroup[mg_max].mob_active[0] = gg_mrand;
                mobgroup[mg_max].mob_chance[r] = 100;
            }
        }
        void gen_mob(int gm_id, int gm_lv, int gm_class, float gm_mod, float gm_dmgt)
        {
            const float log_bonus_max = 3.5f;
            const float base_lv_mod = 0.2f;
            const float base_mod = 0.8f;

            int id;
            int mob_cls;
            float hit, stat_mult, mod_added, exp_mod;
            float core_bonus;
            core_bonus = exp_mod = 0;
            mod_added = 1;
            
            if (gm_mod < 2f && zone.id != 14)
            {
                if (gm_lv >= 105)
                {
                    core_bonus = 10 + ((gm_lv - 106) / 24.0f * 48);
                    mod_added = 1 + ((gm_lv - 106) / 24.0f * 2);
                    
                    exp_mod = log_bonus_max;
                }
                else if (gm_lv >= 81)
                {
                    core_bonus = 1.15f + ((gm_lv - 81) / 19.0f * 6);
                    
                    exp_mod =   2.25f;
                }
                else if (gm_lv >= 70)
                {
                    core_bonus = gm_mod * (0.1f + (gm_lv - 70) / 100f * 4.5f);
                    exp_mod = 0.1f;
                }
            }
            float log_final = base_mod + exp_mod + gm_mod * base_lv_mod;

            mob[gm_id].exp = (int)(gm_lv * log_final);
            
            gm_mod += core_bonus;

            id = gm_id;
            mob[id].stat_base = new int[12];
            mob[id].elem_resist = new float[ELEMENTS];

            mob[id].drop = new int[10];
            mob[id].drop_chance = new int[10];
            mob[id].level_value = new float[9];
            mob[id].buff = new int[8];
            mob[id].buff_when = new int[8];
            mob[id].buff_text = new string[8];
            mob[id].buff_innate = new int[8];

            for (int s = 0; s < 12; s++)
                mob[id].stat_base[s] = 1;

            for (int s = 0; s < 10; s++)
                mob[id].drop[s] = mob[id].drop_chance[s] = 0;

            mob[gm_id].day_on = mob[gm_id].night_on = 1;
            mob[gm_id].mod = gm_mod;

            id = gm_lv;

            mob[gm_id].stat_base[7] = gm_lv;
            mob[gm_id].cls = gm_class;

            mob_cls = gm_class;

            float dex_mult = cls[mob_cls].mod[3];
            float wis_mult = cls[mob_cls].mod[6];
            float int_mult = cls[mob_cls].mod[5];
            float mp_mult = cls[mob_cls].mod[10];
            float sum_sd = level_value[2, id, 5] + level_value[0, id, 5] + level_value[3, id, 5] + level_value[4, id, 5];

            stat_mult =  50;

            // Monster Number of Attacks Setting
            float hits = mobs_per_fight[id] / mob[gm_id].mod;
            float ds = sum_sd * rounds_per_fight[id] / hits;

            ds += ((cls[mob_cls].mod[4] - 3) / 3.0f / 2.0f) * ds;
            
            if (ds < 1) ds = 1;

            // Monster Power Setting
            hit = level_value[2, id, 6] / pc_life_attacks[id] * gm_mod;

            // Monster Difficulty (Boss Boost Bonus) Input (gm_dmgt)
            hit += ((cls[mob_cls].mod[2] + cls[mob_cls].mod[3] - 6) / 6.0f / 2.0f) * hit;
            if (gm_dmgt > 0) hit = gm_dmgt;

            // Weapon Power
            mob[gm_id].stat_base[1] = (int)level_value[0, id, 2];
            
            // Arena Monster Adjustments
            if (zone.id == 14)
            {
                float monMod = 0.75f;
                if (arena_lv >= 70)
                {
                    monMod = 0.55f;
                }
                mob[gm_id].exp = (int)(mob[gm_id].exp * monMod);
            }


            // Coin Value of Monster Drop
            mob[gm_id].coins = (int)(((gold_per_lv[gm_lv] / mobs_per_lv[gm_lv]) * log_final) * 0.5);
            if (mob[gm_id].coins < 1) mob[gm_id].coins = 1;

            if (mob[gm_id].exp < 1) mob[gm_id].exp = 1;

            mob[gm_id].stat_base[4] = 0;

            mob[gm_id].stat_base[6] = (int)(id * wis_mult * gm_mod + (gm_mod - 1) * stat_mult);
            mob[gm_id].stat_base[5] = (int)(id * int_mult * gm_mod + (gm_mod - 1) * stat_mult);

            mob[gm_id].stat_base[2] = 0;

            mob[gm_id].stat_base[3] = (int)(id * dex_mult);

            mob[gm_id].level_value[4] = mob[gm_id].stat_base[3] / stat_mult;

            hit = hit / (1 + mob[gm_id].level_value[4]);

            float new_hit;
            float new_hit2;
            if (cls[mob_cls].mod[11] > 0)
            {
                new_hit = (hit / 2.0f);
                new_hit2 = (hit / 2.0f);
            }
            else
            {
                new_hit = hit;
                new_hit2 = 0;
            }
            float new_hit_final = new_hit + new_hit2;

            // Set Monster  Weapon
            mob[gm_id].stat_base[0] = (int)((new_hit_final));

            mob[gm_id].stat_base[9] = (int)ds;
            
            mob[gm_id].stat_base[10] = (int)(id * mp_mult);
            mob[gm_id].level_value[0] = new_hit;
            mob[gm_id].level_value[1] = new_hit2;

            mob[gm_id].level_value[2] = mob[gm_id].level_value[0] + mob[gm_id].level_value[1];
            mob[gm_id].level_value[3] = mob[gm_id].level_value[2] + mob[gm_id].level_value[2] * (mob[gm_id].stat_base[2] / stat_mult);
            mob[gm_id].level_value[5] = mob[gm_id].level_value[3] + mob[gm_id].level_value[3] * mob[gm_id].level_value[4];


            mob[gm_id].level_value[6] = mob[gm_id].stat_base[9] + mob[gm_id].stat_base[9] * (mob[gm_id].stat_base[4] / (float)stat_mult);
            mob[gm_id].level_value[7] = mob[gm_id].stat_base[10] + mob[gm_id].stat_base[10] * (mob[gm_id].stat_base[6] / (float)stat_mult);


            mob[gm_id].stat_base[9] = (int)(mob[gm_id].stat_base[9] * mod_added);
            mob[gm_id].level_value[7] = ds;
            mob[gm_id].mod -= core_bonus;
        }
    }
}
