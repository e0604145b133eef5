/*
 * Builds a card deck, shuffles it, deals cards into hand slots, and draws the casino screen.
 * create_deck allocates and fills the suit, value, card, deck and deck_rot arrays, so it must run
 * before shuffle_deck, deal_card or the card table drawing reads them. shuffle_deck empties every
 * hand slot and lays a random order of card indices into deck. deal_card takes the highest
 * remaining deck entry into a hand and starts a flying sprite toward its slot. draw_casino renders
 * slot-machine reels, a pay table and lights when casino_game is 0, and when it is 1 renders the
 * card table from the same deck and hand state.
 */
using System;
using Android;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Content;
using Android.Media;

using Android.Content.Res;
using Android.Provider;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace db1
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Allocates every deck array and fills the suit and value tables, then builds one card per
		/// suit and value pair. Indices 0 to 3 and 0 to 12 are written directly, so card_suits must
		/// be at least 4, card_values at least 13, and cards at least their product.
		/// </summary>
		public void create_deck()
		{
			

				deck = new int[cards];
				deck_rot = new float[cards];
				card = new card_struct[cards];

			card_value = new card_value_struct[card_values];
			card_suit = new card_suit_struct[card_suits];
			
			
			
			int i = 0;
			card_suit[i].name = "Club"; card_suit[i].col = Color.LightGreen; card_suit[i].tile=5093; card_suit[i].rank = 1;
			i = 1;
			card_suit[i].name = "Diamond"; card_suit[i].col = Color.LightBlue; card_suit[i].tile=5094; card_suit[i].rank = 2;
			i = 2;
			card_suit[i].name = "Heart"; card_suit[i].col = Color.LightCoral; card_suit[i].tile=5092; card_suit[i].rank = 3;
			i = 3;
			card_suit[i].name = "Spade"; card_suit[i].col = Color.DarkGray; card_suit[i].tile=5095; card_suit[i].rank = 4;
			
			i = 0;
			card_value[i].name = "Two"; card_value[i].symbol = "2"; card_value[i].tile=5097; card_value[i].rank = 2;
			i = 1;
			card_value[i].name = "Three"; card_value[i].symbol = "3"; card_value[i].tile=5098; card_value[i].rank = 3;
			i = 2;
			card_value[i].name = "Four"; card_value[i].symbol = "4"; card_value[i].tile=5099; card_value[i].rank = 4;
			i = 3;
			card_value[i].name = "Five"; card_value[i].symbol = "5"; card_value[i].tile=5100; card_value[i].rank = 5;
			i = 4;
			card_value[i].name = "Six"; card_value[i].symbol = "6"; card_value[i].tile=5101; card_value[i].rank = 6;
			i = 5;
			card_value[i].name = "Seven"; card_value[i].symbol = "7"; card_value[i].tile=5102; card_value[i].rank = 7;
			i = 6;
			card_value[i].name = "Eight"; card_value[i].symbol = "8";card_value[i].tile=5103; card_value[i].rank = 8;
			i = 7;
			card_value[i].name = "Nine"; card_value[i].symbol = "9";card_value[i].tile=5104; card_value[i].rank = 9;
			i = 8;
			card_value[i].name = "Ten"; card_value[i].symbol = "10";card_value[i].tile=5105; card_value[i].rank = 10;
			i = 9;
			// Only the four highest values set tile2. draw_casino tests tile2 > 0 to draw an extra
			// picture on the card face, and tile2 < 1 to add the second corner symbol.
			card_value[i].name = "Goblin"; card_value[i].symbol = "J";card_value[i].tile=5106; card_value[i].tile2=4851; card_value[i].rank = 11;
			i = 10;
			card_value[i].name = "Flame"; card_value[i].symbol = "Q";card_value[i].tile=5107; card_value[i].tile2=4866; card_value[i].rank = 12;
			i = 11;
			card_value[i].name = "Soothsayer"; card_value[i].symbol = "K";card_value[i].tile=5108; card_value[i].tile2=4875; card_value[i].rank = 13;
			i = 12;
			card_value[i].name = "Red Drake"; card_value[i].symbol = "A";card_value[i].tile=5109; card_value[i].tile2=4822; card_value[i].rank = 14;
			
			i = 0;
			// Card index is suit * card_values + value. With 13 values, suit 2 and value 0 give
			// index 26, named "Two of Hearts" because the suit name gets an appended "s".
			for (int suit = 0; suit < card_suits; suit++)
			{
				for (int value = 0; value < card_values; value++)
				{
					card[i].suit = suit;
					card[i].value = value;

					card[i].name = card_value[value].name + " of " + card_suit[suit].name + "s";

					i++;
				}
			}
		}
		
		
		
		/// <summary>
		/// Clears every hand slot to no card, face up, then writes a random permutation of card
		/// indices into deck.
		/// </summary>
		public void shuffle_deck()
		{
			
			int i,j;
			
			int[] card_unused = new int[cards];
			
			for (i=0;i<card_hands;i++)
			{
				for (j=0;j<card_hand[i].slots;j++)
				{
					card_hand[i].slot[j].card = -1;
					card_hand[i].slot[j].hidden = 0;
				}
			}

			for (i=0;i<cards;i++)
			{
				card_unused[i] = i;
				deck[i] = -1;
				// random.Next(0,7) returns 0..6, so each deck card gets a tilt of -3 to +3
				// degrees, used when the stack is drawn.
				deck_rot[i] = -3 + random.Next(0,7);
			}
			
			// Rejection sampling: random indices are drawn until one is still unused, then it is
			// marked -1. Every card lands exactly once, though later picks need more retries as
			// the pool empties.
			for (i=0;i<cards;i++)
			{
				j = -1;
				do
				{
					j = random.Next(0,cards);
				} while (card_unused[j] < 0);

				deck[i]=card_unused[j];
				card_unused[j] = -1;
			}
			
		}

		/// <summary>
		/// Moves the top deck card into the first empty slot of the given hand and launches an
		/// animated sprite from the deck to that slot. hold is passed straight to the sprite.
		/// </summary>
		public void deal_card(int hand,int hold)
		{
			int i,j,k;

			// Picks one of four sound numbers at random, attached to the flying sprite below.
			int which = random.Next(0, 4);
				int sound;
				if (which == 0) sound = 33;
				else if (which == 1) sound = 34;
				else if (which == 2) sound = 35;
				else sound = 36;
			k = cards-1;
			
			// The top of the deck is the highest index still holding a card, which is also the
			// card drawn last and highest in the stack. If none remain, k stays cards-1, whose
			// entry is -1, and that -1 is placed in the slot.
			for (i=cards-1;i>=0;i--)
			{
				if (deck[i]>=0)
				{
					k = i;
					break;
				}
			}
			
			which=0;
			// If the hand has no empty slot, which stays 0 and slot 0 receives the card.
			for (i=0;i<card_hand[hand].slots;i++)
			{
				if (card_hand[hand].slot[i].card<0)
				{
					which=i;
					break;
				}
			}
			
			card_hand[hand].slot[which].card = deck[k];
			deck[k] = -1;
			
			// add_disp returns a sprite index, and the fields below are set only when it is
			// non-negative.
			j = add_disp(deck_x,deck_y,5096,1,0);
			if (j>=0)
			{
				disp[j].dest.fx = card_hand[hand].x + card_hand[hand].slot[which].x;
				disp[j].dest.fy = card_hand[hand].y + card_hand[hand].slot[which].y;
				disp[j].loc.spin_speed = 45;
				disp[j].loc.show_rot = 0;
				disp[j].loc.dur = 120;
				disp[j].loc.speed = 40;
				disp[j].loc.slow_dist = 300;
				disp[j].loc.hold = hold;

				disp[j].sound = sound;
			} 
			
			// The slot remembers its sprite. draw_casino shows the card only while wait_disp < 1,
			// so a negative or zero index lets it show at once.
			card_hand[hand].slot[which].wait_disp = j;
			card_hand[hand].slot[which].waiting = 0;
		}
		
	public void draw_casino()
	{
		
		int x,y,i,j,k,l,m,n,t,v;
		float fzoom,xx;
		Color color;
		Vector2 dims;
		string s;
		
		// Mode 0 draws the slot machine and mode 1 the card table. Other values draw nothing.
		if (casino_game == 0)
		{
		
		// slot_tiles is the modulus used to pick reel symbols, so at zero the reels cannot be
		// drawn.
		if (slot_tiles < 1) return;
		
		GraphicsDevice.Clear(Color.White);
		
		
		for (i=0;i<3;i++)
		{
			
				j = 0;
			// casino_slot_spin is the reel's scroll offset in pixels. Symbols sit every 64 px
			// along a strip that repeats every slot_tiles symbols. For spin 200 and height 192,
			// stop is 296 and m is 104, so j takes 296, 232 and 168, picking strip positions 4, 3
			// and 2 (mod slot_tiles).
			int stop = (int)casino_slot_spin[i] + casino_slot_rect[i].Height / 2;
			m = stop - casino_slot_rect[i].Height;
				j = stop;
				for (;j>m;j-=64)
				{
					k = j / 64;
					k = k % slot_tiles;
					l = slot_tile[k];
					l = reel_tile[l];
					
					x = casino_slot_rect[i].X + casino_slot_rect[i].Width / 2;
					y = (casino_slot_rect[i].Y + casino_slot_rect[i].Height / 2) - (j - (int)casino_slot_spin[i]) + j % 64;
					// Scales the tile to 64 px tall, then shrinks it linearly to half size at the
					// reel's top or bottom edge. For example, 48 px from the centre with
					// half-height 96 gives a factor of 0.75.
					fzoom = 64 / (float)tile[l].rect.Height;
					color = Color.White;
					fzoom *= 1.0f - ((float)Math.Abs(y - (casino_slot_rect[i].Y + casino_slot_rect[i].Height / 2)) / (casino_slot_rect[i].Height / 2)) * 0.5f;
					xx = 0;
					// While a reel moves, two fainter copies are drawn n*2 and n pixels above as a
					// motion trail, with n equal to the speed clamped to 3..15.
					if (casino_slot_speed[i] > 0)
					{
						n = (int)casino_slot_speed[i];
						if (n > 15) n = 15;
						if (n < 3) n = 3;
						spriteBatch.Draw(
							texture[tile[l].texture],
							new Vector2(x,y - n*2),
							tile[l].rect, new Color(255,255,255,50),
							MathHelper.ToRadians(xx),
							new Vector2(tile[l].cx, tile[l].cy),
							fzoom,
							SpriteEffects.None,
							1                    							
							);
						spriteBatch.Draw(
							texture[tile[l].texture],
							new Vector2(x,y - n),
							tile[l].rect, new Color(255,255,255,150),
							MathHelper.ToRadians(xx),
							new Vector2(tile[l].cx, tile[l].cy),
							fzoom,
							SpriteEffects.None,
							1                    							
							);

					}
					spriteBatch.Draw(
							texture[tile[l].texture],
							new Vector2(x,y),
							tile[l].rect, color,
							MathHelper.ToRadians(xx),
							new Vector2(tile[l].cx, tile[l].cy),
							fzoom,
							SpriteEffects.None,
							1                    							
							);
				}
					
			
		}
			
			color = Color.White;
			// Drawn after the reels, so this full-view image covers them wherever it is opaque.
			spriteBatch.Draw(
						texture[TEXTURE_TILES],                    
						new Rectangle(0,0,VIEW_W,VIEW_H),
						new Rectangle(1248,1568,VIEW_W,VIEW_H), color);
			draw_window(VIEW_W/2-160, 32, 320, 32, 0, 255);

					l = 1664;
					x = VIEW_W/2-140;
					
					spriteBatch.Draw(
							texture[tile[l].texture],
							new Vector2(x,0),
							tile[l].rect,
							color, 0,
							new Vector2(0,0), 2.0f,
							SpriteEffects.None,
							1                    							
							);

			s = party.gold + "g";

			color = Color.Yellow;
			          spriteBatch.DrawString(
					font, s, new Vector2(x+40,32), color, 0,
					new Vector2(0, 0), 0.8f, SpriteEffects.None, 1);
					

					s = "Bet: " + casino_bid + "g";
			
			color = Color.White;
				    // The bet turns red when it exceeds the party's gold.
				    if (casino_bid > party.gold) color = Color.Red;
					

			          spriteBatch.DrawString(
					font, s, new Vector2(VIEW_W - 120 - 8,100), color, 0,
					new Vector2(0, 0), 0.7f, SpriteEffects.None, 1);
			
			y = 24;
			x = 4;
					
			// Pay table rows. The first reel_slots rows show three of the same symbol with its
			// multiplier. The next three rows show one reel_tile[0], two reel_tile[0], and
			// reel_tile 1, 2 and 3 for the "any 3" line.
			for (i=0;i<reel_slots+3;i++)
			{
				m = 0;
				v = m;
				t = m;
				j = m;
				l = 0;
				
				if (i < reel_slots)
				{
					l = reel_tile[i];
					j = reel_tile[i];
					t = reel_tile[i];
					s = "x" + (int)reel_multiplier[i];
					v = 1;
				}
				else if (i == reel_slots)
				{
					l = reel_tile[0];
					s = "x1";
				}
				else if (i == reel_slots+1)
				{
					l = reel_tile[0];
					j = reel_tile[0];
					s = "x2";
				}
				else if (i == reel_slots+2)
				{
					l = reel_tile[1];
					j = reel_tile[2];
					t = reel_tile[3];
					s = "x3 (any 3)";
				}

				// Icons are scaled to 24 px tall, and rows are spaced 22 px apart starting at y
				// 100.
				fzoom = y / (float)tile[l].rect.Height;
				k = 100 + (y-2)*i;
				// A tile index of 0 means no icon, so those positions are left blank.
				if (l > 0)
				{
					spriteBatch.Draw(
							texture[tile[l].texture],
							new Vector2(x,k),
							tile[l].rect,
							Color.White, 0,
							new Vector2(0,0), fzoom,
							SpriteEffects.None,
							1                    							
							);
				}
					
				if (j > 0)
				{
						spriteBatch.Draw(
							texture[tile[j].texture],
							new Vector2(x+16,k),
							tile[j].rect,
							Color.White, 0,
							new Vector2(0,0), fzoom,
							SpriteEffects.None,
							1                    							
							);
				}

				if (t > 0)
				{
						spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x+32,k),
							tile[t].rect,
							Color.White, 0,
							new Vector2(0,0), fzoom,
							SpriteEffects.None,
							1                    							
							);
				}
				
					l = 1654;
				// v is set only on the per-symbol rows, which get the extra icon at x+124.
				if (v == 1)
				{
						spriteBatch.Draw(
							texture[tile[l].texture],
							new Vector2(x+124,k),
							tile[l].rect,
							Color.White, 0,
							new Vector2(0,0), 0.65f,
							SpriteEffects.None,
							1                    							
							);
				}
				
						// The text is drawn in black one pixel down-right, then in white, to give
						// a shadow.
						spriteBatch.DrawString(
					font, s, new Vector2(x+78,k+3), Color.Black, 0,
					new Vector2(0, 0), 0.5f, SpriteEffects.None, 1);
		          spriteBatch.DrawString(
					font, s, new Vector2(x+77,k+2), Color.White, 0,
					new Vector2(0, 0), 0.5f, SpriteEffects.None, 1);
					
			}
			
			j = 0;
			// A grid of lights: 7 rows (y 124 to 316) by 4 columns (x 168, 312, 456, 600), 28 in
			// all. j walks casino_col in that order, and the outer columns are pushed 16 px
			// further out.
			for (y=124;y<=320;y+=32)
			{
			for (x=168;x<=600;x+=144)
			{
				
				k = x;
				l = y;
				
					if (x == 168) k-=16;
					if (x == 600) k+=16;

				t = 4784;
				color = Color.White;
				if (casino_win > 0)
				{
					t = 4784;
					color = Color.Yellow;
					// During a win, lights alternate yellow and red every 5 frames of mode_frame.
					if (mode_frame / 5 % 2 == 0) color = Color.Red;
				}
				else if (casino_hold < 1)
				{
					t = 4783;
					color = Color.White;
				}
				else color = casino_col[j];
				spriteBatch.Draw(
							texture[tile[t].texture],
							new Rectangle(k,l,tile[t].rect.Width,tile[t].rect.Height),
							tile[t].rect, color
							);
					j++;
			}
			}
			
			
			if (casino_winning > 0)
			{
				
			t = 1654;
			// The icon switches tile once casino_winning passes 45.
			if (casino_winning > 45) t = 1655;
			x = VIEW_W/2-32;
			y = VIEW_H-72-80;
				
				spriteBatch.Draw(
							texture[tile[t].texture],
							new Rectangle(x,y,tile[t].rect.Width*2,tile[t].rect.Height*2),
							tile[t].rect, Color.White);
				
				
			}
			}
			else if (casino_game == 1)
			{
				GraphicsDevice.Clear(new Color(15,95,10));

				
				if (card_hands > 0)
				{
				
				if (deck != null)
				{
					// Lower indices sit lower on screen and are drawn first. With 52 cards, index
					// 0 sits at deck_y+26 and index 51 at deck_y+1, so the card deal_card takes
					// next is the top one. The per-card tilt is converted to radians and held in
					// fzoom.
					for (i=0;i<cards;i++)
					{
						if (deck[i]>=0)
						{
							x = deck_x;
							y = deck_y + (cards/2-i/2);
							t = 5096;
							fzoom = MathHelper.ToRadians(deck_rot[i]);
							spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y),
							tile[t].rect, Color.White, fzoom,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
						}
					}
				}
				
					t = 5128;
							spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(bets_x,bets_y),
							tile[t].rect, Color.White, 0,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
				
				
				
				// Hand 0 is labelled Player and hand 1 Dealer, each over a base tile at its first
				// slot, so card_hand needs at least two entries.
				i = 0;
						x = card_hand[i].x + card_hand[i].slot[0].x;
						y = card_hand[i].y + card_hand[i].slot[0].y;
					t = 5127;
				    spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y),
							tile[t].rect, Color.White, 0,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);

					s = "Player";
					dims = font.MeasureString(s) / 2;
					color = Color.YellowGreen;
					          spriteBatch.DrawString(
					font, s, new Vector2(x,y + 75), color, 0,
								dims, 0.5f, SpriteEffects.None, 1);
						
						s = "Table Limit: " + table_limit + "g";
					dims = font.MeasureString(s) / 2;
					color = Color.YellowGreen;
					          spriteBatch.DrawString(
					font, s, new Vector2(x,y + 115), color, 0,
								dims, 0.5f, SpriteEffects.None, 1);
						
						i = 1;
						x = card_hand[i].x + card_hand[i].slot[0].x;
						y = card_hand[i].y + card_hand[i].slot[0].y;
					t = 5127;
				    spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y),
							tile[t].rect, Color.White, 0,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
					s = "Dealer";
					dims = font.MeasureString(s) / 2;
					color = Color.YellowGreen;
					          spriteBatch.DrawString(
					font, s, new Vector2(x,y + 75), color, 0,
								dims, 0.5f, SpriteEffects.None, 1);
						
				for (i=0;i<card_hands;i++)
				{


				
				for (j=0;j<card_hand[i].slots;j++)
				{
					k = card_hand[i].slot[j].card;
					x = card_hand[i].x + card_hand[i].slot[j].x;
					y = card_hand[i].y + card_hand[i].slot[j].y;
					// A card appears only when the slot holds one and its flight sprite is not
					// pending.
					if (k >= 0 && card_hand[i].slot[j].wait_disp < 1)
					{
						fzoom = 0.0f;
					// Hidden cards use the same tile as the deck stack.
					if (card_hand[i].slot[j].hidden == 1)
					{
						t = 5096;
					      spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y),
							tile[t].rect, Color.White, fzoom,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
					}
					else
					{
					t = 5091;
				    spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y),
							tile[t].rect, Color.White, fzoom,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
							
					t = card_value[card[k].value].tile2;
						if (t > 0)
						{
							color = Color.White;
							
					    spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y),
							tile[t].rect, color, fzoom,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
						}
						
					// Face order: blank face, optional picture, card values, then a corner symbol
					// at 0.65 scale tinted by suit colour. The opposite corner gets a second copy
					// only on cards without a picture.
					draw_card_values(x,y,k);
					
					t = card_value[card[k].value].tile;
					
					color = card_suit[card[k].suit].col;
					
					      spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x-40,y-60),
							tile[t].rect, color, fzoom,
							new Vector2(tile[t].cx, tile[t].cy), 0.65f,
					      SpriteEffects.None, 1); 

				    if (card_value[card[k].value].tile2 < 1)
					    spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x+40,y+60),
							tile[t].rect, color, fzoom,
							new Vector2(tile[t].cx, tile[t].cy), 0.65f,
					      SpriteEffects.None, 1);                    



				}
				
					}
				}
				}
				
				
				// Bet chips are shown while a round is running or the win animation plays.
				if (card_round > 0 || casino_winning > 0)
				{
				for (i=0;i<casino_bet_chips;i++)
				{
					if (casino_bet_chip[i].tile > 0)
					{	t = casino_bet_chip[i].tile;
							spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(casino_bet_chip[i].x,casino_bet_chip[i].y),
							tile[t].rect, Color.White, 0,
							new Vector2(tile[t].cx, tile[t].cy), 1.0f,
							SpriteEffects.None,
							1                    							
							);
					}
				}
				}
				
				s = "";
				if (bj_standing == 1 || card_fold == 1)
				{
					s = "(Stand) ";
					if (bj_doubled == 1) s = "(Double Down) ";
			
				if (card_fold == 1)
				{
					s = "(Surrender) ";
				}
				}


				if (casino_win > 0 || card_round < 1)
				{
				
				if (casino_bid_result > 0)
				{
					s = s + "Won " + casino_bid_result + "g";
				}
				else if (casino_bid_result < 0)
				{
					s = s + "Lost " + (-casino_bid_result) + "g";
				}
				}


				// The status box shows the win amount during the win animation, a prompt when no
				// bet is placed, and otherwise the current bet.
				if (casino_bid_result > 0 && casino_winning > 0)
				{
					s = "WON: " + casino_bid_result + "g";
				}
				else if (casino_bid == 0)
				{
					s = "(place your bet)";
				}
				else s = "Bet " + casino_bid + "g";


				
				// The window starts 40 px left of the view, so its left edge is off screen while
				// the text begins at x 4.
				x = -40;
				y = VIEW_H - 120 - 80;
				
				draw_window(x,y,192,32, 0, 255);

								
				
				color = Color.White;
					          spriteBatch.DrawString(
					font, s, new Vector2(4,y+4), color, 0,
					new Vector2(0, 0), 0.6f, SpriteEffects.None, 1);
					


				

				s = party.gold + "g";


				
				x = -40;
				y = 10;
				
								draw_window(x,y,192,32, 0, 255);

								
				
				color = Color.Gold;
					          spriteBatch.DrawString(
					font, s, new Vector2(44,y+4), color, 0,
					new Vector2(0, 0), 0.6f, SpriteEffects.None, 1);
					
						x = 10;
						color = Color.White;
						t = 1664;
						
					      spriteBatch.Draw(
							texture[tile[t].texture],
							new Vector2(x,y-20),
							tile[t].rect, color, 0,
							new Vector2(0,0), 1.5f,
							SpriteEffects.None,
							1                    							
							);


				// Boxes appear beside the player and dealer hands while a result is being shown.
				// The dealer box is placed from the right edge of the view.
				if (casino_winning > 0 || casino_bid_result != 0)
				{
				
				i = 0;
						x = card_hand[i].x - card_hand[i].spacing/2 - 13;
						y = (card_hand[i].y) - 83 + 4;
				draw_window(x,y,64,64, 0, 255);
				
				i = 1;
						x = VIEW_W - 32 - 32 - 16 + 6;
						y = (card_hand[i].y) - 83 + 4;
				
				draw_window(x,y,64,64, 0, 255);
				}

				// Translucent black drawn last, dimming everything on the card table once
				// casino_winning passes 45 or a result is nonzero.
				if (casino_winning > 45 || casino_bid_result != 0)
				{
				spriteBatch.Draw(
						texture[TEXTURE_OVERLAY],                    
						new Rectangle(0,0,VIEW_W,VIEW_H),
						new Rectangle(0,0,VIEW_W,VIEW_H),
						new Color(0,0,0,100),
						0,
						new Vector2(0,0), SpriteEffects.None, 1);

				}
				}
			}
		}
	}
}
