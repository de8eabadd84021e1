using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Configuration;
using System.Reflection;
using System.Net;
using System.Drawing;
using System.Globalization;

namespace GPOM
{
    public class helpers
    {
        /// <summary>
        /// Both database methods read this file name on every call, so changing it redirects all
        /// later queries.
        /// </summary>
        public string dataSource = "gpom.db";

        public helpers()
        {
           
        }
        /// <summary>
        /// Adds the seconds to the 1970 epoch with no time-zone conversion, then formats with the
        /// current culture's short date and time. For example, 86400 gives the second day of 1970
        /// at 00:00.
        /// </summary>
        public string timestampToDate(int Timestamp)
        {
            System.DateTime day = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            day = day.AddSeconds(Timestamp);
            string str = day.ToShortDateString() + ", " + day.ToShortTimeString();
            return str;
        }

        public int GetUnixTimestamp()
        {
            try
            {
                DateTime Year1970 = new DateTime(1970, 1, 1);
                // Uses UtcNow, so the result does not depend on the local time zone. Any exception
                // is printed and 0 is returned.
                TimeSpan ts = new TimeSpan(DateTime.UtcNow.Ticks - Year1970.Ticks);
                return Convert.ToInt32(ts.TotalSeconds);
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Opens a new connection for each call and lets any SQLite exception reach the caller.
        /// Every column value is turned into a string with ToString, so each row is an object[] of
        /// strings, and a NULL column becomes an empty string.
        /// </summary>
        public List<Object[]> getFromLocalDB(string Query)
        {
            List<Object[]> Result = new List<Object[]>();
            //DATENBANK ZUGRIFF
            SQLiteConnection m_dbConnection;
            m_dbConnection = new SQLiteConnection();
            m_dbConnection.ConnectionString = "Data Source="+dataSource;
            m_dbConnection.Open();

            SQLiteCommand command = new SQLiteCommand(m_dbConnection);
            command.CommandText = Query;
            SQLiteDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    row[i] = reader.GetValue(i).ToString();
                }
                Result.Add(row);
            }
            reader.Close();
            reader.Dispose();
            command.Dispose();

            m_dbConnection.Close();
            m_dbConnection.Dispose();
            return Result;
        }

        /// <summary>
        /// Returns the rowid of the last insert as a string. last_insert_rowid is per connection,
        /// so it must run on the same connection as Query, and it yields "0" if that connection
        /// inserted nothing.
        /// </summary>
        public string writeToLocalDB(string Query)
        {
            string lastInsertedId = "";
            //DATENBANK ZUGRIFF
            SQLiteConnection m_dbConnection;
            m_dbConnection = new SQLiteConnection();
            m_dbConnection.ConnectionString = "Data Source=" + dataSource;
            m_dbConnection.Open();

            SQLiteCommand command = new SQLiteCommand(m_dbConnection);
            command.CommandText = Query;
            // ExecuteReader is what runs the statement here. Its result is never read.
            SQLiteDataReader reader = command.ExecuteReader();
            SQLiteCommand getLastRow = new SQLiteCommand(m_dbConnection);
            getLastRow.CommandText = "SELECT last_insert_rowid()";
            SQLiteDataReader lastRow = getLastRow.ExecuteReader();
            // The query gives one row with one column, so the loop just keeps that single value.
            while (lastRow.Read())
            {
                for (int i = 0; i < lastRow.FieldCount; i++)
                {
                    lastInsertedId = lastRow.GetValue(i).ToString();
                }
            }
            lastRow.Close();
            lastRow.Dispose();
            reader.Close();
            reader.Dispose();
            command.Dispose();
            getLastRow.Dispose();

            m_dbConnection.Close();
            m_dbConnection.Dispose();
            return lastInsertedId;
        }

        /// <summary>
        /// Expects input like "N 52° 31.123' E 013° 24.456'": the apostrophes split latitude from
        /// longitude, and single spaces split hemisphere, degrees and minutes. Extra spaces, a
        /// missing part or a bad number throw, and any exception makes the method return "E".
        /// </summary>
        public string Coord_dmm_to_ddd(string dmm_coordinate)
        {
            string ret="";
            try
            {
                string[] parts = dmm_coordinate.Trim().Split(new char[] { '\'' });
                string[] lat_part = parts[0].Trim().Split(new char[] { ' ' });
                string[] lon_part = parts[1].Trim().Split(new char[] { ' ' });

                string lat;
                // Minutes/60 is formatted as "0.xxx" and appended after a dot. For example, 52°
                // 31.123 gives "52" + "." + "0.51871667" = "52.0.51871667", which the later
                // Replace turns into "52.51871667". The comma replace covers cultures that use a
                // decimal comma.
                lat = (ToDouble(lat_part[1].Replace("°", ""))).ToString() + "." + Math.Round((ToDouble(lat_part[2]) / 60), 8).ToString("0.########").Replace(",", ".");
                if (lat_part[0].ToUpper() == "S")
                {
                    lat = "-" + lat;
                }

                string lon;
                lon = (ToDouble(lon_part[1].Replace("°", ""))).ToString() + "." + Math.Round((ToDouble(lon_part[2]) / 60), 8).ToString("0.########").Replace(",", ".");
                if (lon_part[0].ToUpper() == "W")
                {
                    lon = "-" + lon;
                }

                // Removes the doubled ".0." made above. When the fraction rounds to zero, the
                // result stays as "52.0".
                ret = lat.Replace(".0.", ".")+" "+lon.Replace(".0.", ".");
            }
            catch (Exception e)
            {
                ret = "E";
            }
            return ret;
        }

        /// <summary>
        /// Mode 0 labels the value N/S; any other mode labels it E/W. The sign comes from a leading
        /// "-" on the integer part, so "-0.5" still gets S or W. Only the exact string "0" skips
        /// labelling and returns "0° 0'".
        /// </summary>
        public string Coord_ddd_to_dmm(string ddd_coordinate, int mode)
        {
            string ret = "";
            if (ddd_coordinate == "0")
            {
                ret = "0° 0'";
            }
            else
            {
                string[] parts = ddd_coordinate.Replace(",", ".").Split(new char[] { '.' });
                ret = parts[0] + "° ";
                if (parts.Length > 1)
                {
                    string minutes = ("0." + parts[1]);
                    double convert = ToDouble(minutes);
                    // The fractional digits become minutes rounded to three places. For example,
                    // ".51871667" × 60 gives 31.123.
                    ret = ret + (Math.Round((convert * 60), 3)).ToString() + "'";
                }
                else
                {
                    ret = ret + "0'";
                }

                if (mode == 0)
                {
                    if (!parts[0].Trim().StartsWith("-"))
                    {
                        ret = "N " + ret;
                    }
                    else
                    {
                        ret = "S " + ret;
                    }
                }
                else
                {
                    if (!parts[0].Trim().StartsWith("-"))
                    {
                        ret = "E " + ret;
                    }
                    else
                    {
                        ret = "W " + ret;
                    }
                }
            }
            // Removes the minus sign, because the hemisphere letter now carries it. It also turns
            // a culture's decimal comma in the minutes into a dot.
            return ret.Replace("-", "").Replace(",", ".");
        }

        public double ToDouble(string In)
        {
            // Accepts either a comma or a dot as the decimal separator. Input that still can't be
            // parsed throws FormatException.
            In = In.Replace(",", ".");
            return Double.Parse(In, CultureInfo.InvariantCulture);
        }

        public string getAppSetting(string key)
        {
            //Application Settings
            Configuration configuration =
                ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            try
            {
                // A missing key makes Settings[key] null, and the NullReferenceException that
                // follows ends in the catch. Callers therefore get the literal string "null", not
                // a null reference.
                string value = configuration.AppSettings.Settings[key].Value;
                return value;
            }
            catch(Exception e)
            {
                return "null";
            }
        }

        public void setAppSetting(string key, string value)
        {
            Configuration configuration =
                ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);

            // Add does not overwrite an existing key, so the old entry is removed first.
            if (configuration.AppSettings.Settings[key] != null)
            {
                configuration.AppSettings.Settings.Remove(key);
            }
            configuration.AppSettings.Settings.Add(key, value);
            // Writes the change to the executable's .config file on disk.
            configuration.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Uses the spherical law of cosines. The angle in degrees × 60 gives nautical miles, ×
        /// 1.1515 statute miles, and × 1.609344 kilometres. For example, points one degree of
        /// latitude apart give 60 × 1.1515 = 69.09 miles, which is about 111.19 km.
        /// </summary>
        public double GetDistanceBetweenTwoPoints(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            if ((latitude1 == latitude2) && (longitude1 == longitude2))
            {
                return 0;
            }
            double deltaLongitude = longitude1 - longitude2;
            double distance = Math.Sin(ConvertDecimalDegreesToRadians(latitude1)) * Math.Sin(ConvertDecimalDegreesToRadians(latitude2)) + Math.Cos(ConvertDecimalDegreesToRadians(latitude1)) * Math.Cos(ConvertDecimalDegreesToRadians(latitude2)) * Math.Cos(ConvertDecimalDegreesToRadians(deltaLongitude));
            // Rounding can push the cosine sum just above 1, where Acos yields NaN, so the sum is
            // capped at 1.
            distance = Math.Acos(Math.Min(distance, 1));
            distance = ConvertRadiansToDecimalDegrees(distance);
            distance = distance * 60 * 1.1515;
            return (distance *= 1.609344);
        }
        private double ConvertDecimalDegreesToRadians(double degree)
        {
            return (degree * Math.PI / 180);
        }
        private double ConvertRadiansToDecimalDegrees(double radian)
        {
            return radian / Math.PI * 180;
        }

        /// <summary>
        /// The caller owns the returned bitmap and must dispose it. An empty Text is swapped for a
        /// fixed placeholder label.
        /// </summary>
        public Image Text2Bitmap(string Text, Font Schrift, Color ForeColor, Color BackColor)
        {
            if (Text == "")
                Text = "Unbenannt";
            int Width, Height;
            TextSize(Text, Schrift, out Width, out Height);
            SolidBrush TextBrush = new SolidBrush(ForeColor);
            SolidBrush BackBrush = new SolidBrush(BackColor);
            Point startPoint = new Point(11, 00);
            // The extra 15 px hold an 11 px triangle on the left, whose tip sits at mid-height,
            // and a small margin after the text rectangle, which starts at x = 11.
            Bitmap Bmp = new Bitmap(Width + 15, Height);
            Graphics G = Graphics.FromImage(Bmp);
            PointF[] TriPoints = { new PointF(0F, Height / 2), new PointF(11, 0F), new PointF(11, Height) };
            G.FillPolygon(BackBrush, TriPoints);
            G.FillRectangle(BackBrush, 11, 0, Width, Height);
            G.DrawString(Text, Schrift, TextBrush, startPoint);
            G.Dispose();
            TextBrush.Dispose();
            BackBrush.Dispose();
            return Bmp;
        }

        public int TimestampFromDateTime(DateTime d)
        {
            // Ignores DateTime.Kind, so a local time is treated as if it were UTC. The cast drops
            // fractional seconds, so 1970-01-02 00:00:00.9 gives 86400.
            return (int)(d.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
        }

        public void TextSize(string Text, Font Schrift, out int Width, out int Height)
        {
            Size size = TextRenderer.MeasureText(Text, Schrift);
            Width = size.Width;
            Height = size.Height;
        }

        public string urldecode(string val)
        {
            // UnescapeDataString leaves '+' unchanged, so the form-encoding '+' is turned into a
            // space first.
            return System.Uri.UnescapeDataString(val.Replace("+", " "));
        }

        public string urlencode(string val)
        {
            // Spaces become "%20", not '+'.
            return System.Uri.EscapeDataString(val);
        }

        /// <summary>
        /// A new WebClient is made per call. Any failure returns an empty string, which callers
        /// can't tell apart from an empty page.
        /// </summary>
        public string getWebSource(string url)
        {
            string ret = "";
            try
            {
                WebClient wc = new WebClient();
                ret = wc.DownloadString(url);
            }
            catch(Exception e)
            {
                //Fehlverbindung //DNS Fehler
            }
            return ret;
        }

        /// <summary>
        /// Reads the 7 characters that end just before the last one and drops a "(". For "Name
        /// (GC12ABC)" that gives "GC12ABC"; for a 6-character code, "(GC1ABC" becomes "GC1ABC". If
        /// a ")" is caught, four characters follow the parenthesis, so the method reads 7
        /// characters starting 12 from the end. Strings shorter than 8 characters throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GC_Code(string s)
        {
            string ret;
            ret = s.Substring(s.Length - 8, 7).Replace("(", "");
            if (ret.Contains(")"))
            {
                ret = s.Substring(s.Length - 12, 7).Replace("(", "");
            }
            return ret;
        }
    }
}
