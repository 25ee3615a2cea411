using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Belsadex.Common
{
    /// <summary>
    /// 向Chromium内核浏览器的Cookie库写入Cookie
    /// </summary>
    public class ChromiumCookie
    {
        public enum BrowserType
        {
            ChromeBrowser,
            EdgeBrowser,
            EdgeBrowser_New
        }

        /// <summary>
        /// 浏览器默认用户的Cookie库文件，浏览器未安装时返回空串
        /// </summary>
        private static string GetCookieFile(BrowserType browserType)
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            switch (browserType)
            {
                case BrowserType.ChromeBrowser:
                    dir = Path.Combine(dir, @"Google\Chrome\User Data\Default");
                    break;
                case BrowserType.EdgeBrowser:
                    dir = Path.Combine(dir, @"360Chrome\Chrome\User Data\Default");
                    break;
                default:
                    dir = Path.Combine(dir, @"Microsoft\Edge\User Data\Default");
                    break;
            }
            if (File.Exists(Path.Combine(dir, @"Network\Cookies"))) return Path.Combine(dir, @"Network\Cookies");
            if (File.Exists(Path.Combine(dir, "Cookies"))) return Path.Combine(dir, "Cookies");
            return "";
        }

        /// <summary>
        /// 写入一条Cookie(name=value)，同名Cookie先删除
        /// </summary>
        /// <param name="browserType">浏览器</param>
        /// <param name="url">Cookie所属地址</param>
        /// <param name="cookie">name=value</param>
        /// <param name="expires">过期时间</param>
        public static void SetCookies(BrowserType browserType, string url, string cookie, DateTime expires)
        {
            string fileName = GetCookieFile(browserType);
            if (fileName == "") return;
            int index = cookie.IndexOf('=');
            if (index <= 0) return;
            Uri uri = new Uri(url);
            // Chromium keeps times as microseconds since 1601-01-01 (UTC).
            long now = (DateTime.UtcNow.Ticks - new DateTime(1601, 1, 1).Ticks) / 10;
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            values["host_key"] = uri.Host;
            values["name"] = cookie.Substring(0, index).Trim();
            values["value"] = cookie.Substring(index + 1).Trim();
            values["path"] = "/";
            values["creation_utc"] = now;
            values["last_access_utc"] = now;
            values["last_update_utc"] = now;
            values["expires_utc"] = (expires.ToUniversalTime().Ticks - new DateTime(1601, 1, 1).Ticks) / 10;
            values["is_secure"] = uri.Scheme == "https" ? 1 : 0;
            values["has_expires"] = 1;
            values["is_persistent"] = 1;
            values["priority"] = 1;
            values["samesite"] = -1;
            values["source_scheme"] = uri.Scheme == "https" ? 2 : 1;
            values["source_port"] = uri.Port;
            values["encrypted_value"] = new byte[0];

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fileName))
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = "delete from cookies where host_key=@host_key and name=@name and path=@path";
                command.Parameters.AddWithValue("@host_key", values["host_key"]);
                command.Parameters.AddWithValue("@name", values["name"]);
                command.Parameters.AddWithValue("@path", values["path"]);
                command.ExecuteNonQuery();

                // The columns differ between browser versions: every column of the table is
                // given a value, the known ones above, the others their type's empty value.
                command = connection.CreateCommand();
                List<string> names = new List<string>();
                DataTable columns = new DataTable();
                new SQLiteDataAdapter("pragma table_info(cookies)", connection).Fill(columns);
                foreach (DataRow column in columns.Rows)
                {
                    string name = (string)column["name"];
                    object value;
                    if (!values.TryGetValue(name, out value))
                    {
                        string type = Convert.ToString(column["type"]).ToUpper();
                        value = type.Contains("INT") ? (object)0 : type.Contains("BLOB") ? (object)new byte[0] : "";
                    }
                    names.Add(name);
                    command.Parameters.AddWithValue("@" + name, value);
                }
                command.CommandText = "insert into cookies (" + string.Join(",", names) + ") values (@" + string.Join(",@", names) + ")";
                command.ExecuteNonQuery();
            }
        }
    }
}
