/*
 * Loads zone z and prepares its grids for play. The party is placed, the 3D mode is chosen, the
 * zone record is copied from zoneinfo and its item list is filled. The block grid is then built
 * from the colours of a map texture. Zone 107 is instead built from four random quadrants, and
 * zone 16 is made by auto_zone. Six passes then shape block edges, choose and decorate tiles and
 * set passability, after which light spreads from its sources. The order matters: grid must be
 * final before grid_pass is set, and light needs grid_pass because vertical spread checks
 * passability.
 */
using System;
using Microsoft.Xna.Framework;using Microsoft.Xna.Framework.Graphics;

namespace db1 {
public partial class Game1 : Game {
public void load_zone(int z,int tx,int ty) {
// o keeps the id of the zone being left, before zone is replaced, so the move from zone 6 to zone
// 1 can be detected.
int a,b,c,e,g,h,i,k,l,m,n,p,x;int[]t1=new int[10];float r;Color s=new Color();Texture2D t=null;int o=zone.id;
set_party(tx,ty);pc[0].face=hold_zone_dir;if(o == 6 && z == 1) {
safe_steps=12;}
// A negative use_3d skips this block and stays negative. Otherwise the value is reset to 0, set
// for the listed zones and for dark zones, and flying or allow_3d of 0 then forces it back to 0.
if(use_3d >= 0) {
use_3d=0;if(z == 1) {
use_3d=1;}
if(z == 35) {
use_3d=1;}
if(z == 101) {
use_3d=1;}
if(z == 102) {
use_3d=1;}
if(z == 103) {
use_3d=1;}
if(z == 104) {
use_3d=1;}
if(z == 105) {
use_3d=1;}
if(z == 106) {
use_3d=1;}
if(zoneinfo[z].dark == 1) {
use_3d=1;}
if(z == 35) {
use_3d=1;}
if(flying > 0 || allow_3d == 0) {
use_3d=0;}
}
// zone.id still holds the previous zone here. Re-entering 107 with next_floor set advances a floor
// and rebuilds it. Re-entering any other current zone returns without reloading.
if(z != 107) {
sub_zone=0;}
if(next_floor == 1 && zone.id == 107 && z == 107) {
sub_zone++;next_floor=0;
}
else if(z == zone.id) {
return;
}
// Items 4099, 5000 and 5001 are always added. Any other item is added only with stat[7] of 1,
// rarity 6 or 2, and effect_type other than -2. Each item takes the first slot below 1 and is
// dropped if no slot is free.
zone=new zone_struct();zone=zoneinfo[z];zone.id=z;for(a=0;a < items;a++) {
switch(a) {
case 4099:case 5000:case 5001:
break;
default:
if(a != 5001 && (item[a].stat[7] != 1 || (item[a].rarity != 6 && item[a].rarity != 2) || item[a].effect_type == -2)) {
continue;}
break;
}
for(b=0;b < zone_items;b++) {
if(zone.item[b] < 1) {
zone.item[b]=a;
break;
}
}
}
if(last_music != zone.music) {
start_music(zone.music);}
// Zones 52 through 77 get create_zone_group(128).
if(z >= 52 && z < 78) {
create_zone_group(128);}
// Every grid is sized zone.w by zone.h, but tower_place is always 64 by 64. The loops read w as
// w[column,row].
grid=new int[zone.w,zone.h];grid_top=new int[zone.w,zone.h];grid_pass=new int[zone.w,zone.h];grid_tile=new int[zone.w,zone.h];grid_env=new int[zone.w,zone.h];grid_light=new int[zone.w,zone.h];tower_place=new int[64,64];t=Content.Load<Texture2D>("maps/map_" + z);Color[,] w=TextureTo2DArray(t);if(z == 107) {
// Any exception during a build sets y to 1 and repeats the whole attempt, with fresh random
// quadrants.
int y=0;do {
try {
// The tower is never saved and is always 64 by 64, whatever zoneinfo holds. slow_bg depends on the
// floor band: 1 to 3, 4 to 6, or 7 and up.
y=0;zone.dont_save=1;if(sub_zone < 1) {
sub_zone=1;}
zone.w=64;zone.h=64;
if(sub_zone <= 3) {
zone.slow_bg=6696;}
else if(sub_zone <= 6) {
zone.slow_bg=5131;}
else {
zone.slow_bg=1749;}
// i is the number of source sections a quadrant can be taken from.
i=4;for(g=0;g < zone.h;g++) {
for(c=0;c < zone.w;c++) {
grid[c,g]=0;tower_place[c,g]=0;
}
}
// The source is read as rows 512 wide, with section k starting at column k*64. Example: k=2, e=1,
// h=0, g=5, c=3 gives b=2723, which is source pixel (163,5), and it lands at cell (35,5).
for(h=0;h < 2;h++) {
for(e=0;e < 2;e++) {
k=random.Next() % i;for(g=0;g < 32;g++) {
for(c=0;c < 32;c++) {
// Pure yellow, red and green pixels mark tower placement spots 1, 2 and 3 and are written as
// block 65 cells; other opaque, non-white pixels map to the first block whose colour lies
// within 12 on every channel.
b=k * 64 + e * 32 + 512 * ((g + h * 32)) + c;n=c + e * 32;p=g + h * 32;s=w[b % 512,b / 512];if(s.A == 255 && s.R == 255 && s.G == 255 && s.B == 0) {
tower_place[n,p]=1;grid[n,p]=65;
}
else if(s.A == 255 && s.R == 255 && s.G == 0 && s.B == 0) {
tower_place[n,p]=2;grid[n,p]=65;
}
else if(s.A == 255 && s.R == 0 && s.G == 255 && s.B == 0) {
tower_place[n,p]=3;grid[n,p]=65;
}
else if(s.A > 200) {
// Near-white pixels, with every channel at 240 or more, stay empty. A colour matching none of
// blocks 0 to 99 also stays 0.
if(s.R < 240 || s.G < 240 || s.B < 240) {
for(a=0;a < 100;a++) {
if(Math.Abs(s.R - block[a].color.R) < 13 && Math.Abs(s.G - block[a].color.G) < 13 && Math.Abs(s.B - block[a].color.B) < 13) {
grid[n,p]=a;break;
}
}
}
}
// Every third floor swaps the placement cells to block 68, and floor 6 also clears all
// remaining terrain to 0.
if(sub_zone % 3 == 0 && sub_zone > 0) {
if(grid[n,p] == 65) {
grid[n,p]=68;
}
else if(sub_zone == 6) {
grid[n,p]=0;
}
}
}
}
}
}
// setup_tower runs inside the try, so a failure there also triggers a rebuild.
zone.map=0;setup_tower();
}
catch {
y=1;
}
}
while (y >= 1);
}
else {
// Other zones map each pixel straight to the cell with the same rule: opaque, not near-white,
// first block within 12 on each channel.
sub_zone=0;b=0;for(h=0;h < zone.h;h++) {
for(e=0;e < zone.w;e++) {
grid[e,h]=0;s=w[e,h];if(s.A > 200) {
if(s.R < 240 || s.G < 240 || s.B < 240) {
for(a=0;a < 100;a++) {
if(Math.Abs(s.R - block[a].color.R) < 13 && Math.Abs(s.G - block[a].color.G) < 13 && Math.Abs(s.B - block[a].color.B) < 13) {
grid[e,h]=a;break;
}
}
}
}
b++;
}
}
}
// b is the highest stat_cur[7] among the four party members, at least 1. i=20*(b/4+2) is kept at
// 60 or more and capped at 480 below 81 or 600 from 81. Example: b=50 gives 280, so auto_zone gets
// 14 by 14.
if(z == 16) {
b=1;for(a=0;a < 4;a++) {
if(b < pc[a].stat_cur[7]) {
b=pc[a].stat_cur[7];}
}
i=20 * ((b / 4 + 2));if(i < 60) {
i=60;}
else if(i >= 480 && b < 81) {
i=480;}
else if(i >= 600 && b >= 81) {
i=600;}
if(admin == 2) {
i=60;}
// Fire has a half chance above 70. Failing that, snow gets a separate half chance above 47.
if(random.Next(0,2) == 0 && b > 70) {
zone.env_source=TEXTURE_ENV_FIRE;
}
else if(random.Next(0,2) == 0 && b > 47) {
zone.env_source=TEXTURE_ENV_SNOW;
}
auto_zone(b,i / 20,i / 20);zone.dont_save=1;mobgroup[100].x2=900;mobgroup[100].y2=900;
}
// Passes run with l from 0 to 5, and each pass reads the grid as earlier cells left it. t1 uses
// keypad layout: 1 to 3 above, 4 left, 6 right, 7 to 9 below. Off-map neighbours and t1[5] stay 0.
// Solidity is read through each block's use entry.
n=0;p=0;for(l=0;l < 6;l++) {
for(h=0;h < zone.h;h++) {
for(e=0;e < zone.w;e++) {
k=grid[e,h];for(i=0;i < 10;i++) {
t1[i]=0;
}
if(e > 0 && h > 0) {
t1[1]=block[block[grid[e - 1,h - 1]].use].solid;}
if(h > 0) {
t1[2]=block[block[grid[e,h - 1]].use].solid;}
if(e < zone.w - 1 && h > 0) {
t1[3]=block[block[grid[e + 1,h - 1]].use].solid;}
if(e > 0) {
t1[4]=block[block[grid[e - 1,h]].use].solid;}
if(e < zone.w - 1) {
t1[6]=block[block[grid[e + 1,h]].use].solid;}
if(e > 0 && h < zone.h - 1) {
t1[7]=block[block[grid[e - 1,h + 1]].use].solid;}
if(h < zone.h - 1) {
t1[8]=block[block[grid[e,h + 1]].use].solid;}
if(e < zone.w - 1 && h < zone.h - 1) {
t1[9]=block[block[grid[e + 1,h + 1]].use].solid;}
a=block[k].use;if(l == 5) {
// p counts cells in pass 5 and is also bumped by each replacement, so these patterns depend on
// scan order. It stays 0 through passes 0 to 4.
if(p % 2 == 0 && grid_tile[e,h] == 1558 && grid_tile[e + 1,h] == 1558 && grid_tile[e,h + 1] == 1558 && grid_tile[e + 1,h + 1] == 1558) {
grid_tile[e,h]=1635;grid_tile[e + 1,h]=1637;grid_tile[e,h + 1]=1641;grid_tile[e + 1,h + 1]=1643;p++;
}
// Only zone 21 and zones from 44 apply this, except 51 and 80. The 1716 and 1717-to-1723 swaps
// also skip zones 101 to 140.
if(zone.id == 21 || zone.id >= 44) {
if(zone.id != 51 && zone.id != 80) {
if(grid_tile[e,h] == 1718) {
grid_tile[e,h]=4624;grid_top[e,h - 1]=4625;
}
if(zone.id < 101 || zone.id > 140) {
if(grid_tile[e,h] == 1716) {
grid_tile[e,h]=5346;}
if(grid_top[e,h] == 1717) {
grid_top[e,h]=5347;}
if(grid_top[e,h] == 1720) {
grid_top[e,h]=5348;}
if(grid_top[e,h] == 1721) {
grid_top[e,h]=5349;}
if(grid_top[e,h] == 1722) {
grid_top[e,h]=5350;}
if(grid_top[e,h] == 1723) {
grid_top[e,h]=5351;}
}
}
}
// This rule only looks at cells on two offset lattices: both coordinates 0 mod 4, or both 2 mod 4.
if((e % 4 == 0 && h % 4 == 0) || ((e + 2) % 4 == 0 && (h + 2) % 4 == 0)) {
if(grid_tile[e,h] == 1513) {
if(p % 4 == 0) {
grid_tile[e,h]=4616;}
if(p % 4 == 1) {
grid_tile[e,h]=4617;}
if(p % 4 == 2) {
grid_tile[e,h]=4618;}
if(p % 4 == 3) {
grid_tile[e,h]=4619;}
p++;
}
}
// When several tests match, the later one wins. Example: p=106 passes both the 21 and the 15 test,
// so it ends as 4628.
if(e > 2 && e < zone.h - 2 && h > 2 && h < zone.h - 2 && grid_tile[e,h] == 0 && zone.bg_tile == 1702) {
if(p % 33 == 0) {
grid_tile[e,h]=4626;}
if(p % 21 == 1) {
grid_tile[e,h]=4627;}
if(p % 15 == 1) {
grid_tile[e,h]=4628;}
if(p % 27 == 1) {
grid_tile[e,h]=4630;}
}
// This needs 1716 on both sides. Unsafe zones rarely get 4762 or 4763. Safe zones alternate 4614
// and 4613 by p, or use 4615 above a 1724.
if(grid_tile[e,h] == 1716 && grid_tile[e - 1,h] == 1716 && grid_tile[e + 1,h] == 1716 && (e + p) % 3 == 0) {
if(zone.safe != 1) {
if(p % 7 == 0) {
grid_tile[e,h]=4762;}
else if(p % 11 == 1) {
grid_tile[e,h]=4763;}
}
else if(p % 3 == 0) {
grid_tile[e,h]=4614;}
else if(p % 3 == 1) {
grid_tile[e,h]=4613;}
else if(grid_tile[e,h + 1] == 1724) {
grid_tile[e,h]=4615;}
p++;
}
if(grid_tile[e,h] == 1630 && p % 7 == 0) {
if(e % 4 == 0) {
grid_tile[e,h]=4620;}
if(e % 4 == 1) {
grid_tile[e,h]=4621;}
if(e % 4 == 2) {
grid_tile[e,h]=4622;}
if(e % 4 == 3) {
grid_tile[e,h]=4623;}
p++;
}
// A cell between 1580 and 1578 becomes 1700, with 1564 on each side. A cell between 1574 above and
// 1572 below becomes 1701, with 1566 above and below.
if(e > 0 && e < zone.w - 1 && h > 0 && h < zone.h - 1) {
if(grid_tile[e - 1,h] == 1580 && grid_tile[e + 1,h] == 1578) {
grid_tile[e,h]=1700;grid_tile[e - 1,h]=grid_tile[e + 1,h]=1564;}
if(grid_tile[e,h + 1] == 1572 && grid_tile[e,h - 1] == 1574) {
grid_tile[e,h]=1701;grid_tile[e,h - 1]=grid_tile[e,h + 1]=1566;}
}
p++;
}
else if(l == 4) {
// get_tile runs in both passes 3 and 4, and a result of 0 or less keeps the existing tile.
m=get_tile(e,h);if(m > 0) {
grid_tile[e,h]=m;}
}
else if(l == 3) {
m=get_tile(e,h);if(m > 0) {
grid_tile[e,h]=m;}
}
else if(l == 2) {
// Pass 2 works only on inner cells. A cell equal to a side neighbour's edge piece takes that
// neighbour's corner piece when the cell below or above matches the neighbour. An empty cell with
// solid cells above and to the left takes the left neighbour's cb_corner4.
if(e > 0 && e < zone.w - 1 && h > 0 && h < zone.h - 1) {
if(grid[e,h] == block[grid[e + 1,h]].cb_left && grid[e,h + 1] == grid[e + 1,h]) {
grid[e,h]=block[grid[e + 1,h]].cb_corner1;}
if(grid[e,h] == block[grid[e - 1,h]].cb_right && grid[e,h + 1] == grid[e - 1,h]) {
grid[e,h]=block[grid[e - 1,h]].cb_corner2;}
if(grid[e,h] == block[grid[e + 1,h]].cb_left && grid[e,h - 1] == grid[e + 1,h]) {
grid[e,h]=block[grid[e + 1,h]].cb_corner3;}
if(grid[e,h] == block[grid[e - 1,h]].cb_right && grid[e,h - 1] == grid[e - 1,h]) {
grid[e,h]=block[grid[e - 1,h]].cb_corner4;}
if(block[block[grid[e - 1,h]].use].cb_corner4 > 0 && t1[2] == 1 && t1[4] == 1 && grid[e,h] == 0) {
grid[e,h]=block[block[grid[e - 1,h]].use].cb_corner4;}
}
}
else if(l == 1) {
// A non-solid cell with a full solid column or row of three beside it takes that side's edge
// block. The checks run right, left, below, then above, and the first match wins.
if(block[block[grid[e,h]].use].solid == 0) {
if(t1[6] == 1 && t1[3] == 1 && t1[9] == 1) {
grid[e,h]=block[block[grid[e + 1,h]].use].cb_left;}
else if(t1[1] == 1 && t1[4] == 1 && t1[7] == 1) {
grid[e,h]=block[block[grid[e - 1,h]].use].cb_right;}
else if(t1[7] == 1 && t1[8] == 1 && t1[9] == 1) {
grid[e,h]=block[block[grid[e,h + 1]].use].cb_top;}
else if(t1[1] == 1 && t1[2] == 1 && t1[3] == 1) {
grid[e,h]=block[block[grid[e,h - 1]].use].cb_bottom;}
}
}
else if(l == 0) {
// a is fixed from the cell before these checks, so several corners can apply in turn and the last
// one stays. Each corner also writes inside corners into the open neighbouring cells, which later
// cells then read.
if(block[a].cb_corner1 > 0 && t1[4] == 0 && t1[2] == 0) {
grid[e,h]=block[a].cb_corner1;if(t1[2] == 0) {
grid[e,h - 1]=block[block[grid[e,h]].use].cb_inside_corner1;}
if(t1[4] == 0) {
grid[e - 1,h]=block[block[grid[e,h]].use].cb_inside_corner1;}
}
if(block[a].cb_corner2 > 0 && t1[6] == 0 && t1[2] == 0) {
grid[e,h]=block[a].cb_corner2;if(t1[2] == 0) {
grid[e,h - 1]=block[block[grid[e,h]].use].cb_inside_corner2;}
if(t1[6] == 0) {
grid[e + 1,h]=block[block[grid[e,h]].use].cb_inside_corner2;}
}
if(block[a].cb_corner3 > 0 && t1[4] == 0 && t1[8] == 0) {
grid[e,h]=block[a].cb_corner3;if(t1[4] == 0) {
grid[e - 1,h]=block[block[grid[e,h]].use].cb_inside_corner3;}
if(t1[8] == 0) {
grid[e,h + 1]=block[block[grid[e,h]].use].cb_inside_corner3;}
}
if(block[a].cb_corner4 > 0 && t1[6] == 0 && t1[8] == 0) {
grid[e,h]=block[a].cb_corner4;if(t1[8] == 0) {
grid[e,h + 1]=block[block[grid[e,h]].use].cb_inside_corner4;}
if(t1[6] == 0) {
grid[e + 1,h]=block[block[grid[e,h]].use].cb_inside_corner4;}
}
}
// This is recomputed on every pass, so the final grid decides it. Empty cells are blocked unless
// out_zone is 1 or more.
if(block[grid[e,h]].blocked == 0 && block[block[grid[e,h]].use].blocked == 0) {
grid_pass[e,h]=1;}
else {
grid_pass[e,h]=0;}
if(grid[e,h] < 1 && zone.out_zone < 1) {
grid_pass[e,h]=0;}
}
}
}
if(z == 16) {
i=random.Next(0,4);for(g=-2;g <= 2;g++) {
for(c=-2;c <= 2;c++) {
// Only the outer ring of the 5 by 5 square around npc 989's first waypoint is blocked. The 3 by 3
// centre is left as it is.
e=npc[989].way[0].x + c;h=npc[989].way[0].y + g;if(c == -2 || c == 2 || g == -2 || g == 2) {
if(grid[e,h] != 0) {
grid_top[e,h]=4659;}
grid_pass[e,h]=0;}
}
}
}
if(z == 36) {
// These cells are forced open after passability is final, so the passes cannot undo it.
grid_pass[97,22]=1;grid_pass[97,23]=1;grid_pass[97,24]=1;grid_pass[97,25]=1;grid_pass[107,41]=1;grid_pass[107,42]=1;grid_pass[107,43]=1;grid_pass[107,44]=1;grid_pass[106,44]=1;grid_pass[105,44]=1;grid_pass[104,44]=1;}
// dynamic_npcs runs before counting. Both loops go from the highest index down, so zone_npc lists
// npcs in descending index order. Type 5 npcs make their first waypoint passable.
dynamic_npcs();zone_npcs=0;for(a=npcs - 1;a >= 0;a--) {
if(npc[a].zone == z && npc[a].active == 1) {
zone_npcs++;}
}
zone_npc=new int[zone_npcs];i=0;for(a=npcs - 1;a >= 0;a--) {
if(npc[a].zone == z && npc[a].active == 1) {
zone_npc[i]=a;if(npc[zone_npc[i]].type == 5) {
grid_pass[npc[zone_npc[i]].way[0].x,npc[zone_npc[i]].way[0].y]=1;}
i++;}
}
party.loc.speed=4;if(zone.safe == 1) {
party.loc.speed=4;}
if(admin > 0) {
party.loc.speed=8;}
if(zone.dark != 1) {
torch_dur=0;}
if(zone.safe == 1) {
safe_steps=0;}
// Safe zones also clear safe_steps and the four potion cooldowns.
do_round=0;busy_npc=0;hold_zone=hold_zone_x=hold_zone_y=0;
if(zone.safe == 1) {
for(b=0;b < 4;b++) {
potion_cooldown[b]=0;
}
}
// Fixed grid_top placements per zone, written after the passes so those passes never change them.
if(z == 2) {
grid_top[10,43]=4531;grid_top[22,40]=4532;grid_top[9,21]=4533;grid_top[4,25]=4534;grid_top[4,33]=4535;grid_top[35,35]=4524;grid_top[44,36]=4524;grid_top[44,29]=4524;grid_top[34,24]=4524;grid_top[23,19]=4524;grid_top[21,19]=4524;grid_top[6,33]=4524;grid_top[8,43]=4524;grid_top[26,40]=4524;grid_top[21,36]=4524;
}
else if(z == 4) {
grid_top[21,11]=4532;grid_top[6,15]=4536;grid_top[18,11]=4524;
}
else if(z == 7) {
grid_top[21,16]=4896;grid_top[29,16]=4531;grid_top[10,21]=4532;grid_top[36,25]=4533;grid_top[33,16]=4534;grid_top[39,16]=4535;grid_top[27,22]=4536;grid_top[31,22]=4524;grid_top[35,21]=4524;grid_top[31,18]=4524;grid_top[36,18]=4524;grid_top[35,34]=4524;grid_top[19,41]=4524;grid_top[12,39]=4524;grid_top[13,44]=4524;grid_top[11,44]=4524;grid_top[8,21]=4524;grid_top[4,21]=4524;grid_top[8,16]=4524;grid_top[16,9]=4524;
}
else if(z == 14) {
grid_top[34,23]=4896;grid_top[17,22]=4531;grid_top[21,5]=4532;grid_top[12,29]=4533;grid_top[8,22]=4534;grid_top[6,22]=4535;grid_top[35,11]=4524;grid_top[37,11]=4524;grid_top[43,17]=4524;grid_top[45,17]=4524;grid_top[35,22]=4524;grid_top[38,35]=4524;grid_top[42,35]=4524;grid_top[32,35]=4524;grid_top[21,35]=4524;grid_top[17,35]=4524;grid_top[23,40]=4524;grid_top[27,40]=4524;grid_top[14,22]=4524;grid_top[16,22]=4524;grid_top[10,22]=4524;grid_top[17,9]=4524;
}
else if(z == 22) {
grid_top[34,27]=4896;grid_top[37,27]=4531;grid_top[13,16]=4532;grid_top[34,23]=4533;grid_top[29,23]=4534;grid_top[39,23]=4535;grid_top[37,23]=4524;grid_top[31,23]=4524;grid_top[35,31]=4524;grid_top[27,37]=4524;grid_top[20,37]=4524;grid_top[22,42]=4524;grid_top[26,42]=4524;grid_top[12,42]=4524;grid_top[12,34]=4524;grid_top[15,23]=4524;grid_top[21,21]=4524;grid_top[15,16]=4524;grid_top[9,23]=4524;grid_top[22,15]=4524;grid_top[27,15]=4524;grid_top[22,8]=4524;grid_top[26,8]=4524;grid_top[14,6]=4524;grid_top[34,6]=4524;
}
else if(z == 23) {
grid_top[6,4]=4531;grid_top[9,16]=4532;grid_top[15,5]=4533;grid_top[10,2]=4534;grid_top[13,2]=4535;grid_top[12,19]=4524;grid_top[8,16]=4524;grid_top[12,10]=4524;grid_top[14,10]=4524;grid_top[16,10]=4524;grid_top[18,10]=4524;grid_top[21,10]=4524;grid_top[14,5]=4524;grid_top[11,5]=4524;grid_top[6,9]=4524;grid_top[4,9]=4524;grid_top[15,15]=4524;grid_top[17,15]=4524;
}
else if(z == 24) {
grid_top[16,19]=4524;grid_top[8,11]=4524;grid_top[3,8]=4524;grid_top[7,12]=4524;grid_top[14,6]=4524;
}
else if(z == 44) {
grid_top[21,12]=4531;grid_top[8,19]=4532;grid_top[5,12]=4533;grid_top[5,2]=5569;grid_top[8,5]=4524;grid_top[12,19]=4524;grid_top[9,19]=4524;grid_top[17,16]=4524;grid_top[16,12]=4524;grid_top[12,12]=4524;grid_top[17,5]=4524;grid_top[3,12]=4524;grid_top[19,6]=4524;
}
else if(z == 47) {
grid_top[13,5]=4531;grid_top[18,9]=4532;grid_top[8,2]=4533;grid_top[4,18]=5569;grid_top[9,4]=4524;grid_top[15,9]=4524;grid_top[17,9]=4524;grid_top[6,10]=4524;grid_top[2,10]=4524;grid_top[9,19]=4524;grid_top[4,2]=4524;grid_top[9,23]=4524;grid_top[13,24]=4896;grid_top[18,23]=4524;grid_top[12,32]=4524;
}
if(zone.id == 1) {
// x is the source brightness and r is the decay per step of spread.
i=255;r=0.6f;
}
else {
i=255;r=0.45f;
}
// Seeds are cells whose top tile gives light, block 62 together with the cell above it, and cells
// under a lit npc in this zone. An npc's pixel position divided by 32 gives its cell.
x=i;for(h=0;h < zone.h;h++) {
for(e=0;e < zone.w;e++) {
if(grid_top[e,h] > 0 && tile[grid_top[e,h]].light > 0) {
grid_light[e,h]=x;}
if(grid[e,h] == 62) {
grid_light[e,h]=x;if(h > 0) {
grid_light[e,h - 1]=x;}
}
}
}
for(a=0;a < npcs;a++) {
if(npc[a].zone == zone.id && npc[a].state != -2 && npc[a].t1 > 0 && tile[npc[a].t1].light > 0) {
grid_light[((npc[a].loc.x) / 32),((npc[a].loc.y) / 32)]=x;}
}
// Only cells exactly at level x push k=x*r to neighbours that are darker. Side spread is free,
// upward spread needs both cells passable, and downward spread needs the target passable. Example
// at r=0.45: rounds run at 255, 114, 51, 22 and 9, then the loop stops because 9 is below 20.
while (x > 0) {
for(h=0;h < zone.h;h++) {
for(e=0;e < zone.w;e++) {
if(grid_light[e,h] == x) {
k=((int)(x * r));if(e - 1 >= 0 && grid_light[e - 1,h] < k) {
grid_light[e - 1,h]=k;}
if(e + 1 < zone.w && grid_light[e + 1,h] < k) {
grid_light[e + 1,h]=k;}
if(h - 1 >= 0 && grid_light[e,h - 1] < k && grid_pass[e,h - 1] == 1 && grid_pass[e,h] == 1) {
grid_light[e,h - 1]=k;}
if(h + 1 < zone.h && grid_light[e,h + 1] < k && grid_pass[e,h + 1] == 1) {
grid_light[e,h + 1]=k;}
}
if(grid_light[e,h] > 255) {
grid_light[e,h]=255;}
}
}
if(x < 20) {
break;
}
x=((int)(x * r));
}
if(zone.id == 1) {
for(h=0;h < zone.h;h++) {
for(e=0;e < zone.w;e++) {
// Zone 1 gets snow in columns 78 to 173, rows 1 to 124, and in columns 166 to 199, rows 1 to 63.
grid_env[e,h]=0;if(e > 77 && e < 174 && h > 0 && h < 125) {
grid_env[e,h]=TEXTURE_ENV_SNOW;}
if(e > 165 && e < 200 && h > 0 && h < 64) {
grid_env[e,h]=TEXTURE_ENV_SNOW;}
}
}
}
if(use_3d == 1) {
prepare_zone(tx,ty);}
// Autosave writes slot MAX_SLOTS, but only in a safe zone larger than 20 by 20 while
// save_countdown is below 1 and ok_autosave is 1.
if(save_countdown < 1 && zone.safe == 1 && zone.w > 20 && zone.h > 20 && ok_autosave == 1) {
save_game(MAX_SLOTS);float_text(VIEW_W / 2,VIEW_H / 2,"Autosave Complete",Color.Yellow,20);save_timer=0;
}
// Zone 100 is never checked. A state of -1 on the zone's npc, 1700+id for zones below 100 or
// 2850+(id-101) from 101, sets zone.map to 1.
if(zone.id != 107 && zone.id != 16 && zone.@dynamic != 1) {
if(zone.id < 100) {
if(npc[1700 + zone.id].state == -1) {
zone.map=1;
return;}
}
else if(zone.id >= 101) {
if(npc[2850 + (zone.id - 101)].state == -1) {
zone.map=1;}
}
}
}
}
}
