/*
 * Normalises movie and show filenames. Cleanup lowercases the name, strips release tags, brackets
 * and years, and moves a trailing comma article to the front. IdentifyShowEpisode reads season and
 * episode numbers and the title text before them.
 */
using System;
using System.Text.RegularExpressions;

namespace brivinor
{
    class TitleString
    {
        public TitleString()
        {
        }

        public static string Cleanup(string value)
        {
            string pattern = @"(\(|\[|\)|\])|((19|20)[0-9]{2})|([\. ]dst|[\. ]dd|[\. ]?ac(-|_\.)?3)([-_\.]?(2|5)(\.)(1|0))?|(72|108)0p|(hd(\.)?)?dvd([ \.\-])?(5|r(ip)?|scr)?|blu(\-| )?ray(( |\.|)rip)?|bdrip|vcd|x264|\.ts|telesync|screener|\.cam|pal|ntsc|\.(multi)?sub(bed|s)\.|xvid|divx|\-[A-z0-9]*|unrated|french|italian|dsr|(s|(h|p)d)tv|\.hq|(\ |\.)(repack|proper|oar|dvxa|limited|\.int(ernal)?\.)|\.3d";
            // Lowercasing first lets the all-lowercase pattern match any casing, and every match
            // is deleted outright rather than replaced with a space.
            string output = Regex.Replace(value.ToLower(), pattern, "").Trim();
            
            // Only the last comma counts: "matrix, the" splits into "the" and "matrix" and becomes
            // "the matrix", while an unlisted word after the comma leaves the string unchanged.
            int pos = output.LastIndexOf(',');
            if(pos != -1)
            {
                string check = output.Substring(pos+1, output.Length - (pos+1)).Trim().ToLower();
                string correct = output.Substring(0, pos).Trim();
     
                if(check == "a" | check == "an" | check == "the" | check == "lo" | check == "la" | check == "le" | check == "gli" | check == "i" |
                    check == "l" | check == "l'" | check == "gl'" | check == "un'" | check == "uno" | check == "una" | check == "un")
                    output = check + " " + correct;
            }

            return output;
        }

        /// <summary>
        /// Returns season, episode and title, or null when neither form matches; Int32.Parse drops
        /// leading zeros, so "s01e05" yields "1" and "5".
        /// </summary>
        public static string[] IdentifyShowEpisode(string value)
        {
            string [] info = new string[3];
            // Match for ... S01E01 format
            string elenco1 = @"s([0-9]{2})e([0-9]{2})";
            // Match for ... 01x01 format
            string elenco2 = @"([0-9]{2})x([0-9]{2})";

            // The case-sensitive sXXeYY form is tried first, and the title is the trimmed text
            // before its first occurrence: "lost s02e03" gives "lost".
            Match m = Regex.Match(value, elenco1);
            if(m.Success)
            {
                // Store season number
                info[0] = Int32.Parse(m.Groups[1].Value).ToString();
                // Store episode number
                info[1] = Int32.Parse(m.Groups[2].Value).ToString();
                // Store the part of the movie filename up to the match, where the title lies
                info[2] = value.Substring(0, value.IndexOf(m.Groups[0].Value, 0)).Trim();
            }
            else
            {
                m = Regex.Match(value, elenco2);
                if(m.Success)
                {
                    // Store season number
                    info[0] = Int32.Parse(m.Groups[1].Value).ToString();
                    // Store episode number
                    info[1] = Int32.Parse(m.Groups[2].Value).ToString();
                    // Store title
                    info[2] = value.Substring(0, value.IndexOf(m.Groups[0].Value, 0)).Trim();
                }
                else 
                {
                    info = null;
                }
            }

            return info;
        }
    }
}
