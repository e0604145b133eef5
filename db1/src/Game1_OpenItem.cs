/*
 * Builds a read-only item window: the item's header, any price and note lines, its slot and level
 * needs, the classes that may use it, its description, and one row per stat with a column per
 * party member. At the bottom it adds action buttons. Permission flags are set while the info
 * lines are laid out, then cleared according to source, mode and the item's effect target and
 * timing. The flags that survive become buttons whose ids and val3 values tell the button handler
 * what to do. Nothing is drawn unless add_window returns an index above zero.
 */
using System;
using Microsoft.Xna.Framework;

namespace db1
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
        /// <summary>
        /// q and w are the running position passed to add_button for each info line. Each line then
        /// advances w by its own height, so the order of the blocks below sets the layout from top
        /// to bottom.
        /// </summary>
        public void open_item(int item_id, int p_id, int source, int val, int val2)
		{
			// open item for looking or use
			// item_id = the item being used
			// p_id = PC that is using the item
			// source = source of the item use call: 1=inventory, 2=equipment, 5=selling to a vendor, 6=buying from a vendor
			// val = inventory slot that opened the window
			// val2 = vendor id
			int i;
			int w;
			int j;
			int x;
			int y;
			int ok;
			int ok_equip;
			int ok_equip2;
			int ok_drop;
			int ok_buy;
			int ok_sell;
			int ok2;
			int cost;
			int q;
			int a;
			int s;
			int w_top;
			int old_q;
			int old_w;
			int old_e;
			int red_count;
			int green_count;
			int blue_count;
			
			// ok means use while equipped and ok2 means use or learn. ok_equip2 is un-equip, and
			// the rest are named for their buttons. Each flag that is still 1 at the end becomes a
			// button.
			ok = 0;
			ok_equip = 0;
			ok_equip2 = 0;
			ok_drop = 0;
			ok_buy = 0;
			ok_sell = 0;
			ok2 = 0;
			
			// An item opened from the equipment panel can always be offered for un-equipping,
			// unless the vendor, mode or source-8 checks clear it later.
			if(source == 2)
			{
				ok_equip2 = 1;
			}
			// A value of -1 marks an item that cannot be dropped. Dropping is offered only from
			// the inventory.
			if(item[item_id].value != -1)
			{
				if(source == 1)
				{
					ok_drop = 1;
				}
			}
			
			red_count = 0;
			blue_count = 0;
			green_count = 0;
			
			// Sums the gem stacks across the 88 inventory slots, one total per colour, skipping
			// slots whose count is zero or negative. The vendor price lines and the Buy check
			// compare against these totals.
			for(i=0;i<88;i++)
			{
				if(party.inv_item[i] == 4099)
				{
					if(party.inv_num[i] > 0)
					{
						green_count += party.inv_num[i];
					}
				}
				if(party.inv_item[i] == 5000)
				{
					if(party.inv_num[i] > 0)
					{
						blue_count += party.inv_num[i];
					}
				}
				if(party.inv_item[i] == 5001)
				{
					if(party.inv_num[i] > 0)
					{
						red_count += party.inv_num[i];
					}
				}
			}
			
			y = 25;
			x = 15;
			
			// The window index i owns every button added below. A return of 0 or less skips the
			// whole body, so no window appears.
			i = add_window(0,0,0,0,null,0,0,y,x,null,null,0,0.65f);
			
			if(i > 0)
			{
				window[i].focus = 1;
				window[i].done = 1;
				
				q = 32;
				w = 8;
				
				j = -1;
				
				// a is the item's own icon tile. The header button draws it at double scale, so 2f
				// is its scale argument.
				a = item[item_id].tile;
				
				string s1 = "";
				
				s = 0;
				x = 0;
				
				s1 = item[item_id].name;
				
				// The stack count is shown only for inventory and selling sources, because only
				// there is val an inventory slot. A stack of 5 reads "Name (5)", and a single item
				// shows no count.
				if(source == 1 || source == 5)
				{
					if(party.inv_num[val] > 1)
					{
						s1 += " (" + party.inv_num[val] + ")";
					}
				}
				// y is a second tile for the header. Spell-teaching items and scrolls borrow their
				// effect's tile, and all other items pass 0.
				y = 0;
				if(item_id > 0)
				{
					if(item[item_id].effect > 0)
					{
						if(item[item_id].effect_type == -2 || item[item_id].name.Contains("Scroll: "))
						{
							y = effect[item[item_id].effect].tile;
						}
					}
				}
				j = add_button(0,p_id,0,null,q,w,Color.White,a,y,2,2f,null,s1,i,0);
				if(j > 0)
				{
					button[j].locked = 1;
					button[j].align_label = 6;
				}
				
				q = 116;
				w += 48;
				
				// When more than one gem cost is set, each later block overwrites s1, a and cost.
				// The line therefore shows the last positive cost in the order green, blue, red.
				if(source == 6)
				{
					a = 0;
					cost = 0;
					j = 0;
					
					if(item[item_id].gem_cost_1 > 0 || item[item_id].gem_cost_2 > 0 || item[item_id].gem_cost_3 > 0)
					{
						if(item[item_id].gem_cost_1 > 0)
						{
							s1 = "Green Gems: " + item[item_id].gem_cost_1;
							a = 5170;
							cost = item[item_id].gem_cost_1;

							if(green_count < cost)
							{
								s1 += "  (you don't have enough green gems)";
							}
						}
						if(item[item_id].gem_cost_2 > 0)
						{
							s1 = "Blue Gems: " + item[item_id].gem_cost_2;
							a = 5171;
							cost = item[item_id].gem_cost_2;

							if(blue_count < cost)
							{
								s1 += "  (you don't have enough blue gems)";
							}
						}
						if(item[item_id].gem_cost_3 > 0)
						{
							s1 = "Red Gems: " + item[item_id].gem_cost_3;
							a = 5172;
							cost = item[item_id].gem_cost_3;

							if(red_count < cost)
							{
								s1 += "  (you don't have enough red gems)";
							}
						}

						j = add_button(0,p_id,0,null,q+20,w,Color.White,a,0,1,1f,null,s1,i,0);
						if(j > 0)
						{
							button[j].locked = 1;
							button[j].rect.Width = 5;
							button[j].align_label = 4;
						}
						w += 32;
					}
					else
					{
						// Items with no gem price show the gold value per single item, whatever
						// the stack size.
						s1 = "PRICE: " + item[item_id].value + " gold each";

						Color c = Color.Orange;

						j = add_button(0,p_id,0,null,q,w,c,0,0,1,1f,s1,null,i,0);
						if(j > 0)
						{
							button[j].locked = 1;
							button[j].align_label = 4;
						}
						w += 24;
					}
					
				}
				
				// The gem sell price is half the cost, rounded down and at least 1. A cost of 5
				// shows 2, and a cost of 1 gives 0, which is raised to 1.
				if(source == 5)
				{
					if(item[item_id].gem_cost_1 > 0 || item[item_id].gem_cost_2 > 0 || item[item_id].gem_cost_3 > 0)
					{
						a = 0;
						if(item[item_id].gem_cost_1 > 0)
						{
							cost = item[item_id].gem_cost_1 / 2;

							if(cost < 1)
							{
								cost = 1;
							}

							s1 = "Green Gems: " + cost;
							a = 5170;
							cost = item[item_id].gem_cost_1;
						}
						if(item[item_id].gem_cost_2 > 0)
						{
							cost = item[item_id].gem_cost_2 / 2;

							if(cost < 1)
							{
								cost = 1;
							}

							s1 = "Blue Gems: " + cost;
							a = 5171;
							cost = item[item_id].gem_cost_2;
						}
						if(item[item_id].gem_cost_3 > 0)
						{
							cost = item[item_id].gem_cost_3 / 2;

							if(cost < 1)
							{
								cost = 1;
							}

							s1 = "Red Gems: " + cost;
							a = 5172;
							cost = item[item_id].gem_cost_3;
						}

						j = add_button(0,p_id,0,null,q+20,w,Color.White,a,0,1,1f,null,s1,i,0);
						if(j > 0)
						{
							button[j].locked = 1;
							button[j].rect.Width = 5;
							button[j].align_label = 4;
						}
						w += 32;
					}
					else
					{
						// The gold sell price is a quarter of value, at least 1. A value of 10
						// shows 2, and a value of 3 gives 0, which is raised to 1. Zero and
						// negative values get text instead of a number.
						if(item[item_id].value > 0)
						{
							cost = item[item_id].value / 4;
							if(cost < 1)
							{
								cost = 1;
							}
							s1 = "SELL PRICE: " + cost + " gold each";
						}
						else if(item[item_id].value == 0)
						{
							s1 = "SELL PRICE: (worthless)";
						}
						else if(item[item_id].value < 0)
						{
							s1 = "SELL PRICE: (cannot sell)";
						}

						Color c = Color.Orange;

						j = add_button(0,p_id,0,null,q,w,c,0,0,1,1f,s1,null,i,0);
						if(j > 0)
						{
							button[j].locked = 1;
							button[j].align_label = 4;
						}
						w += 24;
					}
				}
				
				if(item[item_id].quest > 0 || item[item_id].value == -1)
				{
					s1 = "This may come in handy...";

					Color c = Color.Yellow;

					j = add_button(0,p_id,0,null,q,w,c,0,0,1,0.65f,s1,null,i,0);
					if(j > 0)
					{
						button[j].locked = 1;
						button[j].align_label = 4;
					}
					w += 24;
				}
				
				if(item[item_id].temporary == 1)
				{
					s1 = "This item is unique to this instance and will disappear upon exiting.";

					Color c = Color.Orange;
					
					j = add_button(0,p_id,0,null,q,w,c,0,0,1,0.65f,s1,null,i,0);
					if(j > 0)
					{
						button[j].locked = 1;
						button[j].align_label = 4;
					}
					w += 24;
				}
				
				// Equipping is offered only from the inventory, and only when the item's cls entry
				// for the PC's class is exactly 1.
				if(item[item_id].slot >= 0)
				{
					if(source == 1)
					{
						if(item[item_id].cls[pc[p_id].cls] == 1)
						{
							ok_equip = 1;
						}
					}
					
					s1 = "Can be Equipped: " + equip_name[item[item_id].slot];

					Color c = Color.Tan;

					j = add_button(0,p_id,0,null,q,w,c,0,0,1,0.65f,s1,null,i,0);
					if(j > 0)
					{
						button[j].locked = 1;
						button[j].align_label = 4;
					}
					w += 24;
				}
				
				// x counts the requirements this PC meets, and the class list below adds one more
				// for a class match. A learnable spell needs x == 2. Failing the level here resets
				// x to 0, so even a class match then leaves it at 1.
				if(item[item_id].effect_type == -2)
				{
					
					s1 = "Can be learned at Lv. " + item[item_id].stat[7];
					if(source != 5 && source != 6)
					{
						if(pc[p_id].stat_cur[7] >= item[item_id].stat[7])
						{
							x += 1;
						}
						else
						{
							x = 0;
						}
					}

					Color c = Color.Tan;
					
					j = add_button(0,p_id,0,null,q,w,c,0,0,1,0.65f,s1,null,i,0);
					if(j > 0)
					{
						button[j].locked = 1;
						button[j].align_label = 4;
					}
					w += 24;
				}

				// For scrolls a failed level sets x to -1. That value stops the class match from
				// raising it, turns the line coral and keeps ok2 off. A met level plus a class
				// match gives 2.
				if(item[item_id].effect_type == 1 && item[item_id].name.Contains("Scroll: "))
				{
					
					s1 = "Can be used at Lv. " + item[item_id].stat[7];
					if(source != 5 && source != 6)
					{
						if(pc[p_id].stat_cur[7] >= item[item_id].stat[7])
						{
							x += 1;
						}
						else
						{
							x = -1;
						}
					}
					
					Color c = Color.Tan;
					
					if(x == -1)
					{
						c = Color.LightCoral;
					}
					
					j = add_button(0,p_id,0,null,q,w,c,0,0,1,0.65f,s1,null,i,0);
					if(j > 0)
					{
						button[j].locked = 1;
						button[j].align_label = 4;
					}
					w += 24;
				}
				
				w_top = w;
				s = 0;
				
				// s counts only the class buttons actually added. After the 2nd, 4th and 6th, the
				// next entry starts a new column, 96 to the right and 48 back up, so the list
				// forms columns two rows high.
				for(int k=0;k<7;k++)
				{
					if(item[item_id].cls[k] > 0)
					{
						s1 = cls[k].name;

						Color c = Color.LightBlue;
						
						if(source != 5 && source != 6)
						{
							if(k == pc[p_id].cls)
							{
								if(x != -1)
								{
									x += 1;
								}

								// Vendor sources skip this, so x never rises there and use stays
								// off when buying or selling.
								c = Color.LimeGreen;
							}
						}
						
						if(s == 2 || s == 4 || s == 6)
						{
							w -= 48;
							q += 96;
						}
						
						j = add_button(0,0,0,null,q,w,c,0,0,1,0.65f,s1,null,i,0);
						if(j > 0)
						{
							button[j].locked = 1;
							button[j].align_label = 4;
							
							
							w += 24;
							
							s += 1;
						}
					}
				}
				// The class block always reserves two rows below w_top, however many classes were
				// listed.
				w = w_top + 48;
				
				if(x >= 1)
				{
					// Spell learning needs both the level and the class (x == 2) and is refused
					// for source 7. Effect types -4, -1 and 1 need only x >= 1.
					if(item[item_id].effect_type == -2)
					{
						if(x == 2 && source != 7)
						{
							ok2 = 1;
						}
					}
					
					if(item[item_id].effect_type == -4)
					{
						ok2 = 1;
					}
					if(item[item_id].effect_type == -1)
					{
						ok2 = 1;
					}
					if(item[item_id].effect_type == 1)
					{
						ok2 = 1;
					}
					// While equipped, the same permission moves from ok2 to ok, which later gives
					// a different Use button id (30).
					if(source == 2 && ok2 == 1)
					{
						ok2 = 0;
						ok = 1;
					}
				}

				if(item[item_id].description != null && item[item_id].description.Length > 1)
				{
					// The description starts 32 above the current w and reserves 96 below it. Item
					// 5618 reserves 100 more.
					q = 116;
					w -= 32;

					string s2 = item[item_id].description;
					Color c = Color.LightBlue;

					j = add_button(0,p_id,0,null,q,w,c,0,0,1,1f,null,s2,i,0);
					if(j > 0)
					{
						button[j].locked = 1;
						button[j].align_text = 1;
					}
					w += 96;
					
					if(item_id == 5618)
					{
						w += 100;
					}
				}
				
				j = 0;

				// The stat table is drawn only if some named stat other than indices 7 and 8 is
				// nonzero. Index 7 is the level requirement already shown above.
				for(a = 0; a < 12; a++)
				{
					if(item[item_id].stat[a] != 0 && stat_info[a].name != null && a != 7 && a != 8)
					{
						j = 1;
					}
				}
				
				if(j == 1)
				{
					for(a = 0; a < 12; a++)
					{
						if(stat_info[a].name != null && a != 7 && a != 8)
						{
							q = 192;
							
							// s == -1 draws the item's own value and the stat name. s from 0 to 3
							// draws one comparison column for each of pc[0] to pc[3].
							for(s=-1;s<4;s++)
							{
								
								if(s == -1)
								{
									Color c;

									// A positive stat is green with a plus sign and a negative one
									// is red. After drawing either, c becomes white for the name.
									// A zero stat shows a grey "=" and leaves c grey, so its name
									// is also grey and drawn at half scale.
									if(item[item_id].stat[a] != 0)
									{
										if(item[item_id].stat[a] > 0)
										{
											c = Color.LimeGreen;

											s1 = "+" + item[item_id].stat[a];
										}
										else
										{
											c = Color.Red;
											
											s1 = "" + item[item_id].stat[a];
										}
										
										j = add_button(0,p_id,0,null,q,w,c,0,0,1,1f,s1,null,i,0);
										if(j > 0)
										{
											button[j].locked = 1;
											button[j].align_label = 4;
										}

										c = Color.White;
										
									}
									else
									{
										s1 = "=";

										c = Color.Gray;

										j = add_button(0,p_id,0,null,q,w,c,0,0,1,1f,s1,null,i,0);
										if(j > 0)
										{
											button[j].locked = 1;
											button[j].align_label = 4;
										}
									}
									
									q += 48;

									s1 = stat_info[a].name;
										
									j = add_button(0,p_id,0,null,q,w,c,0,0,1,1f,s1,null,i,0);
									if(j > 0)
									{
										button[j].locked = 1;
										button[j].align_label = 4;
										if(item[item_id].stat[a] == 0)
										{
											button[j].text_label_scale = 0.5f;
										}
									}
								}
								else
								{
									// The per-PC columns appear only for sources 1, 5, 6 and 7.
									// Otherwise each party slot is skipped and the row holds just
									// the value and the name.
									if(source != 1 && source != 6 && source != 5 && source != 7)
									{
										continue;
									}
									
									// Each column sits at q + 180 + s * 64. w is raised 32 for the
									// portrait and lowered again afterwards, so the row height
									// does not change.
									w -= 32;
									x = q + 180 + s * 64;
									
									// Portraits are drawn only above the first stat row. The
									// current PC is full colour and the others are dimmed. In
									// vendor and source-7 windows the portraits are locked and
									// their first tile is cleared.
									if(a == 0)
									{
										y = cls[pc[s].cls].tile_body + 3;
										
										j = add_button(35,s,val,null,x,w,Color.White,30,y,3,1f,null,null,i,0);
										if(j > 0)
										{
											y = cls[pc[s].cls].tile_head + 3;
											
											button[j].tile[2] = y;
											
											if(source == 5 || source == 6 || source == 7)
											{
												button[j].locked = 1;
												button[j].tile[0] = 0;
											}
											
											if(source != 5 && source != 6 && source != 7)
											{
												if(s != p_id)
												{
													button[j].color[0] = 
														button[j].color[1] = 
														button[j].color[2] = new Color(75, 75, 75, 75);
												}
												else
												{
													button[j].color[0] = 
														button[j].color[1] = 
														button[j].color[2] = Color.White;
												}
											}
										}
									}
									w += 32;
									s1 = "";
									// The delta is this item's stat minus the stat of whatever the
									// PC wears in the same slot, or minus 0 for an empty slot. For
									// example, +5 replacing +3 shows a green "+2".
									old_q = item[item_id].stat[a];
									y = pc[s].equip[item[item_id].slot];
									if(y > 0)
									{
										old_w = item[y].stat[a];
									}
									else
									{
										old_w = 0;
									}
									old_e = old_q - old_w;
									
									// Only PCs whose class may use the item get a delta or "--".
									// For the other PCs the cell stays blank.
									if(item[item_id].cls[pc[s].cls] == 1)
									{
										if(old_e != 0)
										{
											if(old_e > 0)
											{
												Color c = Color.LightGreen;

												s1 = "+" + old_e;

												j = add_button(0,0,0,null,x,w,c,0,0,1,1f,s1,null,i,0);
												if(j > 0)
												{
													button[j].locked = 1;
												}
											}
											else
											{
												Color c = Color.LightCoral;
												
												s1 = "" + old_e;

												j = add_button(0,0,0,null,x,w,c,0,0,1,1f,s1,null,i,0);
												if(j > 0)
												{
													button[j].locked = 1;
												}
											}
										}
										else
										{
											Color c = Color.Gray;

											s1 = "--";

											j = add_button(0,p_id,0,null,x,w,c,0,0,1,1f,s1,null,i,0);
											if(j > 0)
											{
												button[j].locked = 1;
											}
										}
									}
								}
							}
							
							// Rows are 20 apart, and the row after stat index 1 gets another 20.
							if(a == 1)
							{
								w += 20;
							}
							w += 20;
						}
					}
				}
				
				w += 20;
				
				q = 192;
				
				if(item[item_id].effect > 0)
				{
					s1 = "Effect:";
					// The heading depends on effect_type. Types that are not listed keep the plain
					// "Effect:".
					if(item[item_id].effect_type == -3)
					{
						s1 = "Chance to trigger when attacking:";
					}
					if(item[item_id].effect_type == -2)
					{
						s1 = "Teaches the following spell:";
					}
					if(item[item_id].effect_type == 1)
					{
						s1 = "One Use:";
					}
					if(item[item_id].effect_type == -1)
					{
						s1 = "Unlimited Uses:";
					}

					j = add_button(0,p_id,0,null,q,w,Color.LightBlue,0,0,1,0.5f,s1,null,i,0);
					if(j > 0)
					{
						button[j].rect.Width = 1;
						button[j].rect.Height = 48;
						button[j].locked = 1;
						button[j].align_label = 1;
					}
					w += 20;
					
					s1 = effect[item[item_id].effect].name;
					j = add_button(0,p_id,0,null,q,w,Color.Orange,0,0,1,1f,s1,null,i,0);
					if(j > 0)
					{
						button[j].rect.Width = 1;
						button[j].rect.Height = 48;
						button[j].locked = 1;
						button[j].align_label = 1;
					}
					w += 30;
					
					// The effect description starts 18 to the left of the heading and reserves 64
					// below.
					q -= 18;
					s1 = effect[item[item_id].effect].description;
					j = add_button(0,p_id,0,null,q,w,Color.White,0,0,0,1f,null,s1,i,0);
					if(j > 0)
					{
						button[j].rect.Width = 1;
						button[j].locked = 1;
						button[j].align_text = 1;
					}
					w += 64;
				}
				
				// Vendor windows only trade. Every use, equip and drop permission set above is
				// cleared here, whatever the item qualified for.
				if(source == 5 || source == 6)
				{
					ok = 0;
					ok_equip = 0;
					ok2 = 0;
					ok_drop = 0;
					ok_equip2 = 0;
				}
				
				if(source == 5)
				{
					ok_sell = 1;
				}
				if(source == 6)
				{
					ok_buy = 1;
				}

				if(mode == 11)
				{
					ok_drop = 0;
					ok_equip = 0;
					ok_equip2 = 0;
				}
				
				// Outside mode 11, effects whose target is 1 or 2 cannot be used from this window.
				// Learning a spell is the one exception, because it skips this check.
				if(ok2 != 1 || item[item_id].effect_type != -2 || mode == 11)
				{
					if(ok2 == 1 || ok == 1)
					{
						if(effect[item[item_id].effect].target == 1)
						{

							if(mode != 11)
							{
								ok2 = ok = 0;
							}
						}
						if(effect[item[item_id].effect].target == 2)
						{
							if(mode != 11)
							{
								ok2 = ok = 0;
							}
						}
					}
				}
				
				if(ok2 == 1 && mode != 11 && item[item_id].effect_type != -2)
				{
					if(effect[item[item_id].effect].target == 1 || effect[item[item_id].effect].target == 2)
					{

						ok2 = 0;
					}
				}
				// In mode 11, effects whose when value is 2 are refused. Outside mode 11, effects
				// with when value 1 are refused, again except spell learning.
				if(ok2 == 1 && mode == 11)
				{
					if(effect[item[item_id].effect].when == 2)
					{

						ok2 = 0;
					}
				}
				if(ok2 == 1 && mode != 11 && item[item_id].effect_type != -2)
				{
					if(effect[item[item_id].effect].when == 1)
					{

						ok2 = 0;
					}
				}
				
				// Effects with special 13 are also refused while the current zone has dont_save
				// set.
				if(ok2 == 1)
				{
					if(effect[item[item_id].effect].special == 13)
					{
						if(zone.dont_save == 1)
						{

							ok2 = 0;
						}
					}
				}
				
				// Source 8 shows the window with only its Done or Cancel button.
				if(source == 8)
				{
					ok_sell = ok_buy = ok_drop = ok_equip = ok_equip2 = ok2 = 0;
				}
				
				// The action buttons reuse y and x as the same two position arguments: y stays at
				// 32 and x advances by 80 for each button added.
				y = 32;
				x = 160;

				s1 = "Done";
				if(source == 5 || source == 6)
				{
					s1 = "Cancel";
				}
				
				// In mode 11 the closing button uses the fight-cancel id. Everywhere else it is id
				// 1, labelled Done or Cancel.
				if(mode == 11)
				{
					j = add_button(BTN_FIGHT_CANCEL,0,0,null,y,x,new Color(231, 221, 208),33,0,1,1f,"Cancel",null,i,0);
				}
				else
				{
					j = add_button(1,0,0,null,y,x,new Color(231, 221, 208),33,0,1,1f,s1,null,i,0);
				}
				x += 80;
				
				if(ok_buy == 1)
				{
					if(item[item_id].gem_cost_1 > 0 || item[item_id].gem_cost_2 > 0 || item[item_id].gem_cost_3 > 0)
					{
						// Buy is offered when the party holds enough gems of the first priced
						// colour, the one that the purchase charges.
						if(item[item_id].gem_cost_1 > 0 ? green_count >= item[item_id].gem_cost_1 :
						item[item_id].gem_cost_2 > 0 ? blue_count >= item[item_id].gem_cost_2 :
						red_count >= item[item_id].gem_cost_3)
						{
							s1 = "Buy";
							j = add_button(BTN_BUY_ITEM,val2,val,null,y,x,Color.LimeGreen,33,0,1,1f,s1,null,i,0);
							if(j > 0)
							{
								button[j].text_label_scale = 0.8f;
								button[j].val3 = 1;
								x += 80;
							}
						}
					}
					else
					{

						// The party's gold is shown near the window's right edge. It turns coral
						// when the party cannot afford one item, though the Buy buttons are still
						// added.
						s1 = "";

						Color c = Color.White;
						
						if(party.gold < item[item_id].value)
						{
							c = Color.LightCoral;
						}
						else
						{
							c = Color.LimeGreen;
						}

						j = add_button(0,s,val,null,window[i].w - 200,0,c,0,0,1,1.5f,"Gold: " + party.gold + "g",null,i,0);
						
						// val3 carries the quantity to the handler. Larger batches appear only
						// when the stack size allows them. For value 15 and stack 20 the buttons
						// read "Buy 1 (15g)", "Buy 10 (150g)" and "Buy 20 (300g)".
						if(item[item_id].stack <= 1)
						{
							s1 = "Buy (" + item[item_id].value + "g)";
						}
						else
						{
							s1 = "Buy 1 (" + item[item_id].value + "g)";
						}

						Color c1 = Color.LimeGreen;
						
						j = add_button(BTN_BUY_ITEM,val2,val,null,y,x,c1,33,0,1,1f,s1,null,i,0);
						if(j > 0)
						{
							button[j].text_label_scale = 0.8f;
							button[j].val3 = 1;
							x += 80;
						}

						s1 = "";
						if(item[item_id].stack >= 10)
						{
							s1 = "Buy 10 (" + (item[item_id].value * 10) + "g)";
							
							j = add_button(BTN_BUY_ITEM,val2,val,null,y,x,c1,33,0,1,1f,s1,null,i,0);
							if(j > 0)
							{
								button[j].text_label_scale = 0.8f;
								button[j].val3 = 10;
								x += 80;
							}
						}

						s1 = "";
						if(item[item_id].stack >= 20)
						{
							s1 = "Buy 20 (" + (item[item_id].value * 20) + "g)";
							
							j = add_button(BTN_BUY_ITEM,val2,val,null,y,x,c1,33,0,1,1f,s1,null,i,0);
							if(j > 0)
							{
								button[j].text_label_scale = 0.8f;
								button[j].val3 = 20;
								x += 80;
							}
						}
					}
				}
				
				if(ok_sell == 1)
				{
					if(item[item_id].gem_cost_1 > 0 || item[item_id].gem_cost_2 > 0 || item[item_id].gem_cost_3 > 0)
					{
						s1 = "Sell (gems)";
						// Selling shares the buy handler's id minus one. Gem items are sold one at
						// a time.
						j = add_button(BTN_BUY_ITEM - 1,val2,val,null,y,x,Color.LimeGreen,33,0,1,1f,s1,null,i,0);
						if(j > 0)
						{
							button[j].text_label_scale = 0.8f;
							button[j].val3 = 1;
							x += 80;
						}
					}
					else
					{
						// For a stack of 7 the buttons read "Sell (1)", "Sell Half (3)" and "Sell
						// All (7)". Half is offered only above 3, All only above 1, and a single
						// item shows just "Sell".
						if(party.inv_num[val] == 1)
						{
							s1 = "Sell";
						}
						else
						{
							s1 = "Sell (1)";
						}
						
						j = add_button(BTN_BUY_ITEM - 1,val2,val,null,y,x,Color.LimeGreen,33,0,1,1f,s1,null,i,0);
						if(j > 0)
						{
							button[j].text_label_scale = 0.8f;
							button[j].val3 = 1;
							x += 80;
						}
						
						if(party.inv_num[val] > 3)
						{
							s1 = "Sell Half (" + party.inv_num[val]/2 + ")";
							j = add_button(BTN_BUY_ITEM - 1,val2,val,null,y,x,Color.LimeGreen,33,0,1,1f,s1,null,i,0);
							if(j > 0)
							{
								button[j].text_label_scale = 0.8f;
								button[j].val3 = party.inv_num[val]/2;
								x += 80;
							}
						}
						
						if(party.inv_num[val] > 1)
						{
							s1 = "Sell All (" + party.inv_num[val] + ")";
							j = add_button(BTN_BUY_ITEM - 1,val2,val,null,y,x,Color.LimeGreen,33,0,1,1f,s1,null,i,0);
							if(j > 0)
							{
								button[j].text_label_scale = 0.8f;
								button[j].val3 = party.inv_num[val];
								x += 80;
							}
						}
					}
				}
				
				// A locked portrait of the acting PC comes before any use or equip button, so the
				// player sees who will act.
				if(ok2 == 1 || ok == 1 || ok_equip2 == 1 || ok_equip == 1)
				{
					s = p_id;
					
					a = cls[pc[s].cls].tile_body + 3;
					w = cls[pc[s].cls].tile_head + 3;
					
					j = add_button(0,s,val,null,y,x,Color.White,a,w,2,1f,pc[s].name + " ",null,i,0);
					if(j > 0)
					{
						button[j].rect.Width = 120;
						button[j].rect.Height = 56;
						button[j].locked = 1;
						button[j].align[0] = 4;
						button[j].align[1] = 4;
						button[j].align_label = 5;
					}
					x += 64;
				}
				
				if(ok2 == 1)
				{
					q = 0;
					if(item[item_id].cooldown > 0)
					{
						// The item is blocked when every bit of its cooldown mask is set in the
						// PC's potion_cooldown. With mask 2 and cooldown 3, 2 & 3 == 2, so the
						// player waits.
						if((item[item_id].cooldown & potion_cooldown[p_id]) == item[item_id].cooldown)
						{
							q = 1;
							
							Color c = Color.Gray;

							j = add_button(0,p_id,val,null,y,x,c,33,0,1,1f,"Waiting for\nCooldown",null,i,0);
							if(j > 0)
							{
								button[j].locked = 1;
							}
						}
					}
					
					if(q != 1)
					{
						// In mode 11, single-target effects open target selection. That button
						// carries the effect id and keeps the item name in sval.
						if(mode == 11 && (effect[item[item_id].effect].target == 1 || effect[item[item_id].effect].target == 2))
						{
							j = add_button(BTN_FIGHT_GET_TARGET,item[item_id].effect,0,null,y,x,Color.LimeGreen,33,0,1,1f,"Use",null,i,0);
							if(j > 0)
							{
								button[j].sval = item[item_id].name;
							}
						}
						else if(effect[item[item_id].effect].target == 3 && item[item_id].effect_type != -2)
						{
							j = add_button(26,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Use on Party",null,i,0);
							if(j > 0)
							{
								button[j].val3 = 13;
							}
						}
						else if(effect[item[item_id].effect].target == -1 && item[item_id].effect_type != -2)
						{
							// Special-13 effects get three slot buttons 192 apart, with val3 set
							// to 0, 1 or 2. They appear only while save_countdown is below 1, and
							// y returns to 32 afterwards.
							if(effect[item[item_id].effect].special == 13)
							{
								if(save_countdown < 1)
								{
									y += 192;
									j = add_button(26,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Save Slot 1",null,i,0);
									if(j > 0)
									{
										button[j].val3 = 0;
									}
									
									y += 192;
									j = add_button(26,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Save Slot 2",null,i,0);
									if(j > 0)
									{
										button[j].val3 = 1;
									}
									
									y += 192;
									j = add_button(26,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Save Slot 3",null,i,0);
									if(j > 0)
										button[j].val3 = 2;
									
									y = 32;
								}
							}
							else
							{
								// val3 of 8 + p_id passes the acting PC to the handler for this
								// button id.
								j = add_button(26,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Use",null,i,0);
								if(j > 0)
								{
									button[j].val3 = 8 + p_id;
								}
							}
						}
						else if(item[item_id].effect_type == -2)
						{
							j = add_button(26,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Learn",null,i,0);
							if(j > 0)
							{
								button[j].val3 = 8 + p_id;
							}
						}
						else
						{
							j = add_button(37,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Use",null,i,0);
						}
					}
					// x advances even when only the cooldown notice was added, or when no save
					// slots were offered.
					x += 80;
				}
				
				if(ok == 1)
				{
					j = add_button(30,p_id,val,null,y,x,Color.LimeGreen,33,0,1,1f,"Use",null,i,0);
					x += 80;
				}
				
				if(ok_equip == 1)
				{
					j = add_button(27,p_id,val,null,y,x,Color.LightBlue,33,0,1,1f,"Equip",null,i,0);
					x += 80;
				}
				if(ok_equip2 == 1)
				{
					j = add_button(28,p_id,val,null,y,x,Color.LightBlue,33,0,1,1f,"Un-equip",null,i,0);
					x += 80;
				}
				
				if(ok_drop == 1)
				{
					// Drop sits apart from the action column, 96 in from the window's right edge.
					x = 28;
					y = window[i].w - 64 - 32;
					
					j = add_button(BTN_DROP_CONFIRM,p_id,val,null,y,x,Color.DarkRed,31,0,1,1f,"Drop",null,i,0);
					
					
				}
			}
		}
	}
}
