/*
 * Converts strings to and from a packed form using the parallel arrays text_pack and text_unpack,
 * after first stripping characters the font cannot measure. Packing applies the pairs from first
 * to last, and unpacking applies them from last to first.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using KochavaXamarinAndroid;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace db1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        public string unpack_text(string text)
        {
            int a;
            string o = text;
            // Walks the pairs in the reverse of pack_text's order.
            for (a = text_packs-1; a >= 0; a--)
            {
                o = o.Replace(text_pack[a], text_unpack[a]);
            }
            return o;
        }



        public string pack_text(string text)
        {
            int a, ok, unsup = 0;
            string o,sbuf,psbuf;
            psbuf = sbuf= text;

            // Scans the unchanged sbuf while deleting from psbuf, so the index stays valid.
            // Replace removes every occurrence: with "?" unsupported, "a?b?" becomes "ab".
            for (a = 0; a < sbuf.Length; a++)
            {
                string s = sbuf.Substring(a, 1);
                ok = 1;
                try
                {
                    // Any exception from MeasureString is taken to mean the font cannot draw this
                    // character.
                    font.MeasureString(s);
                }
                catch
                {
                    ok = 0;
                }
                if (ok != 1)
                {
                    psbuf = psbuf.Replace(s, "");
                    unsup++;
                }

            }
            o = psbuf;
            for (a = 0; a < text_packs; a++)
            {
                o = o.Replace(text_unpack[a], text_pack[a]);
            }
            return o;
        }


    }
}
