/*
 * Runs the game's per-frame update: it reads input, fits the fixed VIEW_W by VIEW_H view into the
 * window with centred bars, then steps a loading state machine held in loading. State 0 moves
 * straight to 1. State 1 waits until draw_happened exceeds 1. State 2 loads settings, builds the
 * ad table and loads game data. State 6 schedules the first mode change and flags the mp_ad
 * entries. Any other value runs the live frame, which advances timers, rotates ads in the unpaid
 * build and calls game_loop. Fields such as hold, restart_ads, ad_dur and no_ad carry state from
 * one frame to the next.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace db1 {
    public partial class Game1 : Game {
        protected override void Update(GameTime gameTime) {
            get_input();
            // GetState reports the button on every frame it is held, so back_press(0) can run on
            // several frames in a row.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) {
                back_press(0);
            }
            // These full-client defaults are what remain when the window width is 0 and the
            // fitting below is skipped.
            vscreen_x = vscreen_y = 0;
            vscreen_w = Window.ClientBounds.Width;
            vscreen_h = Window.ClientBounds.Height;


            {
                float wantedWidth = Window.ClientBounds.Width;
                float wantedHeight = Window.ClientBounds.Height;

                if (Window.ClientBounds.Width > 0) {
                    var ratioW = wantedWidth / VIEW_W;
                    var ratioH = wantedHeight / VIEW_H;

                    // The smaller of the two scales is used so the whole view fits. For example, a
                    // 400x300 view in a 1000x600 window gives ratioW 2.5 and ratioH 2. Height then
                    // fills at 600, width becomes 800, and vscreen_x is (1000-800)/2 = 100.
                    if (ratioW < ratioH) {
                        vscreen_w = wantedWidth;
                        vscreen_h = VIEW_H * ratioW;
                    } else {
                        vscreen_h = wantedHeight;
                        vscreen_w = VIEW_W * ratioH;
                    }
                }

                // The offsets centre the scaled view and are cut to whole pixels.
                vscreen_x = (int)((wantedWidth - vscreen_w) / 2);
                vscreen_y = (int)((wantedHeight - vscreen_h) / 2);


            }

            // session wraps to 0 after 200,000,000, so it stays well inside int range.
            session++;
            if (session > 200000000) session = 0;
            if (loading == 0) {//draw
                loading = 1;
            } else if (loading == 1) {
                // Heavy loading in state 2 cannot begin until draw_happened has passed 1.
                if (draw_happened > 1) loading = 2;
            } else if (loading == 2) {
                load_settings();
                // The table holds 51 slots, indices 0 to 50. Slots 8 and 9 are never assigned, so
                // their ad_id keeps its default value.
                ads = 51;
                ad = new ad_struct[ads];
                {
                    int c = 0;
                    c = 0; ad[c].ad_id = "AD_UNIT_ID_0"; ad[c].name = "";
                    c = 1; ad[c].ad_id = "AD_UNIT_ID_1"; ad[c].name = "";
                    c = 2; ad[c].ad_id = "AD_UNIT_ID_2"; ad[c].name = "";
                    c = 3; ad[c].ad_id = "AD_UNIT_ID_3"; ad[c].name = "";

                    // The ids in slots 4 to 7 either equal "rate" or contain '.' or '-', which the
                    // scan in state 6 uses to flag them as mp_ad entries.
                    c = 4; ad[c].ad_id = "http://www.windowsphone.com/en-US/store/publishers?publisherId=Example+Games"; ad[c].name = "View more Windows Phone games by Example Games";
                    c = 5; ad[c].ad_id = "rate"; ad[c].name = "Enjoying the game? Please let us know what you think by rating it!";
                    c = 6; ad[c].ad_id = "http://www.facebook.com/pages/Dragons-Blade/000000000000000"; ad[c].name = "Follow Dragon's Blade on Facebook for Updates and Community Discussion";
                    c = 7; ad[c].ad_id = "00000000-0000-0000-0000-000000000000"; ad[c].name = "Remove these ads and enjoy a larger play area: Upgrade to Dragon's Blade DX!";

                    // Slots 10 to 50 are the category units that cur_test_ad cycles through. Their
                    // ids contain no '-' or '.', so they are never flagged mp_ad.
                    c = 10; ad[c].ad_id = "AD_UNIT_ID_10"; ad[c].name = "books ereader";
                    c = 11; ad[c].ad_id = "AD_UNIT_ID_11"; ad[c].name = "books fiction";
                    c = 12; ad[c].ad_id = "AD_UNIT_ID_12"; ad[c].name = "books nonfiction";
                    c = 13; ad[c].ad_id = "AD_UNIT_ID_13"; ad[c].name = "books ref";
                    c = 14; ad[c].ad_id = "AD_UNIT_ID_14"; ad[c].name = "business";
                    c = 15; ad[c].ad_id = "AD_UNIT_ID_15"; ad[c].name = "education";
                    c = 16; ad[c].ad_id = "AD_UNIT_ID_16"; ad[c].name = "entertainment";
                    c = 17; ad[c].ad_id = "AD_UNIT_ID_17"; ad[c].name = "gov commentary";
                    c = 18; ad[c].ad_id = "AD_UNIT_ID_18"; ad[c].name = "gov resources";
                    c = 19; ad[c].ad_id = "AD_UNIT_ID_19"; ad[c].name = "gov legal";
                    c = 20; ad[c].ad_id = "AD_UNIT_ID_20"; ad[c].name = "health diet";
                    c = 21; ad[c].ad_id = "AD_UNIT_ID_21"; ad[c].name = "health fitness";
                    c = 22; ad[c].ad_id = "AD_UNIT_ID_22"; ad[c].name = "health health";
                    c = 23; ad[c].ad_id = "AD_UNIT_ID_23"; ad[c].name = "kids";
                    c = 24; ad[c].ad_id = "AD_UNIT_ID_24"; ad[c].name = "life art";
                    c = 25; ad[c].ad_id = "AD_UNIT_ID_25"; ad[c].name = "life auto";
                    c = 26; ad[c].ad_id = "AD_UNIT_ID_26"; ad[c].name = "life community";
                    c = 27; ad[c].ad_id = "AD_UNIT_ID_27"; ad[c].name = "life food";
                    c = 28; ad[c].ad_id = "AD_UNIT_ID_28"; ad[c].name = "life out";
                    c = 29; ad[c].ad_id = "AD_UNIT_ID_29"; ad[c].name = "life shop";
                    c = 30; ad[c].ad_id = "AD_UNIT_ID_30"; ad[c].name = "life style";
                    c = 31; ad[c].ad_id = "AD_UNIT_ID_31"; ad[c].name = "music video";
                    c = 32; ad[c].ad_id = "AD_UNIT_ID_32"; ad[c].name = "news intl";
                    c = 33; ad[c].ad_id = "AD_UNIT_ID_33"; ad[c].name = "news local";
                    c = 34; ad[c].ad_id = "AD_UNIT_ID_34"; ad[c].name = "finance";
                    c = 35; ad[c].ad_id = "AD_UNIT_ID_35"; ad[c].name = "photo";
                    c = 36; ad[c].ad_id = "AD_UNIT_ID_36"; ad[c].name = "social";
                    c = 37; ad[c].ad_id = "AD_UNIT_ID_37"; ad[c].name = "sports";
                    c = 38; ad[c].ad_id = "AD_UNIT_ID_38"; ad[c].name = "tools";

                    c = 39; ad[c].ad_id = "AD_UNIT_ID_39"; ad[c].name = "travel city";
                    c = 40; ad[c].ad_id = "AD_UNIT_ID_40"; ad[c].name = "travel hotels";
                    c = 41; ad[c].ad_id = "AD_UNIT_ID_41"; ad[c].name = "travel language";
                    c = 42; ad[c].ad_id = "AD_UNIT_ID_42"; ad[c].name = "travel mapping";
                    c = 43; ad[c].ad_id = "AD_UNIT_ID_43"; ad[c].name = "travel nav";
                    c = 44; ad[c].ad_id = "AD_UNIT_ID_44"; ad[c].name = "travel map";
                    c = 45; ad[c].ad_id = "AD_UNIT_ID_45"; ad[c].name = "travel tools";
                    c = 46; ad[c].ad_id = "AD_UNIT_ID_46"; ad[c].name = "travel kids";

                    c = 47; ad[c].ad_id = "AD_UNIT_ID_47"; ad[c].name = "games rpg";
                    c = 48; ad[c].ad_id = "AD_UNIT_ID_48"; ad[c].name = "games xbox";
                    c = 49; ad[c].ad_id = "AD_UNIT_ID_49"; ad[c].name = "games family";
                    c = 50; ad[c].ad_id = "AD_UNIT_ID_50"; ad[c].name = "games classic";

                    // Next's upper bound is exclusive, so this picks an index from 10 to 50.
                    cur_test_ad = random.Next(10, ads);

                    // target_ad and cur_ad start out equal, so no request is forced by a mismatch
                    // at startup. no_ad_target stays -1 until state 6 sets it.
                    target_ad = cur_ad = 1;
                    no_ad_target = -1;

                }
                {
                    // On the emulator with admin set, test_ads later forces the request unit to
                    // "Image480_80".
                    if (emulator == 1 && admin > 0)
                        {
                        test_ads = 1;
                        ad_id_app = "test_client";
                    }

                    if (PAID_VERSION != 1)
                    {
                        // In the unpaid build, the first ad request waits for this 30-step
                        // countdown. It only ticks while mode is 1, 11, 3 or 13.
                        restart_ads = 30;
                    }
                }

                init_vars();
                load_misc();
                load_blocks();
                load_effects();
                load_items();
                load_tiles();
                load_mobs();
                // reset_game runs only after all the loaders above have finished.
                reset_game();

                // States 3 to 5 are skipped, and 6 is handled on the next frame.
                loading = 6;
            } else if (loading == 6) {
                mode_fade = FADE_OUT;
                // The live branch counts hold down from 30. When it reaches 0 it calls
                // change_mode(hold_mode), which switches to mode 3.
                hold_mode = 3;
                if (admin > 0)
                    start_test(107, 1, 45, 45);

                hold = 30;
                loading = 7;

                add_zonedrops_dr(102);
                add_zonedrops_dr(103);
                add_zonedrops_dr(104);
                add_zonedrops_dr(105);
                add_zonedrops_dr(106);

                int c = 0;
                // Every slot gets mp_ad reset, then set when its id is "rate" or contains '-' or
                // '.'. The null check covers slots 8 and 9. Each flagged slot overwrites
                // no_ad_target, so with this table it ends at 7.
                while (c < ads) {
                    ad[c].mp_ad = 0;
                    if (ad[c].ad_id != null && (ad[c].ad_id == "rate" || ad[c].ad_id.Contains("-") || ad[c].ad_id.Contains("."))) ad[c].mp_ad = 1;
                    if (ad[c].mp_ad == 1) {
                        no_ad_target = c;
                    }
                    c++;
                }
            } else {
                // -1 marks loading as finished, and every later frame comes back to this branch.
                loading = -1;
                if (mode == 1 || mode == 11)
                    save_timer++;
                if (instance_timer < 1000000000) instance_timer++;
                mode_frame++;
                // Once past 99999, mode_frame drops back to 10000 rather than 0.
                if (mode_frame > 99999) mode_frame = 10000;
                frame++;
                // ani_frame advances once every ani_dur frames and wraps at 1000.
                if (frame >= ani_dur) {
                    ani_frame++;
                    frame = 0;
                    if (ani_frame >= 1000) ani_frame = 0;
                }
                if (hold > 0) {
                    hold--;
                    // hold stays at 0 after this, so change_mode fires once per countdown.
                    if (hold == 0 && hold_mode != 0)
                        change_mode(hold_mode);
                }
                int c = 0;
                while (c < sounds) {
                    // Each sound's counter grows by one per frame and is capped at 30.
                    if (last_sound[c] < 30) last_sound[c]++;
                    c++;
                }

                if (PAID_VERSION != 1) {
                    ad_dur++;
                    if (mode == 1 || mode == 11 || mode == 3 || mode == 13) {
                        // ad_dur counts update frames and is compared with ad_refresh and
                        // ad_restart multiplied by 30. A mismatch between cur_ad and target_ad, or
                        // no request made yet, also triggers a restart once ad_restart has passed.
                        if (ad_dur > 30 * ad_refresh && restart_ads < 1 && target_ad != -1) restart_ads = 1;
                        if (ad_dur > 30 * ad_restart || ad_requested == 0) {
                            if (cur_ad != target_ad) restart_ads = 1;
                        }
                        if (restart_ads > 0) {
                            restart_ads--;
                            if (restart_ads < 1) {
                                restart_ads = 0;
                                // no_ad is cleared once it exceeds 30 * no_ad_restart frames,
                                // which lets a normal request happen again.
                                if (no_ad > 0 && no_ad > 30 * no_ad_restart) {
                                    no_ad = 0;
                                }
                                if (target_ad != -1) {
                                    ad_dur = 0;
                                    if (no_ad > 0) {
                                        // no_ad_target is only set to a flagged slot, so a value
                                        // of 0 or more means at least one mp_ad entry exists and
                                        // the loop ends. Starting from 7, it skips the unflagged
                                        // slots 8 to 50 and 0 to 3 and stops at 4.
                                        if (no_ad_target >= 0) {
                                            do {
                                                no_ad_target++;
                                                if (no_ad_target >= ads) no_ad_target = 0;
                                            } while (ad[no_ad_target].mp_ad == 0);
                                        }
                                        if (test_cats == 1)
                                            no_ad = 0;
                                    } else if (test_cats == 1 || cur_ad != target_ad || ad_refresh_new == 1) {
                                        // cur_test_ad steps through 10 to 50 and wraps from 50
                                        // back to 10. The unit is chosen in this order of
                                        // priority: test_ads, then test_cats, then the target
                                        // slot's id.
                                        int b = target_ad;
                                        cur_test_ad++;
                                        if (cur_test_ad < 10) cur_test_ad = 10;
                                        if (cur_test_ad >= ads) cur_test_ad = 10;
                                        if (test_ads == 1) ad_id_unit = "Image480_80";
                                        else if (test_cats == 1) ad_id_unit = ad[cur_test_ad].ad_id;
                                        else ad_id_unit = ad[b].ad_id;
                                        ad_requested = 1;
                                    }
                                }
                                // cur_ad matches target_ad after every expired countdown,
                                // including the no_ad path, so the mismatch check stops firing.
                                cur_ad = target_ad;
                            }
                        }
                    }
                    // A positive no_ad grows by one each frame until the reset above clears it.
                    if (no_ad > 0)
                        no_ad++;
                    // start_y is 80 while show_ad is true and 0 otherwise.
                    if (show_ad)
                        start_y = 80;
                    else
                        start_y = 0;
                }
                // Elapsed seconds are passed to update_visuals only when use_3d is 1.
                if (use_3d == 1)
                    update_visuals((float)gameTime.ElapsedGameTime.TotalSeconds);
                // game_loop runs after the timers, hold and ad state for this frame have already
                // been updated.
                game_loop();

                if (save_countdown > 0) {
                    save_countdown--;
                    // When save_countdown reaches 0, two float_text messages appear at the view
                    // centre, the second with 30 as its last argument, and sound 12 plays.
                    if (save_countdown == 0) {
                        float_text(VIEW_W / 2, VIEW_H / 2, "Save Lock-out Expired", Color.Yellow, 0);
                        float_text(VIEW_W / 2, VIEW_H / 2, "You may now Save Your Game", Color.Yellow, 30);
                        play_sound(12);
                    }
                }
            }
            // base.Update is called on every frame, whatever the loading state.
            base.Update(gameTime);
        }
    }
}
