/*
 * Chooses a display tile for one map cell and builds the on-screen party and inventory UI.
 * get_tile starts from the cell's default tile in the block table. For interior cells it reads the
 * surrounding grid values and overrides that default through a chain of edge, border, cap and
 * three-way rules. For some block ids it also writes tiles into neighbouring cells of grid_tile
 * and grid_top. set_ui closes every window except index 0 and records ui_type and ui_val. It then
 * adds either a full-screen overlay holding a character sheet or an inventory grid, or, in mode 1
 * with no member selected, a column of corner buttons. Every call ends by adding four party
 * summary windows.
 */
using System;
using System.Linq;
using Android.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace db1
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Returns the tile id to draw at (x, y). Rule groups run in a fixed order and each may
        /// overwrite result, so the last group that matches wins. Some groups also write
        /// neighbouring grid_tile or grid_top cells as a side effect, so calling this changes
        /// shared state beyond its return value.
        /// </summary>
        public int get_tile(int x, int y)
        {
            int cur;
            int match;
            int dir;
            int edge;
            int result;
            int right;
            int count;
            int up;
            int down;
            int left;
            int trail;
            int[] near = new int[10];
            // cur is the block id at the cell; the block table entry for it supplies the fallback
            // tile, which is returned unchanged for cells on the outermost row or column.
            cur = this.grid[x, y];
            result = this.block[this.grid[x, y]].tile;
            // Every rule below reads at least one orthogonal neighbour, so a one-cell margin is
            // required; cells touching the zone edge skip all rules.
            if (x > 0 && x < this.zone.w - 1 && y > 0 && y < this.zone.h - 1)
            {
                // near is laid out like a numeric keypad with row y-1 on top: 1,2,3 are (x-1..x+1,
                // y-1), 4,5,6 are row y, 7,8,9 are row y+1; index 0 is unused.
                near[1] = this.grid[x - 1, y - 1];
                near[2] = this.grid[x, y - 1];
                near[3] = this.grid[x + 1, y - 1];
                near[4] = this.grid[x - 1, y];
                near[5] = this.grid[x, y];
                near[6] = this.grid[x + 1, y];
                near[7] = this.grid[x - 1, y + 1];
                near[8] = this.grid[x, y + 1];
                near[9] = this.grid[x + 1, y + 1];
                // This group also reads grid[x, y+2] and neighbouring grid_tile cells, so it needs
                // a two-cell margin from the zone edge.
                if (x > 1 && x < this.zone.w - 2 && y > 1 && y < this.zone.h - 2)
                {
                    // These rules only apply to cells that are not block 57 themselves; they pick
                    // a tile in the 1617–1635 range based on where block 57 touches the cell.
                    match = 57;
                    if (cur != match)
                    {
                        edge = 1617;
                        // Block 57 below decides first; for example block 57 both below and to the
                        // right gives edge + 3 = 1620, and the left-side pair is then not checked.
                        if (near[8] == match && near[6] == match)
                            result = edge + 3;
                        else if (near[8] == match && near[4] == match)
                            result = edge + 4;
                        else if (near[8] == match)
                            result = 1630;
                        // The checks on row y-1 run after the row y+1 checks, so when block 57
                        // lies both above and below, the result from the row above wins.
                        if (near[2] == match && near[4] == match)
                            result = edge + 7;
                        else if (near[2] == match && near[6] == match)
                            result = edge + 6;
                        else if (near[2] == match)
                            result = 1633;
                        // Side contact (right, or the lower-right diagonal) only counts when
                        // neither the cell above nor the cell below is block 57; the tile then
                        // depends on whether the cell two rows down is block 57.
                        if (near[6] == match || near[9] == match)
                        {
                            if (near[8] != match && near[2] != match)
                            {
                                if (grid[x, y + 2] != match)
                                    result = 1629;
                                else
                                    result = 1617;
                            }
                        }
                        // The left-side test runs after the right-side test, so contact on both
                        // sides ends with the left-side tile (1631 or 1618).
                        if (near[4] == match || near[7] == match)
                        {
                            if (near[8] != match && near[2] != match)
                            {
                                if (grid[x, y + 2] != match)
                                    result = 1631;
                                else
                                    result = 1618;
                            }
                        }
                        // Block 57 two rows down with no contact below, left or right overrides
                        // any earlier choice with 1627.
                        if (grid[x, y + 2] == match && near[8] != match && near[6] != match && near[4] != match)
                            result = 1627;
                        // When no edge tile in 1617–1635 was chosen, the cell reads tiles already
                        // held in neighbouring grid_tile cells. The outcome therefore depends on
                        // what grid_tile already holds for those neighbours when this runs.
                        if (result < 1617 || result > 1635)
                        {
                            if (grid_tile[x + 1, y] == 1617 || grid_tile[x + 1, y] == 1627 || grid_tile[x, y + 1] == 1629)
                                result = 1626;
                            if (grid_tile[x - 1, y] == 1618 || grid_tile[x - 1, y] == 1627 || grid_tile[x, y + 1] == 1631)
                                result = 1628;
                            if (grid_tile[x + 1, y] == edge + 6 || grid_tile[x + 1, y] == 1633 || grid_tile[x, y - 1] == 1631)
                                result = 1632;
                            if (grid_tile[x - 1, y] == edge + 7 || grid_tile[x - 1, y] == 1633 || grid_tile[x, y - 1] == 1631)
                                result = 1634;
                        }
                        // These two checks run last in the group and override everything above
                        // whenever the cell below already holds 1620 or 1621.
                        if (grid_tile[x, y + 1] == 1620)
                            result = 1617;
                        if (grid_tile[x, y + 1] == 1621)
                            result = 1618;
                    }
                }

                // Blocks with a border_tile base get a variant chosen by the keypad direction of
                // the open side, using offset dir - 1. Later tests overwrite earlier ones, so
                // corners beat single sides and dir 5 (all four sides open) beats everything.
                // Example with base 1000 and different blocks left and above: dir 2 gives 1001,
                // dir 4 gives 1003, then dir 1 gives 1000, which is final.
                if (this.block[cur].border_tile > 0)
                {
                    dir = 2;
                    if (this.grid[x, y - 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 8;
                    if (this.grid[x, y + 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 4;
                    if (this.grid[x - 1, y] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 6;
                    if (this.grid[x + 1, y] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 1;
                    if (this.grid[x - 1, y] != cur && this.grid[x, y - 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 3;
                    if (this.grid[x + 1, y] != cur && this.grid[x, y - 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 7;
                    if (this.grid[x - 1, y] != cur && this.grid[x, y + 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 9;
                    if (this.grid[x + 1, y] != cur && this.grid[x, y + 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    dir = 5;
                    if (this.grid[x - 1, y] != cur && this.grid[x, y - 1] != cur && this.grid[x + 1, y] != cur && this.grid[x, y + 1] != cur)
                        result = this.block[cur].border_tile + dir - 1;
                    // Contact with block 54 overrides the border choice. Left is tested first,
                    // then right, below and above, so only the first matching side's offset (5, 3,
                    // 1 or 7) applies.
                    if (this.block[cur].into_lake > 0)
                    {
                        match = 54;
                        if (this.grid[x - 1, y] == match)
                            result = this.block[cur].into_lake + 5;
                        else if (this.grid[x + 1, y] == match)
                            result = this.block[cur].into_lake + 3;
                        else if (this.grid[x, y + 1] == match)
                            result = this.block[cur].into_lake + 1;
                        else if (this.grid[x, y - 1] == match)
                            result = this.block[cur].into_lake + 7;
                    }
                }
                // Blocks with caps first check for an orthogonal neighbour of block 53. Horizontal
                // contact gives border_tile + 1 and vertical contact gives border_tile + 3; any
                // such contact skips the three-sides-open rules below.
                if (this.block[cur].caps > 0)
                {
                    match = 53;
                    if (this.grid[x - 1, y] == match)
                        result = this.block[cur].border_tile + 1;
                    else if (this.grid[x + 1, y] == match)
                        result = this.block[cur].border_tile + 1;
                    else if (this.grid[x, y - 1] == match)
                        result = this.block[cur].border_tile + 3;
                    else if (this.grid[x, y + 1] == match)
                        result = this.block[cur].border_tile + 3;
                    else
                    {
                        // Each of the four tests fires when three orthogonal sides differ from
                        // cur. The remaining side's block is looked up through its use entry. If
                        // that block has solid == 1 the offset equals dir (0, 2, 6 or 8);
                        // otherwise a fixed alternative offset (1, 7, 3 or 5) is used.
                        dir = 0;
                        if (this.grid[x - 1, y] != cur && this.grid[x + 1, y] != cur && this.grid[x, y - 1] != cur)
                        {
                            // The open-sides test here covers left, right and row y-1, so the
                            // deciding neighbour is the one at row y-1.
                            if (this.block[this.block[this.grid[x, y - 1]].use].solid == 1)
                                result = this.block[cur].caps + dir;
                            else
                                result = this.block[cur].caps + 1;
                        }
                        dir = 2;
                        if (this.grid[x - 1, y] != cur && this.grid[x + 1, y] != cur && this.grid[x, y + 1] != cur)
                        {
                            if (this.block[this.block[this.grid[x, y + 1]].use].solid == 1)
                                result = this.block[cur].caps + dir;
                            else
                                result = this.block[cur].caps + 7;
                        }
                        dir = 6;
                        if (this.grid[x - 1, y] != cur && this.grid[x, y - 1] != cur && this.grid[x, y + 1] != cur)
                        {
                            if (this.block[this.block[this.grid[x - 1, y]].use].solid == 1)
                                result = this.block[cur].caps + dir;
                            else
                                result = this.block[cur].caps + 3;
                        }
                        dir = 8;
                        if (this.grid[x + 1, y] != cur && this.grid[x, y - 1] != cur && this.grid[x, y + 1] != cur)
                        {
                            if (this.block[this.block[this.grid[x + 1, y]].use].solid == 1)
                                result = this.block[cur].caps + dir;
                            else
                                result = this.block[cur].caps + 5;
                        }
                    }
                }
                // Blocks with tri count same-block orthogonal neighbours. Only when exactly three
                // match is a tile chosen, and exactly one of the four side flags is then 0, so
                // exactly one offset (3, 5, 1 or 7) is applied.
                if (this.block[cur].tri > 0)
                {
                    count = 0;
                    down = 0;
                    up = 0;
                    right = 0;
                    left = 0;
                    if (this.grid[x - 1, y] == cur)
                    {
                        left = 1;
                        count++;
                    }
                    if (this.grid[x + 1, y] == cur)
                    {
                        right = 1;
                        count++;
                    }
                    if (this.grid[x, y - 1] == cur)
                    {
                        up = 1;
                        count++;
                    }
                    if (this.grid[x, y + 1] == cur)
                    {
                        down = 1;
                        count++;
                    }
                    if (count == 3)
                    {
                        if (left == 0)
                            result = this.block[cur].tri + 3;
                        if (right == 0)
                            result = this.block[cur].tri + 5;
                        if (up == 0)
                            result = this.block[cur].tri + 1;
                        if (down == 0)
                            result = this.block[cur].tri + 7;
                    }
                }
                // Block 59 gets tile 1705 when at least three of its four orthogonal neighbours
                // differ from it. It then stamps tiles based at 1706 into neighbouring grid_tile
                // cells.
                if (cur == 59 && x > 0 && x < this.zone.w - 1 && y > 0 && y < this.zone.h - 1)
                {
                    count = 0;
                    if (near[2] != cur)
                        count++;
                    if (near[4] != cur)
                        count++;
                    if (near[6] != cur)
                        count++;
                    if (near[8] != cur)
                        count++;
                    if (count >= 3)
                        result = 1705;
                    trail = 1706;
                    // An orthogonal neighbour that differs gets a tile only when this cell
                    // continues along the perpendicular axis, and only if that grid_tile cell is
                    // still 0, so an earlier stamp is never replaced. The diagonal stamps below
                    // have no such guard and always overwrite.
                    if (near[2] != cur && (near[4] == cur || near[6] == cur) && grid_tile[x, y - 1] == 0)
                        grid_tile[x, y - 1] = trail + 7;
                    if (near[8] != cur && (near[4] == cur || near[6] == cur) && grid_tile[x, y + 1] == 0)
                        grid_tile[x, y + 1] = trail + 1;
                    if (near[4] != cur && (near[2] == cur || near[8] == cur) && grid_tile[x - 1, y] == 0)
                        grid_tile[x - 1, y] = trail + 5;
                    if (near[6] != cur && (near[2] == cur || near[8] == cur) && grid_tile[x + 1, y] == 0)
                        grid_tile[x + 1, y] = trail + 3;
                    // Each diagonal stamp needs both adjacent orthogonal cells to be block 59
                    // while the diagonal cell itself is not; the lower-right case uses the base
                    // tile 1706 with offset 0.
                    if (near[3] != cur && near[2] == cur && near[6] == cur)
                        grid_tile[x + 1, y - 1] = trail + 6;
                    if (near[1] != cur && near[2] == cur && near[4] == cur)
                        grid_tile[x - 1, y - 1] = trail + 8;
                    if (near[7] != cur && near[4] == cur && near[8] == cur)
                        grid_tile[x - 1, y + 1] = trail + 2;
                    if (near[9] != cur && near[8] == cur && near[6] == cur)
                        grid_tile[x + 1, y + 1] = trail;
                }
               
                // Block 60 leaves result alone and only writes tile 1719 into grid_top for the
                // cell at row y-1.
                if (cur == 60)
                    grid_top[x, y - 1] = 1719;

                // Block 61 writes the grid_top cell at row y-1. It uses 1717 when that cell is
                // also 61; otherwise it uses 1720, 1721, 1722 or 1723, depending on which of the
                // left and right neighbours also are 61.
                if (cur == 61)
                {
                    if (near[2] != cur)
                    {
                        grid_top[x, y - 1] = 1720;
                        if (near[4] == cur && near[6] != cur)
                            grid_top[x, y - 1] = 1722;
                        if (near[4] != cur && near[6] == cur)
                            grid_top[x, y - 1] = 1721;
                        if (near[4] != cur && near[6] != cur)
                            grid_top[x, y - 1] = 1723;
                    }
                    else
                        grid_top[x, y - 1] = 1717;
                    // A right neighbour that is not 62, 63 or 61 gets grid_top tile 1737, lowered
                    // by one if row y-1 differs and raised by one if row y+1 differs; when both
                    // differ the two changes cancel back to 1737.
                    if (near[6] != 62 && near[6] != 63 && near[6] != cur)
                    {
                        trail = 1737;
                        if (near[2] != cur)
                            trail--;
                        if (near[8] != cur)
                            trail++;
                        grid_top[x + 1, y] = trail;
                    }
                }
                // Block 63 uses base 1725. Three open sides, either above or below, give 1728, and
                // the open-above case also writes 1735 into grid_tile at row y-1 without checking
                // what was there. A vertical gap with a horizontal same-block neighbour then
                // overrides the result with 1726.
                if (cur == 63)
                {
                    trail = 1725;
                    if (near[2] != cur && near[4] != cur && near[6] != cur)
                    {
                        result = trail + 3;
                        grid_tile[x, y - 1] = 1735;
                    }
                    if (near[8] != cur && near[4] != cur && near[6] != cur)
                    {
                        result = trail + 3;
                    }
                    if (near[2] != cur && near[8] != cur)
                    {
                        if (near[6] == cur || near[4] == cur)
                            result = trail + 1;
                    }
                }

                // Block 64 stamps neighbours with the same pattern and guards as block 59, but
                // from base 4500, and it never changes result itself.
                if (cur == 64 && x > 0 && x < this.zone.w - 1 && y > 0 && y < this.zone.h - 1)
                {
                    trail = 4500;
                    if (near[2] != cur && (near[4] == cur || near[6] == cur) && grid_tile[x, y - 1] == 0)
                        grid_tile[x, y - 1] = trail + 7;
                    if (near[8] != cur && (near[4] == cur || near[6] == cur) && grid_tile[x, y + 1] == 0)
                        grid_tile[x, y + 1] = trail + 1;
                    if (near[4] != cur && (near[2] == cur || near[8] == cur) && grid_tile[x - 1, y] == 0)
                        grid_tile[x - 1, y] = trail + 5;
                    if (near[6] != cur && (near[2] == cur || near[8] == cur) && grid_tile[x + 1, y] == 0)
                        grid_tile[x + 1, y] = trail + 3;
                    if (near[3] != cur && near[2] == cur && near[6] == cur)
                        grid_tile[x + 1, y - 1] = trail + 6;
                    if (near[1] != cur && near[2] == cur && near[4] == cur)
                        grid_tile[x - 1, y - 1] = trail + 8;
                    if (near[7] != cur && near[4] == cur && near[8] == cur)
                        grid_tile[x - 1, y + 1] = trail + 2;
                    if (near[9] != cur && near[8] == cur && near[6] == cur)
                        grid_tile[x + 1, y + 1] = trail;
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds all UI windows and buttons for the given view. It may be called repeatedly,
        /// since it closes the previous windows before adding new ones, and it reads and writes the
        /// shared window and button tables, pc, party, ui_type, ui_val, cur_inv and inv_page.
        /// </summary>
        public void set_ui(int uitype, int uival)
        {
            //ui_type: 1=party info 3=inventory
            //ui_val: party member index, if ui_type==1
            this.target_ad = 0;
            // Runs before any label is built so that every stat_cur, stat_max and stat_base value
            // read below reflects whatever update_stats sets.
            this.update_stats();
            int tile_id;
            // Window 0 is never closed here; every other window index below windows is closed
            // before new ones are added.
            for (int i = 1; i < this.windows; i++)
            {
                this.close_window(i);
            }
            // In mode 1, every existing button is marked inactive before this method adds its own.
            if (this.mode == 1)
            {
                for (int i = 0; i < this.buttons; i++)
                {
                    this.button[i].active = 0;
                }
            }
            // Entering the party-info view from another view clears the selected inventory slot to
            // -1 and returns to page 0; re-entering while already in view 1 keeps both.
            if (uitype == 1 && this.ui_type != 1)
            {
                this.cur_inv = -1;
                this.inv_page = 0;
            }
            this.ui_type = uitype;
            this.ui_val = uival;
            int member;
            int win_w;
            int win_h;
            int rx;
            int ry;
            int id;
            int py;
            int extra_win;
            int btn;
            int stat;
            int flag;
            int head;
            int item_id;
            int effect_id;
            string text;
            
            // A uival of -1 means no party member is selected; any other value is used directly as
            // the pc index for the overlay.
            if (uival != -1)
            {
                this.utimer_status = -1;
                this.check_story_items();
                member = uival;
                win_w = 25;
                win_h = 15;
                rx = 0;
                ry = 0;
                id = 0;
                py = 144;
                // add_window returns an index greater than 0 on success. If it does not, the whole
                // overlay, including the character sheet or inventory grid, is skipped.
                if ((extra_win = this.add_window(0, 0, 0, 0, null, rx, ry, win_w, win_h, null, null, 0, 0.65f)) > 0)
                {
                    this.window[extra_win].transparent = 1;
                    this.window[extra_win].focus = 1;
                    this.window[extra_win].done = 1;
                    this.window[extra_win].opening = 0;
                    float text_scale = 1.5f;
                    // Places the top of the inventory grid four 72-pixel rows above the bottom
                    // controls: 48 * 1.5 = 72, 72 * 4 = 288, so py = VIEW_H - 288 + 4 - 58 =
                    // VIEW_H - 342.
                    py = this.VIEW_H - (int)(48f * text_scale) * 4 + 4 - 58;
                    if (this.mode == 1)
                        btn = this.add_button(95, 0, 0, null, id, this.VIEW_H - 54, Color.Red, 33, 0, 1, 1f, "Exit", null, extra_win, 0);
                    if (uitype == 1)
                    {
                        btn = this.add_button(20, member, 0, null, this.VIEW_W - 86, 12, Color.White, 5155, 5154, 2, 1f, null, null, extra_win, 0);
                        // The character sheet window is 15 wide and starts at column 12 - 15 / 2 =
                        // 5 using integer division.
                        win_w = 15;
                        win_h = 12;
                        rx = 9;
                        ry = 4;
                        id = 8;
                        py = 40;
                        stat = 7;
                        member = this.ui_val;
                        // Title shows stat index 7 as the level together with the class name from
                        // the cls table.
                        text = this.pc[member].name + "   (Lv " + this.pc[member].stat_cur[stat] + " " + this.cls[this.pc[member].cls].name + ")";
                        head = this.cls[this.pc[member].cls].tile_head + 3;
                        if ((extra_win = this.add_window(0, member, 0, head, text, 12 - win_w / 2, ry, win_w, win_h, null, null, 0, 0.65f)) > 0)
                        {
                            this.window[extra_win].done = 1;
                            this.window[extra_win].opening = 0;
                            id = 8;
                            stat = 9;
                            text = "";
                            // Stat 9 is the one shown as HP in the party strip; a current value
                            // below 1 prefixes the line with "(DEAD) ".
                            if (this.pc[member].stat_cur[9] < 1)
                            {
                                text += "(DEAD) ";
                            }
                            text = text + this.stat_info[stat].abb + ": " + this.pc[member].stat_cur[stat] + "/" + this.pc[member].stat_max[stat] + "  ";
                            // The second value pair (stat 10, shown as MP in the party strip)
                            // appears only for members whose base value for it is above 0. The
                            // same test later gates the spellbook row.
                            if (this.pc[member].stat_base[10] > 0)
                            {
                                stat = 10;
                                text = text + this.stat_info[stat].abb + ": " + this.pc[member].stat_cur[stat] + "/" + this.pc[member].stat_max[stat];
                            }
                            // Text rows are built as locked buttons 12 pixels tall using
                            // align_label 4; they are not meant to be pressed.
                            if ((btn = this.add_button(0, member, 0, null, id, py, Color.White, 0, 0, 1, 0.9f, text, null, extra_win, 0)) > 0)
                            {
                                this.button[btn].rect.Height = 12;
                                this.button[btn].locked = 1;
                                this.button[btn].align_label = 4;
                                id += 80;
                            }
                            py += 20;
                            id = 8;
                            stat = 8;
                            text = "";
                            text += "Experience: ";
                            // Experience shows current stat 8 against base stat 8 as the "cur /
                            // base" pair.
                            text = text + this.pc[member].stat_cur[stat] + " / " + this.pc[member].stat_base[stat];
                            if ((btn = this.add_button(0, member, 0, null, id, py, Color.Gray, 0, 0, 1, 0.9f, text, null, extra_win, 0)) > 0)
                            {
                                this.button[btn].rect.Height = 12;
                                this.button[btn].locked = 1;
                                this.button[btn].align_label = 4;
                                id += 80;
                            }
                            py += 30;
                            id = 8;
                            stat = 0;
                            // Stats 0 to 6 are laid out in 80-pixel columns and the row breaks
                            // after stat 1, so stats 0 and 1 share the first row and 2 to 6 the
                            // second. A stat without an abbreviation is skipped and leaves no gap.
                            while (stat <= 6)
                            {
                                if (this.stat_info[stat].abb != null)
                                {
                                    text = this.stat_info[stat].abb + ": " + this.pc[member].stat_cur[stat];
                                    Color white = Color.White;
                                    // Light green marks a current value above base and light coral
                                    // one below; equal values stay white.
                                    if (this.pc[member].stat_cur[stat] > this.pc[member].stat_base[stat])
                                    {
                                        white = Color.LightGreen;
                                    }
                                    if (this.pc[member].stat_cur[stat] < this.pc[member].stat_base[stat])
                                    {
                                        white = Color.LightCoral;
                                    }
                                    if ((btn = this.add_button(0, member, 0, null, id, py, white, 0, 0, 1, 0.9f, text, null, extra_win, 0)) > 0)
                                    {
                                        this.button[btn].rect.Height = 12;
                                        this.button[btn].locked = 1;
                                        this.button[btn].align_label = 4;
                                        id += 80;
                                        if (stat == 1)
                                        {
                                            id = 8;
                                            py += 20;
                                        }
                                    }
                                }
                                stat++;
                            }
                            py += 30;
                            id = 8;
                            if ((btn = this.add_button(0, member, 0, null, id, py, Color.LightBlue, 0, 0, 1, 0.5f, "Equipment:", null, extra_win, 0)) > 0)
                            {
                                this.button[btn].rect.Height = 12;
                                this.button[btn].locked = 1;
                                this.button[btn].align_label = 4;
                            }
                            py += 16;
                            stat = 0;
                            // Six equipment slots, 52 pixels apart, each a 48x48 button showing
                            // the equipped item's tile; the slot index is passed as the button
                            // value.
                            while (stat < 6)
                            {
                                item_id = this.pc[member].equip[stat];
                                tile_id = this.item[item_id].tile;
                                if ((btn = this.add_button(22, member, stat, null, id, py, Color.White, 38 + stat, tile_id, 2, 1f, null, null, extra_win, 0)) > 0)
                                {
                                    this.button[btn].rect.Width = 48;
                                    this.button[btn].rect.Height = 48;
                                    this.button[btn].align_label = 8;
                                }
                                id += 52;
                                stat++;
                            }
                            id = 8;
                            py += 56;
                            if (this.pc[member].stat_base[10] > 0)
                            {
                                if ((btn = this.add_button(0, member, 0, null, id, py, Color.LightBlue, 0, 0, 1, 0.5f, "Spellbook:", null, extra_win, 0)) > 0)
                                {
                                    this.button[btn].rect.Height = 12;
                                    this.button[btn].locked = 1;
                                    this.button[btn].align_label = 4;
                                }
                                py += 16;
                                stat = 0;
                                // Eight spell slots, 50 pixels apart, each showing the tile of the
                                // effect in that slot.
                                while (stat < 8)
                                {
                                    effect_id = this.pc[member].spell[stat];
                                    tile_id = this.effect[effect_id].tile;
                                    if ((btn = this.add_button(23, member, stat, null, id, py, Color.White, 37, tile_id, 2, 1f, null, null, extra_win, 0)) > 0)
                                    {
                                        this.button[btn].rect.Width = 48;
                                        this.button[btn].rect.Height = 48;
                                        this.button[btn].align_label = 8;
                                    }
                                    id += 50;
                                    stat++;
                                }
                                id = 8;
                                py += 56;
                            }
                            // The "Active Effects:" header is added only when at least one of the
                            // eight buff slots has a duration above 0.
                            flag = 0;
                            for (stat = 0; stat < 8; stat++)
                            {
                                if (this.pc[member].buff[stat].dur > 0)
                                {
                                    flag = 1;
                                }
                            }
                            if (flag == 1)
                            {
                                if ((btn = this.add_button(0, member, 0, null, id, py, Color.LightBlue, 0, 0, 1, 0.5f, "Active Effects:", null, extra_win, 0)) > 0)
                                {
                                    this.button[btn].rect.Height = 12;
                                    this.button[btn].locked = 1;
                                    this.button[btn].align_label = 4;
                                }
                                py += 16;
                                stat = 0;
                                // Only active buffs get an icon, labelled with their remaining
                                // duration. Inactive slots do not advance id, so the icons are
                                // packed left with no gaps.
                                while (stat < 8)
                                {
                                    if (this.pc[member].buff[stat].dur > 0)
                                    {
                                        text = this.pc[member].buff[stat].dur.ToString();
                                        effect_id = this.pc[member].buff[stat].effect;
                                        tile_id = this.effect[effect_id].tile;
                                        if ((btn = this.add_button(24, member, stat, null, id, py, Color.White, 34, tile_id, 2, 1f, text, null, extra_win, 0)) > 0)
                                        {
                                            this.button[btn].rect.Width = 48;
                                            this.button[btn].rect.Height = 48;
                                            this.button[btn].align_label = 8;
                                        }
                                        id += 50;
                                    }
                                    stat++;
                                }
                            }
                        }
                    }
                    // Inventory view; member still equals uival here because the character-sheet
                    // branch did not run.
                    if (uitype == 3)
                    {
                        // A width of 1 centred at VIEW_W / 2 keeps the hint button's rectangle
                        // tiny while its label is drawn across the screen.
                        if ((btn = this.add_button(0, member, 0, null, this.VIEW_W / 2, py - 22, Color.LightBlue, 0, 0, 1, 1f, "Touch this character again to open their spells, equipment, and stats...", null, extra_win, 0)) > 0)
                        {
                            this.button[btn].rect.Height = 16;
                            this.button[btn].rect.Width = 1;
                            this.button[btn].locked = 1;
                        }
                        flag = 0;
                        // The Sort button appears only when at least one of the 88 inventory slots
                        // (two pages of 44) holds both a nonzero item id and a count above 0.
                        for (stat = 0; stat < 88; stat++)
                        {
                            if (this.party.inv_item[stat] > 0 && this.party.inv_num[stat] > 0)
                                flag = 1;
                        }
                        if (flag == 1)
                            btn = this.add_button(83, 0, 0, null, this.VIEW_W - 120 - 4, this.VIEW_H - 54, Color.Green, 33, 0, 1, 1f, "Sort", null, extra_win, 0);
                        // id is still 0 in this branch, so the gold label's x is 130.
                        if ((btn = this.add_button(0, 0, 0, null, id + 120 + 10, this.VIEW_H - 54, Color.White, 0, 0, 1, 1f, "Gold: " + this.party.gold, null, extra_win, 0)) > 0)
                        {
                            this.button[btn].rect.Height = 58;
                            this.button[btn].locked = 1;
                            this.button[btn].align_label = 4;
                        }
                        string page_label;
                        if (this.inv_page == 0)
                            page_label = "Next Page";
                        else
                            page_label = "Back";

                        // One button toggles between the two pages; its label is "Next Page" on
                        // page 0 and "Back" on page 1.
                        btn = this.add_button(84, 0, 0, null, this.VIEW_W - 4 - 120 - 120, this.VIEW_H - 54, Color.Blue, 33, 0, 1, 1f, page_label, null, extra_win, 0);

                        int col = 0;
                        // Draws one page of 44 slots as 4 rows of 11. The slot index is inv_page *
                        // 44 + slot, so page 1 slot 0 maps to inventory index 44. Each cell is 72
                        // pixels, and after 11 columns id returns to 0 and py moves down 72.
                        for (int slot = 0; slot < 44; slot++)
                        {
                            stat = this.inv_page * 44 + slot;
                            text = "";
                            item_id = this.party.inv_item[stat];
                            // A count label is shown when the item stacks or the slot holds more
                            // than one.
                            if (this.item[item_id].stack > 1 || this.party.inv_num[stat] > 1)
                                text = this.party.inv_num[stat] + "  ";
                            tile_id = this.item[item_id].tile;
                            Color gold = new Color(212, 196, 176);
                            // A non-empty item whose cls entry for the selected member's class is
                            // not 1, and which has an effect or an equipment slot of 0 or more, is
                            // tinted red.
                            if (this.item[item_id].cls[this.pc[member].cls] != 1 && item_id > 0)
                            {
                                if (this.item[item_id].effect > 0 || this.item[item_id].slot >= 0)
                                    gold = new Color(200, 100, 100);
                            }
                            // An item with effect_type -2 that the class may use, but whose stat 7
                            // exceeds the member's current stat 7, is tinted yellow. The red and
                            // yellow tests need opposite cls values, so they never both apply.
                            if (item_id > 0 && this.item[item_id].effect_type == -2 && this.item[item_id].cls[this.pc[member].cls] == 1 && this.item[item_id].stat[7] > this.pc[member].stat_cur[7])
                            {
                                gold = new Color(200, 200, 100);
                            }
                            int icon = 0;
                            // Items with an effect that are either effect_type -2 or have "Scroll:
                            // " in their name get the effect's tile as a second icon; those use
                            // button style 3 with tile[2] set, the rest use style 2.
                            if (item_id > 0 && this.item[item_id].effect > 0)
                            {
                                if (this.item[item_id].effect_type == -2 || this.item[item_id].name.Contains("Scroll: "))
                                {
                                    icon = this.effect[this.item[item_id].effect].tile;
                                }
                            }
                            if (icon > 0)
                            {
                                if ((btn = this.add_button(21, member, stat, null, id, py, gold, 36, tile_id, 3, text_scale, text, null, extra_win, 0)) > 0)
                                {
                                    this.button[btn].tile[2] = icon;
                                    this.button[btn].rect.Width = (int)(48f * text_scale);
                                    this.button[btn].rect.Height = (int)(48f * text_scale);
                                    this.button[btn].align_label = 8;
                                    this.button[btn].text_label_scale = 0.65f;
                                }
                            }
                            else if ((btn = this.add_button(21, member, stat, null, id, py, gold, 36, tile_id, 2, text_scale, text, null, extra_win, 0)) > 0)
                            {
                                this.button[btn].rect.Width = (int)(48f * text_scale);
                                this.button[btn].rect.Height = (int)(48f * text_scale);
                                this.button[btn].align_label = 8;
                                this.button[btn].text_label_scale = 0.65f;
                            }
                            col++;
                            id += (int)(48f * text_scale);
                            if (col >= 11)
                            {
                                col = 0;
                                id = 0;
                                py += (int)(48f * text_scale);
                            }
                        }
                    }
                }
            }
            else if (this.mode == 1)
            {
                id = this.VIEW_W - 86;
                ry = 12;
                btn = this.add_button(20, 0, 1, null, id, ry, Color.White, 5155, 5154, 2, 1f, null, null, 0, 0);
                ry += 68;
                // This button appears only while wr_exp or wr_gold is above 0.
                if (this.wr_exp > 0 || this.wr_gold > 0)
                {
                    btn = this.add_button(118, 0, 1, null, 82, 68, Color.White, 5155, 5331, 2, 1f, null, null, 0, 0);
                }
                // This button appears on map 1 or whenever admin is above 0, and pushes the next
                // slot in the column down by 68.
                if (this.zone.map == 1 || this.admin > 0)
                {
                    btn = this.add_button(106, 0, 0, null, id, ry, Color.White, 5155, 5153, 2, 1f, null, null, 0, 0);
                    ry += 68;
                }

                // Any exception raised while reading pc[0] or pc[1] is discarded, and in that case
                // no Boost button is added.
                try
                {
                    // Boost appears when either of the first two members has stat 7 above 1.
                    if (pc[0].stat_cur[7] > 1 || pc[1].stat_cur[7] > 1)
                    {
                        if ((btn = this.add_button(141, 0, 0, null, id, this.VIEW_H - 86 + 12, Color.White, 5155, 0, 1, 1f, "Boost", null, 0, 0)) > 0)
                        {
                            this.button[btn].text_label_scale = 0.4f;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Party strip: four windows, each 5 wide and 2 tall; their x is set directly to rx
            // after creation.
            win_w = 5;
            win_h = 2;
            rx = 10;
            // ry is passed to add_window as 0 when a member is selected and as -1 otherwise.
            if (uival != -1)
            {
                ry = 0;
            }
            else
            {
                ry = (-1);
            }
            for (int i = 0; i < 4; i++)
            {
                member = i;
                // In the party-info view the selected member's window is shifted down 10 pixels
                // (py * 10).
                if (uival == i && ry == 0 && uitype == 1)
                {
                    py = 1;
                }
                else
                {
                    py = 0;
                }
                head = this.cls[this.pc[member].cls].tile_head + 3;
                // A failed add_window skips that member entirely, including the rx advance, so
                // later windows move left into its place.
                if ((extra_win = this.add_window(0, member, 0, head, this.pc[member].name, 0, ry, win_w, win_h, null, null, 0, 0.65f)) > 0)
                {
                    if ((btn = this.add_button(0, member, 0, null, 9, 16, Color.Yellow, 0, 0, 1, 0.55f, this.pc[member].stat_cur[7].ToString(), null, extra_win, 0)) > 0)
                    {
                        this.button[btn].rect.Height = 12;
                        this.button[btn].locked = 1;
                        this.button[btn].align_label = 4;
                    }
                    this.window[extra_win].x = rx;
                    this.window[extra_win].y += py * 10;
                    this.window[extra_win].done = 1;
                    // Unselected members are drawn at alpha 125 while someone is selected and 175
                    // when no one is; mode 11 overrides both with 225.
                    if (uival >= 0 && uival != member)
                    {
                        this.window[extra_win].alpha = 125;
                    }
                    if (uival == -1)
                    {
                        this.window[extra_win].alpha = 175;
                    }
                    if (this.mode == 11)
                    {
                        this.window[extra_win].alpha = 225;
                    }
                    this.window[extra_win].opening = 0;
                    py = 34;
                    // The HP bar sits at y 34 when the member has MP and at 42 when not; with MP
                    // the MP bar follows at 50.
                    if (this.pc[member].stat_base[10] < 1)
                    {
                        py += 8;
                    }
                    tile_id = 0;
                    // Dead members (stat 9 below 1) get tile 1653 on their HP bar.
                    if (this.pc[member].stat_cur[9] < 1)
                    {
                        tile_id = 1653;
                    }
                    if ((btn = this.add_button(17, member, 0, null, 8, py, new Color(207, 178, 145), tile_id, 0, 1, 1f, null, "HP: " + this.pc[member].stat_cur[9], extra_win, 0)) > 0)
                    {
                        this.button[btn].rect.Width = 56;
                        this.button[btn].rect.Height = 12;
                        this.button[btn].locked = 1;
                        this.button[btn].bar_color = Color.Red;
                        // Casting to float avoids integer division; for example 30 of 60 HP gives
                        // 0.5.
                        this.button[btn].bar_pct = this.pc[member].stat_cur[9] / (float)this.pc[member].stat_max[9];
                        this.button[btn].bar_w = 66;
                        this.button[btn].bar_h = 12;
                        // A living member's bar never drops below one pixel of the 66-pixel bar: 1
                        // of 200 HP gives 0.005, which is raised to 1/66, about 0.015.
                        if (this.pc[member].stat_cur[9] > 0 && this.button[btn].bar_pct < 1f / button[btn].bar_w)
                        {
                            this.button[btn].bar_pct = 1f / button[btn].bar_w;
                        }
                    }
                    py += 8;
                    if (this.pc[member].stat_base[10] > 0)
                    {
                        py += 8;
                        if ((btn = this.add_button(18, member, 0, null, 8, py, new Color(207, 178, 145), 0, 0, 1, 1f, null, "MP: " + this.pc[member].stat_cur[10], extra_win, 0)) > 0)
                        {
                            this.button[btn].rect.Width = 56;
                            this.button[btn].rect.Height = 12;
                            this.button[btn].locked = 1;
                            this.button[btn].bar_color = Color.Blue;
                            this.button[btn].bar_pct = this.pc[member].stat_cur[10] / (float)this.pc[member].stat_max[10];
                            this.button[btn].bar_w = 66;
                            this.button[btn].bar_h = 12;
                            // The MP bar's minimum sliver applies only while the member is alive
                            // and has some MP.
                            if (this.pc[member].stat_cur[9] > 0 && this.pc[member].stat_cur[10] > 0 && this.button[btn].bar_pct < 1f / button[btn].bar_w)
                            {
                                this.button[btn].bar_pct = 1f / button[btn].bar_w;
                            }
                        }
                    }
                    py = 64;
                    id = 2;
                    int buffs = 0;
                    // Active buff icons run from x 2 in 20-pixel steps on row 64; slots with no
                    // duration are skipped without leaving a gap.
                    for (int slot = 0; slot < 8; slot++)
                    {
                        if (this.pc[member].buff[slot].dur > 0)
                        {
                            buffs++;
                            tile_id = this.effect[this.pc[member].buff[slot].effect].tile;
                            if ((btn = this.add_button(19, member, slot, null, id, py, new Color(207, 178, 145), tile_id, 0, 1, 1f, this.pc[member].buff[slot].dur + " ", null, extra_win, 0)) > 0)
                            {
                                this.button[btn].rect.Height = 32;
                                this.button[btn].locked = 1;
                                this.button[btn].align_label = 7;
                                this.button[btn].text_label_scale = 0.25f;
                            }
                            id += 20;
                        }
                    }

                    // The window grows by 32 pixels and th by one when any buff is shown, making
                    // room for the icon row.
                    if (buffs > 0)
                    {
                        this.window[extra_win].h += 32;
                        this.window[extra_win].th++;
                    }
                    // A button covering the whole window is added after any growth, so its size,
                    // copied from the window, includes the buff row.
                    if ((btn = this.add_button(20, member, 0, null, 0, 0, Color.White, 0, 0, 1, 1f, null, null, extra_win, 0)) > 0)
                    {
                        this.button[btn].rect.Width = this.window[extra_win].w;
                        this.button[btn].rect.Height = this.window[extra_win].h;
                        this.button[btn].align_label = 3;
                    }
                    // Each window advances x by 5 * 32 + 11 = 171, so the four windows start at
                    // 10, 181, 352 and 523.
                    rx += (win_w * 32) + 11;
                }
            }
        }
    }
}
