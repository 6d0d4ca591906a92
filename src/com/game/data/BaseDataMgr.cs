/*
 * Loads each config table lazily from its JSON file on the first request for that type and keeps
 * it cached for later calls. GetDataById scans the cached list and compares each row's first field
 * with the id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace com.game.data
{
    /// <summary>
    /// Config tables: assets/Data/<VoClass>.json, one row per object; a row's first field is its key.
    /// </summary>
    public class BaseDataMgr
    {
        public static BaseDataMgr instance = new BaseDataMgr();
        private Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

        public List<T> GetAll<T>()
        {
            IList table;
            if (!tables.TryGetValue(typeof(T), out table))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "assets", "Data", typeof(T).Name + ".json");
                // IncludeFields is needed because the row classes carry their data in public
                // fields rather than properties.
                table = JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
                tables[typeof(T)] = table;
            }
            return (List<T>)table;
        }

        public T GetDataById<T>(uint id)
        {
            // A linear search that converts the key field, of any numeric type, to uint. It
            // returns the first match, or null when no row has the id.
            return GetAll<T>().Find(row => Convert.ToUInt32(typeof(T).GetFields()[0].GetValue(row)) == id);
        }

        public SysMapVo GetMapVo(uint mapId)
        {
            return GetDataById<SysMapVo>(mapId);
        }
    }
}
