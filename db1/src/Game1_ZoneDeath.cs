/*
 * Picks where the player comes back after dying and offers small distance and division helpers.
 * zone_death converts the first pc entry's position to grid cells, then chooses a respawn zone: in
 * zone 1 by testing hard-coded rectangles in order, elsewhere from that zone's zoneinfo
 * death_zone. It then stores the chosen zone and its safe coordinates in hold_zone, hold_zone_x
 * and hold_zone_y.
 */
using Android.App;
using System;
using System.Runtime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Android.Content;
using Android.Views.InputMethods;
using Android.Views;

namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {












        public void zone_death()
        {
            // Integer division truncates, so loc.x 1100 gives cell 34.
            int x = pc[0].loc.x / 32;
            int y = pc[0].loc.y / 32;

            // A 1x1 rectangle makes Intersects a point test: it matches when the cell lies at or
            // past a rectangle's left and top edges and before its right and bottom edges.
            Rectangle player_rect = new Rectangle(x, y, 1, 1);

            // Zone 2 is the default. It is kept when no rectangle matches or when death_zone is
            // zero or less.
            hold_zone = 2;



            if (zone.id == 1)
            {
                // The first match wins, and some rectangles overlap. For example, cell (270,70)
                // lies in both (260,65,40,10) and (175,61,125,96), but it gets 7 because that test
                // comes first.
                if (player_rect.Intersects(new Rectangle(33, 8, 39, 46)))
                {
                    hold_zone = 2;
                }
                else if (player_rect.Intersects(new Rectangle(0, 13, 33, 41)))
                {
                    hold_zone = 4;
                }
                else if (player_rect.Intersects(new Rectangle(200, 0, 100, 65)))
                {
                    hold_zone = 7;
                }
                else if (player_rect.Intersects(new Rectangle(260, 65, 40, 10)))
                {
                    hold_zone = 7;
                }
                else if (player_rect.Intersects(new Rectangle(175, 61, 125, 96)))
                {
                    hold_zone = 14;

                }
                else if (player_rect.Intersects(new Rectangle(188, 157, 112, 35)))
                {
                    hold_zone = 14;

                }
                else if (player_rect.Intersects(new Rectangle(255, 192, 45, 8)))
                {
                    hold_zone = 14;
                }
                else if (player_rect.Intersects(new Rectangle(280, 200, 13, 7)))
                {
                    hold_zone = 14;
                }
                else if (player_rect.Intersects(new Rectangle(78, 53, 97, 71)))
                {
                    hold_zone = 22;
                }
                else if (player_rect.Intersects(new Rectangle(75, 0, 124, 53)))
                {
                    hold_zone = 23;
                }
                else if (player_rect.Intersects(new Rectangle(169, 200, 111, 100)))
                {
                    hold_zone = 44;
                }
                else if (player_rect.Intersects(new Rectangle(0, 164, 193, 136)))
                {
                    hold_zone = 47;
                }
                else if (player_rect.Intersects(new Rectangle(66, 139, 113, 25)))
                {
                    hold_zone = 47;
                }
                else if (player_rect.Intersects(new Rectangle(64, 126, 80, 13)))
                {
                    hold_zone = 47;
                }
            }
            else
            {
                if (zoneinfo[zone.id].death_zone > 0)
                    hold_zone = zoneinfo[zone.id].death_zone;
            }

            //store zone location
            if (zoneinfo[hold_zone].safe_x > 0 || zoneinfo[hold_zone].safe_y > 0)
            {
                hold_zone_x = zoneinfo[hold_zone].safe_x;
                hold_zone_y = zoneinfo[hold_zone].safe_y;
            }
            else
            {
                //send player to ERROR zone if not specified
                hold_zone = 2;
                hold_zone_x = zoneinfo[hold_zone].safe_x;
                hold_zone_y = zoneinfo[hold_zone].safe_y;
            }

        }

        public void draw_window_special(int w)
        {
        }

        /// <summary>
        /// This is the straight-line distance, so (0,0) to (3,4) gives 5. The squares are computed
        /// in float before being widened to double.
        /// </summary>
        float get_distance(float x, float y, float x2, float y2)
        {
            double dist_x = ((x2 - x) * (x2 - x));
            double dist_y = ((y2 - y) * (y2 - y));

            return (float)Math.Sqrt(dist_x + dist_y);
        }

        public float get_distance_3d(Vector3 vect1, Vector3 vect2)
        {
            double dist_x = ((vect2.X - vect1.X) * (vect2.X - vect1.X));
            double dist_y = ((vect2.Y - vect1.Y) * (vect2.Y - vect1.Y));
            double dist_z = ((vect2.Z - vect1.Z) * (vect2.Z - vect1.Z));

            return (float)Math.Sqrt(dist_x + dist_y + dist_z);
        }

        /// <summary>
        /// Casting the divisor first avoids integer truncation, so 7 and 2 give 3.5. A zero divisor
        /// yields infinity or NaN rather than an exception.
        /// </summary>
        public float div_float(int num, int div_by)
        {
            return num / (float)div_by;
        }

    }
}
