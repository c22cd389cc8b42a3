/*
 * Turns a name into a dash-joined string of four numbers computed from sums over the UTF-8 bytes
 * of its upper-case form; an empty or null name gives "".
 */
using System;
using System.Text;

namespace Galrivia.EasyTables
{
    public class EtKeyCode
    {
        public static string getKeyCodeForName(string theName)
        {
            if (string.IsNullOrEmpty(theName)) return "";

            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            byte[] bytes = enc.GetBytes(theName.ToUpperInvariant());

            int s1 = 0, s2 = 0, s3 = 0, s4 = 0;

            foreach (byte b in bytes)
            {
                s1 += b;
                s2 += b - 7;
                s3 += b + 9;
                s4 += b - 17;
            }

            // E.g. "A" (byte 65): s1=65, s2=58, s3=74, s4=48, giving "3770-3364-4810-2784".
            string s = "";
            s += (s1 * s2).ToString();
            s += "-";
            s += (s2 * s2).ToString();
            s += "-";
            s += (s3 * s1).ToString();
            s += "-";
            s += (s4 * s2).ToString();

            return s;
        }
    }
}
