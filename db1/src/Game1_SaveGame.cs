/*
 * Stores and restores game state as 4-byte integers from BitConverter in the storage object
 * `file`. save_update writes the version number; save_game writes one slot as five kinds of files
 * (timestamp, settings, party, NPC, and one per character); read_save loads a party from a
 * transfer file whose layout differs from the slot files. It resets the game before overwriting
 * gold, NPC states, inventory and characters. All three methods reuse the shared `fstream` field,
 * so each stream is opened and disposed before the next one. Strings are stored as a length
 * followed by one int per character.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;

namespace db1
{
	public partial class Game1 : Game
	{	
		//=============
		//		
		//	   v 1.07 - save_update
		//
		//Writes the current version to "update.dat", overwriting it.
		//
		//=============

		public void save_update ()
		{
			byte[] ba;
			// CreateFile replaces any existing update.dat, so the file only ever holds the latest
			// version.
			using (fstream = file.CreateFile("update.dat"))
			{
				if(fstream != null)
				{
					ba = BitConverter.GetBytes(version);
					fstream.Write(ba, 0, ba.Length);

				}
			}
		}

		//=============
		//		
		//	   v 1.01 - read_save
		//
		//Loads a transferred party from "shared/transfers/save.dat" into
		//memory.
		//
		//=============

		public int read_save ()
		{
			// Result codes: 0 when the four-int header does not match, -1 when it matches but the
			// fifth int is out of range, and 1 when the party was loaded.
			int ret_val = 0;

			byte[] ba = new byte[4];
			
			int total, n;

			int i=0, j=0, x=0, y=0, b=0;

			int zone_id = 0;
			
			// With OpenOrCreate a missing file is created empty; every Read then returns 0, the
			// header stays all zeros and the method returns 0 without touching game state.
			using (fstream = file.OpenFile ("shared/transfers/save.dat", FileMode.OpenOrCreate))
			{
				if(fstream != null)
				{
					
					total = n = 0;
					
					// Each field is read the same way: if Read returns 0 at end of file, the
					// variable keeps its preset value, so a truncated file yields defaults rather
					// than an exception.
					if(fstream.Read(ba, 0, 4) > 0)
					{
						total = BitConverter.ToInt32(ba, 0);
					}
					
					if(fstream.Read(ba, 0, 4) > 0)
					{
						n = BitConverter.ToInt32(ba, 0);
					}
					
					if(fstream.Read (ba, 0, 4) > 0)
					{
						j = BitConverter.ToInt32(ba, 0);
					}

					sf_version = 0;
					
					if(fstream.Read (ba, 0, 4) > 0)
					{
						sf_version = BitConverter.ToInt32(ba, 0);
					}
					
					// The file is accepted only when the first four ints are exactly 7, 2, 9 and
					// 4, in that order.
					if (total == 7 && n == 2 && j == 9 && sf_version == 4)
					{
						
						b = 0;
						
						ret_val = -1;
						
						if(fstream.Read(ba, 0, 4) > 0)
						{
							b = BitConverter.ToInt32(ba, 0);
						}
						
						// Only values 15 through 99 continue; anything else returns -1 with no
						// state changed.
						if(b >= 15 && b < 100)
						{
							
							ret_val = 1;
							
							// The current save state is deleted and the game reset before any body
							// field is read, so an accepted file replaces the game even if it ends
							// early.
							delete_save_state ();
							
							reset_game();
							
							x = y = zone_id = 0;
							
							if(fstream.Read (ba, 0, 4) > 0)
							{
								x = BitConverter.ToInt32(ba, 0);
							}

							if(fstream.Read(ba, 0, 4) > 0)
							{
								y = BitConverter.ToInt32(ba, 0);
							}

							if(fstream.Read(ba, 0, 4) > 0)
							{
								party.gold = BitConverter.ToInt32(ba,0);
							}

							if(fstream.Read(ba, 0, 4) > 0)
							{
								zone_id = BitConverter.ToInt32(ba, 0);
							}

							// Every NPC state is cleared first, so NPCs not listed in the file end
							// up with state 0.
							for (b = 0; b < npcs; b++)
							{
								npc[b].state = 0;
							}

							total = 0;
							
							if(fstream.Read(ba, 0, 4) > 0)
							{
								total = BitConverter.ToInt32(ba, 0);
							}
							
							for (b = 0; b < total; b++)
							{
								n = i = 0;
								
								if(fstream.Read (ba, 0, 4) > 0)
								{
									n = BitConverter.ToInt32(ba, 0);
								}
								
								if(fstream.Read(ba, 0, 4) > 0)
								{
									i = BitConverter.ToInt32(ba, 0);
								}

								// Index 0 and indexes at or above npcs are skipped, but the pair
								// has already been consumed, so the stream stays aligned.
								if (n>0 && n<npcs)
								{
									npc[n].state = i;
								}
							}


							n = 0;

							// All 88 inventory slots are emptied before the listed entries are
							// copied in.
							for (i=0; i<88; i++)
							{
								party.inv_item[i] = party.inv_num[i] = 0;
							}
							
							total = 0;
							
							if(fstream.Read(ba, 0, 4) > 0)
							{
								total = BitConverter.ToInt32(ba, 0);
							}

							for (i = 0; i < total; i++)
							{
								n = j = 0;

								if(fstream.Read (ba, 0, 4) > 0)
								{
									n = BitConverter.ToInt32(ba, 0);
								}

								if(fstream.Read(ba, 0, 4) > 0)
								{
									j = BitConverter.ToInt32(ba, 0);
								}

								// Entries past slot 87 are still read so the stream advances past
								// them, but they are dropped; a zero item or count leaves the slot
								// empty.
								if(i < 88)
								{
									if(n>0 && j>0)
									{
										party.inv_item[i] = n;
										party.inv_num[i] = j;
									}
								}
							}

							n = 0;

							// All four characters start inactive; only those present in the file
							// are switched on by the next loop.
							for (i=0; i < 4; i++)
							{
								pc[i].active = 0;
							}

							total = 0;
							
							if(fstream.Read(ba, 0, 4) > 0)
							{
								total = BitConverter.ToInt32(ba, 0);
							}
	
							// At most PLAYERS characters are read even if total is larger. Each
							// record holds: active, name, class, 6 equip, 12 current/base stat
							// pairs, 8 spell/book pairs, and 8 buffs of five ints.
							for (i = 0; i<total && i<PLAYERS; i++)
							{
								if(fstream.Read(ba, 0, 4) > 0)
								{
									pc[i].active = BitConverter.ToInt32(ba, 0);
								}

								if(fstream.Read(ba, 0, 4) > 0)
								{
									n = BitConverter.ToInt32(ba, 0);
								}
								pc[i].name = "";
								// The name is rebuilt one char code per int and stops early at end
								// of file.
								for (b = 0; b < n; b++)
								{
									if(fstream.Read(ba, 0, 4) > 0)
									{
										j = BitConverter.ToInt32(ba, 0);
									}
									else
									{
										break;
									}
									pc[i].name = pc[i].name + ((char)j).ToString ();
								}
								if(fstream.Read(ba, 0, 4) > 0)
								{
									pc[i].cls = BitConverter.ToInt32(ba, 0);
								}
								for(b = 0; b < 6; b++)
								{
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].equip[b] = BitConverter.ToInt32(ba, 0);
									}
								}
								for(b = 0; b < 12; b++)
								{
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].stat_cur[b] = BitConverter.ToInt32(ba, 0);
									}
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].stat_base[b] = BitConverter.ToInt32(ba, 0);
									}
								}
								for (b = 0; b < 8; b++)
								{
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].spell[b] = BitConverter.ToInt32(ba, 0);
									}
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].spell_book[b] = BitConverter.ToInt32(ba, 0);
									}
								}
								for (b = 0; b < 8; b++)
								{
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].buff[b].counters = BitConverter.ToInt32(ba, 0);
									}
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].buff[b].dur = BitConverter.ToInt32(ba, 0);
									}
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].buff[b].effect = BitConverter.ToInt32(ba, 0);
									}
									if(fstream.Read(ba, 0, 4) > 0)
									{
										pc[i].buff[b].source = BitConverter.ToInt32(ba, 0);
									}
									if(fstream.Read(ba, 0, 4) > 0)
									{
										n = BitConverter.ToInt32(ba, 0);
										// spell_mod is stored as hundredths; a stored 150 becomes
										// 1.5f.
										pc[i].buff[b].spell_mod = n/100f;
									}
								}
							}

							// A zone id of 0 leaves the position alone. Otherwise the current zone
							// is cleared and the target is held in hold_zone, with x and y divided
							// by 32; for example x = 320 gives 10.
							if (zone_id > 0)
							{
								clock = 0;
								update_stats ();
								zone.id = 0;
								hold_zone = zone_id;
								hold_zone_x = x/32;
								hold_zone_y = y/32;
							}
						}
					}
				}
				fstream.Close();
			}
			return ret_val;
		}

		//=============
		//		
		//	   v 1.11 - save_game
		//
		//Saves the game that's in memory to the files of the given slot,
		//overwriting them.
		//
		//=============
		
		public void save_game (int slot)
		{
			DateTime date = DateTime.Now;
			int count, i, n, sum, rand;
			byte[] ba;
			string sa;
			string sb = "";
			// Next's upper bound is exclusive, so rand lies between 2002 and 9006. It is both the
			// divisor for every checksum in this save and, times three, a value stored in the
			// party file.
			rand = random.Next (2002, 9007);
			timestamp = "";
			using (fstream = file.CreateFile("timestamp_"+slot+".dat"))
			{
				if(fstream != null)
				{
					// Hour and minute are not zero-padded, so five past the hour shows as ":5".
					// The same text also feeds slot_text below.
					sa = timestamp = date.Month + "/" + date.Day + "/" + date.Year + " at " + date.Hour + ":" + date.Minute;
					
					ba = BitConverter.GetBytes(sa.Length);
					
					fstream.Write(ba, 0, ba.Length);
					
					for (count = 0; count < sa.Length; count++)
					{
						n = sa[count];
						ba = BitConverter.GetBytes(n);
						fstream.Write(ba, 0, ba.Length);
					}
				}
			}

			using (fstream = file.CreateFile("test_slot_"+slot+"_settings.dat"))
			{
				if(fstream != null)
				{
					// The settings file holds three values in this order: sound_off, music_off,
					// controls.
					ba = BitConverter.GetBytes (sound_off);
					fstream.Write (ba, 0, ba.Length);

					ba = BitConverter.GetBytes (music_off);
					fstream.Write (ba, 0, ba.Length);			

					ba = BitConverter.GetBytes (controls);
					fstream.Write (ba, 0, ba.Length);			
				}
			}

				// sa builds a query string (spaces in the name become underscores) and sb
				// concatenates the raw values with no separators.
				sa = "&name=" + pc [0].name.Replace (" ", "_") + "&v=" + version;
				sa += "&user=" + me_id;


			using (fstream = file.CreateFile("test_slot_"+slot+"_party.dat"))
			{
				if(fstream != null)
				{
					
					// Party file layout: zone id, destination x, destination y, gold, 88
					// item/count pairs, sf_version, clock, rand*3, then the gold checksum.
					ba = BitConverter.GetBytes(zone.id);
					fstream.Write(ba, 0, ba.Length);
					
					ba = BitConverter.GetBytes(pc[0].dest.x);
					fstream.Write(ba, 0, ba.Length);
					
					ba = BitConverter.GetBytes(pc[0].dest.y);
					fstream.Write(ba, 0, ba.Length);
					
					ba = BitConverter.GetBytes(party.gold);
					fstream.Write(ba, 0, ba.Length);

					sa = sa + "&x=" + pc [0].dest.x + "&y=" + pc [0].dest.y + "&g=" + party.gold + "&z=" + zone.id;
					sb = sb + ("" + pc [0].dest.x + "" + pc [0].dest.y + "" + party.gold) + zone.id;


					sa = sa + "&inv=|0_0";


					for(count = 0; count < 88; count++)
					{
						ba = BitConverter.GetBytes(party.inv_item[count]);
						
						fstream.Write(ba, 0, ba.Length);

						ba = BitConverter.GetBytes(party.inv_num[count]);
						
						fstream.Write(ba, 0, ba.Length);

						if (party.inv_item[count] > 0 && party.inv_num[count] > 0)
						{ 
							sa = sa + "|" + party.inv_item[count] + "_" + party.inv_num[count];
						}
						sb = sb + ("" + party.inv_item[count]) + party.inv_num[count];
					}
					
					ba = BitConverter.GetBytes(sf_version);
					fstream.Write(ba, 0, ba.Length);
					
					ba = BitConverter.GetBytes(clock);
					fstream.Write(ba, 0, ba.Length);

					ba = BitConverter.GetBytes(rand*3);
					fstream.Write(ba, 0, ba.Length);

					// For example, gold 1000 with rand 2500 gives 3000 % 2500 = 500. rand itself
					// can be recovered by dividing the preceding stored int by 3.
					sum = (party.gold*3)%rand;

					ba = BitConverter.GetBytes(sum);
					fstream.Write(ba, 0, ba.Length);
				}
				fstream.Close ();
			}
			
			using(fstream = file.CreateFile("test_slot_"+slot+"_npc.dat"))
			{
				if(fstream != null)
				{
					sa = "&npc0=,0_0";
					
					count = 0;

					n = 0;

					// sum is reused here as the limit of 248 non-zero entries per "&npcN" chunk of
					// the query string.
					sum = 248;
					
					for (i = 0; i < npcs; i++)
					{
						// Only active NPCs without dont_save set are written, each as an
						// index/state pair. The file has no leading count.
						if (npc[i].active == 1 && npc[i].dont_save != 1)
						{


							if (count >= sum)
							{
								n++;
								sa = "&npc" + n + "=,0_0";
								count = 0;
							}

							
							ba = BitConverter.GetBytes(i);
							
							fstream.Write(ba, 0, ba.Length);
							
							ba = BitConverter.GetBytes(npc[i].state);
							
							fstream.Write(ba, 0, ba.Length);

							if (npc[i].state != 0)
							{ 
								sa = sa + "," + i + "_" + npc[i].state;
								count++;
							}
						}
					}
					// Chunk names are produced for the remaining numbers up to 4.
					for (i = n+1; i<5; i++)
					{
						sa = "&npc" + i + "=,0_0";

					}
				}
				fstream.Close ();
			}
			
			sa = "&player1=";
			
			// sum is not reset per character, so the checksum written for character i covers the
			// stats of characters 0 through i.
			sum = 0;
			
			for(i = 0; i < PLAYERS; i++)
			{

				using(fstream = file.CreateFile("test_slot_"+slot+"_pc_"+i+".dat"))
				{
					if(fstream != null)
					{
						
						sa = sa + "|";
						ba = BitConverter.GetBytes(pc[i].active);
						
						fstream.Write(ba, 0, ba.Length);

						sa = sa + pc[i].active;
						sb = sb + pc[i].active;

						
						// A null name is replaced in memory as well, e.g. character 2 becomes
						// "p2".
						if (pc[i].name == null)
						{
							pc[i].name = "p" + i;
						}
						
						sa = sa + "," + pc[i].name;
						
						ba = BitConverter.GetBytes(pc[i].name.Length);
						
						fstream.Write(ba, 0, ba.Length);
						
						for (count = 0; count < pc[i].name.Length; count++)
						{
							n = pc[i].name[count];
							ba = BitConverter.GetBytes(n);
							fstream.Write(ba, 0, ba.Length);
						}
						
						ba = BitConverter.GetBytes(pc[i].cls);
						
						fstream.Write(ba, 0, ba.Length);

						sa = sa + "," + pc[i].cls;
						sb = sb + pc[i].cls;

						
						for (count = 0; count < 6; count++)
						{
							ba = BitConverter.GetBytes(pc[i].equip[count]);
							
							fstream.Write(ba, 0, ba.Length);

							sa = sa + "," + pc[i].equip[count];
							sb = sb + pc[i].equip[count];

						}
						for(count = 0; count < 12; count++)
						{
							ba = BitConverter.GetBytes(pc[i].stat_cur[count]);
							
							fstream.Write(ba, 0, ba.Length);
							
							ba = BitConverter.GetBytes(pc[i].stat_base[count]);
							
							fstream.Write(ba, 0, ba.Length);

							sa = sa + "," + pc[i].stat_cur[count] + "," + pc[i].stat_base[count];
							sb = sb + ("" + pc[i].stat_cur[count]) + pc[i].stat_base[count];

							



							// The stat index is added as well; at index 2 with base 10 and current
							// 12, sum grows by 24.
							sum = sum + pc[i].stat_base[count] + pc[i].stat_cur[count] + count;


						}
						for (count = 0; count < 8; count++)
						{
							ba = BitConverter.GetBytes(pc[i].spell[count]);
							
							fstream.Write(ba, 0, ba.Length);
							
							ba = BitConverter.GetBytes(pc[i].spell_book[count]);
							
							fstream.Write(ba, 0, ba.Length);

							sa = sa + "," + pc[i].spell[count] + "," + pc[i].spell_book[count];
							sb = sb + ("" + pc[i].spell[count]);
						}
						for (count = 0; count < 8; count++)
						{
							ba = BitConverter.GetBytes(pc[i].buff[count].counters);
							
							fstream.Write(ba, 0, ba.Length);
							
							ba = BitConverter.GetBytes(pc[i].buff[count].dur);
							
							fstream.Write(ba, 0, ba.Length);
							
							ba = BitConverter.GetBytes(pc[i].buff[count].effect);
							
							fstream.Write(ba, 0, ba.Length);
							
							ba = BitConverter.GetBytes(pc[i].buff[count].source);
							
							fstream.Write(ba, 0, ba.Length);

							// spell_mod is written as an int in hundredths; the cast truncates, so
							// 1.257 becomes 125.
							n = (int)(pc[i].buff[count].spell_mod*100);
							ba = BitConverter.GetBytes(n);
							
							fstream.Write(ba, 0, ba.Length);

							sa = sa + "," + pc[i].buff[count].counters + "," + pc[i].buff[count].dur + "," + pc[i].buff[count].effect + "," + pc[i].buff[count].source + "," + n;
							sb = sb + ("" + pc[i].buff[count].dur);
						}

						// The slot menu text is built once per save, from the first character, and
						// only when slot does not exceed MAX_SLOTS; stat_cur[7] is the value shown
						// as the level.
						if (i == 0 && slot <= MAX_SLOTS)
						{
							slot_text[slot] = pc[i].name + " " + timestamp + "\nLv. " + pc[i].stat_cur[7] + " " + cls[pc[i].cls].name + "\n" + zone_name (zone.id);
						}
						// The query string switches to the "&player2=" prefix after the fourth or
						// the last character.
						if (i == 3 || i == PLAYERS-1)
						{
							sa = "&player2=";
						}


						// Each character file ends with (sum*3) % rand, using the same rand as the
						// party file.
						n = (sum*3)%rand;

						ba = BitConverter.GetBytes(n);
						
						fstream.Write(ba, 0, ba.Length);

					}
					


				}
				fstream.Close ();

			}
		}


	}
}
