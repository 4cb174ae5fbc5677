/*
 * Builds test inputs: a JPEG of a given size, filled with one colour or with noise; a text file
 * written under a folder, with any subfolders in its name created; and the XML of a movie NFO with
 * a given title and thumb.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace brivinor.Tests
{
    static class Files
    {
        // noise: random pixels, as a photo has, so that the JPEG is large
        public static byte[] Jpeg(int width, int height, bool noise = false)
        {
            using (Bitmap bm = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bm))
                    g.Clear(Color.SteelBlue);
                // The fixed seed gives the same noise, and so the same image, on every call, which
                // lets tests compare pictures by their bytes.
                System.Random random = new System.Random(1);
                for (int x = 0; noise && x < width; x++)
                    for (int y = 0; y < height; y++)
                        bm.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                bm.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public static string Write(string folder, string name, string text = "")
        {
            string path = Path.Combine(folder, name);
            // Creating the parent first lets names such as sub/c.mp4 make their subfolder.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static string Nfo(string title, string thumb = "")
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<movie><title>" + title + "</title><originaltitle>La maison bleue</originaltitle>" +
                   "<year>2004</year><plot>A family moves in.</plot><genre>Drama / Comedy</genre><mpaa>Rated PG-13</mpaa>" +
                   "<director>Jean Dupont</director><actor><name>Anne Roy</name></actor><actor><name>Paul Ney</name></actor>" +
                   "<thumb>" + thumb + "</thumb></movie>";
        }
    }
}
