/*
 * Builds a modal window describing one spell, for either a known spell (source 3) or an active
 * buff (source 4), and fills it with info buttons and action buttons. The first info line appears
 * only for source 3, then a description button, then a bottom row of action buttons whose set
 * depends on source, mode and the effect's fields. Each button is added with the new window's id,
 * so closing or acting on the window goes through the handlers for those button ids.
 */
#region Using Statements

using System;
using System.IO.IsolatedStorage;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace db1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        /// <summary>
        /// Holds one of the MODE_ values. The numbers are not contiguous (8, 9 and 12 are skipped),
        /// so they cannot index a dense array.
        /// </summary>
        public int mode = 1;




        /// <summary>
        /// For source 4, val is used as an index into pc[p_id].buff; in both cases val is also
        /// passed on as the value of the Remove, Forget, Swap and Cast buttons.
        /// </summary>
        public void open_spell(int spell_id, int p_id, int source, int val, int val2) // source( 3:cast spell 4:buff index)
        {
            int ww, btn_inc, xx, yy, spell_level;
            // The three flags start at zero and each gate one group of bottom-row buttons.
            int remove_flag = 0; int forget_flag = 0; int cast_flag = 0;
            spell_level = val;

            int id = spell_id;
            int avatar_id = p_id;

            int w = 21;
            int h = 11;
            // With w=21 and h=11, integer division places the window at 12-10=2 and 7-5=2. The
            // rest of the body runs only when add_window returns a positive id.
            if ((ww = add_window(0, 0, 0, 0, effect[id].name, 12 - w / 2, 7 - h / 2, w, h, null, null, 0, 0.65f)) > 0)
            {
                window[ww].focus = 1;
                window[ww].done = 1;

                btn_inc = 32;
                yy = 48;

                int stile = effect[id].tile;
                string str;


                str = "";
                if (source == 3)
                {
                    str = "Lv. " + effect[id].stat[7] + ", Mana Cost: " + effect[id].mp_cost;
                    Color temp_color = Color.LightGreen;
                    // The line turns coral when stat_cur[10] is below mp_cost, and stays light
                    // green otherwise.
                    if (pc[avatar_id].stat_cur[10] < effect[id].mp_cost)
                        temp_color = Color.LightCoral;
                    if ((xx = add_button(0, avatar_id, 0, null, 96, yy, temp_color, 0, 0, 2, AVATAR_SCALE, str, null, ww, 0)) > 0)
                    {
                        button[xx].locked = 1; button[xx].align_text = 1;
                    }
                    yy += 48;
                }

                str = "Description: " + effect[id].description;
                if (source == 3)
                {
                    // A spell_power of 1.25 gives (int)(125-100) = 25. The float is truncated, so
                    // amplification below 1% shows nothing.
                    int amp = (int)((spell_power(id, avatar_id) * 100f) - 100f);
                    if (amp > 0 && effect[id].rez < 1)
                        str += "\n\nYour Focus may amplify ths spell, increasing the base effect up to " + amp + "%.";
                }
                else if (source == 4 && pc[avatar_id].buff[spell_level].spell_mod != 1f)
                    str += "\n\nThis spell was amplified by the caster, increasing the base effect by " + ((int)(pc[avatar_id].buff[spell_level].spell_mod * 100f) - 100) + "%.";
                if ((xx = add_button(0, avatar_id, 0, null, btn_inc, yy, Color.White, 34, stile, 2, 1f, null, str, ww, 0)) > 0)
                {
                    button[xx].locked = 1; button[xx].align_text = 1;
                }

                // The action row is positioned before any later height change, so it stays put if
                // the window grows for the swap row.
                yy = window[ww].h - 48 - 64;
                btn_inc = 32;
                if (effect[id].bad == 0 && source == 4)
                    remove_flag = 1;
                if (source == 3)
                    forget_flag = 1;
                if (source == 3)
                    cast_flag = 1;
                // Mode 11 never offers Forget, and it drops Cast for effects with when==2. Other
                // modes drop Cast for when==1 instead.
                if (mode == 11)
                {
                    forget_flag = 0;
                    if (effect[id].when == 2)
                        cast_flag = 0;
                }
                else
                {
                    if (effect[id].when == 1)
                        cast_flag = 0;
                }
                // These checks only clear cast_flag, so each condition can veto casting but none
                // can enable it.
                if (cast_flag == 1 && effect[id].bad == 1 && mode == 1)
                    cast_flag = 0;
                if (cast_flag == 1 && pc[avatar_id].stat_cur[9] < 1)
                    cast_flag = 0;
                // Mode 11 uses a cancel button id instead of the plain DONE button, at the same
                // leftmost slot.
                if (mode == 11)
                    xx = add_button(BTN_FIGHT_CANCEL, 0, 0, null, btn_inc, yy, new Color(231, 221, 208), 33, 0, 1, 1f, "Cancel", null, ww, 0);
                else
                    xx = add_button(1, 0, 0, null, btn_inc, yy, new Color(231, 221, 208), 33, 0, 1, 1f, "DONE", null, ww, 0);
                if (remove_flag == 1)
                {
                    // Each extra action shifts 160 to the right: Done at 32, then 192, 352, 512.
                    btn_inc += 160;
                    xx = add_button(25, avatar_id, val, null, btn_inc, yy, Color.LightBlue, 33, 0, 1, 1f, "Remove", null, ww, 0);
                }
                if (forget_flag == 1)
                {
                    btn_inc += 160;
                    xx = add_button(33, avatar_id, val, null, btn_inc, yy, Color.LightCoral, 33, 0, 1, 1f, "Forget", null, ww, 0);
                    // Growing the height by 64 and moving the window up by 32 keeps it centred on
                    // the same point.
                    window[ww].h += 64; window[ww].y -= 32;
                    for (int i = 0; i < 8; i++)
                    {
                        // Eight swap buttons run from x=24 to 24+7*80=584, each sitting 38 above
                        // the enlarged bottom edge.
                        xx = add_button(BTN_SPELL_SWAP, avatar_id, val, null, 24 + (i * 80), window[ww].h - 38, Color.Green, 31, 0, 1, 1f, "Swap:" + (i + 1), null, ww, 0);
                        // val3 records the 0-based slot, while the label shows it 1-based.
                        button[xx].val3 = i;
                    }
                }
                if (cast_flag == 1)
                {
                    btn_inc += 160;
                    // In mode 11, targets 1 and 2 hand off to target selection, and the button
                    // carries the spell name in sval.
                    if (mode == 11 && (effect[id].target == 1 || effect[id].target == 2))
                    {
                        if ((xx = add_button(BTN_FIGHT_GET_TARGET, id, 0, null, btn_inc, yy, Color.LimeGreen, 33, 0, 1, 1f, "Cast", null, ww, 0)) > 0) button[xx].sval = effect[id].name;
                    }
                    else if (effect[id].target == 3)
                    {
                        // Party casts and self casts share button id 34 and differ only by val3,
                        // which is 13 for party and 8 plus the avatar id for self.
                        if ((xx = add_button(34, avatar_id, val, null, btn_inc, yy, Color.LimeGreen, 33, 0, 1, 1f, "Cast on Party", null, ww, 0)) > 0) button[xx].val3 = 13;
                    }
                    else if (effect[id].target == -1)
                    {
                        if ((xx = add_button(34, avatar_id, val, null, btn_inc, yy, Color.LimeGreen, 33, 0, 1, 1f, "Cast on Self", null, ww, 0)) > 0) button[xx].val3 = 8 + avatar_id;
                    }
                    else
                    {
                        xx = add_button(36, avatar_id, val, null, btn_inc, yy, Color.LimeGreen, 33, 0, 1, 1f, "Cast Single", null, ww, 0);
                        // The repeat button is offered only outside mode 11, for target -2, and
                        // when mp_cost fits within stat_cur[10].
                        if (mode != 11 && effect[id].target == -2 && effect[id].mp_cost <= pc[avatar_id].stat_cur[10])
                        {
                            btn_inc += 160;
                            xx = add_button(BTN_CAST_4, avatar_id, val, null, btn_inc, yy, Color.LimeGreen, 33, 0, 1, 1f, "Cast 4 Times", null, ww, 0);
                        }
                    }
                }
            }
        }
    }
}
