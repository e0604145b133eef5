using Microsoft.Xna.Framework;

namespace db1
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Gives every npc its waypoint array, then places the npcs; load_npcs_2 holds 2601 on.
        /// </summary>
        public void load_npcs()
        {
            for (int i = 0; i < npcs; i++)
            {
                npc[i].way = new way_struct[1];
            }
            load_npcs_2();
        }

        /// <summary>
        /// Gives every mob group its spawn lists; gen_group fills ten slots.
        /// </summary>
        public void load_mobs()
        {
            for (int i = 0; i < mobgroup.Length; i++)
            {
                mobgroup[i].mob_active = new int[10];
                mobgroup[i].mob_chance = new int[10];
            }
        }

        /// <summary>
        /// Gives every effect its stat and class arrays.
        /// </summary>
        public void load_effects()
        {
            for (int i = 0; i < effects; i++)
            {
                effect[i].stat = new int[12];
                effect[i].cls = new int[7];
            }
        }
    }
}
